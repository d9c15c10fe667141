/*
 * Runs the entry screen for a special mode picked by HOUSETAG, either "HUT" or "MOUNTAIN".
 * initHouse sets the team power this tag requires and reads the current team power. It also fills
 * the drop slots, shows today's entry count and shows a one-time intro dialog. The entry count is
 * kept in PlayerPrefs per tag and goes back to zero when the stored day string no longer matches
 * the current day. enterBtnTapped relies on the power values that initHouse sets. enterGame counts
 * the entry, resets the per-run state on SDGameManager and loads GameScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTHousePanel : MonoBehaviour {

	public string HOUSETAG = string.Empty;	
	public Text reqPowerText;
	public Text currPowerText;
	public Number reqPower;
	public Number currPower;

	public int[] dropsId;
	public RTSingleDrop[] drops;

	public Text enterTimeText;
	public int enterSumTime = 3;

	public RTTutsController tutsController;

	public void initHouse(){
		initEnterCondition();
		initDrops ();
		initChallengeTimes ();
		checkDia ();
	}


	/// <summary>
	/// The intro flag is set before the dialog is shown, so each tag's intro appears only once. For
	/// any tag other than HUT or MOUNTAIN, the flag is set and no dialog is shown.
	/// </summary>
	public void checkDia(){
		//判断是否第一次教程
		if(PlayerPrefs.GetInt ("tut_intro" + HOUSETAG, 0) == 0){
			//第一次
			PlayerPrefs.SetInt("tut_intro" + HOUSETAG,1);
			if(HOUSETAG == "HUT"){
				tutsController.showDiaHut();
			}else if(HOUSETAG == "MOUNTAIN"){
				tutsController.showDiaMountain();
			}
		}
	}

	/// <summary>
	/// Only the two known tags assign reqPower; any other tag leaves the earlier value in place.
	/// </summary>
	public void initEnterCondition(){
		if (HOUSETAG == "HUT") {
			reqPower = new Number(200000);
		} else if(HOUSETAG == "MOUNTAIN") {
			reqPower = new Number (2000000);
		}
		currPower = GetHeroTeamPower ();
		reqPowerText.text = SDGameManager.T ("ReqPowerText") + reqPower;
		currPowerText.text = SDGameManager.T ("CurrPowerText") + currPower;
	}

	/// <summary>
	/// Slot i takes dropsId[i], so dropsId needs at least as many entries as drops.
	/// </summary>
	public void initDrops(){
		//init data
		for(int i = 0; i < drops.Length; i++){
			drops [i].itemId = dropsId [i];
			drops [i].InitDropMaterial ();
		}
	}

	public void initChallengeTimes(){
		// The daily refresh runs first, so on a new day the label reads "0/3" when enterSumTime is
		// 3.
		checkLastRefreshTime ();
		int enterTime = PlayerPrefs.GetInt ("EnterTime" + HOUSETAG,0);
		enterTimeText.text = enterTime + "/" + enterSumTime;
	}

	/// <summary>
	/// Days are compared as yyyyMMdd strings, so any change of calendar day resets the count. The
	/// fallback default differs from the current day, so the first visit stores today and starts at
	/// zero.
	/// </summary>
	public void checkLastRefreshTime(){
		string lastRefreshTime = PlayerPrefs.GetString ("lastRefreshTime" + HOUSETAG, "19700101");

		string thisRefreshTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ().ToString ("yyyyMMdd");
		if (lastRefreshTime != thisRefreshTime) {
			PlayerPrefs.SetString("lastRefreshTime" + HOUSETAG,thisRefreshTime);
			PlayerPrefs.SetInt ("EnterTime" + HOUSETAG, 0);
		}
	}

	public Number GetHeroTeamPower(){
		return PersistentSingleton<SDDataManager>.Instance.GetHeroTeamFightForce ();
	}

	public void closeBtnTapped(){
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	/// <summary>
	/// There are two gates: team power first, then remaining entries for today. The count is only
	/// read here; enterGame increments it.
	/// </summary>
	public void enterBtnTapped(){
		if (currPower >= reqPower) {
			int enterTime = PlayerPrefs.GetInt ("EnterTime" + HOUSETAG, 0);
			if(enterTime < enterSumTime){
				enterGame();
			}else{
				string msg = SDGameManager.T ("ChallengeFinish");
				SLPopoutController.CreatePopoutMessage(msg,901);
			}
		} else {
			string msg = SDGameManager.T ("LackPower");
			SLPopoutController.CreatePopoutMessage(msg,901);
		}
	}

	/// <summary>
	/// Each early return (Mountain potion condition, empty hero team) comes before the PlayerPrefs
	/// write, so a refused attempt does not use up an entry. gameType is already set when those
	/// returns happen.
	/// </summary>
	public void enterGame(){
		if (HOUSETAG == "HUT") {
			PersistentSingleton<SDGameManager>.Instance.gameType = SDConstants.GameType.Hut;
		} else if(HOUSETAG == "MOUNTAIN") {
			PersistentSingleton<SDGameManager>.Instance.gameType = SDConstants.GameType.Mountain;
			if(PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(true)){
				string msg = SDGameManager.T ("Mountain_Condition");
				SLPopoutController.CreatePopoutMessage(msg,901);
				return;
			}
		}

		if (PersistentSingleton<SDDataManager>.Instance.checkIFHeroTeamEmpty ()) {
			string msg = SDGameManager.T ("Select1Knight");
			SLPopoutController.CreatePopoutMessage(msg,901);
			return;
		}

		int enterTime = PlayerPrefs.GetInt ("EnterTime" + HOUSETAG, 0);
		Debug.Log("EnterTime" + HOUSETAG + enterTime);

		// With enterSumTime 3, a stored 2 becomes 3 here, and the next enterBtnTapped shows
		// ChallengeFinish.
		PlayerPrefs.SetInt("EnterTime" + HOUSETAG,(enterTime+1));
		// Stores the coin total at the start of the run on SDGameManager, next to the reset run
		// flags.
		PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
		PersistentSingleton<SDGameManager>.Instance.isGameFinished = false;
		//get materials init
		PersistentSingleton<SDGameManager>.Instance.dropMaterials = new int[SDConstants.materialTypeNum];

		for(int i = 0; i < SDConstants.materialTypeNum; i++){
			PersistentSingleton<SDGameManager>.Instance.dropMaterials[i] = 0;
		}

		//init freegold times
		PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes = 0;
		PersistentSingleton<SDGameManager>.Instance.startLevel = 1;
		PersistentSingleton<SDGameManager>.Instance.currentLevel = 1;
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		// load the scene

		SLLoadingSceneController.LoadScene("GameScene");
	}

}
