/*
 * Each test starts a new save, which holds 1000 coins, opens a panel through taps and checks
 * coins, levels and screen text after each step. Round builds one upgrade tap per building in list
 * order, so each call raises every building by one level wherever the castle level and the coins
 * allow. OpenDecoration and OpenJobs hold the taps that reach the two panels, and OpenJobs also
 * pays to unlock the jobs.
 */
using System;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

// The home screen's economy: buildings and the castle, gold workplaces, mines and the exchange.
public class EconomyTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	/// <summary>
	/// Ten buildings, so one full Round adds ten building levels of castle exp.
	/// </summary>
	static readonly string[] buildings = { "theater", "wall", "garden", "congressHall", "knightResidence", "knightRestaurant",
		"altar", "stable", "utilityRoom", "mageHall" };

	// Each building's upgrade button once.
	static string[] Round()
	{
		return buildings.Select(b => "tap RTDecorationPanel." + b + "UpgradeBtnTapped").ToArray();
	}

	static void OpenDecoration()
	{
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.upgradeBtnTapped", "wait 0.5");
	}

	// The jobs screen, unlocked for 200 coins, with the mines on it.
	static void OpenJobs()
	{
		Play.Run("tap SDHomeScene.dispatchBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5",
			"tap SLPopoutController.confirmBtnTapped", "wait 0.5");
	}

	[Fact]
	public void BuildingUpgradesPayCoinsAndAddCastleExpAndTheCastleLevelAddsKnightSlotsAndCareers()
	{
		Play.NewGameAtHome();
		// Added to the starting 1000, so 13000 coins pay for every upgrade in this test.
		Data.AddCoin(12000);
		OpenDecoration();
		string screen = Play.Run("tap RTDecorationPanel.theaterUpgradeBtnTapped", "show");
		// The theater's first level costs 40: 13000 − 40 = 12960.
		Assert.True(Data.GetCoin() == 12960);
		Assert.Equal(1, Data.getDecoTheaterLv());
		Assert.Contains("theaterLvText: \"LV.1/30\"", screen);
		Assert.Contains("mainCastleExpText: \"1/9\"", screen);

		// Nine more levels of 1 make the castle's 9 exp: level 2.
		screen = Play.Run(Round().Skip(1).Concat(new[] { "show" }).ToArray());
		Assert.Equal(2, Data.getMainCastleLevel());
		Assert.Contains("contentText: \"GuildUpgradeHint\"", screen);
		Assert.Equal(3, Data.getMaxKnightHireNum());

		// Level 3, a milestone, adds three knight slots.
		screen = Play.Run(Round().Concat(new[] { "show" }).ToArray());
		Assert.Equal(3, Data.getMainCastleLevel());
		Assert.Equal(6, Data.getMaxKnightHireNum());
		Assert.Contains("contentText: \"UpgradeGuildMsg\"", screen);
		Assert.Contains("contentText: \"MSG_KNIGHT_NUM_ADD\"", screen);
		Assert.Contains("mainCastleLvText: \"LV.3/30\"", screen);

		// Castle level 5 lets the wall reach 5, which unlocks the archer.
		Play.Run(Round().Concat(Round()).ToArray());
		Assert.Equal(5, Data.getMainCastleLevel());
		Assert.Equal(0, Data.getUnlockedArcherLv());
		screen = Play.Run("tap RTDecorationPanel.wallUpgradeBtnTapped", "show");
		Assert.Equal(1, Data.getUnlockedArcherLv());
		Assert.Contains("contentText: \"MSG_BUILDING_UPGRADE\"", screen);
		// The upgrades so far cost exactly the 13000 coins held.
		Assert.True(Data.GetCoin() == 0);
		Play.NoErrors();
	}

	[Fact]
	public void ABuildingStopsAtTheCastleLevelAndAnUpgradeWithTooLittleGoldIsRefused()
	{
		Play.NewGameAtHome();
		OpenDecoration();
		// At castle level 1 the wall stops at level 1, so only the first tap pays its 40 and the
		// second is refused.
		string screen = Play.Run("tap RTDecorationPanel.wallUpgradeBtnTapped", "tap RTDecorationPanel.wallUpgradeBtnTapped", "show");
		Assert.Equal(1, Data.getDecoWallLv());
		Assert.True(Data.GetCoin() == 960);
		Assert.Contains("contentText: \"UpgradeGuildFirst\"", screen);

		// With no coins left, the garden's upgrade is refused and its level stays 0.
		Data.SubCoin(Data.GetCoin());
		screen = Play.Run("tap RTDecorationPanel.gardenUpgradeBtnTapped", "show");
		Assert.Equal(0, Data.getDecoGardenLv());
		Assert.Contains("contentText: \"CoinsNotEnough\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void TheJobsUnlockForTwoHundredAndAWorkplaceEarnsGoldToCollectAndUpgrades()
	{
		Play.NewGameAtHome();
		OpenJobs();
		Assert.Equal(1, PlayerPrefs.GetInt("JobsLockState", 0));
		// The first confirm pays the 200-coin unlock: 1000 − 200 = 800.
		Assert.True(Data.GetCoin() == 800);

		// Opening workplace 1 costs 20: 800 − 20 = 780.
		Play.Run("tap RTSingleJob#1.upgradeBtnTapped");
		Assert.Equal(1, Data.getJobsUnlockLv(0));
		Assert.True(Data.GetCoin() == 780);
		// A minute has passed since: three periods of 20 seconds, 3 gold each.
		Data.setJobsStartTime(0, DateTime.Now.AddSeconds(-61).ToString("yyyyMMddHHmmss"));
		// The wait lets the workplace's timer update its stored gold from the start time.
		Play.Run("wait 20");
		Assert.True(Data.getJobsCurrGoldNum(0) == 9);
		string screen = Play.Run("tap RTSingleJob#1.collectBtnTapped", "show");
		// Collecting moves the 9 gold into the balance: 780 + 9 = 789.
		Assert.True(Data.GetCoin() == 789);
		Assert.True(Data.getJobsCurrGoldNum(0) == 0);
		Assert.Contains("contentText: \"YouGetRewards9\"", screen);

		screen = Play.Run("tap RTSingleJob#1.upgradeBtnTapped", "show");
		Assert.Equal(2, Data.getJobsUnlockLv(0));
		// Level 2 costs 40: 789 − 40 = 749, and raises the capacity to 100.
		Assert.True(Data.GetCoin() == 749);
		Assert.Contains("levelText: \"LV.2\"", screen);
		Assert.Contains("capacityText: \"Capacity:0/100\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void AMineUnlocksUpgradesYieldsWoodOverTimeAndTakesAKnight()
	{
		Play.NewGameAtHome();
		// One passed floor, without which the mine cannot be unlocked.
		Data.SetMaxPassLevel(1);
		OpenJobs();
		Play.Run("tap RTDispatchPanel.initDispatchPanel", "tap RTDispatchMission#1.unlockBtnTapped");
		Assert.Equal(1, Data.getWoodMineLv());
		// Unlocking the mine costs 50: 800 − 50 = 750.
		Assert.True(Data.GetCoin() == 750);
		int wood = Data.getWoodNum();
		Play.Run("wait 5");
		// At level 1 the mine yields one wood per second: five seconds give 5.
		Assert.Equal(wood + 5, Data.getWoodNum());

		// An hour away, counted as the panel opens again.
		wood = Data.getWoodNum();
		PlayerPrefs.SetString("lastDispatchCalculateTime", DateTime.Now.AddHours(-1).ToString());
		Play.Run("tap RTDispatchPanel.initDispatchPanel");
		// An hour back gives 3600 wood; the range allows up to two more from seconds ticking
		// during the call.
		Assert.InRange(Data.getWoodNum() - wood, 3600, 3602);
		// A clock set back an hour takes no wood away.
		wood = Data.getWoodNum();
		PlayerPrefs.SetString("lastDispatchCalculateTime", DateTime.Now.AddHours(1).ToString());
		Play.Run("tap RTDispatchPanel.initDispatchPanel");
		Assert.InRange(Data.getWoodNum() - wood, 0, 2);

		// Level 2 costs 400: 750 − 400 = 350, and doubles the yield to 2 per second.
		string screen = Play.Run("tap RTDispatchMission#1.upgradeBtnTapped", "show");
		Assert.Equal(2, Data.getWoodMineLv());
		Assert.True(Data.GetCoin() == 350);
		Assert.Contains("materialAddSpeedText: \"+2/s\"", screen);

		int id = 1;
		int hashcode = Data.getKnightUniqHashcode("mine");
		// A spare knight with its own hash code to send to the mine.
		Data.setHeroOwned(id, 1, Number.Zero, hashcode, Data.GetHeroDataByID(id, 0).name, Number.Zero, 0);
		Play.Run("tap RTDispatchMission#1.showHeroesSelectPanel 1", "wait 0.5", "tap SDSingleItem#1.itemBtnTapped");
		// Picking it for the panel's slot 1 stores it as knight2Hashcode and sets its state to 2.
		Assert.Equal(hashcode, Data.woodTeam.knight2Hashcode);
		Assert.Equal(2, Data.GetHeroOwnedByHashcode(hashcode).state);
		screen = Play.Run("tap RTDispatchMission#1.showHeroesSelectPanel 2", "wait 0.5", "show");
		// The only knight is now busy, so the second slot's list shows no knight names.
		Assert.DoesNotContain("nameText", screen);
		Play.NoErrors();
	}

	[Fact]
	public void TheExchangeTurnsWoodIntoMaterialsAtTheChosenRatio()
	{
		Play.NewGameAtHome();
		Data.changeWoodNum(600);
		OpenJobs();
		Play.Run("tap RTDispatchPanel.initDispatchPanel", "tap RTDispatchPanel.exchangeBtnTapped", "wait 0.5");
		Play.Run("tap RTSingleExchangeItem#1.exchangeBtnTapped");
		// At ratio X1, 50 wood buys one material: 600 − 50 = 550.
		Assert.Equal(550, Data.getWoodNum());
		Assert.Equal(1, Data.getMaterialNum(10001));

		string screen = Play.Run("tap RTDispatchExchange.ratioBtnTapped", "tap RTSingleExchangeItem#1.exchangeBtnTapped", "wait 1", "show");
		Assert.Equal(50, Data.getWoodNum());
		// At X10, 500 wood buys ten more: 550 − 500 = 50 wood and 1 + 10 = 11 materials.
		Assert.Equal(11, Data.getMaterialNum(10001));
		Assert.Contains("ratioText: \"X10\"", screen);
		Assert.Contains("materialNumText: \"X500\"", screen);
		Assert.Contains("woodNumText: \"50\"", screen);

		// The stone tab's materials cost stone, of which there is none.
		screen = Play.Run("tap RTDispatchExchange.materialTypeSelectBtnTapped 2", "tap RTSingleExchangeItem#1.exchangeBtnTapped", "show");
		Assert.Contains("echangeNameText: \"Rough Stone\"", screen);
		Assert.Contains("contentText: \"ResourcesNotEnough\"", screen);
		Assert.Equal(0, Data.getMaterialNum(10011));
		Play.NoErrors();
	}
}
