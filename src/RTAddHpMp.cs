/*
 * Restores HP and/or MP to a target after a cast animation and an effect. StartSkill pays MP and
 * builds the amounts from the performer, PotionStartSkill accepts given amounts with no MP cost,
 * and both run IEStartSkill under the isProcessing guard. isSkillMeetConditionToAutoRelease picks
 * a low-MP hero as the automatic target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTAddHpMp : SDBasicSkillController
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

        // The skill restores MP only: half the performer's STR, so STR 40 yields 20 MP and no HP.
        Number healHp = Number.Zero;
        Number healMp = performer.getUnitSTR()/2f;
        StartCoroutine(IEStartSkill(performer, target, healHp, healMp));
    }
    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, Number healHpVal, Number healMpVal)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target, healHpVal, healMpVal));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, Number healHpVal, Number healMpVal)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        // The MP effect plays only for an MP-only restore; HP-only, both, or neither use the heal
        // effect.
        if (healHpVal == Number.Zero && healMpVal != Number.Zero)
        {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalAddMp(target.EffectPlayPos.position);
        }
        else
        {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal(target.EffectPlayPos.position);
        }
        yield return new WaitForSeconds(effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
		Debug.Log(performer.name + " cause hpAdd " + healHpVal + "and mpAdd"+ healMpVal +" to "
        + target.name);
        // Only positive amounts are applied, so a zero amount is skipped.
        if (healHpVal > Number.Zero)
        {
            target._hpController.addHp(healHpVal);
        }
        if (healMpVal > Number.Zero)
        {
            target._mpController.addMp(healMpVal);
        }

        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public Number healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // Heal is (30 + 5*level)% of the target's max HP, so MaxHp 1000 at level 2 gives 1000*0.40
        // = 400.
        Number healVal = target._hpController.MaxHp * ((30 + 5 * performer.getUnitLEVEL()) / 100f);
        return healVal;
    }

	public override bool isSkillMeetConditionToAutoRelease(){
		// The first remaining hero below 4 MP, in list order, becomes the auto-battle target; an
		// empty list or no such hero returns false.
		foreach(SDBattleUnit unit in _apController._battleManager.remainingHeroUnits){
			if (unit._mpController.CurrentMp < new Number("4")){
				_autoBattleTarget = unit;
				return true;
			}
		}
		return false;
	}
}
