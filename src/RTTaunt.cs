/*
 * Puts the performer itself into the Taunt state after a cast animation and a taunt effect at its
 * own position; the target appears only in the log. It uses the shared guard and MP cost, and ends
 * through IEWaitForShortEnd.
 */
using UnityEngine;
using System.Collections;

public class RTTaunt : SDBasicSkillController
{
	public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill (performer, target);
		if (isProcessing)
		{
			return;
		}
		isProcessing = true;
		isUsed = true;
		performer._mpController.consumeMp (ConsumeMpPerTime);

		// This count becomes the performer's tauntStateLastTimes.
		int tauntLastTime = 1;
		StartCoroutine (IEStartSkill (performer, target, tauntLastTime)); 
	}
	public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, int tauntLastTime)
	{
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
		yield return new WaitForSeconds (castLastTime);

		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalTaunt (performer.EffectPlayPos.position);
		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		performer.showTauntState ();
		Debug.Log (performer.name + " taunt " + target.name );
		performer._currentTauntState = SDConstants.TauntType.Taunt;
		performer.tauntStateLastTimes = tauntLastTime;
		// There is no skillLastTime wait before ending.
		StartCoroutine (IEWaitForShortEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		bool shouldTaunt = true;
		// Any remaining hero already taunting blocks a second taunt.
		foreach (var item in this._apController._battleManager.remainingHeroUnits) {
			if (item._currentTauntState == SDConstants.TauntType.Taunt) {
				shouldTaunt = false;
				break;
			}
		}
		// Example: level 14 gives 4 and may taunt, while level 12 gives 2 and may not.
		if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 < 4) {
			shouldTaunt = false;
		}

		if (shouldTaunt) {
			// The HP check uses the battle's current action unit, which must have more than half
			// its max HP.
			SDBattleUnit performer = this._apController._battleManager.currentActionUnit;
			if (performer._hpController.CurrentHp > performer._hpController.MaxHp / 2f) {
				return true;
			}
		}
		return false;
	}
}
