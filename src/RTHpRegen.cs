/*
 * Adds a timed HP-regeneration bonus to one target. StartSkill spends MP and uses a fixed bonus of
 * 10 with a counter of 3; PotionStartSkill takes both values from the caller without MP cost. Both
 * pass the isProcessing check into IEStartSkill. IEStartSkill plays the cast animation and the
 * local heal effect, raises the target's per-turn regen and sets the state counter, then calls
 * IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTHpRegen : SDBasicSkillController {
   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      StartCoroutine (IEStartSkill (performer, target, new Number ("10"), 3));
   }

   public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target, Number hpRegen, int hpRegenLastTimes) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      StartCoroutine (IEStartSkill (performer, target, hpRegen, hpRegenLastTimes));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, Number hpRegen, int hpRegenLastTimes) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal (target.EffectPlayPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      Debug.Log (performer.name + " hp regen " + hpRegen + " to " + target.name);
      target.showHpAddState ();
      target._currentHpAddState = SDConstants.HpAddType.AddHp;
      // The bonus is added to the current per-turn regen, so repeated casts stack, for example 5
      // plus 10 gives 15.
      target.setUnitHpRegen (target.getUnitHPRegenPerTurn () + hpRegen);
      // The counter is overwritten rather than extended.
      target.hpAddStateLastTimes = hpRegenLastTimes;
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
