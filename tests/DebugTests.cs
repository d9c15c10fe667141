/*
 * Each test starts a new save, then drives a screen or adds components by hand to fresh
 * GameObjects. Results are read from output captured by NumberTests.Log, from the screen text that
 * "show" returns, from the data manager's saved values, or from the components' own state. The
 * tests are independent, and each ends by checking that no errors were logged.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// What the game's own scenes don't call: the ad SDK's demo scenes, the debug buttons and tools, and
// the small scene helpers.
public class DebugTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	[Fact]
	public void TheAdDemoMenuLeadsToEachDemoWhoseAdsShowAndWhoseBackButtonOpensTheFirstScene()
	{
		Play.NewGame();
		// The log is captured around the run, so the demo scripts' output can be checked
		// afterwards.
		string log = NumberTests.Log(() => Play.Run("scene MobGiAdDemo", "wait 1", "tap MobGiAdDemoScript.playVideoAd",
			"tap MobGiAdDemoScript.SwitchBannerScene", "wait 0.2", "tap CustomAd.displayBannerAd", "tap CustomAd.goBack", "wait 0.2"));
		Assert.Contains("AggregationVideoAd shown YOUR_VIDEO_BLOCK_ID", log);
		Assert.Contains("CrossPromoteAd custom ad shown 2017111517322614037067", log);
		// The back button of a demo scene leads to the Logo scene.
		Assert.Equal("Logo", Play.Scene);

		Play.Run("scene MobGiAdDemo", "wait 0.2", "tap MobGiAdDemoScript.SwitchTemplateBannerScene", "wait 0.2",
			"tap CustomAdTemplate.PresentBannerTemplateAd");
		// The template banner marks itself as showing once presented.
		Assert.True(Object.FindObjectOfType<CustomAdTemplate>().isShowing);

		log = NumberTests.Log(() => Play.Run("scene MobGiAdDemo", "wait 0.2", "tap MobGiAdDemoScript.SwitchNativeAdScene", "wait 0.2",
			"tap NativeAdDemo.PresentNativeAd", "tap NativeAdDemo.ReportNativeAdClick"));
		// The native ad fills the title with "Ad " followed by its block id.
		Assert.Equal("Ad YOUR_NATIVE_AD_BLOCK_ID_1", Object.FindObjectOfType<NativeAdDemo>().titleText.text);
		Assert.Contains("AggregationNativeAd clicked YOUR_NATIVE_AD_BLOCK_ID_1", log);
		Play.Run("tap NativeAdDemo.goBack", "wait 0.2");
		Assert.Equal("Logo", Play.Scene);
		Play.NoErrors();
	}

	[Fact]
	public void TheCheatButtonsAddCoinsGemsTicketsAndMiningTimeAndClearTheSave()
	{
		Play.NewGameAtHome();
		Play.Run("tap RTDebugManager.addCoin10", "tap RTDebugManager.addCoin1000000", "tap RTDebugManager.addGem10",
			"tap RTDebugManager.addTicket100");
		// The total is too large for an int, so it is compared with a Number parsed from a string.
		Assert.True(Data.GetCoin() == new Number("1000000001001000"));
		Assert.Equal(10000, Data.GetGem());
		Assert.Equal(100, Data.getAdsTicketsNum());

		// A passed floor and an upgraded wood mine, so the one-hour cheat has a mine to fill.
		Data.SetMaxPassLevel(1);
		Data.upgradeWoodMineLv();
		int wood = Data.getWoodNum();
		int online = Data.GetPlayerOnlineTime();
		string screen = Play.Run("tap RTDebugManager.add1hourDispatchResource", "wait 0.5", "show");
		// The cheat adds an hour's output, 3600 wood, and adds 3600 to the online time; the screen
		// shows it as 3.6K.
		Assert.Equal(wood + 3600, Data.getWoodNum());
		Assert.Equal(online + 3600, Data.GetPlayerOnlineTime());
		Assert.Contains("\"3.6K\"", screen);

		Play.Run("tap RTDebugManager.clearDataBtnTapped");
		// Clearing resets the online time at once; after quitting and restarting, the save holds a
		// new game's 1000 coins.
		Assert.Equal(0, Data.GetPlayerOnlineTime());
		Play.Run("quit");
		Play.Restart();
		Play.Run("scene HomeScene", "wait 0.5");
		Assert.True(Data.GetCoin() == 1000);
		Play.NoErrors();
	}

	[Fact]
	public void TheTranslationMergeWritesEachTermOfTheFirstSheetWithTheRussianOfTheSecond()
	{
		Play.NewGame();
		// Added by hand, since no scene holds this component.
		new GameObject("PelnolixMerge").AddComponent<PelnolixMerge>();
		Play.Run("tap PelnolixMerge.merge");
		string[] lines = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "MergedFile.txt"));
		Assert.Equal(3, lines.Length);
		// The header lists the first sheet's columns with Russian added as the last one.
		Assert.Equal("Key,Type,Desc,English,Chinese (Simplified),Chinese (Traditional),Russian", lines[0]);
		Assert.Equal("YouGetRewards,Text,,You get rewards,获得奖励,獲得獎勵,Вы получили награду", lines[1]);
		Play.NoErrors();
	}

	[Fact]
	public void ADebugFinishedQuestPaysAndLeavesTheTargetList()
	{
		Play.NewGameAtHome();
		// Accepting the first congress NPC's dialog gives exactly one target, then the target
		// panel is opened.
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.congressBtnTapped", "tap RTCongressNPC#1.npcBtnTapped",
			"tap SLDialogManager.nextDialogBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5",
			"tap RTCongressPanel.targetBtnTapped", "wait 0.5");
		Assert.Single(Data.getTargets());
		string screen = Play.Run("tap RTSingleTarget.DEBUG_FinishTargetBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 0.5", "show");
		Assert.Empty(Data.getTargets());
		// Finishing the target pays out, so the balance is no longer the new save's 1000 coins.
		Assert.False(Data.GetCoin() == 1000);
		Assert.Contains("targetNumText: \"正在执行任务数量:0/6\"", screen);
		Assert.DoesNotContain("[RTSingleTarget]", screen);
		Play.NoErrors();
	}

	[Fact]
	public void TheSceneHelpersAndToolsRunOnTheObjectsThatHoldThem()
	{
		Play.NewGameAtHome();
		// All the helpers sit on one GameObject with the camera, particle system and image they
		// act on.
		var go = new GameObject("helpers");
		Camera camera = go.AddComponent<Camera>();
		go.AddComponent<ParticleSystem>().Play();
		Image image = go.AddComponent<Image>();
		var mask = go.AddComponent<maskController>();
		mask.img = image;
		// Two textures and two sprites, so the assertions can require that whichever one is chosen
		// comes from these arrays.
		mask.mask = new Texture[] { new Texture2D(), new Texture2D() };
		var boss = go.AddComponent<RandomBoss>();
		boss.sps = new[] { new Sprite(), new Sprite() };
		go.AddComponent<ChangeMaskCameraSetting>();
		go.AddComponent<stopParticle>();
		go.AddComponent<MyCalculate>();
		var save = new GameObject("save").AddComponent<RTSaveDebug>();
		save.text = save.gameObject.AddComponent<Text>();
		var speech = new GameObject("speech").AddComponent<SLSpeechScene>();
		speech.speechText = speech.gameObject.AddComponent<Text>();
		speech.gameObject.AddComponent<CanvasGroup>();
		bool spoken = false;
		var done = new UnityEvent();
		// The listener sets a flag, so the test can see the speech scene's completion event fire.
		done.AddListener(() => spoken = true);
		// The 0.1 s wait lets the added components start before the buttons are tapped.
		string log = NumberTests.Log(() => Play.Run("wait 0.1", "tap RTSaveDebug.saveTen", "tap RTHomeSkin.TestHomeSkin"));
		speech.ShowSpeechScene(new List<string> { "Long ago", "a king" }, done);
		// The 10.5 s wait lets the two speech lines play out and collects what the helpers log.
		log += NumberTests.Log(() => Play.Run("wait 10.5"));

		Assert.Contains("Boss1:\n1,2.5,5,7,10,13,15,20,25,33\n", log);
		Assert.Equal(CameraClearFlags.Depth, camera.clearFlags);
		Assert.Contains(image.sprite, boss.sps);
		Assert.Contains(image.material.GetTexture("_Mask"), mask.mask);
		Assert.Contains("\nhei\n", log);
		Assert.Equal("SaveTime:10 金币1K 钻石0", save.text.text);
		// Checked to three decimal places, since the alpha is stored as a float.
		Assert.Equal(15f / 255f, Object.FindObjectOfType<RTHomeSkin>().imgBg.color.a, 3);
		Assert.True(spoken);
		Assert.False(speech.gameObject.activeSelf);
		Play.NoErrors();
	}
}
