/*
 * A melee strike at twice STR: the performer moves to the target, plays the attack, deals damage
 * with a crit roll, then goes idle and moves back. StartSkill passes the shared isProcessing
 * guard, spends MP and starts IEStartSkill, which orders these steps with waits and ends through
 * IEWaitForEnd. The skill is never picked for auto-release.
 */
using UnityEngine;
using System.Collections;

public class RTRage : SDBasicSkillController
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
		// The hit lands hitTime before the attack animation's length runs out, and the hitTime
		// wait after the hit completes it.
		yield return new WaitForSeconds (SDConstants.AnimTime_ATTACK - hitTime);
		// Damage is rolled at the hit, so the isCausedCriDmg copied to the target on the next
		// lines comes from this roll.
		Number damage = damageCaused (performer, target);
		Debug.Log (performer.name + "rage cause " + damage +" damage to " + target.name);
		target._hpController.isCriDmg = isCausedCriDmg;
		target._hpController.getDamaged (damage, true);
		yield return new WaitForSeconds (hitTime);
		yield return new WaitForSeconds (skillLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (moveTowardAndBackTime);
		StartCoroutine (IEWaitForEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public Number damageCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		Number damage = performer.getUnitSTR () * 2f ;
		isCausedCriDmg = false;
		// Random.Range(0, 100) gives 0 to 99 and the test is strict, so CRI is a percent chance.
		// Example: STR 50 gives 100 damage, or 150 on a crit with CRIDmg 50.
		if (Random.Range (0, 100) < performer.getUnitCRI ()) {
			isCausedCriDmg = true;
			damage = damage * (float)(100 + performer.getUnitCRIDmg ()) / 100f;
		}
		Number reval = damage;
		if (reval <= Number.Zero)
			reval = new Number ("1");
		return reval ;
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return false;
	}
}
