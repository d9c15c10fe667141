/*
 * Picks a small monster's look from the current level: the last two digits of currentLevel choose
 * which pool of head and body sprites SDDataManager.Rand draws from. initCharacterModel ignores
 * the given ids and only scales the model and calls SetupSuit. SetupSuit binds the head and body
 * slots before swapping any sprite.
 */
using UnityEngine;

public class CMEnemy1 : CharacterModel
{
	/* 文件根目录 */
	public const string FILE_ROOT = "Sprites/EnemyAnimImage/MonsterAnimImage/";

	public CMEnemy1 () {}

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
		transform.localScale = new Vector3 (scale * scaleRatio, scale * scaleRatio, 1);
		SetupSuit ();
	}

	public override void SetupSuit()
	{
		setupSlot ();
		
		changeModelAnim (SDConstants.AnimName_IDLE, true);

		// Only the last two digits count, e.g. level 245 gives key 45.
		int key = PersistentSingleton<SDGameManager>.Instance.currentLevel % 100;

		// From key 70 upward the monster is a single sprite from AllImage, so the body slot is
		// blanked.
		if(key >= 70){
			_headIndex = SDDataManager.Rand (0, 10, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
			_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "AllImage/monster_head_" + (_headIndex + 1));
			replaceSlotDisplay (_replaceHeadImg, _headSlot);
			
			_replaceBodyImg.sprite = Resources.Load<Sprite> (EMPTY_FILE_ROOT);
			replaceSlotDisplay (_replaceBodyImg, _bodySlot);

			// The 20-unit lift is added to the current position, so it adds up if SetupSuit runs
			// more than once.
			if(isModelAlignBottom) transform.localPosition += new Vector3(0f, 20f, 0f);

		}else {
			// Below 40 both parts draw from 0..15 and otherwise from 15..30; the body passes
			// dimension + 1, so its draw differs from the head's.
			if(key < 40){
				_headIndex = SDDataManager.Rand (0, 15, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
				_bodyIndex = SDDataManager.Rand (0, 15, linkedCharacterId, (PersistentSingleton<SDDataManager>.Instance.GetDimension() +1));
			}else{
				_headIndex = SDDataManager.Rand (15, 30, linkedCharacterId, PersistentSingleton<SDDataManager>.Instance.GetDimension());
				_bodyIndex = SDDataManager.Rand (15, 30, linkedCharacterId, (PersistentSingleton<SDDataManager>.Instance.GetDimension() +1));
			}
			
			// File names use index + 1 without padding, e.g. index 16 loads monster_head_17.
			_replaceHeadImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "HeadImage/monster_head_" + (_headIndex + 1));
			replaceSlotDisplay (_replaceHeadImg, _headSlot);
			
			_replaceBodyImg.sprite = Resources.Load<Sprite> (FILE_ROOT + "BodyImage/monster_body_" + (_bodyIndex + 1));
			replaceSlotDisplay (_replaceBodyImg, _bodySlot);
		}

	}
}
