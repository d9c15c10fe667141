/*
 * Hits one target with a projectile based on doubled strength. StartSkill spends MP and rolls
 * damage up front with damageCaused, which also sets isCausedCriDmg. PotionStartSkill takes the
 * damage from the caller and costs no MP. Both pass the isProcessing check into IEStartSkill,
 * which plays the cast and the bullet, applies the damage with the current crit flag and calls
 * IEWaitForEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTHeavenSword : SDBasicSkillController {

   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      // Damage is rolled before any animation wait, so the stats at cast time decide the hit.
      Number damage = damageCaused (performer, target);
      StartCoroutine (IEStartSkill (performer, target, damage));
   }

   public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target, Number damage) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      StartCoroutine (IEStartSkill (performer, target, damage));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, Number damage) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      performer.playBulletCastAnimation (bullet, performer.transform.position, target.transform.position);
      yield return new WaitForSeconds (bulletLastTime);
      Debug.Log (performer.name + "heaven sword cause " + damage + " damage to " + target.name);
      // isCausedCriDmg is set by damageCaused in StartSkill. The potion path does not roll, so the
      // flag keeps whatever value an earlier roll left.
      target._hpController.isCriDmg = isCausedCriDmg;
      target._hpController.getDamaged (damage, true);
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public Number damageCaused (SDBattleUnit performer, SDBattleUnit target) {
      // The base is twice STR before any crit: STR 100 gives 200, and a crit with CRIDmg 50 gives
      // 200 * 150 / 100 = 300.
      Number damage = performer.getUnitSTR () * 2f;
      isCausedCriDmg = false;
      if (UnityEngine.Random.Range (0, 100) < performer.getUnitCRI ()) {
         isCausedCriDmg = true;
         damage = damage * (100 + performer.getUnitCRIDmg ()) / 100f;
      }
      Number finalDamage = damage;
      // Results at or below zero become 1.
      if (finalDamage <= Number.Zero) {
         finalDamage = new Number ("1");
      }
      return finalDamage;
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      bool hasHeroDead = false;
      // Scans all heroes, dead or alive. Any dead hero becomes _autoBattleTarget and auto-release
      // is refused, so automatic use only passes while no hero in the list is dead.
      foreach (SDBattleUnit hero in _apController._battleManager.allHeroUnits) {
         if (hero.isDead) {
            hasHeroDead = true;
            _autoBattleTarget = hero;
            break;
         }
      }
      return !hasHeroDead;
   }
}
