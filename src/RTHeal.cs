/*
 * Heals one target. StartSkill spends MP and computes the amount from the performer's magic stats;
 * PotionStartSkill skips the MP cost and takes the amount from the caller. Both pass the same
 * isProcessing check and share IEStartSkill. IEStartSkill plays the cast animation and a local
 * heal effect at the target, adds the HP and calls IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTHeal : SDBasicSkillController {
   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      // The heal amount is fixed here, before any animation wait, so stat changes during the cast
      // do not alter it.
      Number healVal = healValCaused (performer, target);
      StartCoroutine (IEStartSkill (performer, target, healVal));
   }

   /// <summary>
   /// On the potion path no MP is consumed and healVal is used exactly as given, with no scaling.
   /// </summary>
   public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target, Number healVal) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      StartCoroutine (IEStartSkill (performer, target, healVal));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, Number healVal) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal (target.EffectPlayPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      Debug.Log (performer.name + " heal cause " + healVal + " to " + target.name);
      target._hpController.addHp (healVal);
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForShortEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public Number healValCaused (SDBattleUnit performer, SDBattleUnit target) {
      // The heal equals the scaled magic damage with no reduction: MGDamage 50 and MGRate 40 give
      // 50 * 140 / 100 = 70.
      Number damage = performer.getUnitMGDamage () * (100 + performer.getUnitMGRate ()) / 100f;
      Number healVal = damage;
      return healVal;
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Returns true at the first remaining hero at or below 40 percent of max HP and makes that
      // hero the auto-battle target. If no hero qualifies, it returns false.
      foreach (SDBattleUnit hero in _apController._battleManager.remainingHeroUnits) {
         if (hero._hpController.CurrentHp <= hero._hpController.MaxHp * 0.4f) {
            _autoBattleTarget = hero;
            return true;
         }
      }
      return false;
   }
}
