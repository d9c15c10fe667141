/// <summary>
/// The armor a battle hero wears: its table stats, or none (initDataEmpty).
/// </summary>
public class SDArmor : SDBasicProperty
{
	public SDConstants.ArmorType armorType;
}
