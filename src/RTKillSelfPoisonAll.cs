/*
 * Sacrifices the performer to poison every enemy. StartSkill spends MP and sets a poison damage of
 * 10 with a duration of the performer's level minus one; PotionStartSkill takes both values from
 * the caller without MP cost. IEStartSkill plays the camera and poison effects and then deals a
 * very large hit to the performer itself. It then poisons each enemy that is not immune to
 * negative effects and calls IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTKillSelfPoisonAll : SDBasicSkillController {
   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      Number damage = new Number ("10");
      // Level 1 gives a duration of 0, and level 4 gives 3.
      int damageLastTime = performer.getUnitLEVEL () - 1;
      StartCoroutine (IEStartSkill (performer, damage, damageLastTime));
   }

   public void PotionStartSkill (SDBattleUnit performer, Number damage, int damageLastTime) {
      // This skill has no single target, so null is passed to base.StartSkill.
      base.StartSkill (performer, null);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      StartCoroutine (IEStartSkill (performer, damage, damageLastTime));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, Number damage, int damageLastTime) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      performer._battleManager.gameManager.showSkillCameraEffect ();
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer._battleManager.gameManager.hideSkillCameraEffect ();
      // The self-hit lands before any enemy is poisoned and passes false as the second argument,
      // where the enemy hits pass true.
      performer._hpController.getDamaged (new Number ("99999999"), false);
      Debug.Log (performer.name + " poison to all.");
      foreach (SDBattleUnit hero in performer._apController._battleManager.allEnermyUnits) {
         // Immune enemies receive a zero-damage getDamaged call instead of the poison state.
         if (!hero.immuneNegtiveEffect) {
            hero._currentHealthState = SDConstants.HealthType.Poisoning;
            hero.setPoisonDamage (damage);
            // The duration counter is replaced, not added to.
            hero.healthStateLastTimes = damageLastTime;
            hero.showUnhealthState ();
         } else {
            hero._hpController.getDamaged (Number.Zero, true);
         }
      }
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Never auto-released.
      return false;
   }
}
