using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The forge's dot: it shows when the materials held cover one forge of some level the forge has
/// reached. Types are checked in the order handheld, armor, stone, potion (potions stop at level 5,
/// as in RTForgePanel), and forgeType keeps the first that can be forged, for
/// RTForgePanel.forgeMaterialEnoughBtnTapped to open.
/// </summary>
public class RTReddotForge : RTBasicRedDotController
{
	public SDConstants.ForgeType forgeType;

	public override void CheckRedDot()
	{
		hideRedDot();
		int forgeLv = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();
		SDConstants.ForgeType[] types = { SDConstants.ForgeType.Handheld, SDConstants.ForgeType.Armor, SDConstants.ForgeType.Stone, SDConstants.ForgeType.Potion };
		List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeMaterial");
		foreach (SDConstants.ForgeType type in types)
		{
			int maxLevel = (type == SDConstants.ForgeType.Potion) ? Mathf.Min(5, forgeLv) : forgeLv;
			foreach (Dictionary<string, string> row in tableData)
			{
				int level = PersistentSingleton<SDDataManager>.Instance.getInteger(row["level"]);
				if (level <= maxLevel && PersistentSingleton<SDDataManager>.Instance.getInteger(row["type"]) == (int)type && checkMaterialEnough(row["materials"]))
				{
					forgeType = type;
					showRedDot();
					return;
				}
			}
		}
	}

	/// <summary>
	/// materials is "id:num|id:num|...", as RTForgeMaterial.parseMaterials reads it.
	/// </summary>
	public bool checkMaterialEnough(string materials)
	{
		foreach (string pair in materials.Split('|'))
		{
			string[] idAndNum = pair.Split(':');
			int id = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[0]);
			if (PersistentSingleton<SDDataManager>.Instance.getMaterialNum(id) < PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[1]))
			{
				return false;
			}
		}
		return true;
	}
}
