/*
 * Fills one drop-preview slot. The Init methods find itemId in the material, potion or equipment
 * table and set the icon and, when a label is assigned, the translated name. The tap handlers open
 * a confirm popup with the description of a summon stone or of one of four potion stones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleDrop : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// Only IDs 10068 to 10072 inclusive open a popup; a tap on any other ID does nothing.
	/// </summary>
	public void SummonStoneBtnTapped()
	{
		if (this.itemId >= 10068 && this.itemId <= 10072)
		{
			string summonStoneInfo = PersistentSingleton<SDDataManager>.Instance.getFiveRareKnightStoneDes(this.itemId);
			SLPopoutController.CreatePopoutAlert(string.Empty, summonStoneInfo, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
		}
	}

	/// <summary>
	/// index must be 0 to 3, since it selects one of four description keys, and any other value
	/// throws. The {0} placeholder and the characters 点 and 點 are removed because no value is
	/// formatted into the text.
	/// </summary>
	public void PotionStoneBtnTapped(int index)
	{
		string text = string.Empty;
		int[] array = new int[]
		{
			19,
			21,
			22,
			20
		};
		text = SDGameManager.T("Potion_DES_" + array[index]);
		text = text.Replace("{0}", string.Empty);
		text = text.Replace("点", string.Empty);
		text = text.Replace("點", string.Empty);
		SLPopoutController.CreatePopoutAlert(string.Empty, text, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
	}

	/// <summary>
	/// Uses the first row that matches itemId; with no match the icon and name stay as they were.
	/// The icon path is built from the ID, not from a table column.
	/// </summary>
	public void InitDropMaterial()
	{
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == this.itemId.ToString())
			{
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + this.itemId);
				// Unity's object test, so slots without a name label show only the icon.
				if (this.itemName)
				{
					this.itemName.text = SDGameManager.T(dictionary["name"]);
				}
				break;
			}
		}
	}

	public void InitDropPotion()
	{
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == this.itemId.ToString())
			{
				// The potion icon path comes from the row's image column.
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dictionary["image"]);
				if (this.itemName)
				{
					this.itemName.text = SDGameManager.T("POTION_NAME_" + this.itemId);
				}
				break;
			}
		}
	}

	public void InitDropHandheld()
	{
		this.InitDropEquip("handheld");
	}

	public void InitDropArmor()
	{
		this.InitDropEquip("armor");
	}

	public void InitDropStone()
	{
		this.InitDropEquip("stone");
	}

	/// <summary>
	/// Shared by the handheld, armor and stone wrappers; filename is both the table name and the
	/// kind of equipment.
	/// </summary>
	public void InitDropEquip(string filename)
	{
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(filename);
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == this.itemId.ToString())
			{
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				if (this.itemName)
				{
					this.itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				}
				break;
			}
		}
	}

	public Image itemImg;

	public Text itemName;

	public int itemId;
}
