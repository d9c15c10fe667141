/*
 * Heals one ally and clears its states. StartSkill spends MP, and the coroutine plays a heal
 * effect and waits the skill and move-back times. It then adds healValCaused to the target's HP
 * and calls PurifyStates on it. The auto-battle check picks the first hero at or below 40 percent
 * HP as the target.
 */
using UnityEngine;
using System.Collections;


public class SDHealAndPurify : SDBasicSkillController
{
    public SDHealAndPurify ()
    {
    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);

        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        performer._mpController.consumeMp (ConsumeMpPerTime);
        StartCoroutine (IEStartSkill (performer, target));
    }

    public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (target.EffectPlayPos.position);
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        int healVal = healValCaused (performer, target);
        Debug.Log (performer.name + " cause " + healVal + " heal to " + target.name);
        target._hpController.addHp (healVal);
        target.PurifyStates ();

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int healValCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // Uses the same scaling as the magic damage skills but with no floor, so MG damage 40 at
        // rate 25 heals 40 × 125 / 100 = 50.
        int healValue = (int)(performer.getUnitMGDamage () * (performer.getUnitMGRate () + 100) / 100);
        return healValue;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        foreach (SDBattleUnit remainHero in _apController._battleManager.remainingHeroUnits) {
            // MaxHp is scaled and truncated before the comparison. With MaxHp 100 the threshold is
            // 40, so 40 HP qualifies and 41 does not.
            if (remainHero._hpController.CurrentHp <= (int)(remainHero._hpController.MaxHp * 0.4f)) {
                _autoBattleTarget = remainHero;
                return true;
            }
        }
        return false;
    }
}
