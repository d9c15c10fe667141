using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AccountTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	// A new game in a new save folder, on the home screen, with the cloud store given.
	static void NewGameAtHomeWithCloud(string cloud)
	{
		Play.NewGame();
		// Set before the home scene loads, so the scene's account code starts with this store.
		Environment.SetEnvironmentVariable("LEANCLOUD_STORE", cloud);
		Play.Run("scene HomeScene", "wait 0.5");
	}

	[Fact]
	public void AnUploadFromOneSaveFolderDownloadsIntoAnotherWithItsGold()
	{
		Play.NewGameAtHome();
		string cloud = Environment.GetEnvironmentVariable("LEANCLOUD_STORE");
		// The forge taps and their two confirms come before the upload, so the ForgeLockState that
		// was saved can be checked after the download.
		Play.Run("tap RTSaveManager.loginBtnTapped", "tap SDHomeScene.ForgeBtnTapped", "tap SLPopoutController.confirmBtnTapped",
			"tap SLPopoutController.confirmBtnTapped", "tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.uploadBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Contains("contentText: \"UPLOAD_DATA_SUCCESS_HINT\"", Play.Run("show"));
		// With PLAYER_ID unset, the signed-in player is local-player, and the uploaded file names
		// it.
		Assert.Contains("\"userName\":\"local-player\"", File.ReadAllText(Path.Combine(cloud, "gameData.json")));

		NewGameAtHomeWithCloud(cloud);
		Play.Run("tap RTSaveManager.loginBtnTapped", "tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.downloladBtnTapped", "wait 0.5", "tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Contains("contentText: \"DOWNLOAD_DATA_SUCCESS_HINT\"", Play.Run("show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped");
		// A finished download asks the game to quit; Restart stands for reopening it, and the
		// reopened game must then load the downloaded save.
		Assert.True(Engine.QuitRequested);
		Play.Restart();
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.True(Data.GetCoin() == 500);
		Assert.Equal(1, PlayerPrefs.GetInt("ForgeLockState", 0));

		// A store that can't be written to: the upload tells the player it failed.
		NewGameAtHomeWithCloud(Path.Combine(cloud, "gameData.json"));
		Play.Run("tap RTSaveManager.loginBtnTapped", "tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.uploadBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5");
		Assert.Contains("contentText: \"OP_FAIL\"", Play.Run("show"));
		Play.NoErrors();
	}

	[Fact]
	public void SignInShowsThePlayersIdAndSignOutAsksFirst()
	{
		Play.NewGameAtHome();
		// A download before signing in is refused with NOT_LOGIN; the next confirm closes that
		// notice.
		Assert.Contains("contentText: \"NOT_LOGIN\"", Play.Run("tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.downloladBtnTapped", "show"));
		Assert.Contains("accountText: \"local-player\"", Play.Run("tap SLPopoutController.confirmBtnTapped", "tap RTSaveManager.loginBtnTapped", "show"));
		// Cancelling the sign-out question keeps the player signed in; confirming signs out and
		// shows the login button again.
		Play.Run("tap RTSaveManager.logoutBtnTapped", "tap SLPopoutController.cancelBtnTapped");
		Assert.True(Social.localUser.authenticated);
		Play.Run("tap RTSaveManager.logoutBtnTapped", "tap SLPopoutController.confirmBtnTapped");
		Assert.False(Social.localUser.authenticated);
		Assert.True(Object.FindObjectOfType<RTSaveManager>().loginBtn.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void PhoneLoginTakesOnlyTheCodeSentToThatNumber()
	{
		Play.NewGameAtHome();
		RTSaveManager save = Object.FindObjectOfType<RTSaveManager>();
		// A five-digit number is refused with a hint and, as the count checked below shows, uses
		// up no request.
		Play.Run("tap RTSaveManager.showLoginPanel", "type RTSaveManager.phoneText 12345", "tap RTSaveManager.getCodeBtnTapped");
		Assert.True(save.phoneHintText.gameObject.activeSelf);
		var log = new StringWriter();
		TextWriter stderr = Console.Error;
		// The sent code is read from standard error, which is captured for this one request and
		// put back in finally even if the run throws.
		Console.SetError(log);
		try
		{
			Play.Run("type RTSaveManager.phoneText 13800138000", "tap RTSaveManager.getCodeBtnTapped");
		}
		finally
		{
			Console.SetError(stderr);
		}
		string code = Regex.Match(log.ToString(), @"verification code is (\d{6})").Groups[1].Value;
		Assert.Equal(1, Data.playerData.getCodeTimes);
		// A second request one second later is refused, and the count stays at 1.
		Assert.Contains("can't be pressed now", Play.Run("wait 1", "tap RTSaveManager.getCodeBtnTapped"));
		Assert.Equal(1, Data.playerData.getCodeTimes);
		// The wrong code must differ from the real one: it is 000000, or 111111 when the real code
		// is 000000.
		Play.Run("type RTSaveManager.codeText " + (code == "000000" ? "111111" : "000000"), "tap RTSaveManager.loginByPhone");
		Assert.True(save.codeHintText.gameObject.activeSelf);
		Assert.NotEqual("13800138000", Data.playerData.lastLoginPhoneNumber);
		Play.Run("type RTSaveManager.codeText " + code, "tap RTSaveManager.loginByPhone");
		Assert.Equal("13800138000", Data.playerData.lastLoginPhoneNumber);
		Play.NoErrors();
	}

	[Fact]
	public void AnInviteeEnteringTheCodeRewardsBothPlayers()
	{
		try
		{
			Environment.SetEnvironmentVariable("PLAYER_ID", "alice");
			Play.NewGameAtHome();
			string cloud = Environment.GetEnvironmentVariable("LEANCLOUD_STORE");
			RTSaveManager save = Object.FindObjectOfType<RTSaveManager>();
			Assert.Equal(1001, Enumerable.Range(0, 1001).Select(i => save.GetRandomInviteCode()).Distinct().Count());
			// Alice's record is made by an upload, before she has an invite code.
			Play.Run("tap RTSaveManager.loginBtnTapped", "tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.uploadBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5",
				"tap SLPopoutController.confirmBtnTapped", "tap RTSaveManager.inviteBtnTapped", "wait 0.5", "tap RTInvitePanel.copyBtnTapped", "tap RTInvitePanel.inviteNowBtnTapped");
			string code = GUIUtility.systemCopyBuffer;
			Assert.Equal(12, code.Length);

			Environment.SetEnvironmentVariable("PLAYER_ID", "bob");
			NewGameAtHomeWithCloud(cloud);
			Play.Run("tap RTSaveManager.loginBtnTapped", "tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.inviteBtnTapped", "wait 0.5", "tap RTInvitePanel.inputBtnTapped",
				"type RTInvitePanel.code " + code, "tap RTInvitePanel.inputCode");
			// The first entry gives no gems; once the best level is set to 20, the same code gives
			// 500.
			Assert.Equal(0, Data.GetGem());
			Data.SetNewBestLevel(20);
			Play.Run("tap RTInvitePanel.inputCode", "wait 0.5");
			Assert.Equal(500, Data.GetGem());
			Assert.Contains("inputCodeHint: \"Invite_4\"", Play.Run("tap RTInvitePanel.inputCode", "show"));

			Environment.SetEnvironmentVariable("PLAYER_ID", "alice");
			NewGameAtHomeWithCloud(cloud);
			// Back as alice on a fresh game with the same store, the invite panel shows 1/1.
			Assert.Contains("1/1</color>", Play.Run("tap RTSaveManager.loginBtnTapped", "tap RTSaveManager.accountSettingBtnTapped", "tap RTSaveManager.inviteBtnTapped", "wait 0.5", "show"));
			Assert.Contains("GetText: \"Invite_9\"", Play.Run("tap RTSingleInvite#1.getRewardBtnTapped", "wait 0.5", "show"));
			Assert.Contains("can't be pressed now", Play.Run("tap RTSingleInvite#1.getRewardBtnTapped"));
			// The refused second claim leaves alice with the 500 gems of one reward.
			Assert.Equal(500, Data.GetGem());
			Play.NoErrors();
		}
		finally
		{
			// Cleared so that later tests get the default local-player id.
			Environment.SetEnvironmentVariable("PLAYER_ID", null);
		}
	}
}
