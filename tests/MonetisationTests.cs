/*
 * Checks the in-app store, gem exchanges, ads, ad tickets and redeem codes through Play.Run,
 * mostly that unpaid purchases grant nothing and that each reward lands once. Tests that leave
 * UnityPurchasing.paid alone expect OP_FAIL on every buy. The one test that sets it resets it in a
 * finally block, so later tests stay unpaid. Store offers need the max pass level set to 15 and a
 * HomeScene reload, and cooldowns are ended by backdating PlayerPrefs times.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MonetisationTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	[Fact]
	public void BuyingIsRefusedAsUnpaidAndGrantsNothing()
	{
		Play.NewGameAtHome();
		string screen = Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.buyGem50",
			"tap RTPurchasePanel.buyNoviceGift1", "tap SLPopoutController#2.confirmBtnTapped", "wait 0.5", "show");
		// Splitting on the message gives one more part than there are matches, so Length - 1
		// counts the popups: one from the gem buy and one from the gift's confirm.
		Assert.Equal(2, screen.Split("contentText: \"OP_FAIL\"").Length - 1);
		Assert.Equal(0, Data.GetGem());
		Assert.True(Data.GetCoin() == 1000);
		Assert.Equal(0, PlayerPrefs.GetInt("NoviceGift1Finish", 0));
		Play.NoErrors();
	}

	[Fact]
	public void TheStoreOffersTheNoviceGiftForADayFromFloorFifteenOnly()
	{
		Play.NewGameAtHome();
		// Before floor 15 the gift button cannot be pressed. After floor 15 and a reload the store
		// lists the gift's contents and a countdown just under 24 hours, and the buy still fails
		// unpaid.
		Assert.Contains("can't be pressed now", Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "wait 1", "tap RTPurchasePanel.buyNoviceGift"));
		Data.SetMaxPassLevel(15);
		string screen = Play.Run("scene HomeScene", "wait 0.5", "tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "wait 1", "show");
		Assert.Contains("noviceContentText: \"5000 Coins\\n20 Diamonds", screen);
		Assert.Contains("cdTimeText: \"23:59:5", screen);
		Assert.Contains("contentText: \"OP_FAIL\"", Play.Run("tap noviceGift", "wait 0.5", "tap SLPopoutController.confirmBtnTapped", "wait 1", "show"));
		Play.NoErrors();
	}

	[Fact]
	public void PaidGemsAndDoubleCoinDoubleTheGemExchange()
	{
		Play.NewGameAtHome();
		Data.SetMaxPassLevel(15);
		Play.Run("scene HomeScene", "wait 0.5");
		// The finally block resets the flag even if a tap throws, so no later test buys for real.
		UnityPurchasing.paid = true;
		try
		{
			Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.buyGem50", "tap doubleCoinBtn", "tap buyBtn", "wait 0.5");
		}
		finally
		{
			UnityPurchasing.paid = false;
		}
		Assert.Equal(50, Data.GetGem());
		Assert.Equal(2, Data.getDoubleCoinRatio());
		// With coins doubled, the 10-gem exchange offers 100K: 1000 + 100000 = 101000 coins and 50
		// - 10 = 40 gems.
		string screen = Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.exchangeFor1000Coin", "show");
		Assert.Contains("gem10ChangeCoinNum: \"<color=#FFFFFF>①</color> x100K\"", screen);
		Assert.Equal(40, Data.GetGem());
		Assert.True(Data.GetCoin() == 101000);
		Play.NoErrors();
	}

	[Fact]
	public void TenGemsExchangeForFiftyThousandCoinsAndTooFewAreRefused()
	{
		Play.NewGameAtHome();
		// The redeem code gives the 50 gems used here. Ten gems buy 50000 coins, 1000 + 50000 =
		// 51000, and the larger exchange with 40 gems left is refused.
		Play.Run("type RTRedeem.inputField zalrelixgamescool", "tap RTRedeem.redeemBtnTapped",
			"tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.exchangeFor1000Coin", "tap RTPurchasePanel.exchangeFor10000Coin");
		Assert.Equal(40, Data.GetGem());
		Assert.True(Data.GetCoin() == 51000);
		Assert.Contains("contentText: \"DiamondNotEnough\"", Play.Run("show"));
		Play.NoErrors();
	}

	[Fact]
	public void RestoringPurchasesFindsNothingAndEndsTheSubscription()
	{
		Play.NewGameAtHome();
		Data.SetSubscibeState(true);
		// Restoring fails once, yet it still turns off the subscription state set just before.
		string screen = Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.resumeBtnTapped", "show", "wait 1.5");
		Assert.Equal(1, screen.Split("contentText: \"OP_FAIL\"").Length - 1);
		Assert.False(Data.GetSubscibeState());
		Play.NoErrors();
	}

	[Fact]
	public void TheHomeDoubleCoinOfferOpensItsStoreWhoseBuyEndsUnpaid()
	{
		Play.NewGameAtHome();
		Data.SetMaxPassLevel(15);
		Play.Run("scene HomeScene", "wait 0.5", "tap doubleCoinBtn");
		string screen = Play.Run("tap buyBtn", "show");
		Assert.Contains("contentText: \"OP_FAIL\"", screen);
		// The unpaid buy leaves the coin ratio at 1.
		Assert.Equal(1, Data.getDoubleCoinRatio());
		Play.NoErrors();
	}

	[Fact]
	public void TheHomeAdGivesTwoGemsAndThenWaitsTwentyMinutes()
	{
		Play.NewGameAtHome();
		string screen = Play.Run("tap RTAdsController.watchAdsFor5Gem", "wait 0.5", "show");
		Assert.Equal(2, Data.GetGem());
		// The ad gives 2 gems and starts a cooldown just under 20 minutes, during which the button
		// cannot be pressed.
		Assert.Contains("watchAdsCDTimeText: \"00:19:5", screen);
		Assert.Contains("can't be pressed now", Play.Run("tap RTAdsController.watchAdsFor5Gem"));
		Assert.Equal(2, Data.GetGem());
		// Backdating the last watch by 21 minutes and reloading home re-enables the ad button.
		PlayerPrefs.SetString("watchVideoFor5Gem", DateTime.Now.AddMinutes(-21).ToString("yyyyMMddHHmmss"));
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.True(Object.FindObjectOfType<SDHomeScene>().watchAdsBtn.GetComponent<Button>().enabled);
		Play.NoErrors();
	}

	[Fact]
	public void EachAdGrantsItsOwnReward()
	{
		Play.NewGameAtHome();
		int items = Data.playerData.handhelds.Count + Data.playerData.armors.Count + Data.playerData.stones.Count;
		// Five RTAdsController taps, matching the success count of 5: coins rise by 500, gems by 2
		// and owned gear by one item. A second random-equipment ad is then refused.
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "tap RTAdsController.watchAdsFor10Gem", "tap SDHomeScene.storeBtnTappped",
			"tap RTAdsController.watchAdsForRandomEquip", "tap RTAdsController.watchAdsForGoodsRefresh", "tap SDHomeScene.LeagueBtnTapped",
			"tap RTLeague.hireBtnTapped", "tap RTHirePanel.freeRefreshKnightsBtnTapped", "tap RTAdsController.watchAdsForKnightsRefresh", "wait 0.5");
		Assert.True(Data.GetCoin() == 1500);
		Assert.Equal(2, Data.GetGem());
		Assert.Equal(items + 1, Data.playerData.handhelds.Count + Data.playerData.armors.Count + Data.playerData.stones.Count);
		Assert.Equal(5, PlayerPrefs.GetInt("WatchAdsSuccessNum", 0));
		Assert.Contains("can't be pressed now", Play.Run("tap SDHomeScene.storeBtnTappped", "tap RTAdsController.watchAdsForRandomEquip"));
		Play.NoErrors();
	}

	[Fact]
	public void TheFreeEquipmentShowsInItsOwnDetailAndLeavesTheStoreSlotAsItWas()
	{
		Play.NewGameAtHome();
		// The free-equipment detail's buy button cannot be pressed, and the store slot, coins and
		// potion count stay as they were.
		Assert.Contains("can't be pressed now", Play.Run("tap SDHomeScene.storeBtnTappped", "tap SDSingleEquipItem#1.StoreItemDetailBtnTapped",
			"tap RTStoreItemDetail.closeBtnTapped", "wait 0.5", "tap getRandomEquipBtn", "wait 0.5", "tap RTStoreItemDetail.buyBtnTapped"));
		Assert.False(Data.getGood(0).isSold);
		Assert.True(Data.GetCoin() == 1000);
		Assert.Equal(0, Data.getPotionNum(10010));
		Play.NoErrors();
	}

	[Fact]
	public void ATicketOrTwoGemsStandInForTheVideo()
	{
		Play.NewGameAtHome();
		// The 5-gem ad gives two gems and the ticket pack gives tickets. The coin ad then offers a
		// ticket, and two confirms spend one, leaving 9 and adding 500 coins.
		Play.Run("tap RTAdsController.watchAdsFor5Gem", "tap SLPopoutController.confirmBtnTapped", "tap RTAdsController.getTennAdsTickets", "wait 2.5");
		Assert.Contains("PopoutPurchaseAds1", Play.Run("tap RTAdsController.watchAdsFor500Coin", "show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped", "tap SLPopoutController.confirmBtnTapped");
		Assert.Equal(9, Data.getAdsTicketsNum());
		Assert.True(Data.GetCoin() == 1500);
		// The gem option takes both gems for another 500 coins; with no gems left it is refused.
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "tap RTAdsController.getRewardByGem");
		Assert.Equal(0, Data.GetGem());
		Assert.True(Data.GetCoin() == 2000);
		Assert.Contains("contentText: \"DiamondNotEnough\"", Play.Run("tap RTAdsController.getRewardByGem", "show"));
		Assert.True(Data.GetCoin() == 2000);
		Play.NoErrors();
	}

	[Fact]
	public void ARedeemCodeWorksOnceAndIsRefusedTheSecondTime()
	{
		Play.NewGameAtHome();
		// The first redeem adds 50 gems; the same code again must show RedeemUsed and add nothing.
		string screen = Play.Run("tap RTRedeem.showRedeemPanel", "type RTRedeem.inputField taptaphappynewyear", "tap RTRedeem.redeemBtnTapped", "show");
		Assert.Equal(50, Data.GetGem());
		Assert.Contains("contentText: \"<color=#FFFFFF>②</color>50\"", screen);
		screen = Play.Run("tap SLPopoutController.confirmBtnTapped", "tap RTRedeem.redeemBtnTapped", "show");
		Assert.Equal(50, Data.GetGem());
		Assert.Contains("contentText: \"RedeemUsed\"", screen);
		Play.NoErrors();
	}
}
