/*
 * Collects schema names as static strings so code can refer to a schema without repeating its
 * literal. Each value equals its field name, and the data classes tag their saved dictionaries
 * with matching strings such as "Potion", "Relic", "Setting" and "RTMaterial".
 */
namespace GameDataEditor
{
	/// <summary>
	/// The fields are static and not readonly, so reassigning one changes the name seen by every
	/// caller that reads it afterwards.
	/// </summary>
	public class GDESchemaKeys
	{
	    public static string Player = "Player";
	    public static string Handheld = "Handheld";
	    public static string Stone = "Stone";
	    public static string Hero = "Hero";
	    public static string Relic = "Relic";
	    public static string Target = "Target";
	    public static string EmployeeTeam = "EmployeeTeam";
	    public static string League = "League";
	    public static string Employer = "Employer";
	    public static string Decoration = "Decoration";
	    public static string Dispatch = "Dispatch";
	    public static string WoodTeam = "WoodTeam";
	    public static string StoneTeam = "StoneTeam";
	    public static string CopperTeam = "CopperTeam";
	    public static string Forge = "Forge";
	    public static string RTMaterial = "RTMaterial";
	    public static string Armor = "Armor";
	    public static string Equipment = "Equipment";
	    public static string Potion = "Potion";
	    public static string Good = "Good";
	    public static string Npc = "Npc";
	    public static string Achievement = "Achievement";
	    public static string AchievementData = "AchievementData";
	    public static string Setting = "Setting";
	    public static string Jobs = "Jobs";
	    

	    public GDESchemaKeys()
	    {
	    }
	}
}
