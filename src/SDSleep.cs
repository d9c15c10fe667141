/*
 * Puts one target to sleep. After a sleep effect and the skill and move-back waits, a target that
 * is not immune gets the Sleep state for three counts and its sleep display. An immune target gets
 * a zero-damage call with the flag set. No MP is spent, and auto-battle never picks it.
 */
using UnityEngine;
using System.Collections;


public class SDSleep : SDBasicSkillController
{
    public SDSleep ()
    {
    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);

        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        StartCoroutine (IEStartSkill (performer, target));

    }

    public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep (target.EffectPlayPos.position);
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        Debug.Log (performer.name + " cause sleep to " + target.name);
        if (!target.immuneNegtiveEffect) {
            target._currentSleepState = SDConstants.SleepType.Sleep;
            // The count is assigned rather than added, so casting on a target that is already
            // asleep resets its count to 3.
            target.sleepStateLastTimes = 3;
            target.showSleepState ();
        } else {
            target._hpController.getDamaged (0, true);
        }

        StartCoroutine (IEWaitForEnd (performer));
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
