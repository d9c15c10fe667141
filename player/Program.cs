// The start: loads the first scene, then runs one typed command a line from standard input, with a
// frame of the player loop after each; at the end of input the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Commands.StartGame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Commands.Run(line, Console.Out);
		}
		if (!Engine.QuitRequested) Application.Quit();
	}
}
