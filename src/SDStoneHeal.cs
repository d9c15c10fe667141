/*
 * A healing skill that plays a heal effect on the target, waits, moves the performer back, and
 * then adds twice the performer's STR to the target's HP. In auto battle, it targets the first
 * remaining hero whose HP is at or below 40% of its maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SDStoneHeal : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer,SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        // The base method runs before this check, so a skill that is already in progress is not
        // started a second time.
        if (isProcessing == true)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer,target));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation();        
        yield return new WaitForSeconds(moveTowardAndBackTime);
        int healVal = healValCaused(performer,target);
        Debug.Log(performer.name + " cause " + healVal + " heal to "+ target.name);
        target._hpController.addHp(healVal);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int healValCaused(SDBattleUnit performer,SDBattleUnit target)
    {
        int val = (int)(performer.getUnitSTR() * 2);
        return val;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        foreach (SDBattleUnit unit in _apController._battleManager.remainingHeroUnits)
        {
            // The threshold is rounded down: with MaxHp 101, 40.4 becomes 40, so a hero at 40 HP
            // qualifies but one at 41 does not.
            if (unit._hpController.CurrentHp <= (int)(unit._hpController.MaxHp * 0.4f))
            {
                _autoBattleTarget = unit;
                return true;
            }
        }
        return false;
    }
}
