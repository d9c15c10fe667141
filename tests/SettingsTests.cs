/*
 * Opens the settings panel from the info bar and checks its switches, panels, links and the back
 * key, often across a restart to see what was saved. Assertions read the panel's fields and
 * images, where an alpha below 1 marks a switch as off, along with the shared settings data. The
 * back key tests follow a chain of Escape presses from a panel to home, then to Open, then to the
 * quit question.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The settings panel (from the info bar), its push switch and links, and the Android back key.
public class SettingsTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	static RTSettingPanel OpenSettings()
	{
		Play.Run("tap SLPlayerInfoController.settingBtnTapped", "wait 0.5");
		// The half second lets the panel open before it is looked up; FindObjectOfType returns
		// null if no panel is active.
		return UnityEngine.Object.FindObjectOfType<RTSettingPanel>();
	}

	[Fact]
	public void SoundAndHapticsSwitchedOffStayOffAfterARestartAndASecondPressTurnsThemOn()
	{
		Play.NewGameAtHome();
		OpenSettings();
		Play.Run("tap RTSettingPanel.soundEffectBtnTapped", "tap RTSettingPanel.hapticTouchBtnTapped", "wait 0.5");
		Play.Restart();
		Play.Run("scene HomeScene", "wait 0.5");
		// Sound stays off across the restart and the listener stays muted; music wasn't touched,
		// so its image stays opaque.
		Assert.Equal(0f, AudioListener.volume);
		RTSettingPanel panel = OpenSettings();
		Assert.False(Data.settingData.isSoundEffectOn);
		Assert.False(Data.settingData.enableHapticTouch);
		Assert.True(panel.soundImage.color.a < 1f && panel.hapticImage.color.a < 1f);
		Assert.Equal(1f, panel.musicImage.color.a);
		Play.Run("tap RTSettingPanel.soundEffectBtnTapped", "tap RTSettingPanel.hapticTouchBtnTapped");
		Assert.True(Data.settingData.isSoundEffectOn && Data.settingData.enableHapticTouch);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(panel.soundImage.color.a == 1f && panel.hapticImage.color.a == 1f);
		Play.NoErrors();
	}

	[Fact]
	public void PushSwitchedOffShowsOffAfterARestartAndLeavingSchedulesNothing()
	{
		Play.NewGameAtHome();
		// Till the first hire, each start at home turns push on again (RTTutsController).
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.hireBtnTapped", "wait 0.5", "tap SDSingleItem#1.itemBtnTapped", "tap RTHeroInfo.hireBtnTapped");
		OpenSettings();
		Assert.Contains("stateText: \"ON\"", Play.Run("show"));
		// Push reads ON before the tap. After a restart it reads OFF, and going to the background
		// queues no reminder.
		Play.Run("tap RTAndroidPush.pushBtnTapped", "wait 0.5");
		Play.Restart();
		Play.Run("scene HomeScene", "wait 0.5");
		OpenSettings();
		Assert.Contains("stateText: \"OFF\"", Play.Run("show"));
		int scheduled = JPush.JPushBinding.localNotifications.Count;
		Play.Run("background", "wait 1");
		Assert.Equal(scheduled, JPush.JPushBinding.localNotifications.Count);
		Play.NoErrors();
	}

	[Fact]
	public void PlayerInfoShowsPlayTimeBattlesBestLevelAndKingdomAndHides()
	{
		Play.NewGameAtHome();
		RTSettingPanel panel = OpenSettings();
		Play.Run("tap RTSettingPanel.showPlayerInfoPanel", "wait 0.5");
		Assert.True(panel.playerInfoPanel.gameObject.activeSelf);
		// A new game shows 0 minutes played, 0 battles and the best floor, each on its own line.
		Assert.Equal("0MINUTE\n0\n" + Data.GetMaxPassLevel() + "\n", panel.playerInfoText2.text);
		Assert.Equal(Data.playerData.kingdomName, panel.kingdomNameInfo1.text);
		Play.Run("tap RTSettingPanel.hidePlayerInfoPanel", "wait 0.5");
		Assert.False(panel.playerInfoPanel.gameObject.activeSelf);
		Assert.True(panel.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void IntroReplacesTheSettingsAndPausesTillItIsClosed()
	{
		Play.NewGameAtHome();
		RTSettingPanel panel = OpenSettings();
		Play.Run("tap RTSettingPanel.introBtnTapped", "wait 0.5");
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(panel.introPanel.gameObject.activeInHierarchy);
		// The intro hides the settings and pauses the game, and closing it unpauses.
		Assert.True(PersistentSingleton<SDGameManager>.Instance.isGamePaused);
		Play.Run("tap introCloseBtn", "wait 0.5");
		Assert.False(panel.introPanel.gameObject.activeSelf);
		Assert.False(PersistentSingleton<SDGameManager>.Instance.isGamePaused);
		Play.NoErrors();
	}

	// GameScene holds no settings panel on this branch: at home the back-home button is hidden and
	// the same confirm reloads the home and resets the battle's modifiers.
	[Fact]
	public void BackHomeAsksFirstAndOnConfirmResetsTheBattleModifiers()
	{
		Play.NewGameAtHome();
		SDGameManager game = PersistentSingleton<SDGameManager>.Instance;
		RTSettingPanel panel = OpenSettings();
		Assert.False(panel.backHomeBtn.gameObject.activeSelf);
		Assert.Contains("can't be pressed now", Play.Run("tap RTSettingPanel.backHomeBtnTapped", "key Escape", "scene GameScene", "wait 1"));
		OpenSettings();
		game.goldRate = 2f;
		game.isSpeed3ModeEnabled = true;
		// The modifiers are changed before the panel is used so the reset can be seen; cancel
		// keeps goldRate at 2.
		Assert.Contains("contentText: \"BACK_HOME_HINT\"", Play.Run("tap RTSettingPanel.backHomeBtnTapped", "show"));
		Play.Run("tap SLPopoutController.cancelBtnTapped", "wait 0.5");
		Assert.Equal(2f, game.goldRate);
		Play.Run("tap RTSettingPanel.backHomeBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Equal("HomeScene", Play.Scene);
		// Confirm loads home, sets the gold rate back to 1, turns speed 3 off and turns
		// interstitial ads on.
		Assert.Equal(1f, game.goldRate);
		Assert.False(game.isSpeed3ModeEnabled);
		Assert.True(game.isShowInteAds);
		Play.NoErrors();
	}

	[Fact]
	public void TermsOfUseAndPrivacyLinksOpenTheirPages()
	{
		Play.NewGameAtHome();
		OpenSettings();
		// The opened links are read from the error stream, which is swapped for a buffer and
		// restored in finally so later tests write to it again.
		TextWriter error = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try
		{
			Play.Run("tap termsOfUse", "tap privacyPolicy");
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.Contains("OpenURL: http://zalrelix.example/term-of-use", log.ToString());
		Assert.Contains("OpenURL: http://zalrelix.example/privacy-policy", log.ToString());
		Play.NoErrors();
	}

	[Fact]
	public void BackKeyClosesTheTopPanelThenGoesToOpenWhereItAsksToQuit()
	{
		Play.NewGameAtHome();
		RTSettingPanel panel = OpenSettings();
		Play.Run("key Escape", "wait 0.5");
		// The first Escape closes settings, the second leaves home for Open and the third asks to
		// quit; cancel, a fourth Escape and confirm then request the quit.
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal("HomeScene", Play.Scene);
		Play.Run("key Escape", "wait 0.5");
		Assert.Equal("Open", Play.Scene);
		Assert.Contains("contentText: \"ASK_QUIT_GAME\"", Play.Run("key Escape", "show"));
		Play.Run("tap SLPopoutController.cancelBtnTapped", "wait 0.5", "key Escape", "tap SLPopoutController.confirmBtnTapped");
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void ClosedSettingsOpenAgainAtOnceAndLeaveTheBackKeyToLeaveHome()
	{
		Play.NewGameAtHome();
		RTSettingPanel panel = OpenSettings();
		// Reopening 0.1 seconds after closing still ends with the panel open.
		Play.Run("tap RTSettingPanel.closeBtnTapped", "wait 0.1", "tap SLPlayerInfoController.settingBtnTapped", "wait 1");
		Assert.True(panel.gameObject.activeInHierarchy);
		Play.Run("tap RTSettingPanel.closeBtnTapped", "wait 0.5", "key Escape", "wait 0.5");
		// With settings closed again there is nothing left to close, so Escape leaves home for
		// Open.
		Assert.Equal("Open", Play.Scene);
		Play.NoErrors();
	}

	[Fact]
	public void BackKeyClosesSettingsOpenedAgainAtOnce()
	{
		Play.NewGameAtHome();
		RTSettingPanel panel = OpenSettings();
		Play.Run("tap RTSettingPanel.closeBtnTapped", "wait 0.1", "tap SLPlayerInfoController.settingBtnTapped", "wait 1", "key Escape", "wait 0.5");
		// The Escape closes the reopened panel instead of leaving home.
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal("HomeScene", Play.Scene);
		Play.NoErrors();
	}

	[Fact]
	public void BackKeyInGameSceneAsksBeforeGoingHomeThoughPanelsWereOpenAtHome()
	{
		Play.NewGameAtHome();
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.hireBtnTapped", "wait 0.5", "scene GameScene", "wait 0.5");
		// The first back closes the battle's intro, shown on a first visit.
		Play.Run("key Escape", "wait 0.5");
		// The second back asks before going home; panels opened at home don't take it.
		Assert.Contains("contentText: \"BACK_HOME_HINT\"", Play.Run("key Escape", "show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Equal("HomeScene", Play.Scene);
		Play.NoErrors();
	}
}
