/*
 * Builds a scrollable list of achievement rows from the achievements returned by SDDataManager,
 * with one row per achievement. initAchievePanel destroys the old rows, then creates one
 * RTSingleAchieve per entry and copies in its id and received flag before calling initAchieve. It
 * then sizes the scroll content and calls sortAchievements to reorder the rows. Closing the panel
 * rechecks the red dot and then fades the panel out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameDataEditor;
using System.Collections.Generic;

public class RTAchievementPanel : MonoBehaviour {
	public Transform singleAchievePrefab;
	public Transform achieveParent;
	public ScrollRect scrollRect;
	public RTBasicRedDotController redDotController;
	private int singlePrefHeight = 150;


	// Use this for initialization
	void Start () {
	
	}
	
	public void initAchievePanel(){
		foreach (Transform t in achieveParent) 
		{
			Destroy (t.gameObject);
		}
		List<GDEAchievementData> achievements = PersistentSingleton<SDDataManager>.Instance.getAchievements ();
		for (int i=0;i<achievements.Count;i++) {
			GDEAchievementData templateData = achievements [i];
			Transform go = Instantiate (singleAchievePrefab);
			go.parent = achieveParent;
			go.localPosition = Vector3.zero;
			go.localScale =Vector3.one;
			RTSingleAchieve singleScript = go.GetComponent<RTSingleAchieve> ();
			singleScript.id = templateData.id;
			singleScript.isAchieveReceived = templateData.isRewardReceived;
			singleScript.initAchieve ();
		}

		RectTransform rectTran = scrollRect.content.GetComponent<RectTransform> ();
		// Each row is allotted singlePrefHeight units, so 4 achievements make the content 600
		// units tall.
		rectTran.sizeDelta = new Vector2 (rectTran.sizeDelta.x, singlePrefHeight * achievements.Count);
		sortAchievements ();

	}

	/// <summary>
	/// Received rows move to the end in their current order. Finished but unreceived rows move to
	/// the front, so later ones end up ahead of earlier ones. All other rows stay between the two
	/// groups. isAchieveFinished is not assigned in this class.
	/// </summary>
	public void sortAchievements(){
		RTSingleAchieve[] list = scrollRect.content.GetComponentsInChildren<RTSingleAchieve> ();
		for (int i=0; i<list.Length; i++) {
			if(list[i].isAchieveReceived == true){
				list[i].transform.SetAsLastSibling ();
			}else if(list[i].isAchieveFinished == true){
				list[i].transform.SetAsFirstSibling ();
			}
		}
	}

	public void resetScollViewPosition(){
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped(){
		redDotController.CheckRedDot ();
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
