/*
 * Checks when play gets saved: the game is stopped without quitting, which drops anything unsaved,
 * and started again at home, then coins are read. Each ad watched adds 500 coins, so 1000 means
 * the coins were lost and 1500 or 2000 means they were saved. Leaving and returning are also
 * checked for the local reminders they schedule and clear.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

// Saving as the game plays, on leaving it, and the wipe; the reminders scheduled on leaving.
public class SaveTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	// Stopped without quitting, then started again at home.
	static void StopAndStartAgain()
	{
		Play.Restart(false);
		Play.Run("scene HomeScene", "wait 0.5");
	}

	[Fact]
	public void PlayIsSavedEveryMinuteAndBackedUpAtItsOwnInterval()
	{
		Play.NewGameAtHome();
		// 30 seconds is under a minute, so the ad's 500 coins are lost and 1000 remain; 61 seconds
		// crosses the minute and keeps them.
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "wait 30");
		StopAndStartAgain();
		Assert.True(Data.GetCoin() == 1000);
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "wait 61");
		StopAndStartAgain();
		Assert.True(Data.GetCoin() == 1500);
		Play.Run("wait 390");
		// There is no backup 390.5 seconds into this start; by 401.5 seconds it holds exactly the
		// saved data.
		Assert.Equal("", PlayerPrefs.GetString("GDE_Backup"));
		Play.Run("wait 11");
		Assert.Equal(GDEDataManager.GetSavedData(), PlayerPrefs.GetString("GDE_Backup"));
		Play.NoErrors();
	}

	[Fact]
	public void LosingFocusOrPausingSavesThePlay()
	{
		Play.NewGameAtHome();
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "wait 1");
		Engine.SendApplicationMessage("OnApplicationFocus", false);
		StopAndStartAgain();
		Assert.True(Data.GetCoin() == 1500);
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "wait 1");
		Engine.SendApplicationMessage("OnApplicationPause", true);
		StopAndStartAgain();
		Assert.True(Data.GetCoin() == 2000);
		Play.NoErrors();
	}

	[Fact]
	public void ClearingTheDataStartsANewGameAtTheNextStart()
	{
		Play.NewGameAtHome();
		// Clearing and then quitting sends the next start through the opening scenes into "new",
		// and it reaches home with 1000 coins because the ad's coins are gone.
		Play.Run("tap RTAdsController.watchAdsFor500Coin", "wait 1", "tap SDHomeScene.clearDataBtnTapped");
		Play.Restart();
		Play.Run("wait 3", "tap RTOpenScene.gotoSwordInTheStoneScene", "wait 0.5", "tap RTStartScene.startBtnTapped", "wait 0.5");
		Assert.Equal("new", Play.Scene);
		Play.Run("wait 5");
		Assert.Equal("HomeScene", Play.Scene);
		Assert.True(Data.GetCoin() == 1000);
		Play.NoErrors();
	}

	[Fact]
	public void LeavingSchedulesRemindersTenTwentyMinutesThenDailyAndComingBackClearsThem()
	{
		Play.NewGameAtHome();
		int before = JPush.JPushBinding.localNotifications.Count;
		Play.Run("background");
		// Skip(before) leaves out reminders queued earlier in the run; the first leave queues
		// entry #0 at 600 seconds.
		Assert.Equal(new[] { "#0 in 600 s: NOTI_TITLE_HERO: NOTI_1" }, JPush.JPushBinding.localNotifications.Skip(before));
		Play.Run("foreground");
		Assert.Empty(JPush.JPushBinding.localNotifications);
		Play.Run("background", "foreground", "background");
		// The third leave queues #2, daily, on its own, because each return clears the queue.
		Assert.Equal(new[] { "#2 in 86400 s: NOTI_TITLE: NOTI_3" }, JPush.JPushBinding.localNotifications);
		Play.Run("foreground");
		Play.NoErrors();
	}
}
