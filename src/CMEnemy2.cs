/*
 * Dresses the big monster by drawing part indices from SDDataManager.Rand and swapping Resources
 * sprites into head, body, hand and weapon slots. initCharacterModel ignores the given ids, scales
 * the transform and calls changeRandomSuit. changeRandomSuit binds the slots first, so every later
 * replaceSlotDisplay sees slots from the current armature.
 */
using UnityEngine;

public class CMEnemy2 : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/EnemyAnimImage/BigMonsterAnimImage/";

	public CMEnemy2 () {}
	
	public override void setupSlot()
	{
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot ("head");
			_bodySlot = _armatureComp.armature.GetSlot ("body");
			_leftHandSlot = _armatureComp.armature.GetSlot ("leftHand");
			_rightHandSlot = _armatureComp.armature.GetSlot ("rightHand");
		
			// The right weapon field is bound to the armature slot named leftEquip, so the sword
			// shown below appears in that slot.
			_rightWeaponSlot = _armatureComp.armature.GetSlot ("leftEquip");
		}
	}
	
	public override void initCharacterModel (int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		transform.localScale = new Vector3 (scale * scaleRatio, scale * scaleRatio, 1);
		changeRandomSuit ();
	}
	
	public override void changeRandomSuit()
	{
		setupSlot ();
		changeModelAnim (SDConstants.AnimName_IDLE, true);

		// Every part is drawn from the same 0..5 call, with linkedCharacterId and the current
		// dimension.
		_headIndex = SDDataManager.Rand (0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_bodyIndex = SDDataManager.Rand (0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_leftHandIndex = SDDataManager.Rand (0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_rightHandIndex = SDDataManager.Rand (0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_leftWeaponIndex = SDDataManager.Rand (0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_rightWeaponIndex = SDDataManager.Rand (0, 5, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());

		// Names add one after a literal 0, so index 3 loads monster_head04.
		_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "HeadImage/monster_head0" + (_headIndex + 1));
		replaceSlotDisplay (_replaceHeadImg, _headSlot);
		
		_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/monster_body0" + (_bodyIndex + 1));
		replaceSlotDisplay (_replaceBodyImg, _bodySlot);
		
		_replaceHandLeftImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "LeftHandImage/monster_lefthand0" + (_leftHandIndex + 1));
		replaceSlotDisplay (_replaceHandLeftImg, _leftHandSlot);
		
		_replaceHandRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "RightHandImage/monster_righthand0" + (_rightHandIndex + 1));
		replaceSlotDisplay (_replaceHandRightImg, _rightHandSlot);
		
		// The sword uses the same naming, e.g. index 0 loads sword01.
		_replaceEquipRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "EquipImage/sword0" + (_rightWeaponIndex + 1));
		replaceSlotDisplay (_replaceEquipRightImg, _rightWeaponSlot);
	}
}
