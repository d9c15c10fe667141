/// <summary>
/// A stone a hero carries: its table stats, or none (initDataEmpty).
/// </summary>
public class SDStone : SDBasicProperty
{
	public SDConstants.StoneType stoneType;
}
