/*
 * Three home-screen checks on a new save: a music setting kept across a restart, the forge unlock
 * popout's cancel and confirm, and the bag's starting contents. Each test drives the screens with
 * Play taps and reads the data manager, PlayerPrefs or the shown text.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	[Fact]
	public void MusicTurnedOffInTheSettingsStaysOffAfterARestart()
	{
		Play.NewGameAtHome();
		Play.Run("tap SLPlayerInfoController.settingBtnTapped", "tap RTSettingPanel.musicBtnTapped", "wait 0.5");
		Assert.False(Data.settingData.isMusicOn);
		// The restart reloads the saved settings, and the zero volume shows the audio source
		// follows them.
		Play.Restart();
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.False(Data.settingData.isMusicOn);
		Assert.Equal(0f, PersistentSingleton<SDGameManager>.Instance.audioManager.audioSource.volume);
		Play.NoErrors();
	}

	[Fact]
	public void ForgeUnlockPopoutCancelKeepsTheCoinsAndConfirmPaysFiveHundred()
	{
		Play.NewGameAtHome();
		// Cancelling leaves the forge locked and the 1000 coins untouched.
		Play.Run("tap SDHomeScene.ForgeBtnTapped", "tap SLPopoutController.cancelBtnTapped", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("ForgeLockState", 0));
		Assert.Equal(new Number(1000), Data.GetCoin());
		// Confirming unlocks the forge for 500 coins, and the coin text shows the new balance.
		Play.Run("tap SDHomeScene.ForgeBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("ForgeLockState", 0));
		Assert.True(Data.GetCoin() == 500);
		Assert.Contains("coinText: \"500\"", Play.Run("show"));
		Play.NoErrors();
	}

	[Fact]
	public void BagListsTheStarterSword()
	{
		Play.NewGameAtHome();
		string screen = Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.bagBtnTapped", "wait 0.5", "show");
		// One item out of twelve bag slots, the starter sword at level 5.
		Assert.Contains("bagNumText: \"1/12\"", screen);
		Assert.Contains("levelText: \"LV.5\"", screen);
		Play.NoErrors();
	}
}
