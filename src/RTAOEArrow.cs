/*
 * Casts a ranged attack that hits every unit in the battle manager's enemy list with one shared
 * damage value. StartSkill spends MP and starts IEStartSkill. That coroutine plays the cast
 * animation and the arrow effect, waiting castLastTime and then effectLastTime. It then rolls
 * damage once through damageCaused, applies it to each enemy and hands off to IEWaitForEnd. The
 * crit flag that damageCaused sets is copied onto each target's HP controller before getDamaged,
 * so the shared crit result shows on every enemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTAOEArrow : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        // base.StartSkill runs first; the isProcessing guard then stops a second cast from
        // starting while one coroutine is still running.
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
      
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectAOEArrow(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
       
        // Damage is rolled once, after the effect finishes, so every enemy takes the same amount
        // and the same crit result.
        Number damage = damageCaused(performer, target);
        
        Debug.Log(performer.name+" aoe arrow cause "+damage+" damage to all enemies");
        // The full allEnermyUnits list is used here rather than remainingEnermyUnits.
        var units = performer._apController._battleManager.allEnermyUnits;
        for (int i = 0; i < units.Count; i++)
        {
            var battleUnit = units[i];
            battleUnit._hpController.isCriDmg = isCausedCriDmg;
            battleUnit._hpController.getDamaged(damage, true);
        }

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
        // Integer Random.Range returns 0 to 99, so a CRI of 30 crits on 30 of 100 rolls. Example:
        // STR 100 with CRIDmg 50 gives 150, which is then halved to 75.
        if(UnityEngine.Random.Range(0,100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = damage * (100 + performer.getUnitCRIDmg()) / 100f;
        }

        Number finalDamage = damage/2f;
        // Results at or below zero are raised to 1.
        if (finalDamage <= Number.Zero)
        {
            finalDamage = new Number("1");
        }
        return finalDamage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Auto-release only when three or four enemies remain.
        if (_apController._battleManager.remainingEnermyUnits.Count > 2 &&
            _apController._battleManager.remainingEnermyUnits.Count<5)
        {
            return true;
        }

        return false;
    }
}
