/*
 * Melee strike for three times STR that also costs the performer a tenth of its max HP. StartSkill
 * only spends MP and starts the coroutine. The coroutine moves toward the target and rolls damage
 * at the hit point of the attack animation. Both hits land together; the performer then waits,
 * moves back and hands off to IEWaitForEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTDuel : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        StartCoroutine(IEStartSkill(performer,target));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        performer.playMoveTowardAnimation(target.transform.position);
        yield return new WaitForSeconds(moveTowardAndBackTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);

        // Rolling here rather than in StartSkill lets the crit flag set by damageCaused be copied
        // to the target immediately below.
        Number damage = damageCaused(performer,target);
        
        
        Debug.Log(performer.name+"duel cause "+damage+" damage to "+target.name);

        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);
        
        // The self-cost scales with max HP, not with damage, so MaxHp 500 loses 50.
        Number bloodLose = performer._hpController.MaxHp/10f;
        performer._hpController.getDamaged(bloodLose, true);
        yield return new WaitForSeconds(hitTime);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public Number damageCaused(SDBattleUnit performer,SDBattleUnit target)
    {
        // Example: STR 40 × 3 = 120; a crit with CRIDmg 50 makes it 180. The CRI roll uses
        // integers 0 to 99.
        Number damage = performer.getUnitSTR()*3;
        isCausedCriDmg = false;
        if(UnityEngine.Random.Range(0,100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = damage * (100 + performer.getUnitCRIDmg()) / 100f;
        }
        Number finalDamage = damage;
        if (finalDamage <= Number.Zero)
        {
            finalDamage = new Number("1");
        }
        return finalDamage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Auto-release on a 40% roll.
        return ifMeetProbability(.4f);
    }

   
}
