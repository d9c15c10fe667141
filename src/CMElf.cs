/*
 * Dresses a DragonBones armature as the elf, reusing the angel slot names, including the extra
 * staff slot. initCharacterModel keeps the given head and equip ids, and changeRandomSuit rolls
 * each from 1 to 5. Both rebuild through SetupSuit, which binds the slots, starts the idle
 * animation and swaps Resources sprites in.
 */
using UnityEngine;

public class CMElf : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/AnimationImage/ElfAnimImage/";

	/// <summary>
	/// Slot bound to the armature slot named angle_staff_01; SetupSuit gives it the empty sprite.
	/// </summary>
	public DragonBones.Slot _angelStaff;
	
	public CMElf () {}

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
		// SetupSuit reads the indices set just above, and the callback runs only after it returns.
		SetupSuit ();
		
		callbackSuitSetupCompleted();
	}

	public override void changeRandomSuit()
	{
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
		
		_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "HeadImage/elf_head0" + _headIndex);
		replaceSlotDisplay (_replaceHeadImg, _headSlot);
		
		// The body comes from SDDataManager.Rand, not from _bodyIndex; values below 10 are
		// zero-padded, e.g. 4 loads elf_body04.
		int index = SDDataManager.Rand (1, 10, linkedCharacterId);
		
		if(index < 10){
			_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/elf_body0" + index);
		}else{
			_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/elf_body" + index);
		}

		replaceSlotDisplay (_replaceBodyImg, _bodySlot);
		
		_replaceEquipLeftImg.sprite = Resources.Load<Sprite> (EMPTY_FILE_ROOT);
		replaceSlotDisplay (_replaceEquipLeftImg, _leftWeaponSlot);
		replaceSlotDisplay (_replaceEquipLeftImg, _angelStaff);
		
		// Ids above 500 load shared equipment by name; smaller ids pick a wand, e.g. 5 loads
		// magic_wand_05.
		if(_rightWeaponIndex > 500)
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite> (EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		}
		else
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "EquipImage/magic_wand_0" + _rightWeaponIndex);
		}
		replaceSlotDisplay (_replaceEquipRightImg, _rightWeaponSlot);
	}
}
