/*
 * Shows the detail panel for one store item held in equipItem and handles buying it.
 * initStoreItemDetail sets the frame, level and default buttons, then branches on the item's type
 * to a loader. Each loader reads that type's CSV table, finds the row whose id matches itemId,
 * fills the image, name, type label and stats, and ends with refreshBtnStates. Armor, handheld and
 * stone rows also pass through setStatus and get a suit-career line, while potion and material
 * hide the status panel and use the coin button. buyBtnTapped checks the matching currency, lets
 * the item perform the purchase, then closeBtnTapped fades the panel and refreshes the store
 * goods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTStoreItemDetail : MonoBehaviour
{
    /// <summary>
    /// Its type, itemId, itemRarity, itemLevel, isSold and prices drive every loader and button, so
    /// it must be assigned before initStoreItemDetail runs.
    /// </summary>
    public SDSingleEquipItem equipItem;
    public Text levelText;
    public Text buyPriceText;
    public Text buyGemPriceText;
    public Text itemName;
    public Text itemType;
    public Image itemImg;
    public Image frameImg;
    public Text itemDes;
    public Text itemHp;
    public Text itemAtk;
    public Text itemMp;
    public Text itemMgDamage;

    public Button buyBtn;
    public Button buyGemBtn;

    public RTStorePanel storePanel;
    /// <summary>
    /// Shown for armor, handheld and stone; hidden for potion and material.
    /// </summary>
    public Transform statusPanel;

    /// <summary>
    /// Used only when gems are short, to open the purchase store before the warning popup.
    /// </summary>
    public SLPlayerInfoController playerInfoController;

    public Text suitCareerText;

    void Start()
    {
        
    }

    /// <summary>
    /// Builds the equipment description from a CSV row's secondary stat columns. Every key read
    /// here must exist in the row, or the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public void setStatus(Dictionary<string, string> s)
    {
        int cri = PersistentSingleton<SDDataManager>.Instance.getInteger(s["cri"].ToString());
        int criDamage = PersistentSingleton<SDDataManager>.Instance.getInteger(s["criDamage"].ToString());
        int dodge = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dodge"].ToString());
        int dmgReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReduction"].ToString());
        int dmgReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReflection"].ToString());
        int goldRate = PersistentSingleton<SDDataManager>.Instance.getInteger(s["goldRate"].ToString());
        int mgRate = PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgRate"].ToString());
        // This column is parsed as a Number rather than an integer.
        Number hpRegenPerTrun = new Number(s["hpRegenPerTurn"].ToString());

        this.itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetEquipDes(cri, criDamage, dodge, dmgReduction, dmgReflection,  mgRate, hpRegenPerTrun);
        // GetEquipDes yields an empty string when it has nothing to show, so a translated
        // placeholder is used instead.
        if (this.itemDes.text == string.Empty)
        {
            this.itemDes.text = SDGameManager.T("EquipDesText");
        }
    }

    /// <summary>
    /// Defaults are set first: for armor, handheld and stone the gem button shows and the coin
    /// button hides. The potion and material branches override this. A type matching no branch runs
    /// no loader and never calls refreshBtnStates.
    /// </summary>
    public void initStoreItemDetail()
    {
        this.statusPanel.gameObject.SetActive(true);
        this.suitCareerText.text = string.Empty;
        // itemRarity is 1-based: rarity 1 picks equipFrameSps[0], and rarity 0 would index -1 and
        // throw.
        this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
        this.levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;
        this.buyBtn.gameObject.SetActive(false);
        this.buyGemBtn.gameObject.SetActive(true);

        if (equipItem.type == SDConstants.ForgeType.Armor)
        {
            initArmorDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Handheld)
        {
            initHandheldDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Stone)
        {
            initStoneDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Potion)
        {
            this.statusPanel.gameObject.SetActive(false);
            this.buyBtn.gameObject.SetActive(true);
            this.buyGemBtn.gameObject.SetActive(false);
            initPotionDetail();
        }
        else if (equipItem.type == SDConstants.ForgeType.Material)
        {
            this.statusPanel.gameObject.SetActive(false);
            this.buyBtn.gameObject.SetActive(true);
            this.buyGemBtn.gameObject.SetActive(false);
            initMaterialDetail();
        }
    }

    /// <summary>
    /// Reloads the whole armor table on each call.
    /// </summary>
    public void initArmorDetail()
    {
        List<Dictionary<string, string>> armorDataFromCSV;
        armorDataFromCSV = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");

        // Linear scan that stops at the first matching id. If no row matches, the texts and image
        // keep their previous values, but the buttons are still refreshed.
        for (int i = 0; i < armorDataFromCSV.Count; i++)
        {
            Dictionary<string, string> dataDic = armorDataFromCSV[i];
			// The id column is text, so it is converted with getInteger before comparing to
			// itemId.
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dataDic["id"]) == equipItem.itemId)
            {
				itemImg.sprite = Resources.Load<Sprite> ("Sprites/EquipImage/" + dataDic ["image"]);
				itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dataDic ["name"]);
                itemType.text = "盔甲";
                itemHp.text = string.Empty + new Number(dataDic["hp"]);
                itemAtk.text = string.Empty + new Number(dataDic["str"]);
                itemMp.text = string.Empty + new Number(dataDic["mp"]);
                itemMgDamage.text = string.Empty + new Number(dataDic["mgDamage"]);
                this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
                this.levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;
                setStatus(dataDic);
                // The row's type string is mapped to an armor type, then cast to int to look up
                // the suit-career text.
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText((int)(PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dataDic["type"])));
                break;
            }
        }
        refreshBtnStates();
    }
    /// <summary>
    /// Same flow as initArmorDetail, but reads the handheld table and looks up handheld suit-career
    /// text.
    /// </summary>
    public void initHandheldDetail()
    {
        List<Dictionary<string, string>> handheldDataFromCSV;
        handheldDataFromCSV = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");

		for (int i = 0; i < handheldDataFromCSV.Count; i++)
        {
            Dictionary<string, string> dataDic = handheldDataFromCSV[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dataDic["id"]) == equipItem.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite> ("Sprites/EquipImage/" + dataDic ["image"]);
                itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dataDic ["name"]);
                itemType.text = "手持";
                itemHp.text = string.Empty + new Number(dataDic["hp"]);
                itemAtk.text = string.Empty + new Number(dataDic["str"]);
                itemMp.text = string.Empty + new Number(dataDic["mp"]);
                itemMgDamage.text = string.Empty + new Number(dataDic["mgDamage"]);
				this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
				this.levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;
				setStatus(dataDic);
                // The handheld type string goes through the handheld-specific mapping before the
                // career lookup.
                this.suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText((int)(PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dataDic["type"])));
                break;
            }
        }



        refreshBtnStates();
    }
    /// <summary>
    /// Same flow as initArmorDetail, but reads the stone table and looks up stone suit-career text.
    /// </summary>
    public void initStoneDetail()
    {
        List<Dictionary<string, string>> stoneDataFromCSV;
        stoneDataFromCSV = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");

		for (int i = 0; i < stoneDataFromCSV.Count; i++)
        {
            Dictionary<string, string> dataDic = stoneDataFromCSV[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dataDic["id"]) == equipItem.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite> ("Sprites/EquipImage/" + dataDic ["image"]);
                itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dataDic ["name"]);
                itemType.text = "饰品";
                itemHp.text = string.Empty + new Number(dataDic["hp"]);
                itemAtk.text = string.Empty + new Number(dataDic["str"]);
                itemMp.text = string.Empty + new Number(dataDic["mp"]);
                itemMgDamage.text = string.Empty + new Number(dataDic["mgDamage"]);
				this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
				this.levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;
				setStatus(dataDic);
                suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText((int)(PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dataDic["type"])));
                break;
            }
        }
        refreshBtnStates();
    }

    /// <summary>
    /// Potions skip setStatus, and the description comes from GetPotionDes instead.
    /// </summary>
    public void initPotionDetail()
    {
        List<Dictionary<string, string>> potionDataFromCSV;
        potionDataFromCSV = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");

        for (int i = 0; i < potionDataFromCSV.Count; i++)
        {
            Dictionary<string, string> dataDic = potionDataFromCSV[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dataDic["id"]) == equipItem.itemId)
            {
                // Potion sprites load from their own folder, named by the row's image column.
                itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dataDic["image"]);
                // The name is a translation key built from the id, for example itemId 3 gives
                // "POTION_NAME_3".
                itemName.text = SDGameManager.T("POTION_NAME_" + equipItem.itemId);
                itemType.text = "药水";
                levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
                // The des column is translated first, then combined with the special column.
                this.itemDes.text = PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(dataDic["des"]), dataDic["special"], false);

                break;
            }
        }
        refreshBtnStates();
    }
    /// <summary>
    /// Materials take no stats. The description is chosen from the row's materialType and the item
    /// id.
    /// </summary>
    public void initMaterialDetail()
    {
        List<Dictionary<string, string>> materialDataFromCSV;
        materialDataFromCSV = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");

        for (int i = 0; i < materialDataFromCSV.Count; i++)
        {
            Dictionary<string, string> dataDic = materialDataFromCSV[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dataDic["id"]) == equipItem.itemId)
            {
                // The sprite path comes from itemId, not an image column, for example 10050 gives
                // "Sprites/Material_assets/material10050".
                itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + equipItem.itemId);
                itemName.text = SDGameManager.T(dataDic["name"]);
                int materialRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dataDic["rarity"]);
                itemType.text = "材料";

                // Later assignments win: generic text first, then the badge text, then the
                // id-range text.
                itemDes.text = SDGameManager.T("MaterialDesText");
                if (dataDic["materialType"] == "badge") {
                    // The badge text's format placeholder receives the row's rarity number, which
                    // can differ from equipItem.itemRarity used for the frame.
                    itemDes.text = string.Format(SDGameManager.T("MaterialBadgeDesText"), materialRarity);
                }

                // Inclusive range, so ids 10068 through 10072 (five ids) replace any earlier
                // description. For example, 10070 uses getFiveRareKnightStoneDes.
                if (this.equipItem.itemId >= 10068 && this.equipItem.itemId <= 10072)
                {
                    itemDes.text = PersistentSingleton<SDDataManager>.Instance.getFiveRareKnightStoneDes(this.equipItem.itemId);
                }

                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
                break;
            }
        }

        refreshBtnStates();
    }

    /// <summary>
    /// Potion and material use the coin button, and everything else uses the gem button. Only that
    /// button is toggled here, so the other keeps the visibility initStoreItemDetail gave it. Price
    /// text is written only while the item is unsold.
    /// </summary>
    public void refreshBtnStates()
    {
        if (this.equipItem.type == SDConstants.ForgeType.Potion || this.equipItem.type == SDConstants.ForgeType.Material)
        {
            if (this.equipItem.isSold)
            {
                buyBtn.gameObject.SetActive(false);
            }
            else
            {
                buyBtn.gameObject.SetActive(true);
                buyPriceText.text = string.Empty + this.equipItem.buyPrice;
            }
        }
        else
        {
            if (this.equipItem.isSold)
            {
                buyGemBtn.gameObject.SetActive(false);
            }
            else
            {
                buyGemBtn.gameObject.SetActive(true);
                buyGemPriceText.text = string.Empty + this.equipItem.buyGemPrice;

            }
        }
    }

    /// <summary>
    /// The currency check uses &gt;=, so a player with exactly 100 coins can buy an item priced
    /// 100. On success, the item's own buyBtnTapped performs the purchase before the panel closes.
    /// </summary>
    public void buyBtnTapped()
    {
        if (this.equipItem.type == SDConstants.ForgeType.Potion || this.equipItem.type == SDConstants.ForgeType.Material)
        {
            if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= this.equipItem.buyPrice)
            {
                equipItem.buyBtnTapped();
				closeBtnTapped ();
            }
            else
            {
				string popoutText = SDGameManager.T ("CoinsNotEnough");
				SLPopoutController.CreatePopoutMessage(popoutText, 901, null);
            }

        }
        else
        {
            if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= this.equipItem.buyGemPrice)
            {
                equipItem.buyBtnTapped();
				closeBtnTapped ();
            }
            else
            {
				string popoutText = SDGameManager.T ("DiamondNotEnough");
				// With too few gems, the purchase store is opened as well as showing the warning.
				// The coin shortfall branch only shows the popup.
				this.playerInfoController.inPurchaseStoreBtnTapped();
				SLPopoutController.CreatePopoutMessage(popoutText, 901, null);
            }
        }

    }

	/// <summary>
	/// Fades this panel out and has storePanel rebuild its goods so a just-bought item shows its
	/// new state.
	/// </summary>
	public void closeBtnTapped ()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);
		this.storePanel.updateGoods ();
	}


}
