/*
 * Heals one target by 1.5 times the performer's magic damage, boosted by its magic rate.
 * StartSkill spends MP and computes the heal from stats; PotionStartSkill skips MP and takes the
 * amount from the caller. The coroutine plays the cast and a heal effect at the target, adds the
 * HP and hands off to IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTCure : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        Number healVal = healValCaused(performer, target);
        StartCoroutine(IEStartSkill(performer, target,healVal));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target,Number healVal)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target,healVal));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,Number healVal)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        
        
        
        
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
       
        
        Debug.Log(performer.name+" cure cause "+healVal+" to "+target.name);

        target._hpController.addHp(healVal);
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public Number healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // Example: MG damage 40 with MG rate 25 gives 40 × 125 / 100 = 50, then × 1.5 = 75. Unlike
        // the damage skills, there is no floor of 1.
        Number damage = performer.getUnitMGDamage() * (100 + performer.getUnitMGRate()) / 100f;
        
        Number healVal = damage * 1.5f;
       
        return healVal;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Scans remaining heroes in list order and stops at the first one at or below 40% of max
        // HP. That hero is stored in _autoBattleTarget so auto battle knows whom to heal. Returns
        // false when every hero is above that line.
        foreach (var unit in _apController._battleManager.remainingHeroUnits)
        {
            if (unit._hpController.CurrentHp <= unit._hpController.MaxHp * .4f)
            {
                _autoBattleTarget = unit;
                return true;
            }
        }

        return false;
    }

   
}
