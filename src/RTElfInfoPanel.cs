/*
 * Builds a breakdown of how many elf stones the player could get. Seven sources each turn a player
 * statistic into a stone count shown on its own line. Their sum is scaled by a multiplier taken
 * from the max pass level, and the result and the multiplier go into a second text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTElfInfoPanel : MonoBehaviour
{
	public Text elfStoneCalcuText;
	public Text currStoneText;

	void Start()
	{

	}

	public void initElfInfoPanel()
	{
		var total = Number.Zero;

		elfStoneCalcuText.text = "";

		int maxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		int dimention = PersistentSingleton<SDDataManager>.Instance.GetDimension();

		// Counts pass levels above 90: level 125 gives 35, and any level at or below 90 gives 0.
		var SL = maxPassLevel - 100 + 10;
		if (SL < 0)
		{
			SL = 0;
		}
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_CurrLv") + maxPassLevel + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + SL) + "\n";

		int num5Stars = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
		// These integer divisions drop remainders, so 5 five-star knights give 2 stones.
		var numStarKnights = num5Stars / 2;
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_5StarKnightsNum") + num5Stars + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + numStarKnights) + "\n";

		int maxLv5Knights = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
		var knightsMaxlv = maxLv5Knights;
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_MaxLvKnightsNum") + maxLv5Knights + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + knightsMaxlv) + "\n";


		var myCoinNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
		// One stone per million coins, capped at 100: 250,000,000 coins gives 250, which is shown
		// as 100.
		var coins = myCoinNum / 1000f / 1000f;
		if (coins > 100)
		{
			coins = new Number(100);
		}
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_GoldNum") + myCoinNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + coins) + "\n";

		int guildLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		int guild = guildLevel / 3;
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_GuildNum") + guildLevel + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + guild) + "\n";

		int forgePotionNum = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
		var forgePotion = forgePotionNum / 30;
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_ForgePotionNum") + forgePotionNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + forgePotion) + "\n";

		int num5Stars2 = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
		var numStarEquip = num5Stars2 / 10;
		elfStoneCalcuText.text += SDGameManager.T("ElfStone_MaxLvEquipNum")        + num5Stars2 + "->" + SDGameManager.T("ElfStone") + getTextColor("green", "" + numStarEquip) + "\n";

		total = SL + numStarKnights + knightsMaxlv + coins + guild + forgePotion + numStarEquip;
		// The multiplier uses truncating integer division. Pass level 125 gives (25 / 10) + 1 = 3,
		// level 91 gives 1, and level 90 or below gives 0, which zeroes the total.
		total *= Mathf.Max(0, ((maxPassLevel - 100) / 10) + 1);

		currStoneText.text = string.Format(
			SDGameManager.T("ElfStone_Dimension_Text"),
			Mathf.Max(0, ((maxPassLevel - 100) / 10) + 1)) + "\n";
		currStoneText.text += "<color=#FF7660>" + SDGameManager.T("ElfStoneAvailable") + ":" + total + "</color>";
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	/// <summary>
	/// Wraps txt in a rich-text color tag. Any color name other than red, green or blue returns an
	/// empty string, which drops the text.
	/// </summary>
	public string getTextColor(string color, string txt)
	{
		string t = string.Empty;

		if (color == "red")
		{
			t = "<color=#FF0000FF>" + txt + "</color>";
		}
		else if (color == "green")
		{
			t = "<color=#68C26CFF>" + txt + "</color>";
		}
		else if (color == "blue")
		{
			t = "<color=#3485FFFF>" + txt + "</color>";
		}

		return t;
	}
}
