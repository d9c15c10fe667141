/*
 * Checks the logo scene's timing after a new game: the English logo gives way to the begin scene
 * within 2.5 seconds, while the Chinese logo still shows at 2.5 seconds and is gone by 3.5.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void LogoShowsTheEnglishLogoAndLoadsBeginAfterTwoSeconds()
	{
		Play.NewGame();
		Assert.Equal("Logo", Play.Scene);
		Assert.Contains("logoAnimEN", Play.Run("wait 1", "show"));
		Play.Run("wait 1.5");
		Assert.Equal("begin", Play.Scene);
		Play.NoErrors();
	}

	[Fact]
	public void ChineseLogoStaysAnExtraSecond()
	{
		Play.NewGame("Chinese (Simplified)");
		string screen = Play.Run("wait 2.5", "show");
		Assert.Contains("logoAnimCN", screen);
		Assert.DoesNotContain("logoAnimEN", screen);
		Assert.Equal("Logo", Play.Scene);
		Play.Run("wait 1");
		Assert.Equal("begin", Play.Scene);
		Play.NoErrors();
	}
}
