/*
 * Declares only inspector-set fields for a paged equipment screen: page controllers and prefab,
 * text fields for the selected equipment's stats and price, and the current page and equipment
 * values. Start is empty.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class SDEquipBuyController : MonoBehaviour
{
	public List<SDPageController> pagesController;

	public SDConstants.EquipType _type;

	public Transform pagePrefab;

	public Transform pagesParent;

	public int currentPageIndex;

	public int maxPageIndex;

	public Image equipImg;

	public Text equipName;

	public Text equipHp;

	public Text equipAtk;

	public Text equipMp;

	public Text equipNumOwned;

	public Text equipPrice;

	public Text pageText;

	public int currEquipId;

	public int currEquipLv;

	public int currEquipType;

	public int ownedNum;

	private void Start()
	{
	}
}
