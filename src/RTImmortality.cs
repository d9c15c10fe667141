/*
 * Puts one target into the rage state with raised strength and magic damage. StartSkill spends MP
 * and fixes the duration at 3, then launches IEStartSkill. IEStartSkill plays the cast animation
 * and the bless effect, sets the rage state, writes the boosted stats and the duration counter,
 * and calls IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTImmortality : SDBasicSkillController {

   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      int strLastTime = 3;
      StartCoroutine (IEStartSkill (performer, target, strLastTime));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, int strLastTime) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBless (target.EffectPlayPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      target.showRageState ();
      Debug.Log (performer.name + " add 150% str to " + target.name);
      target._currentRageState = SDConstants.RageType.Rage;
      // The boost is taken from originalSTR and originalMgDamage, not the current values, so a
      // recast does not compound: an original STR of 100 always yields 150.
      Number str = target.originalSTR * 3f / 2f;
      Number mgDamage = target.originalMgDamage * 3f / 2f;
      target.setUnitSTR (str);
      target.setUnitMGDamage (mgDamage);
      // The duration counter is replaced on each cast.
      target.rageStateLastTimes = strLastTime;
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForShortEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      bool result = true;
      // Returns true when no remaining hero is in rage. At the first raging hero the scan stops
      // and the result comes from ifMeetProbability with 0.5.
      foreach (SDBattleUnit hero in _apController._battleManager.remainingHeroUnits) {
         if (hero._currentRageState == SDConstants.RageType.Rage) {
            if (ifMeetProbability (0.5f)) {
               result = true;
            } else {
               result = false;
            }
            break;
         }
      }
      return result;
   }
}
