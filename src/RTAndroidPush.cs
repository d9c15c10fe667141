/*
 * Shows and toggles the push-notification setting. Start and UpdatePushState write enablePush into
 * stateText as localized ON or OFF, and pushBtnTapped flips the flag and refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTAndroidPush : MonoBehaviour {
    public Text stateText;
    public RTPushManager pushManager;
    // Start is called before the first frame update
    void Start() {
        UpdatePushState();
    }

    public void UpdatePushState() {
        if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush) {
            stateText.text = SDGameManager.T("ON");
        } else {
            stateText.text = SDGameManager.T("OFF");
        }
    }

    /// <summary>
    /// Only the stored setting changes here; pushManager is not called.
    /// </summary>
    public void pushBtnTapped() {
        if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush) {
            PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = false;
        } else {
            PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = true;
        }
        UpdatePushState();
    }
}
