/*
 * Switches on the interface objects for the current I2 Localization language, once at start and
 * again on each refreshState call. Either Chinese variant enables cnTrans, and English enables
 * enTrans.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;

public class RTFontObjHelper : MonoBehaviour
{
    public Transform[] cnTrans;
    public Transform[] enTrans;

    void Start()
    {
        refreshState();
    }

    public void refreshState()
    {
        // Objects are only activated here, never deactivated, so any other language leaves both
        // arrays as the scene set them.
        if(LocalizationManager.CurrentLanguage == "Chinese (Simplified)" || LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
        {
            foreach(Transform trans in cnTrans)
            {
                trans.gameObject.SetActive(true);
            }
        }
        else if(LocalizationManager.CurrentLanguage == "English")
        {
            foreach (Transform trans in enTrans)
            {
                trans.gameObject.SetActive(true);
            }
        }
    }
}
