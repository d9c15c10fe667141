/*
 * Fills one drop slot's icon and name from a CSV table chosen by whichever Init method the caller
 * runs. Each Init reads its table through the data manager and finds the first row whose id equals
 * itemId. It then loads that row's sprite and, if a name label exists, the translated name. The
 * three equipment kinds share one lookup keyed by file name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleDrop : MonoBehaviour {

	public Image itemImg;
	public Text itemName;
	public int itemId;

	void Start () {

	}

	public void InitDropMaterial() {

		List<Dictionary<string,string>> tmList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");

		for (int i = 0; i < tmList.Count; i++) {

			Dictionary<string,string> tmpData = tmList[i];

			// Ids are compared as text, so a row id of "07" does not match itemId 7; when no row
			// matches, the slot is left unchanged.
			if (tmpData["id"] == itemId.ToString()) {
				itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + itemId);

				if (itemName) {
					itemName.text = SDGameManager.T(tmpData["name"]);
				}

				break;
			}
		}
	}

	public void InitDropPotion() {

		List<Dictionary<string, string>> tmList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");

		for (int i = 0; i < tmList.Count; i++) {

			Dictionary<string,string> tmpData = tmList[i];

			if (tmpData["id"] == itemId.ToString()) {

				// Potions take their sprite from the row's image column but their name from a
				// POTION_NAME_ key built from itemId.
				itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + tmpData["image"]);
				if (itemName) {
					itemName.text = SDGameManager.T("POTION_NAME_" + itemId);
				}

				break;
			}
		}
	}

	public void InitDropHandheld() {
		InitDropEquip ("handheld");
	}

	public void InitDropArmor() {
		InitDropEquip ("armor");
	}

	public void InitDropStone() {

		InitDropEquip ("stone");
	}

	public void InitDropEquip(string filename) {

		List<Dictionary<string,string>> tmList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(filename);

		for (int i = 0; i < tmList.Count; i++) {

			Dictionary<string,string> tmpData = tmList[i];

			if (tmpData["id"] == itemId.ToString()) {

				itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + tmpData["image"]);
				if (itemName) {
					itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(tmpData["name"]);
				}

				break;
			}
		}

	}
}
