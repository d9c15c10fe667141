/*
 * Drives the knight management screen: knightsInit puts the game into knight selection mode for
 * all knights, reloads the hero list from page 0 and sizes the scroll area for the hire capacity,
 * while closeBtnTapped leaves selection mode again. The sort buttons return to the first page
 * before the page controller reorders, and the two goto buttons flag isFromKnightManagerPanel
 * before fading the next panel in and initialising it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTKnightManagePanel : MonoBehaviour
{
	public SDPageController pageController;
	public Transform heroDetail;
	public Transform itemUnlock;
	public Text knightNumText;
	public ScrollRect scrollRect;
    public RTHirePanel hirePanel;
	public RTDecorationPanel decorationPanel;
	public Text clickKnightHintText;
	/// <summary>
	/// Height in UI units of one row of three knights in the scroll content.
	/// </summary>
	private int singleKnightHeight = 180;

	void Start ()
	{
	}

	/// <summary>
	/// showEmptyDetail defaults to true so that a fresh open hides any hero detail shown before.
	/// </summary>
	public void knightsInit (bool showEmptyDetail = true)
	{
		PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
		PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.All;
		pageController.pageIndex = 0;
		pageController.ItemsInit (SDConstants.ItemsType.Hero);
		if (showEmptyDetail)
			showEmptyHeroDetail ();
		// The unlock item is shown only while the hire capacity is below the number of heroes per
		// round table page.
		if (PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum () >= SDConstants.roundTableHeroesNumPerPage) {
			itemUnlock.gameObject.SetActive (false);
		} else {
			itemUnlock.gameObject.SetActive (true);
		}
		int num = PersistentSingleton<SDDataManager>.Instance.getCurrentHireNum ();
		int maxKnightNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum ();
		knightNumText.text = SDGameManager.GetTranslation ("KnightNumber") + num + "/" + maxKnightNum;
		// One row per three slots plus one extra row, using integer division: a capacity of 10
		// gives 10 / 3 + 1 = 4 rows, so 720 units.
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * ((maxKnightNum / 3) + 1));
	}

	public void resetScollViewPosition()
	{
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
		PersistentSingleton <SDGameManager>.Instance.isSelectKnight = false;
	}

	public void showEmptyHeroDetail()
	{
		clickKnightHintText.text = SDGameManager.T ("clickKnightHintText");
		heroDetail.gameObject.SetActive(false);
	}

	public void sortKnightByLevel()
	{
		pageController.pageIndex = 0;
		pageController.showHeroesOwnedByLevel ();
	}

	public void sortKnightByFightForce(){

		pageController.pageIndex = 0;

		pageController.showHeroesOwnedByFightForce ();
	}

    public void gotoHireBtnTapped()
    {
        PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = true;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(hirePanel.transform);
        hirePanel.initHirePanel();
    }

	public void gotoDecorationPanelBtnTapped()
	{
		PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = true;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(decorationPanel.transform);
		decorationPanel.initDecoration();
	}
}
