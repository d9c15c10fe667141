/*
 * Dresses a DragonBones armature as the archer by binding head, body and two equip slots and
 * swapping Resources sprites into them. initCharacterModel keeps the given head and equip ids, and
 * changeRandomSuit rolls ids from 1 to 5. Both paths then go through SetupSuit, which rebinds the
 * slots before swapping sprites.
 */
using UnityEngine;

public class CMArcher : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/AnimationImage/ArcherAnimImage/";

	public CMArcher () {}

	public override void setupSlot()
	{
		// If no armature component exists, the slot fields keep their earlier values.
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot ("head");
			_bodySlot = _armatureComp.armature.GetSlot ("body");
			_leftWeaponSlot = _armatureComp.armature.GetSlot ("leftEquip");
			_rightWeaponSlot = _armatureComp.armature.GetSlot ("rightEquip");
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
		// SetupSuit must run after the indices are assigned; the callback follows it so listeners
		// see a finished suit.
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

		_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "HeadImage/archer_head0" + _headIndex);
		replaceSlotDisplay (_replaceHeadImg, _headSlot);
		
		// The body sprite does not use _bodyIndex: it is picked from a shared body folder by the
		// value from SDDataManager.Rand, with no zero padding, e.g. 12 loads b12.
		int index = SDDataManager.Rand (1, 31, linkedCharacterId);
		
		_replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + index);

		replaceSlotDisplay (_replaceBodyImg, _bodySlot);

		_replaceEquipLeftImg.sprite = Resources.Load<Sprite> (EMPTY_FILE_ROOT);
		replaceSlotDisplay (_replaceEquipLeftImg, _leftWeaponSlot);
		
		// Ids above 500 load shared equipment through getHandheldImageName; others load a bow,
		// e.g. 2 loads bow_02.
		if(_rightWeaponIndex > 500)
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite> (EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		}
		else
		{
			_replaceEquipRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "EquipImage/bow_0" + _rightWeaponIndex);
		}
		replaceSlotDisplay (_replaceEquipRightImg, _rightWeaponSlot);
	}
}
