/*
 * Casts a fire arrow that hits every unit in the enemy list with one shared damage roll.
 * StartSkill blocks a second start while a cast is running, spends MP and launches IEStartSkill.
 * IEStartSkill plays the cast animation, the camera effect and the fire effect, computes damage
 * once with damageCaused, applies it to each enemy and then hands off to IEWaitForEnd.
 * damageCaused stores its crit outcome in isCausedCriDmg, and that flag is copied onto each
 * enemy's HP controller before the hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTFireArrow : SDBasicSkillController {
   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      // base.StartSkill runs before this check, so it still executes on a call that is then
      // dropped because a cast is already in progress.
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
      performer._battleManager.gameManager.showSkillCameraEffect ();
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectFireArrow (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer._battleManager.gameManager.hideSkillCameraEffect ();
      // Damage is rolled once, after the effect wait, so every enemy takes the same amount and
      // shares the same crit outcome.
      Number damage = damageCaused (performer, target);
      Debug.Log (performer.name + " fire arrow cause " + damage + " damage to all enemies");
      List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
      for (int i = 0; i < units.Count; i++) {
         SDBattleUnit unit = units[i];
         unit._hpController.isCriDmg = isCausedCriDmg;
         unit._hpController.getDamaged (damage, true);
      }
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public Number damageCaused (SDBattleUnit performer, SDBattleUnit target) {
      Number damage = performer.getUnitSTR ();
      isCausedCriDmg = false;
      // Random.Range with ints excludes the upper bound and gives 0 to 99, so a CRI of 25 crits on
      // 0 to 24, a 25 percent chance. With STR 200 and CRIDmg 50 a crit gives 200 * 150 / 100 =
      // 300.
      if (UnityEngine.Random.Range (0, 100) < performer.getUnitCRI ()) {
         isCausedCriDmg = true;
         damage = damage * (100 + performer.getUnitCRIDmg ()) / 100f;
      }
      Number finalDamage = damage;
      // Any result at or below zero is raised to 1, so a hit never deals less than 1.
      if (finalDamage <= Number.Zero) {
         finalDamage = new Number ("1");
      }
      return finalDamage;
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Auto-release needs at least five remaining enemies; with four or fewer this returns false.
      if (_apController._battleManager.remainingEnermyUnits.Count >= 5) {
         return true;
      }
      return false;
   }
}
