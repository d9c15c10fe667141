/*
 * Dresses a character armature with a head and body from the vampire image folder, and gives both
 * equipment slots the EMPTY_FILE_ROOT sprite. initCharacterModel and changeRandomSuit store the
 * indices and call SetupSuit. Only initCharacterModel follows with callbackSuitSetupCompleted.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMThief : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/VampireAnimImage/";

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
        // Values fall in 1 to 5; for example, a draw of 12 gives 12 % 5 + 1 = 3.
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

        // The head path uses the vampire_hand0 prefix, so a _headIndex of 1 loads vampire_hand01.
        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/vampire_hand0" + _headIndex);
        replaceSlotDisplay(_replaceHeadImg, _headSlot);

        int r = SDDataManager.Rand(1, 11, linkedCharacterId);
        // This pads the body number to two digits: r of 7 loads vampire_body07, while 10 loads
        // vampire_body10 with no extra zero.
        if (r < 10)
            _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/vampire_body0" + r);
        else _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/vampire_body" + r); 
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        // Neither weapon index affects these two slots; both take the EMPTY_FILE_ROOT sprite.
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        _replaceEquipRightImg.sprite = Resources.Load<Sprite>(EMPTY_FILE_ROOT);
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
    }

}
