/*
 * Tries to put the target to sleep after a cast animation and effect. A target that is not immune
 * falls asleep with a 0.6 chance, getting the Sleep state, a counter of 2 and its visual.
 * Otherwise getDamaged is called with zero. It ends through IEWaitForShortEnd.
 */
using UnityEngine;
using System.Collections;

public class RTSleep : SDBasicSkillController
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
		StartCoroutine (IEStartSkill (performer, target)); 
	}
	public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);
		yield return new WaitForSeconds (castLastTime);
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep (performer._battleManager.skilCastCenterPos.position);
		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		Debug.Log (performer.name + " cause sleep to " + target.name);
		if (target.immuneNegtiveEffect ==false && ifMeetProbability(0.6f))
        {
			target._currentSleepState = SDConstants.SleepType.Sleep;
			target.sleepStateLastTimes = 2;
			target.showSleepState();
		} else {
			// A resisted or failed sleep still goes through getDamaged, with a zero amount.
			target._hpController.getDamaged (Number.Zero, true);
		}

		yield return new WaitForSeconds (skillLastTime);
		StartCoroutine (IEWaitForShortEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		// On levels not divisible by 10 there is a 0.6 roll first. If that fails, or the level is
		// a multiple such as 20, only the 0.05 roll below can still allow it.
		if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 != 0 && ifMeetProbability(0.6f)) {
			return true;
		}
		if (ifMeetProbability(0.05f)) {
			return true;
		}
		return false;
	}
}
