/*
 * Shows one quest row and handles its button. initTarget finds the row of the "target" CSV whose
 * id equals `id`. It loads the rewards, flags and description, and reads progress from inventory,
 * levels or PlayerPrefs for "items" targets, or from the saved count keyed by npcId for other
 * types. It then marks the row and the NPC as MissionDone or MissionDispatched.
 * TargetStateBtnTapped acts on that state: it claims the reward, abandons a cancellable quest, or
 * shows a cannot-cancel message. Mission strings are comma-separated and read by index: kind,
 * requirement id, requirement count.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using System.Linq;
using UnityEngine.SceneManagement;

public class RTSingleTarget : MonoBehaviour
{
    public  Text targetContent;

    public  Text targetProgress;

    public  Text targetGoldNum;

    public  Text targetGemNum;

    public  Text targetState;


    /// <summary>
    /// Matched against the CSV "id" column in initTarget; any value above 12000 also hides the
    /// guide tag.
    /// </summary>
    public int id = 0;

    /// <summary>
    /// Keys the saved NPC state and the target-list entry, and for non-item targets the saved
    /// progress count.
    /// </summary>
    public int npcId = 0;

    public int targetId = 0;

    public int targetCurrentNum = 0;

    public int targetReqNum = 0;

    public int targetBonusGoldNum = 0;

    public int targetBonusGemNum = 0;

    /// <summary>
    /// Set only by initTarget; TargetStateBtnTapped chooses claim, abandon or refusal from it.
    /// </summary>
    public SDConstants.NPCState  targetCurrState;

    public bool canBeCancel = false;

    public bool isMainMission = false;

    public string targetName = "";

    public string targetType = "";

    /// <summary>
    /// Raw comma-separated mission string; getTagetReqId and getTagetReqNum split it again on every
    /// call, so it needs at least three fields once initTarget has run.
    /// </summary>
    public string targetMission = "";

    public string targetDes = "";

    public string targetDialog = "";

    public string targetDialogComplete = "";

    protected RTTargetPanel targetPanel;

    public bool isMissionDone = false;

    public Transform guideTag;

    public Image targetStateBtnImg;

    /// <summary>
    /// Index 0 is used for a dispatched quest and index 1 for a finished one, so at least two
    /// sprites are needed.
    /// </summary>
    public Sprite[] btnBgSps;

    void Start ()
    {
        // Cached for the confirm callbacks, which rebuild or refresh the parent panel, so this row
        // must sit under an RTTargetPanel.
        targetPanel = GetComponentInParent<RTTargetPanel>();
    }

    public void initTarget()
    {
        isMissionDone = false;
        // The whole table is read and scanned linearly on each call.
        List<Dictionary<string,string>> targetConfigs =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        // Only gold is scaled by this ratio: rewardGold 50 with a ratio of 2 gives 100, while the
        // gem reward stays as configured.
        int ratio = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();
        for(int i = 0 ; i < targetConfigs.Count ; i++)
        {
            Dictionary<string,string> targetCfg = targetConfigs[i];
            if(PersistentSingleton<SDDataManager>.Instance.getInteger(targetCfg["id"]) == id)
            {
                targetBonusGoldNum =  PersistentSingleton<SDDataManager>.Instance.getInteger(targetCfg["rewardGold"])*ratio;
                targetBonusGemNum =  PersistentSingleton<SDDataManager>.Instance.getInteger(targetCfg["rewardDiamond"]);
                canBeCancel = PersistentSingleton<SDDataManager>.Instance.getInteger(targetCfg["canBeCancel"]) == 1 ?  true : false;
                isMainMission = PersistentSingleton<SDDataManager>.Instance.getInteger(targetCfg["isMainMission"]) == 1 ?  true : false;
                targetName = targetCfg["name"];
                targetType = targetCfg["type"];
                targetMission = targetCfg["mission"];
                string[] missionArray = targetCfg["mission"].Split(',');
                targetDes =  SDGameManager.T(targetCfg["description"]);
                // These helpers read targetMission, so they only see this row's mission because it
                // was assigned just above.
                int tagetReqId = getTagetReqId();
                int targetReqtNum = getTagetReqNum();
                string targetReqName = getTagetReqName(tagetReqId,missionArray[0]);
                // Fills the placeholders: with mission "potion,3,5" and text "Collect {1} {0}",
                // {0} becomes the name of potion 3 and {1} becomes 5.
                targetDes = targetDes.Replace("{0}",targetReqName);
                targetDes = targetDes.Replace("{1}",targetReqtNum.ToString());
                targetDialog = targetCfg["dialog"];
                targetDialogComplete = targetCfg["dialog_complete"];
                // For "items" the progress comes from live counters chosen by the first field; an
                // unlisted kind leaves targetCurrentNum at its previous value.
                if(targetCfg["type"] == "items")
                {
                    targetReqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]);
                    if(missionArray[0] == "material")
                    {
                       targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]));
                    }else if(missionArray[0] == "potion")
                    {
                       targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]));
                    }else if(missionArray[0] == "castleLv")
                    {
                       targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
                    }else if(missionArray[0] == "passLv")
                    {
                       targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
                    }else if(missionArray[0] == "upgradeWood")
                    {
                       targetCurrentNum =PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();
                    }else if(missionArray[0] == "unlockJobs")
                    {
                       targetCurrentNum = PlayerPrefs.GetInt("JobsLockState",0);
                    }else if(missionArray[0] == "unlockForge")
                    {
                       targetCurrentNum = PlayerPrefs.GetInt("ForgeLockState",0);
                    }
                    else if(missionArray[0] == "exchangeMaterial")
                    {
                       targetCurrentNum = PlayerPrefs.GetInt("ExchangeMaterialState",0);
                    }
                }else
                {
                    // Non-item targets keep their progress as a saved count per NPC.
                    targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getTargetProgressNum(npcId);
                }
                // The first matching row wins; if none matches, every field keeps its earlier
                // value.
                break;
            }
        }
        // Recomputed from targetMission for every type, so non-item targets also get their
        // required count.
        targetReqNum = getTagetReqNum();
        // Reaching or passing the requirement finishes the quest: 7 of 5 counts as done.
        if(targetCurrentNum >= targetReqNum)
        {
            isMissionDone = true;
        }else
        {
            isMissionDone = false;
        }
        targetContent.text =  targetDes;
        // The shown count is capped at the requirement, so 7 of 5 displays "5/5".
        targetProgress.text = SDGameManager.T("Completeness") + (targetCurrentNum <= targetReqNum ?  targetCurrentNum : targetReqNum) + "/" + (targetReqNum);
        targetGoldNum.text = "" + new Number(targetBonusGoldNum);
        targetGemNum.text = "" + targetBonusGemNum;

        if(isMissionDone)
        {
            targetState.text = SDGameManager.T("GotRewards");
            targetCurrState = SDConstants.NPCState.MissionDone;
            // The NPC state is written back on every init, so the stored state follows the row's
            // current progress.
            PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.MissionDone);
            targetStateBtnImg.sprite = btnBgSps[1];
        }else
        {
            targetCurrState = SDConstants.NPCState.MissionDispatched;
            targetState.text = SDGameManager.T("CurrentQuests");
            PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.MissionDispatched);
            targetStateBtnImg.sprite = btnBgSps[0];
        }
        // The guide tag shows only for targets that are neither cancellable nor main missions and
        // whose id is at most 12000.
        if(canBeCancel || isMainMission || id > 12000)
        {
            guideTag.gameObject.SetActive(false);
        }else
        {
            guideTag.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the second mission field as an integer.
    /// </summary>
    public int getTagetReqId()
    {
        string[] missionArray = targetMission.Split(',');
        return PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]);
    }

    /// <summary>
    /// Gives the text for {0}. Potions and materials use their looked-up names. Any kind containing
    /// "hire" is translated from everything after its first four characters, so "hireX" looks up
    /// "X". Forge and killBoss kinds show the id as digits. Any other kind gives an empty string.
    /// </summary>
    public  string getTagetReqName(int id,string type)
    {
        string  res = string.Empty;
        if(type == "potion")
        {
            res = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(id);
        }else if(type == "material")
        {
            res = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(id);
        }else if(type.Contains("hire"))
        {
            res = SDGameManager.T(type.Substring(4));
        }else if(type.Contains("forge"))
        {
            res = id + "";
        }else if(type == "killBoss")
        {
            res = id + "";
        }
        return res;
    }

    /// <summary>
    /// Returns the third mission field as an integer, the required count.
    /// </summary>
    public int getTagetReqNum()
    {
        string[] missionArray = targetMission.Split(',');
        return PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]);
    }

    /// <summary>
    /// Only material and potion item targets spend the required amount from inventory on
    /// completion; level and unlock kinds spend nothing.
    /// </summary>
    public void checkIfConsumeItem()
    {
        if(targetType == "items")
        {
             string[] missionArray = targetMission.Split(',');
            
            if(missionArray[0] == "material")
            {
                PersistentSingleton<SDDataManager>.Instance.consumeMaterial(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]),PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]));
            }else if(missionArray[0] == "potion")
            {
                PersistentSingleton<SDDataManager>.Instance.consumePotion(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]),PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]));
            }
        }
    }

    public void TargetStateBtnTapped()
    {
        if(targetCurrState == SDConstants.NPCState.MissionDone)
        {
            string desStr = SDGameManager.T("CompleteQuest") + targetDes;
            // The rewards are given only inside the confirm callback, so cancelling the popup
            // leaves everything unchanged.
            SLPopoutController.CreatePopoutAlert(string.Empty, desStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,delegate(SLPopoutController c,SLPopoutController.PopoutWindowAlertActionType d)
            {   
                if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    // Rewards are paid first. Then the NPC is reset, the target is removed, and
                    // the completion count is raised.
                    PersistentSingleton<SDDataManager>.Instance.AddCoin(targetBonusGoldNum);
                    PersistentSingleton<SDDataManager>.Instance.ChangeGem(targetBonusGemNum);
                    PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.Idle);
                    PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(npcId);
                    PersistentSingleton<SDDataManager>.Instance.addTargetCoucilTargetCompleteNum();
                    // Deactivating the row does not stop this callback, so item consumption, the
                    // achievement and the panel rebuild still run.
                    gameObject.SetActive(false);
                    checkIfConsumeItem();
                    PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("finishTarget",1);
                    targetPanel.initTargetPanel();
                    // Main-mission progress advances only when the guide-target check also passes;
                    // an unset key counts as 12001, so the first advance stores 12002.
                    if(isMainMission && PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget())
                    {
                        
                        int targetProcess = PlayerPrefs.GetInt("mainMissionProgress" ,12001) + 1;
                        PlayerPrefs.SetInt("mainMissionProgress",  targetProcess);
                        Debug.Log("mainMissionProgress:" + PlayerPrefs.GetInt("mainMissionProgress" ,12001));
                    }
                }
            },"con");
        }else if(canBeCancel == true)
        {
            string desStr = SDGameManager.T("AbandonQuest") + targetDes;
            SLPopoutController.CreatePopoutAlert(string.Empty, desStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,delegate(SLPopoutController c,SLPopoutController.PopoutWindowAlertActionType d)
            {   
                if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    // Abandoning gives no reward and spends no items, and it only refreshes the
                    // panel's target count instead of rebuilding the panel.
                    PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.Idle);
                    PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(npcId);
                    gameObject.SetActive(false);
                    targetPanel.refreshTargetNum();
                }
            },"con");
        }else
        {
            // Reached when the quest is neither finished nor cancellable.
            string cannotCancelContentStr = SDGameManager.T("QUEST_CANNOT_CANCEL");
            SLPopoutController.CreatePopoutMessage(cannotCancelContentStr, 901, null);
        }
    }

    /// <summary>
    /// Grants the reward without checking progress and without spending items. It advances
    /// main-mission progress without the guide-target check and removes the target at the end.
    /// </summary>
    public void DEBUG_FinishTargetBtnTapped()
    {
        string desStr = SDGameManager.T("CompleteQuest") + targetDes;
        SLPopoutController.CreatePopoutAlert(string.Empty, desStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,delegate(SLPopoutController c,SLPopoutController.PopoutWindowAlertActionType d)
        {   
            if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                PersistentSingleton<SDDataManager>.Instance.AddCoin(targetBonusGoldNum);
                PersistentSingleton<SDDataManager>.Instance.ChangeGem(targetBonusGemNum);
                PersistentSingleton<SDDataManager>.Instance.addTargetCoucilTargetCompleteNum();
                gameObject.SetActive(false);
                PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("finishTarget",1);
                if(isMainMission)
                {
                    int targetProcess = PlayerPrefs.GetInt("mainMissionProgress" ,12001) + 1;
                    PlayerPrefs.SetInt("mainMissionProgress",  targetProcess);
                    Debug.Log("mainMissionProgress:" + PlayerPrefs.GetInt("mainMissionProgress" ,12001));
                }
                PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(npcId);
                PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.Idle);
                targetPanel.initTargetPanel();
            }
        },"con");
    }
}
