/*
 * Builds the first boss's look by binding seven armature slots and filling each one with a sprite
 * chosen by SDDataManager.Rand. The ids passed to initCharacterModel are ignored: it only scales
 * the transform and runs changeRandomSuit, which draws every part index and swaps the sprites in.
 * Each part is drawn with linkedCharacterId and the current dimension from the data manager.
 */
using UnityEngine;

public class CMBoss1 : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/EnemyAnimImage/Boss1AnimImage/";

	public CMBoss1 () {}

	/// <summary>
	/// Binds slots for both hands and feet but no left equip slot, so nothing later shows a left
	/// weapon.
	/// </summary>
	public override void setupSlot(){
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot ("head");
			_bodySlot = _armatureComp.armature.GetSlot ("body");
			_leftHandSlot = _armatureComp.armature.GetSlot ("leftHand");
			_rightHandSlot = _armatureComp.armature.GetSlot ("rightHand");
			_rightWeaponSlot = _armatureComp.armature.GetSlot ("rightEquip");
			_leftFootSlot = _armatureComp.armature.GetSlot ("leftFoot");
			_rightFootSlot = _armatureComp.armature.GetSlot ("rightFoot");
		}
	}

	public override void initCharacterModel (int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		transform.localScale = new Vector3 (scale * scaleRatio, scale * scaleRatio, 1);
		changeRandomSuit ();
		// changeRandomSuit has already set the idle animation; this call sets it again afterwards.
		changeModelAnim (SDConstants.AnimName_IDLE, true);
	}

	public override void changeRandomSuit()
	{
		setupSlot ();
		changeModelAnim (SDConstants.AnimName_IDLE, true);

		// Indices are zero-based and the file names add one after a literal 0, so an index of 2
		// loads boss_head03.
		_headIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_bodyIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_leftHandIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_rightHandIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_rightWeaponIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_leftFootIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		_rightFootIndex = SDDataManager.Rand (0, 3, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());

		_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "HeadImage/boss_head0" + (_headIndex + 1));
		replaceSlotDisplay (_replaceHeadImg, _headSlot);
		
		_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/boss_body0" + (_bodyIndex + 1));
		replaceSlotDisplay (_replaceBodyImg, _bodySlot);
		
		_replaceHandLeftImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "LeftHandImage/boss_lefthand0" + (_leftHandIndex + 1));
		replaceSlotDisplay (_replaceHandLeftImg, _leftHandSlot);
		
		_replaceHandRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "RightHandImage/boss_righthand0" + (_rightHandIndex + 1));
		replaceSlotDisplay (_replaceHandRightImg, _rightHandSlot);

		// This empty sprite is loaded but not passed to any slot here.
		_replaceEquipLeftImg.sprite = Resources.Load<Sprite> (EMPTY_FILE_ROOT);


		// The weapon sprite uses the same index + 1 naming, e.g. index 0 loads knife01.
		_replaceEquipRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "EquipImage/knife0" + (_rightWeaponIndex + 1));

		replaceSlotDisplay (_replaceEquipRightImg, _rightWeaponSlot);
		
		// Feet are filled last; every replaceSlotDisplay here relies on the slots bound at the top
		// of this method.
		_replaceFootLeftImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "LeftFootImage/boss_leftfoot0" + (_leftFootIndex + 1));
		replaceSlotDisplay (_replaceFootLeftImg, _leftFootSlot);
		
		_replaceFootRightImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "RightFootImage/boss_rightfoot0" + (_rightFootIndex + 1));
		replaceSlotDisplay (_replaceFootRightImg, _rightFootSlot);
	}
}
