/*
 * Sets up a character model that keeps the armature's own slot images. SetupSuit only refetches
 * the four slots and switches to the idle animation, so changeRandomSuit simply repeats that.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMRareKnight : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/SoldierAnimImage/";

    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            // When _armatureComp is null, the slot fields keep whatever they held before.
            _headSlot = _armatureComp.armature.GetSlot("head");
            _bodySlot = _armatureComp.armature.GetSlot("body");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id,  int equip1Id,  int equip2Id, float scale)
    {
        base.initCharacterModel(headId, bodyId, hand1Id, hand2Id, foot1Id, foot2Id, equip1Id, equip2Id, scale);
        // This gives 0.8 of the usual size: scale 1 with scaleRatio 1 gives 0.8 on x and y, with z
        // fixed at 1.
        transform.localScale = new Vector3(scale * scaleRatio * 0.8f, scale * scaleRatio * 0.8f, 1.0f);
        _headIndex = headId;
        _bodyIndex = bodyId;
        _leftWeaponIndex = equip1Id;
        _rightWeaponIndex = equip2Id;
        SetupSuit();
    }

    public override void changeRandomSuit()
    {
        SetupSuit();
    }

    public override void SetupSuit()
    {
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);
    }

}
