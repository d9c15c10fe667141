/*
 * Plays a blind effect on the target, waits skillLastTime and the move-back time, logs the blind
 * and hands off to IEWaitForEnd. The coroutine changes no state on the target, and StartSkill
 * spends no MP.
 */
using UnityEngine;
using System.Collections;


public class SDBlind : SDBasicSkillController
{
    public SDBlind ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBlind (target.EffectPlayPos.position);
        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);


        Debug.Log (performer.name + " cause blind to " + target.name);


        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        // Returns true with no check on the battle state.
        return true;
    }
}
