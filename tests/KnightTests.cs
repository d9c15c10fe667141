/*
 * Drives the league's hire, knight list, training and team screens and the altar's star-up through
 * Play.Run, checking SDDataManager's owned knights, employers, coins and gems. Tap turns a chosen
 * list entry into a command naming an SDSingleItem by its 1-based position among all such objects
 * in the scene. It must be built after the list is open and before anything adds or removes items.
 * Knight writes an owned knight straight into the save, so a test can set up a guild without
 * hiring. Every test begins with Play.NewGameAtHome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Hire, manage, train and star up knights (the league's and the altar's screens).
public class KnightTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	// The tap on a list item: the active SDSingleItem under that list showing that knight (or hire card).
	static string Tap(Component list, Func<SDSingleItem, bool> which)
	{
		// The position comes from FindObjectsOfType order because the command numbers SDSingleItem
		// objects across the scene, not within one list. The match is limited to the list's
		// children so that an item under another list is never picked. First throws if nothing
		// under the list matches.
		SDSingleItem[] items = Object.FindObjectsOfType<SDSingleItem>();
		SDSingleItem item = list.GetComponentsInChildren<SDSingleItem>().First(which);
		// The command's numbering is 1-based, so the first object found is #1.
		return "tap SDSingleItem#" + (Array.IndexOf(items, item) + 1) + ".itemBtnTapped";
	}

	static string Card(RTHirePanel hire, int index)
	{
		// Matches by reference to the slot's singleEmployer, so index picks a slot in hireItems,
		// not a position on screen.
		return Tap(hire, i => i == hire.hireItems[index].singleEmployer);
	}

	static RTHirePanel OpenHire()
	{
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.hireBtnTapped", "wait 0.5");
		return Object.FindObjectOfType<RTHirePanel>();
	}

	static List<int> Employers()
	{
		// One employer id per hire slot, 0 to maxHireNumPerTime - 1; comparing two of these lists
		// shows whether a refresh rolled new knights.
		return Enumerable.Range(0, SDConstants.maxHireNumPerTime).Select(i => Data.getEmployer(i).employerId).ToList();
	}

	// A knight of career 0 with that star and exp, as a hire leaves it.
	static int Knight(int star, int exp)
	{
		// The id is (star - 1) * 20000 plus the number already owned; for example, star 3 with one
		// knight owned gives 40001. Two calls with the same star therefore get different ids and
		// hashcodes.
		int id = (star - 1) * 20000 + Data.GetHeroOwned().Count;
		int hashcode = Data.getKnightUniqHashcode("test" + id);
		// The name comes from the hero data for that id and career 0; the star passed in is what
		// the later asserts read back as lv.
		Data.setHeroOwned(id, star, new Number(exp), hashcode, Data.GetHeroDataByID(id, 0).name, Number.Zero, 0);
		return hashcode;
	}

	[Fact]
	public void HiringAKnightPaysItsPriceAndAddsItToTheGuild()
	{
		Play.NewGameAtHome();
		Data.AddCoin(100000);
		RTHirePanel hire = OpenHire();
		Play.Run(Card(hire, 2), "wait 0.5");
		RTHeroInfo info = hire.employerDetailPanel.GetComponent<RTHeroInfo>();
		// Price and the expected coins are taken from the detail panel before hiring, so the test
		// holds whatever the card costs.
		Number coins = Data.GetCoin() - info.buyprice_gold;
		string screen = Play.Run("tap RTHeroInfo.hireBtnTapped", "show");
		GDEHeroData knight = Assert.Single(Data.GetHeroOwned());
		Assert.Equal(info.currentSelectHeroId, knight.id);
		Assert.True(Data.getEmployer(2).isHired);
		Assert.Equal(coins, Data.GetCoin());
		// The hire also marks the hire tutorial as done in PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("tut_hire", 0));
		Assert.Contains("contentText: \"YouGot " + knight.name + "\"", screen);
		Assert.Contains("coinText: \"" + coins + "\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void OneBackKeyClosesTheHirePanelAfterAHire()
	{
		Play.NewGameAtHome();
		Data.AddCoin(100000);
		RTHirePanel hire = OpenHire();
		// A single Escape after the hire must close the panel and stay in HomeScene.
		Play.Run(Card(hire, 0), "wait 0.5", "tap RTHeroInfo.hireBtnTapped", "wait 0.5", "key Escape", "wait 0.5");
		Assert.False(hire.gameObject.activeInHierarchy);
		Assert.Equal("HomeScene", Play.Scene);
		Play.NoErrors();
	}

	[Fact]
	public void AListedKnightOpensItsDetailAfterTheBackKeyLeftTheHirePanel()
	{
		Play.NewGameAtHome();
		int knight = Knight(1, 0);
		OpenHire();
		// After the back key leaves the hire panel, the knight list must still open the detail of
		// the knight made by Knight, and no knight may be added.
		Play.Run("key Escape", "wait 0.5", "tap RTLeague.knightBtnTapped", "wait 0.5");
		RTKnightManagePanel list = Object.FindObjectOfType<RTKnightManagePanel>();
		Play.Run(Tap(list, i => i.itemHashcode == knight), "wait 0.5");
		Assert.True(list.heroDetail.gameObject.activeSelf);
		Assert.Single(Data.GetHeroOwned());
		Play.NoErrors();
	}

	[Fact]
	public void TheFirstHireIsFreeWhenTheGoldIsShortThenAHireWithTooLittleGoldIsRefused()
	{
		Play.NewGameAtHome();
		// Spends every coin so the first hire runs at 0; the asserts expect it to go through free
		// and leave 0.
		Data.SubCoin(Data.GetCoin());
		RTHirePanel hire = OpenHire();
		Play.Run(Card(hire, 0), "tap RTHeroInfo.hireBtnTapped");
		Assert.Single(Data.GetHeroOwned());
		Assert.True(Data.GetCoin() == 0);

		// The second hire at 0 coins must be refused, leaving one knight and slot 1 unhired.
		string screen = Play.Run("wait 2.5", Card(hire, 1), "tap RTHeroInfo.hireBtnTapped", "show");
		Assert.Contains("contentText: \"CoinsNotEnough\"", screen);
		Assert.Single(Data.GetHeroOwned());
		Assert.False(Data.getEmployer(1).isHired);
		Play.NoErrors();
	}

	[Fact]
	public void AutoHireHiresUntilTheGuildIsFull()
	{
		Play.NewGameAtHome();
		// Enough coins that the guild limit from getMaxKnightHireNum, not gold, ends the auto
		// hire.
		Data.AddCoin(10000000);
		OpenHire();
		string screen = Play.Run("tap RTHirePanel.autoHireBtnTapped", "show");
		Assert.Equal(Data.getMaxKnightHireNum(), Data.GetHeroOwned().Count);
		Assert.Contains("contentText: \"GuildFull", screen);
		Play.NoErrors();
	}

	[Fact]
	public void TheFreeRefreshComesBackAfterTenMinutesAndRollsNewKnights()
	{
		Play.NewGameAtHome();
		RTHirePanel hire = OpenHire();
		Assert.False(hire.freeRefreshBtn.gameObject.activeSelf);
		List<int> before = Employers();
		// The free refresh is hidden after a new game. Backdating the stored time by 11 minutes,
		// past the ten-minute wait, and reopening the panel shows the button, but the list stays
		// unchanged until the button is tapped.
		PlayerPrefs.SetString("employersRefreshTime", DateTime.Now.AddMinutes(-11).ToString("yyyyMMddHHmmss"));
		Play.Run("tap RTHirePanel.closeBtnTapped", "wait 0.5", "tap RTLeague.hireBtnTapped");
		Assert.True(hire.freeRefreshBtn.gameObject.activeSelf);
		Assert.Equal(before, Employers());

		Play.Run("tap RTHirePanel.freeRefreshKnightsBtnTapped");
		Assert.NotEqual(before, Employers());
		Assert.False(hire.freeRefreshBtn.gameObject.activeSelf);
		// The tap stores the current time in the same format; only the first ten characters, date
		// and hour, are compared.
		Assert.Equal(DateTime.Now.ToString("yyyyMMddHH"), PlayerPrefs.GetString("employersRefreshTime").Substring(0, 10));
		Play.NoErrors();
	}

	[Fact]
	public void TheGemRefreshCostsTwoGemsOrOpensTheStore()
	{
		Play.NewGameAtHome();
		OpenHire();
		List<int> before = Employers();
		string screen = Play.Run("tap RTHirePanel.refreshByGemBtnTapped", "show");
		Assert.Contains("contentText: \"DiamondNotEnough\"", screen);
		Assert.Contains("[RTPurchasePanel]", screen);
		Assert.Equal(before, Employers());

		// Two gems pay for exactly one refresh, leaving 0.
		Data.ChangeGem(2);
		Play.Run("tap RTHirePanel.refreshByGemBtnTapped");
		Assert.Equal(0, Data.GetGem());
		Assert.NotEqual(before, Employers());
		Play.NoErrors();
	}

	[Fact]
	public void TheRewardedAdRerollsTheOpenHireList()
	{
		Play.NewGameAtHome();
		RTHirePanel hire = OpenHire();
		List<int> before = Employers();
		Play.Run("tap RTAdsController.watchAdsForKnightsRefresh", "wait 0.5");
		Assert.NotEqual(before, Employers());
		// The panel's cards must be rebuilt from the rerolled data, in slot order.
		Assert.Equal(Employers(), hire.hireItems.Select(i => i.employerID).ToList());
		Play.NoErrors();
	}

	[Fact]
	public void RareDrawsPayCoinsOnceADayOrGemsAndStopWhenTheGuildIsFull()
	{
		Play.NewGameAtHome();
		OpenHire();
		Play.Run("tap RTHirePanel.showRareKnightHirePanel");
		// With the starting 1000 coins and no gems, both rare draws are refused.
		Assert.Contains("contentText: \"CoinsNotEnough\"", Play.Run("tap RTHirePanel.getRare3StarKnightBtnTapped", "show"));
		Assert.Contains("contentText: \"DiamondNotEnough\"", Play.Run("wait 2.5", "tap RTHirePanel.getRare5StarKnightBtnTapped", "show"));
		Assert.Empty(Data.GetHeroOwned());

		// Coins go from 11000 to 1000, so the 3-star draw costs 10000; a second one the same day
		// is refused.
		Data.AddCoin(10000);
		Play.Run("wait 2.5", "tap RTHirePanel.getRare3StarKnightBtnTapped", "wait 1.5");
		Assert.True(Data.GetCoin() == 1000);
		Assert.Single(Data.GetHeroOwned());
		Assert.Contains("contentText: \"DAILY_HIRE_DONE\"", Play.Run("tap RTHirePanel.getRare3StarKnightBtnTapped", "show"));

		// Gems go from 600 to 200, so the two gem draws cost 400 together; the second knight's lv
		// is at least 3 and the third's is 5.
		Data.ChangeGem(600);
		Play.Run("tap RTHirePanel.getRare345StarKnightBtnTapped", "wait 1.5", "tap RTHirePanel.getRare5StarKnightBtnTapped", "wait 1.5");
		Assert.Equal(200, Data.GetGem());
		Assert.Equal(3, Data.GetHeroOwned().Count);
		Assert.True(Data.GetHeroOwned()[1].lv >= 3);
		Assert.Equal(5, Data.GetHeroOwned()[2].lv);

		// With three knights the guild already counts as full, so the next 5-star draw is refused
		// and takes no gems.
		Assert.Contains("contentText: \"GuildFull\"", Play.Run("wait 2.5", "tap RTHirePanel.getRare5StarKnightBtnTapped", "wait 1.5", "show"));
		Assert.Equal(200, Data.GetGem());
		Assert.Equal(3, Data.GetHeroOwned().Count);
		Play.NoErrors();
	}

	[Fact]
	public void TheKnightListShowsTheGuildAndSortsByLevelAndByPower()
	{
		Play.NewGameAtHome();
		// Stars 1, 3 and 2, the last with 5000 exp: the level sort must give 3, 2, 1, and the
		// power sort must match GetHeroOwnedByFightForce's order.
		Knight(1, 0);
		Knight(3, 0);
		Knight(2, 5000);
		string screen = Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.knightBtnTapped", "wait 0.5", "show");
		Assert.Contains("knightNumText: \"KnightNumber3/" + Data.getMaxKnightHireNum() + "\"", screen);
		SDPageController page = Object.FindObjectOfType<RTKnightManagePanel>().pageController;

		Play.Run("tap RTKnightManagePanel.sortKnightByLevel");
		Assert.Equal(new[] { 3, 2, 1 }, page.items.Take(3).Select(i => Data.GetHeroOwnedByHashcode(i.itemHashcode).lv));
		Play.Run("tap RTKnightManagePanel.sortKnightByFightForce");
		Assert.Equal(Data.GetHeroOwnedByFightForce().Select(h => h.hashCode), page.items.Take(3).Select(i => i.itemHashcode));
		Play.NoErrors();
	}

	[Fact]
	public void AnArmourChosenInItsSlotIsWornAndAutoEquipFillsTheEmptySlots()
	{
		Play.NewGameAtHome();
		int knight = Knight(1, 0);
		// An unequipped light armour and shield must light the knight detail's red dot.
		Data.addArmor(10002, 1, 0, (int)SDConstants.ArmorType.LightArmor);
		Data.addHandheld(10007, 2, 0, (int)SDConstants.HandheldType.Shield);
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.knightBtnTapped", "wait 0.5");
		RTKnightManagePanel manage = Object.FindObjectOfType<RTKnightManagePanel>();
		Play.Run(Tap(manage.pageController, i => i.itemHashcode == knight), "wait 0.5");
		SDHeroDetail detail = Object.FindObjectOfType<SDHeroDetail>();
		Assert.True(detail.redDotController.redDot.gameObject.activeInHierarchy);
		Play.Run("tap SDHeroDetail.armorBtnTapped", "wait 0.5");
		SDEquipSelect select = Object.FindObjectOfType<SDEquipSelect>();
		// Choosing the armour equips it, and no unequipped Soldier armour remains afterwards.
		Play.Run(Tap(select, i => i.itemId == 10002), "wait 0.5");
		Assert.Equal(10002, Data.GetHeroEquipArmor(knight).equipId);
		Assert.Empty(Data.GetAllUnequipArmorsByCareerType(SDConstants.CareerType.Soldier));

		// Auto equip fills the empty master-hand slot with the shield, clears the red dot and
		// shows the power with equipment.
		string screen = Play.Run("tap SDHeroDetail.autoEquipBtnTapped", "show");
		Assert.Equal(10007, Data.GetHeroEquipMasterHand(knight).equipId);
		Assert.False(detail.redDotController.isShowRedDot);
		Assert.Contains("fightForce: \"" + Data.getHeroWithEquipFightForce(knight) + "\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void FiringAsksFirstForAKnightOfFourStarsOrMore()
	{
		Play.NewGameAtHome();
		// The 3-star knight is fired with no prompt. The 4-star knight asks first: a cancel keeps
		// it, and a confirm removes it so the count reads 0.
		int low = Knight(3, 3000);
		int high = Knight(4, 0);
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.knightBtnTapped", "wait 0.5");
		RTKnightManagePanel manage = Object.FindObjectOfType<RTKnightManagePanel>();
		Play.Run(Tap(manage.pageController, i => i.itemHashcode == low), "wait 0.5", "tap SDHeroDetail.fireBtnTapped", "wait 0.5");
		Assert.Null(Data.GetHeroOwnedByHashcode(low));

		string screen = Play.Run(Tap(manage.pageController, i => i.itemHashcode == high), "wait 0.5", "tap SDHeroDetail.fireBtnTapped", "show");
		Assert.Contains("contentText: \"FIRE_HIGH_RARITY_KNIGHT\"", screen);
		Play.Run("tap SLPopoutController.cancelBtnTapped");
		Assert.NotNull(Data.GetHeroOwnedByHashcode(high));
		Play.Run("tap SDHeroDetail.fireBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Empty(Data.GetHeroOwned());
		Assert.Contains("knightNumText: \"KnightNumber0/", Play.Run("show"));
		Play.NoErrors();
	}

	[Fact]
	public void AKnightChosenForASeatJoinsTheBattleTeamAndLeavesItFromItsDetail()
	{
		Play.NewGameAtHome();
		int knight = Knight(1, 0);
		Play.Run("tap SDHomeScene.GameStartBtnTapped", "wait 0.5", "tap SDHeroSelect.seatBtnTapped 0", "wait 0.5");
		SDHeroesSelect list = Object.FindObjectOfType<SDHeroesSelect>();
		string screen = Play.Run(Tap(list, i => i.itemHashcode == knight), "wait 0.5", "show");
		// Joining writes the knight's hashcode into team seat 0 and sets its state to 1; removing
		// it from its detail sets both back to 0.
		Assert.Equal(knight, Data.GetHeroTeam()[0]);
		Assert.Equal(1, Data.GetHeroOwnedByHashcode(knight).state);
		Assert.Contains("nameText: \"" + Data.GetHeroOwnedByHashcode(knight).name + "\"", screen);

		Play.Run("tap SDHeroSelect.seatBtnTapped 0", "wait 0.5", "tap SDHeroDetail.removeFromTeamBtnTapped", "wait 0.5");
		Assert.Equal(0, Data.GetHeroTeam()[0]);
		Assert.Equal(0, Data.GetHeroOwnedByHashcode(knight).state);
		Play.NoErrors();
	}

	[Fact]
	public void TrainingPaysCoinsAddsTheFoddersExpAndTheFodderLeaves()
	{
		Play.NewGameAtHome();
		int knight = Knight(1, 0);
		// The fodder carries 100 exp into the training.
		int fodder = Knight(1, 100);
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.trainBtnTapped", "wait 0.5", "tap RTTrainPanel.chooseKnightToTrainBtnTapped", "wait 0.5");
		SDHeroesSelect list = Object.FindObjectOfType<SDHeroesSelect>();
		Play.Run(Tap(list, i => i.itemHashcode == knight), "wait 0.5", "tap RTTrainPageController.addTrainKnightBtnTapped", "wait 0.5");
		Play.Run(Tap(list, i => i.itemHashcode == fodder), "wait 0.5");
		RTTrainPanel train = Object.FindObjectOfType<RTTrainPanel>();
		// Read before starting, and it must be 26. After training, the knight's exp equals it, 5
		// coins are spent and the fodder is gone.
		Number exp = train.pageController.getAllTraiExp(1);
		Assert.True(exp == 2 * 10 + 6);

		string screen = Play.Run("tap RTTrainPanel.startTrainBtnTapped", "wait 3", "show");
		Assert.True(Data.GetCoin() == 1000 - 5);
		Assert.Equal(exp, new Number(Data.GetHeroOwnedByHashcode(knight).n_exp));
		Assert.Null(Data.GetHeroOwnedByHashcode(fodder));
		Assert.Contains("levelText: \"LV." + Data.getLevelByExp(exp) + "/", screen);
		Play.NoErrors();
	}

	[Fact]
	public void StarUpSpendsTheBadgesAndRaisesTheStars()
	{
		Play.NewGameAtHome();
		int knight = Knight(1, 0);
		Play.Run("tap SDHomeScene.fieldBtnTappped", "wait 0.5", "tap RTFieldPanel.altarBtnTapped", "wait 0.5", "tap RTStarUpPanel.chooseKnightToTrainBtnTapped", "wait 0.5");
		SDHeroesSelect list = Object.FindObjectOfType<SDHeroesSelect>();
		Play.Run(Tap(list, i => i.itemHashcode == knight), "wait 0.5");
		// With no badges the star-up is refused and the upgrade count stays 0.
		Assert.Contains("contentText: \"ResourcesNotEnough\"", Play.Run("tap RTStarUpPanel.startTrainBtnTapped", "show"));
		Assert.Equal(0, Data.GetHeroOwnedByHashcode(knight).starNumUpgradeTimes);

		// 25 badges: one star-up spends 20, leaving 5, and the next step asks for 80. The knight
		// is chosen again after the badges are added and before the star-up tap.
		Data.addMaterial(10021, 25);
		Play.Run("tap RTStarUpPanel.chooseKnightToTrainBtnTapped", "wait 0.5");
		Play.Run(Tap(list, i => i.itemHashcode == knight), "wait 0.5");
		string screen = Play.Run("tap RTStarUpPanel.startTrainBtnTapped", "show");
		Assert.Equal(1, Data.GetHeroOwnedByHashcode(knight).starNumUpgradeTimes);
		Assert.Equal(5, Data.getMaterialNum(10021));
		Assert.Contains("badgeReqNumText: \"X80\"", screen);
		Play.NoErrors();
	}
}
