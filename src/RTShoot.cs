/*
 * A ranged shot: cast animation, a bullet from the performer to the target, then damage at twice
 * STR with a crit roll once bulletLastTime has passed. It uses the shared isProcessing guard and
 * MP cost, ends through IEWaitForEnd, and is picked for auto-release with ifMeetProbability(0.5f).
 */
using UnityEngine;
using System.Collections;

public class RTShoot : SDBasicSkillController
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
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);

		yield return new WaitForSeconds (castLastTime);
		// The damage is not tied to the bullet reaching the target. It is applied after a fixed
		// bulletLastTime wait.
		performer.playBulletCastAnimation (bullet, performer.transform.position, target.transform.position);
		yield return new WaitForSeconds (bulletLastTime);
		Number damage = damageCaused (performer, target);
		Debug.Log (performer.name + "shoot cause " + damage +" damage to " + target.name );
		target._hpController.isCriDmg = isCausedCriDmg;
		target._hpController.getDamaged (damage, true);
		yield return new WaitForSeconds (skillLastTime);
		StartCoroutine (IEWaitForEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public Number damageCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		// Example: STR 40 gives 80, or 120 on a crit with CRIDmg 50; zero or less becomes 1.
		Number damage = performer.getUnitSTR () * 2f;
		isCausedCriDmg = false;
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
		return ifMeetProbability(0.5f);
	}
}
