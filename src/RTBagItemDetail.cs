/*
 * Drives the detail panel for one bag entry. Given `type` and `bagItem`, initBagItemDetail finds
 * the item's row in the matching CSV table, fills the labels, works out a per-unit sell price and
 * decides which of the sell, use and summon buttons show. The button handlers then act on that
 * state. Selling one or all calls the SDDataManager removal for the item's kind, adds coins, and
 * then closes or refreshes the panel. The use path opens a hero picker, previews the stat gain on
 * scratch SDHero objects, and applies the potion after a confirm popup. Init must run for the
 * current item before the sell-one, sell-all or potion handlers, because they read sellPrice,
 * potionFuncionName, param and canUseInGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour whose public fields are wired to UI objects and to the owning RTBagPanel, which
/// is rebuilt whenever this panel closes.
/// </summary>
public class RTBagItemDetail : MonoBehaviour
{
	/// <summary>
	/// Picks which CSV table, init method and sell branch apply; a value outside the seven handled
	/// kinds leaves only the reset done at the top of initBagItemDetail.
	/// </summary>
	public SDConstants.BagItemsType type;

	/// <summary>
	/// The entry on show; its itemNum is lowered here in step with each sale, use or summon, so the
	/// buttons can be refreshed without reloading the bag.
	/// </summary>
	public RTSingleBagItem bagItem;

	public Text itemName;

	public Text itemType;

	public Image itemImg;

	public Text itemDes;

	public Text levelText;

	public Image frameImg;

	public Transform statusPanel;

	public Text itemHp;

	public Text itemAtk;

	public Text itemMp;

	public Text itemMgDamage;

	public Text sellOneText;

	public Text sellOneTitleText;

	public Transform sellOnePrice;

	public Text sellAllText;

	public Button sellAllBtn;

	public Button useBtn;

	/// <summary>
	/// Per-unit sale price set by the init methods from the row's buyPrice-gold column; zero marks
	/// an unsellable item and is tested by sellOneBtnTapped and the zero-price branches.
	/// </summary>
	public Number sellPrice;

	public RTBagPanel bagPanel;

	/// <summary>
	/// True when the potion row's canUseInGame column reads 1; only refreshhUseBtnState reads it.
	/// </summary>
	private bool canUseInGame;

	/// <summary>
	/// Raw special column of the potion row, in the form name:value, which parseSpecialStr splits.
	/// </summary>
	public string specialStr;

	/// <summary>
	/// Potion effect name parsed from specialStr; both the gain preview and the real stat change
	/// switch on this string.
	/// </summary>
	public string potionFuncionName;

	/// <summary>
	/// Effect amount parsed from specialStr, already scaled by the mgDamage bonus percentage in
	/// parseSpecialStr.
	/// </summary>
	public int param;

	public Transform heroesSelectPanel;

	public Text suitCareerText;

	public Transform summonBtn;

	public Transform rareHeroInfoPanel;

	public Transform getKnightAnim;

	public Text subText;

	/// <summary>
	/// Scratch heroes reused by getKnightDataAddNumByUsePowerUpStone to compute a before-and-after
	/// stat difference; they are created in Start, so the preview can't run before Start.
	/// </summary>
	private SDHero originTrainHero;

	private SDHero afterTrainHero;

	private void Start()
	{
		originTrainHero = new SDHero();
		afterTrainHero = new SDHero();
	}

	/// <summary>
	/// Resets the shared widgets first: stats hidden, career text cleared, use and summon buttons
	/// hidden, sell title and price shown. Each per-type init only turns on what it needs, so a
	/// panel reused for another item would otherwise keep the previous item's buttons.
	/// </summary>
	public void initBagItemDetail()
	{
		statusPanel.gameObject.SetActive(false);
		suitCareerText.text = string.Empty;
		useBtn.gameObject.SetActive(false);
		sellOneTitleText.text = SDGameManager.T("Sell1");
		sellOnePrice.gameObject.SetActive(true);
		summonBtn.gameObject.SetActive(false);
		if (type == SDConstants.BagItemsType.Armor)
		{
			initArmorDetail();
		}
		else if (type == SDConstants.BagItemsType.Handheld)
		{
			initHandheldDetail();
		}
		else if (type == SDConstants.BagItemsType.Sword)
		{
			initSwordDetail();
		}
		else if (type == SDConstants.BagItemsType.Shield)
		{
			initShieldDetail();
		}
		else if (type == SDConstants.BagItemsType.Stone)
		{
			initStoneDetail();
		}
		else if (type == SDConstants.BagItemsType.Prop)
		{
			initPotionDetail();
		}
		else if (type == SDConstants.BagItemsType.Material)
		{
			initMaterialDetail();
		}
		// subText shows when any of the four stat bonus percentages is positive, the same
		// condition under which the stat labels render a boosted value followed by the base in
		// parentheses.
		if (PersistentSingleton<SDDataManager>.Instance.getHpPerc() > 0 || PersistentSingleton<SDDataManager>.Instance.getStrPerc() > 0 || PersistentSingleton<SDDataManager>.Instance.getMpPerc() > 0 || PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() > 0)
		{
			subText.gameObject.SetActive(true);
		}
		else
		{
			subText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fades the panel out and rebuilds the bag list, so counts changed by a sale or use show up
	/// there.
	/// </summary>
	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(base.transform);
		bagPanel.initBagPanel();
	}

	/// <summary>
	/// Same as closeBtnTapped but hides at once with no fade; quickSellAllBtnTapped closes this
	/// way.
	/// </summary>
	public void closeWithNoAnim()
	{
		base.transform.gameObject.SetActive(false);
		bagPanel.initBagPanel();
	}

	/// <summary>
	/// Scans the armor table for the first row whose id equals bagItem.itemId and stops there. If
	/// no row matches, the labels and sellPrice keep their previous contents. Ends with
	/// refreshBtnStates so the sell texts follow the new price.
	/// </summary>
	public void initArmorDetail()
	{
		statusPanel.gameObject.SetActive(true);
		// ReadFromCSV runs on every init and returns one dictionary per row, keyed by column name.
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				// Rarity is 1-based: rarity 1 picks the first frame sprite, so every row needs a
				// rarity of at least 1.
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				levelText.text = "LV." + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				// The sell price is the buy price divided by SDConstants.sellPriceRatio. When the
				// buy price is nonzero but the quotient comes out at zero or below, the price is
				// raised to 1, so only a zero buy price makes an item unsellable.
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Amor");
				if (PersistentSingleton<SDDataManager>.Instance.getHpPerc() > 0)
				{
					// With a positive bonus the label reads the boosted value and then the base in
					// parentheses: a base of 100 with getHpPerc() at 20 shows 100 × 1.2 followed
					// by (100). A base of 0 or below drops the parenthesised part. The same
					// pattern repeats for str, mp and mgDamage.
					itemHp.text = string.Empty + new Number(dictionary["hp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getHpPerc() / 100f) + ((!(new Number(dictionary["hp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["hp"]) + ")"));
				}
				else
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getStrPerc() > 0)
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getStrPerc() / 100f) + ((!(new Number(dictionary["str"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["str"]) + ")"));
				}
				else
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMpPerc() > 0)
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMpPerc() / 100f) + ((!(new Number(dictionary["mp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mp"]) + ")"));
				}
				else
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() > 0)
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() / 100f) + ((!(new Number(dictionary["mgDamage"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mgDamage"]) + ")"));
				}
				else
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]);
				}
				// setStatus overwrites itemDes with a description built from the row's secondary
				// stat columns.
				setStatus(dictionary);
				// The row's type string is turned into the armor type enum, whose integer value
				// selects the career text.
				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dictionary["type"]));
				break;
			}
		}
		refreshBtnStates();
	}

	/// <summary>
	/// Works like initArmorDetail but reads the handheld table. Afterwards it switches the sell
	/// area to a not-for-sale state when sellPrice is zero, and it gives id 9999 its own
	/// description.
	/// </summary>
	public void initHandheldDetail()
	{
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				levelText.text = "LV." + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Weapon");
				if (PersistentSingleton<SDDataManager>.Instance.getHpPerc() > 0)
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getHpPerc() / 100f) + ((!(new Number(dictionary["hp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["hp"]) + ")"));
				}
				else
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getStrPerc() > 0)
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getStrPerc() / 100f) + ((!(new Number(dictionary["str"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["str"]) + ")"));
				}
				else
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMpPerc() > 0)
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMpPerc() / 100f) + ((!(new Number(dictionary["mp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mp"]) + ")"));
				}
				else
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() > 0)
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() / 100f) + ((!(new Number(dictionary["mgDamage"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mgDamage"]) + ")"));
				}
				else
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]);
				}
				setStatus(dictionary);
				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dictionary["type"]));
				break;
			}
		}
		// refreshBtnStates runs before the zero-price branch. It can turn sell-all on when itemNum
		// exceeds 1, and the branch below then hides it again.
		refreshBtnStates();
		if (sellPrice == 0)
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("NoSold");
			sellOnePrice.gameObject.SetActive(false);
			sellAllBtn.gameObject.SetActive(false);
		}
		else
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("Sell1");
			refreshBtnStates();
			sellOnePrice.gameObject.SetActive(true);
		}
		// Id 9999 keeps the price and button state set above, but hides the stat panel, clears the
		// career text and shows the SpecialItem description.
		if (bagItem.itemId == 9999)
		{
			statusPanel.gameObject.SetActive(false);
			suitCareerText.text = string.Empty;
			itemDes.text = SDGameManager.T("SpecialItem");
		}
	}

	/// <summary>
	/// Reads the same handheld table as initHandheldDetail under the Sword label, with the same
	/// zero-price handling. It has no id 9999 case, and it leaves the use button as
	/// initBagItemDetail set it.
	/// </summary>
	public void initSwordDetail()
	{
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				levelText.text = "LV." + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Sword");
				if (PersistentSingleton<SDDataManager>.Instance.getHpPerc() > 0)
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getHpPerc() / 100f) + ((!(new Number(dictionary["hp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["hp"]) + ")"));
				}
				else
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getStrPerc() > 0)
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getStrPerc() / 100f) + ((!(new Number(dictionary["str"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["str"]) + ")"));
				}
				else
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMpPerc() > 0)
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMpPerc() / 100f) + ((!(new Number(dictionary["mp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mp"]) + ")"));
				}
				else
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() > 0)
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() / 100f) + ((!(new Number(dictionary["mgDamage"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mgDamage"]) + ")"));
				}
				else
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]);
				}
				setStatus(dictionary);
				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dictionary["type"]));
				break;
			}
		}
		refreshBtnStates();
		if (sellPrice == 0)
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("NoSold");
			sellOnePrice.gameObject.SetActive(false);
			sellAllBtn.gameObject.SetActive(false);
		}
		else
		{
			sellOneTitleText.text = SDGameManager.T("Sell1");
			refreshBtnStates();
			sellOnePrice.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the handheld table under the Shiled translation key, with the same zero-price handling
	/// as initSwordDetail.
	/// </summary>
	public void initShieldDetail()
	{
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				levelText.text = "LV." + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Shiled");
				if (PersistentSingleton<SDDataManager>.Instance.getHpPerc() > 0)
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getHpPerc() / 100f) + ((!(new Number(dictionary["hp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["hp"]) + ")"));
				}
				else
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getStrPerc() > 0)
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getStrPerc() / 100f) + ((!(new Number(dictionary["str"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["str"]) + ")"));
				}
				else
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMpPerc() > 0)
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMpPerc() / 100f) + ((!(new Number(dictionary["mp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mp"]) + ")"));
				}
				else
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() > 0)
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() / 100f) + ((!(new Number(dictionary["mgDamage"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mgDamage"]) + ")"));
				}
				else
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]);
				}
				setStatus(dictionary);
				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dictionary["type"]));
				break;
			}
		}
		refreshBtnStates();
		if (sellPrice == 0)
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("NoSold");
			sellOnePrice.gameObject.SetActive(false);
			sellAllBtn.gameObject.SetActive(false);
		}
		else
		{
			sellOneTitleText.text = SDGameManager.T("Sell1");
			refreshBtnStates();
			sellOnePrice.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the stone table and takes the career text from the stone type. It has no zero-price
	/// branch, so the sell area keeps the state set by initBagItemDetail and refreshBtnStates.
	/// </summary>
	public void initStoneDetail()
	{
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				levelText.text = "LV." + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Ring");
				if (PersistentSingleton<SDDataManager>.Instance.getHpPerc() > 0)
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getHpPerc() / 100f) + ((!(new Number(dictionary["hp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["hp"]) + ")"));
				}
				else
				{
					itemHp.text = string.Empty + new Number(dictionary["hp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getStrPerc() > 0)
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getStrPerc() / 100f) + ((!(new Number(dictionary["str"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["str"]) + ")"));
				}
				else
				{
					itemAtk.text = string.Empty + new Number(dictionary["str"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMpPerc() > 0)
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMpPerc() / 100f) + ((!(new Number(dictionary["mp"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mp"]) + ")"));
				}
				else
				{
					itemMp.text = string.Empty + new Number(dictionary["mp"]);
				}
				if (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() > 0)
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]) * (1f + (float)(double)PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() / 100f) + ((!(new Number(dictionary["mgDamage"]) > new Number(0))) ? string.Empty : ("(" + new Number(dictionary["mgDamage"]) + ")"));
				}
				else
				{
					itemMgDamage.text = string.Empty + new Number(dictionary["mgDamage"]);
				}
				setStatus(dictionary);
				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText((int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dictionary["type"]));
				break;
			}
		}
		refreshBtnStates();
	}

	/// <summary>
	/// Always shows the unit price. The sell-all button and its total show only when more than one
	/// unit is held: 3 units at 5 show 15. With 1 or fewer, sell-all is hidden and sellAllText
	/// keeps its old value.
	/// </summary>
	public void refreshBtnStates()
	{
		if (bagItem.itemNum > 1)
		{
			sellOneText.text = string.Empty + sellPrice;
			sellAllText.text = string.Empty + sellPrice * (float)bagItem.itemNum;
			sellAllBtn.gameObject.SetActive(true);
		}
		else
		{
			sellOneText.text = string.Empty + sellPrice;
			sellAllBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Materials have no stat panel, which stays hidden from initBagItemDetail. The sprite path is
	/// built from the item id rather than an image column, and the name goes straight through
	/// SDGameManager.T.
	/// </summary>
	public void initMaterialDetail()
	{
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + bagItem.itemId);
				itemName.text = SDGameManager.T(dictionary["name"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				levelText.text = "LV." + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Material");
				itemDes.text = SDGameManager.T("MaterialDesText");
				// For badge materials, the rarity number is formatted into the
				// MaterialBadgeDesText template.
				if (dictionary["materialType"] == "badge")
				{
					itemDes.text = string.Format(SDGameManager.T("MaterialBadgeDesText"), index);
				}
				// Ids 10068 to 10072 replace any earlier description with the text from
				// getFiveRareKnightStoneDes.
				if (bagItem.itemId >= 10068 && bagItem.itemId <= 10072)
				{
					itemDes.text = PersistentSingleton<SDDataManager>.Instance.getFiveRareKnightStoneDes(bagItem.itemId);
				}
				break;
			}
		}
		refreshBtnStates();
		// Runs before the summon check so the owned flags match the current roster. A flag left
		// true for a hero no longer held would keep the summon button hidden.
		checkRareKnightOwnState();
		// Shows the summon button only for ids 10068–10072 whose flag is false, mapping in order
		// from 10068 to rareKnight1Owned up to 10072 to rareKnight5Owned.
		if (bagItem.itemId >= 10068 && bagItem.itemId <= 10072 && ((bagItem.itemId == 10068 && !PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight1Owned) || (bagItem.itemId == 10069 && !PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight2Owned) || (bagItem.itemId == 10070 && !PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight3Owned) || (bagItem.itemId == 10071 && !PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight4Owned) || (bagItem.itemId == 10072 && !PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight5Owned)))
		{
			summonBtn.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Brings the five rareKnightNOwned flags in line with the roster. A flag is cleared when it is
	/// set but checkHeroOwned reports its hero, 10000001 to 10000005 in order, as not held. This
	/// method only ever clears flags; it never sets one.
	/// </summary>
	public void checkRareKnightOwnState()
	{
		if (PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight1Owned && !PersistentSingleton<SDDataManager>.Instance.checkHeroOwned(10000001))
		{
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight1Owned = false;
		}
		if (PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight2Owned && !PersistentSingleton<SDDataManager>.Instance.checkHeroOwned(10000002))
		{
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight2Owned = false;
		}
		if (PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight3Owned && !PersistentSingleton<SDDataManager>.Instance.checkHeroOwned(10000003))
		{
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight3Owned = false;
		}
		if (PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight4Owned && !PersistentSingleton<SDDataManager>.Instance.checkHeroOwned(10000004))
		{
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight4Owned = false;
		}
		if (PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight5Owned && !PersistentSingleton<SDDataManager>.Instance.checkHeroOwned(10000005))
		{
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight5Owned = false;
		}
	}

	/// <summary>
	/// Reads the potion table. Besides display data it stores specialStr, potionFuncionName, param
	/// and canUseInGame, which the use flow reads later.
	/// </summary>
	public void initPotionDetail()
	{
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == bagItem.itemId)
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dictionary["image"]);
				itemName.text = SDGameManager.T("POTION_NAME_" + dictionary["id"]);
				int index = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[index - 1];
				specialStr = dictionary["special"];
				// Must follow the specialStr assignment, since it parses that string into
				// potionFuncionName and param.
				parseSpecialStr();
				levelText.text = SDGameManager.T("LV.") + bagItem.itemLevel;
				Number d = new Number(dictionary["buyPrice-gold"]);
				sellPrice = d / (float)SDConstants.sellPriceRatio;
				if (d != 0 && sellPrice <= 0)
				{
					sellPrice = new Number(1);
				}
				itemType.text = SDGameManager.T("Item");
				// The translated des text, the special string and a true flag go to GetPotionDes,
				// which builds the shown description.
				itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(dictionary["des"]), specialStr, true);
				canUseInGame = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["canUseInGame"]) == 1;
				break;
			}
		}
		// A zero price hides the sell area and returns early. refreshhUseBtnState is then skipped,
		// and the use button stays hidden as set at the top of initBagItemDetail.
		if (sellPrice == 0)
		{
			useBtn.gameObject.SetActive(false);
			sellOneTitleText.text = SDGameManager.T("NoSold");
			sellOnePrice.gameObject.SetActive(false);
			sellAllBtn.gameObject.SetActive(false);
			return;
		}
		sellOneTitleText.text = SDGameManager.T("Sell1");
		refreshBtnStates();
		sellOnePrice.gameObject.SetActive(true);
		refreshhUseBtnState();
	}

	/// <summary>
	/// The use button is visible when canUseInGame is false (column value other than 1) and hidden
	/// when it is true.
	/// </summary>
	public void refreshhUseBtnState()
	{
		if (canUseInGame)
		{
			useBtn.gameObject.SetActive(false);
		}
		else
		{
			useBtn.gameObject.SetActive(true);
		}
	}

	public void useBtnTapped()
	{
		showHeroesSelectPanel();
	}

	/// <summary>
	/// Resets the picker's scale to one before fading it in. Then it sets isSelectKnight and
	/// knightSelectType to UsePotion on the shared SDGameManager before heroesInit runs; these
	/// flags are global state, not local to this panel.
	/// </summary>
	public void showHeroesSelectPanel()
	{
		heroesSelectPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
		PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
		PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.UsePotion;
		SDHeroesSelect component = heroesSelectPanel.GetComponent<SDHeroesSelect>();
		component.heroesInit();
		component.resetScollViewPosition();
	}

	/// <summary>
	/// Shows a confirm popup naming the item, the hero and the previewed gain inside a colour tag;
	/// cancelling changes nothing. On confirm, the local count drops and one potion is consumed.
	/// The panel closes when the count reaches 0 or refreshes otherwise, and only then is the
	/// effect applied. The effect reads potionFuncionName and param, which closing does not clear.
	/// </summary>
	public void useOnePotionBtnTapped(int heroHashcode, string knightName)
	{
		string arg = "<color=#ffdf2c>" + getKnightDataAddNumByUsePowerUpStone(heroHashcode) + "</color>";
		string popoutMessage = string.Format(SDGameManager.T("UsePotionHint"), itemName.text, knightName, arg);
		SLPopoutController.CreatePopoutAlert(string.Empty, popoutMessage, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d)
		{
			if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
			{
				bagItem.itemNum--;
				PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, 1);
				if (bagItem.itemNum <= 0)
				{
					closeBtnTapped();
				}
				else
				{
					refreshBtnStates();
				}
				usePotionToStrenthenHero(heroHashcode);
				string popoutMessage2 = SDGameManager.T("UseSuccess");
				SLPopoutController.CreatePopoutMessage(popoutMessage2, 901);
			}
		}, "con");
	}

	/// <summary>
	/// Previews the real stat gain. It builds originTrainHero from the hero's base data for its
	/// star upgrades, plus the potion additions already stored on it, at the level derived from its
	/// exp. It builds afterTrainHero the same way with param added to one stat. Both get
	/// addRelicEffect, so the result is the difference after relic effects rather than the raw
	/// param.
	/// </summary>
	public Number getKnightDataAddNumByUsePowerUpStone(int heroHashcode)
	{
		GameDataEditor.GDEHeroData gDEHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
		int heroIdByHashCode = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(heroHashcode);
		int heroCareerById = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroIdByHashCode);
		SDDataManager.ROHeroData rOHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroIdByHashCode, gDEHeroData.starNumUpgradeTimes);
		Number hp = rOHeroData.hp + new Number(gDEHeroData.n_hpPotionAdd);
		Number str = rOHeroData.str + new Number(gDEHeroData.n_strPotionAdd);
		Number mGDamage = rOHeroData.mgDamage + new Number(gDEHeroData.n_mgDamagePotionAdd);
		Number mp = rOHeroData.mp + new Number(gDEHeroData.n_mpPotionAdd);
		int levelByExp = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(gDEHeroData.n_exp));
		originTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, rOHeroData.starNum, hp, str, 0, 0, 0, 0, 0, 0, 0, Number.Zero, mGDamage, 0, mp, Number.Zero, heroIdByHashCode, string.Empty);
		originTrainHero.addRelicEffect();
		switch (potionFuncionName)
		{
		case "addHPPermanent":
			afterTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, rOHeroData.starNum, hp + param, str, 0, 0, 0, 0, 0, 0, 0, Number.Zero, mGDamage, 0, mp, Number.Zero, heroIdByHashCode, string.Empty);
			afterTrainHero.addRelicEffect();
			return afterTrainHero.HP - originTrainHero.HP;
		case "addSTRPermanent":
			afterTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, rOHeroData.starNum, hp, str + param, 0, 0, 0, 0, 0, 0, 0, Number.Zero, mGDamage, 0, mp, Number.Zero, heroIdByHashCode, string.Empty);
			afterTrainHero.addRelicEffect();
			return afterTrainHero.STR - originTrainHero.STR;
		case "addDEFPermanent":
			// The baseline passes 0 for this argument and the after-hero passes param. DEF is
			// wrapped in a new Number when the difference is returned, unlike the other stats.
			afterTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, rOHeroData.starNum, hp, str, param, 0, 0, 0, 0, 0, 0, Number.Zero, mGDamage, 0, mp, Number.Zero, heroIdByHashCode, string.Empty);
			afterTrainHero.addRelicEffect();
			return new Number(afterTrainHero.DEF - originTrainHero.DEF);
		case "addMPPermanent":
			afterTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, rOHeroData.starNum, hp, str, 0, 0, 0, 0, 0, 0, 0, Number.Zero, mGDamage, 0, mp + param, Number.Zero, heroIdByHashCode, string.Empty);
			afterTrainHero.addRelicEffect();
			return afterTrainHero.MP - originTrainHero.MP;
		case "addMgDamagePermanent":
			afterTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, rOHeroData.starNum, hp, str, 0, 0, 0, 0, 0, 0, 0, Number.Zero, mGDamage + param, 0, mp, Number.Zero, heroIdByHashCode, string.Empty);
			afterTrainHero.addRelicEffect();
			return afterTrainHero.MGDamage - originTrainHero.MGDamage;
		// Exp gain is shown as the raw param, and any unrecognised function name previews as 100.
		case "addExp":
			return new Number(string.Empty + param);
		default:
			return new Number(100);
		}
	}

	/// <summary>
	/// Applies the effect through SDDataManager, passing param as a Number built from its decimal
	/// string. An unrecognised function name changes nothing.
	/// </summary>
	public void usePotionToStrenthenHero(int heroHashcode)
	{
		switch (potionFuncionName)
		{
		case "addHPPermanent":
			PersistentSingleton<SDDataManager>.Instance.addHeroPermanentHp(heroHashcode, new Number(string.Empty + param));
			break;
		case "addSTRPermanent":
			PersistentSingleton<SDDataManager>.Instance.addHeroPermanentStr(heroHashcode, new Number(string.Empty + param));
			break;
		case "addDEFPermanent":
			PersistentSingleton<SDDataManager>.Instance.addHeroPermanentDef(heroHashcode, new Number(string.Empty + param));
			break;
		case "addMPPermanent":
			PersistentSingleton<SDDataManager>.Instance.addHeroPermanentMp(heroHashcode, new Number(string.Empty + param));
			break;
		case "addMgDamagePermanent":
			PersistentSingleton<SDDataManager>.Instance.addHeroPermanentMgDamage(heroHashcode, new Number(string.Empty + param));
			break;
		case "addExp":
			PersistentSingleton<SDDataManager>.Instance.addKnightExp(heroHashcode, new Number(string.Empty + param));
			break;
		}
	}

	/// <summary>
	/// Zero-priced items can't be sold one at a time. Sword and Shield are removed through
	/// sellHandheld like Handheld, while Prop and Material go through the consume calls. The coin
	/// award comes after the panel is closed or refreshed; sellPrice still holds the unit price
	/// then, because closing does not reset it.
	/// </summary>
	public void sellOneBtnTapped()
	{
		if (sellPrice == 0)
		{
			return;
		}
		bagItem.itemNum--;
		if (type == SDConstants.BagItemsType.Armor)
		{
			PersistentSingleton<SDDataManager>.Instance.sellArmor(bagItem.itemId, bagItem.itemUpLv, 1);
		}
		else if (type == SDConstants.BagItemsType.Handheld)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, 1);
		}
		else if (type == SDConstants.BagItemsType.Sword)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, 1);
		}
		else if (type == SDConstants.BagItemsType.Shield)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, 1);
		}
		else if (type == SDConstants.BagItemsType.Stone)
		{
			PersistentSingleton<SDDataManager>.Instance.sellStone(bagItem.itemId, bagItem.itemUpLv, 1);
		}
		else if (type == SDConstants.BagItemsType.Prop)
		{
			PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, 1);
		}
		else if (type == SDConstants.BagItemsType.Material)
		{
			PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, 1);
		}
		if (bagItem.itemNum <= 0)
		{
			closeBtnTapped();
		}
		else
		{
			refreshBtnStates();
		}
		PersistentSingleton<SDDataManager>.Instance.AddCoin(sellPrice);
		string popoutMessage = SDGameManager.T("GetCoins") + " " + sellPrice;
		SLPopoutController.CreatePopoutMessage(popoutMessage, 901);
	}

	/// <summary>
	/// Removes the whole stack and pays sellPrice × itemNum. itemNum is not lowered here, so the
	/// total uses the full count: 4 units at 5 pay 20. For a zero price, the handheld, sword,
	/// shield and potion inits hide this button.
	/// </summary>
	public void sellAllBtnTapped()
	{
		if (type == SDConstants.BagItemsType.Armor)
		{
			PersistentSingleton<SDDataManager>.Instance.sellArmor(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
		}
		else if (type == SDConstants.BagItemsType.Handheld)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
		}
		else if (type == SDConstants.BagItemsType.Sword)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
		}
		else if (type == SDConstants.BagItemsType.Shield)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
		}
		else if (type == SDConstants.BagItemsType.Stone)
		{
			PersistentSingleton<SDDataManager>.Instance.sellStone(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
		}
		else if (type == SDConstants.BagItemsType.Prop)
		{
			PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, bagItem.itemNum);
		}
		else if (type == SDConstants.BagItemsType.Material)
		{
			PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, bagItem.itemNum);
		}
		PersistentSingleton<SDDataManager>.Instance.AddCoin(sellPrice * (float)bagItem.itemNum);
		string popoutMessage = SDGameManager.T("GetCoins") + sellPrice * (float)bagItem.itemNum;
		SLPopoutController.CreatePopoutMessage(popoutMessage, 901);
		closeBtnTapped();
	}

	/// <summary>
	/// Sells the whole stack without reading sellPrice. The unit price comes from getItemBuyPrice
	/// for the item's table, is divided by sellPriceRatio and then multiplied by itemNum. Unlike
	/// the init methods, it does not raise a zero quotient to 1. A type outside the seven handled
	/// kinds leaves the total at zero.
	/// </summary>
	public void quickSellAllBtnTapped()
	{
		Number number = Number.Zero;
		if (type == SDConstants.BagItemsType.Armor)
		{
			PersistentSingleton<SDDataManager>.Instance.sellArmor(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("armor", bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Handheld)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld", bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Sword)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld", bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Shield)
		{
			PersistentSingleton<SDDataManager>.Instance.sellHandheld(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("handheld", bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Stone)
		{
			PersistentSingleton<SDDataManager>.Instance.sellStone(bagItem.itemId, bagItem.itemUpLv, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("stone", bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Prop)
		{
			PersistentSingleton<SDDataManager>.Instance.consumePotion(bagItem.itemId, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("potion", bagItem.itemId);
		}
		else if (type == SDConstants.BagItemsType.Material)
		{
			PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, bagItem.itemNum);
			number = PersistentSingleton<SDDataManager>.Instance.getItemBuyPrice("material", bagItem.itemId);
		}
		Number number2 = number / (float)SDConstants.sellPriceRatio * (float)bagItem.itemNum;
		PersistentSingleton<SDDataManager>.Instance.AddCoin(number2);
		string popoutMessage = SDGameManager.T("GetCoins") + " " + number2;
		SLPopoutController.CreatePopoutMessage(popoutMessage, 901);
		closeWithNoAnim();
	}

	/// <summary>
	/// Splits specialStr at ':' into a function name and an integer amount, so the string must
	/// contain a colon. The amount is scaled by the mgDamage bonus percentage for every function
	/// and then rounded: 50 with getMgDmgPerc() at 20 becomes RoundToInt(50 × 1.2) = 60.
	/// </summary>
	public void parseSpecialStr()
	{
		int mgDmgPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
		string[] array = specialStr.Split(':');
		potionFuncionName = array[0];
		param = PersistentSingleton<SDDataManager>.Instance.getInteger(array[1]);
		param = Mathf.RoundToInt(param * (1f + (float)mgDmgPerc / 100f));
	}

	/// <summary>
	/// Reads the row's percentage columns as integers and hpRegenPerTurn as a Number, then asks
	/// GetEquipDes for a description. When that description is empty it falls back to EquipDesText.
	/// </summary>
	public void setStatus(Dictionary<string, string> s)
	{
		int criPerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["cri"] + string.Empty);
		int criDmgPerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["criDamage"] + string.Empty);
		int dodgePerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dodge"] + string.Empty);
		int tankDefPerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReduction"] + string.Empty);
		int dmgReflectionPerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReflection"] + string.Empty);
		int goldRatePerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["goldRate"] + string.Empty);
		int mgRatePerc = PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgRate"] + string.Empty);
		Number hpRegen = new Number(s["hpRegenPerTurn"] + string.Empty);
		itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetEquipDes(criPerc, criDmgPerc, dodgePerc, tankDefPerc, dmgReflectionPerc, mgRatePerc, hpRegen);
		if (itemDes.text == string.Empty)
		{
			itemDes.text = SDGameManager.T("EquipDesText");
		}
	}

	/// <summary>
	/// Summoning costs exactly 50 stones. The stones are consumed before the animation starts,
	/// and bagItem.itemNum is lowered to match.
	/// </summary>
	public void summonBtnTapped()
	{
		if (bagItem.itemNum >= 50)
		{
			PersistentSingleton<SDDataManager>.Instance.consumeMaterial(bagItem.itemId, 50);
			bagItem.itemNum -= 50;
			// Refreshes the sell texts and sell-all visibility for the reduced stack.
			refreshBtnStates();
			// Maps 10068–10072 to hero ids 10000001–10000005 in order; any other id leaves 0,
			// though the summon button is shown only for these five.
			int rareKnightId = 0;
			if (bagItem.itemId == 10068)
			{
				rareKnightId = 10000001;
			}
			else if (bagItem.itemId == 10069)
			{
				rareKnightId = 10000002;
			}
			else if (bagItem.itemId == 10070)
			{
				rareKnightId = 10000003;
			}
			else if (bagItem.itemId == 10071)
			{
				rareKnightId = 10000004;
			}
			else if (bagItem.itemId == 10072)
			{
				rareKnightId = 10000005;
			}
			getRareKnigts(rareKnightId);
			// Hidden after a summon, so this panel can't start another one until it is initialised
			// again.
			summonBtn.gameObject.SetActive(false);
		}
		else
		{
			// With fewer than 50 units, nothing is consumed and only a message appears.
			string popoutMessage = SDGameManager.T("NeedSummonStoneNum");
			SLPopoutController.CreatePopoutMessage(popoutMessage, 901);
		}
	}

	/// <summary>
	/// Runs the summon sequence as a coroutine on this component.
	/// </summary>
	public void getRareKnigts(int rareKnightId)
	{
		StartCoroutine(IEGet5StarKnight(rareKnightId));
	}

	/// <summary>
	/// A timed sequence of about 2.5 seconds. The animation fades in, and after 1.5 s the hero info
	/// panel fades in for rareKnightId and its getRareKnigts is called. One second later the
	/// animation fades out. Deactivating this GameObject in the meantime stops the coroutine part
	/// way through.
	/// </summary>
	public IEnumerator IEGet5StarKnight(int rareKnightId)
	{
		getKnightAnim.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
		yield return new WaitForSeconds(1.5f);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
		// The id, exp of 1 and level of 1 are set before initHeroInfoPanel and getRareKnigts are
		// called.
		RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		info.currentSelectHeroId = rareKnightId;
		info.currentSelectHeroExp = new Number(1);
		info.currentSelectHeroLv = 1;
		info.initHeroInfoPanel();
		info.getRareKnigts();
		yield return new WaitForSeconds(1f);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
	}
}
