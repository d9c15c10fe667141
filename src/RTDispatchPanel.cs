/*
 * Drives the mine dispatch screen. On opening, it credits resources earned while offline, shows
 * the wood, stone and copper totals, sets up the three mine cards and then shows their per-second
 * rates. It also opens the exchange panel with its ratio and type reset, and starts the jobs
 * tutorial the first time.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTDispatchPanel : MonoBehaviour
{
	public Text woodNumText;
	public Text stoneNumText;
	public Text copperNumText;

	public Text woodSpeedText;
	public Text stoneSpeedText;
	public Text copperSpeedText;

	public RTDispatchMission woodMission;
	public RTDispatchMission stoneMission;
	public RTDispatchMission copperMission;

	public RTDispatchExchange exchangePanel;

	public ScrollRect scrollRect;

	public RTBasicRedDotController redDotController;
	public RTBasicRedDotController redDotExchangeController;

	public SLPopoutIntro popoutIntro;
	public SLTutsManager tutsManager;

	private void Start()
	{

	}

	public void checkTut()
	{
		// The flag is saved before the tutorial starts, so the tutorial is started at most once
		// while the stored preference persists.
		if (PlayerPrefs.GetInt("tut_jobs", 0) == 0)
		{
			PlayerPrefs.SetInt("tut_jobs", 1);
			popoutIntro.StartTut(tutsManager.tut_jobs);
		}
	}

	public void initDispatchPanel()
	{
		checkTut();
		redDotController.hideRedDot();
		redDotExchangeController.CheckRedDot();
		// Offline gains are credited before the totals are drawn. The mission cards must be
		// initialised before refreshMaterialSpeed, which reads the currentLevel they set.
		updateMaterialNum();
		refreshMaterialNum();
		woodMission.initDispatchMissionPanel();
		stoneMission.initDispatchMissionPanel();
		copperMission.initDispatchMissionPanel();
		refreshMaterialSpeed();
	}

	public void resetScollViewPosition()
	{
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void updateMaterialNum()
	{
		// Each resource gains speed × offline seconds; e.g. a wood speed of 3 after 100 seconds
		// offline adds 300 wood.
		int offlineSeconds = PersistentSingleton<SDDataManager>.Instance.getOfflineSeconds();
		int woodSpeed = PersistentSingleton<SDDataManager>.Instance.getWoodMineSpeed();
		int stoneSpeed = PersistentSingleton<SDDataManager>.Instance.getStoneMineSpeed();
		int copperSpeed = PersistentSingleton<SDDataManager>.Instance.getCopperMineSpeed();

		if(woodSpeed != 0 || stoneSpeed != 0 || copperSpeed != 0)
		{
			PersistentSingleton<SDDataManager>.Instance.changeWoodNum(woodSpeed * offlineSeconds);
			PersistentSingleton<SDDataManager>.Instance.changeStoneNum(stoneSpeed * offlineSeconds);
			PersistentSingleton<SDDataManager>.Instance.changeCopperNum(copperSpeed * offlineSeconds);
		}
		
		// The calculation time is recorded even when every speed is zero.
		string dispatchCalculateTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString();
		PlayerPrefs.SetString("lastDispatchCalculateTime", dispatchCalculateTime);
	}

	public void refreshMaterialNum()
	{
		woodNumText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.getWoodNum());
		stoneNumText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.getStoneNum());
		copperNumText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.getCopperNum());
	}

	

	public void refreshMaterialSpeed()
	{
		// Rates come from each card's getAddSpeed at its currentLevel, without the "+" prefix the
		// cards use.
		woodSpeedText.text = woodMission.getAddSpeed(woodMission.currentLevel) + "/s";
		stoneSpeedText.text = stoneMission.getAddSpeed(stoneMission.currentLevel) + "/s";
		copperSpeedText.text = copperMission.getAddSpeed(copperMission.currentLevel) + "/s";
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	public void exchangeBtnTapped()
	{
		redDotExchangeController.hideRedDot();
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(exchangePanel.transform);
		// Every opening starts at ratio 1 and the first material type, whatever was chosen before.
		exchangePanel.ratio = 1;
		exchangePanel.currentTypeIndex = 0;
		exchangePanel.initDispatchExchange();
	}
}
