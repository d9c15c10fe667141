/*
 * A melee sneak attack that subtracts the target's DEF, scales the rest by 1.5, and heals the
 * performer by half the damage once it has moved back. It uses the shared guard, MP cost and
 * approach-attack-return coroutine, ends through IEWaitForEnd, and is picked for auto-release with
 * ifMeetProbability(0.4f).
 */
using UnityEngine;
using System.Collections;

public class RTSneak : SDBasicSkillController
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
		StartCoroutine (IEStartSkill (performer, target)); 
	}
	public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		performer.playMoveTowardAnimation (target.transform.position);
		yield return new WaitForSeconds (moveTowardAndBackTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_ATTACK, false);
		yield return new WaitForSeconds (SDConstants.AnimTime_ATTACK - hitTime);
		Number damage = damageCaused (performer, target);
		Debug.Log (performer.name + "sneak cause " + damage +" damage to " + target.name);
		// The target's crit flag is set to false here even when damageCaused rolled a crit.
		target._hpController.isCriDmg = false;
		target._hpController.getDamaged (damage, true);
		yield return new WaitForSeconds (hitTime);
		yield return new WaitForSeconds (skillLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		performer.playMoveBackAnimation ();

		yield return new WaitForSeconds (moveTowardAndBackTime);
		// The heal uses the same damage value, applied only after the return move. Example: 105
		// damage heals 52.5.
		performer._hpController.addHp (damage / 2f);
		StartCoroutine (IEWaitForEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public Number damageCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		Number damage = performer.getUnitSTR ();
		// Only the crit branch writes isCausedCriDmg.
		if (Random.Range (0, 100) < performer.getUnitCRI ()) {
			isCausedCriDmg = true;
			damage = damage * (float)(100 + performer.getUnitCRIDmg ()) / 100f;
		}
		// DEF is turned into a Number by string concatenation.
		Number defValue = new Number (string.Empty + target.getUnitDEF ());
		Number reval = damage - defValue;
		if (reval <= Number.Zero)
			reval = new Number ("1");
		// The 1.5 factor comes after the floor of 1. Example: STR 100 against DEF 30 gives 70,
		// then 105; DEF of 100 or more gives 1, then 1.5.
		reval *= 1.5f;
		return reval;
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return ifMeetProbability(0.4f);
	}
}
