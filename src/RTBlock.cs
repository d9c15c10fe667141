/*
 * Raises the performer's own defense. After the cast and block effect it shows a shield, puts the
 * performer in the Defense state and sets its DEF from the given value for a number of turns.
 * StartSkill spends MP and uses 30 for 3 turns; PotionStartSkill skips MP and takes both values
 * from the caller. The target argument only appears in the log line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBlock : SDBasicSkillController
{

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        int defRatio = 30;
        int defLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target,defRatio,defLastTime));
    }
    
    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target,int def,int defLastTime)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target,def,defLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,int def, int defLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBlock(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        
        performer.showShield();
        Debug.Log(performer.name + " create a block shiled click "+target.name);
        
        performer._currentDefenseState = SDConstants.DefenseType.Defense;
        // The raw def value (30 from StartSkill) is passed to setUnitDEF; no percentage of the
        // current DEF is computed here.
        performer.setUnitDEF(def);
        // Overwrites any remaining defense turns rather than adding to them.
        performer.defenseStateLastTimes = defLastTime;
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Checks the battle manager's current action unit rather than a passed-in unit. Auto
        // battle therefore uses it only when the acting unit is not already in Defense.
        if (_apController._battleManager.currentActionUnit._currentDefenseState != SDConstants.DefenseType.Defense)
        {
            return true;
        }

        return false;
    }

  
}
