/*
 * Follows the same flow as the blind skill but with the burn effect: effect on the target,
 * skillLastTime, move-back, a log line and the hand-off to IEWaitForEnd. It changes no target
 * state and spends no MP. With no isSkillMeetConditionToAutoRelease override, that check falls to
 * the base class.
 */
using UnityEngine;
using System.Collections;


public class SDBurn : SDBasicSkillController
{
    public SDBurn ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBurn (target.EffectPlayPos.position);
        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);


        Debug.Log (performer.name + " cause burn to " + target.name);


        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }
}
