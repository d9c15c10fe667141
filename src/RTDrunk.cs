/*
 * Self-buff that puts the performer into Rage for 3 turns and sets its STR from twice the target's
 * original STR. It then costs the performer 30% of its current HP. MP is spent in StartSkill. The
 * coroutine plays the cast and a bless effect on the performer, applies all of this and hands off
 * to IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTDrunk : SDBasicSkillController
{

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        
        StartCoroutine(IEStartSkill(performer, target));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);

 
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBless(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        performer.showRageState();
        Debug.Log(performer.name + " drunk.");

        performer._currentRageState = SDConstants.RageType.Rage;
        // Reads target.originalSTR, so the result depends on which unit is passed as target. When
        // performer and target are the same unit, an original STR of 50 becomes 100.
        performer.setUnitSTR(target.originalSTR * 2);
        performer.rageStateLastTimes = 3;
        // Based on current HP rather than max HP, so current HP 200 costs 60.
        Number damage = performer._hpController.CurrentHp*.3f;
        performer._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));
    }
    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Never auto-released.
        return false;
    }

  
}
