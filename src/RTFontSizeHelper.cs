/*
 * At Start, sets the attached Text's font size to fontSizeEN when the active localization language
 * is English.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fixes font size issues when using localization
/// </summary>
public class RTFontSizeHelper : MonoBehaviour {
	
    public int fontSizeEN = 15;
	// Use this for initialization
	void Start () {
        resizeFontEN();
	}
	public void resizeFontEN(){
		// Only an exact match on English applies the size, and other languages keep the Text's own
		// size.
		if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
			transform.GetComponent<Text>().fontSize = fontSizeEN;
	}
}
