/*
 * Melee attack that costs the performer a fixed amount of HP and strikes one randomly chosen
 * remaining enemy. StartSkill spends MP, fixes self-damage at 10 and rolls the enemy damage;
 * PotionStartSkill skips MP and takes both values from the caller. The coroutine itself picks the
 * target, moves toward it and plays the attack. It applies both hits hitTime before the attack
 * animation ends, then moves back and hands off to IEWaitForEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTDamageSelfAndRandomEnemy : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        
        
        Number damageSelf = new Number("10");
        Number damage = damageCaused(performer, target);
        StartCoroutine(IEStartSkill(performer,damageSelf,damage));
    }
    
    
    public void PotionStartSkill(SDBattleUnit performer, Number damageSelf, Number damage)
    {
        base.StartSkill(performer,null);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, damageSelf, damage));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer,Number damageSelf, Number damage)
    {
        // The target is chosen when the coroutine starts. The target passed to StartSkill only
        // reaches damageCaused, which does not read it.
        int count = performer._apController._battleManager.remainingEnermyUnits.Count;
        // Integer Random.Range excludes the maximum, giving an index from 0 to count − 1.
        int rand = UnityEngine.Random.Range(0, count);
        SDBattleUnit target = performer._apController._battleManager.remainingEnermyUnits[rand];
        
        performer.playMoveTowardAnimation(target.transform.position);
        yield return new WaitForSeconds(moveTowardAndBackTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        // Waiting AnimTime_ATTACK minus hitTime lands the damage at the hit frame; the remaining
        // hitTime is waited afterwards.
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);

        Debug.Log(performer.name+"damage self and a random enemy cause "+damage+" damage to "+target.name);

        performer._hpController.getDamaged(damageSelf,false);

        // isCausedCriDmg is set only by damageCaused, which the potion path does not call.
        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(hitTime);
        yield return new WaitForSeconds(skillLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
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
        Number damage = performer.getUnitSTR();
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

        

        // The level bonus is applied after the floor of 1. Level 2 gives (130 + 20) / 100 = 1.5,
        // so STR 100 without a crit deals 150.
        finalDamage *= (130 + performer.getUnitLEVEL() * 10) / 100f;
        
        return finalDamage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Never auto-released.
        return false;
    }

   
}
