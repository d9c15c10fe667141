using System;
using System.IO;
using UnityEngine;
using Xunit;

// Number is tested through the makers' own harness, NumberTest, whose taps log products and quotients.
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
	public void ProductsAndQuotientsKeepTheirFractionAndStayExactBeyondLong()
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
		// 12345 / 777 is 15.8880308...: six digits after the point, cut, not rounded; / 77777777 is 0.000158722...
		Assert.Contains("======Number6:15.88803\n", log);
		Assert.Contains("======Number8:0.158723\n", log);
		Assert.Contains("======Number11:0.000158\n", log);

		harness.strNumber1 = "99999999999999999999";
		log = Log(() => Play.Run("tap NumberTest.TestMuli"));
		// 29999999999999999999.7 is shown cut; a double would give 3e19 ("30ab"). The save's text reads back the same.
		Assert.Contains("======Number3:29.9ab", log);
		Number n = new Number(harness.strNumber1) * 0.3f;
		Assert.Equal("29999999999999999999.7", n.ConvertNumberToString(n));
		Assert.True(new Number("29999999999999999999.7") == n && (int)new Number("-12.5") == -12);
		Play.NoErrors();
	}
}
