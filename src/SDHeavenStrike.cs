/*
 * Magic strike on every remaining enemy, with the chosen target taking double. StartSkill spends
 * MP, and the coroutine plays a hit effect on each enemy and waits. It computes one damage value
 * and applies it to all, doubled for the target. Auto-battle may always pick it.
 */
using UnityEngine;
using System.Collections;


public class SDHeavenStrike : SDBasicSkillController
{
    public SDHeavenStrike ()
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
        foreach (SDBattleUnit enemy in _apController._battleManager.remainingEnermyUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectNormalAttack (enemy.EffectPlayPos.position);
        }
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        int damage = damageCaused (performer);
        Debug.Log (performer.name + " cause " + damage + " 2X damage to " + target.name);
        foreach (SDBattleUnit enemy in _apController._battleManager.remainingEnermyUnits) {
            // The target is matched by reference, so if it is no longer in the remaining list no
            // unit gets the double hit.
            if (enemy == target) {
                enemy._hpController.getDamaged (2 * damage);
            } else {
                enemy._hpController.getDamaged (damage);
            }
        }

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused (SDBattleUnit performer)
    {
        // Float division keeps a fractional rate: MG damage 40 at rate 50 gives 60, so the target
        // takes 120 and the others take 60. Results of zero or below become 1.
        int damage = (int)(performer.getUnitMGDamage () * (1 + performer.getUnitMGRate () / 100.0f));
        if (damage <= 0) {
            damage = 1;
        }

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }
}
