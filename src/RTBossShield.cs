/*
 * Boss version of the block skill with no MP cost and no potion entry point. After the cast and
 * block effect, the performer enters the Defense state with DEF set from 50 for 3 turns. It plays
 * playCommonEffectBlock where RTBlock plays the local variant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBossShield : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        int defRatio = 50;
        int defLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target,defRatio,defLastTime));
    }

    
    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,int def, int defLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBlock(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
        performer.showShield();
        Debug.Log(performer.name + " create a block shiled click "+target.name);
        
        performer._currentDefenseState = SDConstants.DefenseType.Defense;
        // The raw value 50 is passed to setUnitDEF, and any remaining defense turns are
        // overwritten with 3.
        performer.setUnitDEF(def);
        performer.defenseStateLastTimes = defLastTime;
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Auto-release on a 20% roll regardless of battle state.
        if (ifMeetProbability(.2f))
        {
            return true;
        }
        return false;
    }

  
}
