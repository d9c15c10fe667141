/*
 * Fills a ten-row floor list for one chapter of 100 floors. initLevelSelect picks the chapter that
 * holds the highest passed level. initLevelSelectByIndex sets each RTSingleLevelItem's starting
 * floor and lock state and sizes the scroll content. A delayed coroutine then moves the scrollbar
 * toward the highest passed level. Chapters above SDDataManager's dimension show a hint instead of
 * the list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class SDLevelSelect : MonoBehaviour
{

	public int currentMaxLv;

	private int currentIndex;

	public	UnityEngine.UI.Text currLvText;
	public SDHeroSelect heroSelect;
	public Transform levelPrefab;
	public Transform content;

	public RTSingleLevelItem[] levelItems;
	public Scrollbar scrollbar;
	private int levelNum = 10;


	public Transform[] levelBtns;


	public Text hintText;


	public RTBasicRedDotController reddotController;

	public RTChapterSelect chapterSelect;

	public Text currChapterText;

	void Start ()
	{
	}

	public void initLevelSelect ()
	{

		currentMaxLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel ();
		// Example: a max level of 245 gives chapter 2; the result is capped at chapterMaxNum - 1.
		int cIndex = currentMaxLv / 100 >= SDConstants.chapterMaxNum ? SDConstants.chapterMaxNum - 1 : currentMaxLv / 100;
		chapterSelect.currChapterIndex = cIndex;
		initLevelSelectByIndex (cIndex);
		heroSelect.HeroPanelInit ();
	}

	public void chapterSelectBtnTapped ()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFromTop (chapterSelect.transform);
		chapterSelect.initChapter ();
	}

	public void initLevelSelectByIndex (int index)
	{
		currentIndex = index;
		content.gameObject.SetActive (false);
		hintText.text = string.Empty;



		int temp = 1 + index * 100;
		// Example: chapter 2 is labelled "201-300F".
		currChapterText.text = temp + "-" + (temp + 99) + "F";
        // Past the allowed dimension the list stays hidden and only the hint is shown, with the
        // chapter index filled into it.
        if (index > PersistentSingleton<SDDataManager>.Instance.GetDimension())
        {
            hintText.text = string.Format(SDGameManager.T("RebornHintText"), index);

            return;
        }
		content.gameObject.SetActive (true);
		currentMaxLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel ();
        float levelItemHeight;
        Vector2 size = levelPrefab.GetComponent<RectTransform>().sizeDelta;
        levelItemHeight = size.y + 5;
        for (int i = 0; i < levelNum; i++) {
			RTSingleLevelItem levelItem = this.levelItems [i];
			// Rows run from highest to lowest: in chapter 2, row 0 starts at 291 and row 9 at 201.
			// levelItems must hold at least levelNum entries.
			levelItem.startLv = index * 100 + (levelNum - 1 - i) * 10 + 1;
			if (levelItem.startLv > currentMaxLv)
				levelItem.isLevelLocked = true;
			else
				levelItem.isLevelLocked = false;
			levelItem.initSingleLevelItem ();
		}
		RectTransform contentSize = content.GetComponent<RectTransform>();
		float contentHeight;
        Vector2 size2 = contentSize.sizeDelta;
        // The content only grows, never shrinks, so that it fits ten rows of prefab height plus 5
        // units of spacing.
        contentHeight = Mathf.Max(size2.y, levelItemHeight * levelNum);
        contentSize.sizeDelta = new Vector2(contentSize.sizeDelta.x, contentHeight);
    }

	public void levelBtnTapped (int index)
	{
		// Tapping the chapter already shown does nothing.
		if (currentIndex != index) {
            initLevelSelectByIndex(index);
			resetScollViewPosition (0.01f);
		}
	}

	public void resetScollViewPosition (float time)
	{
		StartCoroutine (IEResetScollViewPosition (time));
	}

	public IEnumerator IEResetScollViewPosition (float time)
	{
		yield return new WaitForSeconds (time);
		content.localPosition = Vector3.zero;
		int lv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel ();
		// When the highest passed level lies in this chapter, the bar is set to that level's
		// fraction of the chapter: 245 in chapter 2 gives 0.45. Otherwise the bar goes to 1.
		if (lv >= currentIndex * 100 + 1 && lv <= (currentIndex + 1) * 100) {
			float v = (lv - currentIndex * 100) / (float)100;
			if (v > 1)
				v = 1;
			if (v < 0)
				v = 0;
			scrollbar.value = v;
		} else {
			scrollbar.value = 1;
		}
	}

	public void closeBtnTapped ()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (transform);
	}

	/***
	 * lv:startLevel
	 */
	public int getLevel (int lv)
	{
		int targetLv = 1;
		int count = lv % 10;
		// Maps a level to the first level of its ten-level block, except that multiples of 10 move
		// to the next block: 37 gives 31, 30 gives 31, and any result below 1 becomes 1.
		if (count == 0) {
			targetLv = lv + 1;
		} else {
			targetLv = (lv / 10) * 10 + 1;
		}
		if (targetLv <= 0) {
			targetLv = 1;
		}
		return targetLv;
	}
}
