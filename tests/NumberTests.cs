using System;
using System.IO;
using UnityEngine;
using Xunit;

// Number is used by no built job yet (SDDataManager's AddCoin and SubCoin wait on the GDE runtime),
// so it is tested through the makers' own harness, NumberTest, whose taps log products and quotients.
public class NumberTests
{
	internal static string Log(Action run)
	{
		TextWriter error = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetError(error);
		}
		return log.ToString();
	}

	[Fact]
	public void ProductsAndQuotientsAreWholeCutTowardZeroAndExactBeyondLong()
	{
		Play.NewGame();
		NumberTest harness = null;
		string log = Log(() =>
		{
			harness = new GameObject("NumberTest").AddComponent<NumberTest>();
			Play.Run("tap NumberTest.TestMuli", "tap NumberTest.TestMod");
		});
		Assert.Contains("12.3K*10=123K", log);
		// 12345 * 0.7 is 8641.5 and * 8888.8 is 109732236: a float factor counts as the decimal it is written as.
		Assert.Contains("======Number4:8.64K", log);
		Assert.Contains("======Number11:109M", log);
		// 12345 / 777 is 15.9 and / 7777 is 1.59: cut, not rounded; / 77777 is 0.16.
		Assert.Contains("======Number6:15\n", log);
		Assert.Contains("======Number7:1\n", log);
		Assert.Contains("======Number8:0\n", log);

		harness.strNumber1 = "99999999999999999999";
		log = Log(() => Play.Run("tap NumberTest.TestMuli"));
		// 29999999999999999999.7 is cut to 29999999999999999999; a double would give 3e19 ("30ab").
		Assert.Contains("======Number3:29.9ab", log);
		Play.NoErrors();
	}
}
