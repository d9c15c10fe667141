/*
 * Tries to put every remaining enemy to sleep for one turn. After MP is spent, the cast and sleep
 * effect play at the cast center. Each enemy is then handled on its own: immune units, and units
 * that lose the 40% roll, take a zero-damage hit. The coroutine then hands off to
 * IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBullshit : SDBasicSkillController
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
        
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

      
        
        
        
        Debug.Log(performer.name+" bullshit to all enemy");
        var units = performer._apController._battleManager.remainingEnermyUnits;
        foreach (var enemy in units)
        {
            if (!enemy.immuneNegtiveEffect)
            {
                // Each enemy gets its own independent roll.
                if (ifMeetProbability(.4f))
                {
                    // A winning roll on an enemy that is already asleep does nothing: the sleep
                    // timer is not refreshed and no zero hit is shown.
                    if (enemy._currentSleepState == SDConstants.SleepType.NoSleep)
                    {
                        enemy._currentSleepState = SDConstants.SleepType.Sleep;
                        // Sleep lasts one turn.
                        enemy.sleepStateLastTimes = 1;
                        enemy.showSleepState();
                    }
                }
                else //未命中产生0伤害
                {
                    enemy._hpController.getDamaged(Number.Zero, true);
                }
                
                    
            }
            else
            {
                //免疫负面状态直接产生0伤害
                enemy._hpController.getDamaged(Number.Zero, true);
            }
        }

        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Auto-release only when four or more enemies remain.
        if (_apController._battleManager.remainingEnermyUnits.Count >3)
        {
            return true;
        }

        return false;
    }

   
}
