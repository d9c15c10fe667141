/*
 * Shows one elf-stone store item in detail: its frame, level, relic image, name and description
 * from the relic CSV, and a buy button unless the item is sold. Buying needs enough elf stones and
 * is handed to the item itself. Closing refreshes the store panel and re-enables the shiny camera
 * that opening turned off.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTElfItemDetail : MonoBehaviour
{
	public RTSingleElfStoneItem equipItem;
	public Text levelText;
	public Text buyPriceText;
	public Text itemName;
	public Image itemImg;
	public Image frameImg;
	public Text itemDes;
	public Button buyBtn;

	public RTElfStorePanel storePanel;

	public Camera shinyCamera;

	void Start()
	{

	}

	public void initStoreItemDetail()
	{
		shinyCamera.gameObject.SetActive(false);

		// itemRarity is 1-based, so rarity 1 uses the first frame sprite.
		frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[equipItem.itemRarity - 1];
		levelText.text = SDGameManager.T("LV.") + equipItem.itemLevel;

		var config = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("relic");
		for (var i = 0; i < config.Count; ++i)
		{
			var data = config[i];
			if (data["id"] == equipItem.itemId.ToString())
			{
				itemImg.sprite = Resources.Load<Sprite>("Sprites/RelicImage/" + data["image"]);
				itemName.text = SDGameManager.T("RELIC_NAME_" + data["id"]);
				itemDes.text = GetDes(SDGameManager.T(data["des"]), data["special"]);
				break;
			}
		}

		refreshBtnStates();
	}

	public string GetDes(string des, string specialStr)
	{
		string value = string.Empty;

		int percent = 0;

		// The special field is split on ':', and its second part supplies the number for
		// placeholder {0} in the description.
		var specialArr = specialStr.Split(":"[0]);
		percent = PersistentSingleton<SDDataManager>.Instance.getInteger(specialArr[1]);

		value = string.Format(des, percent);

		return value;
	}

	public void refreshBtnStates()
	{
		if (equipItem.isSold)
		{
			buyBtn.gameObject.SetActive(false);
		}
		else
		{
			buyBtn.gameObject.SetActive(true);
			buyPriceText.text = string.Empty + equipItem.buyPrice;
		}
	}

	public void buyBtnTapped()
	{
		// The balance is checked here, and the actual purchase is left to the item's own
		// buyBtnTapped.
		if (PersistentSingleton<SDDataManager>.Instance.getElfStoneNum() >= equipItem.buyPrice)
		{
			equipItem.buyBtnTapped();
			closeBtnTapped();
		}
		else
		{
			string msg = SDGameManager.T("ElfStoneNotEnough");
			SLPopoutController.CreatePopoutMessage(msg, 901, null);
		}
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
		storePanel.initElfStorePanel();

		shinyCamera.gameObject.SetActive(true);
	}
}
