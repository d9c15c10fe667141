/*
 * Deals a single magic-based hit to one target after a lightning effect. StartSkill spends MP and
 * computes damage up front with damageCaused. PotionStartSkill skips MP and uses damage supplied
 * by the caller, so one coroutine serves both paths. The coroutine waits through the cast, the
 * effect and skillLastTime before handing off to IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBoom : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        
        // Damage is fixed before the coroutine starts, so stat changes during the cast do not
        // affect it.
        Number damage = damageCaused(performer, target);
        
        StartCoroutine(IEStartSkill(performer, target,damage));
    }
    
    
    
    public void PotionStartSkill(SDBattleUnit performer,SDBattleUnit target, Number damage)
    {
        base.StartSkill(performer,null);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target,damage));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,Number damage)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        
        
        
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalLightning(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
       
        
        Debug.Log(performer.name+" potion cause "+damage+" damage to "+target.name);

        // No crit flag is set before this hit; damageCaused does not roll a crit.
        target._hpController.getDamaged(damage, true);
        
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public Number damageCaused(SDBattleUnit performer,SDBattleUnit target)
    {
        // Damage is 75% of magic damage with no crit roll, so MG 40 gives 30. Values at or below
        // zero become 1.
        Number damage = performer.getUnitMGDamage() * .75f;
        
        Number finalDamage = damage;
        if (finalDamage <= Number.Zero)
        {
            finalDamage = new Number("1");
        }
        return finalDamage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Auto-release when more than two enemies remain.
        if (_apController._battleManager.remainingEnermyUnits.Count > 2)
        {
            return true;
        }

        return false;
    }

   
}
