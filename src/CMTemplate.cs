/*
 * Builds a random suit over eight armature slots, including hands and feet, and ignores every id
 * passed to initCharacterModel. initCharacterModel only sets the scale and hands off to
 * changeRandomSuit. That method fetches the slots, switches to the idle animation, draws an index
 * per part, and loads each sprite from this class's folder before swapping it into its slot. The
 * base initCharacterModel is not called here, and no completion callback fires.
 */
using UnityEngine;
using SDUtils;
using Respawn.GUIAnimator;

public class CMTemplate : CharacterModel
{
    public const string FILE_ROOT = "Sprites/AnimationImage/SoldierAnimImage/";

    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
            _headSlot = _armatureComp.armature.GetSlot("head");
            _bodySlot = _armatureComp.armature.GetSlot("body");
            // Hand and foot slots are fetched here as well as the head, body and equipment slots.
            _leftHandSlot = _armatureComp.armature.GetSlot("leftHand");
            _rightHandSlot = _armatureComp.armature.GetSlot("rightHand");
            _leftWeaponSlot = _armatureComp.armature.GetSlot("leftEquip");
            _rightWeaponSlot = _armatureComp.armature.GetSlot("rightEquip");
            _leftFootSlot = _armatureComp.armature.GetSlot("leftFoot");
            _rightFootSlot = _armatureComp.armature.GetSlot("rightFoot");
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id,  int equip1Id,  int equip2Id, float scale)
    {
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        changeRandomSuit();
    }

    public override void changeRandomSuit()
    {
        // Slots are fetched first so that each replaceSlotDisplay below works with the slots of
        // the current armature.
        setupSlot();
        changeModelAnim(SDConstants.AnimName_IDLE, true);

        // Indices here are zero-based, from 0 to 4. The + 1 is added only when building paths, so
        // a stored 0 loads warrior_head01.
        _headIndex = UnityEngine.Random.Range(0, 100) % 5;
        _bodyIndex = UnityEngine.Random.Range(0, 100) % 5;
        _leftHandIndex = UnityEngine.Random.Range(0, 100) % 5;
        _rightHandIndex = UnityEngine.Random.Range(0, 100) % 5;
        _leftWeaponIndex = UnityEngine.Random.Range(0, 100) % 5;
        _rightWeaponIndex = UnityEngine.Random.Range(0, 100) % 5;
        _leftFootIndex = UnityEngine.Random.Range(0, 100) % 5;
        _rightFootIndex = UnityEngine.Random.Range(0, 100) % 5;

        _replaceHeadImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "HeadImage/warrior_head0" + (_headIndex + 1));
        replaceSlotDisplay(_replaceHeadImg, _headSlot);

        // The body comes from this folder's BodyImage by _bodyIndex rather than from the shared
        // body folder.
        _replaceBodyImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "BodyImage/warrior_body0" + (_bodyIndex + 1));
        replaceSlotDisplay(_replaceBodyImg, _bodySlot);

        // Hands and feet use a folder per side; a _leftHandIndex of 4 loads lefthand05 from
        // LeftHandImage.
        _replaceHandLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftHandImage/lefthand0" + (_leftHandIndex + 1));                
        replaceSlotDisplay(_replaceHandLeftImg, _leftHandSlot);
        _replaceHandRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightHandImage/righthand0" + (_rightHandIndex + 1));
        replaceSlotDisplay(_replaceHandRightImg, _rightHandSlot);
        
        _replaceEquipLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/shield0" + (_leftWeaponIndex + 1));
        replaceSlotDisplay(_replaceEquipLeftImg, _leftWeaponSlot);
        _replaceEquipRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "EquipImage/sword0" + (_rightWeaponIndex + 1));
        replaceSlotDisplay(_replaceEquipRightImg, _rightWeaponSlot);
        

        _replaceFootLeftImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "LeftFootImage/leftfoot0" + (_leftFootIndex + 1));
        replaceSlotDisplay(_replaceFootLeftImg, _leftFootSlot);
        _replaceFootRightImg.sprite = Resources.Load<Sprite>(FILE_ROOT + "RightFootImage/rightfoot0" + (_rightFootIndex + 1));
        replaceSlotDisplay(_replaceFootRightImg, _rightFootSlot);
    }

}
