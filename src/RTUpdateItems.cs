/*
 * Rewrites each child Text that carries an I2 Localize component with the translation of its term,
 * both at Start and on later calls.
 */
using UnityEngine;

public class RTUpdateItems : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UpdateItems();
    }

    public void UpdateItems()
    {
        var locs = GetComponentsInChildren<I2.Loc.Localize>();
        foreach (var loc in locs)
        {
            loc.transform.GetComponent<UnityEngine.UI.Text>().text = SDGameManager.T(loc.mTerm);
        }

        // Under a debug flag with Traditional Chinese active, Texts using a font named "font"
        // switch to the manager's default font when it isn't null.
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_ENABLE_TCN && I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
        {
            var texts = GetComponentsInChildren<UnityEngine.UI.Text>();
            Font defaultFont = PersistentSingleton<SDGameManager>.Instance.getDefaultFont();
            foreach (var text in texts)
            {
                if (text.font.name == "font" && defaultFont != null)
                {
                    text.font = defaultFont;
                }
            }
        }


    }
}
