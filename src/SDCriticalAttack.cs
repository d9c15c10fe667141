/*
 * Single-target strike that spends MP and plays a critical-hit effect. After the move-back wait it
 * applies damageCaused to the target's HP.
 */
using UnityEngine;
using System.Collections;


public class SDCriticalAttack : SDBasicSkillController
{
    public SDCriticalAttack ()
    {
    }

    /// <summary>
    /// Multiplier applied after defense and after the floor of 1; it is public, so it can be
    /// changed per instance.
    /// </summary>
    public float CRI = 2f;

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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectCriticalAttack (target.EffectPlayPos.position);
        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        int damage = damageCaused (performer, target);
        Debug.Log (performer.name + " cause " + damage + " critical damage to " + target.name);
        target._hpController.getDamaged (damage);

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        int rawDamage = (int)performer.getUnitSTR ();
        // Random.Range with ints returns 0 to 99, so getUnitCRI acts as a percent chance, and a
        // value of 100 or more always crits.
        if (Random.Range (0, 100) < performer.getUnitCRI ()) {
            rawDamage = rawDamage * (100 + performer.getUnitCRIDmg ()) / 100;
        }

        // Example: STR 50 with CRIDmg 50 crits to 75, DEF 20 leaves 55, and CRI 2 makes 110;
        // without the crit it is 30, then 60. The floor of 1 comes before the multiplier, so with
        // CRI 2 the least this returns is 2.
        int damage = rawDamage - target.getUnitDEF ();
        if (damage <= 0) {
            damage = 1;
        }

        damage = (int)(damage * CRI);

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }
}
