/*
 * Shows the store dot when the stored refresh day differs from today and at least one of the
 * unequipped armor, handheld or stone stores is below its limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTRedDotStore : RTBasicRedDotController {

    public override void CheckRedDot()
    {
		Debug.Log("Robin CheckRedDot:Store");
		hideRedDot();
		bool isEquipmentNumFull = SDDataManager.Instance.checkArmorUnequipedUpToMaxNum(false);
		bool isHandheldNumFull = SDDataManager.Instance.checkHandheldUnequipedUpToMaxNum(false);
		bool isEquipmentStoneFull = SDDataManager.Instance.checkStoneUnequipedUpToMaxNum(false);
		if (checkLastGetEquipTime())
		{
			if (!isEquipmentNumFull || !isHandheldNumFull || !isEquipmentStoneFull)
			{
				showRedDot();
			}
		}
	}

	public bool checkLastGetEquipTime()
	{
		bool isNotGetFreeEquip = false;
		string lastFreeEquipDay = PlayerPrefs.GetString("randomGoodsRefreshTime", "19700101");
		string currTime = SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMdd");

		// Days are compared as yyyyMMdd strings, so any stored day other than today, earlier or
		// later, counts.
		if (lastFreeEquipDay != currTime)
		{
			isNotGetFreeEquip = true;
		}
		return isNotGetFreeEquip;
	}
}
