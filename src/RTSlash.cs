/*
 * A melee slash at 1.5 times STR with a crit roll, played as approach, attack, hit, idle and
 * return. StartSkill spends MP and rolls the damage up front. PotionStartSkill takes the damage
 * from the caller and spends no MP. Both pass the value into IEStartSkill, which applies it at the
 * hit and ends through IEWaitForEnd.
 */
using UnityEngine;
using System.Collections;

public class RTSlash : SDBasicSkillController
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

		// Rolling before the coroutine starts means isCausedCriDmg is already set when the hit
		// copies it to the target.
		Number damage = damageCaused (performer, target);
		StartCoroutine (IEStartSkill (performer, target, damage)); 
	}
	/// <summary>
	/// This path does not call damageCaused, so the crit flag copied at the hit is whatever
	/// isCausedCriDmg last held.
	/// </summary>
	public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target, Number damage)
	{
		base.StartSkill (performer, target);
		if (isProcessing)
		{
			return;
		}
		isProcessing = true;
		isUsed = true;
		StartCoroutine (IEStartSkill (performer, target, damage)); 
    }
	public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, Number damage)
	{
		performer.playMoveTowardAnimation (target.transform.position);
		yield return new WaitForSeconds (moveTowardAndBackTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_ATTACK, false);
		yield return new WaitForSeconds (SDConstants.AnimTime_ATTACK - hitTime);
		Debug.Log (performer.name + "slash cause " + damage +" damage to " + target.name);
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
		// Example: STR 40 gives 60, or 90 on a crit with CRIDmg 50; zero or less becomes 1.
		Number damage = performer.getUnitSTR () * 1.5f;
		isCausedCriDmg = false;
		if (Random.Range (0, 100) < performer.getUnitCRI ()) {
			isCausedCriDmg = true;
			damage = damage * (float)(100 + performer.getUnitCRIDmg ()) / 100f;
		}
		Number reval =  damage ;
		if (reval <= Number.Zero)
			reval = new Number ("1");
		return reval ;
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return ifMeetProbability(0.5f);
	}
}
