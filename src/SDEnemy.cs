/// <summary>
/// An enemy's stats from its table row and the floor's growth: initData fills them.
/// </summary>
public class SDEnemy : SDBasicProperty
{
}
