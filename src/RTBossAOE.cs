/*
 * Boss attack that hits every hero with one shared damage value. StartSkill rolls damage through
 * damageCaused before the coroutine starts and spends no MP. The coroutine plays the cast and a
 * lightning effect at the cast center. It then damages each hero in turn with a 0.1 second gap, so
 * the numbers appear one after another. Finally it waits skillLastTime and hands off to
 * IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBossAOE : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        Number damage = damageCaused(performer, target);
        
        StartCoroutine(IEStartSkill(performer, damage));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer, Number damage)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
       
        
        Debug.Log(performer.name+" Boss AOE cause "+damage+" damage to all heroes");
        // Iterates allHeroUnits, not remainingHeroUnits.
        var units = performer._apController._battleManager.allHeroUnits;
        for (int i = 0; i < units.Count; i++)
        {
            var battleUnit = units[i];
            battleUnit._hpController.getDamaged(damage, true);
            yield return new WaitForSeconds(.1f); //每次显示伤害的时间间隔
        }
        
        yield return new WaitForSeconds(skillLastTime);
        
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public Number damageCaused(SDBattleUnit performer,SDBattleUnit target)
    {
        // Base damage is 80% of STR, so STR 100 gives 80.
        Number damage = performer.getUnitSTR()*.8f;
        
        Number finalDamage = damage;
        if (finalDamage <= Number.Zero)
        {
            finalDamage = new Number("1");
        }
        //首先会判断攻击者是否处于致盲状态（CurrentBlind），
        //如果处于，则根据盲目概率（BlindDegree）判定攻击是否Miss，如未Miss则继续进行攻击判定；

        if (performer._currentBlindState == SDConstants.BlindType.Blind)
        {
            // The miss roll comes after the clamp to 1, so a miss still yields exactly zero.
            // Example: blindDegree 30 gives a 0.3 chance that every hero takes 0.
            if (ifMeetProbability(performer.blindDegree/100f))
            {
                finalDamage = Number.Zero;
            }
        }
        return finalDamage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Auto-release on a 50% roll with no other condition.
        if (ifMeetProbability(.5f))
        {
            return true;
        }

        return false;
    }

   
}
