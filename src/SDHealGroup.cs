/*
 * Heals the whole party. StartSkill spends MP, and the coroutine plays a heal effect on every
 * remaining hero and waits the skill and move-back times. It then adds the same heal value to each
 * hero. Auto-battle never picks it.
 */
using UnityEngine;
using System.Collections;


public class SDHealGroup : SDBasicSkillController
{
    public SDHealGroup ()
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
        foreach (SDBattleUnit remainHero in _apController._battleManager.remainingHeroUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (remainHero.EffectPlayPos.position);
        }
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        // One value serves all heroes; healValCaused ignores its target argument, so the passed
        // target does not change it.
        int healVal = healValCaused (performer, target);
        Debug.Log (performer.name + " cause " + healVal + " heal to all heroes");
        foreach (SDBattleUnit remainHero in _apController._battleManager.remainingHeroUnits) {
            remainHero._hpController.addHp (healVal);
        }

        StartCoroutine (IEWaitForEnd (performer));
    }


    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int healValCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // MG damage scaled by rate as a percent bonus, with no floor, so 30 at rate 50 gives 45 to
        // each hero. A zero or negative result is passed to addHp unchanged.
        int healValue = (int)(performer.getUnitMGDamage () * (performer.getUnitMGRate () + 100) / 100);
        return healValue;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return false;
    }
}
