using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The tutorial's stages, shown at home as the player reaches them, each once.
public class TutorialTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	static string Home()
	{
		return Play.Run("scene HomeScene", "wait 0.5", "show");
	}

	[Fact]
	public void HireThenStartGameThenBuildingsEachShowTillDoneAndNotAgain()
	{
		Play.NewGameAtHome();
		Assert.Contains("dialogText: \"dialogs_hire_part1\"", Play.Run("show"));
		Play.Run("tap SLDialogManager.nextDialogBtnTapped", "wait 0.5");
		Assert.Contains("dialogText: \"dialogs_hire_part1\"", Home());
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.hireBtnTapped", "wait 0.5", "tap SDSingleItem#1.itemBtnTapped", "tap RTHeroInfo.hireBtnTapped");
		Assert.Contains("dialogText: \"dialogs_game_start\"", Home());
		Play.Run("tap SLDialogManager.nextDialogBtnTapped", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("tut_start_game", 0));
		Assert.Contains("dialogText: \"dialogs_deco_part1\"", Home());
		// The guided steps hand on to the later parts.
		Play.Run("tap SLDialogManager.nextDialogBtnTapped", "wait 0.5", "tap RTTutsController.showDiaDecoPart2", "tap SLDialogManager.nextDialogBtnTapped",
			"wait 0.5", "tap RTTutsController.showDiaDecoPart3", "tap SLDialogManager.nextDialogBtnTapped", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("tut_deco", 0));
		Assert.True(Object.FindObjectOfType<RTMainTarget>() != null);
		Assert.DoesNotContain("dialogText", Home());
		Play.NoErrors();
	}

	[Fact]
	public void RebirthAtFloorOneHundredAndTheEndingAfterNineShowOnce()
	{
		Play.NewGameAtHome();
		PlayerPrefs.SetInt("tut_hire", 1);
		PlayerPrefs.SetInt("tut_start_game", 1);
		PlayerPrefs.SetInt("tut_deco", 1);
		Data.SetMaxPassLevel(100);
		Assert.Contains("dialogText: \"dialogs_pass100_part1\"", Home());
		Play.Run("tap SLDialogManager.nextDialogBtnTapped", "wait 0.5", "tap RTTutsController.showDiaRebornPart2", "tap SLDialogManager.nextDialogBtnTapped");
		Assert.Equal(1, PlayerPrefs.GetInt("tut_reborn", 0));
		Assert.DoesNotContain("dialogText", Home());
		Data.SetDimension(9);
		Data.SetMaxPassLevel(500);
		Assert.Contains("dialogText: \"dialogs_9reborn_ending\"", Home());
		Assert.DoesNotContain("dialogText", Home());
		Play.NoErrors();
	}
}
