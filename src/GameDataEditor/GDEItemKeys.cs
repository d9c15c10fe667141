/*
 * Publishes the keys of single records of several schemas as public static string fields, which
 * code can read or reassign at run time.
 */
namespace GameDataEditor
{
	public class GDEItemKeys
	{
		public GDEItemKeys()
		{
		}
	    public static string Player_playerData = "playerData";
	    public static string WoodTeam_woodTeam = "woodTeam";
	    public static string StoneTeam_stoneTeam = "stoneTeam";
	    public static string CopperTeam_copperTeam = "copperTeam";
	    public static string Potion_Potion10042 = "Potion10042";
	    public static string Setting_settings = "settings";
	}
}
