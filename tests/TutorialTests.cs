/*
 * Walks through the tutorial by reloading home and tapping through dialogs and pointed steps,
 * checking which dialog shows and which PlayerPrefs flag marks a stage done. Home reloads and
 * shows the screen. Taps runs each tap with half a second after it and shows the screen at the
 * end. Setting flags and floors directly skips ahead to later stages.
 */
using System.Linq;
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

	// The dialog's next, then a tap on the step the tutorial points at, each given time to show.
	const string Next = "tap SLDialogManager.nextDialogBtnTapped";
	const string Step = "tap SLPopoutIntro.nextStepBtnTapped";

	static string Taps(params string[] taps)
	{
		// Taps(Next, Step) runs Next, wait 0.5, Step, wait 0.5 and show, and returns the printed
		// screen.
		return Play.Run(taps.SelectMany(t => new[] { t, "wait 0.5" }).Append("show").ToArray());
	}

	[Fact]
	public void TheStepsLeadFromHireThroughStartGameToTheBuildingsAndTheTargets()
	{
		Play.NewGameAtHome();
		Assert.Contains("hintText: \"tut_hire_part1 1\"", Taps(Next));
		// Till its stage is done, a dialog shows again at each start.
		Assert.Contains("dialogText: \"dialogs_hire_part1\"", Home());
		Taps(Next);
		Assert.Contains("dialogText: \"dialogs_hire_part2\"", Taps(Step));
		Assert.Contains("dialogText: \"dialogs_hire_part3\"", Taps(Next, Step));
		Taps(Next, Step, Step);
		// The hire stage ends with tut_hire at 1; the start-game steps then load GameScene within
		// 5 seconds.
		Assert.Equal(1, PlayerPrefs.GetInt("tut_hire", 0));
		Assert.Contains("dialogText: \"dialogs_game_start\"", Home());
		Taps(Next, Step, Step, Step, "wait 5");
		Assert.Equal("GameScene", Play.Scene);
		Assert.Contains("dialogText: \"dialogs_deco_part1\"", Home());
		Assert.Contains("dialogText: \"dialogs_deco_part2\"", Taps(Next, Step, Step));
		Assert.Contains("dialogText: \"dialogs_deco_part3\"", Taps(Next, Step));
		Assert.Equal(1, PlayerPrefs.GetInt("tut_deco", 0));
		Assert.Contains("dialogText: \"dialogs_target\"", Taps(Next, Step));
		Assert.True(Object.FindObjectOfType<RTMainTarget>() != null);
		// Finishing the target stage gives the five guide quests 11001 to 11005, and home then
		// shows no dialog.
		Assert.Equal(new[] { 11001, 11002, 11003, 11004, 11005 }, Data.getTargets().Select(t => t.id).OrderBy(id => id));
		Assert.DoesNotContain("dialogText", Home());
		Play.NoErrors();
	}

	[Fact]
	public void RebirthAtFloorOneHundredAndTheEndingAfterNineShowOnce()
	{
		Play.NewGameAtHome();
		// The first three stages are marked done, so floor 100 brings up the rebirth stage
		// straight away.
		PlayerPrefs.SetInt("tut_hire", 1);
		PlayerPrefs.SetInt("tut_start_game", 1);
		PlayerPrefs.SetInt("tut_deco", 1);
		Data.SetMaxPassLevel(100);
		Assert.Contains("dialogText: \"dialogs_pass100_part1\"", Home());
		Assert.Contains("dialogText: \"dialogs_pass100_part2\"", Taps(Next, Step));
		Taps(Next);
		Assert.Equal(1, PlayerPrefs.GetInt("tut_reborn", 0));
		Assert.DoesNotContain("dialogText", Home());
		Data.SetDimension(9);
		Data.SetMaxPassLevel(500);
		// Dimension 9 at floor 500 shows the ending once, and the next reload shows no dialog.
		Assert.Contains("dialogText: \"dialogs_9reborn_ending\"", Home());
		Assert.DoesNotContain("dialogText", Home());
		Play.NoErrors();
	}
}
