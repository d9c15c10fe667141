/*
 * Debug buttons that credit currencies through the shared SDDataManager singleton and simulate
 * offline gathering. The two dispatch methods advance the player's online time and multiply each
 * mine speed by the elapsed amount. They then show a material rewards popup with the three totals
 * and credit wood, stone and copper. The clear method wipes PlayerPrefs, online time and Game Data
 * Editor saves together.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTDebugManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

    /// <summary>
    /// Amounts are built from decimal strings, so values beyond the int range, as in the larger
    /// coin buttons, can be written directly.
    /// </summary>
    public void addCoin10()
    {
        PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number("1000000"));
    }

    public void addCoin100()
    {
        PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number("1000000000"));
    }

    public void addTicket100()
    {
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(100);
    }

    public void addCoin1000()
    {
        PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number("1000000000000"));
    }

    public void addCoin1000000()
    {
        PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number("1000000000000000"));
    }

    public void addGem10()
    {
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(10000);
    }

    public void add1minDispatchResource()
    {
        int minTime = 60;
        // Online time advances before the zero check, so it moves even when every mine speed is
        // zero and no reward follows.
        PersistentSingleton<SDDataManager>.Instance.ChangePlayerOnlineTime(minTime);
        // Each total is speed times elapsed time: a wood speed of 5 gives 5 * 60 = 300 wood.
        int woodNum = PersistentSingleton<SDDataManager>.Instance.getWoodMineSpeed() * minTime;
        int stoneNum = PersistentSingleton<SDDataManager>.Instance.getStoneMineSpeed() * minTime;
        int copperNum = PersistentSingleton<SDDataManager>.Instance.getCopperMineSpeed() * minTime;

        // When all three totals are zero, both the popup and the crediting are skipped.
        if (woodNum != 0 || stoneNum != 0 || copperNum != 0)
        {
            SLPopoutController.CreateMaterialRewardsPopoutAlert(
                SDGameManager.T("YouGetRewards"),
                string.Empty,
                string.Empty + new Number(woodNum),
                string.Empty + new Number(stoneNum),
                string.Empty + new Number(copperNum),
                901, true,
                SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
                null,
                "Windows/PopoutMaterialRewardConfirmCon");

            // The popup only displays totals computed above, so a change to how a total is derived
            // must keep both the popup and the credited amount in step.
            PersistentSingleton<SDDataManager>.Instance.changeWoodNum(woodNum);
            PersistentSingleton<SDDataManager>.Instance.changeStoneNum(stoneNum);
            PersistentSingleton<SDDataManager>.Instance.changeCopperNum(copperNum);
        }
    }

    public void clearDataBtnTapped()
    {
        // Three separate stores are cleared here, and progress kept in any one of them survives if
        // its call is dropped.
        PlayerPrefs.DeleteAll();
        PersistentSingleton<SDDataManager>.Instance.resetPlayerOnlineTime();
        GameDataEditor.GDEDataManager.ClearSaved();
    }

    public void add1hourDispatchResource()
    {
        // This follows the one-minute flow with 3600 in place of 60, so a stone speed of 2 yields
        // 7200 stone.
        int minTime = 3600;
        PersistentSingleton<SDDataManager>.Instance.ChangePlayerOnlineTime(minTime);
        int woodNum = PersistentSingleton<SDDataManager>.Instance.getWoodMineSpeed() * minTime;
        int stoneNum = PersistentSingleton<SDDataManager>.Instance.getStoneMineSpeed() * minTime;
        int copperNum = PersistentSingleton<SDDataManager>.Instance.getCopperMineSpeed() * minTime;

        if (woodNum != 0 || stoneNum != 0 || copperNum != 0)
        {
            SLPopoutController.CreateMaterialRewardsPopoutAlert(
                SDGameManager.T("YouGetRewards"),
                string.Empty,
                string.Empty + new Number(woodNum),
                string.Empty + new Number(stoneNum),
                string.Empty + new Number(copperNum),
                901, true,
                SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
                null,
                "Windows/PopoutMaterialRewardConfirmCon");
            PersistentSingleton<SDDataManager>.Instance.changeWoodNum(woodNum);
            PersistentSingleton<SDDataManager>.Instance.changeStoneNum(stoneNum);
            PersistentSingleton<SDDataManager>.Instance.changeCopperNum(copperNum);
        }
    }
}
