/*
 * Tries to hide a target from enemies. StartSkill blocks re-entry, spends MP and launches
 * IEStartSkill, which plays the cast animation and a local hide effect. On a successful roll the
 * target is marked hidden with a counter of 2; otherwise getDamaged is called with zero. The
 * coroutine ends with IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTHide : SDBasicSkillController {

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
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHide (target.EffectPlayPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      // MP was already spent in StartSkill, so a failed roll still costs it. The roll is delegated
      // to ifMeetProbability with 0.6.
      if (ifMeetProbability (0.6f)) {
         target.showHideState ();
         Debug.Log (performer.name + " hide " + target.name);
         target._currentHideState = SDConstants.HideType.Hide;
         target.isInvisibleToEnemy = true;
         target.hideStateLastTimes = 2;
      } else {
         // A failed hide is reported through a zero-damage getDamaged call on the target.
         target._hpController.getDamaged (Number.Zero, true);
      }
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForShortEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      // Always false, so the auto-battle check never selects this skill.
      bool result = false;
      return result;
   }
}
