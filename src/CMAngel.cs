/*
 * Dresses a DragonBones armature as the angel: it binds named slots, then loads sprites from
 * Resources and swaps them into those slots. initCharacterModel stores the given ids and
 * changeRandomSuit rolls new ones; both then rebuild through SetupSuit, which rebinds the slots
 * first.
 */
using UnityEngine;

public class CMAngel : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/AnimationImage/AngelAnimImage/";

	/// <summary>
	/// Extra slot that SetupSuit clears with the same empty sprite as the left equip slot.
	/// </summary>
	public DragonBones.Slot _angelStaff;

	public CMAngel () {}

	public override void setupSlot()
	{
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot ("angel_head01");
			_bodySlot = _armatureComp.armature.GetSlot ("angel_body01");
			_leftWeaponSlot = _armatureComp.armature.GetSlot ("leftEquip");
			_rightWeaponSlot = _armatureComp.armature.GetSlot ("rightEquip");
			_angelStaff = _armatureComp.armature.GetSlot ("angle_staff_01");
		}
	}

	public override void initCharacterModel (int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		base.initCharacterModel (headId, bodyId, hand1Id, hand2Id, foot1Id, foot2Id, equip1Id, equip2Id, scale);
		transform.localScale = new Vector3 (scale * scaleRatio, scale * scaleRatio, 1);
		_headIndex = headId;
		_bodyIndex = bodyId;
		_leftWeaponIndex = equip1Id;
		_rightWeaponIndex = equip2Id;
		// Runs after the index fields are set because SetupSuit reads them; the completion
		// callback fires only once the sprites are in place.
		SetupSuit ();
		
		callbackSuitSetupCompleted();
	}

	public override void changeRandomSuit()
	{
		// Integer Random.Range excludes 100, so 0..99 % 5 + 1 gives 1..5; a roll of 37 yields 3.
		_headIndex = Random.Range (0, 100) % 5 + 1;
		_bodyIndex = Random.Range (0, 100) % 5 + 1;
		_leftWeaponIndex = Random.Range (0, 100) % 5 + 1;
		_rightWeaponIndex = Random.Range (0, 100) % 5 + 1;
		
		SetupSuit ();
	}
	
	public override void SetupSuit()
	{
		setupSlot ();
		changeModelAnim (SDConstants.AnimName_IDLE, true);

		_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "HeadImage/angel_head0" + _headIndex);
		replaceSlotDisplay (_replaceHeadImg, _headSlot);
		
		// The body sprite comes from SDDataManager.Rand with linkedCharacterId, not from
		// _bodyIndex; values below 10 get a leading zero, so 7 loads angel_body07 and 10 loads
		// angel_body10.
		int index = SDDataManager.Rand (1, 11, linkedCharacterId);

		if(index < 10){
			_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/angel_body0" + index);
		}else{
			_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/angel_body" + index);
		}
		
		replaceSlotDisplay (_replaceBodyImg, _bodySlot);
		
		_replaceEquipLeftImg.sprite = Resources.Load<Sprite> (EMPTY_FILE_ROOT);
		replaceSlotDisplay (_replaceEquipLeftImg, _leftWeaponSlot);
		replaceSlotDisplay (_replaceEquipLeftImg, _angelStaff);
		
		// Ids above 500 are resolved through getHandheldImageName; smaller ids pick an angel staff
		// sprite, e.g. 3 loads angle_staff_03.
		if(_rightWeaponIndex > 500)
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite> (EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		}
		else
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "EquipImage/angle_staff_0" + _rightWeaponIndex);
		}
		replaceSlotDisplay (_replaceEquipRightImg, _rightWeaponSlot);
	}
}
