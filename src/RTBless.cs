/*
 * Puts every remaining hero into the Rage state for a number of turns. It also raises their STR
 * and magic damage to 180% of their original values. StartSkill spends MP and uses 3 turns;
 * PotionStartSkill skips the MP cost and takes the duration from the caller. Both run the same
 * coroutine, which plays the cast and bless effect, applies the buff and hands off to
 * IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBless : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);
        // Three-turn duration for a normal cast.
        int strLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, strLastTime));
    }
    /// <summary>
    /// Potion path: no MP is consumed, and strLastTime comes from the caller.
    /// </summary>
    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target,int strLastTime)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target,strLastTime));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,int strLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);

 
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBless(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        // The rage visual is shown on all heroes first; the state and stats are set in a second
        // pass.
        foreach (var battleUnit in performer._apController._battleManager.remainingHeroUnits)
        {
            battleUnit.showRageState();
        }
        
        Debug.Log(performer.name + " create a bless to all knights");
        foreach (var battleUnit in performer._apController._battleManager.remainingHeroUnits)
        {
            battleUnit._currentRageState = SDConstants.RageType.Rage;
            // Built from originalSTR rather than the current value, so recasting does not stack.
            // For example, originalSTR 50 gives 50 × 180 / 100 = 90 each time.
            var targetSTR = battleUnit.originalSTR * (100 + 80f) / 100f;
            var targetMgDamage = battleUnit.originalMgDamage * (100 + 80f) / 100f;
            battleUnit.setUnitSTR(targetSTR);
            battleUnit.setUnitMGDamage(targetMgDamage);
            // Overwrites any remaining rage duration rather than adding to it.
            battleUnit.rageStateLastTimes = strLastTime;
        }
        StartCoroutine(IEWaitForShortEnd(performer));
    }
    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Starts true and turns false as soon as one remaining hero is already in Rage. The skill
        // can therefore auto-release only when no hero is raged, and then only on a 40% roll.
        bool ifAllRaged = true;
        foreach (var unit in _apController._battleManager.remainingHeroUnits)
        {
            if (unit._currentRageState == SDConstants.RageType.Rage)
            {
                ifAllRaged = false;
                break;
            }
        }

        if (ifAllRaged)
        {
            return ifMeetProbability(0.4f);
        }
        return ifAllRaged;
    }

  
}
