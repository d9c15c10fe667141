/*
 * Hits one target with a strength-based projectile worth 1.5 times a plain hit. StartSkill blocks
 * re-entry, spends MP and launches IEStartSkill. IEStartSkill plays the cast animation and the
 * bullet, then computes damage after impact. It copies the crit flag to the target, applies the
 * damage and calls IEWaitForEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTPunish : SDBasicSkillController {
   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      StartCoroutine (IEStartSkill (performer, target));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      performer.playBulletCastAnimation (bullet, performer.transform.position, target.transform.position);
      yield return new WaitForSeconds (bulletLastTime);
      Debug.Log (performer.name + " punish an enemy");
      List<SDBattleUnit> units = performer._apController._battleManager.remainingEnermyUnits;
      // Damage is rolled at impact, after the bullet wait, and damageCaused does not read its
      // target argument.
      Number damage = damageCaused (performer, null);
      target._hpController.isCriDmg = isCausedCriDmg;
      target._hpController.getDamaged (damage, true);
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public Number damageCaused (SDBattleUnit performer, SDBattleUnit target) {
      Number damage = performer.getUnitSTR ();
      isCausedCriDmg = false;
      // A roll from 0 to 99 that is below CRI is a crit and scales the damage by (100 + CRIDmg) /
      // 100.
      if (UnityEngine.Random.Range (0, 100) < performer.getUnitCRI ()) {
         isCausedCriDmg = true;
         damage = damage * (100 + performer.getUnitCRIDmg ()) / 100f;
      }
      // The 1.5 factor applies after the crit. STR 100 with a crit and CRIDmg 50 gives 150 and
      // then 225; without a crit it gives 150.
      Number finalDamage = damage * 1.5f;
      // Results at or below zero become 1.
      if (finalDamage <= Number.Zero) {
         finalDamage = new Number ("1");
      }
      return finalDamage;
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // The condition always passes, whatever the battle state.
      return true;
   }
}
