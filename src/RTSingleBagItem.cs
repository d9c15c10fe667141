using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the bag or of the battle's potion list. An itemId of 0 marks an empty slot. A tap
/// opens the item in the list's detail panel: RTBagItemDetail for the bag, RTPotionDetail for the
/// potion list.
/// </summary>
public class RTSingleBagItem : MonoBehaviour
{
	public Image itemImg;

	public Image frameImg;

	public Text levelText;

	public Text numText;

	public SDConstants.BagItemsType type;

	public int itemId;

	public int itemLevel;

	public int itemUpLv;

	public int itemNum;

	private RTBagPanel bagPanel;

	private RTPotionDetail potionDetail;

	public void initBagItem(RTBagPanel panel)
	{
		bagPanel = panel;
		initItem();
	}

	public void initPotionItem(RTPotionDetail detail)
	{
		potionDetail = detail;
		initItem();
	}

	/// <summary>
	/// Reads the item's row from its table: potions and materials take their level from it,
	/// equipment keeps the level it was given.
	/// </summary>
	public void initItem()
	{
		if (itemId == 0)
		{
			itemImg.sprite = Resources.Load<Sprite>("Sprites/empty");
			frameImg.sprite = Resources.Load<Sprite>("Sprites/empty");
			levelText.text = string.Empty;
			numText.text = string.Empty;
			return;
		}
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(getTableName());
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["id"]) == itemId)
			{
				if (type == SDConstants.BagItemsType.Material)
				{
					itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + itemId);
					itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				}
				else if (type == SDConstants.BagItemsType.Prop)
				{
					itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dictionary["image"]);
					itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				}
				else
				{
					itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				}
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];
				break;
			}
		}
		levelText.text = SDGameManager.T("LV.") + itemLevel;
		numText.text = "X" + itemNum;
	}

	public string getTableName()
	{
		if (type == SDConstants.BagItemsType.Armor)
		{
			return "armor";
		}
		else if (type == SDConstants.BagItemsType.Stone)
		{
			return "stone";
		}
		else if (type == SDConstants.BagItemsType.Prop)
		{
			return "potion";
		}
		else if (type == SDConstants.BagItemsType.Material)
		{
			return "material";
		}
		return "handheld";
	}

	public void itemBtnTapped()
	{
		if (itemId == 0)
		{
			return;
		}
		if (potionDetail != null)
		{
			potionDetail.currPotion = this;
			potionDetail.initPotionDetail();
		}
		else
		{
			bagPanel.showItemDetail(this);
		}
	}
}
