/*
 * Restores MP to one ally. After a heal effect on the target and the move-back animation, it adds
 * three times the performer's STR to the target's MP. The auto-battle check picks as target the
 * first remaining hero whose MP is below 8. Unlike the damage skills, StartSkill spends no MP.
 */
using UnityEngine;
using System.Collections;


public class SDAddMp : SDBasicSkillController
{
    public SDAddMp ()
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

    public  IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (target.EffectPlayPos.position);
        // This waits on effectLastTime, not on skillLastTime.
        yield return  new WaitForSeconds (effectLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        int addMpVal = addMpValCaused (performer, target);
        Debug.Log (performer.name + " add " + addMpVal + " mp to " + target.name);
        target._mpController.addMp (addMpVal);

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int addMpValCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // For example, STR 7 gives 21 MP; the cast drops any fraction.
        int addMp = (int)(performer.getUnitSTR () * 3);
        return addMp;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        // Heroes are checked in list order and the first match wins, so other low-MP heroes wait
        // for a later cast.
        foreach (SDBattleUnit remainHero in _apController._battleManager.remainingHeroUnits) {
            if (remainHero._mpController.CurrentMp < 8) {
                _autoBattleTarget = remainHero;
                return true;
            }
        }

        return false;
    }
}
