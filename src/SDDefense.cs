/*
 * Raises a shield on the performer. After the shield visual, the skill time and the move-back
 * wait, it sets the performer's defense state to Defense for one count. No MP is spent.
 */
using UnityEngine;
using System.Collections;


public class SDDefense : SDBasicSkillController
{
    public SDDefense ()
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
        performer.showShield ();
        yield return  new WaitForSeconds (skillLastTime);

        performer.playMoveBackAnimation ();
        yield return  new WaitForSeconds (moveTowardAndBackTime);

        Debug.Log (performer.name + " create a shiled click " + target.name);
        performer._currentDefenseState = SDConstants.DefenseType.Defense;
        // The state lasts a single count, and the target argument is used only in the log line.
        performer.defenseStateLastTimes = 1;

        StartCoroutine (IEWaitForEnd (performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        // Returns false, so this check never lets auto-battle select the skill.
        return false;
    }
}
