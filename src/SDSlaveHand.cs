/// <summary>
/// What a hero holds in the other hand: its table stats, or none (initDataEmpty).
/// </summary>
public class SDSlaveHand : SDBasicProperty
{
	public SDConstants.HandheldType handheldType;
}
