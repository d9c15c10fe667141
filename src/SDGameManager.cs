/*
 * Holds game-wide state for one persistent game manager: flags set by panels and gameplay, debug
 * switches, run timing, and references to audio, ads and purchase panels. On the instance that is
 * the registered singleton, Awake adds a localization resource component. Start then creates the
 * music and ad objects as children and applies the saved music and sound settings, which must come
 * after the music object exists. Update adds up play time each frame. Static helpers return a
 * translated term or the key itself, and the default font loads on first request.
 */
using System;
using UnityEngine;

public class SDGameManager : PersistentSingleton<SDGameManager>
{
	public bool isUsingPotion;
	public int currentLevel;

	public int startLevel;

	public bool showEnemyState;

	public bool openAllBonus;

	public bool alwaysGoodEvent;

	public SLSoundManager audioManager;

	public AndroidAdSdk androidAdSdk;

	public int currentHeroTeamIndex;

	public SDConstants.MineType currentMineType;

	public int currentEmployerIndex;

	public bool isGamePaused;

	public bool isGaming;

	public bool isGameFinished;

	public bool isBuyItemsFromStore;

	public bool isSellItemsFromStore;

	public bool isHireKnignt;

	public bool isSelectKnight;

	public SDConstants.KnightSelectType knightSelectType;

	public bool isFirstTimeEnterGame;

	public bool isFirstTimeInitAds;

	public bool isQuickSellItems;

	public bool isFromKnightManagerPanel;

	public int[] dropMaterials;

	public int lastMaxPassLevel;

	public bool isSpeed3ModeEnabled;

	public int freeCoinGetTimes;

	public RTPurchasePanel inPurchaseStorePanelIOS;

	public RTPurchasePanel inPurchaseStorePanelGP;

	public RTPurchasePanel inPurchaseStorePanelOfficial;

	public RTPurchasePanel inPurchaseStorePanelAdsOnly;

	public SDConstants.AdsRewardType type;

	public int watchAdsType;

	public bool isShowInteAds;

	/// <summary>
	/// NonSerialized fields are neither shown in the Inspector nor saved with the scene, so these
	/// switches always start from their initializers.
	/// </summary>
	[NonSerialized]
	public bool DEBUG_DISABLE_VIP = true;

	[NonSerialized]
	public bool DEBUG_DISABLE_PURCHASE = true;

	[NonSerialized]
	public bool DEBUG_GP_LOGIN_BEFORE_GAME = true;

	[NonSerialized]
	public bool DEBUG_NOT_CONSUME_MP;

	[NonSerialized]
	public bool DEBUG_GODLIKE;

	[NonSerialized]
	public bool DEBUG_UNLOCK_ALL_CAREER;

	[NonSerialized]
	public bool isDebug;

	[NonSerialized]
	public bool DEBUG_CN_VERSION = true;

	[NonSerialized]
	public bool DEBUG_SHOW_GIFT;

	[NonSerialized]
	public bool DEBUG_HIDE_ADS;

	[NonSerialized]
	public bool DEBUG_HIDE_EQUIP;

	public int battleTimes;

	[NonSerialized]
	public SDConstants.ChannelType channelType = SDConstants.ChannelType.GP;

	[NonSerialized]
	public bool DEBUG_SKIP_INTRO;

	[NonSerialized]
	public bool DEBUG_SKIP_ADS_AND_PAY;

	[NonSerialized]
	public bool DEBUG_ENABLE_TCN = true;

	[NonSerialized]
	public bool DEBUG_TEST_TCN;

	[NonSerialized]
	public bool DEBUG_ENABLE_SHARE = true;

	[NonSerialized]
	public bool DEBUG_ENBLE_PAY = true;

	[NonSerialized]
	public bool DEBUG_SHOW_INVITE = true;

	[NonSerialized]
	public bool DEBUG_KEEP_SIX_KNIGHT;

	public DateTime deviceStartTime;

	public int deviceUseTime;

	public float runTime;

	public bool canRevive = true;

	public Number gameStartGoldNum = Number.Zero;

	public float goldRate = 1f;

	public Number rewardNum = Number.Zero;

	public Font defaultFont;

	[NonSerialized]
	public bool isOfficialPrironorVersion;

	public SDConstants.GameType gameType;

	protected override void Awake()
	{
		base.Awake();
		// An instance that is not the registered Instance skips this and keeps no localization
		// component of its own.
		if (PersistentSingleton<SDGameManager>.Instance == this) {
			base.gameObject.AddComponent<I2.Loc.ResourceManager> ();
		}
	}

	private void Update()
	{
		// runTime keeps fractional seconds and deviceUseTime keeps whole seconds truncated, so
		// 12.7 seconds of play gives 12.
		runTime += Time.deltaTime;
		deviceUseTime = (int)runTime;
	}

	private void Start()
	{
		if (PersistentSingleton<SDGameManager>.Instance == this)
		{
			SetupMusicSource();
			SetupAdsSource();
			UpdateMusicAndSoundState();
			// A value of -1 is Unity's SleepTimeout.NeverSleep, so the screen does not dim while
			// the game runs.
			Screen.sleepTimeout = -1;
			// The timers are reset here, so Update counts play time from the end of Start.
			deviceStartTime = PersistentSingleton<SDDataManager>.Instance.GetDeviceStartTime();
			deviceUseTime = 0;
			runTime = 0f;
		}
	}

	public void SetupMusicSource()
	{
		Transform original = (Transform)Resources.Load("Music/bgm", typeof(Transform));
		Transform transform = (Transform)UnityEngine.Object.Instantiate(original);
		transform.parent = base.transform;
		audioManager = transform.GetComponent<SLSoundManager>();
		// Ignoring listener volume keeps the music at its own volume when AudioListener.volume is
		// set to 0. This lets the music toggle and the sound-effect toggle in
		// UpdateMusicAndSoundState work separately.
		audioManager.audioSource.ignoreListenerVolume = true;
		audioManager.audioSource.loop = true;
	}

	public void SetupAdsSource()
	{
		Transform original = (Transform)Resources.Load("Prefab/AD_SDK_MOUDULE", typeof(Transform));
		Transform transform = (Transform)UnityEngine.Object.Instantiate(original);
		// Renaming removes the "(Clone)" suffix that Instantiate adds, so the object has a fixed
		// name.
		transform.name = "AD_SDK_MOUDULE";
		transform.parent = base.transform;
		androidAdSdk = transform.GetComponent<AndroidAdSdk>();
	}

	public void UpdateMusicAndSoundState()
	{
		// Music is muted by setting its volume to 0 rather than stopping playback, so it keeps
		// looping silently.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn)
		{
			audioManager.audioSource.volume = 1f;
		}
		else
		{
			audioManager.audioSource.volume = 0f;
		}
		if (PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn)
		{
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
	}

	public static string GetTranslation(string s)
	{
		string text = I2.Loc.LocalizationManager.GetTermTranslation(s, true, 0, true);
		// If no translation is found, the key itself is returned. An unknown term "foo" comes back
		// as "foo".
		if (text == null || text.Length == 0)
		{
			text = s;
		}
		return text;
	}

	/// <summary>
	/// Works the same as GetTranslation, as a shorter name.
	/// </summary>
	public static string T(string s)
	{
		string text = I2.Loc.LocalizationManager.GetTermTranslation(s, true, 0, true);
		if (text == null || text.Length == 0)
		{
			text = s;
		}
		return text;
	}

	/// <summary>
	/// Opens the in-purchase store as its button in the player info bar does. The first-charge gift
	/// passes true and the panels short of diamonds pass false; the store opens the same way.
	/// </summary>
	public void goToStore(SLPlayerInfoController playerInfoController, bool isChargeGift)
	{
		playerInfoController.inPurchaseStoreBtnTapped();
	}

	public Font getDefaultFont()
	{
		// The font is loaded once and cached. If the resource is not found, the field stays null
		// and each call tries to load it again.
		if (defaultFont == null) {
			defaultFont = (Font)Resources.Load("Font/font_cnt", typeof(Font));
		}
		return defaultFont;
	}
}
