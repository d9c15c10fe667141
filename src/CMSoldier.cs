/*
 * Dresses a character armature's head, body, shield and sword slots with sprites from Resources,
 * chosen by four stored indices. initCharacterModel fills the indices from its ids and
 * changeRandomSuit fills them at random, and both then call SetupSuit. SetupSuit refetches the
 * slots, switches to the idle animation and replaces each display. initCharacterModel also calls
 * callbackSuitSetupCompleted afterwards.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMSoldier : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/SoldierAnimImage/";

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
        SetupSuit();

		callbackSuitSetupCompleted();
    }

    public override void changeRandomSuit()
    {
        // Each value lands in 1 to 5; a draw of 99 gives 99 % 5 + 1 = 5.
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

        // With _headIndex 2, this loads warrior_head02 under HeadImage.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/warrior_head0" + _headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);

        int r = SDDataManager.Rand(1, 31, linkedCharacterId);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + r);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/shield0" + _leftWeaponIndex);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
		// Right-hand ids above 500 load from EQUIP_FILE_ROOT through getHandheldImageName; others,
		// such as 5, load sword05.
		if(_rightWeaponIndex > 500)
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		else
        	_replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sword0" + _rightWeaponIndex);
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }

}
