/*
 * Revives a target with given HP and MP amounts after a cast animation and effect. StartSkill
 * spends MP and restores half the target's max HP with no MP. PotionStartSkill takes both amounts
 * from the caller and spends no MP. Both share the isProcessing guard and IEStartSkill, which
 * calls target.revive and ends through IEWaitForShortEnd.
 */
using UnityEngine;
using System.Collections;

public class RTRevive : SDBasicSkillController
{
	public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill (performer, target);
		if (isProcessing)
		{
			return;
		}
		isProcessing = true;
		isUsed = true;
		performer._mpController.consumeMp (ConsumeMpPerTime);
		// The heal amount is fixed here from the target's current max HP, before any of the cast
		// waits.
		Number healVal = healValCaused (performer, target);
		StartCoroutine (IEStartSkill (performer, target, healVal, Number.Zero)); 
	}
	public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target,Number healHpVal,Number healMpVal)
	{
		base.StartSkill (performer, target);
		if (isProcessing)
		{
			return;
		}
		isProcessing = true;
		isUsed = true;
		StartCoroutine (IEStartSkill (performer, target, healHpVal, healMpVal)); 
    }
	public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target,Number healHpVal,Number healMpVal)
	{
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
		yield return new WaitForSeconds (castLastTime);

		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive (performer._battleManager.skilCastCenterPos.position);
		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		Debug.Log  (performer.name + " revive hpAdd " + healHpVal + "and mpAdd" + healMpVal + " to " + target.name );
		target.revive (healHpVal,healMpVal);
		yield return new WaitForSeconds (skillLastTime);
		StartCoroutine (IEWaitForShortEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public Number healValCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		// Example: a max HP of 300 gives 150 HP back.
		Number  hpBack = target._hpController.MaxHp / 2f;
		return hpBack;
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		bool isDeadHero = false;
		// Only the first dead hero in allHeroUnits order becomes _autoBattleTarget; if no hero is
		// dead, that field is left as it was and the result is false.
		foreach (SDBattleUnit item in this._apController._battleManager.allHeroUnits) {
			if (item.isDead==true) {
				isDeadHero = true;
				_autoBattleTarget = item;
				break;
			}
		}
		return isDeadHero;
	}
}
