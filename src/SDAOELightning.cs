/*
 * Casts lightning on every remaining enemy. StartSkill spends the performer's MP and starts
 * IEStartSkill. That coroutine plays a lightning effect on each enemy, waits for the effect and
 * the move-back animation, deals one damageCaused value to all of them, then hands off to
 * IEWaitForEnd. isSkillMeetConditionToAutoRelease lets auto-battle choose it only when more than
 * two enemies remain.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class SDAOELightning : SDBasicSkillController
{
    public SDAOELightning ()
    {
    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);

        // base.StartSkill runs before this guard. A call made while isProcessing is already true
        // still reaches the base class, but it starts no second coroutine and spends no MP.
        if (isProcessing)
            return;
        isProcessing = true;
        isUsed = true;
        performer._mpController.consumeMp (ConsumeMpPerTime);
        StartCoroutine (IEStartSkill (performer, target));
    }

    public IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        foreach (SDBattleUnit enemy in _apController._battleManager.remainingEnermyUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (enemy.EffectPlayPos.position);
        }
        yield return new WaitForSeconds (effectLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        // The value is computed once and applied unchanged to every enemy; the target argument
        // does not change it.
        int damage = damageCaused (performer, target);
        Debug.Log (performer.name + " cause " + damage + " damage to all enemies");
        foreach (SDBattleUnit enemy in _apController._battleManager.remainingEnermyUnits) {
            enemy._hpController.getDamaged (damage);
        }

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // Magic damage is scaled by the rate as a percent bonus, so 40 damage at rate 25 gives 40
        // × 125 / 100 = 50. Results of zero or below are raised to 1.
        int damage = (int)(performer.getUnitMGDamage () * (performer.getUnitMGRate () + 100) / 100);
        if (damage <= 0) {
            damage = 1;
        }

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        if (_apController._battleManager.remainingEnermyUnits.Count > 2) {
            return true;
        }

        return false;
    }
}
