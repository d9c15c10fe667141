/*
 * Lists the job entries. initJobsPanel hides the red dot and initializes each RTSingleJob; the
 * other methods move the scroll content back to the origin or fade the panel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTJobsPanel : MonoBehaviour {


	public RTSingleJob[] jobs;

	public RTBasicRedDotController reddotController;

	public Transform goldTarget;

	public ScrollRect scrollRect;

	// Use this for initialization
	void Start () {
	
	}

	public void initJobsPanel(){
		reddotController.hideRedDot ();
		foreach(RTSingleJob job in jobs){
			job.initJob();
		}
	}

	public void resetScollViewPosition(){		
		scrollRect.content.localPosition = new Vector3 (0,0,0);
	}

	public void closeBtnTapped(){
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}


}
