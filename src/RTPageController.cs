using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's potion list: a slot for each potion that can be used in game, each opening in
/// potionDetail. With none there is one empty slot, so items[0].itemId is 0.
/// </summary>
public class RTPageController : MonoBehaviour
{
	public SDConstants.BagItemsType type;

	public List<RTSingleBagItem> items = new List<RTSingleBagItem>();

	public Transform itemPrefab;

	public Transform itemParent;

	public RTPotionDetail potionDetail;

	void Start()
	{
	}

	public void ItemsInit()
	{
		foreach (RTSingleBagItem item in items)
		{
			Destroy(item.gameObject);
		}
		items.Clear();
		if (type == SDConstants.BagItemsType.Prop)
		{
			foreach (GameDataEditor.GDEPotionData potion in PersistentSingleton<SDDataManager>.Instance.getPotionsCanUseInGame())
			{
				addItem(potion.id, potion.num);
			}
		}
		if (items.Count == 0)
		{
			addItem(0, 0);
		}
	}

	public void addItem(int id, int num)
	{
		Transform newItem = Instantiate<Transform>(itemPrefab);
		newItem.parent = itemParent;
		newItem.localPosition = Vector3.zero;
		newItem.localScale = Vector3.one;
		newItem.gameObject.SetActive(true);
		RTSingleBagItem item = newItem.GetComponent<RTSingleBagItem>();
		item.type = type;
		item.itemId = id;
		item.itemNum = num;
		item.initPotionItem(potionDetail);
		items.Add(item);
	}
}
