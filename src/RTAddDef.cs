/*
 * Applies a defense buff through a timed coroutine. StartSkill pays MP and derives the value from
 * the performer, while PotionStartSkill takes ready values and has no MP cost. Both set
 * isProcessing so a repeat start is ignored while it is set, and both run IEStartSkill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTAddDef : SDBasicSkillController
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

        // Scales the performer's base defense by 10% per level: originalDEF 50 at level 3 gives
        // 50/100*130 = 65, which the target receives through setUnitDEF.
        int def = Mathf.RoundToInt(performer.originalDEF / 100f*(100+10*performer.getUnitLEVEL()));
        int defLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, def, defLastTime));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int def, int defLastTime)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target, def, defLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int def, int defLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBlock(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
		target.showShield();
        Debug.Log(performer.name + " add def to " + target.name);
        // The defense state and stats change only after both waits, so the buff lands when the
        // effect finishes.
        target._currentDefenseState = SDConstants.DefenseType.Defense;
        target.setUnitDEF(def);
        target.defenseStateLastTimes = defLastTime;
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
