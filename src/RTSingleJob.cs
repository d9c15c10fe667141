/*
 * Runs one idle income building. Each jobsType has a fixed cycle length, an income per level and a
 * capacity per level. Once unlocked, it banks one batch per finished cycle up to a cap, measured
 * from a persisted start timestamp. initJob calls initJobData for config and saved state, credits
 * whole cycles elapsed, moves the stored start forward by those cycles and sets remainT. Update
 * counts remainT down each frame and calls initJob again when it reaches zero. The upgrade and
 * collect handlers change coins and saved state, then rerun initJob.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;
using DG.Tweening;

public class RTSingleJob : MonoBehaviour {
	public SDConstants.JobsType jobsType;
	public int jobUnlockLv;

	public Number goldNumAddPerTime = Number.Zero;//each time add gold num
	/// <summary>
	/// These defaults are overwritten by initJobData for each of the six job types.
	/// </summary>
	public int goldNumAddDuration = 10; //seconds
	public Number goldCurrNum = Number.Zero;
	public Number goldMaxNum = Number.Zero;

	public string goldNumAddStartTime = "20180621102030";

	public Image bgImg;
	public Sprite[] bgSps;
	public Image lockImg;
	public Image lockBgImg;
	public Transform upgradeSign;
	public Text goldAddPerTimeNumText;
	public Text goldAddRemainTimeText;
	public Text capacityText;
	public Text upgradePriceText;
	public Text levelText;
	public Text titletext;
	public Transform unlockText;
	public Image progressBarForeImg;
	float t;
	/// <summary>
	/// Seconds left in the current cycle; set by initJob and decremented in Update.
	/// </summary>
	float remainT;

	public Transform[] coinImgs;
	public Transform freeCoin;

	public int upgradePrice =1000;
	public int unlockPrice = 50;

	/// <summary>
	/// Found lazily in initJob; the coin animation flies toward its goldTarget.
	/// </summary>
	protected RTJobsPanel jobsPanel;

	public Number goldNumAddPerLevel = Number.Zero;
	public Number goldMaxNumPerLevel = Number.Zero;

	public Transform upgradeImage;

	/// <summary>
	/// Upgrades stop at this level, and the price label shows MAX.
	/// </summary>
	int maxLevel = 50;

	public RTBasicRedDotController redDotController;

	void Start () {
	}

	public void initJob(){
		if (jobsPanel == null) {
			jobsPanel = transform.GetComponentInParent<RTJobsPanel> ();
		}
		initJobData ();
		// Level 0 means not built. The getters return level-1 values at level 0, so the card
		// previews the first level with a zero balance and a full cycle.
		if (jobUnlockLv == 0) {
			
			goldAddPerTimeNumText.text = "<color=#FFFFFF>①</color>"+goldNumAddPerTime;
			capacityText.text = SDGameManager.T ("Capacity")+":0/"+goldMaxNum;
			upgradePriceText.text = string.Empty + new Number (upgradePrice);
			levelText.text = SDGameManager.T("NOT_BUILD_YET");

			// Example: a duration of 5000 gives 1 hour, 23 minutes, 20 seconds, shown as
			// "01:23:20".
			int hour = goldNumAddDuration / 3600;
			int minute = goldNumAddDuration % 3600 / 60;
			int sec = (goldNumAddDuration) % 60;
			string time = (hour >= 10 ? string.Empty:"0")+hour+":"+(minute >= 10 ? string.Empty:"0")+minute+":"+(sec >= 10 ? string.Empty:"0")+sec;
			goldAddRemainTimeText.text = time;
			unlockText.gameObject.SetActive (true);
			upgradeSign.gameObject.SetActive (false);
			lockImg.gameObject.SetActive(true);
			lockBgImg.gameObject.SetActive(true);
			redDotController.hideRedDot ();
		} else {
			upgradeSign.gameObject.SetActive (true);
			lockImg.gameObject.SetActive(false);
			lockBgImg.gameObject.SetActive(false);
			unlockText.gameObject.SetActive (false);

			string dateEnd;
			DateTime myCurrTime = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime ();
			dateEnd = myCurrTime.ToString ("yyyyMMddHHmmss");

			string startTime = PersistentSingleton<SDDataManager>.Instance.getJobsStartTime((int)jobsType);
			// The start time is parsed in the same yyyyMMddHHmmss format it is written in.
			DateTime startDate=DateTime.ParseExact(startTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
			DateTime endDate = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime ();
			TimeSpan span = endDate.Subtract(startDate);

			// Example: with a 20-second cycle and 65 seconds elapsed, addNum is 3 and spanSecond
			// is 5.
			int spanSecond =(int)(span.TotalSeconds) % goldNumAddDuration;
			int addNum = (int)(span.TotalSeconds) / goldNumAddDuration;

			// The start only advances by whole cycles (60 seconds in the example), so the 5
			// leftover seconds still count toward the next batch.
			DateTime calculateStartTime = startDate.AddSeconds (addNum * goldNumAddDuration);
			PersistentSingleton<SDDataManager>.Instance.setJobsStartTime ((int)jobsType, calculateStartTime.ToString ("yyyyMMddHHmmss"));

			// Banked gold is capped: with capacity 50, current 40 and three batches of 6, the
			// result is 50, not 58.
			Number tempCurrGoldNum = (goldCurrNum + goldNumAddPerTime * addNum) > goldMaxNum ? goldMaxNum : (goldCurrNum + goldNumAddPerTime * addNum);
			goldCurrNum = tempCurrGoldNum;
			PersistentSingleton<SDDataManager>.Instance.setJobsCurrGoldNum ((int)jobsType, tempCurrGoldNum);
			// A negative remainder is clamped so the timer never shows more than one full cycle.
			if (spanSecond < 0)
				spanSecond = 0;
			int remainSeconds = goldNumAddDuration - spanSecond;
			remainT = remainSeconds;
			int hour = remainSeconds / 3600;
			int minute = remainSeconds % 3600  / 60;
			int sec = remainSeconds % 60;
			string time = (hour >= 10 ? string.Empty:"0")+hour+":"+(minute >= 10 ? string.Empty:"0")+minute+":"+(sec >= 10 ? string.Empty:"0")+sec;
			goldAddRemainTimeText.text = time;
			// The bar shows the elapsed fraction; 15 of 20 seconds remaining gives 0.25.
			refreshProgressBar (1 - ((float)remainT)/((float)goldNumAddDuration));

			goldAddPerTimeNumText.text = "<color=#FFFFFF>①</color>"+goldNumAddPerTime;
			if (goldCurrNum <= 0) {
				goldCurrNum = Number.Zero;
			}
			capacityText.text
				 =SDGameManager.T ("Capacity")+":"+goldCurrNum+"/"+goldMaxNum;

			upgradePriceText.text = string.Empty + new Number (upgradePrice);
			if (jobUnlockLv == maxLevel) {
				upgradePriceText.text = SDGameManager.T ("MAX");
				upgradeSign.gameObject.SetActive (false);
			} else {
				upgradeSign.gameObject.SetActive (true);
			}
			levelText.text = SDGameManager.T("LV.")+jobUnlockLv;

			redDotController.CheckRedDot ();
		}
	}

	public void initJobData(){
		// The coin ratio multiplies income per level for every type, but not capacity.
		int coinRatio = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();

		// For each type, this sets the unlock price, cycle seconds, income per level, capacity per
		// level and background sprite index; an unmatched type keeps the previous values.
		if (jobsType == SDConstants.JobsType.JobsType1) {
			titletext.text = SDGameManager.T("CleanForest");
			unlockPrice = 20;
			goldNumAddDuration = 20;
			goldNumAddPerLevel = new Number( string.Empty+3 * coinRatio);
			goldMaxNumPerLevel = new Number ("50");
			bgImg.sprite = bgSps [0];
		} else if (jobsType == SDConstants.JobsType.JobsType2) {
			titletext.text = SDGameManager.T("CollectWood");
			unlockPrice = 100;
			goldNumAddDuration = 40;
			goldNumAddPerLevel = new Number(string.Empty+15 * coinRatio);
			goldMaxNumPerLevel = new Number ("250");
			bgImg.sprite = bgSps [1];
		} else if (jobsType == SDConstants.JobsType.JobsType3) {
			titletext.text = SDGameManager.T("MiningStones");
			unlockPrice = 250;
			goldNumAddDuration = 100;
			goldNumAddPerLevel = new Number(string.Empty+60 *coinRatio);
			goldMaxNumPerLevel = new Number ("1000");
			bgImg.sprite = bgSps [2];
		} else if (jobsType == SDConstants.JobsType.JobsType4) {
			titletext.text = SDGameManager.T("MiningMetals");
			unlockPrice = 2000;
			goldNumAddDuration = 1000;
			goldNumAddPerLevel = new Number(string.Empty+1200 * coinRatio);
			goldMaxNumPerLevel = new Number ("20000");
			bgImg.sprite = bgSps [3];
		}else if (jobsType == SDConstants.JobsType.JobsType5) {
			titletext.text = SDGameManager.T("RunHost");
			unlockPrice = 10000;
			goldNumAddDuration = 5000;
			goldNumAddPerLevel = new Number(string.Empty+12000 * coinRatio);
			goldMaxNumPerLevel = new Number ("500000");
			bgImg.sprite = bgSps [4];
		}else if (jobsType == SDConstants.JobsType.JobsType6) {
			titletext.text = SDGameManager.T("CityBussiness");
			unlockPrice = 100000;
			goldNumAddDuration = 10000;
			goldNumAddPerLevel = new Number(string.Empty+120000 * coinRatio);
			goldMaxNumPerLevel = new Number ("1500000");
			bgImg.sprite = bgSps [5];
		}
		// The saved level must be loaded before the getters below, because they multiply by
		// jobUnlockLv.
		jobUnlockLv = PersistentSingleton<SDDataManager>.Instance.getJobsUnlockLv((int)jobsType);
		goldNumAddPerTime = getGoldNumAddPerTimeByLevel ((int)jobsType);
		goldCurrNum = PersistentSingleton<SDDataManager>.Instance.getJobsCurrGoldNum ((int)jobsType);
		goldMaxNum = getGoldMaxNumAddPerTimeByLevel ((int)jobsType);
		upgradePrice = getUpgradePriceByLevel ((int)jobsType);
	}

	public void refreshProgressBar(float scale){
		if (jobUnlockLv == 0) {
			progressBarForeImg.transform.localScale = new Vector3 (0, 1, 1);
			return;
		}
		progressBarForeImg.transform.localScale = new Vector3 (scale, 1, 1);
	}

	/// <summary>
	/// Income per cycle is income per level times jobUnlockLv, for example 3 × 4 = 12 at level 4.
	/// Level 0 falls back to one level's worth.
	/// </summary>
	public Number getGoldNumAddPerTimeByLevel(int lv){
		Number addNum = Number.Zero;

		addNum = (goldNumAddPerLevel) * jobUnlockLv;
		if(jobUnlockLv == 0)
			addNum = (goldNumAddPerLevel);
		return addNum;
	}

	/// <summary>
	/// Capacity follows the same rule: capacity per level times jobUnlockLv, or one level's worth
	/// at level 0.
	/// </summary>
	public Number getGoldMaxNumAddPerTimeByLevel(int lv){
		Number addNum = Number.Zero;
		addNum = (goldMaxNumPerLevel) * jobUnlockLv;
		if(jobUnlockLv == 0)
			addNum = (goldMaxNumPerLevel);
		return addNum;
	}

	public int getUpgradePriceByLevel(int lv){
		int addNum = 0;

		// Example for JobsType1: unlocking from level 0 costs 20 × 1 = 20, and upgrading at level
		// 4 costs 20 × 5 = 100.
		addNum =unlockPrice*(jobUnlockLv+1);
		return addNum;
	}
	// Update is called once per frame
	void Update () {
		// A locked job has no running timer.
		if (jobUnlockLv == 0)
			return;
		remainT -= Time.deltaTime;
		// remainT is truncated to whole seconds for the countdown text.
		int hour = (int)remainT / 3600;
		int minute = (int)remainT % 3600  / 60;
		int sec =(int)remainT % 60;
		string time = (hour >= 10 ? string.Empty:"0")+hour+":"+(minute >= 10 ? string.Empty:"0")+minute+":"+(sec >= 10 ? string.Empty:"0")+sec;
		goldAddRemainTimeText.text = time;

		refreshProgressBar (1 - ((float)remainT)/((float)goldNumAddDuration));
		// When a cycle ends, initJob credits the batch and restarts remainT from the stored start.
		if (remainT <= 0) {
			initJob ();
		}
	}

	public void showMaxLevelPopout(){
		string message = SDGameManager.T("MAXLevel");;
		SLPopoutController.CreatePopoutMessage (message, 901, null);
	}



	public void upgradeBtnTapped(){
	
		// The max-level check comes before the coin check, so a maxed job never tries to charge.
		if (jobUnlockLv >= maxLevel) {
			showMaxLevelPopout ();
			return;
		}

		if (PersistentSingleton<SDDataManager>.Instance.GetCoin () < upgradePrice) {
			string message = SDGameManager.T("CoinsNotEnough");;
			SLPopoutController.CreatePopoutMessage (message, 901, null);
			return;
		}
		PersistentSingleton<SDDataManager>.Instance.SubCoin (upgradePrice);
		string popoutMessage = SDGameManager.T("UpgradeSuccess");;
		// Unlocking stores the current time as the start, so the first cycle counts from the
		// moment of unlock.
		if (jobUnlockLv == 0) {
			popoutMessage = SDGameManager.T("UnlockSuccess");;
			string dateEnd;
			DateTime myCurrTime = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime ();
			dateEnd = myCurrTime.ToString ("yyyyMMddHHmmss");
			PersistentSingleton<SDDataManager>.Instance.setJobsStartTime ((int)jobsType, dateEnd);
		} else {
			showUpgradeAnim ();
		}
		SLPopoutController.CreatePopoutMessage (popoutMessage, 901, null);


		// The saved level is raised first, so initJob then reloads the new level, income, capacity
		// and price.
		addJobsLv ();
		initJob ();
	}

	public void addJobsLv(){
		PersistentSingleton<SDDataManager>.Instance.addJobsUnlockLv((int)jobsType);
	}

	public void collectBtnTapped(){
		// An empty balance only shows a message.
		if (goldCurrNum == 0) {
			string message = SDGameManager.T("CoinsNotReady");;
			SLPopoutController.CreatePopoutMessage (message, 901, null);
		} else {
			string message = SDGameManager.T("YouGetRewards")+goldCurrNum;
			SLPopoutController.CreatePopoutMessage (message, 901, null);
			PersistentSingleton<SDDataManager>.Instance.AddCoin(goldCurrNum);
			// The saved balance is zeroed before initJob reloads it, so the card shows zero after
			// collecting.
			PersistentSingleton<SDDataManager> .Instance.setJobsCurrGoldNum ((int)jobsType, Number.Zero);
			initJob ();
			showFreeCoinAnim ();
		}
	}

	public void showFreeCoinAnim(){
		PersistentSingleton<SDGameManager> .Instance.audioManager.PlayButtonSound (11);
		StartCoroutine (IEshowFreeCoinAnim());
	}

	public IEnumerator IEshowFreeCoinAnim(){
		// The coins launch 0.05 seconds apart, which staggers their flights.
		foreach (Transform coinImg in coinImgs) {
			StartCoroutine (IEShowCoinAnim(coinImg));
			yield return new WaitForSeconds (0.05f);
		}
	}

	public void hideFreeCoin(){
		freeCoin.gameObject.SetActive (false);
	}

	/// <summary>
	/// Each coin fades in at freeCoin, flies to the panel's goldTarget in 0.5 seconds, then fades
	/// out while scaling up.
	/// </summary>
	public IEnumerator IEShowCoinAnim(Transform coinImg){
		CanvasGroup cg = coinImg.GetComponent<CanvasGroup> ();
		cg.alpha = 0;
		cg.DOFade (1, 0.2f);
		coinImg.position = freeCoin.position;
		yield return new WaitForSeconds (0.2f);
		coinImg.DOMove (jobsPanel.goldTarget.position, 0.5f);
		yield return new WaitForSeconds (0.5f);
		cg.DOFade (0, 0.2f);
		coinImg.DOScale (new Vector3 (1.3f, 1.3f, 1), 0.2f);
	}

	public void showUpgradeAnim(){
		PersistentSingleton<UIEffectManager>.Instance.showUpgradeEffect (upgradeImage);
	}
}
