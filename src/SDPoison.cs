/*
 * Poisons one target. After a poison effect and the skill and move-back waits, a target that is
 * not immune gets the Poisoning state for five counts. An immune target gets a zero-damage call
 * with the flag set instead. No MP is spent.
 */
using UnityEngine;
using System.Collections;


public class SDPoison : SDBasicSkillController
{
    public SDPoison ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison (target.EffectPlayPos.position);
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);


        Debug.Log (performer.name + " cause poison to " + target.name);
        if (!target.immuneNegtiveEffect) {
            target._currentHealthState = SDConstants.HealthType.Poisoning;
            // Plain assignment replaces any earlier health state and resets its count to 5, longer
            // than the three counts the sleep and ailment skills use.
            target.healthStateLastTimes = 5;
            target.showUnhealthState ();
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
        return true;
    }
}
