/*
 * Magic area attack that also rolls one ailment for all enemies. After lightning effects and the
 * skill and move-back waits, every remaining enemy takes the same damage. Each enemy that is not
 * immune also gets the rolled health state for three counts. StartSkill spends MP, and auto-battle
 * picks it only when more than two enemies remain.
 */
using UnityEngine;
using System.Collections;


public class SDNoxin : SDBasicSkillController
{
    public SDNoxin ()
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
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (enemy.EffectPlayPos.position);
        }
        yield return new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds (moveTowardAndBackTime);

        int damage = damageCaused (performer, target);
        // One roll covers the whole cast: a value from 0 to 3, cast straight to HealthType, so
        // every enemy gets the same outcome.
        int _rand = Random.Range (0, 4);
        SDConstants.HealthType type = (SDConstants.HealthType)_rand;
        Debug.Log (performer.name + " cause " + damage + " damage to all enemies");
        foreach (SDBattleUnit enemy in _apController._battleManager.remainingEnermyUnits) {
            enemy._hpController.getDamaged (damage);

            Debug.Log (performer.name + " cause " + _rand + " to " + enemy.name);
            // A roll of 0 applies no state; in that case, and for an immune enemy, the unit gets
            // the zero-damage call with the flag set instead.
            if (!enemy.immuneNegtiveEffect && _rand != 0) {
                enemy._currentHealthState = type;
                enemy.healthStateLastTimes = 3;
                enemy.showUnhealthState ();
            } else {
                enemy._hpController.getDamaged (0, true);
            }
        }

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // Same formula as the heaven strike: MG damage 40 at rate 50 gives 60, with a floor of 1.
        int damage = (int)(performer.getUnitMGDamage () * (1 + performer.getUnitMGRate () / 100.0f));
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
