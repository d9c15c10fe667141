/*
 * Levels up the relics placed under this panel for gold. initRelicUpgradePanel loads each relic's
 * saved level. showRelicUpgradePanel remembers the tapped relic in currentRelic and shows its
 * level and next price. upgradeBtnTapped spends the gold, saves the new level and applies the
 * relic's effect. Price and effect both come from the relic table row whose index matches the
 * relic's.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home scene's relic panel: each SDRelic below it, its level kept in PlayerPrefs
/// ("relicLv" + index), and the upgrade of the one tapped. A level costs the relic's buyPrice-gold
/// times the level reached and adds its valPerLevel to the percentage its special names
/// ("addHPPercentage:..." and the like, as the elf stone store reads them).
/// </summary>
public class SDRelicUpgrade : MonoBehaviour
{
	public Transform upgradePanel;
	public Image relicImg;
	public Text relicName;
	public Text relicLv;
	public Text priceText;

	private SDRelic currentRelic;

	public void initRelicUpgradePanel()
	{
		foreach (SDRelic relic in GetComponentsInChildren<SDRelic>(true))
		{
			// Passing true reaches inactive relics too; a relic never upgraded starts at level 0.
			relic.currentLv = PlayerPrefs.GetInt("relicLv" + relic.index, 0);
			relic.initRelic();
		}
		upgradePanel.gameObject.SetActive(false);
	}

	public void showRelicUpgradePanel(SDRelic relic)
	{
		currentRelic = relic;
		relicImg.sprite = relic.relicImg.sprite;
		relicName.text = relic.relicName.text;
		relicLv.text = SDGameManager.T("LV.") + relic.currentLv + "/" + relic.maxLv;
		priceText.text = string.Empty + getUpgradePrice(relic);
		upgradePanel.gameObject.SetActive(true);
	}

	public void upgradeBtnTapped()
	{
		// Needs currentRelic from showRelicUpgradePanel. Both checks come before any change, so a
		// refused upgrade spends nothing and keeps the level.
		if (currentRelic.currentLv >= currentRelic.maxLv)
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("MAXLevel"), GlobalConstants.PopoutWindowAlert, null);
			return;
		}
		Number price = getUpgradePrice(currentRelic);
		if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < price)
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("CoinsNotEnough"), GlobalConstants.PopoutWindowAlert, null);
			return;
		}
		// The price paid is the one shown, taken before the level rises. The new level is saved at
		// once, and the effect is added once per upgrade.
		PersistentSingleton<SDDataManager>.Instance.SubCoin(price);
		currentRelic.currentLv++;
		PlayerPrefs.SetInt("relicLv" + currentRelic.index, currentRelic.currentLv);
		addRelicEffect(getRelicData(currentRelic)["special"], currentRelic.valPerLv);
		currentRelic.initRelic();
		showRelicUpgradePanel(currentRelic);
	}

	public void closeBtnTapped()
	{
		upgradePanel.gameObject.SetActive(false);
	}

	Number getUpgradePrice(SDRelic relic)
	{
		// The next level's cost is the base price times the level it reaches: with buyPrice-gold
		// 50 at level 2, the upgrade to 3 costs 50 × 3 = 150, and the next one 200.
		return new Number(getRelicData(relic)["buyPrice-gold"]) * (relic.currentLv + 1);
	}

	Dictionary<string, string> getRelicData(SDRelic relic)
	{
		// Reads the relic table on each call and compares the index column as text; no match gives
		// null.
		foreach (Dictionary<string, string> data in PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("relic"))
		{
			if (data["index"] == relic.index.ToString())
			{
				return data;
			}
		}
		return null;
	}

	void addRelicEffect(string special, int val)
	{
		// Only the text before the first colon picks the stat; any other name adds nothing.
		string effect = special.Split(':')[0];
		if (effect == "addHPPercentage")
		{
			PersistentSingleton<SDDataManager>.Instance.addHpPerc(val);
		}
		else if (effect == "addSTRPercentage")
		{
			PersistentSingleton<SDDataManager>.Instance.addStrPerc(val);
		}
		else if (effect == "addMPPercentage")
		{
			PersistentSingleton<SDDataManager>.Instance.addMpPerc(val);
		}
		else if (effect == "addMgDamagePercentage")
		{
			PersistentSingleton<SDDataManager>.Instance.addMgDmgPerc(val);
		}
		else if (effect == "addGoldPercentage")
		{
			PersistentSingleton<SDDataManager>.Instance.addGoldPerc(val);
		}
	}
}
