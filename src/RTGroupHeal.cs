/*
 * Heals every remaining hero by one shared amount. StartSkill blocks re-entry, spends MP and
 * launches IEStartSkill. IEStartSkill plays the cast animation and the central heal effect,
 * computes the heal once with healValCaused, adds it to each hero and calls IEWaitForShortEnd. The
 * auto-release check also writes a low-HP hero into _autoBattleTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTGroupHeal : SDBasicSkillController {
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
      PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (performer._battleManager.skilCastCenterPos.position);
      yield return new WaitForSeconds (effectLastTime);
      performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
      Debug.Log (performer.name + " cause gorup heal to all heroes");
      // healValCaused does not read its target argument, so null is passed and every hero receives
      // the same amount.
      Number healVal = healValCaused (performer, null);
      foreach (SDBattleUnit hero in performer._apController._battleManager.remainingHeroUnits) {
        hero._hpController.addHp(healVal);
      }
      yield return new WaitForSeconds (skillLastTime);
      StartCoroutine (IEWaitForShortEnd (performer));
   }

   public override void EndSkill () {
      base.EndSkill ();
   }

   public Number healValCaused (SDBattleUnit performer, SDBattleUnit target) {
      // The heal is 80 percent of scaled magic damage: MGDamage 100 and MGRate 20 give 100 * 120 /
      // 100 = 120, and 120 * 0.8 = 96. Unlike the damage skills, there is no floor of 1.
      Number damage = performer.getUnitMGDamage () * (100 + performer.getUnitMGRate ()) / 100f;
      Number healVal = damage * 0.8f;
      return healVal;
   }

   public override bool isSkillMeetConditionToAutoRelease () {
      bool releaseFlag = false;
      int lowestHpAlliesCount = 0;
      foreach (SDBattleUnit hero in _apController._battleManager.remainingHeroUnits) {
         // A hero counts as low at or below 60 percent of max HP. _autoBattleTarget ends up as the
         // last such hero in list order.
         if (hero._hpController.CurrentHp <= hero._hpController.MaxHp * 0.6f) {
            _autoBattleTarget = hero;
            lowestHpAlliesCount++;
            releaseFlag = true;
         }
      }
      // At least three low heroes are required. With two or fewer the flag is cleared, although
      // _autoBattleTarget may already have been written.
      if (lowestHpAlliesCount < 3) {
         releaseFlag = false;
      }
      return releaseFlag;
   }
}
