/*
 * Grants a rage buff that raises a target's STR after a cast animation and bless effect.
 * StartSkill pays MP and computes the bonus, PotionStartSkill takes a given bonus with no MP cost,
 * and both run IEStartSkill under the isProcessing guard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTAddStr : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);
        // The bonus is 120% of the target's own base STR, not the performer's: originalSTR 50
        // gives 60.
        Number str = (target.originalSTR * 120f) / 100f;
        Number mgDamage = (target.originalMgDamage * 120f) / 100f;
        int strLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, str, strLastTime));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, Number str, int strLastTime)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target, str, strLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, Number str, int strLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBless(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
		target.showRageState();
        Debug.Log(performer.name + " add str to " + target.name);
        target._currentRageState = SDConstants.RageType.Rage;
        // The bonus is added to the current STR, so a target at 50 with a bonus of 60 ends at 110.
        target.setUnitSTR(target.getUnitSTR()+str);
        target.rageStateLastTimes = strLastTime;
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

	/// <summary>
	/// Returns false in every case, so this skill never meets the auto-release condition.
	/// </summary>
	public override bool isSkillMeetConditionToAutoRelease(){
		return false;
	}
}
