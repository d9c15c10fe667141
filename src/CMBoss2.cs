/*
 * Sets up the second boss model, limited to scaling the transform and starting the idle animation.
 * Sprite swapping is not done: changeRandomSuit is empty, and FILE_ROOT points at the same folder
 * as the first boss.
 */
using UnityEngine;

public class CMBoss2 : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/EnemyAnimImage/Boss1AnimImage/";

	public CMBoss2 () {}

	/// <summary>
	/// Looks up eight slots by name; with no armature component the fields keep their prior values.
	/// </summary>
	public override void setupSlot()
	{
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot ("head");
			_bodySlot = _armatureComp.armature.GetSlot ("body");
			_leftHandSlot = _armatureComp.armature.GetSlot ("leftHand");
			_rightHandSlot = _armatureComp.armature.GetSlot ("rightHand");
			_leftWeaponSlot = _armatureComp.armature.GetSlot ("leftEquip");
			_rightWeaponSlot = _armatureComp.armature.GetSlot ("rightEquip");
			_leftFootSlot = _armatureComp.armature.GetSlot ("leftFoot");
			_rightFootSlot = _armatureComp.armature.GetSlot ("rightFoot");
		}
	}
	
	/// <summary>
	/// All part ids are ignored; only scale reaches the model.
	/// </summary>
	public override void initCharacterModel (int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		transform.localScale = new Vector3 (scale * scaleRatio, scale * scaleRatio, 1);
		changeModelAnim (SDConstants.AnimName_IDLE, true);
	}
	
	public override void changeRandomSuit()
	{
	}
}
