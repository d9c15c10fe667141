/*
 * Shows one chapter's floor range and, when tapped, gives its index to the enclosing chapter
 * selector, which refreshes its levels and closes.
 */
using UnityEngine;
using UnityEngine.UI;


public class RTSingleChapter : MonoBehaviour {

	public Text chapterText;
	public int chapterIndex;

	protected RTChapterSelect chapterSelect;

	public void initSingleChapterItem() {

		// Each chapter spans 100 floors, so index 2 gives 201 and shows "201-300F".
		int stage = chapterIndex * 100 + 1;
		chapterText.text = stage + "-" + (stage + 99) + "F";

	}
	public void chapterBtnTapped() {

		if (chapterSelect == null) {

			chapterSelect = GetComponentInParent<RTChapterSelect>();
		}
			
		if (chapterSelect != null) {
			chapterSelect.currChapterIndex = chapterIndex;
			chapterSelect.refreshLevels();
			chapterSelect.closeBtnTapped ();
		}

	}

}
