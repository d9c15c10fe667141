/*
 * Builds and runs the rebirth confirmation panel. initRelicSelectPanel fills a text with the
 * stones a rebirth would grant and may raise a one-time compensation popup. The confirm button
 * then plays an effect and runs IEReactiveAnim, which grants the stones, wipes progress, advances
 * the dimension and loads another scene. getElfInfo and addElfStone compute the same total from
 * the same data manager values, one for display and one for the grant. The PlayerPrefs key
 * "GetElfStoneCompensation" is shared by checkElfStoneCompensation and confirmReactiveBtnTapped,
 * and it blocks the rebirth until it is 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RTRelicSelect : MonoBehaviour {

	// Use this for initialization
	public SDReactiveDoor _reactiveDoor;
	public RTLeague _league;
	public SDHomeScene homeScene;

	void Start () {
		
	}

	public Text relicConfirmText;

	/// <summary>
	/// Registers one pooled copy of the revive effect so playReactiveAnim can play it later. It
	/// then composes the confirmation text and ends with the compensation check, so the popup can
	/// appear as the panel opens.
	/// </summary>
	public void initRelicSelectPanel()
	{
		// 特效池化注册
		SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectRevive, 1);
		if(PersistentSingleton<SDGameManager>.Instance.DEBUG_KEEP_SIX_KNIGHT)
		{
			relicConfirmText.text = SDGameManager.T("ReincarnateTextSix") +  "\n\n";
		}
		else
		{
			relicConfirmText.text = SDGameManager.T("ReincarnateText") +  "\n\n";
		}

		relicConfirmText.text += SDGameManager.T("ElfStoneCalcuInfo") + "\n";
		relicConfirmText.text += getElfInfo() + "\n\n";
		relicConfirmText.text += SDGameManager.T("ConfirmRebornText");

		checkElfStoneCompensation();

	}

	/// <summary>
	/// A player in dimension 0 is marked as compensated and sees no popup. Otherwise, until the
	/// flag is 1, it offers level times dimension squared stones: max level 200 in dimension 3
	/// gives 200 * 3 * 3 = 1800. Only the confirm action grants the stones and sets the flag, so
	/// cancelling leaves the offer to be shown again.
	/// </summary>
	public void checkElfStoneCompensation()
	{
		// 1维是不用算补偿的。
		int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		if(dimension == 0)
		{
			PlayerPrefs.SetInt("GetElfStoneCompensation" , 1);
		}

		if(PlayerPrefs.GetInt("GetElfStoneCompensation" , 0) == 1)
		{
			// 玩家奖过奖励。
			return;
		}

		int level = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();

		Number stoneNum = new Number(level) * dimension * dimension;

		string content = string.Format(SDGameManager.T("ElfStoneCompensation") , stoneNum.ToString() );

		SLPopoutController.CreatePopoutAlertLong("" , content , 901 , true , SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel , (c, d) =>
			{
				if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
				{
					PersistentSingleton<SDDataManager>.Instance.addElfStoneNum(stoneNum);
					PlayerPrefs.SetInt("GetElfStoneCompensation" , 1);
				}
			} , "con");
	}

	/// <summary>
	/// Each line shows a source value and its stone contribution, and the sum is then multiplied by
	/// a level factor. These rules must stay in step with addElfStone, or the displayed total will
	/// differ from what is granted.
	/// </summary>
	public string getElfInfo()
	{
		string info = string.Empty;

		Number totalNum = Number.Zero;

		info = string.Empty;
		int level = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		// Levels below 90 add nothing, while level 150 adds 150 - 100 + 10 = 60.
		int levelAddNum = level - 100 + 10;
		if(levelAddNum < 0)
		{
			levelAddNum = 0;
		}
		info += SDGameManager.T("ElfStone_CurrLv") + level + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + levelAddNum) +"\n";

		int star5Knight = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
		int star5KnightAddNum = star5Knight / 2;
		info += SDGameManager.T("ElfStone_5StarKnightsNum") + star5Knight + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + star5KnightAddNum) + "\n";

		int star5MaxLvKnight = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
		int star5MaxLvKnightAddNum = star5MaxLvKnight;
		info += SDGameManager.T("ElfStone_MaxLvKnightsNum") + star5MaxLvKnight + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + star5MaxLvKnightAddNum) + "\n";

		Number goldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
		// Coins are divided by a million and capped at 100, so 250,000,000 coins contribute 100.
		Number goldAddNum = goldNum / 1000 / 1000;
		if(goldAddNum > 100)
		{
			goldAddNum = new Number(100);
		}
		info += SDGameManager.T("ElfStone_GoldNum") + goldNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + goldAddNum) + "\n";

		int guildNum = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		int guildAddNum = guildNum / 3;
		info += SDGameManager.T("ElfStone_GuildNum") + guildNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + guildAddNum) + "\n";

		int forgePotionNum = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
		int forgePotionAddNum = forgePotionNum / 30;
		info += SDGameManager.T("ElfStone_ForgePotionNum") + forgePotionNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + forgePotionAddNum) + "\n";

		int star5EquipNum = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
		int star5EquipAddNum = star5EquipNum / 10;
		info += SDGameManager.T("ElfStone_MaxLvEquipNum") + star5EquipNum + "->" + SDGameManager.T("ElfStone") + getTextColor("green" , string.Empty + star5EquipAddNum) + "\n";

		totalNum = levelAddNum + star5KnightAddNum+ star5MaxLvKnightAddNum+ goldAddNum + guildAddNum + forgePotionAddNum + star5EquipAddNum;

		// Integer division truncates toward zero, so levels 91 to 100 give (level - 100) / 10 + 1
		// = 1. Level 90 gives 0 and zeroes the whole total, and level 150 gives 6.
		totalNum = totalNum * Mathf.Max(0 , (level - 100) / 10 + 1);
		info += string.Format(SDGameManager.T("ElfStone_Dimension_Text") , Mathf.Max(0 , (level - 100) / 10 + 1)) + "\n";



		info += "<color=#FF7660>" + SDGameManager.T("ElfStoneAvailable") +":" + totalNum +"</color>";


		return info;
	}

	/// <summary>
	/// While compensation is unclaimed, the tap re-offers it instead of starting the rebirth, so
	/// the player must accept it first.
	/// </summary>
	public void confirmReactiveBtnTapped()
	{
		if(PlayerPrefs.GetInt("GetElfStoneCompensation" , 0) == 0)
		{
			checkElfStoneCompensation();
			return;
		}

		playReactiveAnim();
		StartCoroutine(IEReactiveAnim());
	}

	public Animation rebornAnim;
	/// <summary>
	/// Waits three seconds for the animation, hides the panel through its CanvasGroup (which must
	/// exist on this object), resets the data, then loads the "new" scene after 1.5 more seconds.
	/// Deactivating this object stops its coroutines, so that call comes last.
	/// </summary>
	public IEnumerator IEReactiveAnim()
	{
		rebornAnim.gameObject.SetActive(true);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(9);
		yield return new WaitForSeconds(3f);
		this.gameObject.GetComponent<CanvasGroup>().alpha = 0.0f;
		clearData();

		yield return new WaitForSeconds(1.5f);
		PlayerPrefs.SetInt ("openSceneAnimPlayed" , 0);
		SLLoadingSceneController.LoadScene("new");
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// addElfStone runs first because it reads the max level, coins and other progress. Afterwards
	/// the level is set to 1 and the reset replaces the rest, which would shrink the grant if done
	/// earlier. The dimension is read and incremented by one before SetupDatas runs. homeScene may
	/// be unassigned, so it is checked.
	/// </summary>
	public void clearData()
	{
		addElfStone();
		RTHirePanel hirePanel = _league.hirePanel.GetComponent<RTHirePanel>();
		PersistentSingleton<SDDataManager>.Instance.resetPlayerData();
		PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(1);
		PersistentSingleton<SDDataManager>.Instance.SetDimension(PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1);
		_reactiveDoor.initReactiveDoor();
		PlayerPrefs.SetInt("JobsLockState", 0);
		PlayerPrefs.SetInt("ForgeLockState", 0);
		PlayerPrefs.SetString("missionRefreshTime" , "19700101000000");
		PlayerPrefs.SetString("goodsRefreshTime" , "19700101");
		PlayerPrefs.SetString("employersRefreshTime" , "19700101000000");
		PersistentSingleton<SDDataManager>.Instance.SetupDatas();
		if(homeScene)
		{
			homeScene.refreshRedDots();
		}
	}

	/// <summary>
	/// Repeats getElfInfo's formula without building text and adds the result to the stone count.
	/// For example, level 150 with no other sources grants 60 * 6 = 360.
	/// </summary>
	public void addElfStone()
	{
		Number totalNum = Number.Zero;

		int level = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		int levelAddNum = level - 100 + 10;
		if(levelAddNum < 0)
		{
			levelAddNum = 0;
		}

		int star5Knight = PersistentSingleton<SDDataManager>.Instance.getStar5KnightsNum();
		int star5KnightAddNum = star5Knight / 2;


		int star5MaxLvKnight = PersistentSingleton<SDDataManager>.Instance.getStar5MaxLvKnightsNum();
		int star5MaxLvKnightAddNum = star5MaxLvKnight;


		Number goldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
		Number goldAddNum = goldNum / 1000 / 1000;

		if(goldAddNum >100)
		{
			goldAddNum = new Number(100);
		}

		int guildNum = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		int guildAddNum = guildNum / 3;


		int forgePotionNum = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType("forgePotion");
		int forgePotionAddNum = forgePotionNum / 30;


		int star5EquipNum = PersistentSingleton<SDDataManager>.Instance.getStar5EquipmentsNum();
		int star5EquipAddNum = star5EquipNum / 10;

		totalNum = levelAddNum + star5KnightAddNum + star5MaxLvKnightAddNum + goldAddNum + guildAddNum + forgePotionAddNum + star5EquipAddNum;


		int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();


		totalNum = totalNum * Mathf.Max(0 , (level - 100) / 10 + 1);

		PersistentSingleton<SDDataManager>.Instance.addElfStoneNum(totalNum);
	}


	/// <summary>
	/// Fades this panel out and refreshes the home info only when a home scene is linked.
	/// </summary>
	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
		if(homeScene)
		{
			homeScene.refreshHomeInfo();
		}
	}


	public void playReactiveAnim()
	{
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive(new Vector3(0 , 0 , 200));
	}

	/// <summary>
	/// Wraps text in a rich-text color tag for "red", "green" or "blue". Any other name returns an
	/// empty string, so the text is dropped.
	/// </summary>
	public string getTextColor(string color , string txt)
	{
		string colorTxt = string.Empty;

		if(color == "red")
		{
			colorTxt = "<color=#FF0000FF>"  + txt +  "</color>";
		}
		else if(color == "green")
		{
			colorTxt = "<color=#68C26CFF>"  + txt +  "</color>";
		}
		else if(color == "blue")
		{
			colorTxt = "<color=#3485FFFF>"  + txt +  "</color>";
		}
		return colorTxt;
	}

}
