/*
 * Runs the rebirth confirmation. Opening it pools the revive effect, builds a text breakdown of
 * how many relic stones the current progress is worth, and may offer a one-time compensation.
 * Confirming plays the revive effect and an animation. clearData then awards the stones through
 * addElfStone, resets player progress, raises the dimension by one and reloads the scene.
 * getElfInfo and addElfStone repeat the same formula, one for display and one for the award, so a
 * change must be made in both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class RTRelicSelect : MonoBehaviour
{
    public SDReactiveDoor _reactiveDoor;
    public RTLeague _league;
    public SDHomeScene homeScene;
    public Text relicConfirmText;
    public Animation rebornAnim;
    /// <summary>
    /// Set when rebirth starts so repeated taps can't start a second run. It isn't cleared here;
    /// the panel is deactivated at the end of the run.
    /// </summary>
    public bool isProcessReactive;
    // Use this for initialization
    void Start()
    {

    }

    public void initRelicSelectPanel()
    {
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectRevive, 1);
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_KEEP_SIX_KNIGHT)
            relicConfirmText.text = SDGameManager.T("ReincarnateTextSix") + "\n\n";
        else
            relicConfirmText.text = SDGameManager.T("ReincarnateText") + "\n\n";
        relicConfirmText.text += SDGameManager.T("ElfStoneCalcuInfo") + "\n";
        relicConfirmText.text += getElfInfo() + "\n\n";
        relicConfirmText.text += SDGameManager.T("ConfirmRebornText");

        // Checked on every opening, so a player owed compensation sees the offer before
        // confirming.
        checkElfStoneCompensation();
    }

    public void checkElfStoneCompensation()
    {
        int reborn = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        // A player who has never reborn is marked as already compensated, so the offer never
        // appears before a first rebirth.
        if (reborn == 0)
            PersistentSingleton<SDDataManager>.Instance.settingData.GetElfStoneCompensation = 1;
        if (PersistentSingleton<SDDataManager>.Instance.settingData.GetElfStoneCompensation == 1)
            return;
        int maxLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        // Compensation is the highest passed level times the rebirth count squared: level 200 with
        // 3 rebirths gives 200 * 3 * 3 = 1800 stones.
        Number compStone = new Number(maxLv) * reborn * reborn;
        string msg = string.Format(SDGameManager.T("ElfStoneCompensation"), compStone.ToString());
        SLPopoutController.CreateAnnoucePopout("PopoutConfirmConLong", string.Empty, msg, 901, true,
                                                SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType choice)
            {
                // Only confirming pays out and sets the flag. Cancelling leaves it at 0, so the
                // offer returns on the next opening or confirm tap.
                if (choice == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    PersistentSingleton<SDDataManager>.Instance.addElfStoneNum(compStone);
                    PersistentSingleton<SDDataManager>.Instance.settingData.GetElfStoneCompensation = 1;
                }
            }, "con");
    }

    public string getElfInfo()
    {
        string info = string.Empty;
        Number stoneNum = Number.Zero;
        info = string.Empty;
        int passLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int reborn = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        // Gives ten stones at level 100 plus one per level above it, floored at zero: level 150
        // gives 60, level 95 gives 5 and level 85 gives 0.
        int maxLevNumStone = passLv - 100 + 10;
        if (maxLevNumStone < 0)
        {
            maxLevNumStone = 0;
        }
        info += SDGameManager.T("ElfStone_CurrLv") + passLv + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + maxLevNumStone) + "\n";

        //5星精灵骑士
        int star5KnightsNum = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
        // Every two five-star knights give one stone, rounded down.
        int knightStone = (int)(star5KnightsNum / 2.0f);
        info += SDGameManager.T("ElfStone_5StarKnightsNum") + star5KnightsNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + knightStone) + "\n";

        //5星满级精灵骑士
        int star5MaxLevelKnightsNum = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
        int knightMaxLvStone = star5MaxLevelKnightsNum;
        info += SDGameManager.T("ElfStone_MaxLvKnightsNum") + star5MaxLevelKnightsNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + knightMaxLvStone) + "\n";

        //金币
        Number goldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
        // Coins divided by one million, capped at 100 stones.
        Number goldStone = goldNum / 1000 / 1000;
        if (goldStone > 100)
        {
            goldStone = new Number(100);
        }
        info += SDGameManager.T("ElfStone_GoldNum") + goldNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + goldStone) + "\n";

        //公会指挥部等级  
        int mainCastleLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        // Each source truncates, so castle level 10 gives 3, 65 potion forges give 2 and 25
        // five-star equipment give 2.
        int mainCastleStone = (int)(mainCastleLv / 3.0f);
        info += SDGameManager.T("ElfStone_GuildNum") + mainCastleLv + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + mainCastleStone) + "\n";

        //炼金药剂锻造
        int forgePotionTime = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
        int forgePotionStone = (int)(forgePotionTime / 30.0f);
        info += SDGameManager.T("ElfStone_ForgePotionNum") + forgePotionTime + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + forgePotionStone) + "\n";

        //5星满级装备数量
        int star5EquipmentNum = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
        int equipMaxLvStone = (int)(star5EquipmentNum / 10.0f);
        info += SDGameManager.T("ElfStone_MaxLvEquipNum") + star5EquipmentNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", string.Empty + equipMaxLvStone) + "\n";

        // The sum is multiplied by (passLv - 100) / 10 + 1, with integer division truncating
        // toward zero and the result floored at 0. Levels 91 to 109 give 1, level 150 gives 6, and
        // level 90 or lower gives 0, so no stones at all. Example at level 150 with 4 five-star
        // knights, 1 max-level knight, 50 million coins, castle 10, 65 forges and 25 equipment: 60
        // + 2 + 1 + 50 + 3 + 2 + 2 = 120, times 6 = 720.
        stoneNum = maxLevNumStone + knightStone + knightMaxLvStone + goldStone + mainCastleStone + forgePotionStone + equipMaxLvStone;
        stoneNum *= Mathf.Max(0, (passLv - 100) / 10 + 1);
        info += string.Format(SDGameManager.T("ElfStone_Dimension_Text"), Mathf.Max(0, (passLv - 100) / 10 + 1)) + "\n";
        info += "<color=#FF7660>" + SDGameManager.T("ElfStoneAvailable") + ":" + stoneNum + "</color>";
        return info;
    }

    public void confirmReactiveBtnTapped()
    {
        // Rebirth is blocked while compensation is still owed, and the tap re-offers it instead.
        if (PersistentSingleton<SDDataManager>.Instance.settingData.GetElfStoneCompensation == 0)
        {
            checkElfStoneCompensation();
            return;
        }
        if (isProcessReactive)
            return;
        isProcessReactive = true;
        playReactiveAnim();
        StartCoroutine(IEReactiveAnim());
    }

    public IEnumerator IEReactiveAnim()
    {
        rebornAnim.gameObject.SetActive(true);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(9);
        // The screen is hidden and the data reset three seconds in, and the scene loads 1.5
        // seconds after that.
        yield return new WaitForSeconds(3.0f);
        gameObject.GetComponent<CanvasGroup>().alpha = 0.0f;
        clearData();

        yield return new WaitForSeconds(1.5f);
        PersistentSingleton<SDDataManager>.Instance.settingData.openSceneAnimPlayed = 0;
        // While isUploadingZYData is set, the scene is not reloaded here, but the panel is still
        // deactivated.
        if (!PersistentSingleton<SDGameManager>.Instance.isUploadingZYData)
        {
            SLLoadingSceneController.LoadScene("new");
            SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
        }
        gameObject.SetActive(false);
    }

    public void clearData()
    {
        // Must run before the reset and SetMaxPassLevel(1), because it reads the pass level,
        // coins, knights and other progress as they stand.
        addElfStone();
        RTHirePanel panel = _league.hirePanel.GetComponent<RTHirePanel>();
        PersistentSingleton<SDDataManager>.Instance.resetPlayerData();
        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(1);
        // The dimension counts rebirths and goes up by one only after the award has been added.
        PersistentSingleton<SDDataManager>.Instance.SetDimension(PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1);
        _reactiveDoor.initReactiveDoor();

        PersistentSingleton<SDDataManager>.Instance.settingData.JobsLockState = 0;
        PersistentSingleton<SDDataManager>.Instance.settingData.ForgeLockState = 0;
        // The refresh timestamps go back to fixed earliest values in their usual formats (full
        // timestamp or date only) before SetupDatas runs.
        PersistentSingleton<SDDataManager>.Instance.settingData.missionRefreshTime = "19700101000000";
        PersistentSingleton<SDDataManager>.Instance.settingData.goodsRefreshTime = "19700101";
        PersistentSingleton<SDDataManager>.Instance.settingData.employersRefreshTime = "19700101000000";
        PersistentSingleton<SDDataManager>.Instance.SetupDatas();
        // homeScene is an optional reference; the Unity object check skips the red dot refresh
        // when it isn't set.
        if (homeScene)
        {
            homeScene.refreshRedDots();
        }
    }

    public void addElfStone()
    {
        Number stoneNum = Number.Zero;
        int passLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int maxLevNumStone = passLv - 100 + 10;
        if (maxLevNumStone < 0)
            maxLevNumStone = 0;

        int star5KnightsNum = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
        int knightStone = (int)(star5KnightsNum / 2.0f);

        int star5MaxLevelKnightsNum = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
        int knightMaxLvStone = star5MaxLevelKnightsNum;

        Number goldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
        Number goldStone = goldNum / 1000 / 1000;
        if (goldStone > 100)
        {
            goldStone = new Number(100);
        }

        int mainCastleLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        int mainCastleStone = (int)(mainCastleLv / 3.0f);

        int forgePotionTime = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
        int forgePotionStone = (int)(forgePotionTime / 30.0f);

        int star5EquipmentNum = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
        int equipMaxLvStone = (int)(star5EquipmentNum / 10.0f);

        stoneNum = maxLevNumStone + knightStone + knightMaxLvStone + goldStone + mainCastleStone + forgePotionStone + equipMaxLvStone;
        int dim = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        stoneNum *= Mathf.Max(0, (passLv - 100) / 10 + 1);
        // Applies the same formula as getElfInfo, so the amount awarded matches the total shown in
        // the confirmation text.
        PersistentSingleton<SDDataManager>.Instance.addElfStoneNum(stoneNum);
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        if (homeScene)
        {
            homeScene.refreshHomeInfo();
        }
    }

    public void playReactiveAnim()
    {
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive(new Vector3(0, 0, 200));
    }

    public string getTextColor(string color, string txt)
    {
        string str = string.Empty;
        // Only red, green and blue are known. Any other name returns an empty string, dropping txt
        // entirely.
        if (color == "red")
        {
            str = "<color=#FF0000FF>" + txt + "</color>";
        }
        else if (color == "green")
        {
            str = "<color=#68C26CFF>" + txt + "</color>";
        }
        else if (color == "blue")
        {
            str = "<color=#3485FFFF>" + txt + "</color>";
        }
        return str;
    }
}
