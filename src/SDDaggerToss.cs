/*
 * Throws three daggers at randomly picked remaining enemies, possibly hitting the same one more
 * than once. IEStartSkill draws three list indices and counts how often each pick repeats. It
 * plays a hit effect per throw and waits through the skill and move-back times. It then damages
 * each distinct enemy once, multiplied by the number of daggers that enemy drew. No MP is spent.
 */
using UnityEngine;
using System.Collections;


public class SDDaggerToss : SDBasicSkillController
{
    public SDDaggerToss ()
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
        int remainEnemyCount = _apController._battleManager.remainingEnermyUnits.Count;
        int[] damageArr = new int[3];
        int[] damageNum = new int[3];
        // Random.Range with ints excludes the upper bound, so each index lies in 0 to count - 1;
        // with no enemies all three become 0.
        damageArr [0] = Random.Range (0, remainEnemyCount);
        damageArr [1] = Random.Range (0, remainEnemyCount);
        damageArr [2] = Random.Range (0, remainEnemyCount);
        // Units are captured now, so the later damage goes to the units picked here even if the
        // list changes during the waits.
        SDBattleUnit[] targets = new SDBattleUnit[3];
        if (remainEnemyCount != 0) {
            for (int t = 0; t < 3; t++) {
                targets [t] = _apController._battleManager.remainingEnermyUnits [damageArr [t]];
            }
        }
        // damageNum[i] counts how many of the three picks equal pick i; picks [2, 0, 2] give [2,
        // 1, 2].
        damageNum [0] = 1;
        if (damageArr [1] == damageArr [0]) {
            damageNum [0]++;
        }
        if (damageArr [2] == damageArr [0]) {
            damageNum [0]++;
        }
        damageNum [1] = 1;
        if (damageArr [0] == damageArr [1]) {
            damageNum [1]++;
        }
        if (damageArr [2] == damageArr [1]) {
            damageNum [1]++;
        }
        damageNum [2] = 1;
        if (damageArr [0] == damageArr [2]) {
            damageNum [2]++;
        }
        if (damageArr [1] == damageArr [2]) {
            damageNum [2]++;
        }

        for (int i = 0; i < 3; i++) {
            if (_apController._battleManager.remainingEnermyUnits.Count != 0) {
                SDBattleUnit enemy = _apController._battleManager.remainingEnermyUnits [damageArr [i]];

                PersistentSingleton<SLEffectManager>.Instance.playCommonEffectNormalAttack (enemy.EffectPlayPos.position);
                yield return  new WaitForSeconds (0.2f);
            }
        }

        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        for (int i = 0; i < 3; i++) {
            // A repeat of an earlier pick is skipped because the earlier pass already multiplied
            // by the repeat count. For picks [2, 0, 2], enemy 2 takes 2× at i = 0 and enemy 0
            // takes 1× at i = 1. i = 2 is skipped along with its 0.2 s wait.
            if (i == 1) {
                if (damageArr [1] == damageArr [0])
                    continue;
            } else if (i == 2) {
                if (damageArr [1] == damageArr [2] || damageArr [0] == damageArr [2]) {
                    continue;
                }
            }

            SDBattleUnit enemy2 = targets [i];
            // A unit that is no longer in the remaining list, such as one that fell during the
            // waits, takes no damage.
            if (enemy2 != null && _apController._battleManager.remainingEnermyUnits.Contains (enemy2)) {

                int damage = damageCaused (performer, enemy2) * damageNum [i];
                Debug.Log (performer.name + " cause " + damage + " damage to " + enemy2.name);
                enemy2._hpController.getDamaged (damage);

            }
                
            yield return  new WaitForSeconds (0.2f);
        }

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused (SDBattleUnit performer, SDBattleUnit target)
    {
        // STR minus DEF with a floor of 1, so STR 30 against DEF 12 gives 18.
        int damage = (int)(performer.getUnitSTR () - target.getUnitDEF ());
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
