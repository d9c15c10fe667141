/*
 * Runs the home screen: Start resets global play state, publishes this scene's purchase panels to
 * the SDGameManager singleton, and refreshes every indicator (progress bar, castle level, knight
 * count, lock images, red dots, VIP flag) from SDDataManager and PlayerPrefs. Button handlers fade
 * a panel in and initialise its controller. The dispatch and forge buttons first charge a one-time
 * coin unlock, which is recorded in PlayerPrefs. Update drives two pieces of shared state:
 * giftFlag, which defers popGiftWindow to the frame loop, and remainT, the ad-video cooldown that
 * checkWatchVideoBtn sets. Offline mining rewards come from the time since the stored
 * lastDispatchCalculateTime, capped by the maximum offline hours.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System;
using System.Net.NetworkInformation;
using UnityEngine.SceneManagement;
using System.Globalization;
using LeanCloud;
using Umeng;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class SDHomeScene : MonoBehaviour {

	//Panels
	public Transform levelSelectPanel;

	public Transform relicUpgradePanel;
	public Transform leaguePanel;
	public Transform dispatchPanel;
	public Transform forgePanel;
	public Transform storePanel;
	public Transform fieldPanel;
	public Transform signUpPanel;

	//controller ref
	public Transform dispatchLockImage;
	public Transform forgeLockImage;
	public RTBasicRedDotController[] reddotsController;
	public Transform guideActiveSign;
	public Text lvProgressText;
	public Image lvForeImg;
	public Transform fireEffect;
	public Text mainCastleLvText;
	public Text knightNumText;
	public Text woodSpeed;
	public Text stoneSpeed;
	public Text copperSpeed;
	public RTRebornInfo rebornInfo;
	public Transform watchAdsBtn;
	public _2dxFX_GrayScale grayScale;
	public Text watchAdsCDTimeText;
	public Button leagueBtn;
	/// <summary>
	/// Polled in Update: when true it is cleared before popGiftWindow runs, so one set of the flag
	/// shows the popup exactly once with the three reward strings below.
	/// </summary>
	bool giftFlag = false;
	string rewardCoin = string.Empty;
	string rewardGem = string.Empty;
	string rewardContent = string.Empty;
	public Transform VIP_FLAG;
	public RTPurchasePanel inPurchaseStorePanelIOS;
	public RTPurchasePanel inPurchaseStorePanelGP;
	public RTPurchasePanel inPurchaseStorePanelOfficial;
	public RTPurchasePanel inPurchaseStorePanelAdsOnly;
	public RTBasicRedDotController fieldRedDotController;
	public RTAdsInit adsManger;
	public Transform signUpBtn;
	/// <summary>
	/// Seconds left on the ad-video cooldown. A negative value means no countdown is running and
	/// Update skips the timer work. checkWatchVideoBtn sets it and Update decrements it every
	/// frame.
	/// </summary>
	float remainT=0f;
	public Transform doubleCoinIOS;
	public Transform doubleCoinGP;
	public Transform doubleCoinOfficial;
	public Transform doubleCoinAdsOnly;
	/// <summary>
	/// Cache filled lazily by getUserUniqId; it stays empty until an authenticated player id is
	/// read.
	/// </summary>
	public string UserUniqId = string.Empty;


	/// <summary>
	/// Steps run in order on scene load. Time.timeScale is global and outlives scene changes, so it
	/// is forced back to 1 here. The observer name matches the public KnightsNumberChanged method
	/// below, which rebuilds the knight count text.
	/// </summary>
	void Start(){
		Debug.Log("Homescene Current Language:"+LocalizationManager.CurrentLanguage);
		Time.timeScale = 1f;
		loginGameCenter();
		Debug.Log("YOUR ID:"+getUserUniqId());
		Input.multiTouchEnabled = false;
		PersistentSingleton<SDGameManager>.Instance.isGaming = false;
		checkWatchVideoBtn();
		StartCoroutine(IEPlayMusic());
		refreshFieldBtnState();
		refreshJobsAndForgeState();
		checkGuideActiveSignState();
		refreshHomeInfo();
		rebornInfo.initRebornInfoPanel();
		NotificationCenter.DefaultCenter.AddObserver(this, "KnightsNumberChanged");
		giftFlag = false;
		checkUserSubscribeState();
		checkVersion();
		checkInteAds();
		refreshRedDots();
		checkLoginDays();
		refreshDoubleCoin();
		refreshStorePanel();
		// Set last, after all refreshes, so the mode is Normal whenever the home scene has
		// finished starting.
		PersistentSingleton<SDGameManager>.Instance.gameType = SDConstants.GameType.Normal;
	}



	/// <summary>
	/// Copies this scene's four purchase panel references onto the SDGameManager singleton, so code
	/// that reaches panels through the singleton gets the instances living in the current scene.
	/// </summary>
	public void refreshStorePanel(){
		PersistentSingleton<SDGameManager>.Instance.inPurchaseStorePanelIOS = this.inPurchaseStorePanelIOS;
		PersistentSingleton<SDGameManager>.Instance.inPurchaseStorePanelGP = this.inPurchaseStorePanelGP;
		PersistentSingleton<SDGameManager>.Instance.inPurchaseStorePanelOfficial = this.inPurchaseStorePanelOfficial;
		PersistentSingleton<SDGameManager>.Instance.inPurchaseStorePanelAdsOnly = this.inPurchaseStorePanelAdsOnly;
	}

	/// <summary>
	/// The three other double-coin variants are switched off first; only the GP variant is shown
	/// and initialised.
	/// </summary>
	public void refreshDoubleCoin(){
		doubleCoinIOS.gameObject.SetActive(false);
		doubleCoinOfficial.gameObject.SetActive(false);
		doubleCoinAdsOnly.gameObject.SetActive(false);
		doubleCoinGP.gameObject.SetActive(true);
		doubleCoinGP.GetComponent<RTDoubleCoinPanel>().initDoubleCoinPanel();
	}

	/// <summary>
	/// Shows nothing until the tut_deco tutorial flag is set.
	/// </summary>
	public void checkInteAds(){
		if(PlayerPrefs.GetInt("tut_deco",0)==0){
			return;
		}


		PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(0);
		// All three conditions must hold: SkipAllAds is unset, fewer than 50 ad tickets remain,
		// and the manager's isShowInteAds flag is on.
		if(PlayerPrefs.GetInt("SkipAllAds",0)==0&&PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum()<50&&PersistentSingleton<SDGameManager>.Instance.isShowInteAds){
            // The flag is written before the popup is created, so the explanation appears at most
            // once even if the player dismisses it. When DEBUG_HIDE_ADS is true, or the
            // explanation was already shown, the else branch calls showInterstitialAds directly.
            if(!PersistentSingleton<SDGameManager>.Instance.DEBUG_HIDE_ADS && PlayerPrefs.GetInt("FirstTimeShowAdsExplain",0)==0){
                PlayerPrefs.SetInt("FirstTimeShowAdsExplain",1);
                SLPopoutController.CreateFirstAdsExplainPopoutAlert(
                    string.Empty, 
                    SDGameManager.T("ADS_EXPLAIN"), 
                    GlobalConstants.PopoutWindowAlert, 
                    true, 
                    SLPopoutController.PopoutWindowAlertType.ConfrimMessage, 
                    delegate(SLPopoutController arg1, SLPopoutController.PopoutWindowAlertActionType arg2) {
                        // Only a confirm starts the delayed show; any other action ends the flow
                        // without an ad.
                        if(arg2 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                        {
                            StartCoroutine(IEShowInterAdsWithDelay());  
                        }
                    }, "Windows/PopoutConfirmAdsExplain");
            }else{
                showInterstitialAds();  
            }

		}
	}

    /// <summary>
    /// Waits one second after the explanation is confirmed before calling showInterstitialAds.
    /// </summary>
    public IEnumerator IEShowInterAdsWithDelay(){
        yield return new WaitForSeconds(1f);
        showInterstitialAds();
    }

	public void showInterstitialAds(){
	}




	/// <summary>
	/// Only runs once the tut_start_game flag is set.
	/// </summary>
	public void checkVersion(){
		//不在新手引导中 不进行更新版本数据
		if(PlayerPrefs.GetInt("tut_start_game",0)==0){
			return;
		}
		string version = PlayerPrefs.GetString("PlayerVersion",string.Empty);
		Debug.Log("PlayerVersion:"+version);
		// Matches either the one old version string or no stored version. The current version is
		// written first, so later launches skip this block as long as getCurrVersion returns
		// something else. Seats 0 to 5 are then marked unlocked.
		if(version=="20180912" || version==string.Empty){
			//2018.09.12 版本补丁
			PlayerPrefs.SetString("PlayerVersion",PersistentSingleton<SDDataManager>.Instance.getCurrVersion());
			PlayerPrefs.SetInt("seatUnlocked"+0,1);
			PlayerPrefs.SetInt("seatUnlocked"+1,1);
			PlayerPrefs.SetInt("seatUnlocked"+2,1);
			PlayerPrefs.SetInt("seatUnlocked"+3,1);
			PlayerPrefs.SetInt("seatUnlocked"+4,1);
			PlayerPrefs.SetInt("seatUnlocked"+5,1);
		}
	}

	/// <summary>
	/// The field red dot appears once any dimension is unlocked or level 20 has been passed. For
	/// example, dimension 0 with max level 19 hides it, and 20 shows it.
	/// </summary>
	public void refreshFieldBtnState(){
		int passLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		if(dimension>0||passLevel>=20){
			fieldRedDotController.gameObject.SetActive(true);
		}else{
			fieldRedDotController.gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// For a subscriber, once two or more days have passed since the last check, a new check time
	/// is saved. The refresh below runs in every case.
	/// </summary>
	public void checkUserSubscribeState(){
		int days = PersistentSingleton<SDDataManager>.Instance.GetDaysSinceLastSubStateCheck();
		Debug.Log("Robin days since last check:"+days);
		if(PersistentSingleton<SDDataManager>.Instance.GetSubscibeState() && days>=2){
			PersistentSingleton<SDDataManager>.Instance.SaveSubscribedCheckTime();
		}

		refreshUserSubscribeState();
	}

	/// <summary>
	/// The else branch actively resets the VIP flag, speed-3 mode and a gold rate of 1. A state
	/// that stops being subscribed therefore loses the bonuses when this is called again, not only
	/// on a fresh start.
	/// </summary>
	public void refreshUserSubscribeState(){
		if(PersistentSingleton<SDDataManager>.Instance.GetSubscibeState()){
			VIP_FLAG.gameObject.SetActive(true);
			PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = true;
			PersistentSingleton<SDGameManager>.Instance.goldRate = 2f;

			//每日奖励
			if(PersistentSingleton<SDDataManager>.Instance.GetDaysSinceLastDailyReward()){
				int gemNum = UnityEngine.Random.Range(40,80);
				int mat1 = UnityEngine.Random.Range(10001,10021);
				int mat1Num = UnityEngine.Random.Range(20,30);
				string matName1 = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(mat1);
				int mat2 = UnityEngine.Random.Range(10001,10021);
				int mat2Num = UnityEngine.Random.Range(20,30);
				string matName2 = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(mat2);

				PersistentSingleton<SDDataManager>.Instance.ChangeGem(gemNum);
				PersistentSingleton<SDDataManager>.Instance.addMaterial(mat1,mat1Num);
				PersistentSingleton<SDDataManager>.Instance.addMaterial(mat2,mat2Num);

				SLPopoutController.CreateDailySubRewardPopoutAlert(
					"material"+mat1,
					matName1,
					"material"+mat2,
					matName2,
					"X"+gemNum, 
					"X"+mat1Num,
					"X"+mat2Num,
					string.Empty,
					string.Empty,
					GlobalConstants.PopoutWindowAlert,
					true,
					SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
					null,
					"Windows/PopoutDailyReward");
			}

		}else{
			VIP_FLAG.gameObject.SetActive(false);
			PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = false;
			PersistentSingleton<SDGameManager>.Instance.goldRate = 1f;
		}
	}


    /// <summary>
    /// Returns an empty string while the player is not authenticated. Otherwise the first id read
    /// is cached in UserUniqId and returned on later calls.
    /// </summary>
    public string getUserUniqId(){
        if(!GameCenterManager.IsPlayerAuthenticated){
            return string.Empty;
        }
        if(UserUniqId==string.Empty){
            UserUniqId = GameCenterManager.Player.Id;
        }
        return UserUniqId;
    }



	/// <summary>
	/// Shows msg in a plain confirm-only alert with no title and no callback.
	/// </summary>
	public void popOutMsg(string msg){
		string content = msg;
		SLPopoutController.CreatePopoutAlert(string.Empty, content, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
	}

	public void loginGameCenter(){
        loginGp();
	}






	public void loginGp(){
	}

	/// <summary>
	/// Only a successful result is logged; failure produces no output.
	/// </summary>
	void HandleAction(bool success)
    {
        if(success){
            Debug.Log("Robin Google Play Login Success.");
        }
        
    }

    public void registerUser(){
    }



    public void loginUser(){
    }


    public void checkGiftMsg(){
    }

    /// <summary>
    /// The reward is granted only when the player confirms; any other action discards it.
    /// rewardCoin goes through the Number type. rewardGem must be a plain integer string, because
    /// int.Parse throws a FormatException otherwise.
    /// </summary>
    public void popGiftWindow(string rewardCoin, string rewardGem, string rewardContent){
        string content = SDGameManager.T("YouGetRewards")+"①"+rewardCoin+"②"+rewardGem;
        SLPopoutController.CreatePopoutAlert(rewardContent, content, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, delegate(SLPopoutController arg1, SLPopoutController.PopoutWindowAlertActionType arg2) {
            if(arg2 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
              
              PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number(rewardCoin));
              PersistentSingleton<SDDataManager>.Instance.ChangeGem(int.Parse(rewardGem));
            }
        }, string.Empty);
    }

    private void OnAuthFinished(ISN_Result res) {
        if(res.IsSucceeded) {
            Debug.Log(GameCenterManager.Player.Id + " Game Center login success");
        } else {
            Debug.Log("Game Center login failed");
        }
    }


	/// <summary>
	/// The button starts disabled and grayed out and is unlocked only if the cooldown has passed.
	/// The default timestamp lies far in the past, so a player with no saved time gets the button
	/// at once.
	/// </summary>
	public void checkWatchVideoBtn(){
		watchAdsBtn.GetComponent<Button>().enabled = false;
		grayScale.enabled = true;

		string timeStr = PlayerPrefs.GetString("watchVideoFor5Gem","19700101000000");
		// ParseExact needs exactly fourteen digits in yyyyMMddHHmmss; any other stored text throws
		// a FormatException here.
		DateTime lastDate = DateTime.ParseExact(timeStr,"yyyyMMddHHmmss", CultureInfo.CurrentCulture);
		DateTime currDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		TimeSpan subResult = currDate.Subtract(lastDate);
		// Checks the span components for a 20-minute cooldown: any whole day or hour, or 20 or
		// more minutes. For example, 5 elapsed minutes give remainT = 1200 − 300 = 900 seconds for
		// Update to count down. If the current time is earlier than the stored one, the span is
		// negative and remainT exceeds 1200.
		if(subResult.Days>=1||subResult.Hours>=1||subResult.Minutes>=20){
			watchAdsBtn.GetComponent<Button>().enabled = true;
			grayScale.enabled = false;
			watchAdsCDTimeText.text = string.Empty;
			remainT = -1;
		}else{
			remainT = 20*60-(float)subResult.TotalSeconds;
		}
	}


	public void enbaleLeagueBtn(){
		StartCoroutine(IEenbaleLeagueBtn());
	}

	/// <summary>
	/// Re-enables the league button half a second after LeagueBtnTapped disabled it, so it cannot
	/// fire again during that window.
	/// </summary>
	public IEnumerator IEenbaleLeagueBtn(){
		yield return new WaitForSeconds(0.5f);
		leagueBtn.enabled = true;
	}



	public void refreshHomeInfo(){
		refreshLevelProgressBar();
		refreshMainCastle();
		refreshKnightsNum();
		refreshMineSpeed();
		refreshJobsAndForgeState();
	}

	public void refreshMineSpeed(){
	}

	/// <summary>
	/// Shows owned heroes against the hire limit through a localized format string. For example, 3
	/// owned with a limit of 10 inserts "3/10".
	/// </summary>
	public void KnightsNumberChanged()
	{
		int num = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned().Count;
		int maxNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum();
		string knightsInfo = num+"/"+maxNum;
		knightNumText.text = string.Format(SDGameManager.T("A_HireKnights"),knightsInfo);
	}

	public void refreshKnightsNum(){
		KnightsNumberChanged();
	}

	public void refreshMainCastle(){
		int curLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		mainCastleLvText.text = SDGameManager.T("Guild")+":"+SDGameManager.T("LV.")+curLevel;
	}

	/// <summary>
	/// The unlocked level is capped at the end of the current dimension, and the total is the
	/// smaller of (dimension+1)×100 and chapterMaxNum×100. For example, dimension 0 with level 45
	/// gives 45/100, so the text shows 45% and the bar scales to 0.45. Dimension 2 with level 260
	/// gives 260/300, or 87%.
	/// </summary>
	public void refreshLevelProgressBar(){
		// refresh lv progress bar
		int maxLevelUnlocked = Mathf.Min(PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel(),PersistentSingleton<SDDataManager>.Instance.GetDimension()*100+100);
		int dimensionUnlock = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		int totalMaxLevel = ((dimensionUnlock+1)*100<SDConstants.chapterMaxNum*100)?(dimensionUnlock+1)*100:SDConstants.chapterMaxNum*100;

		lvProgressText.text = SDGameManager.T("PROGRESS") + " " + Mathf.RoundToInt((float)maxLevelUnlocked / (float)totalMaxLevel * 100) + "%";
		float wf = (float)maxLevelUnlocked/(float)totalMaxLevel;
		// Only the bar scale is clamped to 1. If chapterMaxNum caps the total below the unlocked
		// level, the percentage text can still read above 100%.
		wf = wf<=1? wf : 1f;
		lvForeImg.transform.localScale = new Vector3(wf, 1, 1);
	}


	/// <summary>
	/// The guide sign stays visible until SDDataManager reports that the guide target is finished.
	/// </summary>
	public void checkGuideActiveSignState(){
		if(PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget()){
			guideActiveSign.gameObject.SetActive(false);
		}else{
			guideActiveSign.gameObject.SetActive(true);
		}
	}

	//refresh jobs and forge state
	public void refreshJobsAndForgeState(){
		// A lock image stays visible while its PlayerPrefs flag is 0. ForgeBtnTapped and
		// dispatchBtnTapped set the flags to 1 when the player pays to unlock.
		if(PlayerPrefs.GetInt("JobsLockState",0)==0){
			dispatchLockImage.gameObject.SetActive(true);
		}else{
			dispatchLockImage.gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ForgeLockState", 0) == 0){
			forgeLockImage.gameObject.SetActive(true);
		}else{
			forgeLockImage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each controller re-evaluates its own red dot.
	/// </summary>
	public void refreshRedDots(){
		foreach(RTBasicRedDotController tc in reddotsController){
			tc.CheckRedDot();
		}
	}



	//play music
	public IEnumerator IEPlayMusic(){
		// Waits 0.1 seconds before switching the music track.
		yield return new WaitForSeconds(0.1f);
		PersistentSingleton<SDGameManager>.Instance.audioManager.ChangeMusicTo("musicHomeScene");
	}


	/// <summary>
	/// Dates are compared as yyyyMMdd strings, so the first call on each calendar day stores the
	/// date and counts one login achievement. On that first call the sign-up panel also opens
	/// automatically if the tutorial is done and sign-up is not.
	/// </summary>
	public void checkLoginDays(){
		//add achievement
		string lastDate = PlayerPrefs.GetString("lastLoginTime", "19700101");
		DateTime currDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		string currDateStr = currDate.ToString("yyyyMMdd");
		if(lastDate != currDateStr){
			//refresh last login time
			PlayerPrefs.SetString("lastLoginTime",currDateStr);
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("login",1);
			if(PlayerPrefs.GetInt("tut_deco",0)==1 && PlayerPrefs.GetInt("SignUpDone",0)==0){
				signUpBtnTappped();
			}
		}
		// Checked on every call, not only on a new day, so the sign-up button stays hidden once
		// SignUpDone is set.
		if(PlayerPrefs.GetInt("SignUpDone",0)==1){
			signUpBtn.gameObject.SetActive(false);
		}
	}

	public void GameStartBtnTapped(){
		Umeng.Analytics.Event("ClickEvent","EvilTower");
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(levelSelectPanel);
		levelSelectPanel.GetComponent<SDLevelSelect>().initLevelSelect();
		levelSelectPanel.GetComponent<SDLevelSelect>().reddotController.CheckRedDot();
		levelSelectPanel.GetComponent<SDLevelSelect>().resetScollViewPosition(0.1f);
	}

	public void RelicBtnTapped(){
		relicUpgradePanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(relicUpgradePanel);
		SDRelicUpgrade relicUpgradeControl = relicUpgradePanel.GetComponent<SDRelicUpgrade>();
		relicUpgradeControl.initRelicUpgradePanel();
	}

	/// <summary>
	/// The button is disabled first and re-enabled 0.5 seconds later by enbaleLeagueBtn. The close
	/// button is hidden before showCloseBtn is called on the league panel.
	/// </summary>
	public void LeagueBtnTapped(){
		Umeng.Analytics.Event("ClickEvent","League");
		leagueBtn.enabled = false;
		leaguePanel.localScale = new Vector3(1f,1f,1f);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(leaguePanel);
		RTLeague rtLeague = leaguePanel.GetComponent<RTLeague>();
		rtLeague.closeBtn.gameObject.SetActive(false);
		rtLeague.showCloseBtn();
		enbaleLeagueBtn();
		rtLeague.showEmployers();
		rtLeague.checkShowHint();

	}

	public void MineBtnTapped(){
	}

	public void storeBtnTappped(){
		Umeng.Analytics.Event("ClickEvent","Store");
		storePanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(storePanel);
		RTStorePanel rtStorePanel = storePanel.GetComponent<RTStorePanel>();
		rtStorePanel.initStorePanel();
	}

	/// <summary>
	/// Opening the field panel hides its red dot directly, without re-checking the conditions in
	/// refreshFieldBtnState.
	/// </summary>
	public void fieldBtnTappped(){
		Umeng.Analytics.Event("ClickEvent","Field");
		fieldPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(fieldPanel);
		RTFieldPanel rtFieldPanel = fieldPanel.GetComponent<RTFieldPanel>();
		rtFieldPanel.resetScollViewPosition();
		fieldRedDotController.hideRedDot();
	}

	public void signUpBtnTappped(){
		Umeng.Analytics.Event("ClickEvent","SignUp");
		signUpPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(signUpPanel);
		RTSignUpPanel rtsignUpPanel = signUpPanel.GetComponent<RTSignUpPanel>();
		rtsignUpPanel.initSignUpPanel();
	}

	/// <summary>
	/// While locked, the player is asked to pay 500 coins. On confirm with enough coins, the lock
	/// flag is saved, the coins are subtracted, the lock images refresh, and a second popup offers
	/// to open the forge on its handheld view. Too few coins only shows a message, and cancelling
	/// does nothing. Once unlocked, the forge opens straight onto its material-enough view.
	/// </summary>
	public void ForgeBtnTapped(){
		Umeng.Analytics.Event("ClickEvent","Forge");
		if(PlayerPrefs.GetInt("ForgeLockState",0)==0){
			//解锁锻造界面
			string hint = SDGameManager.T("FORGE_LOCK_HINT");
			SLPopoutController.CreateJobsUnlockPopoutAlert(
				"500",
				hint, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController arg1, SLPopoutController.PopoutWindowAlertActionType arg2) {
				if(arg2 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
				{
					if(PersistentSingleton<SDDataManager>.Instance.GetCoin() >= new Number("500")){
						PlayerPrefs.SetInt("ForgeLockState",1);
						PersistentSingleton<SDDataManager>.Instance.SubCoin(new Number("500"));
						refreshJobsAndForgeState();
						string hint2 = SDGameManager.T("FORGE_UNLOCK_HINT");
						SLPopoutController.CreateForgeUnlockPopoutAlert(
							string.Empty,
							hint2, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController arg3, SLPopoutController.PopoutWindowAlertActionType arg4) {
							if(arg4 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
							{
								PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgePanel);
								RTForgePanel forgeManager = forgePanel.GetComponent<RTForgePanel>();
								forgeManager.initForgePanel();
								forgeManager.forgeHandheldBtnTapped();
							}
						}, "Windows/PopoutForgeUnlockConfirmCon");
					}else{
						string hint3 = SDGameManager.T("CoinsNotEnough");
						SLPopoutController.CreatePopoutAlert(string.Empty, hint3, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
					}
				}
			}, "Windows/PopoutJobsUnlockConfirmCon");
			
		}else{
			forgePanel.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgePanel);
			RTForgePanel forgeManager = forgePanel.GetComponent<RTForgePanel>();
			forgeManager.initForgePanel();
			forgeManager.forgeMaterialEnoughBtnTapped();
		}
	}

	/// <summary>
	/// Same unlock flow as the forge, at 200 coins and keyed on JobsLockState. It reuses the
	/// forge-unlock popup creator with the jobs hint text. Once unlocked, the jobs panel opens and
	/// its scroll view is reset.
	/// </summary>
	public void dispatchBtnTapped(){
		Umeng.Analytics.Event("ClickEvent","Jobs");
		//解锁任务界面
		if(PlayerPrefs.GetInt("JobsLockState",0)==0){
			string hint = SDGameManager.T("JOBS_LOCK_HINT");
			SLPopoutController.CreateJobsUnlockPopoutAlert(
				"200",
				hint, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController arg1, SLPopoutController.PopoutWindowAlertActionType arg2) {
				if(arg2 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
				{
					if(PersistentSingleton<SDDataManager>.Instance.GetCoin() >= new Number("200")){
						PlayerPrefs.SetInt("JobsLockState",1);
						PersistentSingleton<SDDataManager>.Instance.SubCoin(new Number("200"));
						refreshJobsAndForgeState();
						string hint2 = SDGameManager.T("JOBS_UNLOCK_HINT");
						SLPopoutController.CreateForgeUnlockPopoutAlert(
							string.Empty,
							hint2, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController arg3, SLPopoutController.PopoutWindowAlertActionType arg4) {
							if(arg4 == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
							{
								PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(dispatchPanel);
								RTJobsPanel jobsPanelManager = dispatchPanel.GetComponent<RTJobsPanel>();
								jobsPanelManager.initJobsPanel();
								jobsPanelManager.resetScollViewPosition();
							}
						}, "Windows/PopoutForgeUnlockConfirmCon");
					}else{
						string hint3 = SDGameManager.T("CoinsNotEnough");
						SLPopoutController.CreatePopoutAlert(string.Empty, hint3, GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
					}
				}
			}, "Windows/PopoutJobsUnlockConfirmCon");
			
		}else{
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(dispatchPanel);
			RTJobsPanel jobsPanelManager = dispatchPanel.GetComponent<RTJobsPanel>();
			jobsPanelManager.initJobsPanel();
			jobsPanelManager.resetScollViewPosition();
		}

	}

	public void calculateDispatchBonus(){
		StartCoroutine(IECalculateDispatchBonus());
	}

	/// <summary>
	/// Runs after a one-second delay and only while isFirstTimeEnterGame is false. It sets that
	/// flag to true, so the reward is granted once until the flag is reset elsewhere.
	/// </summary>
	public IEnumerator IECalculateDispatchBonus(){
		// check offline mining time
		yield return new WaitForSeconds(1f);
		if(!PersistentSingleton<SDGameManager>.Instance.isFirstTimeEnterGame){
			PersistentSingleton<SDGameManager>.Instance.isFirstTimeEnterGame = true;
			int availableTimeSeconds = 0;

			// With no stored time, the default is the current time, which gives zero elapsed
			// seconds and no bonus. The stored value is written with DateTime.ToString and read
			// with TryParse, both using the current culture. An unparsable value also falls back
			// to now.
			string lastCalTime = PlayerPrefs.GetString("lastDispatchCalculateTime", PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString());

			DateTime dt;
			if(!DateTime.TryParse(lastCalTime, out dt)){
				dt = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
			}
			DateTime dToday = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
			TimeSpan tsLast  = new TimeSpan(dt.Ticks);
			TimeSpan tsToday = new TimeSpan(dToday.Ticks);
			TimeSpan tsTemp = tsToday.Subtract(tsLast);
			int dispathTimeMax = PersistentSingleton<SDDataManager>.Instance.getMaxOfflineBonusHours();
			// Elapsed time is capped at the maximum offline hours and clamped at zero if negative.
			// For example, a cap of 8 hours and 3 hours away give 10800 seconds; a wood speed of 2
			// then yields 21600 wood.
			if(tsTemp.TotalSeconds>3600*dispathTimeMax){
				availableTimeSeconds = 3600*dispathTimeMax;
			}else{
				availableTimeSeconds = Mathf.Max(0, (int)tsTemp.TotalSeconds);  //单位秒
			}
			//可用挖矿时间 单位 秒
			int availableTime = availableTimeSeconds;
			//计算挖矿收益
			int woodBonus = PersistentSingleton<SDDataManager>.Instance.getWoodMineSpeed()*availableTime;
			int stoneBonus = PersistentSingleton<SDDataManager>.Instance.getStoneMineSpeed()*availableTime;
			int copperBonus = PersistentSingleton<SDDataManager>.Instance.getCopperMineSpeed()*availableTime;
			if(woodBonus!=0 || stoneBonus!=0 || copperBonus!=0){
				// The popup shows the uncapped elapsed time as total hours, minutes and seconds,
				// while the bonus uses the capped seconds. For example, 30 h 5 min 7 s displays
				// "30:05:07".
				string offlineTime = ((int)tsTemp.TotalHours>=10?string.Empty:"0")+((int)tsTemp.TotalHours)+":"+(tsTemp.Minutes>=10?string.Empty:"0")+tsTemp.Minutes+":"+(tsTemp.Seconds>=10?string.Empty:"0")+tsTemp.Seconds;
				string minetime = string.Format(SDGameManager.T("OFFLINE_TIME_TEXT"),offlineTime);
				SLPopoutController.CreateMaterialRewardsPopoutAlert(minetime, string.Empty, string.Empty+new Number(woodBonus), string.Empty+new Number(stoneBonus), string.Empty+new Number(copperBonus), GlobalConstants.PopoutWindowAlert, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutMaterialRewardConfirmCon");

				PersistentSingleton<SDDataManager>.Instance.changeWoodNum(woodBonus);
				PersistentSingleton<SDDataManager>.Instance.changeStoneNum(stoneBonus);
				PersistentSingleton<SDDataManager>.Instance.changeCopperNum(copperBonus);
			}
			// The current time is saved whether or not any bonus was granted, so the next
			// calculation starts from this moment.
			string nowTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString();
			PlayerPrefs.SetString("lastDispatchCalculateTime",nowTimeStr);
		}
	}

	/// <summary>
	/// Performs the same capped elapsed-seconds calculation as the coroutine above. It does not
	/// grant anything or update the stored time, so it can be called repeatedly.
	/// </summary>
	public int getOfflineSeconds(){
		int availableTimeSeconds = 0;

		string lastCalTime = PlayerPrefs.GetString("lastDispatchCalculateTime", PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString());

		DateTime dt;
		if(!DateTime.TryParse(lastCalTime, out dt)){
			dt = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		}
		DateTime dToday = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		TimeSpan tsLast  = new TimeSpan(dt.Ticks);
		TimeSpan tsToday = new TimeSpan(dToday.Ticks);
		TimeSpan tsTemp = tsToday.Subtract(tsLast);
		int dispathTimeMax = PersistentSingleton<SDDataManager>.Instance.getMaxOfflineBonusHours();
		if(tsTemp.TotalSeconds>3600*dispathTimeMax){
			availableTimeSeconds = 3600*dispathTimeMax;
		}else{
			availableTimeSeconds = Mathf.Max(0, (int)tsTemp.TotalSeconds);  //单位秒
		}
		return availableTimeSeconds;
	}

	/// <summary>
	/// Deletes every PlayerPrefs key and the saved game data.
	/// </summary>
	public void clearDataBtnTapped(){
		PlayerPrefs.DeleteAll();
		GameDataEditor.GDEDataManager.ClearSaved();
	}
	/// <summary>
	/// The gift popup is handled first. The countdown then runs only while remainT is non-negative.
	/// The integer cast happens before the division: for example, remainT 754.3 becomes 754, giving
	/// 0 h, 12 min, 34 s and the text "00:12:34".
	/// </summary>
	void Update () {
		if(giftFlag){
			giftFlag = false;
			popGiftWindow(rewardCoin,rewardGem,rewardContent);
		}
		
		if(remainT<0){
			return;
		}


		remainT -= Time.deltaTime;
		int remainH = (int)remainT/3600;
		int remainM = ((int)remainT%3600)/60;
		int remainS = (int)remainT%60;
		string timeStr = ((remainH>=10)?string.Empty:"0")+remainH+":"+((remainM>=10)?string.Empty:"0")+remainM+":"+((remainS>=10)?string.Empty:"0")+remainS;
		watchAdsCDTimeText.text = timeStr;
		// When the countdown reaches zero or below, the button is re-enabled and the text cleared.
		// On the next frame the value is negative, so the early return stops further updates.
		if(remainT <= 0f){
			watchAdsBtn.GetComponent<Button>().enabled = true;
			grayScale.enabled = false;
			watchAdsCDTimeText.text = string.Empty;
		}
	}


}
