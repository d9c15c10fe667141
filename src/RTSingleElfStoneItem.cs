/*
 * Shows one relic in the elf-stone store and handles viewing and buying it. InitElfStoneItem must
 * run first. It finds the relic's row by id, fills level, rarity, sprite and price, and keeps the
 * row's special string for addRelicEffects. Buying checks the elf-stone balance, deducts the
 * price, marks the relic owned, applies its effect, then rebuilds the enclosing store panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleElfStoneItem : MonoBehaviour {

	public RTElfStorePanel elfStorePanel;

	public Image itemImg;
	public Text levelText;
	public Text itemName;

	public int itemId;
	public Number buyPrice = Number.Zero;
	public Text buyPriceText;
	public Button buyButton;
	public int itemRarity;
	public int itemLevel;
	public bool isSold;

	public Image frameImg;

	private string specialStr;

	void Start() {
		
	}

	/// <summary>
	/// Finds the parent store panel on first tap if it was not assigned, then points the shared
	/// detail view at this item before initializing it, so the detail reads this item's fields.
	/// </summary>
	public void BtnTapped() {

		if (elfStorePanel == null) {
			elfStorePanel = GetComponentInParent<RTElfStorePanel>();
		}
		//------show and set detail info
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(elfStorePanel.elfstoneItemDetail.transform);
		elfStorePanel.elfstoneItemDetail.equipItem = this;
		elfStorePanel.elfstoneItemDetail.initStoreItemDetail ();
	}

	public void buyBtnTapped() {

		// The price checked and deducted is the one set by InitElfStoneItem; until then it stays
		// Number.Zero.
		if (PersistentSingleton<SDDataManager>.Instance.getElfStoneNum() >= buyPrice) {

			PersistentSingleton<SDDataManager>.Instance.subElfStoneNum(buyPrice);
			PersistentSingleton<SDDataManager>.Instance.setRelicOwned (itemId);
			string purchaseSuccess = SDGameManager.T("PurchaseSuccess");
			SLPopoutController.CreatePopoutMessage(purchaseSuccess, 901, null);

			addRelicEffects ();
			if (elfStorePanel == null) {
				elfStorePanel = GetComponentInParent<RTElfStorePanel>();
			}
			elfStorePanel.initElfStorePanel ();

		} else {
			string goldNotEnough = SDGameManager.T("ElfStoneNotEnough");
			SLPopoutController.CreatePopoutMessage(goldNotEnough, 901, null);
		}
	}

	public void addRelicEffects() {
		// Only the first two colon-separated parts are read; a name matching none of the five
		// branches applies no effect.
		string[] spec = specialStr.Split (':');
		//spec[0]: addHPPercentage spec[1]: 10
		int effectNum = PersistentSingleton<SDDataManager>.Instance.getInteger (spec [1]);
		if (spec [0] == "addHPPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addHpPerc (effectNum);
		} else if (spec [0] == "addSTRPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addStrPerc (effectNum);
		} else if (spec [0] == "addMPPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addMpPerc (effectNum);
		} else if (spec [0] == "addMgDamagePercentage") {
			PersistentSingleton<SDDataManager>.Instance.addMgDmgPerc (effectNum);
		} else if (spec [0] == "addGoldPercentage") {
			PersistentSingleton<SDDataManager>.Instance.addGoldPerc (effectNum);
		}
	}

	public void InitElfStoneItem() {

		List<Dictionary<string,string>> tmList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("relic");

		for (int i = 0; i < tmList.Count; i++) {

			Dictionary<string,string> tmpData = tmList[i];

			if (tmpData["id"] == itemId.ToString()) {
				itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger (tmpData ["level"]);
				itemImg.sprite = Resources.Load<Sprite>("Sprites/RelicImage/" + tmpData["image"]);
				if (itemName) {
					itemName.text = SDGameManager.T("RELIC_NAME_" + itemId);
				}

				levelText.text = "" + SDGameManager.T("LV.") + itemLevel;
				itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger (tmpData ["rarity"]);
				// Every relic gets the same frame, index 1 of the store backgrounds, whatever its
				// itemRarity.
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[1];
				buyPrice = new Number(tmpData["buyPrice-gold"]);
				specialStr = tmpData ["special"];
				if (buyPriceText != null) {
					// isSold is not set here; a sold item shows the Sold label and its buy button
					// is disabled.
					if (isSold) {
						buyButton.enabled = false;
						buyPriceText.text = SDGameManager.T ("Sold");
					} else {
						buyPriceText.text = "" + buyPrice;
						buyButton.enabled = true;
					}
				}
				break;
			}
		}
	}

}
