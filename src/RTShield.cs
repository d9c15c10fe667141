/*
 * Shields the target after a cast animation and a local effect on the target. It shows the shield,
 * sets the Defense state, calls setUnitDEF(20) and sets the state counter to 3. It uses the shared
 * guard, MP cost and IEWaitForShortEnd finish, and is never picked for auto-release.
 */
using UnityEngine;
using System.Collections;

public class RTShield : SDBasicSkillController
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

		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalShield (target.EffectPlayPos.position);
		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		target.showShield ();
		Debug.Log (performer.name + " create a shiled to " + target.name );
		// The state, the DEF call and the counter are all set after the visual, just before the
		// final skillLastTime wait.
		target._currentDefenseState = SDConstants.DefenseType.Defense;
		target.setUnitDEF (20);
		target.defenseStateLastTimes = 3;
		yield return new WaitForSeconds (skillLastTime);
		StartCoroutine (IEWaitForShortEnd (performer));
	}
	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return false;
	}
}
