/// <summary>
/// The weapon in a hero's main hand: its table stats, or none (initDataEmpty).
/// </summary>
public class SDMasterHand : SDBasicProperty
{
	public SDConstants.HandheldType handheldType;
}
