/*
 * Builds the chapter list inside a scroll view, with one prefab per unlocked chapter. It also
 * sends the selected chapter index to the level selector and hides itself through the UI effect
 * manager.
 */
using System.Linq;
using SleekRender;
using UnityEngine;
using UnityEngine.UI;

using GameDataEditor;

public class RTChapterSelect : MonoBehaviour {
	
	public Transform chapterPrefab;
	public Transform chapterParent;
	public ScrollRect scrollRect;

	public SDLevelSelect levelSelect;

	public int currChapterIndex;

	private int singlePrefHeight = 70;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void initChapter()
	{
		foreach(Transform t in chapterParent)
		{
			Destroy(t.gameObject);
		}

		int dim = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		int chapterLimitNumber = dim+1;
		// The count is one more than the current dimension, capped by SDConstants.chapterMaxNum.
		// For example, dimension 2 gives 3 chapters when the cap allows it.
		int chapterNum =  Mathf.Min(SDConstants.chapterMaxNum, chapterLimitNumber);

		for(int i = 0; i<chapterNum; i++)
		{
			Transform t = Instantiate(chapterPrefab) as Transform;
			// Prefabs are reparented under chapterParent and reset to zero position and unit
			// scale, so they pick up the parent's layout.
			t.parent = chapterParent;

			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;

			RTSingleChapter sc = t.GetComponent<RTSingleChapter>();
			sc.chapterIndex = i;
			sc.initSingleChapterItem();
		}

		RectTransform aa = scrollRect.content.GetComponent<RectTransform>();
		// The content height uses integer arithmetic: each chapter adds half of singlePrefHeight,
		// plus a fixed 350. With 5 chapters that is 70*5/2+350 = 525.
		aa.sizeDelta = new Vector2(aa.sizeDelta.x,singlePrefHeight*chapterNum/2+350);

	}

	public void refreshLevels()
	{
		levelSelect.levelBtnTapped (currChapterIndex);
	}

	public void resetScollViewPosition()
	{
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimToTop (this.transform);
	}
}
