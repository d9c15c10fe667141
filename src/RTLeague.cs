/*
 * Serves as the league hub screen: each button handler sends an analytics click event, resets its
 * panel's scale to 1, fades it in through UIEffectManager and then calls that panel's own
 * initialisation. showEmployers refreshes the red dot indicators, checkShowHint picks one of three
 * hint texts at random under tutorial and progress conditions, and showCloseBtn reveals the close
 * button after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTLeague : MonoBehaviour
{
	public Transform hirePanel;
	public Transform knightManagePanel;
	public Transform decorationPanel;
	public Transform congressPanel;
	public Transform bagPanel;
	public Transform trainPanel;
	public CharacterModelController[] employerCM;
	public RTBasicRedDotController redDotController;
	public RTBasicRedDotController redDotAchieve;
	public RTBasicRedDotController redDotCongress;
	public Transform closeBtn;
	public SDHomeScene homeScene;
	public Transform HintParent;
	public Transform HintText1;
	public Transform HintText2;
	public Transform HintText3;

	void Start()
	{

	}

	public void showEmployers()
	{
		redDotController.hideRedDot();
		redDotAchieve.CheckRedDot();
		redDotCongress.CheckRedDot();
	}

	public void checkShowHint()
	{
		HintParent.gameObject.SetActive (false);
		// The hint appears only when the tut_deco preference is 1, the dimension is 0 and the
		// highest passed level is at most 60; otherwise the hint parent stays hidden.
		if (PlayerPrefs.GetInt ("tut_deco", 0) == 1&&PersistentSingleton<SDDataManager>.Instance.GetDimension()==0&&
			PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel()<=60) {
			HintText1.gameObject.SetActive (true);
			HintText2.gameObject.SetActive (false);
			HintText3.gameObject.SetActive (false);
			// The two rolls are independent and the later one wins: text 3 shows with 10% chance,
			// text 2 with 90% of 40%, that is 36%, and text 1 in the remaining 54%.
			if (Random.Range (0, 100) < 40) {
				HintText1.gameObject.SetActive (false);
				HintText2.gameObject.SetActive (true);
				HintText3.gameObject.SetActive (false);
			}
			if (Random.Range (0, 100) < 10) {
				HintText1.gameObject.SetActive (false);
				HintText2.gameObject.SetActive (false);
				HintText3.gameObject.SetActive (true);
			}
			HintParent.gameObject.SetActive (true);
		}
	}

	public void showCloseBtn()
	{
		StartCoroutine (IEshowCloseBtn ());
	}

	/// <summary>
	/// Waits half a second of scaled game time before showing the close button.
	/// </summary>
	public IEnumerator IEshowCloseBtn()
	{
		yield return new WaitForSeconds (0.5f);
		closeBtn.gameObject.SetActive (true);
	}

	public void hireBtnTapped()
	{
		Umeng.Analytics.Event("ClickEvent", "Hire");
		// Scale is forced back to 1 before the fade-in, as in every handler here, so the panel
		// opens at full size whatever scale it was left at.
		hirePanel.localScale = new Vector3(1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(hirePanel);
		RTHirePanel rtHirePanel = hirePanel.GetComponent<RTHirePanel>();
		rtHirePanel.initHirePanel();
	}

	public void upgradeBtnTapped()
	{
		Umeng.Analytics.Event("ClickEvent", "Decoration");
		decorationPanel.localScale = new Vector3(1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(decorationPanel);
		RTDecorationPanel rtDecorationPanel = decorationPanel.GetComponent<RTDecorationPanel>();
		rtDecorationPanel.initDecoration();
		rtDecorationPanel.resetScollViewPosition();
	}

	public void congressBtnTapped()
	{
		Umeng.Analytics.Event("ClickEvent", "Coucil");
		congressPanel.localScale = new Vector3(1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(congressPanel);
		RTCongressPanel rtCongressPanel = congressPanel.GetComponent<RTCongressPanel>();
		rtCongressPanel.initCongressPanel();
		rtCongressPanel.checkFirstTimeReborn();
	}

	public void knightBtnTapped()
	{
		Umeng.Analytics.Event("ClickEvent", "KnightsManage");
		knightManagePanel.localScale = new Vector3(1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(knightManagePanel);
		RTKnightManagePanel rtKnightPanel = knightManagePanel.GetComponent<RTKnightManagePanel>();
		rtKnightPanel.knightsInit();
		rtKnightPanel.resetScollViewPosition();
	}

	public void bagBtnTapped()
	{
		Umeng.Analytics.Event("ClickEvent", "Bag");
		bagPanel.localScale = new Vector3(1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(bagPanel);
		RTBagPanel rtBagPanel = bagPanel.GetComponent<RTBagPanel>();
		// The item category is set before initBagPanel runs, and the scroll position and
		// quick-sell button are reset in between.
		rtBagPanel.itemType = SDConstants.BagItemsType.Handheld;
		rtBagPanel.resetScollViewPosition();
		rtBagPanel.initQuickSellBtn();
		rtBagPanel.initBagPanel();
	}

	public void targetBtnTapped()
	{
	}

	public void trainBtnTapped()
	{
		Umeng.Analytics.Event("ClickEvent", "Train");
		trainPanel.localScale = new Vector3(1, 1, 1);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(trainPanel);
		RTTrainPanel rtTrainPanel = trainPanel.GetComponent<RTTrainPanel>();
		rtTrainPanel.initTrainPanel();
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
