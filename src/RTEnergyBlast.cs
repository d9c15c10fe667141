/*
 * Fires a projectile at one target and deals magic damage. After MP is spent, the coroutine plays
 * the cast and launches the bullet from performer to target. It waits bulletLastTime so damage
 * lands as the projectile arrives. It then rolls damage, applies it and hands off to IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTEnergyBlast : SDBasicSkillController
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
        
        performer.playBulletCastAnimation(bullet,performer.transform.position,target.transform.position);
        yield return new WaitForSeconds(bulletLastTime);
        
        Number damage = damageCaused(performer, target);
        
        Debug.Log(performer.name+" enery blast cause "+damage+" damage to "+target);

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
        // Example: MG damage 40 with MG rate 25 gives 50, times 2.5 is 125. No crit is rolled, and
        // results at or below zero become 1.
        Number damage = performer.getUnitMGDamage() * (100 + performer.getUnitMGRate()) / 100f;
        damage = damage * 2.5f;
        if (damage <= Number.Zero)
        {
            damage = new Number("1");
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Always eligible for auto battle, with no condition.
        return true;
    }

   
}
