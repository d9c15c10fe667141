/*
 * Gamble strike decided by a coin flip: after a critical-hit effect and the move-back wait, it
 * either removes half the target's current HP or does nothing. It is offered only while the player
 * has at least 500 coins, and auto-battle never picks it.
 */
using UnityEngine;
using System.Collections;


public class SDFiftyFifty : SDBasicSkillController
{
    public SDFiftyFifty ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectCriticalAttack (target.EffectPlayPos.position);
        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        int damage = damageCaused (performer, target);
        Debug.Log (performer.name + " cause " + damage + " damage to " + target.name);
        target._hpController.getDamaged (damage);

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // Half of current HP, truncated by the cast when CurrentHp is odd, so 75 gives 37.
        int damage = (int)(target._hpController.CurrentHp / 2);
        // Random.Range(0, 2) returns 0 or 1, so the halving hit lands half the time.
        if (Random.Range (0, 2) == 0) {
            damage = 0;
        }

        if (damage <= 0) {
            damage = 0;
        }

        return damage;
    }

    public override bool isSkillAvailable ()
    {
        // The coin check runs first, so below 500 coins the base availability rules are not
        // consulted; no coins are spent here.
        if (PersistentSingleton<SDDataManager>.Instance.GetCoin () < 500) {
            return false;
        }
        return base.isSkillAvailable ();
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return false;
    }
}
