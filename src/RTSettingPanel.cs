/*
 * Drives the settings panel. Toggle buttons flip flags in the data manager's settingData, and a
 * refresh method re-tints the button images to match; music and sound changes are also passed to
 * the game manager. The panel shows the kingdom name with a generation suffix, written as Chinese
 * numerals unless the language is English. It also offers a player statistics panel, an intro
 * panel that pauses the game while open, and a confirmed return to the home scene. Several
 * references are optional and null-checked, so the panel works in scenes that lack them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSettingPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public Image musicImage;
	public Image soundImage;
	public Image hapticImage;
	public Image hapticBgImage;
	public Transform backHomeBtn;

	public Text playerInfoText;
	public Text playerInfoText2;
	public Transform introPanel;
	public Text kingdomNamePart1;
	public Text kingdomNamePart2;
	public Transform playerInfoPanel;
	public Text kingdomNameInfo1;
	public Text kingdomNameInfo2;

	public Text GameCenterIDText;

	public RTCountDown uploadCD;
	public RTCountDown downloadCD;

	public RTBasicRedDotController inviteRedDot1;
	public RTBasicRedDotController inviteRedDot2;

	/// <summary>
	/// Runs each refresh so an opening panel reflects the current settings, scene and kingdom.
	/// Countdowns and red dots are updated only when they are assigned.
	/// </summary>
	public void initSettingPanel()
	{
		refreshMusicState();
		refreshBackHomeState();
		refreshHapticTouchBtnState();
		refreshKindomName();
		refreshGameCenterID();
		if(uploadCD != null)
		{
			uploadCD.initState();
		}
		if(downloadCD != null)
		{
			downloadCD.initState();
		}

		if(inviteRedDot1 != null)
		{
			inviteRedDot1.CheckRedDot();
		}
		if(inviteRedDot2 != null)
		{
			inviteRedDot2.CheckRedDot();
		}
	}

	public void refreshGameCenterID()
	{
	}

	/// <summary>
	/// kingdomNamePart2 is expected to be assigned whenever part 1 is. Dimension 0 shows no suffix.
	/// </summary>
	public void refreshKindomName()
	{
		if(kingdomNamePart1 != null)
		{
			kingdomNamePart1.text = PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName;
			int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
			if(dimension == 0)
			{
				kingdomNamePart2.text = string.Empty;
			}
			else
			{
				kingdomNamePart2.text = getKindomDimension(dimension) + SDGameManager.T("Generation");
			}
		}
	}

	public void testKingdomName()
	{
		for(int i = 0; i < 1001; i++)
		{
			getKindomDimension(i);
		}
	}

	public void VersionContentBtnTapped()
	{
		string versionContent = SDGameManager.T("Verion_Content_201901");

		// Records the flag before showing the popout, whose callback does nothing.
		PlayerPrefs.SetInt("FirstTimeShowVersionContent201901", 1);
		SLPopoutController.CreatePopoutAlertLong2(SDGameManager.T("Verion_Title") , versionContent , 901 , true , SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel , (c, d) =>
			{
			} , "con");
	}

	/// <summary>
	/// English returns the plain number plus a space, and 1000 or more returns plain digits.
	/// Otherwise it builds numerals: 105 gives 一百零五 (hundreds, a 零 for the empty tens, then units),
	/// 110 gives 一百一十, 15 gives 一十五 and 100 gives just 一百.
	/// </summary>
	public string getKindomDimension(int dimension)
	{
		int d = dimension;
		string result = string.Empty;
		if(I2.Loc.LocalizationManager.CurrentLanguage == "English")
		{
			return dimension + " ";
		}

		if(d >= 1000)
		{
			result = string.Empty + d;
			Debug.Log(d + ":" + result + "世");
			return result;
		}

		if(d >= 100)
		{
			result = result + getChar(d/100) + "百";
		}

		if(d >= 10)
		{
			int tenDigit = (d % 100) / 10;
			int singleDigit = (d % 10);

			// A zero tens digit writes 零 only when units follow, so 100 does not end in 零.
			if(tenDigit == 0)
			{
				if(singleDigit != 0)
					result = result + getChar(tenDigit);
			}
			else
			{
				result = result + getChar(tenDigit) + "十";
			}

			if(singleDigit != 0)
			{
				result = result + getChar(singleDigit) + string.Empty;
			}
		}
		else
		{
			result += getChar(d);
		}

		Debug.Log(d + ":" + result + "世");

		return result;
	}

	/// <summary>
	/// Maps 0 to 9 to one numeral each; any other value returns an empty string.
	/// </summary>
	public string getChar(int i)
	{
		string result = string.Empty;
		if(i == 0)
		{
			result = "零";
		}

		if(i == 1)
		{
			result = "一";
		}

		if(i == 2)
		{
			result = "二";
		}

		if(i == 3)
		{
			result = "三";
		}

		if(i == 4)
		{
			result = "四";
		}

		if(i == 5)
		{
			result = "五";
		}

		if(i == 6)
		{
			result = "六";
		}

		if(i == 7)
		{
			result = "七";
		}

		if(i == 8)
		{
			result = "八";
		}

		if(i == 9)
		{
			result = "九";
		}

		return result;
	}

	public void showPlayerInfoPanel()
	{
		playerInfoPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(playerInfoPanel);
		refreshPlayerInfoText();
	}

	public void hidePlayerInfoPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(playerInfoPanel);
	}

	public void testBytesToString() // 外部测试用
	{
		 // 测试是否能将byte 转为string 再转为byte
		 byte[] bytes = new byte[]{ 0x82, 0xc8, 0xea , 0x17};
		 string txt = System.Text.Encoding.UTF8.GetString(bytes);
		 byte[] bytes2 =System.Text.Encoding.UTF8.GetBytes(txt);
		 // BitConverter joins hex pairs with dashes, so the string is split on '-' before each
		 // pair is parsed back in base 16.
		 string base16 =System.BitConverter.ToString(bytes);
		 string[] base16Strs =  base16.Split(new char[] { '-' });
		byte[] base16Bytes = new byte[base16Strs.Length];
		 for (int i = 0; i < base16Strs.Length; i++)
		 { 
			base16Bytes[i] = System.Convert.ToByte(base16Strs[i], 16);
		 }

		string base64 = System.Convert.ToBase64String(bytes);
		byte[] bytes3 =System.Convert.FromBase64String(base64);
	}

	public void refreshPlayerInfoText()
	{
		// The time is divided by 60 and rounded to two decimals: 125 becomes 2.0833…, then
		// Round(208.33) / 100 = 2.08.
		float onlineMin = PersistentSingleton<SDDataManager>.Instance.GetPlayerOnlineTime() / 60f;
		float MinAfterRound = (float)Mathf.Round(onlineMin * 100)/ 100;
		// Labels go in playerInfoText and values in playerInfoText2, line by line, so both must
		// keep the same order.
		playerInfoText.text = SDGameManager.T("PlayerGameTime") + "：\n";
		playerInfoText.text += SDGameManager.T("PlayerBattleTimes") + "：\n";
		playerInfoText.text += SDGameManager.T("PlayerMaxPassLevel") + "：\n";

		playerInfoText2.text = MinAfterRound + SDGameManager.T("MINUTE") +"\n";
		playerInfoText2.text += PlayerPrefs.GetInt("battleTimes" , 0) + "\n";
		playerInfoText2.text += PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() + "\n";

		kingdomNameInfo1.text = PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName;
		int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		if(dimension == 0)
		{
			kingdomNameInfo2.text = string.Empty;
		}
		else
		{
			kingdomNameInfo2.text = getKindomDimension(dimension) + SDGameManager.T("Generation");
		}
	}
	
	public void refreshBackHomeState()
	{
		Debug.Log("Current Scene Name:" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		// The back-home button is shown only in the scene named "GameScene".
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene")
		{
			backHomeBtn.gameObject.SetActive(true);
		}
		else
		{
			backHomeBtn.gameObject.SetActive(false);
		}
	}

	public void musicBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn)
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn = false;
		}
		else
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn = true;
		}

		refreshMusicState();
	}

	public void soundEffectBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn)
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn = false;
		}
		else
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn = true;
		}

		// Calls refreshMusicState because that one method re-tints both images and pushes both
		// flags to the game manager.
		refreshMusicState();
	}

	public void hapticTouchBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.enableHapticTouch)
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.enableHapticTouch = false;
		}
		else
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.enableHapticTouch = true;
		}

		refreshHapticTouchBtnState();
	}

	public void backHomeBtnTapped()
	{
		// On confirm, it loads HomeScene and resets the game manager's goldRate,
		// isSpeed3ModeEnabled and isShowInteAds. Cancelling changes nothing.
		SLPopoutController.CreatePopoutAlert(string.Empty , SDGameManager.T("BACK_HOME_HINT"), 901 , true , SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel , (c, d) =>
			{	
				if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm )
				{
					SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
					SLLoadingSceneController.LoadScene("HomeScene");
					PersistentSingleton<SDGameManager>.Instance.goldRate = 1.0f;
					PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled = false;
					PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true;
				}
			} , "con");
	}

	public void refreshMusicState()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn)
		{
			musicImage.color = Color.white;
		}
		else
		{
			// The off state keeps the image visible but drops its alpha to 125 of 255.
			musicImage.color = new Color32(255, 255, 255, 125);
		}

		if(PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn)
		{
			soundImage.color = Color.white;
		}
		else
		{
			soundImage.color = new Color32(255, 255, 255, 125);
		}

		PersistentSingleton<SDGameManager>.Instance.UpdateMusicAndSoundState();
	}

	public void refreshHapticTouchBtnState()
	{
		// The haptic images are optional. When either is missing, the setting still flips, but
		// nothing is re-tinted.
		if(hapticImage != null && hapticBgImage != null)
		{
			if(PersistentSingleton<SDDataManager>.Instance.settingData.enableHapticTouch)
			{
				hapticImage.color = Color.white;
				hapticBgImage.color = Color.white;
			}
			else
			{
				hapticImage.color = new Color32(255, 255, 255, 125);
				hapticBgImage.color = new Color32(255, 255, 255, 125);
			}
		}
	}

	/// <summary>
	/// Pauses the game while the intro is open. introCloseBtnTapped unpauses but does not re-show
	/// this panel.
	/// </summary>
	public void introBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(introPanel);
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
	}

	public void introCloseBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(introPanel);
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
	}
	

	public void closeBtnTapped()
	{
		// Also clears the pause flag, so closing this panel never leaves the game paused.
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
	}
}
