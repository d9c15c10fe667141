/*
 * Lets one equipment slot of a hero be changed. InitEquipSelectPanel points the shared
 * SDPageController at this panel and fills the list with the slot's item kind. A tapped list item
 * comes back through the page controller's equipSelect to equipItem. equipItem and
 * unequipBtnTapped read the worn item with getWornEquip and check the bag's room through
 * SDDataManager. Then they change the hero's gear, redraw heroDetail for heroHashcode and fade the
 * panel out. _type, isMasterHand and isSecondStone together pick the slot, so they must be set
 * before any of these calls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The equipment choice for one slot of the hero in SDHeroDetail: it lists the unequipped items of
/// the slot's kind for the hero's career, equips the one tapped, or takes the worn one off. An item
/// that goes back to the bag must find room there.
/// </summary>
public class SDEquipSelect : MonoBehaviour
{
	public SDPageController pageController;

	public SDHeroDetail heroDetail;

	public Transform emptyEquipPanel;

	public ScrollRect scrollRect;

	public SDConstants.EquipType _type;

	public SDConstants.CareerType careerType;

	/// <summary>
	/// Hash code of the hero whose slot is changed; every data call here is keyed on it.
	/// </summary>
	public int heroHashcode;

	/// <summary>
	/// For a Handheld slot, true means the main hand (Sword list) and false the off hand (Shield
	/// list).
	/// </summary>
	public bool isMasterHand;

	/// <summary>
	/// For a Stone slot, picks the hero's second stone instead of the first.
	/// </summary>
	public bool isSecondStone;

	void Start()
	{
	}

	public void InitEquipSelectPanel()
	{
		// SDSingleItem.itemBtnTapped finds the page controller and calls its equipSelect, so this
		// link routes a tapped item to equipItem. The other fields are set before ItemsInit so
		// they are already in place when it runs.
		pageController.equipSelect = this;
		pageController.pageIndex = 0;
		pageController.careerType = careerType;
		pageController.isMasterHand = isMasterHand;
		pageController.isSecondStone = isSecondStone;
		if (_type == SDConstants.EquipType.Armor)
		{
			pageController.ItemsInit(SDConstants.ItemsType.Armor);
		}
		else if (_type == SDConstants.EquipType.Handheld)
		{
			pageController.ItemsInit(isMasterHand ? SDConstants.ItemsType.Sword : SDConstants.ItemsType.Shield);
		}
		else if (_type == SDConstants.EquipType.Stone)
		{
			pageController.ItemsInit(SDConstants.ItemsType.Stone);
		}
		// Puts the list back at its start each time the panel opens.
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void refeshEmptyEquipPanel(bool isEmpty)
	{
		emptyEquipPanel.gameObject.SetActive(isEmpty);
	}

	/// <summary>
	/// The item the slot wears now goes back among the unequipped ones, so it is refused when the
	/// bag would be over its unlocked number (checkReplace*UpToMaxNum).
	/// </summary>
	public void equipItem(SDSingleItem item)
	{
		GameDataEditor.GDEEquipmentData worn = getWornEquip();
		bool isFull = false;
		// An empty slot (no record, or equipId 0) gives nothing back to the bag, so no room check
		// is made and isFull stays false.
		if (worn != null && worn.equipId != 0)
		{
			if (_type == SDConstants.EquipType.Armor)
			{
				isFull = PersistentSingleton<SDDataManager>.Instance.checkReplaceArmorUpToMaxNum(worn.equipId, worn.equipUpLv, item.itemId, item.itemUpLv);
			}
			else if (_type == SDConstants.EquipType.Handheld)
			{
				isFull = PersistentSingleton<SDDataManager>.Instance.checkReplaceHandheldUpToMaxNum(worn.equipId, worn.equipUpLv, item.itemId, item.itemUpLv);
			}
			else if (_type == SDConstants.EquipType.Stone)
			{
				isFull = PersistentSingleton<SDDataManager>.Instance.checkReplaceStoneUpToMaxNum(worn.equipId, worn.equipUpLv, item.itemId, item.itemUpLv);
			}
		}
		if (isFull)
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("Inventory_Full_Rearrange"), GlobalConstants.PopoutWindowAlert);
			return;
		}
		// The fight force is worked out from the new item's id and upgrade level and passed along
		// with it.
		if (_type == SDConstants.EquipType.Armor)
		{
			int fightForce = PersistentSingleton<SDDataManager>.Instance.getArmorFightForce(item.itemId, item.itemUpLv);
			PersistentSingleton<SDDataManager>.Instance.equipArmor(heroHashcode, item.itemId, item.itemLevel, item.itemUpLv, item.itemType, fightForce);
		}
		else if (_type == SDConstants.EquipType.Handheld)
		{
			int fightForce = PersistentSingleton<SDDataManager>.Instance.getHandheldFightForce(item.itemId, item.itemUpLv);
			PersistentSingleton<SDDataManager>.Instance.equipHandheld(heroHashcode, item.itemId, item.itemLevel, item.itemUpLv, item.itemType, fightForce, isMasterHand);
		}
		else if (_type == SDConstants.EquipType.Stone)
		{
			int fightForce = PersistentSingleton<SDDataManager>.Instance.getStoneFightForce(item.itemId, item.itemUpLv);
			PersistentSingleton<SDDataManager>.Instance.equipStone(heroHashcode, item.itemId, item.itemLevel, item.itemUpLv, item.itemType, fightForce, isSecondStone);
		}
		// Redraws the hero's panel with the new gear before this panel fades out.
		heroDetail.InitHeroDetailPanel(heroHashcode);
		closeBtnTapped();
	}

	/// <summary>
	/// Takes the worn item off, unless the bag has no room for it (checkRemove*UpToMaxNum).
	/// </summary>
	public void unequipBtnTapped()
	{
		GameDataEditor.GDEEquipmentData worn = getWornEquip();
		if (worn == null || worn.equipId == 0)
		{
			return;
		}
		// Each branch removes only when its room check returns false; a bag with no room for the
		// slot's kind falls through to the message in the last branch.
		if (_type == SDConstants.EquipType.Armor && !PersistentSingleton<SDDataManager>.Instance.checkRemoveArmorUpToMaxNum(worn.equipId, worn.equipUpLv))
		{
			PersistentSingleton<SDDataManager>.Instance.removeEquipedArmor(heroHashcode);
		}
		else if (_type == SDConstants.EquipType.Handheld && !PersistentSingleton<SDDataManager>.Instance.checkRemoveHandheldUpToMaxNum(worn.equipId, worn.equipUpLv))
		{
			if (isMasterHand)
			{
				PersistentSingleton<SDDataManager>.Instance.removeEquipedMasterHand(heroHashcode);
			}
			else
			{
				PersistentSingleton<SDDataManager>.Instance.removeEquipedSlaveHand(heroHashcode);
			}
		}
		else if (_type == SDConstants.EquipType.Stone && !PersistentSingleton<SDDataManager>.Instance.checkRemoveStoneUpToMaxNum(worn.equipId, worn.equipUpLv))
		{
			if (isSecondStone)
			{
				PersistentSingleton<SDDataManager>.Instance.removeEquipedStone2(heroHashcode);
			}
			else
			{
				PersistentSingleton<SDDataManager>.Instance.removeEquipedStone1(heroHashcode);
			}
		}
		else
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("Inventory_Full_Rearrange"), GlobalConstants.PopoutWindowAlert);
			return;
		}
		heroDetail.InitHeroDetailPanel(heroHashcode);
		closeBtnTapped();
	}

	public GameDataEditor.GDEEquipmentData getWornEquip()
	{
		if (_type == SDConstants.EquipType.Armor)
		{
			return PersistentSingleton<SDDataManager>.Instance.GetHeroEquipArmor(heroHashcode);
		}
		else if (_type == SDConstants.EquipType.Handheld)
		{
			return isMasterHand ? PersistentSingleton<SDDataManager>.Instance.GetHeroEquipMasterHand(heroHashcode) : PersistentSingleton<SDDataManager>.Instance.GetHeroEquipSlaveHand(heroHashcode);
		}
		// Any kind other than Armor and Handheld reads a stone slot, the first or the second by
		// isSecondStone.
		return PersistentSingleton<SDDataManager>.Instance.GetHeroEquipStone(heroHashcode, isSecondStone);
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
