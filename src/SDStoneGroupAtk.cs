/*
 * Physical area attack. After a lightning effect on each remaining enemy and the skill and
 * move-back waits, every enemy takes twice the performer's STR. Defense is not subtracted, no MP
 * is spent, and auto-battle picks it only when more than two enemies remain.
 */
using UnityEngine;
using System.Collections;


public class SDStoneGroupAtk : SDBasicSkillController
{
    public SDStoneGroupAtk ()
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
        foreach (SDBattleUnit enemy in _apController._battleManager.remainingEnermyUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (enemy.EffectPlayPos.position);
        }
        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        // The value is computed once per cast, and the target argument plays no part in it.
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
        // STR 15 gives 30 to every enemy, and a result of zero or below becomes 1.
        int damage = (int)(performer.getUnitSTR () * 2);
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
