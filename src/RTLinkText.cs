/*
 * Turns the Text on this object into a clickable link and fills the assigned underline Text with
 * enough underscores to roughly match the text's width. Awake caches the Text so that Start can
 * use it. A type of 0 sends clicks through ExternalManager, and any other value opens a URL
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RTLinkText : MonoBehaviour {

	public int type;
	private Text linkText;

	public Text underline;

	void Awake(){
		this.linkText = this.transform.GetComponent<Text>();
	}

	void Start () {
		if(type == 0){
			CreateLink(this.linkText, new UnityAction(this.onButtonClick));
		}
		else{
			CreateLink(this.linkText, new UnityAction(this.onButtonClick2));
		}
	}

	public void CreateLink(Text text, UnityAction onClickBtn){
		if (null == text){
			return;
		}

		RectTransform rectTransformTextDot = underline.rectTransform;
		rectTransformTextDot.anchoredPosition3D = Vector3.zero;
		rectTransformTextDot.offsetMax = Vector2.zero;
		rectTransformTextDot.offsetMin = Vector2.zero;
		rectTransformTextDot.anchorMax = Vector2.one;
		rectTransformTextDot.anchorMin = Vector2.zero;

		underline.text = "_";
		float dotWidth = underline.preferredWidth;
		Debug.Log(dotWidth);
		float textWidth = text.preferredWidth;
		Debug.Log(textWidth);
		// For example, a text 120 wide with an underscore 10 wide gives a count of 12; a count of
		// 1 or less leaves the single underscore.
		int count = (int)Mathf.Round(textWidth / dotWidth);
		Debug.Log(count);
		// The loop starts at 1 because one underscore was already set above.
		for(int i = 1; i < count; i ++){
			underline.text += "_";	
		}



		Button btn = text.gameObject.AddComponent<Button>();
		btn.onClick.AddListener(onClickBtn);
	}

	private void onButtonClick() {     
		Debug.Log ("openLink1");      
		ExternalManager.OpenLink ("http://zalrelix.example/term-of-use");  
	}

	private void onButtonClick2() {      
		Application.OpenURL( "http://zalrelix.example/privacy-policy" );
	}

}
