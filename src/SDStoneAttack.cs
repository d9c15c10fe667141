/*
 * Single-target physical strike. After a hit effect on the target and the skill and move-back
 * waits, it deals three times the amount by which STR exceeds DEF. No MP is spent, and auto-battle
 * may always pick it.
 */
using UnityEngine;
using System.Collections;


public class SDStoneAttack : SDBasicSkillController
{
    public SDStoneAttack ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectNormalAttack (target.EffectPlayPos.position);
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
        // The margin is tripled before the floor: STR 30 against DEF 10 gives 60, while STR 10
        // against DEF 15 gives -15 and becomes 1.
        int damage = (int)((performer.getUnitSTR () - target.getUnitDEF ()) * 3);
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
