/*
 * Boss self-heal: the performer restores twice its STR in HP after the cast and heal effect. The
 * heal amount is computed in StartSkill before the coroutine runs, and no MP is spent. The
 * coroutine waits skillLastTime and ends through IEWaitForShortEnd. The target is only named in
 * the log; the HP goes to the performer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBossHeal : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        Number healVal = healValCaused(performer, target);
        
        StartCoroutine(IEStartSkill(performer, target,healVal));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,Number healVal)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        
        
        
        
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
       
        
        Debug.Log(performer.name+" heal cause "+healVal+" to "+target.name);

        performer._hpController.addHp(healVal);
        
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public Number healValCaused(SDBattleUnit performer,SDBattleUnit target)
    {
        // No floor is applied: STR 40 heals 80, and an STR of zero heals nothing.
        Number damage = performer.getUnitSTR() * 2;

        Number finalDamage = damage;
        return finalDamage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        bool ifMeet = false;
        // ifMeet is overwritten by a fresh 20% roll for every remaining enemy below 40% of max HP.
        // The result is therefore the roll for the last such enemy in list order. With no enemy
        // below 40%, it stays false.
        foreach (var unit in _apController._battleManager.remainingEnermyUnits)
        {
            if (unit._hpController.CurrentHp < unit._hpController.MaxHp * .4f)
            {
               ifMeet = ifMeetProbability(.2f);
            }
        }

        return ifMeet;
    }

   
}
