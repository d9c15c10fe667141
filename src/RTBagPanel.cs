using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bag: one page per item type, listing the unequipped handhelds, armors and stones, the
/// potions and the materials SDDataManager holds, then empty slots up to the unlocked number, and
/// the group that unlocks more slots. A tapped item opens in RTBagItemDetail; while quick sell is
/// on, a tapped item that can be sold is sold at once.
/// </summary>
public class RTBagPanel : MonoBehaviour
{
	public SDConstants.BagItemsType itemType;

	public Transform bagItemPrefab;

	public Transform bagItemParent;

	public ScrollRect scrollRect;

	public RTBagItemDetail bagItemDetail;

	public RTSingleBagGroup unlockGroup;

	public Text bagNumText;

	public Transform quickSellHint;

	void Start()
	{
	}

	public void initBagPanel()
	{
		// Destroy is deferred to the end of the frame, so the old slots go while the new ones are
		// added.
		foreach (Transform item in bagItemParent)
		{
			Destroy(item.gameObject);
		}
		int num = 0;
		if (itemType == SDConstants.BagItemsType.Handheld)
		{
			foreach (GameDataEditor.GDEHandheldData h in PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheld(true))
			{
				addItem(h.id, h.lv, h.upLv, h.num);
				num++;
			}
		}
		else if (itemType == SDConstants.BagItemsType.Armor)
		{
			foreach (GameDataEditor.GDEArmorData a in PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmors(true))
			{
				addItem(a.id, a.lv, a.upLv, a.num);
				num++;
			}
		}
		else if (itemType == SDConstants.BagItemsType.Stone)
		{
			foreach (GameDataEditor.GDEStoneData s in PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStones(true))
			{
				addItem(s.id, s.lv, s.upLv, s.num);
				num++;
			}
		}
		else if (itemType == SDConstants.BagItemsType.Prop)
		{
			foreach (GameDataEditor.GDEPotionData p in PersistentSingleton<SDDataManager>.Instance.getPotions())
			{
				addItem(p.id, 0, 0, p.num);
				num++;
			}
		}
		else if (itemType == SDConstants.BagItemsType.Material)
		{
			foreach (GameDataEditor.GDERTMaterialData m in PersistentSingleton<SDDataManager>.Instance.getMaterials())
			{
				addItem(m.id, 0, 0, m.num);
				num++;
			}
		}
		int unlockedNum = getUnlockedNum();
		for (int i = num; i < unlockedNum; i++)
		{
			addItem(0, 0, 0, 0);
		}
		bagNumText.text = num + "/" + unlockedNum;
		// A page holds at most bagMaxNumPerPage slots; below that the next group can be bought.
		if (unlockedNum < SDConstants.bagMaxNumPerPage)
		{
			unlockGroup.type = getUnlockItemType();
			unlockGroup.showUnlockItems(unlockedNum);
		}
		else
		{
			unlockGroup.hideUnlockItems();
		}
	}

	public void addItem(int id, int lv, int upLv, int num)
	{
		Transform newItem = Instantiate<Transform>(bagItemPrefab);
		newItem.parent = bagItemParent;
		newItem.localPosition = Vector3.zero;
		newItem.localScale = Vector3.one;
		newItem.gameObject.SetActive(true);
		RTSingleBagItem bagItem = newItem.GetComponent<RTSingleBagItem>();
		bagItem.type = itemType;
		bagItem.itemId = id;
		bagItem.itemLevel = lv;
		bagItem.itemUpLv = upLv;
		bagItem.itemNum = num;
		bagItem.initBagItem(this);
	}

	public int getUnlockedNum()
	{
		if (itemType == SDConstants.BagItemsType.Armor)
		{
			return PersistentSingleton<SDDataManager>.Instance.getArmorUnlockedNum();
		}
		else if (itemType == SDConstants.BagItemsType.Stone)
		{
			return PersistentSingleton<SDDataManager>.Instance.getStoneUnlockedNum();
		}
		else if (itemType == SDConstants.BagItemsType.Prop)
		{
			return PersistentSingleton<SDDataManager>.Instance.getPotionUnlockedNum();
		}
		else if (itemType == SDConstants.BagItemsType.Material)
		{
			return PersistentSingleton<SDDataManager>.Instance.getMaterialUnlockedNum();
		}
		return PersistentSingleton<SDDataManager>.Instance.getHandheldUnlockedNum();
	}

	public SDConstants.UnlockItemType getUnlockItemType()
	{
		if (itemType == SDConstants.BagItemsType.Armor)
		{
			return SDConstants.UnlockItemType.Armor;
		}
		else if (itemType == SDConstants.BagItemsType.Stone)
		{
			return SDConstants.UnlockItemType.Stone;
		}
		else if (itemType == SDConstants.BagItemsType.Prop)
		{
			return SDConstants.UnlockItemType.Potion;
		}
		else if (itemType == SDConstants.BagItemsType.Material)
		{
			return SDConstants.UnlockItemType.Material;
		}
		return SDConstants.UnlockItemType.Handheld;
	}

	/// <summary>
	/// The page buttons pass the BagItemsType number of their page.
	/// </summary>
	public void bagTypeBtnTapped(int index)
	{
		itemType = (SDConstants.BagItemsType)index;
		resetScollViewPosition();
		initBagPanel();
	}

	public void showItemDetail(RTSingleBagItem item)
	{
		bagItemDetail.bagItem = item;
		bagItemDetail.type = item.type;
		bagItemDetail.bagPanel = this;
		bagItemDetail.initBagItemDetail();
		// Quick sell sells the whole stack without opening the panel; an item that cannot be sold
		// opens as usual.
		if (PersistentSingleton<SDGameManager>.Instance.isQuickSellItems && bagItemDetail.sellPrice != 0)
		{
			bagItemDetail.quickSellAllBtnTapped();
			return;
		}
		bagItemDetail.transform.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(bagItemDetail.transform);
	}

	public void initQuickSellBtn()
	{
		PersistentSingleton<SDGameManager>.Instance.isQuickSellItems = false;
		quickSellHint.gameObject.SetActive(false);
	}

	public void quickSellBtnTapped()
	{
		bool isQuickSell = !PersistentSingleton<SDGameManager>.Instance.isQuickSellItems;
		PersistentSingleton<SDGameManager>.Instance.isQuickSellItems = isQuickSell;
		quickSellHint.gameObject.SetActive(isQuickSell);
	}

	public void resetScollViewPosition()
	{
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
