/*
 * Deals magic damage to every unit in allEnermyUnits after a cast animation, the skill camera
 * effect and a lightning effect. StartSkill spends MP and computes damage from the performer's MG
 * stats. PotionStartSkill takes the damage from the caller, passes a null target to the base and
 * spends no MP. IEStartSkill needs no target and ends through IEWaitForEnd.
 */
using UnityEngine;
using System.Collections;

public class RTStorm : SDBasicSkillController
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

		// The target is passed in but damageCaused does not read it.
		Number damage = damageCaused (performer, target);
		StartCoroutine (IEStartSkill (performer, damage)); 
    }
	public void PotionStartSkill (SDBattleUnit performer, Number damage)
	{
		base.StartSkill (performer, null);
		if (isProcessing)
		{
			return;
		}
		isProcessing = true;
		isUsed = true;
		StartCoroutine (IEStartSkill (performer, damage)); 
    }
	public IEnumerator IEStartSkill (SDBattleUnit performer, Number damage)
	{
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
		yield return new WaitForSeconds (castLastTime);
		performer._battleManager.gameManager.showSkillCameraEffect ();
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (performer._battleManager.skilCastCenterPos.position);
		yield return new WaitForSeconds (effectLastTime);
		// The camera effect is hidden only after effectLastTime, so it frames the whole lightning
		// effect.
		performer._battleManager.gameManager.hideSkillCameraEffect ();
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		Debug.Log (performer.name + " storm cause " + damage +" damage to all enemies");
		System.Collections.Generic.List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
		foreach (var item in units) {
			// No crit flag is written on the enemies here before each hit.
			item._hpController.getDamaged (damage, true);
		}
		yield return new WaitForSeconds (skillLastTime);
		StartCoroutine (IEWaitForEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public Number damageCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		// Example: MG damage 100 with MG rate 20 gives 100 * 120 * 0.75 / 100 = 90; zero or less
		// becomes 1.
		Number damage = performer.getUnitMGDamage () * (100 + performer.getUnitMGRate ()) * 0.75f/ 100f;
		Number reval = damage;
		if (reval <= Number.Zero)
			reval = new Number ("1");
		return reval ;
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		// Auto-release needs at least three remaining enemies.
		if (this._apController._battleManager.remainingEnermyUnits.Count > 2) {
			return true;
		}
		return false;
	}
}
