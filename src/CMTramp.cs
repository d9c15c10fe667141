/*
 * Dresses a character armature's head, body and equipment slots with sprites from Resources.
 * initCharacterModel takes the indices from its arguments and changeRandomSuit draws them at
 * random, and both then call SetupSuit. SetupSuit refetches the slots, switches to the idle
 * animation and replaces each display. Only initCharacterModel then calls
 * callbackSuitSetupCompleted.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMTramp : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/TrampAnimImage/";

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
        // This runs after the indices are stored, since SetupSuit builds its sprite paths from
        // them; the callback follows once the sprites are placed.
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

        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/tramp_head0" + _headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);

        // SDDataManager.Rand, given linkedCharacterId, picks the number of the b sprite in the
        // shared body folder; _bodyIndex plays no part.
        int r = SDDataManager.Rand(1, 31, linkedCharacterId);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + r);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        // The left slot shows the EMPTY_FILE_ROOT sprite whatever _leftWeaponIndex holds.
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);

        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
		//虫子皮肤
		if(_rightWeaponIndex > 500)
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		else
        	_replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sticks_0" +  _rightWeaponIndex);
		// Ids above 500 take the EQUIP_FILE_ROOT path; others are joined to sticks_0, so 3 loads
		// sticks_03.
		replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }

}
