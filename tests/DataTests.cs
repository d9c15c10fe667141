/*
 * Checks that the CSV tables load on a normal start and hold every row the game asks for. After
 * one start to HomeScene it runs the data manager's own lookups, then reads tables through Table,
 * which asks the data manager to parse the named CSV again on each call. The checks cover lookups
 * on a new save, items named by fixed ids, relics, achievements and targets against their tables,
 * forge coverage of every level and rarity, material ids in forge recipes and enemy drops, enemies
 * for floors 1 to 100, and an animation row for each enemy.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataTests
{
	static List<Dictionary<string, string>> Table(string name)
	{
		return PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(name);
	}

	[Fact]
	public void EveryTableLoadsWithTheRowsTheCodeAsksFor()
	{
		Play.NewGame();
		// HomeScene's data manager reads every table, one each 0.1 s.
		Play.Run("scene Open", "tap RTStartScene.startBtnTapped", "wait 0.5", "wait 8");
		Assert.Equal("HomeScene", Play.Scene);
		Play.NoErrors();
		SDDataManager dm = PersistentSingleton<SDDataManager>.Instance;

		Assert.Equal(1, dm.getMainCastleLevel());
		Assert.Equal(1, dm.getForgeLevel());
		Assert.Equal(1, dm.getLevelByExp(Number.Zero));
		for (int star = 1; star <= 5; star++)
		{
			Assert.True(dm.getMaxExpByLv(star) > Number.Zero);
		}
		Assert.Contains(0, dm.getUnlockedCareers());
		Assert.False(string.IsNullOrEmpty(dm.GetHeroDataByID(123456, 0).name));

		// The ids the code names.
		Assert.Equal(5, dm.getEquipStarNum("handheld", 9999));
		foreach (int id in new int[] { 10040, 10041, 10042, 10069, 10071, 10077, 10078, 10089, 10090, 10092 })
		{
			Assert.NotEqual(string.Empty, dm.getPotionNameById(id));
		}
		foreach (int id in new int[] { 10001, 10006, 10011, 10016, 10020, 10021, 10024, 10068, 10072 })
		{
			Assert.NotEqual(string.Empty, dm.getMaterialNameById(id));
		}
		Assert.All(dm.getRelics(), r => Assert.Contains(Table("relic"), row => row["id"] == r.id.ToString()));
		Assert.Equal(Table("achievement").Count, dm.getAchievements().Count);
		foreach (int id in new int[] { 11001, 11005, 12001, 12012, 12013 })
		{
			Assert.Contains(Table("target"), row => row["id"] == id.ToString());
		}
		Assert.Contains(Table("mainTarget"), row => row["id"] == "1");

		// The forge makes an item of each level and rarity, from materials that exist.
		foreach (string table in new string[] { "armor", "handheld", "stone" })
		{
			for (int lv = 1; lv <= 10; lv++)
			{
				for (int rarity = 1; rarity <= 5; rarity++)
				{
					// The id 9999 row is left out, so it alone cannot satisfy a level and rarity.
					Assert.Contains(Table(table), row => row["level"] == lv.ToString() && row["rarity"] == rarity.ToString() && row["id"] != "9999");
				}
			}
		}
		for (int type = 0; type <= 3; type++)
		{
			// Type 3 has only five levels; the other types have ten.
			for (int lv = 1; lv <= (type == 3 ? 5 : 10); lv++)
			{
				var row = Table("forgeMaterial").First(r => r["level"] == lv.ToString() && r["type"] == type.ToString());
				// Each recipe entry is split on the colon and the part before it is looked up as a
				// material id; for an entry "10001:3", material 10001 must have a name.
				Assert.All(row["materials"].Split('|'), m => Assert.NotEqual(string.Empty, dm.getMaterialNameById(dm.getInteger(m.Split(':')[0]))));
			}
		}

		// Each floor has its enemies, every tenth its boss, and they drop materials that exist.
		for (int floor = 1; floor <= 100; floor++)
		{
			// Each floor needs a row that is BOSS exactly when the floor is a multiple of 10 and
			// whose appear range covers it, both ends inclusive: floor 20 needs a boss row
			// covering 20, floor 21 a non-boss row.
			Assert.Contains(Table("enemy"), row => (row["class"] == "BOSS") == (floor % 10 == 0)
				&& dm.getInteger(row["minAppearLevel"]) <= floor && floor <= dm.getInteger(row["maxAppearLevel"]));
		}
		foreach (var row in Table("enemy"))
		{
			Assert.All(row["dropItems"].Split('|'), m => Assert.NotEqual(string.Empty, dm.getMaterialNameById(dm.getInteger(m.Split(':')[0]))));
			// Every enemy id must also appear in the enemyAnim table.
			Assert.Contains(dm.ReadAnimFromCSV("enemyAnim"), anim => anim["id"] == row["id"]);
		}
	}
}
