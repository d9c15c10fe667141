/// <summary>
/// Values shared by the whole game.
/// </summary>
public static class GlobalConstants
{
	// The window number the popout calls pass for a plain alert.
	public const int PopoutWindowAlert = 901;
}
