/*
 * Shows a single-sprite monster whose head sprite and vertical offset depend on the level. Levels
 * are reduced to their last two digits to choose an index range. The chosen head index then
 * decides how far a bottom-aligned model is moved. Both the scale and those offsets are multiplied
 * by scaleSize.
 */
using UnityEngine;

public class CMEnemy3 : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/EnemyAnimImage/MonsterAnimImage/";

	/// <summary>
	/// Shrinks the model to three quarters of the given scale and scales the vertical alignment
	/// offsets to match.
	/// </summary>
	private float scaleSize = 0.75f;

	public CMEnemy3 () {}
	
	public override void setupSlot()
	{
		if (_armatureComp != null)
		{
			_headSlot = _armatureComp.armature.GetSlot ("head");
			_bodySlot = _armatureComp.armature.GetSlot ("body");
		}
	}
	
	public override void initCharacterModel (int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		transform.localScale = new Vector3 (scale * scaleRatio * scaleSize, scale * scaleRatio * scaleSize, 1);
		changeRandomSuit ();
	}

	public override void changeRandomSuit()
	{
		setupSlot ();
		changeModelAnim (SDConstants.AnimName_IDLE, true);

		int key = PersistentSingleton<SDGameManager>.Instance.currentLevel % 100;

		// Branches are checked in order, so key 70 takes the first range and key 80 the second.
		// Below 50 no branch runs and _headIndex keeps its earlier value.
		if(key >= 50 && key <= 70)
		{
			_headIndex = SDDataManager.Rand (25, 35, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());

		}else if (key >= 70 && key <= 80)
		{
			_headIndex = SDDataManager.Rand (0, 10, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
		
		}else if (key >= 80 && key <= 100)
		{
			_headIndex = SDDataManager.Rand (10, 25, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
			
		}
		
		// The whole monster is the head sprite, named by index + 1, e.g. index 12 loads
		// newMonster13; the body slot is then blanked.
		_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "NewMonsterImage/newMonster" + (_headIndex + 1));
		replaceSlotDisplay (_replaceHeadImg, _headSlot);
		
		_replaceBodyImg.sprite = Resources.Load<Sprite> (EMPTY_FILE_ROOT);
		replaceSlotDisplay (_replaceBodyImg, _bodySlot);

		if(isModelAlignBottom)
		{
			// Offsets go by blocks of five head indices, e.g. index 12 moves up 78 × 0.75 = 58.5.
			// The block for indices 5 to 9 also moves left by an unscaled 15.5.
			if(_headIndex >= 0 && _headIndex <= 4)
			{
				transform.localPosition += new Vector3(0f, 40.116f * scaleSize, 0f);
			}else if (_headIndex >= 5 && _headIndex <= 9){
				transform.localPosition += new Vector3(-15.5f, 43.101f * scaleSize, 0f);
			}else if (_headIndex >= 10 && _headIndex <= 14){
				transform.localPosition += new Vector3(0f, 78f * scaleSize, 0f);
			}else if (_headIndex >= 15 && _headIndex <= 19){
				transform.localPosition += new Vector3(0f, 69.15f * scaleSize, 0f);
			}else if (_headIndex >= 20 && _headIndex <= 24){
				transform.localPosition += new Vector3(0f, 64.2f * scaleSize, 0f);
			}else if (_headIndex >= 25 && _headIndex <= 29){
				transform.localPosition += new Vector3(0f, 36f * scaleSize, 0f);
			}else if (_headIndex >= 30 && _headIndex <= 34){
				transform.localPosition += new Vector3(0f, 36f * scaleSize, 0f);
			}
		}
	}
}
