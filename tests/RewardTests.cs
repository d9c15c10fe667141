/*
 * Drives the daily sign-in, the rebirth, the elf stone store and the subscription's gifts by
 * setting saved dates and data, reloading home and tapping. It then checks coins, gems, elf
 * stones, dimension and the scene reached. DaysAgo backdates the PlayerPrefs stamps, so a reload
 * at home counts as a later day. Elf stone amounts are compared as text or through Number's
 * operators. A paid store is faked for one batch only.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

// The daily sign-in, the rebirth and its elf stone store, and the subscriber's rewards.
public class RewardTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	static string DaysAgo(int days)
	{
		// Only the date is kept, so DaysAgo(1) means yesterday whatever the hour.
		return DateTime.Now.AddDays(-days).ToString("yyyyMMdd");
	}

	[Fact]
	public void TheSignInOpensOnADaysFirstStartAndPaysThatDaysRewardOnce()
	{
		Play.NewGameAtHome();
		PlayerPrefs.SetInt("tut_deco", 1);
		// A login stamp from yesterday makes the reload the day's first start, which opens the
		// sign-in panel.
		PlayerPrefs.SetString("lastLoginTime", DaysAgo(1));
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.NotNull(Object.FindObjectOfType<RTSignUpPanel>());
		// Day one pays 1000 coins (1000 to 2000); a second tap on the same day only says the
		// sign-in is done.
		Play.Run("tap RTSignUpPanel.getSignUpReward", "tap SLPopoutController.confirmBtnTapped");
		Assert.True(Data.GetCoin() == 2000);
		string screen = Play.Run("tap RTSignUpPanel.getSignUpReward", "show");
		Assert.Contains("contentText: \"DAILY_SIGNUP_DONE\"", screen);
		Assert.True(Data.GetCoin() == 2000);

		PlayerPrefs.SetString("lastLoginTime", DaysAgo(1));
		// Backdating both stamps makes this the second day of sign-in, which pays 20 gems and
		// counts 2 sign-ins.
		PlayerPrefs.SetString("firstDaySignUpTime", DaysAgo(1));
		Play.Run("scene HomeScene", "wait 0.5", "tap RTSignUpPanel.getSignUpReward");
		Assert.Equal(20, Data.GetGem());
		Assert.Equal(2, PlayerPrefs.GetInt("signUpTimes", 0));
		Play.NoErrors();
	}

	[Fact]
	public void ARebirthPastFloorOneHundredPaysElfStonesAndStartsTheNextDimensionWithTheIntro()
	{
		Play.NewGameAtHome();
		Data.SetMaxPassLevel(120);
		// Coins reach 5000000, and with floor 120 the door offers 105 elf stones.
		Data.AddCoin(4999000);
		Play.Run("scene HomeScene", "wait 0.5");
		string screen = Play.Run("tap SDReactiveDoor.doorBtnTapped", "show");
		Assert.Contains("ElfStoneAvailable:105", screen);
		Play.Run("tap RTRelicSelect.confirmReactiveBtnTapped", "wait 5");
		// After the rebirth the scene is "new" and the stones are paid; the dimension rises to 1,
		// and the floor and coins go back to 1 and 1000.
		Assert.Equal("new", Play.Scene);
		Assert.Equal("105", Data.getElfStoneNum().ToString());
		Assert.Equal(1, Data.GetDimension());
		Assert.Equal(1, Data.GetMaxPassLevel());
		Assert.True(Data.GetCoin() == 1000);
		Play.NoErrors();
	}

	[Fact]
	public void ALaterRebirthWaitsUntilTheElfStoneCompensationIsTaken()
	{
		Play.NewGameAtHome();
		Data.SetDimension(1);
		Data.SetMaxPassLevel(150);
		Play.Run("scene HomeScene", "wait 0.5");
		// In dimension 1 the door first offers compensation. Cancelling leaves the rebirth
		// blocked, so the confirm stays in HomeScene and dimension 1.
		Assert.Contains("contentText: \"ElfStoneCompensation\"", Play.Run("tap SDReactiveDoor.doorBtnTapped", "show"));
		Play.Run("tap SLPopoutController.cancelBtnTapped", "tap RTRelicSelect.confirmReactiveBtnTapped", "wait 5");
		Assert.Equal("HomeScene", Play.Scene);
		Assert.Equal(1, Data.GetDimension());

		Play.Run("tap SLPopoutController.confirmBtnTapped");
		// Taking the compensation pays 150 stones, after which the rebirth goes ahead.
		Assert.Equal("150", Data.getElfStoneNum().ToString());
		Play.Run("tap RTRelicSelect.confirmReactiveBtnTapped", "wait 5");
		Assert.Equal("new", Play.Scene);
		Assert.Equal(2, Data.GetDimension());
		// 150 + (60 for level 150 + 1000 coins / 1000000) * 6.
		Assert.Equal("510.006", Data.getElfStoneNum().ToString());
		Play.NoErrors();
	}

	[Fact]
	public void AfterARebirthElfStonesBuyARelicAndItsBonusOrAreTooFew()
	{
		Play.NewGameAtHome();
		Data.SetDimension(1);
		// With 60 stones, the first relic costs 50 and leaves 10, which is too few for the second
		// relic.
		Data.addElfStoneNum(new Number(60));
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.Contains("elfStoneCalcuText: ", Play.Run("tap RTRebornInfo.rebornInfoBtntapped", "show"));
		Play.Run("tap RTElfInfoPanel.closeBtnTapped", "tap RTRebornInfo.rebornStorebtnTapped", "wait 0.5");
		string screen = Play.Run("tap RTSingleElfStoneItem#1.buyBtnTapped", "show");
		Assert.True(Data.getElfStoneNum() == 10);
		Assert.True(Data.getRelics()[0].isOwned);
		// The first relic raises the HP percentage to 4 and shows as sold, and its button can no
		// longer be pressed.
		Assert.Equal(4, Data.getHpPerc());
		Assert.Contains("buyPriceText: \"Sold\"", screen);
		Assert.Contains("elfStoneNumText: \"10\"", screen);
		Assert.Contains("can't be pressed now", Play.Run("tap RTSingleElfStoneItem#1.BtnTapped"));

		screen = Play.Run("tap SLPopoutController.confirmBtnTapped", "tap RTSingleElfStoneItem#2.buyBtnTapped", "show");
		Assert.Contains("contentText: \"ElfStoneNotEnough\"", screen);
		Assert.False(Data.getRelics()[1].isOwned);
		Play.NoErrors();
	}

	[Fact]
	public void WithoutTheSubscriptionThereIsNoVipFlagNoDailyGiftAndNoWeeklyReward()
	{
		Play.NewGameAtHome();
		string screen = Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.VIPBtnTapped", "tap RTRewardWeekly.getRewardBtnTapped", "show");
		Assert.Contains("no active RTRewardWeekly", screen);
		Assert.DoesNotContain("VIP_FLAG", screen);
		Assert.Equal(0, Data.GetGem());
		Assert.Empty(Data.GetHeroOwned());
		Play.NoErrors();
	}

	[Fact]
	public void APaidSubscriptionGivesADailyGiftOnceADayAndAKnightOnceAWeek()
	{
		Play.NewGameAtHome();
		// The paid flag is static and shared by every test, so it is cleared in finally even if a
		// tap throws; the assembly setting runs tests one at a time.
		UnityPurchasing.paid = true;
		try
		{
			Play.Run("tap SLPlayerInfoController.inPurchaseStoreBtnTapped", "tap RTPurchasePanel.resumeBtnTapped");
		}
		finally
		{
			UnityPurchasing.paid = false;
		}
		Assert.True(Data.GetSubscibeState());
		int gems = Data.GetGem();
		// Resuming the subscription gives the first daily gift, of 40 to 79 gems.
		Assert.InRange(gems, 40, 79);
		Assert.Contains("VIP_FLAG", Play.Run("show"));

		Play.Run("tap RTRewardWeekly.getRewardBtnTapped", "wait 1.5");
		Assert.True(Assert.Single(Data.GetHeroOwned()).lv >= 4);
		RTRewardWeekly weekly = Object.FindObjectOfType<RTRewardWeekly>();
		Assert.False(weekly.GetRewardBtn.enabled);
		// After the weekly knight the button is off and the next time shown is 8 days from now; a
		// stamp backdated 8 days turns the button on again when the store reopens.
		Assert.Contains("VIP_NEXT_REWARD_TIME" + DateTime.Now.AddDays(8).ToString("yyyy-MM-dd"), weekly.nextRewardTime.text);
		PlayerPrefs.SetString("lastSubscribedWeeklyRewardTime", DaysAgo(8));
		Play.Run("tap RTPurchasePanel.closeBtnTapped", "wait 0.5", "tap SLPlayerInfoController.inPurchaseStoreBtnTapped");
		Assert.True(weekly.GetRewardBtn.enabled);

		Play.Run("scene HomeScene", "wait 0.5");
		// Reloading home on the same day gives no second gift; a day-old stamp gives one more of
		// 40 to 79 gems.
		Assert.Equal(gems, Data.GetGem());
		PlayerPrefs.SetString("lastSubscribedDailyRewardTime", DaysAgo(1));
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.InRange(Data.GetGem(), gems + 40, gems + 79);
		Play.NoErrors();
	}
}
