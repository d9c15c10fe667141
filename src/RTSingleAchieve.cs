/*
 * Shows one achievement row. initAchieve finds the achievement CSV row whose id matches, fills the
 * title, description and rewards, asks the data manager for current progress by type, and switches
 * among received, claimable and unfinished views. achieveBtnTapped grants the rewards, records the
 * claim on this component and in the data manager, then reruns initAchieve to show the received
 * view. The red dot shows only while the row is claimable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleAchieve : MonoBehaviour
{
    //ui
    public Text achieveTitle;
    public Text achieveContent;
    public Text achieveProgress;
    public Text achieveGoldNum;
    public Text achieveGemNum;
    public Button achieveReceiveBtn;
    public Text achiveNotFinishText;
    public Text achieveState;
    public Image imgRewardReceived;

    //data
    public int id;
    public string achieveType;
    public int achieveReqNum;
    public int achieveCurrNum;
    public int achieveBonusGoldNum;
    public int achieveBonusGemNum;
    public bool isAchieveFinished;
    public bool isAchieveReceived;
    protected RTAchievementPanel achievePanel;

    public RTBasicRedDotController redDotAchieve;


    void Start()
    {
    }

    public void initAchieve()
    {
        // Hidden first so it stays visible only when the claimable branch below turns it on.
        redDotAchieve.hideRedDot();
        int doubleCionsRatio = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();
        List<Dictionary<string, string>> dictList1 = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("achievement");
        for (int i = 0; i < dictList1.Count; i++)
        {
            Dictionary<string, string> dict1 = dictList1[i];
            // If no row matches id, the text and reward fields keep their previous values.
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dict1["id"]) == id)
            {
                achieveTitle.text = SDGameManager.T("ACHI_NAME_" + id);
                string achieveContentString = string.Format(SDGameManager.T(dict1["des"]), dict1["achieveNum"]);
                achieveContent.text = achieveContentString;
                achieveType = dict1["achieveType"];
                achieveReqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(dict1["achieveNum"]);
                // Gold is scaled by the double-coin ratio: a row with 500 gold and a ratio of 2
                // pays 1000.
                achieveBonusGoldNum = PersistentSingleton<SDDataManager>.Instance.getInteger(dict1["rewardGold"]) * doubleCionsRatio;
                achieveBonusGemNum = PersistentSingleton<SDDataManager>.Instance.getInteger(dict1["rewardDiamond"]);
                achieveCurrNum = getAchieveCurrNum(achieveType);
                break;
            }
        }
        achieveProgress.text = SDGameManager.T("Completeness") + achieveCurrNum + "/" + achieveReqNum;

        // The progress text is cleared once the requirement is met, for example at 12/10.
        if(achieveCurrNum >= achieveReqNum)
        {
            achieveProgress.text = string.Empty;
        }

        achieveGoldNum.text = string.Empty + new Number(achieveBonusGoldNum);
        achieveGemNum.text = string.Empty + achieveBonusGemNum;


        // Only achieveBtnTapped sets isAchieveReceived here, so it decides the received view on
        // later calls.
        if (isAchieveReceived)
        {
            achieveReceiveBtn.gameObject.SetActive(false);
            imgRewardReceived.gameObject.SetActive(true);
            achiveNotFinishText.gameObject.SetActive(false);
        }
        else
        {
            achieveReceiveBtn.gameObject.SetActive(true);
            imgRewardReceived.gameObject.SetActive(false);
            if(achieveCurrNum >= achieveReqNum)
            {
                achieveReceiveBtn.interactable = true;
                isAchieveFinished = true; //100%
                // The button needs a CanvasGroup; the half alpha below marks it unavailable.
                achieveReceiveBtn.gameObject.GetComponent<CanvasGroup>().alpha = 1.0f;
                achieveState.text = SDGameManager.T("GotRewards");
                achiveNotFinishText.gameObject.SetActive(false);

                redDotAchieve.showRedDot();
            }
            else
            {
                isAchieveFinished = false;
                achieveReceiveBtn.interactable = false;
                achieveReceiveBtn.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
                achieveState.text = string.Empty;
                achiveNotFinishText.gameObject.SetActive(true);

            }
        }
    }





    public int getAchieveCurrNum(string type)
    {
        int num = 0;
        num = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType(type);
        return num;
    }

    public void achieveBtnTapped()
    {
        PersistentSingleton<SDDataManager>.Instance.AddCoin(achieveBonusGoldNum);

        PersistentSingleton<SDDataManager>.Instance.ChangeGem(achieveBonusGemNum);

        // Set before initAchieve runs below, so the row switches to the received view and hides
        // its button, which keeps this row from being claimed twice.
        isAchieveReceived = true;

        // The message shows the gold amount already scaled by the double-coin ratio.
        string message = SDGameManager.T("YouGetRewards") + " " + achieveBonusGoldNum + SDGameManager.T("Coins") + "," + achieveBonusGemNum + SDGameManager.T("Diamonds");

        SLPopoutController.CreatePopoutMessage(message);

        PersistentSingleton<SDDataManager>.Instance.setAchievementReceived(id);

        initAchieve();

        redDotAchieve.hideRedDot();
    }
}
