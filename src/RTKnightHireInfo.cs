/*
 * Builds the rich-text body of the knight hiring info panel from the unlocked career levels held
 * by SDDataManager and the unlock rules read from the CareerUnlock CSV. InitKnightHireInfoPanel is
 * the entry point: it writes the guild level line, then joins three sections made by
 * getUnlockedCareerText, getNewCareerUnlockText and getLockedCareerText under translated headings.
 * Both unlock sections share getUnlockConditionText, which turns one CSV row into the building
 * levels still missing. Every coloured fragment goes through getTextColor, and the same nine
 * careers are checked in the same order in each section.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTKnightHireInfo : MonoBehaviour
{
	public Text guildLevelText;
	public Text unlockedKnightText;
	public Text careerText;

    void Start()
    {
        
    }

	/// <summary>
	/// Reads the main castle level once and appends it straight after the translated Level label
	/// with no space, so level 4 ends the line as "&lt;Level&gt;4". Both text assignments replace
	/// the previous contents, so calling this again after levels change refreshes the panel.
	/// </summary>
	public void InitKnightHireInfoPanel()
	{
		int mainCastleLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		guildLevelText.text = SDGameManager.T("Guild") + ":" + SDGameManager.T("Level") + mainCastleLv;
		// Section order is fixed: available careers, careers still locked with their level 1
		// requirements, unlocked careers that can still rise with the requirement for their next
		// level, and finally a hint line.
		unlockedKnightText.text = SDGameManager.T("CareerAvailable") + "\n" + getUnlockedCareerText() + "\n"
		                   + SDGameManager.T("NewCareerUnlockCondition") + "\n" + getNewCareerUnlockText() + "\n"
							+ SDGameManager.T ("AddHighLvKnigtProb") + "\n" + getLockedCareerText () + "\n"
							+ SDGameManager.T ("AddHighLvKnigtProbHint");

	}

	/// <summary>
	/// Lists each career whose unlocked level is non-zero as a blue name plus a space, breaking the
	/// line after every third listed name. The result always ends with a newline, so with nothing
	/// unlocked it is just a line break.
	/// </summary>
	public string getUnlockedCareerText()
	{
		string str = string.Empty;
		// count is how many names have been appended so far; step is the count at which the next
		// line break goes in, moving from 3 to 6 to 9 each time a break is added.
		int count = 0;
		int step = 3;
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv() != 0)
		{
			count++;
			str += getTextColor("blue", SDGameManager.T("Soldier")) + " ";

		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv() != 0)
		{
			count++;
			str = str + getTextColor("blue", SDGameManager.T("Mage")) + " ";
		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv() != 0)
		{
			count++;
			str += getTextColor("blue", SDGameManager.T("Priest"))+ " ";
		}
		// The first break check follows the third career because count cannot reach 3 earlier.
		// count rises by at most one between checks and step only moves when hit, so count never
		// passes step unseen. Example: soldier, mage and priest unlocked gives count 3, a break
		// and step 6; with archer locked and paladin, thief and tramp unlocked, the next break
		// lands after tramp at count 6.
		if (count != 0 && count % step == 0) {
			str += "\n";
			step += 3;
		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv() != 0)
		{
			count++;
			str += getTextColor("blue",SDGameManager.T("Archer"))+ " ";
		}
		if (count != 0 && count % step == 0) {
			str += "\n";
			step += 3;
		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv() != 0)
		{
			count++;
			str += getTextColor("blue", SDGameManager.T("Paladin"))+ " ";
		}
		if (count != 0 && count % step == 0) {
			str += "\n";
			step += 3;
		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv() != 0)
		{
			count++;
			str += getTextColor("blue", SDGameManager.T("Theft"))+ " ";
		}
		if (count != 0 && count % step == 0) {
			str += "\n";
			step += 3;
		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv() != 0)
		{
			count++;
			str += getTextColor("blue", SDGameManager.T("Vagrant"))+ " ";
		}
		if (count != 0 && count % step == 0) {
			str += "\n";
			step += 3;
		}
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv() != 0)
		{
			count++;
			str += getTextColor("blue",SDGameManager.T("Elf")) + " ";
		}
		if (count != 0 && count % step == 0) {
			str += "\n";
			step += 3;
		}
		// No break check follows this last career; the unconditional newline below closes the
		// final line instead.
		if (PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv() != 0)
		{
			count++;
			str += getTextColor("blue", SDGameManager.T("Angel")) + " ";
		}
		str += "\n";
		return str;
	}

	/// <summary>
	/// Lists careers still at level 0, each as a blue name and colon followed by the requirements
	/// from the CSV row for level 1. If no row matches, the header is written with no conditions
	/// and no newline, so the next career runs on in the same line. Returns the translated NONE
	/// text when no career is at level 0.
	/// </summary>
	public string getNewCareerUnlockText()
	{
		string str = string.Empty;
		bool hasCareer = false;
		// Loaded once per call and scanned linearly for each career; all rows are read through the
		// same fixed keys, and a row lacking one of them makes the Dictionary indexer throw
		// KeyNotFoundException.
		List<Dictionary<string, string>> dictList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("CareerUnlock");
		int soldierLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv();
		if (soldierLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue", SDGameManager.T("Soldier")) + ":";
			for (int k = 0; k < dictList.Count; k++)
			{
				Dictionary<string, string> dict = dictList[k];
				// A row matches when its career column equals this career's fixed value and its
				// level column equals the next level as text; soldierLv is 0 here, so that is the
				// level 1 row. The comparison is on strings, so a cell written as "01" would not
				// match.
				if (dict["职业"] == "战士" && dict["等级"] == (soldierLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int mageLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv();
		if (mageLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",(SDGameManager.T("Mage"))) + ":";
			for (int l = 0; l < dictList.Count; l++)
			{
				Dictionary<string, string> dict = dictList[l];
				if (dict["职业"] == "法师" && dict["等级"] == (mageLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int priestLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv();
		if (priestLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",(SDGameManager.T("Priest"))) + ":";
			for (int m = 0; m < dictList.Count; m++)
			{
				Dictionary<string, string> dict = dictList[m];
				if (dict["职业"] == "牧师" && dict["等级"] == (priestLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int archerLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv();
		if (archerLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",(SDGameManager.T("Archer"))) + ":";
			for (int n = 0; n < dictList.Count; n++)
			{
				Dictionary<string, string> dict = dictList[n];
				if (dict["职业"] == "弓箭手" && dict["等级"] == (archerLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int paladinLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv();
		if (paladinLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",(SDGameManager.T("Paladin"))) + ":";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if (dict["职业"] == "圣骑士" && dict["等级"] == (paladinLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int thiefLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv();
		if (thiefLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",(SDGameManager.T("Theft")))+ ":";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if (dict["职业"] == "盗贼" && dict["等级"] == (thiefLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int trampLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv();
		if (trampLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",(SDGameManager.T("Vagrant")))+ ":";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if (dict["职业"] == "流浪汉" && dict["等级"] == (trampLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int elfLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv();
		if (elfLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue",SDGameManager.T("Elf")) + ":";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if (dict["职业"] == "精灵" && dict["等级"] == (elfLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}

		int angelLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv();
		if (angelLv == 0)
		{
			hasCareer = true;
			str += getTextColor("blue", SDGameManager.T("Angel")) + ":";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if (dict["职业"] == "天使" && dict["等级"] == (angelLv + 1).ToString())
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
		}
		// hasCareer is set as soon as a career header is written, even if its row lookup found
		// nothing.
		if (!hasCareer)
		{
			str += SDGameManager.T("NONE");
		}
		return str;
	}

	/// <summary>
	/// Lists careers that are unlocked but not at level 5, each with the star text for its next
	/// level and the requirements from the CSV row for that level. Example: a mage at level 2
	/// yields the blue name, getStarText(3) and a dash, then the conditions from the mage row whose
	/// level is 3.
	/// </summary>
	public string getLockedCareerText()
	{
		string str = string.Empty;
		bool hasCareer = false;
		List<Dictionary<string, string>> dictList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("CareerUnlock");
		int soldierLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv();
		// Level 0 is covered by getNewCareerUnlockText and level 5 shows nothing; every other
		// value, negatives included, takes the default branch.
		switch (soldierLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
	
				str = str + (getTextColor("blue",SDGameManager.T("Soldier")) + " " + getStarText(soldierLv + 1) + "—");
			for (int k = 0; k < dictList.Count; k++)
			{
				Dictionary<string, string> dict = dictList[k];
				if ((dict["职业"] == "战士") && (dict["等级"] == (soldierLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int mageLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv();
		switch (mageLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
			str += (getTextColor("blue", SDGameManager.T("Mage")) + " " + getStarText(mageLv + 1) + "—");
			for (int l = 0; l < dictList.Count; l++)
			{
				Dictionary<string, string> dict = dictList[l];
				if ((dict["职业"] == "法师") && (dict["等级"] == (mageLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int priestLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv();
		switch (priestLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
			str += (getTextColor("blue",SDGameManager.T("Priest")) + " " + getStarText(priestLv + 1) + "—");
			for (int m = 0; m < dictList.Count; m++)
			{
				Dictionary<string, string> dict = dictList[m];
				if ((dict["职业"] == "牧师") && (dict["等级"] == (priestLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int archerLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv();
		switch (archerLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
			str = str + getTextColor("blue",(SDGameManager.T("Archer"))) + " " + getStarText(archerLv + 1) + "—";
			for (int n = 0; n < dictList.Count; n++)
			{
				Dictionary<string, string> dict = dictList[n];
				if ((dict["职业"] == "弓箭手") && (dict["等级"] == (archerLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int paladinLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv();
		switch (paladinLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
			str = str + getTextColor("blue",(SDGameManager.T("Paladin"))) + " " + getStarText(paladinLv + 1) + "—";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if ((dict["职业"] == "圣骑士") && (dict["等级"] == (paladinLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int thiefLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv();
		switch (thiefLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
				str = str + getTextColor("blue",(SDGameManager.T("Theft"))) + " " + getStarText(thiefLv + 1) + "—";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if ((dict["职业"] == "盗贼") && (dict["等级"] == (thiefLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int trampLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv();
		switch (trampLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
			str += (getTextColor("blue", SDGameManager.T("Vagrant")) + " " + getStarText(trampLv + 1) + "—");
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if ((dict["职业"] == "流浪汉") && (dict["等级"] == (trampLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int elfLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv();
		switch (elfLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
				str = str + getTextColor("blue",(SDGameManager.T("Elf"))) + " " + getStarText(elfLv + 1) + "—";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if ((dict["职业"] == "精灵") && (dict["等级"] == (elfLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		int angelLv = PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv();
		switch (angelLv)
		{
		case 0:
		case 5:
			break;
		default:
		{
			hasCareer = true;
				str = str + getTextColor("blue",(SDGameManager.T("Angel"))) + " " + getStarText(angelLv + 1) + "—";
			for (int num2 = 0; num2 < dictList.Count; num2++)
			{
				Dictionary<string, string> dict = dictList[num2];
				if ((dict["职业"] == "天使") && (dict["等级"] == (angelLv + 1).ToString()))
				{
					str = str + getUnlockConditionText(dict) + "\n";
					break;
				}
			}
			break;
		}
		}
		// As in the previous section, NONE appears only when no career reached the default branch.
		if (!hasCareer)
		{
			str += SDGameManager.T("NONE");
		}
		return str;
	}

	/// <summary>
	/// Builds the list of building requirements in one unlock row that the player has not met yet.
	/// Each of the ten building columns is parsed with getInteger and listed only when it is
	/// non-zero and above the player's current level for that decoration, as a green name followed
	/// by a red "Lv." and the number. Example: a wall cell of 3 with walls at level 2 adds a walls
	/// entry with Lv.3, while walls at level 3 add nothing. Returns an empty string when all
	/// requirements are met or zero.
	/// </summary>
	public string getUnlockConditionText(Dictionary<string, string> s)
	{
		string str = string.Empty;
		int wallLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["城墙"]);
		int gardenLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["花园"]);
		int congressLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["议会大厅"]);
		int residenceLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["骑士住所"]);
		int restaurantLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["骑士餐厅"]);
		int altarLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["祭坛"]);
		int stableLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["马厩"]);
		int utilityLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["杂物室"]);
		int mageLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["魔法师大厅"]);
		int theaterLv = PersistentSingleton<SDDataManager>.Instance.getInteger(s["剧院"]);
		// A zero requirement means the building is not needed for this row, so it is skipped
		// whatever the current level.
		if ((wallLv != 0) && (wallLv > PersistentSingleton<SDDataManager>.Instance.getDecoWallLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("Walls")) + string.Empty + getTextColor("red",("Lv." + wallLv)) + " ";
		}
		if ((gardenLv != 0) && (gardenLv > PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("Garden")) + string.Empty + getTextColor("red",("Lv." + gardenLv)) + " ";
		}
		if ((congressLv != 0) && (congressLv > PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("Concil")) + string.Empty + getTextColor("red",("Lv." + congressLv)) + " ";
		}
		if ((residenceLv != 0) && (residenceLv > PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("KnightsRooms")) + string.Empty + getTextColor("red",("Lv." + residenceLv)) + " ";
		}
		if ((restaurantLv != 0) && (restaurantLv > PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("DiningHall")) + string.Empty + getTextColor("red",("Lv." + restaurantLv)) + " ";
		}
		if ((altarLv != 0) && (altarLv > PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("Altar")) + string.Empty + getTextColor("red",("Lv." + altarLv)) + " ";
		}
		if ((stableLv != 0) && (stableLv > PersistentSingleton<SDDataManager>.Instance.getDecoStableLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("Stable")) + string.Empty + getTextColor("red",("Lv." + stableLv)) + " ";
		}
		if ((utilityLv != 0) && (utilityLv > PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("LumberRoom")) + string.Empty + getTextColor("red",("Lv." + utilityLv)) + " ";
		}
		if ((mageLv != 0) && (mageLv > PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("MagicianHall")) + string.Empty + getTextColor("red",("Lv." + mageLv)) + " ";
		}
		if ((theaterLv != 0) && (theaterLv > PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv()))
		{
			str = str + getTextColor("green",SDGameManager.T("Theater")) + string.Empty + getTextColor("red",("Lv." + theaterLv)) + " ";
		}
		return str;
	}

	/// <summary>
	/// Only plays the fade-out on this panel's own transform; no text or state is reset.
	/// </summary>
	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

    /// <summary>
    /// Wraps txt in a Unity rich-text color tag for the three supported names, written as RGBA hex.
    /// Any other colour name returns an empty string, dropping the text entirely instead of leaving
    /// it uncoloured.
    /// </summary>
    public string getTextColor(string color, string txt)
    {
        string str = string.Empty;
        if (color == "red")
        {
            return "<color=#FF0000FF>" + txt + "</color>";
        }
        if (color == "green")
        {
            return "<color=#68C26CFF>" + txt + "</color>";
        }
        if (color == "blue")
        {
            return "<color=#3485FFFF>" + txt + "</color>";
        }
        return str;
    }

	/// <summary>
	/// Maps a career level to a short label: level 1 gives a fixed symbol and levels 2 to 5 give
	/// the translated LV. label plus a range, such as 5-10 for level 2. Any other value returns an
	/// empty string, so nothing is printed for it.
	/// </summary>
	public string getStarText(int lv)
	{
		string str = string.Empty;
		switch (lv)
		{
		case 1:
			str = "※";
			break;

		case 2:
			str = SDGameManager.T("LV.") + "5-10";
			break;

		case 3:
			str = SDGameManager.T("LV.") + "10-15";
			break;

		case 4:
			str = SDGameManager.T("LV.") + "15-25";
			break;

		case 5:
			str = SDGameManager.T("LV.") + "25-30";
			break;
		}
		return str;
	}
}
