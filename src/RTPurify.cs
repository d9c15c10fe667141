/// <summary>
/// 净化技能.
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 净化技能 is started by StartSkill, which passes the isProcessing guard, spends MP and runs
/// IEStartSkill; that coroutine may cleanse the target's states, then damages every unit in
/// allEnermyUnits and finishes through IEWaitForShortEnd.
/// </summary>
public class RTPurify : SDBasicSkillController
{
	public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill (performer, target);
		// base.StartSkill runs before this guard, so a repeat call during a running skill still
		// reaches the base method but spends no MP and starts no second coroutine.
		if (isProcessing)
		{
			return;
		}
		isProcessing = true;
		isUsed = true;
		performer._mpController.consumeMp (ConsumeMpPerTime);

		StartCoroutine (IEStartSkill (performer, target)); 
	}
	public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
		yield return new WaitForSeconds (castLastTime);

		performer._battleManager.gameManager.showSkillCameraEffect ();
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPurify (performer._battleManager.skilCastCenterPos.position);
		yield return new WaitForSeconds (effectLastTime);
		performer._battleManager.gameManager.hideSkillCameraEffect ();
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		// Random.Range(0, 100) on ints yields 0 to 99 and the test is <=, so level L passes on
		// values up to L*20: level 1 passes 21 of 100 values, level 5 or higher always passes.
		if (checkIfPurify (performer, target)) {
			Debug.Log (performer.name + " purify " + target.name);
			target.PurifyStates ();
		}
		yield return new WaitForSeconds (skillLastTime);

		// The damage is rolled only after the purify step and its wait. Every enemy gets the same
		// value and the current isCausedCriDmg, which damageCaused in this class never sets.
		Number damage = damageCaused (performer, target);
		Debug.Log (performer.name + " purify cause " + damage +" damage to all enemies");
		List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
		foreach (var item in units) {
			item._hpController.isCriDmg = isCausedCriDmg;
			item._hpController.getDamaged (damage, true);
		}
		StartCoroutine (IEWaitForShortEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public Number damageCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		Number reval;
		// Example: MG damage 100 and MG rate 50 give 100 * 150 / 100 * 0.8 = 120; a result of zero
		// or less becomes 1.
		reval = (performer.getUnitMGDamage() * (100 + performer.getUnitMGRate()) / 100f) * 0.8f;

		if (reval <= Number.Zero)
			reval = new Number ("1");
		return reval;
	}
	public bool checkIfPurify (SDBattleUnit performer, SDBattleUnit target)
	{
		if (Random.Range (0, 100) <= performer.getUnitLEVEL () * 20) {
			return true;
		}
		return false;
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		// Any remaining hero at or below 60% of max HP blocks auto-release; with no remaining
		// heroes the loop is skipped and the result is true.
		foreach (var item in this._apController._battleManager.remainingHeroUnits) {
			if (item._hpController.CurrentHp <= item._hpController.MaxHp * 0.6f ) {
				return false;
			}
		}
		return true;
	}

}
