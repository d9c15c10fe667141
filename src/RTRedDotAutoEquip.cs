using GameDataEditor;

/// <summary>
/// The dot on the hero detail's auto-equip button: it shows when one of the hero's slots is empty
/// and an unequipped item of the hero's career is there to fill it, which is what
/// SDHeroDetail.autoEquipBtnTapped does.
/// </summary>
public class RTRedDotAutoEquip : RTBasicRedDotController
{
	public int hashcode;

	public override void CheckRedDot()
	{
		hideRedDot();
		GDEHeroData hero = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(hashcode);
		SDConstants.CareerType careerType = (SDConstants.CareerType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(hero.id);
		bool canEquipTwoStones = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(hero.id, hero.starNumUpgradeTimes).canEquipTwoStones;
		bool hasArmor = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmorsByCareerType(careerType).Count > 0;
		bool hasHandheld = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheldsByCareerType(careerType).Count > 0;
		bool hasStone = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStonesByCareerType(careerType).Count > 0;
		if ((isEmpty(hero.equipedArmor) && hasArmor)
			|| ((isEmpty(hero.equipedMasterHand) || isEmpty(hero.equipedSlaveHand)) && hasHandheld)
			|| ((isEmpty(hero.equipedStone1) || (canEquipTwoStones && isEmpty(hero.equipedStone2))) && hasStone))
		{
			showRedDot();
		}
	}

	bool isEmpty(GDEEquipmentData equip)
	{
		return equip == null || equip.equipId == 0;
	}
}
