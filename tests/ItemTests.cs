/*
 * Drives the home screen's item features through Play.Run command strings and checks each result
 * two ways: in SDDataManager's saved counts, coins and gems, and in the text Play.Run returns
 * after a "show". Every test starts from Play.NewGameAtHome, and the asserts build on that start:
 * 1000 coins, no gems and one unequipped handheld. Handhelds and Gear count unequipped stock by
 * stack size, so each forge, buy or summon is measured as a rise from that base. OpenForge and
 * OpenBagPage tap from the home screen, so they must run on a fresh home scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The item jobs from the home screen: forge, bag, store and gem summon.
public class ItemTests
{
	/// <summary>
	/// Every read goes to the persistent singleton, so it returns whatever state the last
	/// NewGameAtHome and taps left behind.
	/// </summary>
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	/// <summary>
	/// Sums num over the unequipped handheld stacks rather than counting entries, so a stack of
	/// several counts as several; a new game gives 1.
	/// </summary>
	static int Handhelds() { return Data.GetAllUnequipHandheld(false).Sum(h => h.num); }

	/// <summary>
	/// Handhelds plus unequipped armour and stones, so a gear reward counts whatever kind it turns
	/// out to be.
	/// </summary>
	static int Gear() { return Handhelds() + Data.GetAllUnequipArmors(false).Sum(a => a.num) + Data.GetAllUnequipStones(false).Sum(s => s.num); }

	// The forge unlocked (HomeTests pays for it), open on its weapon page, whose level 1 takes
	// 5 Rough Steel, 3 Rough Wood and 2 Rough Magic Fragments.
	static void OpenForge()
	{
		Play.NewGameAtHome();
		// Set before the forge tap so the forge button opens the forge at once.
		PlayerPrefs.SetInt("ForgeLockState", 1);
		Play.Run("tap SDHomeScene.ForgeBtnTapped", "wait 0.5");
	}

	/// <summary>
	/// Adds forges times the level-1 weapon recipe, in the 5, 3 and 2 amounts the OpenForge comment
	/// lists; GiveWeaponMaterials(2) gives 10, 6 and 4.
	/// </summary>
	static void GiveWeaponMaterials(int forges)
	{
		Data.addMaterial(10006, 5 * forges);
		Data.addMaterial(10001, 3 * forges);
		Data.addMaterial(10016, 2 * forges);
	}

	[Fact]
	public void ForgeIsRefusedWithTooFewMaterialsAndOtherwiseSpendsThemForAnItemAndExp()
	{
		OpenForge();
		// Four steel is one short of five, and no wood or fragments are given, so the produce tap
		// must be refused and must leave the four steel and the single handheld untouched.
		Data.addMaterial(10006, 4);
		string refused = Play.Run("tap RTForgeMaterial.produceBtnTapped", "show");
		Assert.Contains("contentText: \"ResourcesNotEnough\"", refused);
		Assert.Equal(4, Data.getMaterialNum(10006));
		Assert.Equal(1, Handhelds());
		// Worked totals: steel 4 + 10 = 14, and two forges spend 10, leaving 4; wood 6 and
		// fragments 4 are spent to 0; handhelds 1 + 2 = 3; exp 1 per forge gives 2 of 20. The
		// repeat tap forges the second item, after which no full set is left.
		GiveWeaponMaterials(2);
		string screen = Play.Run("tap RTForgeMaterial.produceBtnTapped", "wait 3", "tap RTForgeSuccess.repeatForgeBtnTapped", "wait 3", "show");
		Assert.Equal(4, Data.getMaterialNum(10006));
		Assert.Equal(0, Data.getMaterialNum(10001) + Data.getMaterialNum(10016));
		Assert.Equal(3, Handhelds());
		Assert.Equal(2, Data.playerData.forge.forgeExp);
		Assert.Contains("expText: \"2/20\"", screen);
		Assert.Contains("repeatForgeText: \"YouCanForge0\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void TheForgeBadgeShowsAtHomeAndTheForgeOpensOnThePageTheMaterialsForge()
	{
		Play.NewGameAtHome();
		PlayerPrefs.SetInt("ForgeLockState", 1);
		// No Rough Steel is given, so the weapon recipe stays short; the asserts expect the home
		// badge lit and the forge opening on its potion page instead.
		Data.addMaterial(10001, 5);
		Data.addMaterial(10016, 3);
		Data.addMaterial(10011, 2);
		// The home scene is reloaded after the materials are added, and only then is the badge
		// checked.
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.True(Object.FindObjectOfType<RTReddotForge>().redDot.gameObject.activeInHierarchy);
		string screen = Play.Run("tap SDHomeScene.ForgeBtnTapped", "wait 0.5", "show");
		Assert.Contains("forgeTitleText: \"ForgePotion\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void ForgeTenAddsTenItemsAndTheQuickSellSellsTheCommonOnes()
	{
		OpenForge();
		// Ten sets for the ten-forge button: 1 + 10 = 11 handhelds and 10 exp.
		GiveWeaponMaterials(10);
		Play.Run("tap RTForgeMaterial.produceTenBtnTapped", "wait 3");
		Assert.Equal(11, Handhelds());
		Assert.Equal(10, Data.playerData.forge.forgeExp);
		RTForgeTenSuccess result = Object.FindObjectOfType<RTForgeTenSuccess>();
		// Read from the result panel before the quick sell removes those items; coins must then
		// rise from 1000 by exactly this sum, and the popup must print the same Number.
		int common = result.items.Count(i => i.itemRarity == 1);
		Number price = result.items.Where(i => i.itemRarity == 1).Aggregate(Number.Zero, (sum, i) => sum + i.sellPrice);
		string screen = Play.Run("tap RTForgeTenSuccess.quickSellRarity1Items", "show");
		Assert.Equal(11 - common, Handhelds());
		Assert.True(Data.GetCoin() == new Number(1000) + price);
		Assert.Contains("contentText: \"GetCoins " + price + "\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void ForgeLevelIsBoughtWithCoinsAndGemsAndTheTabsOpenTheirPages()
	{
		OpenForge();
		// Six gems plus the starting coins pay for level 2: the asserts expect coins 1000 to 800
		// and every gem spent.
		Data.ChangeGem(6);
		string screen = Play.Run("tap RTForgePanel.upgradeBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 1", "show");
		Assert.Equal(2, Data.getForgeLevel());
		Assert.True(Data.GetCoin() == 800);
		Assert.Equal(0, Data.GetGem());
		Assert.Contains("forgeLevel: \"2\"", screen);
		// The potion tab shows level 2 as the maximum and switches the material panel's forgeType
		// to Potion.
		screen = Play.Run("tap RTForgePanel.forgePotionBtnTapped", "wait 0.5", "show");
		Assert.Contains("forgeTitleText: \"ForgePotion\"", screen);
		Assert.Contains("forgeMaxLevelText: \"ForgingLevel2\"", screen);
		Assert.Equal(SDConstants.ForgeType.Potion, Object.FindObjectOfType<RTForgeMaterial>().forgeType);
		Play.NoErrors();
	}

	[Fact]
	public void ForgedItemUpgradeIsPaidWithATicketOrGems()
	{
		OpenForge();
		// Seeding Unity's Random makes this run's rolls the same every time.
		Random.InitState(1);
		GiveWeaponMaterials(1);
		// One ad ticket and two gems: the gem button must be unavailable while a ticket remains,
		// the ticket is spent first, then both gems.
		Data.changeAdsTicketsNum(1);
		Data.ChangeGem(2);
		Play.Run("tap RTForgeMaterial.produceBtnTapped", "wait 3");
		Assert.Contains("can't be pressed now", Play.Run("tap RTCommonAdsBtn.gemBtnTapped"));
		string screen = Play.Run("tap RTCommonAdsBtn.adsTicketBtnTapped", "show");
		Assert.Equal(0, Data.getAdsTicketsNum());
		// Each upgrade leaves one result popup line, so the count goes 1 then 2; handhelds stay at
		// 2 because an upgrade changes the forged item and adds none.
		Assert.Single(Outcomes(screen));
		screen = Play.Run("tap RTCommonAdsBtn.gemBtnTapped", "wait 1", "show");
		Assert.Equal(0, Data.GetGem());
		Assert.Equal(2, Outcomes(screen).Length);
		Assert.Equal(2, Handhelds());
		Play.NoErrors();
	}

	static string[] Outcomes(string screen)
	{
		// Keeps only lines naming either result message, so an upgrade counts once whether it
		// succeeded or asked for a retry.
		return screen.Split('\n').Where(l => l.Contains("contentText: \"UpgradeSuccess\"") || l.Contains("contentText: \"Upgrade_Equip_Fail_Retry\"")).ToArray();
	}

	static void OpenBagPage(SDConstants.BagItemsType page)
	{
		// Reaches the bag through the league and picks the tab by the enum's integer value, passed
		// as the bagTypeBtnTapped argument.
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.bagBtnTapped", "wait 0.5", "tap RTBagPanel.bagTypeBtnTapped " + (int)page, "wait 0.5");
	}

	[Fact]
	public void BagSellsOneThenTheRestAndQuickSellsAStack()
	{
		Play.NewGameAtHome();
		Data.addMaterial(10001, 5);
		Data.addMaterial(10002, 4);
		OpenBagPage(SDConstants.BagItemsType.Material);
		// Rough Wood's buy price of 20 sells for 20 / 50 = 0.4 each, Plain Wood's 80 for 1.6.
		string screen = Play.Run("tap RTSingleBagItem.itemBtnTapped", "wait 0.5", "tap RTBagItemDetail.sellOneBtnTapped", "show");
		Assert.Equal(4, Data.getMaterialNum(10001));
		Assert.True(Data.GetCoin() == new Number("1000.4"));
		Assert.Contains("sellAllText: \"1.6\"", screen);
		// Sell all clears the remaining 4 at 0.4 each: 1000.4 + 1.6 = 1002.
		Play.Run("tap RTBagItemDetail.sellAllBtnTapped", "wait 0.5");
		Assert.Equal(0, Data.getMaterialNum(10001));
		Assert.True(Data.GetCoin() == 1002);
		// The quick sell clears the 4 Plain Wood at 1.6 each: 1002 + 6.4 = 1008.4, and the bag
		// count reads 0.
		screen = Play.Run("tap RTBagPanel.quickSellBtnTapped", "tap RTSingleBagItem.itemBtnTapped", "wait 0.5", "show");
		Assert.Equal(0, Data.getMaterialNum(10002));
		Assert.True(Data.GetCoin() == new Number("1008.4"));
		Assert.Contains("bagNumText: \"0/", screen);
		Play.NoErrors();
	}

	[Fact]
	public void BagPotionUsedOnAChosenKnightRaisesItsHp()
	{
		Play.NewGameAtHome();
		// The fixed hashcode 4242 lets the potion's target be read back afterwards.
		Data.setHeroOwned(10000001, 1, new Number(1), 4242, "Keith", new Number(17));
		Data.addPotion(10078, false, 2);
		OpenBagPage(SDConstants.BagItemsType.Prop);
		// Use opens a knight picker; the SDSingleItem tap picks the one knight and the confirm
		// spends one potion, leaving 1 of 2 and an hp bonus stored as the string "10".
		string screen = Play.Run("tap RTSingleBagItem.itemBtnTapped", "wait 0.5", "tap RTBagItemDetail.useBtnTapped", "wait 0.5",
			"tap SDSingleItem.itemBtnTapped", "tap SLPopoutController.confirmBtnTapped", "show");
		Assert.Equal(1, Data.getPotionNum(10078));
		Assert.Equal("10", Data.GetHeroOwnedByHashcode(4242).n_hpPotionAdd);
		Assert.Contains("contentText: \"UseSuccess\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void BagFiftySummonStonesGiveTheirRareKnight()
	{
		Play.NewGameAtHome();
		// Sixty stones, more than the 50 one summon takes, so ten remain for the sell check.
		Data.addMaterial(10068, 60);
		OpenBagPage(SDConstants.BagItemsType.Material);
		string screen = Play.Run("tap RTSingleBagItem.itemBtnTapped", "wait 0.5", "tap RTBagItemDetail.summonBtnTapped", "wait 3", "show");
		Assert.Equal(10, Data.getMaterialNum(10068));
		Assert.True(Data.checkHeroOwned(10000001));
		Assert.Contains("heroName: \"Brave Keith\"", screen);
		// The ten stones left sell for 1000 / 50 = 20 each, not the sixty the panel opened with.
		Play.Run("tap RTBagItemDetail.sellAllBtnTapped", "wait 0.5");
		Assert.Equal(0, Data.getMaterialNum(10068));
		Assert.True(Data.GetCoin() == 1200);
		Play.NoErrors();
	}

	[Fact]
	public void BagGroupUnlockBuysFourSlots()
	{
		Play.NewGameAtHome();
		Data.AddCoin(40000);
		OpenBagPage(SDConstants.BagItemsType.Handheld);
		// Coins go from 1000 + 40000 = 41000 back to 1000, so the group costs 40000; the unlocked
		// count reaches 16 and the next group is priced at 80K.
		string screen = Play.Run("tap RTSingleBagGroup.unlockBtnTapped", "show");
		Assert.Equal(16, Data.getHandheldUnlockedNum());
		Assert.True(Data.GetCoin() == 1000);
		Assert.Contains("bagNumText: \"1/16\"", screen);
		Assert.Contains("priceText: \"80K\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void StoreSellsGearForGemsAndPotionsForCoinsAndRefreshesForTenGems()
	{
		Play.NewGameAtHome();
		Play.Run("tap SDHomeScene.storeBtnTappped", "wait 0.5", "tap SDSingleEquipItem.StoreItemDetailBtnTapped", "wait 0.5");
		RTStorePanel store = Object.FindObjectOfType<RTStorePanel>();
		// Its gem price is its gold price over 10000, cut to a whole gem: below 10000 gold, none.
		Assert.Equal(0, store.storeItems[0].buyGemPrice);
		Play.Run("tap RTStoreItemDetail.buyBtnTapped", "wait 0.5");
		// Gear goes from the one starting handheld to 2, and the sold good's button no longer
		// responds.
		Assert.Equal(2, Gear());
		Assert.True(Data.getGood(0).isSold);
		Assert.Contains("can't be pressed now", Play.Run("tap SDSingleEquipItem#1.StoreItemDetailBtnTapped"));
		// Read before buying: storeItems index 4 is the item tapped as #5, since the command
		// numbering starts at 1.
		SDSingleEquipItem potion = store.storeItems[4];
		Play.Run("tap SDSingleEquipItem#5.StoreItemDetailBtnTapped", "wait 0.5", "tap RTStoreItemDetail.buyBtnTapped", "wait 0.5");
		Assert.True(Data.GetCoin() == new Number(1000) - potion.buyPrice);
		Assert.Equal(1, Data.getPotionNum(potion.itemId));
		// With no gems the refresh is refused and opens the purchase panel; with ten gems it
		// spends them all and restocks the sold good.
		string screen = Play.Run("tap RTStorePanel.refreshByGemBtnTapped", "show");
		Assert.Contains("contentText: \"DiamondNotEnough\"", screen);
		Assert.Contains("[RTPurchasePanel]", screen);
		Data.ChangeGem(10);
		Play.Run("tap RTStorePanel.refreshByGemBtnTapped");
		Assert.Equal(0, Data.GetGem());
		Assert.False(Data.getGood(0).isSold);
		Play.NoErrors();
	}

	[Fact]
	public void GemSummonSpendsFiftyGemsAndAddsWhatItShows()
	{
		Play.NewGameAtHome();
		// With no gems the summon is refused; fifty are then added and all spent.
		Assert.Contains("contentText: \"DiamondNotEnough\"", Play.Run("tap RTSummonPanel.summonBtnTapped", "show"));
		Data.ChangeGem(50);
		string screen = Play.Run("tap RTSummonPanel.summonBtnTapped", "wait 3", "show");
		Assert.Equal(0, Data.GetGem());
		// The result's drops: one material of 1 to 3, two potions, and gear rising from 1 to 4;
		// the stone tap must show that material's rare-knight description.
		RTSingleDrop[] drops = Object.FindObjectOfType<RTSummonResult>().drops;
		Assert.InRange(Data.getMaterialNum(drops[0].itemId), 1, 3);
		Assert.Equal(1, Data.getPotionNum(drops[1].itemId));
		Assert.Equal(1, Data.getPotionNum(drops[2].itemId));
		Assert.Equal(4, Gear());
		Assert.Contains("drops3 [RTSingleDrop]", screen);
		screen = Play.Run("tap RTSingleDrop.SummonStoneBtnTapped", "show");
		Assert.Contains("contentText: \"" + Data.getFiveRareKnightStoneDes(drops[0].itemId) + "\"", screen);
		Play.NoErrors();
	}
}
