/*
 * Asks the player for a store rating at a few fixed battle counts. If they decline, it offers to
 * send feedback by email instead. checkIfShowRate is the entry point and checkRateState decides
 * whether to prompt. Once the stored rate state is set, no further prompts appear.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;
public class RTRateController : MonoBehaviour
{
    void Start()
    {

    }

    public void checkIfShowRate()
    {
        // Builds where isOfficialPrironorVersion is set never show the prompt.
        if(PersistentSingleton<SDGameManager>.Instance.isOfficialPrironorVersion)
        {
          return;   
        }
        
        if(this.checkRateState())
        {
            string showMsg = SDGameManager.T("RATE_CONTENT");
            // Both choices set the rate state to 1, confirm doing so through goToRate, so the
            // prompt appears at most once. Declining leads to the feedback popup, whose cancel
            // does nothing.
            SLPopoutController.RatePopout(string.Empty, showMsg, FONT_SIZE.DEFAULT, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c1, SLPopoutController.PopoutWindowAlertActionType actionType) =>
            {
                if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    this.goToRate();
                }
                else if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
                {
                    PlayerPrefs.SetInt("InfiniteKniightRateState", 1);
                    string showMsg2 = SDGameManager.T("RATE_FEEDBACK_CONTENT"); ;

                    SLPopoutController.FeedbackPopout(string.Empty, showMsg2, FONT_SIZE.DEFAULT, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c2, SLPopoutController.PopoutWindowAlertActionType actionType2) =>
                    {
                        if (actionType2 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                        {
                            this.goToSendFeedBack();
                        } 
                    }, "con");
                }
            }, "con");
        }
    }

    public void goToRate()
    { 
        PlayerPrefs.SetInt("InfiniteKniightRateState", 1);
        // Records the rating choice before opening the store page, so the prompt stays suppressed
        // even if the page fails to open.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.infiniteknights"); 
    }

    public void goToSendFeedBack()
    {
        Application.OpenURL("mailto:feedback@studio.example");
    }

    /// <summary>
    /// Returns true only when no rating choice has been stored and battleTimes is exactly one of
    /// the listed values. For example, 8 shows the prompt and 9 does not.
    /// </summary>
    public bool checkRateState()
    {
        bool state = false;
        if(PlayerPrefs.GetInt("InfiniteKniightRateState", 0) == 0)
        {
            int battleTimes = PlayerPrefs.GetInt("battleTimes", 0);
            switch(battleTimes)
            {
                case 3:
                case 8:
                case 15:
                case 25:
                case 50:
                case 100:
                case 150:
                    state = true;
                    break;
            }
        }
        return state;

    }
}
