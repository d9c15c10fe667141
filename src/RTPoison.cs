/*
 * Hits one target and leaves it poisoned. StartSkill spends MP, rolls a strength-based hit with
 * damageCaused, sets the poison per tick to half that hit and sets the duration to 1.
 * PotionStartSkill takes all three values from the caller and costs no MP. IEStartSkill plays the
 * cast animation and poison effect, applies the direct hit, then sets the poison state, damage and
 * counter before calling IEWaitForEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTPoison : SDBasicSkillController {

   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      Number damage = damageCaused (performer, target);
      int damageLastTime = 1;
      // STR 100 with no crit gives a hit of 100 and poison of 50. With a crit and CRIDmg 100 the
      // hit is 200 and the poison 100.
      StartCoroutine (IEStartSkill (performer, target, damage, damage / 2f, damageLastTime));
   }

   public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target, Number damage, Number posionDamage, int damageLastTime) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      // The potion path does not roll, so isCausedCriDmg keeps whatever value an earlier roll
      // left.
      StartCoroutine (IEStartSkill (performer, target, damage, posionDamage, damageLastTime));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, Number damage, Number posionDamage, int damageLastTime) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      // The direct hit lands before the poison state, damage and counter are written.
      target._hpController.getDamaged (damage, true);
      Debug.Log (performer.name + " poison to " + target.name);
      target._currentHealthState = SDConstants.HealthType.Poisoning;
      target._hpController.isCriDmg = isCausedCriDmg;
      target.setPoisonDamage (posionDamage);
      // The duration counter is replaced rather than extended.
      target.healthStateLastTimes = damageLastTime;
      target.showUnhealthState ();
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForEnd (performer));
   }

   public Number damageCaused (SDBattleUnit performer, SDBattleUnit target) {
      Number damage = performer.getUnitSTR ();
      isCausedCriDmg = false;
      // This uses the same crit rule as the other strength skills: a roll from 0 to 99 that is
      // below CRI is a crit, and the multiplier is (100 + CRIDmg) / 100.
      if (UnityEngine.Random.Range (0, 100) < performer.getUnitCRI ()) {
         isCausedCriDmg = true;
         damage = damage * (100 + performer.getUnitCRIDmg ()) / 100f;
      }
      Number finalDamage = damage;
      // Results at or below zero become 1, so the poison from StartSkill is at least 0.5.
      if (finalDamage <= Number.Zero) {
         finalDamage = new Number ("1");
      }
      return finalDamage;
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Auto-release is left to ifMeetProbability with 0.5.
      return ifMeetProbability (0.5f);
   }
}
