/*
 * Poisons every enemy without a direct hit. StartSkill spends MP and uses a poison damage of 10
 * for the performer's level minus one turns; PotionStartSkill takes both values from the caller,
 * costs no MP and has no target. IEStartSkill plays the cast animation and poison effect, writes
 * the poison state, damage and counter onto each enemy, then calls IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTPoisonAll : SDBasicSkillController {

   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      Number damage = new Number ("10");
      // Level 5 gives 4 turns, and level 1 gives 0.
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
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      Debug.Log (performer.name + " poison to all.");
      // Iterates allEnermyUnits rather than remainingEnermyUnits and checks no immunity, so every
      // listed enemy gets the poison state.
      foreach (SDBattleUnit hero in performer._apController._battleManager.allEnermyUnits) {
         hero._currentHealthState = SDConstants.HealthType.Poisoning;
         hero.setPoisonDamage (damage);
         // Each enemy's duration counter is replaced on every cast.
         hero.healthStateLastTimes = damageLastTime;
         hero.showUnhealthState ();
      }
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForShortEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Never auto-released.
      return false;
   }

}
