/*
 * Flips a stored flag on each check, so the dot appears on every other call, starting with the
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTReddotTrain : RTBasicRedDotController {

    public override void CheckRedDot()
    {
		Debug.Log("Robin CheckRedDot:Train");
		hideRedDot();
		if(PlayerPrefs.GetInt("showTrainReddot", 0)==0){
			PlayerPrefs.SetInt("showTrainReddot", 1);
			showRedDot();
		}else{
			PlayerPrefs.SetInt("showTrainReddot", 0);
		}		
	}
}
