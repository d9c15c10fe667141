/*
 * Dresses a character armature's head, body and two equipment slots with sprites loaded from
 * Resources. initCharacterModel and changeRandomSuit each store the four part indices and then
 * call SetupSuit, which refetches the slots, switches to the idle animation and swaps every slot's
 * display. Only initCharacterModel then calls callbackSuitSetupCompleted.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMPaladin : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/PaladinAnimImage/";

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
        // This runs after the base call, so x and y end up as scale times scaleRatio (2 × 0.5 =
        // 1), and z stays 1.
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
        // Range(0, 100) returns 0 to 99, and % 5 + 1 maps these evenly onto 1 to 5; for example,
        // 37 becomes 3.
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

        // The index is appended after a literal 0, so index 3 loads paladin_head03.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/paladin_head0" + _headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);

        int r = SDDataManager.Rand(1, 31, linkedCharacterId);
        _replaceBodyImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/body/b" + r);
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/shield0" + _leftWeaponIndex);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
		//虫子皮肤
		if(_rightWeaponIndex > 500)
			_replaceEquipRightImg.sprite = Resources.Load<Sprite>(EQUIP_FILE_ROOT + getHandheldImageName(_rightWeaponIndex));
		else
        	_replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/hammer0" + _rightWeaponIndex);
		// Right weapon ids above 500 come from EQUIP_FILE_ROOT through getHandheldImageName. Lower
		// ids, such as 2, load hammer02 from this class's folder.
		replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }

}
