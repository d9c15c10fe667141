/*
 * Blinds a single target. After the cast animation and a lightning effect on the target, it sets
 * the target's blind state, turn count and blind percentage. StartSkill spends MP and uses 30
 * percent for 3 turns; PotionStartSkill skips the MP cost and takes both values from the caller.
 * RTBossAOE.damageCaused later reads the blind degree as a miss chance by dividing it by 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBlind : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        
        performer._mpController.consumeMp(ConsumeMpPerTime);
        // blindRatio 30 becomes the target's blindDegree, a percentage.
        int blindRatio = 30;
        int blindLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target,blindRatio,blindLastTime));
    }
    public void PotionStartSkill(SDBattleUnit performer,SDBattleUnit target,int blindRatio, int blindLastTime)
    {
        base.StartSkill(performer,target);
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target,blindRatio,blindLastTime));
    }
    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,int blindRatio, int blindLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);

        performer._battleManager.gameManager.showSkillCameraEffect();
        // The effect plays at the target's EffectPlayPos, not at the cast center.
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalLightning(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " cause blind to "+target.name);
        // Blinding an already blind target overwrites both its remaining turns and its degree.
        target._currentBlindState = SDConstants.BlindType.Blind;
        target.blindStateLastTimes = blindLastTime;
        target.blindDegree = blindRatio;
        target.showBlindState();
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Never chosen by auto battle; it only fires when started directly.
        return false;
    }
}
