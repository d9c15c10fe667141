/*
 * Dresses a character armature's head, body and equipment slots with sprites from Resources.
 * initCharacterModel sets the four part indices from its arguments, and changeRandomSuit sets them
 * at random. SetupSuit then reads them after refetching the slots and switching to the idle
 * animation. Only initCharacterModel calls callbackSuitSetupCompleted, after the sprites are
 * placed.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMPriest : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/PriestAnimImage/";

    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot = _armatureComp.armature.GetSlot("head");
            _bodySlot = _armatureComp.armature.GetSlot("body");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id,  int equip1Id,  int equip2Id, float scale)
    {
        base.initCharacterModel(headId, bodyId, hand1Id, hand2Id, foot1Id, foot2Id, equip1Id, equip2Id, scale);
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        _headIndex = headId;
        _bodyIndex = bodyId;
        _leftWeaponIndex = equip1Id;
        _rightWeaponIndex = equip2Id;
        // The indices must be stored before this call, because SetupSuit reads them to build the
        // sprite paths.
        SetupSuit();

		callbackSuitSetupCompleted();
    }

    public override void changeRandomSuit()
    {
        _headIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
        _bodyIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
        _leftWeaponIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;
        _rightWeaponIndex = UnityEngine.Random.Range(0, 100) % 5 + 1;

        SetupSuit();
    }

    public override void SetupSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);

        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/priest_head0" + _headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);

        // The body number comes from SDDataManager.Rand given linkedCharacterId, not from
        // _bodyIndex. It selects b plus that number in the shared body folder.
        int r = SDDataManager.Rand(1, 31, linkedCharacterId);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + r);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        // The left slot gets the EMPTY_FILE_ROOT sprite whatever _leftWeaponIndex holds.
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
		//虫子皮肤
		if(_rightWeaponIndex > 500)
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		else
        	_replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/magic_book0" + _rightWeaponIndex);
		// Ids above 500 use getHandheldImageName under EQUIP_FILE_ROOT; an id of 4 loads
		// magic_book04 instead.
		replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);

    }

}
