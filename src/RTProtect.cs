/*
 * Shields every remaining hero. StartSkill blocks re-entry, spends MP and launches IEStartSkill.
 * IEStartSkill plays the cast animation and protect effect, then gives each remaining hero the
 * defense state, a DEF of 40 and a counter of 3 before calling IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTProtect : SDBasicSkillController {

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
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectProtect (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      Debug.Log (performer.name + " protect all knights.");
      foreach (SDBattleUnit hero in performer._apController._battleManager.remainingHeroUnits) {
         hero.showShield ();
         hero._currentDefenseState = SDConstants.DefenseType.Defense;
         // DEF is set to 40 outright rather than added, so the hero's current DEF value is
         // replaced.
         hero.setUnitDEF (40);
         // The counter is reset to 3 on each cast, even for a hero who is already defended.
         hero.defenseStateLastTimes = 3;
      }
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForShortEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      bool result = true;
      // Auto-release only when no remaining hero is in any defense state; the first defended hero
      // stops the scan. An empty hero list gives true.
      foreach (SDBattleUnit he in _apController._battleManager.remainingHeroUnits) {
         if (he._currentDefenseState != SDConstants.DefenseType.NonDefense) {
            result = false;
            break;
         }
      }
      return result;
   }
}
