/*
 * Sleep effect over every remaining hero, taken from remainingHeroUnits rather than the enemy
 * list. After the effects and the waits, each hero that is neither immune nor already asleep gets
 * the Sleep state for one count. No MP is spent, and auto-battle never picks it.
 */
using UnityEngine;
using System.Collections;


public class SDSleepGroup : SDBasicSkillController
{
    public SDSleepGroup ()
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
        foreach (SDBattleUnit remainHero in _apController._battleManager.remainingHeroUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep (remainHero.EffectPlayPos.position);
        }
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        Debug.Log (performer.name + " cause sleep to all heroes");
        foreach (SDBattleUnit remainHero in _apController._battleManager.remainingHeroUnits) {
            if (!remainHero.immuneNegtiveEffect) {
                // Only a unit in NormalSleepState is changed, so a sleeping hero keeps its current
                // count instead of being reset to 1.
                if (remainHero._currentSleepState == SDConstants.SleepType.NormalSleepState) {
                    remainHero._currentSleepState = SDConstants.SleepType.Sleep;
                    remainHero.sleepStateLastTimes = 1;
                    remainHero.showSleepState ();
                }
            } else {
                // Immune heroes get the zero-damage call with the flag set, while a non-immune
                // hero that is already asleep gets nothing.
                remainHero._hpController.getDamaged (0, true);
            }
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
