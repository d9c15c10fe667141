/*
 * Holds the calendar's RTSignUpItem cells and numbers them by array order. It routes the claim
 * button to whichever cell is today's, and grays the button when that cell's reward has been
 * taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSignUpPanel : MonoBehaviour
{
    public RTSignUpItem[] signUpItems;

    public RTRedDotSignUp redDotSignUp;

    public Transform rareHeroInfoPanel;

    public Transform getKnightAnim;

    public _2dxFX_GrayScale grayScale;

    // Use this for initialization
    void Start()
    {

    }
    public void initSignUpPanel()
    {
        for (int i = 0; i < signUpItems.Length; i++)
        {
            RTSignUpItem item = signUpItems[i];
            item.dayIndex = i;
            item.initSignUpItem();
        }
        // Must run after every item is initialised, since it reads their isCurrGetRewardDay and
        // isRewardReceived.
        refershGetrewardBtn();
    }

    public void refershGetrewardBtn()
    {
        for (int i = 0; i < signUpItems.Length; i++)
        {
            RTSignUpItem item = signUpItems[i];
            // Only the first matching cell decides; if no cell is today's, the grayscale state is
            // left as it was.
            if (item.isCurrGetRewardDay)
            {
                if (item.isRewardReceived)
                {
                    grayScale.enabled = true;
                }
                else
                {
                    grayScale.enabled = false;
                }
                break;
            }
        }
    }

    public void getSignUpReward()
    {
        for (int i = 0; i < signUpItems.Length; i++)
        {
            RTSignUpItem item = signUpItems[i];
            if (item.isCurrGetRewardDay)
            {
                item.getReawrd();
                break;
            }
        }
        // Refreshes afterwards so the button grays once the claim marks the cell as received.
        refershGetrewardBtn();
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        redDotSignUp.CheckRedDot();
    }
}
