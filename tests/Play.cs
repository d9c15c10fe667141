// Starts a new game through the player's scene table and typed commands, with its save and its cloud
// store in a new folder of its own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static void NewGame(string language = "English")
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		Environment.SetEnvironmentVariable("LEANCLOUD_STORE", Path.Combine(dir, "leancloud"));
		I2.Loc.LocalizationManager.CurrentLanguage = language;
		// A new player has not signed in.
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		// Each new game draws the same numbers, so a test runs the same way every time.
		UnityEngine.Random.InitState(0);
		Commands.StartGame();
	}

	// A new game opened on the home screen, as the editor opens a scene.
	public static void NewGameAtHome()
	{
		NewGame();
		Run("scene HomeScene", "wait 0.5");
	}

	// Starts the game again on the same save, as a returning player does: after quitting, or with
	// quit false after the game was stopped without quitting (what it had not saved is lost).
	public static void Restart(bool quit = true)
	{
		if (quit) Application.Quit();
		Commands.StartGame();
	}

	// Runs typed commands and returns what they printed.
	public static string Run(params string[] lines)
	{
		var output = new StringWriter();
		foreach (string line in lines) Commands.Run(line, output);
		return output.ToString();
	}

	public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

	public static void NoErrors()
	{
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}
}
