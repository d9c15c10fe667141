/// <summary>
/// The number a popout call passes for its text when it has no size of its own: the plain
/// alert's 901, as the other popout calls pass.
/// </summary>
public static class FONT_SIZE
{
	public const int DEFAULT = 901;
}
