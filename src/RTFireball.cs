/*
 * Casts a fireball at a single target. StartSkill blocks re-entry, spends MP and launches
 * IEStartSkill. IEStartSkill plays the cast animation, sends the bullet from performer to target
 * and computes magic damage with damageCaused after the bullet wait. It then applies the damage to
 * the target, returns the model to idle and calls IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTFireball : SDBasicSkillController {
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
      // Damage is computed only after the bullet wait, so it uses the performer's stats at impact
      // rather than at cast.
      Number damage = damageCaused (performer, target);
      Debug.Log (performer.name + " fireball cause " + damage + " damage to all enemies");
      target._hpController.getDamaged (damage, true);
      yield return new WaitForSeconds (skillLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      StartCoroutine (IEWaitForEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public Number damageCaused (SDBattleUnit performer, SDBattleUnit target) {
      // Magic damage is scaled by MGRate as a percentage, so MGDamage 80 and MGRate 25 give 80 *
      // 125 / 100 = 100. There is no crit roll.
      Number damage = performer.getUnitMGDamage () * (100 + performer.getUnitMGRate ()) / 100f;
      // Results at or below zero become 1.
      if (damage <= Number.Zero) {
         damage = new Number ("1");
      }
      return damage;
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Auto-release is left to ifMeetProbability with 0.1 and ignores the battle state.
      return ifMeetProbability (0.1f);
   }
}
