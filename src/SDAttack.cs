/*
 * Performs a basic attack. StartSkill rejects reentry through isProcessing, marks the skill used
 * and starts the IEStartSkill coroutine. The coroutine walks the performer to the target unless
 * its model is a final boss, then plays the attack animation and a sound. It applies damage from
 * damageCaused, clears that damage on a blind miss and reflects part of it back to the performer.
 * It then holds the pose, returns to idle, walks back, and hands off to IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDAttack : SDBasicSkillController
{
	public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill(performer, target);

		// base.StartSkill has already run by this point, so a call that is ignored here still
		// reaches the base logic.
		if(isProcessing)
		{
			return;
		}
		else
		{
			isProcessing = true;
		}

		isUsed = true;
		StartCoroutine(IEStartSkill(performer, target));
	}

	public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		// 移动
		if(!performer.unit_character_model._currentCharacterModel.isFinalBossModel)
		{
			performer.playMoveTowardAnimation(target.transform.position);
			yield return new WaitForSeconds(moveTowardAndBackTime);
		}


		//============================//
		// 播放攻击动画
		//============================//
		if(performer._battleUnitType == SDConstants.CharacterType.Enemy)
		{
			performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK_ENEMY, false);
		}
		else
		{
			performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
		}
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(18);
		// Waiting the animation length minus hitTime makes damage land hitTime before the
		// animation ends. The remaining hitTime is waited out after the hit.
		yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);


		//============================//
		// 造成伤害
		//============================//
		Number damage = damageCaused(performer,target);
		//miss判定
		if(performer._currentBlindState == SDConstants.BlindType.Blind && ifMeetProbability((float)performer.blindDegree/100.0f))
		{
			// blindDegree is a percentage, so 30 is passed to ifMeetProbability as 0.3 and can
			// wipe out the whole hit.
			damage = Number.Zero;
		}

		Debug.Log(performer.name + " cause " + damage + " damage to " + target.name);
		// The crit flag set inside damageCaused for this hit is copied over before getDamaged
		// runs.
		target._hpController.isCriDmg = isCausedCriDmg;
		Number hpBeforeHit = target._hpController.CurrentHp;
		target._hpController.getDamaged(damage,true);


		//============================//
		// 反伤
		//============================//
		if(target.getUnitDmgReflection() != 0)
		{
			// CurrentHp is read before getDamaged above. For example, damage 200, HP 500 and
			// reflection 20 send back 40.
			Number reflectionDamage = (damage <  hpBeforeHit ? damage : hpBeforeHit)
				* (float)target.getUnitDmgReflection()/100.0f;
			// Reflected damage goes through getExtraDamaged and only when it is positive.
			if(reflectionDamage > Number.Zero)
			{
				performer._hpController.getExtraDamaged(reflectionDamage,true);
			}
		}


		//============================//
		// 保持当前动画一段时间
		//============================//
		yield return new WaitForSeconds(hitTime);
		yield return new WaitForSeconds(skillLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

		//============================//
		// 移动
		//============================//
		if(!performer.unit_character_model._currentCharacterModel.isFinalBossModel)
		{
			performer.playMoveBackAnimation();
			yield return new WaitForSeconds(moveTowardAndBackTime);
		}

		// IEWaitForEnd runs as a separate coroutine once the performer is back in place.
		StartCoroutine(IEWaitForEnd(performer));
	}

	public override void EndSkill()
	{
		base.EndSkill();
	}

	public Number damageCaused (SDBattleUnit performer, SDBattleUnit target)
	{
		// The base damage is STR. Random.Range with ints returns 0 to 99, so a CRI of 25 crits on
		// 25 of the 100 values. A CRIDmg of 50 then turns 200 into 300.
		Number damage = performer.getUnitSTR();
		isCausedCriDmg = false;

		//暴击判定
		if(Random.Range(0,100) < performer.getUnitCRI())
		{
			isCausedCriDmg = true;
			damage = damage * (float)(100 + performer.getUnitCRIDmg())/100.0f;
		}

		//攻击伤害
		Number finalDamage = damage;

		// A non-positive result is raised to 1. The invisibility check comes after this, so an
		// invisible target still takes 0.
		if(finalDamage <= Number.Zero)
		{
			finalDamage = new Number("1");
		}

		//隐身
		if(target.isInvisibleToEnemy)
		{
			finalDamage = Number.Zero;
		}

		return finalDamage;
	}

	public override bool isSkillMeetConditionToAutoRelease()
	{
		// A basic attack is always allowed to be released automatically.
		return true;
	}
}
