/*
 * Adds a timed MP-regeneration bonus to one target. StartSkill spends MP and uses 10 per turn with
 * a counter of 3; PotionStartSkill takes both values as ints from the caller without MP cost.
 * IEStartSkill plays the cast animation and the add-MP effect, raises the target's per-turn MP
 * regen, sets the state counter and calls IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTMpRegen : SDBasicSkillController {
   public override void StartSkill (SDBattleUnit performer, SDBattleUnit target) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      performer._mpController.consumeMp (ConsumeMpPerTime);
      StartCoroutine (IEStartSkill (performer, target, 10, 3));
   }

   public void PotionStartSkill (SDBattleUnit performer, SDBattleUnit target, int mpRegen, int mpRegenLastTimes) {
      base.StartSkill (performer, target);
      if (isProcessing) {
         return;
      }
      isProcessing = true;
      isUsed = true;
      StartCoroutine (IEStartSkill (performer, target, mpRegen, mpRegenLastTimes));
   }

   public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, int mpRegen, int mpRegenLastTimes) {
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
      yield return new WaitForSeconds (castLastTime);
      // The effect plays at the battle's cast center, not at the target.
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalAddMp (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      target.showMpAddState ();
      Debug.Log (performer.name + " mp regen " + mpRegen + " to " + target.name);
      target._currentMpAddState = SDConstants.MpAddType.AddMp;
      // The int bonus is turned into a Number through its decimal string and added to the current
      // regen, so casts stack, for example 4 plus 10 gives 14.
      target.setUnitMpRegen (target.getUnitMPRegenPerTurn () + new Number (string.Empty + mpRegen));
      // The duration counter is replaced, not added to.
      target.mpAddStateLastTimes = mpRegenLastTimes;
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
