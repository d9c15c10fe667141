/*
 * Shows and toggles the push-notification setting. Start fills the label from
 * settingData.enablePush, and pushBtnTapped flips that flag and refreshes the label through
 * UpdatePushState.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTAndroidPush : MonoBehaviour {
    public Text stateText;

    public RTPushManager pushManager;

    // Use this for initialization
    void Start () {
        UpdatePushState();
    }

    public void UpdatePushState()
    {
        if(PersistentSingleton<SDDataManager>.Instance.settingData.enablePush)
        {
            // The label shows the text SDGameManager.T returns for the key ON or OFF, not the raw
            // flag.
            stateText.text = SDGameManager.T("ON");
        }
        else
        {
            stateText.text = SDGameManager.T("OFF");
        }
    }

    public void pushBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = false;
        }
        else
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = true;
        }
        UpdatePushState();
    }
}
