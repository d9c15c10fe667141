/*
 * Represents one trade in the dispatch exchange, paying wood, stone or copper for a material.
 * initExchangeItem takes a material id and finds its row. From that row it sets the mine type,
 * which picks the paid resource, and the base cost. Both the cost and the payout are multiplied by
 * the parent exchange's ratio, which must be assigned beforehand. exchangeBtnTapped recomputes
 * that product, deducts the resource, adds the material and sets the ExchangeMaterialState
 * preference, then refreshes the owned count whether or not the trade went through.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleExchangeItem : MonoBehaviour {

	public RTDispatchExchange dispatchExchange;

	public SDConstants.MineType type;
	public Image materialImg;
	public Text materialNameText;
	public Text materialNumText;
	public int materialNum = 100;

	public int exchangeId;
	public Image exchangeImg;
	public Text echangeNumText;
	public Text echangeOwnNumText;
	public Text echangeNameText;
	public int exchangeNum = 1;

	void Start () {

	}

	public void initExchangeItem(int id) {

		List<Dictionary<string, string>> materialCSV = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("material");

		for (int i = 0; i < materialCSV.Count; i++) {

			Dictionary<string, string> materialData = materialCSV [i];

			// The row id is parsed and compared as a number; the first match wins, and with none
			// the item stays unchanged.
			if (id == PersistentSingleton<SDDataManager>.Instance.getInteger (materialData ["id"])) {
				exchangeId = id;
				// exchangeId must be set before refreshNumOwned and setExchangeImg, which both
				// read it.
				refreshNumOwned ();
				type = (SDConstants.MineType)PersistentSingleton<SDDataManager>.Instance.getInteger(materialData["exchangeType"]);
				materialNum = PersistentSingleton<SDDataManager>.Instance.getInteger (materialData ["exchangeNum"]);
				setMaterialImg ();
				// With an exchangeNum column of 50 and ratio 3, the cost label reads X150; the
				// payout uses the exchangeNum field, 1 by default, giving X3.
				materialNumText.text = "X" + materialNum * dispatchExchange.ratio;
				setExchangeImg ();
				echangeNameText.text = materialData ["name"];
				echangeNumText.text = "X" + exchangeNum * dispatchExchange.ratio;
				break;
			}
		}
	}

	public void setMaterialImg() {
		// Type 0 is treated as wood; a type matching none of the three branches leaves the image
		// and name as they were.
		if (type == 0) {
			materialImg.sprite = Resources.Load<Sprite> ("Sprites/MaterialImage/wood");
			materialNameText.text = SDGameManager.T("Wood");
		} else if (type == SDConstants.MineType.StoneMine) {
			materialImg.sprite = Resources.Load<Sprite> ("Sprites/MaterialImage/stone");
			materialNameText.text = SDGameManager.T("Stone");
		} else if (type == SDConstants.MineType.CopperMine) {
			materialImg.sprite = Resources.Load<Sprite> ("Sprites/MaterialImage/copper");
			materialNameText.text = SDGameManager.T("Copper");
		}
	}

	public void setExchangeImg() {
		exchangeImg.sprite = Resources.Load<Sprite> ("Sprites/Material_assets/material" + exchangeId);
	}

	public void showMaterialNotEnought() {
		
		string equipNotEnough = SDGameManager.T("ResourcesNotEnough");
		SLPopoutController.CreatePopoutMessage(equipNotEnough, 901, null);
	}

	public void exchangeBtnTapped() {

		// Each branch recomputes the cost with the current ratio, so a ratio changed since init
		// changes what is charged; the material added uses the same ratio.
		if (type == 0) {

			int num = materialNum * dispatchExchange.ratio;

			if (PersistentSingleton<SDDataManager>.Instance.getWoodNum () >= num) {

				PersistentSingleton<SDDataManager>.Instance.changeWoodNum (-num);
				PersistentSingleton<SDDataManager>.Instance.addMaterial (exchangeId, exchangeNum * dispatchExchange.ratio);
				string equipNotEnough = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage(equipNotEnough, 901, null);
				// Stores a flag in player prefs marking that an exchange has succeeded.
				PlayerPrefs.SetInt ("ExchangeMaterialState", 1);
			} else {
				
				showMaterialNotEnought ();
			}

		} else if (type == SDConstants.MineType.StoneMine) {

			int num = materialNum * dispatchExchange.ratio;

			if (PersistentSingleton<SDDataManager>.Instance.getStoneNum () >= num) {

				PersistentSingleton<SDDataManager>.Instance.changeStoneNum (-num);
				PersistentSingleton<SDDataManager>.Instance.addMaterial (exchangeId, exchangeNum * dispatchExchange.ratio);
				string equipNotEnough = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage(equipNotEnough, 901, null);
				PlayerPrefs.SetInt ("ExchangeMaterialState", 1);
			} else {
				showMaterialNotEnought ();
			}

		} else if (type == SDConstants.MineType.CopperMine) {

			int num = materialNum * dispatchExchange.ratio;

			if (PersistentSingleton<SDDataManager>.Instance.getCopperNum () >= num) {

				PersistentSingleton<SDDataManager>.Instance.changeCopperNum (-num);
				PersistentSingleton<SDDataManager>.Instance.addMaterial (exchangeId, exchangeNum * dispatchExchange.ratio);
				string equipNotEnough = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage(equipNotEnough, 901, null);
				PlayerPrefs.SetInt ("ExchangeMaterialState", 1);
			} else {
				showMaterialNotEnought ();
			}

		}

		refreshNumOwned ();
	}

	public void refreshNumOwned() {
		// The translated MaterialNumOwned text is a format string whose {0} receives the owned
		// count of exchangeId.
		echangeOwnNumText.text = string.Format (SDGameManager.T ("MaterialNumOwned"), PersistentSingleton<SDDataManager>.Instance.getMaterialNum (exchangeId));
	}

}
