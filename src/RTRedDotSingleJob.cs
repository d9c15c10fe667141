/*
 * Shows the dot when the parent RTSingleJob's goldCurrNum has reached goldMaxNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTRedDotSingleJob : RTBasicRedDotController {

    protected RTSingleJob job;
    // Start is called before the first frame update
    void Start()
    {
        if (job == null)
        {
            job = GetComponentInParent<RTSingleJob>();
        }
    }

    public override void CheckRedDot()
    {
		Debug.Log("Robin CheckRedDot:SingleJob");
        // The parent lookup repeats here in case CheckRedDot runs before Start.
        if (job == null)
        {
            job = GetComponentInParent<RTSingleJob>();
        }
		hideRedDot();
		if(job!=null && job.goldCurrNum>=job.goldMaxNum){
			showRedDot();
		}
    }
}
