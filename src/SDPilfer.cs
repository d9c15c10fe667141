/*
 * Shows gold stolen from a target. StartSkill spends MP, and the coroutine runs the move-back
 * first. It then displays the target's gold rate as the stolen amount for skillLastTime before
 * hiding it. This class changes no gold total.
 */
using UnityEngine;
using System.Collections;


public class SDPilfer : SDBasicSkillController
{
    public SDPilfer ()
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

    public  IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        // Unlike the other skills, the move-back comes before any effect, and skillLastTime serves
        // as the display time for the gold.
        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        int gold = GoldStoled (target);
        Debug.Log (performer.name + " stole " + gold + " gold from " + target.name);
        target._goldController.showGold (gold);

        yield return  new WaitForSeconds (skillLastTime);

        target._goldController.hideGold ();

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int GoldStoled (SDBattleUnit target)
    {
        // The gold rate is truncated to an int and raised to at least 1, so 0.5 shows 1 and 3.9
        // shows 3.
        int goldRate = (int)target.getUnitGoldRate ();
        if (goldRate <= 0) {
            goldRate = 1;
        }

        return goldRate;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }
}
