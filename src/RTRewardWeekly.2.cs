/*
 * Shows a weekly reward panel to subscribers only. initWeeklyReward switches between a claimable
 * state and a greyed state with the next claim date, based on days since the last claim. Claiming
 * saves the claim time, redraws the panel and runs IEGet5StarKnight. That coroutine plays an
 * animation, then fills rareHeroInfoPanel with a hero rolled by getRandomRareKnight. For
 * non-subscribers the panel is deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using I2.Loc;

public class RTRewardWeekly : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public Sprite[] bgSps;
	public Image bgImg;
	public Button GetRewardBtn;
	public Text nextRewardTime;

	public void initWeeklyReward()
	{
		if(PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
		{
			this.gameObject.SetActive(true);
			// The reward is claimable only after more than seven days, so exactly seven still
			// shows the greyed state. bgSps needs at least two sprites.
			if(PersistentSingleton<SDDataManager>.Instance.GetDaysSinceLastWeeklyReward() > 7)
			{
				//正常日
				bgImg.sprite = bgSps[0];
				GetRewardBtn.enabled = true;
				nextRewardTime.text = string.Empty;
				rewardBtn.gameObject.SetActive(true);
			}
			else
			{
				//灰色
				bgImg.sprite = bgSps[1];
				GetRewardBtn.enabled = false;
				nextRewardTime.text = SDGameManager.T("VIP_NEXT_REWARD_TIME") + getNextRewardTime();
				rewardBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public string getNextRewardTime()
	{
		string tempTime = PlayerPrefs.GetString("lastSubscribedWeeklyRewardTime" , "19700101");
		DateTime myTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		// When the stored string is non-empty, TryParseExact overwrites myTime with the parsed
		// date, or with DateTime's default value if parsing fails. The current time survives only
		// for an empty stored string.
		if(tempTime.Length > 0)
		{
			DateTime.TryParseExact(tempTime , "yyyyMMdd" , System.Globalization.CultureInfo.CurrentCulture , System.Globalization.DateTimeStyles.None , out myTime);
		}
		// Shown date is the last claim plus eight days, matching the button unlocking only after
		// more than seven days.
		DateTime tomorrow = myTime.AddDays(8);
		string timeStr = tomorrow.ToString("yyyy-MM-dd");
		return timeStr;
	}

	public Transform rareHeroInfoPanel;
	public Transform getKnightAnim;
	public Transform rewardBtn;
	public void getRewardBtnTapped()
	{
		getKnight();
	}

	/// <summary>
	/// The claim time is saved before initWeeklyReward redraws, so the redraw reads the new claim.
	/// A full guild only shows a message and saves nothing.
	/// </summary>
	public void getKnight()
	{
		if(PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
		{
			PersistentSingleton<SDDataManager>.Instance.SaveSubscribedWeeklyRewardTime();
			StartCoroutine(IEGet5StarKnight());
			initWeeklyReward();
		}
		else
		{
			string mes = SDGameManager.T("GuildFull");
			SLPopoutController.CreatePopoutMessage(mes);
		}

	}


	/// <summary>
	/// Resets the animation's scale before fading it in, waits 1.1 s, fades it out and waits 0.3 s.
	/// Only then does it roll the hero, before initialising and showing the rare knight info.
	/// </summary>
	public IEnumerator IEGet5StarKnight()
	{
		getKnightAnim.transform.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
		yield return new WaitForSeconds(1.1f);

		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
		yield return new WaitForSeconds(0.3f);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
		getRandomRareKnight();
		RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		info.initHeroInfoPanel();
		info.getRareKnigts();
	}

	/// <summary>
	/// Picks a career uniformly from the unlocked list, or from careers 0 to 8 under the debug
	/// flag, so the list must not be empty. The level is 5 when a roll in 0–99 is below 50 and 4
	/// otherwise, an even split. The id is career * 100000 plus an integer in [20000*(lv-1),
	/// 20000*lv), so career 3 at level 5 gives 380000 to 399999.
	/// </summary>
	public void getRandomRareKnight()
	{
		SDDataManager dataMaster = PersistentSingleton<SDDataManager>.Instance;

		DateTime timeNow = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		int randomSeed = dataMaster.getInteger(timeNow.ToString("MMddHHmmss"));

		List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();

		if(PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
		{
			unlockedCareers = new List<int>();
			for(int i = 0; i < 9; i++)
			{
				unlockedCareers.Add(i);
			}
		}

		int careerCount = unlockedCareers.Count;
		int randomCareer = unlockedCareers[UnityEngine.Random.Range(0 , careerCount)];

		List<Dictionary<string , string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight" + randomCareer);

		List<int> finalResult = new List<int>();

		int maxUnlockLv = 4;
		int randomNum = UnityEngine.Random.Range(0,100);
		if(randomNum < 50)
		{
			maxUnlockLv = 5;
		}

		int selectHeroId = randomCareer * 100000 + UnityEngine.Random.Range(20000*(maxUnlockLv-1),20000*maxUnlockLv);
		Number selectHeroExp = getRandomExpByLevel(maxUnlockLv);

		RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		heroInfo.currentSelectHeroId = selectHeroId;
		heroInfo.currentSelectHeroExp = selectHeroExp;
		heroInfo.currentSelectHeroLv = maxUnlockLv;
		heroInfo.initHeroInfoPanel();
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so level 4 yields 676 to 3049. Levels outside
	/// 1 to 5 return zero, and getRandomRareKnight only passes 4 or 5.
	/// </summary>
	public Number getRandomExpByLevel(int maxUnlockLv)
	{
		Number result = Number.Zero;
		Number perExp = new Number("100");
		if(maxUnlockLv == 1)
		{
			result = new Number("" + UnityEngine.Random.Range(0 , 100));
		}
		else if(maxUnlockLv == 2)
		{
			result = new Number("" + UnityEngine.Random.Range(71 , 325));
		}
		else if(maxUnlockLv == 3)
		{
			result = new Number("" + UnityEngine.Random.Range(596,675));
		}
		else if(maxUnlockLv == 4)
		{
			result = new Number("" + UnityEngine.Random.Range(676,3050));
		}
		else if(maxUnlockLv == 5)
		{
			result = new Number("" + UnityEngine.Random.Range(3051,5950));
		}
		return result;
	}
}
