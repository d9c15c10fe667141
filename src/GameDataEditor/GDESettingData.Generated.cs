/*
 * Holds one record of player settings and progress under a string record key, keeping each value
 * in a private field and pushing every change through GDEDataManager under that record key plus a
 * per-value key string. Values reach the object two ways. LoadFromDict copies them from a supplied
 * dictionary and then lets LoadFromSavedData overlay whatever is saved. The Reset methods ask the
 * manager to restore a default and read it back. Scalar properties write themselves on assignment,
 * but the eight list fields are plain public lists that reach saved data only when their Set_
 * method is called. SaveToDict exports the in-memory state, and ShallowClone copies everything
 * into a second record under a fresh random key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace GameDataEditor
{
  /// <summary>
  /// Derives from IGDEData, which the base(key) call and the override members show to be a class
  /// and not an interface; it supplies _key, SchemaName() and the load and save hooks overridden
  /// below. Every read and write in this class is addressed by _key, so one instance always speaks
  /// for exactly one record at a time, and two instances built with the same key would write into
  /// the same record.
  /// </summary>
  public class GDESettingData : IGDEData
  {
    /// <summary>
    /// Each stored value is a private backing field followed by a static key string. The property
    /// reads the field, and the key names the value's slot inside the record. The field is only the
    /// in-memory copy: the load and reset methods assign fields directly, which refreshes memory
    /// without writing anything, while the public setters are the path that also writes to saved
    /// data.
    /// </summary>
    [SerializeField]
    private bool _isMusicOn;
    /// <summary>
    /// Key strings are static, so all instances share them and only _key separates one record from
    /// another. The same string feeds SetBool, GetBool, ToGDEDict, TryGetBool and ResetToDefault
    /// for this value. Changing the text here moves the value to a different slot, and anything
    /// saved under the old text would no longer be read back by LoadFromSavedData.
    /// </summary>
    [SerializeField]
    private static string isMusicOnKey = "isMusicOn";
    [SerializeField]
    private bool _isSoundEffectOn;
    [SerializeField]
    private static string isSoundEffectOnKey = "isSoundEffectOn";
    [SerializeField]
    private bool _isAutoBattle;
    [SerializeField]
    private static string isAutoBattleKey = "isAutoBattle";
    [SerializeField]
    private bool _isAutoHang;
    [SerializeField]
    private static string isAutoHangKey = "isAutoHang";
    [SerializeField]
    private bool _isSpeed3ModeEnabled;
    [SerializeField]
    private static string isSpeed3ModeEnabledKey = "isSpeed3ModeEnabled";
    [SerializeField]
    private bool _enableHapticTouch;
    [SerializeField]
    private static string enableHapticTouchKey = "enableHapticTouch";
    [SerializeField]
    private bool _enablePush;
    [SerializeField]
    private static string enablePushKey = "enablePush";
    [SerializeField]
    private bool _fondPurchaseState;
    [SerializeField]
    private static string fondPurchaseStateKey = "fondPurchaseState";
    [SerializeField]
    private bool _obmelioNewVersion;
    [SerializeField]
    private static string obmelioNewVersionKey = "obmelioNewVersion";
    [SerializeField]
    private bool _ChargeGiftGotState;
    [SerializeField]
    private static string ChargeGiftGotStateKey = "ChargeGiftGotState";
    [SerializeField]
    private bool _show7DaysActivity;
    [SerializeField]
    private static string show7DaysActivityKey = "show7DaysActivity";
    [SerializeField]
    private bool _newFlagReplace;
    [SerializeField]
    private static string newFlagReplaceKey = "newFlagReplace";
    [SerializeField]
    private bool _newFlagWake;
    [SerializeField]
    private static string newFlagWakeKey = "newFlagWake";
    [SerializeField]
    private bool _Redeem20190513;
    [SerializeField]
    private static string Redeem20190513Key = "Redeem20190513";
    [SerializeField]
    private bool _allNewVersion;
    [SerializeField]
    private static string allNewVersionKey = "allNewVersion";
    [SerializeField]
    private bool _show7Days0524;
    [SerializeField]
    private static string show7Days0524Key = "show7Days0524";
    /// <summary>
    /// The int fields start at 0 in a new instance and their setters apply no range or sign check,
    /// so negatives and very large values are stored exactly as given. Where a caller treats one of
    /// these ints as a flag, a step index or a counter, that meaning and its limits live entirely
    /// in the caller.
    /// </summary>
    [SerializeField]
    private int _battleSpeed;
    [SerializeField]
    private static string battleSpeedKey = "battleSpeed";
    [SerializeField]
    private int _WatchAdsSuccessNum;
    [SerializeField]
    private static string WatchAdsSuccessNumKey = "WatchAdsSuccessNum";
    [SerializeField]
    private int _reviveTimes;
    [SerializeField]
    private static string reviveTimesKey = "reviveTimes";
    [SerializeField]
    private int _doubleCoinTimes;
    [SerializeField]
    private static string doubleCoinTimesKey = "doubleCoinTimes";
    [SerializeField]
    private int _ForgeLockState;
    [SerializeField]
    private static string ForgeLockStateKey = "ForgeLockState";
    [SerializeField]
    private int _tut_reborn_enter_congress;
    [SerializeField]
    private static string tut_reborn_enter_congressKey = "tut_reborn_enter_congress";
    [SerializeField]
    private int _mainMissionProgress;
    [SerializeField]
    private static string mainMissionProgressKey = "mainMissionProgress";
    [SerializeField]
    private int _LastMainCastleMaxLevel;
    [SerializeField]
    private static string LastMainCastleMaxLevelKey = "LastMainCastleMaxLevel";
    [SerializeField]
    private int _tut_jobs;
    [SerializeField]
    private static string tut_jobsKey = "tut_jobs";
    [SerializeField]
    private int _doubleCoinState;
    [SerializeField]
    private static string doubleCoinStateKey = "doubleCoinState";
    [SerializeField]
    private int _tut_forge;
    [SerializeField]
    private static string tut_forgeKey = "tut_forge";
    [SerializeField]
    private int _tut_hire;
    [SerializeField]
    private static string tut_hireKey = "tut_hire";
    [SerializeField]
    private int _RefreshEmployersOnce;
    [SerializeField]
    private static string RefreshEmployersOnceKey = "RefreshEmployersOnce";
    [SerializeField]
    private int _tut_introHUT;
    [SerializeField]
    private static string tut_introHUTKey = "tut_introHUT";
    [SerializeField]
    private int _tut_introMOUNTAIN;
    [SerializeField]
    private static string tut_introMOUNTAINKey = "tut_introMOUNTAIN";
    /// <summary>
    /// Unlike the string-typed time values declared further down, this one is an int. It is written
    /// with SetInt, read with TryGetInt and GetInt, and exported as an int. Changing its type would
    /// mean changing the setter, both load passes, its Reset method and its SaveToDict line
    /// together, or reads and writes would use different kinds of call for the same key.
    /// </summary>
    [SerializeField]
    private int _EnterTimeHUT;
    [SerializeField]
    private static string EnterTimeHUTKey = "EnterTimeHUT";
    [SerializeField]
    private int _EnterTimeMOUNTAIN;
    [SerializeField]
    private static string EnterTimeMOUNTAINKey = "EnterTimeMOUNTAIN";
    [SerializeField]
    private int _firstTimePass100;
    [SerializeField]
    private static string firstTimePass100Key = "firstTimePass100";
    [SerializeField]
    private int _firstTimePass500;
    [SerializeField]
    private static string firstTimePass500Key = "firstTimePass500";
    [SerializeField]
    private int _tut_reborn;
    [SerializeField]
    private static string tut_rebornKey = "tut_reborn";
    [SerializeField]
    private int _tut_ending;
    [SerializeField]
    private static string tut_endingKey = "tut_ending";
    [SerializeField]
    private int _JobsLockState;
    [SerializeField]
    private static string JobsLockStateKey = "JobsLockState";
    [SerializeField]
    private int _tut_deco;
    [SerializeField]
    private static string tut_decoKey = "tut_deco";
    [SerializeField]
    private int _ExchangeMaterialState;
    [SerializeField]
    private static string ExchangeMaterialStateKey = "ExchangeMaterialState";
    [SerializeField]
    private int _StartAnimWatchTimes;
    [SerializeField]
    private static string StartAnimWatchTimesKey = "StartAnimWatchTimes";
    [SerializeField]
    private int _NoviceGift1Finish;
    [SerializeField]
    private static string NoviceGift1FinishKey = "NoviceGift1Finish";
    [SerializeField]
    private int _NoviceGift2Finish;
    [SerializeField]
    private static string NoviceGift2FinishKey = "NoviceGift2Finish";
    [SerializeField]
    private int _NoviceGift3Finish;
    [SerializeField]
    private static string NoviceGift3FinishKey = "NoviceGift3Finish";
    [SerializeField]
    private int _NoviceGift1Showed;
    [SerializeField]
    private static string NoviceGift1ShowedKey = "NoviceGift1Showed";
    [SerializeField]
    private int _NoviceGift2Showed;
    [SerializeField]
    private static string NoviceGift2ShowedKey = "NoviceGift2Showed";
    [SerializeField]
    private int _NoviceGift3Showed;
    [SerializeField]
    private static string NoviceGift3ShowedKey = "NoviceGift3Showed";
    [SerializeField]
    private int _PushPermission;
    [SerializeField]
    private static string PushPermissionKey = "PushPermission";
    [SerializeField]
    private int _PushNoti10;
    [SerializeField]
    private static string PushNoti10Key = "PushNoti10";
    [SerializeField]
    private int _PushNoti20;
    [SerializeField]
    private static string PushNoti20Key = "PushNoti20";
    [SerializeField]
    private int _signUpTimes;
    [SerializeField]
    private static string signUpTimesKey = "signUpTimes";
    [SerializeField]
    private int _showTrainReddot;
    [SerializeField]
    private static string showTrainReddotKey = "showTrainReddot";
    [SerializeField]
    private int _Redeemzalrelix2019111;
    [SerializeField]
    private static string Redeemzalrelix2019111Key = "Redeemzalrelix2019111";
    [SerializeField]
    private int _Redeemtaptaphappynewyear;
    [SerializeField]
    private static string RedeemtaptaphappynewyearKey = "Redeemtaptaphappynewyear";
    [SerializeField]
    private int _Redeemzalrelixgamescool;
    [SerializeField]
    private static string RedeemzalrelixgamescoolKey = "Redeemzalrelixgamescool";
    [SerializeField]
    private int _Redeemlemon2019gogogo11;
    [SerializeField]
    private static string Redeemlemon2019gogogo11Key = "Redeemlemon2019gogogo11";
    [SerializeField]
    private int _GetElfStoneCompensation;
    [SerializeField]
    private static string GetElfStoneCompensationKey = "GetElfStoneCompensation";
    [SerializeField]
    private int _openSceneAnimPlayed;
    [SerializeField]
    private static string openSceneAnimPlayedKey = "openSceneAnimPlayed";
    [SerializeField]
    private int _FirstTimeShowVersionContent201901;
    [SerializeField]
    private static string FirstTimeShowVersionContent201901Key = "FirstTimeShowVersionContent201901";
    [SerializeField]
    private int _battleTimes;
    [SerializeField]
    private static string battleTimesKey = "battleTimes";
    [SerializeField]
    private int _SignUpDone;
    [SerializeField]
    private static string SignUpDoneKey = "SignUpDone";
    [SerializeField]
    private int _FixEquipIndexBug;
    [SerializeField]
    private static string FixEquipIndexBugKey = "FixEquipIndexBug";
    [SerializeField]
    private int _isBigNumberVersion;
    [SerializeField]
    private static string isBigNumberVersionKey = "isBigNumberVersion";
    [SerializeField]
    private int _fixEquipmentsBug;
    [SerializeField]
    private static string fixEquipmentsBugKey = "fixEquipmentsBug";
    [SerializeField]
    private int _isNewTargetVersion;
    [SerializeField]
    private static string isNewTargetVersionKey = "isNewTargetVersion";
    [SerializeField]
    private int _SkipAllAds;
    [SerializeField]
    private static string SkipAllAdsKey = "SkipAllAds";
    [SerializeField]
    private int _isSubscibe;
    [SerializeField]
    private static string isSubscibeKey = "isSubscibe";
    [SerializeField]
    private int _VIPMonthCard;
    [SerializeField]
    private static string VIPMonthCardKey = "VIPMonthCard";
    [SerializeField]
    private int _Intro_Help;
    [SerializeField]
    private static string Intro_HelpKey = "Intro_Help";
    [SerializeField]
    private int _autoBattleHint;
    [SerializeField]
    private static string autoBattleHintKey = "autoBattleHint";
    [SerializeField]
    private int _badgeHint;
    [SerializeField]
    private static string badgeHintKey = "badgeHint";
    [SerializeField]
    private int _tut_start_game;
    [SerializeField]
    private static string tut_start_gameKey = "tut_start_game";
    [SerializeField]
    private int _first_time_fail_game;
    [SerializeField]
    private static string first_time_fail_gameKey = "first_time_fail_game";
    [SerializeField]
    private int _speed3LeftTime;
    [SerializeField]
    private static string speed3LeftTimeKey = "speed3LeftTime";
    [SerializeField]
    private int _InfiniteKniightRateState;
    [SerializeField]
    private static string InfiniteKniightRateStateKey = "InfiniteKniightRateState";
    [SerializeField]
    private int _FirstTimeShowRelicStore;
    [SerializeField]
    private static string FirstTimeShowRelicStoreKey = "FirstTimeShowRelicStore";
    [SerializeField]
    private int _FirstTimeShowShare;
    [SerializeField]
    private static string FirstTimeShowShareKey = "FirstTimeShowShare";
    [SerializeField]
    private int _showDecoReddot;
    [SerializeField]
    private static string showDecoReddotKey = "showDecoReddot";
    [SerializeField]
    private int _FirstTimeShowAdsExplain;
    [SerializeField]
    private static string FirstTimeShowAdsExplainKey = "FirstTimeShowAdsExplain";
    [SerializeField]
    private int _allSignUpTimes;
    [SerializeField]
    private static string allSignUpTimesKey = "allSignUpTimes";
    [SerializeField]
    private int _getLevelGemNum;
    [SerializeField]
    private static string getLevelGemNumKey = "getLevelGemNum";
    [SerializeField]
    private int _lastBuySummonNum;
    [SerializeField]
    private static string lastBuySummonNumKey = "lastBuySummonNum";
    [SerializeField]
    private int _tut_house;
    [SerializeField]
    private static string tut_houseKey = "tut_house";
    [SerializeField]
    private int _tut_altar;
    [SerializeField]
    private static string tut_altarKey = "tut_altar";
    [SerializeField]
    private int _RedeemObmeLio1;
    [SerializeField]
    private static string RedeemObmeLio1Key = "RedeemObmeLio1";
    [SerializeField]
    private int _RedeemObmeLio2;
    [SerializeField]
    private static string RedeemObmeLio2Key = "RedeemObmeLio2";
    [SerializeField]
    private int _RedeemObmeLio3;
    [SerializeField]
    private static string RedeemObmeLio3Key = "RedeemObmeLio3";
    /// <summary>
    /// String fields start as null in a new instance. The class never parses, trims or validates
    /// them, so the text format of each one is set entirely by the code that writes it and must be
    /// understood by the code that reads it back.
    /// </summary>
    [SerializeField]
    private string _watchVideoFor5Gem;
    [SerializeField]
    private static string watchVideoFor5GemKey = "watchVideoFor5Gem";
    [SerializeField]
    private string _randomGoodsRefreshTime;
    [SerializeField]
    private static string randomGoodsRefreshTimeKey = "randomGoodsRefreshTime";
    [SerializeField]
    private string _missionRefreshTime;
    [SerializeField]
    private static string missionRefreshTimeKey = "missionRefreshTime";
    [SerializeField]
    private string _HUTRefreshTime;
    [SerializeField]
    private static string HUTRefreshTimeKey = "HUTRefreshTime";
    [SerializeField]
    private string _MOUNTAINRefreshTime;
    [SerializeField]
    private static string MOUNTAINRefreshTimeKey = "MOUNTAINRefreshTime";
    [SerializeField]
    private string _lastDispatchCalculateTime;
    [SerializeField]
    private static string lastDispatchCalculateTimeKey = "lastDispatchCalculateTime";
    [SerializeField]
    private string _doubleCoinStartTime;
    [SerializeField]
    private static string doubleCoinStartTimeKey = "doubleCoinStartTime";
    [SerializeField]
    private string _employersRefreshTime;
    [SerializeField]
    private static string employersRefreshTimeKey = "employersRefreshTime";
    [SerializeField]
    private string _knightDailyRefreshTime;
    [SerializeField]
    private static string knightDailyRefreshTimeKey = "knightDailyRefreshTime";
    [SerializeField]
    private string _NoviceGift1StartTTime;
    [SerializeField]
    private static string NoviceGift1StartTTimeKey = "NoviceGift1StartTTime";
    [SerializeField]
    private string _NoviceGift2StartTTime;
    [SerializeField]
    private static string NoviceGift2StartTTimeKey = "NoviceGift2StartTTime";
    [SerializeField]
    private string _NoviceGift3StartTTime;
    [SerializeField]
    private static string NoviceGift3StartTTimeKey = "NoviceGift3StartTTime";
    [SerializeField]
    private string _firstDaySignUpTime;
    [SerializeField]
    private static string firstDaySignUpTimeKey = "firstDaySignUpTime";
    [SerializeField]
    private string _lastSubscribedWeeklyRewardTime;
    [SerializeField]
    private static string lastSubscribedWeeklyRewardTimeKey = "lastSubscribedWeeklyRewardTime";
    [SerializeField]
    private string _SubscribeBuyTime;
    [SerializeField]
    private static string SubscribeBuyTimeKey = "SubscribeBuyTime";
    [SerializeField]
    private string _lastReviveTime;
    [SerializeField]
    private static string lastReviveTimeKey = "lastReviveTime";
    [SerializeField]
    private string _lastDoubleCoinTime;
    [SerializeField]
    private static string lastDoubleCoinTimeKey = "lastDoubleCoinTime";
    [SerializeField]
    private string _PlayerVersion;
    [SerializeField]
    private static string PlayerVersionKey = "PlayerVersion";
    [SerializeField]
    private string _lastRefreshTimeMOUNTAIN;
    [SerializeField]
    private static string lastRefreshTimeMOUNTAINKey = "lastRefreshTimeMOUNTAIN";
    [SerializeField]
    private string _lastRefreshTimeHUT;
    [SerializeField]
    private static string lastRefreshTimeHUTKey = "lastRefreshTimeHUT";
    [SerializeField]
    private string _goodsRefreshTime;
    [SerializeField]
    private static string goodsRefreshTimeKey = "goodsRefreshTime";
    [SerializeField]
    private string _lastLoginTime;
    [SerializeField]
    private static string lastLoginTimeKey = "lastLoginTime";
    [SerializeField]
    private string _lastSubTimeSaveStr;
    [SerializeField]
    private static string lastSubTimeSaveStrKey = "lastSubTimeSaveStr";
    [SerializeField]
    private string _lastSubscribedDailyRewardTime;
    [SerializeField]
    private static string lastSubscribedDailyRewardTimeKey = "lastSubscribedDailyRewardTime";
    [SerializeField]
    private string _lastSubscribedWeeklyCheckTime;
    [SerializeField]
    private static string lastSubscribedWeeklyCheckTimeKey = "lastSubscribedWeeklyCheckTime";
    [SerializeField]
    private string _lastSignUpTime;
    [SerializeField]
    private static string lastSignUpTimeKey = "lastSignUpTime";
    [SerializeField]
    private string _lastGetDailyGem5Time;
    [SerializeField]
    private static string lastGetDailyGem5TimeKey = "lastGetDailyGem5Time";
    [SerializeField]
    private string _lastGetDailyGiftTime;
    [SerializeField]
    private static string lastGetDailyGiftTimeKey = "lastGetDailyGiftTime";
    [SerializeField]
    private string _lastGetGem10Time;
    [SerializeField]
    private static string lastGetGem10TimeKey = "lastGetGem10Time";
    [SerializeField]
    private string _lastBonusSpeed5Time;
    [SerializeField]
    private static string lastBonusSpeed5TimeKey = "lastBonusSpeed5Time";
    [SerializeField]
    private string _lastBuySummonTime;
    [SerializeField]
    private static string lastBuySummonTimeKey = "lastBuySummonTime";
    [SerializeField]
    private string _lastSaleRefeshTime;
    [SerializeField]
    private static string lastSaleRefeshTimeKey = "lastSaleRefeshTime";
    [SerializeField]
    private string _lastOpenStoreTime;
    [SerializeField]
    private static string lastOpenStoreTimeKey = "lastOpenStoreTime";
    [SerializeField]
    private string _lastBuyStar5Time;
    [SerializeField]
    private static string lastBuyStar5TimeKey = "lastBuyStar5Time";

    /// <summary>
    /// The list-valued entries have only a static key here. The list itself is a public field with
    /// no property, so assigning a new list or editing one in place is invisible to GDEDataManager
    /// until the matching Set_ method is called. Forgetting that call leaves saved data holding the
    /// previous contents.
    /// </summary>
    [SerializeField]
    private static string AndroidAdsSumKey = "AndroidAdsSum";
    /// <summary>
    /// Holds null on a new instance until LoadFromDict, LoadFromSavedData or Reset_AndroidAdsSum
    /// assigns it, because the constructor does not create it. Code that reads or adds to it before
    /// any load will meet null.
    /// </summary>
    public List<int> AndroidAdsSum;

    [SerializeField]
    private static string AndroidAdsGetStateKey = "AndroidAdsGetState";
    public List<int> AndroidAdsGetState;

    [SerializeField]
    private static string seatUnlockedKey = "seatUnlocked";
    public List<int> seatUnlocked;

    [SerializeField]
    private static string fondGotStateKey = "fondGotState";
    public List<int> fondGotState;

    [SerializeField]
    private static string chargeGotStateKey = "chargeGotState";
    public List<int> chargeGotState;

    [SerializeField]
    private static string consumeGotStateKey = "consumeGotState";
    public List<int> consumeGotState;

    [SerializeField]
    private static string saleItemsBuyTimesKey = "saleItemsBuyTimes";
    public List<int> saleItemsBuyTimes;

    [SerializeField]
    private static string AndroidAdsGetTimeKey = "AndroidAdsGetTime";
    /// <summary>
    /// The only list of strings. It is written with SetStringList and read with TryGetStringList
    /// and GetStringList, while the other seven lists use the int-list calls. It is also copied
    /// with new List&lt;string&gt; in ShallowClone.
    /// </summary>
    public List<string> AndroidAdsGetTime;

    /// <summary>
    /// Hands the key to the base constructor and then registers the record under this schema name
    /// and key. Nothing is loaded here: every field keeps its C# default (false, 0 or null) and
    /// every list is null until LoadFromDict or LoadFromSavedData runs. A caller must load before
    /// trusting any value read from a freshly built object.
    /// </summary>
    public GDESettingData(string key) : base(key)
      {
                  // Registration uses SchemaName() from the base, while SaveToDict writes the
                  // schema as the literal "Setting". The two are kept in step by hand rather than
                  // derived from one source.
                  GDEDataManager.RegisterItem(this.SchemaName(), key);
      }

    /// <summary>
    /// Reading returns only the in-memory copy and never consults GDEDataManager. A value changed
    /// in saved data by some other route is not seen here until LoadFromSavedData, LoadFromDict or
    /// a Reset method refreshes the field.
    /// </summary>
    public bool isMusicOn { 
      get 
      { 
        return _isMusicOn;
      } 
      set
      {
        // The equality check skips the write when nothing changed. With the field already true,
        // assigning true makes no SetBool call, while assigning false updates the field and stores
        // false. Every scalar property below repeats this pattern, so the number of writes depends
        // on changes, not on assignments.
        if (value != _isMusicOn)
        {
          // The field is updated first and then written, so the argument handed to SetBool is the
          // newly assigned value held by the field.
          _isMusicOn = value;
          // The write is addressed by _key as it stands at the moment of assignment. If
          // LoadFromDict or LoadFromSavedData has since moved _key to another record, this value
          // lands in that record, not in the one the object was constructed for.
          GDEDataManager.SetBool(_key, isMusicOnKey, _isMusicOn);
        }
      }
    }

    /// <summary>
    /// Independent of isMusicOn: each has its own key and its own write, so switching one never
    /// changes the other in memory or in storage, and each has its own Reset method.
    /// </summary>
    public bool isSoundEffectOn { 
      get 
      { 
        return _isSoundEffectOn;
      } 
      set
      {
        if (value != _isSoundEffectOn)
        {
          _isSoundEffectOn = value;
          GDEDataManager.SetBool(_key, isSoundEffectOnKey, _isSoundEffectOn);
        }
      }
    }

    public bool isAutoBattle { 
      get 
      { 
        return _isAutoBattle;
      } 
      set
      {
        if (value != _isAutoBattle)
        {
          _isAutoBattle = value;
          GDEDataManager.SetBool(_key, isAutoBattleKey, _isAutoBattle);
        }
      }
    }

    public bool isAutoHang { 
      get 
      { 
        return _isAutoHang;
      } 
      set
      {
        if (value != _isAutoHang)
        {
          _isAutoHang = value;
          GDEDataManager.SetBool(_key, isAutoHangKey, _isAutoHang);
        }
      }
    }

    /// <summary>
    /// This bool and the int speed3LeftTime are stored under separate keys, and nothing in this
    /// class ties them together. Turning the bool off leaves speed3LeftTime as it was, and counting
    /// speed3LeftTime down to 0 does not turn the bool off.
    /// </summary>
    public bool isSpeed3ModeEnabled { 
      get 
      { 
        return _isSpeed3ModeEnabled;
      } 
      set
      {
        if (value != _isSpeed3ModeEnabled)
        {
          _isSpeed3ModeEnabled = value;
          GDEDataManager.SetBool(_key, isSpeed3ModeEnabledKey, _isSpeed3ModeEnabled);
        }
      }
    }

    public bool enableHapticTouch { 
      get 
      { 
        return _enableHapticTouch;
      } 
      set
      {
        if (value != _enableHapticTouch)
        {
          _enableHapticTouch = value;
          GDEDataManager.SetBool(_key, enableHapticTouchKey, _enableHapticTouch);
        }
      }
    }

    /// <summary>
    /// enablePush is a bool, while PushPermission, PushNoti10 and PushNoti20 are separate ints with
    /// their own keys. This class never keeps them in agreement, so a caller that changes one of
    /// them must update the others itself.
    /// </summary>
    public bool enablePush { 
      get 
      { 
        return _enablePush;
      } 
      set
      {
        if (value != _enablePush)
        {
          _enablePush = value;
          GDEDataManager.SetBool(_key, enablePushKey, _enablePush);
        }
      }
    }

    public bool fondPurchaseState { 
      get 
      { 
        return _fondPurchaseState;
      } 
      set
      {
        if (value != _fondPurchaseState)
        {
          _fondPurchaseState = value;
          GDEDataManager.SetBool(_key, fondPurchaseStateKey, _fondPurchaseState);
        }
      }
    }

    public bool obmelioNewVersion { 
      get 
      { 
        return _obmelioNewVersion;
      } 
      set
      {
        if (value != _obmelioNewVersion)
        {
          _obmelioNewVersion = value;
          GDEDataManager.SetBool(_key, obmelioNewVersionKey, _obmelioNewVersion);
        }
      }
    }

    public bool ChargeGiftGotState { 
      get 
      { 
        return _ChargeGiftGotState;
      } 
      set
      {
        if (value != _ChargeGiftGotState)
        {
          _ChargeGiftGotState = value;
          GDEDataManager.SetBool(_key, ChargeGiftGotStateKey, _ChargeGiftGotState);
        }
      }
    }

    public bool show7DaysActivity { 
      get 
      { 
        return _show7DaysActivity;
      } 
      set
      {
        if (value != _show7DaysActivity)
        {
          _show7DaysActivity = value;
          GDEDataManager.SetBool(_key, show7DaysActivityKey, _show7DaysActivity);
        }
      }
    }

    public bool newFlagReplace { 
      get 
      { 
        return _newFlagReplace;
      } 
      set
      {
        if (value != _newFlagReplace)
        {
          _newFlagReplace = value;
          GDEDataManager.SetBool(_key, newFlagReplaceKey, _newFlagReplace);
        }
      }
    }

    public bool newFlagWake { 
      get 
      { 
        return _newFlagWake;
      } 
      set
      {
        if (value != _newFlagWake)
        {
          _newFlagWake = value;
          GDEDataManager.SetBool(_key, newFlagWakeKey, _newFlagWake);
        }
      }
    }

    public bool Redeem20190513 { 
      get 
      { 
        return _Redeem20190513;
      } 
      set
      {
        if (value != _Redeem20190513)
        {
          _Redeem20190513 = value;
          GDEDataManager.SetBool(_key, Redeem20190513Key, _Redeem20190513);
        }
      }
    }

    public bool allNewVersion { 
      get 
      { 
        return _allNewVersion;
      } 
      set
      {
        if (value != _allNewVersion)
        {
          _allNewVersion = value;
          GDEDataManager.SetBool(_key, allNewVersionKey, _allNewVersion);
        }
      }
    }

    public bool show7Days0524 { 
      get 
      { 
        return _show7Days0524;
      } 
      set
      {
        if (value != _show7Days0524)
        {
          _show7Days0524 = value;
          GDEDataManager.SetBool(_key, show7Days0524Key, _show7Days0524);
        }
      }
    }

    /// <summary>
    /// No bounds are applied. For example, with the field at 1, assigning 2 stores 2 through
    /// SetInt. Assigning 2 again writes nothing. Assigning 0 or -1 is stored like any other value.
    /// </summary>
    public int battleSpeed { 
      get 
      { 
        return _battleSpeed;
      } 
      set
      {
        if (value != _battleSpeed)
        {
          _battleSpeed = value;
          GDEDataManager.SetInt(_key, battleSpeedKey, _battleSpeed);
        }
      }
    }

    public int WatchAdsSuccessNum { 
      get 
      { 
        return _WatchAdsSuccessNum;
      } 
      set
      {
        if (value != _WatchAdsSuccessNum)
        {
          _WatchAdsSuccessNum = value;
          GDEDataManager.SetInt(_key, WatchAdsSuccessNumKey, _WatchAdsSuccessNum);
        }
      }
    }

    /// <summary>
    /// A compound update such as reviveTimes++ runs the getter once and the setter once, so it
    /// causes exactly one SetInt. With the field at 4, the write stores 5.
    /// </summary>
    public int reviveTimes { 
      get 
      { 
        return _reviveTimes;
      } 
      set
      {
        if (value != _reviveTimes)
        {
          _reviveTimes = value;
          GDEDataManager.SetInt(_key, reviveTimesKey, _reviveTimes);
        }
      }
    }

    /// <summary>
    /// doubleCoinTimes, doubleCoinState, doubleCoinStartTime and lastDoubleCoinTime are four values
    /// under four keys. Setting one never adjusts the others, and each has to be reset separately
    /// unless ResetAll is used.
    /// </summary>
    public int doubleCoinTimes { 
      get 
      { 
        return _doubleCoinTimes;
      } 
      set
      {
        if (value != _doubleCoinTimes)
        {
          _doubleCoinTimes = value;
          GDEDataManager.SetInt(_key, doubleCoinTimesKey, _doubleCoinTimes);
        }
      }
    }

    public int ForgeLockState { 
      get 
      { 
        return _ForgeLockState;
      } 
      set
      {
        if (value != _ForgeLockState)
        {
          _ForgeLockState = value;
          GDEDataManager.SetInt(_key, ForgeLockStateKey, _ForgeLockState);
        }
      }
    }

    public int tut_reborn_enter_congress { 
      get 
      { 
        return _tut_reborn_enter_congress;
      } 
      set
      {
        if (value != _tut_reborn_enter_congress)
        {
          _tut_reborn_enter_congress = value;
          GDEDataManager.SetInt(_key, tut_reborn_enter_congressKey, _tut_reborn_enter_congress);
        }
      }
    }

    /// <summary>
    /// A value lower than the current one is accepted and stored. Nothing here keeps this number
    /// from going backward: setting 12 and then 3 leaves 3 in both the field and saved data.
    /// </summary>
    public int mainMissionProgress { 
      get 
      { 
        return _mainMissionProgress;
      } 
      set
      {
        if (value != _mainMissionProgress)
        {
          _mainMissionProgress = value;
          GDEDataManager.SetInt(_key, mainMissionProgressKey, _mainMissionProgress);
        }
      }
    }

    public int LastMainCastleMaxLevel { 
      get 
      { 
        return _LastMainCastleMaxLevel;
      } 
      set
      {
        if (value != _LastMainCastleMaxLevel)
        {
          _LastMainCastleMaxLevel = value;
          GDEDataManager.SetInt(_key, LastMainCastleMaxLevelKey, _LastMainCastleMaxLevel);
        }
      }
    }

    public int tut_jobs { 
      get 
      { 
        return _tut_jobs;
      } 
      set
      {
        if (value != _tut_jobs)
        {
          _tut_jobs = value;
          GDEDataManager.SetInt(_key, tut_jobsKey, _tut_jobs);
        }
      }
    }

    public int doubleCoinState { 
      get 
      { 
        return _doubleCoinState;
      } 
      set
      {
        if (value != _doubleCoinState)
        {
          _doubleCoinState = value;
          GDEDataManager.SetInt(_key, doubleCoinStateKey, _doubleCoinState);
        }
      }
    }

    public int tut_forge { 
      get 
      { 
        return _tut_forge;
      } 
      set
      {
        if (value != _tut_forge)
        {
          _tut_forge = value;
          GDEDataManager.SetInt(_key, tut_forgeKey, _tut_forge);
        }
      }
    }

    public int tut_hire { 
      get 
      { 
        return _tut_hire;
      } 
      set
      {
        if (value != _tut_hire)
        {
          _tut_hire = value;
          GDEDataManager.SetInt(_key, tut_hireKey, _tut_hire);
        }
      }
    }

    public int RefreshEmployersOnce { 
      get 
      { 
        return _RefreshEmployersOnce;
      } 
      set
      {
        if (value != _RefreshEmployersOnce)
        {
          _RefreshEmployersOnce = value;
          GDEDataManager.SetInt(_key, RefreshEmployersOnceKey, _RefreshEmployersOnce);
        }
      }
    }

    public int tut_introHUT { 
      get 
      { 
        return _tut_introHUT;
      } 
      set
      {
        if (value != _tut_introHUT)
        {
          _tut_introHUT = value;
          GDEDataManager.SetInt(_key, tut_introHUTKey, _tut_introHUT);
        }
      }
    }

    public int tut_introMOUNTAIN { 
      get 
      { 
        return _tut_introMOUNTAIN;
      } 
      set
      {
        if (value != _tut_introMOUNTAIN)
        {
          _tut_introMOUNTAIN = value;
          GDEDataManager.SetInt(_key, tut_introMOUNTAINKey, _tut_introMOUNTAIN);
        }
      }
    }

    public int EnterTimeHUT { 
      get 
      { 
        return _EnterTimeHUT;
      } 
      set
      {
        if (value != _EnterTimeHUT)
        {
          _EnterTimeHUT = value;
          GDEDataManager.SetInt(_key, EnterTimeHUTKey, _EnterTimeHUT);
        }
      }
    }

    public int EnterTimeMOUNTAIN { 
      get 
      { 
        return _EnterTimeMOUNTAIN;
      } 
      set
      {
        if (value != _EnterTimeMOUNTAIN)
        {
          _EnterTimeMOUNTAIN = value;
          GDEDataManager.SetInt(_key, EnterTimeMOUNTAINKey, _EnterTimeMOUNTAIN);
        }
      }
    }

    public int firstTimePass100 { 
      get 
      { 
        return _firstTimePass100;
      } 
      set
      {
        if (value != _firstTimePass100)
        {
          _firstTimePass100 = value;
          GDEDataManager.SetInt(_key, firstTimePass100Key, _firstTimePass100);
        }
      }
    }

    public int firstTimePass500 { 
      get 
      { 
        return _firstTimePass500;
      } 
      set
      {
        if (value != _firstTimePass500)
        {
          _firstTimePass500 = value;
          GDEDataManager.SetInt(_key, firstTimePass500Key, _firstTimePass500);
        }
      }
    }

    public int tut_reborn { 
      get 
      { 
        return _tut_reborn;
      } 
      set
      {
        if (value != _tut_reborn)
        {
          _tut_reborn = value;
          GDEDataManager.SetInt(_key, tut_rebornKey, _tut_reborn);
        }
      }
    }

    public int tut_ending { 
      get 
      { 
        return _tut_ending;
      } 
      set
      {
        if (value != _tut_ending)
        {
          _tut_ending = value;
          GDEDataManager.SetInt(_key, tut_endingKey, _tut_ending);
        }
      }
    }

    public int JobsLockState { 
      get 
      { 
        return _JobsLockState;
      } 
      set
      {
        if (value != _JobsLockState)
        {
          _JobsLockState = value;
          GDEDataManager.SetInt(_key, JobsLockStateKey, _JobsLockState);
        }
      }
    }

    public int tut_deco { 
      get 
      { 
        return _tut_deco;
      } 
      set
      {
        if (value != _tut_deco)
        {
          _tut_deco = value;
          GDEDataManager.SetInt(_key, tut_decoKey, _tut_deco);
        }
      }
    }

    public int ExchangeMaterialState { 
      get 
      { 
        return _ExchangeMaterialState;
      } 
      set
      {
        if (value != _ExchangeMaterialState)
        {
          _ExchangeMaterialState = value;
          GDEDataManager.SetInt(_key, ExchangeMaterialStateKey, _ExchangeMaterialState);
        }
      }
    }

    public int StartAnimWatchTimes { 
      get 
      { 
        return _StartAnimWatchTimes;
      } 
      set
      {
        if (value != _StartAnimWatchTimes)
        {
          _StartAnimWatchTimes = value;
          GDEDataManager.SetInt(_key, StartAnimWatchTimesKey, _StartAnimWatchTimes);
        }
      }
    }

    /// <summary>
    /// The three numbered groups (Finish, Showed and StartTTime, each for 1, 2 and 3) are nine
    /// independent values with nine keys. There is no array, so code that handles the groups in a
    /// loop has to select each property by name.
    /// </summary>
    public int NoviceGift1Finish { 
      get 
      { 
        return _NoviceGift1Finish;
      } 
      set
      {
        if (value != _NoviceGift1Finish)
        {
          _NoviceGift1Finish = value;
          GDEDataManager.SetInt(_key, NoviceGift1FinishKey, _NoviceGift1Finish);
        }
      }
    }

    public int NoviceGift2Finish { 
      get 
      { 
        return _NoviceGift2Finish;
      } 
      set
      {
        if (value != _NoviceGift2Finish)
        {
          _NoviceGift2Finish = value;
          GDEDataManager.SetInt(_key, NoviceGift2FinishKey, _NoviceGift2Finish);
        }
      }
    }

    public int NoviceGift3Finish { 
      get 
      { 
        return _NoviceGift3Finish;
      } 
      set
      {
        if (value != _NoviceGift3Finish)
        {
          _NoviceGift3Finish = value;
          GDEDataManager.SetInt(_key, NoviceGift3FinishKey, _NoviceGift3Finish);
        }
      }
    }

    public int NoviceGift1Showed { 
      get 
      { 
        return _NoviceGift1Showed;
      } 
      set
      {
        if (value != _NoviceGift1Showed)
        {
          _NoviceGift1Showed = value;
          GDEDataManager.SetInt(_key, NoviceGift1ShowedKey, _NoviceGift1Showed);
        }
      }
    }

    public int NoviceGift2Showed { 
      get 
      { 
        return _NoviceGift2Showed;
      } 
      set
      {
        if (value != _NoviceGift2Showed)
        {
          _NoviceGift2Showed = value;
          GDEDataManager.SetInt(_key, NoviceGift2ShowedKey, _NoviceGift2Showed);
        }
      }
    }

    public int NoviceGift3Showed { 
      get 
      { 
        return _NoviceGift3Showed;
      } 
      set
      {
        if (value != _NoviceGift3Showed)
        {
          _NoviceGift3Showed = value;
          GDEDataManager.SetInt(_key, NoviceGift3ShowedKey, _NoviceGift3Showed);
        }
      }
    }

    public int PushPermission { 
      get 
      { 
        return _PushPermission;
      } 
      set
      {
        if (value != _PushPermission)
        {
          _PushPermission = value;
          GDEDataManager.SetInt(_key, PushPermissionKey, _PushPermission);
        }
      }
    }

    public int PushNoti10 { 
      get 
      { 
        return _PushNoti10;
      } 
      set
      {
        if (value != _PushNoti10)
        {
          _PushNoti10 = value;
          GDEDataManager.SetInt(_key, PushNoti10Key, _PushNoti10);
        }
      }
    }

    public int PushNoti20 { 
      get 
      { 
        return _PushNoti20;
      } 
      set
      {
        if (value != _PushNoti20)
        {
          _PushNoti20 = value;
          GDEDataManager.SetInt(_key, PushNoti20Key, _PushNoti20);
        }
      }
    }

    public int signUpTimes { 
      get 
      { 
        return _signUpTimes;
      } 
      set
      {
        if (value != _signUpTimes)
        {
          _signUpTimes = value;
          GDEDataManager.SetInt(_key, signUpTimesKey, _signUpTimes);
        }
      }
    }

    public int showTrainReddot { 
      get 
      { 
        return _showTrainReddot;
      } 
      set
      {
        if (value != _showTrainReddot)
        {
          _showTrainReddot = value;
          GDEDataManager.SetInt(_key, showTrainReddotKey, _showTrainReddot);
        }
      }
    }

    public int Redeemzalrelix2019111 { 
      get 
      { 
        return _Redeemzalrelix2019111;
      } 
      set
      {
        if (value != _Redeemzalrelix2019111)
        {
          _Redeemzalrelix2019111 = value;
          GDEDataManager.SetInt(_key, Redeemzalrelix2019111Key, _Redeemzalrelix2019111);
        }
      }
    }

    public int Redeemtaptaphappynewyear { 
      get 
      { 
        return _Redeemtaptaphappynewyear;
      } 
      set
      {
        if (value != _Redeemtaptaphappynewyear)
        {
          _Redeemtaptaphappynewyear = value;
          GDEDataManager.SetInt(_key, RedeemtaptaphappynewyearKey, _Redeemtaptaphappynewyear);
        }
      }
    }

    public int Redeemzalrelixgamescool { 
      get 
      { 
        return _Redeemzalrelixgamescool;
      } 
      set
      {
        if (value != _Redeemzalrelixgamescool)
        {
          _Redeemzalrelixgamescool = value;
          GDEDataManager.SetInt(_key, RedeemzalrelixgamescoolKey, _Redeemzalrelixgamescool);
        }
      }
    }

    public int Redeemlemon2019gogogo11 { 
      get 
      { 
        return _Redeemlemon2019gogogo11;
      } 
      set
      {
        if (value != _Redeemlemon2019gogogo11)
        {
          _Redeemlemon2019gogogo11 = value;
          GDEDataManager.SetInt(_key, Redeemlemon2019gogogo11Key, _Redeemlemon2019gogogo11);
        }
      }
    }

    public int GetElfStoneCompensation { 
      get 
      { 
        return _GetElfStoneCompensation;
      } 
      set
      {
        if (value != _GetElfStoneCompensation)
        {
          _GetElfStoneCompensation = value;
          GDEDataManager.SetInt(_key, GetElfStoneCompensationKey, _GetElfStoneCompensation);
        }
      }
    }

    public int openSceneAnimPlayed { 
      get 
      { 
        return _openSceneAnimPlayed;
      } 
      set
      {
        if (value != _openSceneAnimPlayed)
        {
          _openSceneAnimPlayed = value;
          GDEDataManager.SetInt(_key, openSceneAnimPlayedKey, _openSceneAnimPlayed);
        }
      }
    }

    public int FirstTimeShowVersionContent201901 { 
      get 
      { 
        return _FirstTimeShowVersionContent201901;
      } 
      set
      {
        if (value != _FirstTimeShowVersionContent201901)
        {
          _FirstTimeShowVersionContent201901 = value;
          GDEDataManager.SetInt(_key, FirstTimeShowVersionContent201901Key, _FirstTimeShowVersionContent201901);
        }
      }
    }

    /// <summary>
    /// C# int arithmetic is unchecked by default, so battleTimes++ at int.MaxValue wraps to
    /// int.MinValue. Because that differs from the old value, the setter stores the wrapped number.
    /// </summary>
    public int battleTimes { 
      get 
      { 
        return _battleTimes;
      } 
      set
      {
        if (value != _battleTimes)
        {
          _battleTimes = value;
          GDEDataManager.SetInt(_key, battleTimesKey, _battleTimes);
        }
      }
    }

    /// <summary>
    /// SignUpDone, signUpTimes and allSignUpTimes are three separate ints. Incrementing signUpTimes
    /// does not touch allSignUpTimes, so a caller that counts both must assign both, which takes
    /// two SetInt writes.
    /// </summary>
    public int SignUpDone { 
      get 
      { 
        return _SignUpDone;
      } 
      set
      {
        if (value != _SignUpDone)
        {
          _SignUpDone = value;
          GDEDataManager.SetInt(_key, SignUpDoneKey, _SignUpDone);
        }
      }
    }

    public int FixEquipIndexBug { 
      get 
      { 
        return _FixEquipIndexBug;
      } 
      set
      {
        if (value != _FixEquipIndexBug)
        {
          _FixEquipIndexBug = value;
          GDEDataManager.SetInt(_key, FixEquipIndexBugKey, _FixEquipIndexBug);
        }
      }
    }

    public int isBigNumberVersion { 
      get 
      { 
        return _isBigNumberVersion;
      } 
      set
      {
        if (value != _isBigNumberVersion)
        {
          _isBigNumberVersion = value;
          GDEDataManager.SetInt(_key, isBigNumberVersionKey, _isBigNumberVersion);
        }
      }
    }

    public int fixEquipmentsBug { 
      get 
      { 
        return _fixEquipmentsBug;
      } 
      set
      {
        if (value != _fixEquipmentsBug)
        {
          _fixEquipmentsBug = value;
          GDEDataManager.SetInt(_key, fixEquipmentsBugKey, _fixEquipmentsBug);
        }
      }
    }

    public int isNewTargetVersion { 
      get 
      { 
        return _isNewTargetVersion;
      } 
      set
      {
        if (value != _isNewTargetVersion)
        {
          _isNewTargetVersion = value;
          GDEDataManager.SetInt(_key, isNewTargetVersionKey, _isNewTargetVersion);
        }
      }
    }

    public int SkipAllAds { 
      get 
      { 
        return _SkipAllAds;
      } 
      set
      {
        if (value != _SkipAllAds)
        {
          _SkipAllAds = value;
          GDEDataManager.SetInt(_key, SkipAllAdsKey, _SkipAllAds);
        }
      }
    }

    /// <summary>
    /// Carries an is prefix but is typed int. It goes through SetInt, TryGetInt and GetInt like the
    /// other ints, so code that needs a bool from it must compare it to a number.
    /// </summary>
    public int isSubscibe { 
      get 
      { 
        return _isSubscibe;
      } 
      set
      {
        if (value != _isSubscibe)
        {
          _isSubscibe = value;
          GDEDataManager.SetInt(_key, isSubscibeKey, _isSubscibe);
        }
      }
    }

    public int VIPMonthCard { 
      get 
      { 
        return _VIPMonthCard;
      } 
      set
      {
        if (value != _VIPMonthCard)
        {
          _VIPMonthCard = value;
          GDEDataManager.SetInt(_key, VIPMonthCardKey, _VIPMonthCard);
        }
      }
    }

    public int Intro_Help { 
      get 
      { 
        return _Intro_Help;
      } 
      set
      {
        if (value != _Intro_Help)
        {
          _Intro_Help = value;
          GDEDataManager.SetInt(_key, Intro_HelpKey, _Intro_Help);
        }
      }
    }

    public int autoBattleHint { 
      get 
      { 
        return _autoBattleHint;
      } 
      set
      {
        if (value != _autoBattleHint)
        {
          _autoBattleHint = value;
          GDEDataManager.SetInt(_key, autoBattleHintKey, _autoBattleHint);
        }
      }
    }

    public int badgeHint { 
      get 
      { 
        return _badgeHint;
      } 
      set
      {
        if (value != _badgeHint)
        {
          _badgeHint = value;
          GDEDataManager.SetInt(_key, badgeHintKey, _badgeHint);
        }
      }
    }

    public int tut_start_game { 
      get 
      { 
        return _tut_start_game;
      } 
      set
      {
        if (value != _tut_start_game)
        {
          _tut_start_game = value;
          GDEDataManager.SetInt(_key, tut_start_gameKey, _tut_start_game);
        }
      }
    }

    public int first_time_fail_game { 
      get 
      { 
        return _first_time_fail_game;
      } 
      set
      {
        if (value != _first_time_fail_game)
        {
          _first_time_fail_game = value;
          GDEDataManager.SetInt(_key, first_time_fail_gameKey, _first_time_fail_game);
        }
      }
    }

    /// <summary>
    /// Decrementing past zero is not blocked. From 1, two decrements store 0 and then -1, each as
    /// its own SetInt.
    /// </summary>
    public int speed3LeftTime { 
      get 
      { 
        return _speed3LeftTime;
      } 
      set
      {
        if (value != _speed3LeftTime)
        {
          _speed3LeftTime = value;
          GDEDataManager.SetInt(_key, speed3LeftTimeKey, _speed3LeftTime);
        }
      }
    }

    public int InfiniteKniightRateState { 
      get 
      { 
        return _InfiniteKniightRateState;
      } 
      set
      {
        if (value != _InfiniteKniightRateState)
        {
          _InfiniteKniightRateState = value;
          GDEDataManager.SetInt(_key, InfiniteKniightRateStateKey, _InfiniteKniightRateState);
        }
      }
    }

    public int FirstTimeShowRelicStore { 
      get 
      { 
        return _FirstTimeShowRelicStore;
      } 
      set
      {
        if (value != _FirstTimeShowRelicStore)
        {
          _FirstTimeShowRelicStore = value;
          GDEDataManager.SetInt(_key, FirstTimeShowRelicStoreKey, _FirstTimeShowRelicStore);
        }
      }
    }

    public int FirstTimeShowShare { 
      get 
      { 
        return _FirstTimeShowShare;
      } 
      set
      {
        if (value != _FirstTimeShowShare)
        {
          _FirstTimeShowShare = value;
          GDEDataManager.SetInt(_key, FirstTimeShowShareKey, _FirstTimeShowShare);
        }
      }
    }

    public int showDecoReddot { 
      get 
      { 
        return _showDecoReddot;
      } 
      set
      {
        if (value != _showDecoReddot)
        {
          _showDecoReddot = value;
          GDEDataManager.SetInt(_key, showDecoReddotKey, _showDecoReddot);
        }
      }
    }

    public int FirstTimeShowAdsExplain { 
      get 
      { 
        return _FirstTimeShowAdsExplain;
      } 
      set
      {
        if (value != _FirstTimeShowAdsExplain)
        {
          _FirstTimeShowAdsExplain = value;
          GDEDataManager.SetInt(_key, FirstTimeShowAdsExplainKey, _FirstTimeShowAdsExplain);
        }
      }
    }

    public int allSignUpTimes { 
      get 
      { 
        return _allSignUpTimes;
      } 
      set
      {
        if (value != _allSignUpTimes)
        {
          _allSignUpTimes = value;
          GDEDataManager.SetInt(_key, allSignUpTimesKey, _allSignUpTimes);
        }
      }
    }

    public int getLevelGemNum { 
      get 
      { 
        return _getLevelGemNum;
      } 
      set
      {
        if (value != _getLevelGemNum)
        {
          _getLevelGemNum = value;
          GDEDataManager.SetInt(_key, getLevelGemNumKey, _getLevelGemNum);
        }
      }
    }

    public int lastBuySummonNum { 
      get 
      { 
        return _lastBuySummonNum;
      } 
      set
      {
        if (value != _lastBuySummonNum)
        {
          _lastBuySummonNum = value;
          GDEDataManager.SetInt(_key, lastBuySummonNumKey, _lastBuySummonNum);
        }
      }
    }

    public int tut_house { 
      get 
      { 
        return _tut_house;
      } 
      set
      {
        if (value != _tut_house)
        {
          _tut_house = value;
          GDEDataManager.SetInt(_key, tut_houseKey, _tut_house);
        }
      }
    }

    public int tut_altar { 
      get 
      { 
        return _tut_altar;
      } 
      set
      {
        if (value != _tut_altar)
        {
          _tut_altar = value;
          GDEDataManager.SetInt(_key, tut_altarKey, _tut_altar);
        }
      }
    }

    public int RedeemObmeLio1 { 
      get 
      { 
        return _RedeemObmeLio1;
      } 
      set
      {
        if (value != _RedeemObmeLio1)
        {
          _RedeemObmeLio1 = value;
          GDEDataManager.SetInt(_key, RedeemObmeLio1Key, _RedeemObmeLio1);
        }
      }
    }

    public int RedeemObmeLio2 { 
      get 
      { 
        return _RedeemObmeLio2;
      } 
      set
      {
        if (value != _RedeemObmeLio2)
        {
          _RedeemObmeLio2 = value;
          GDEDataManager.SetInt(_key, RedeemObmeLio2Key, _RedeemObmeLio2);
        }
      }
    }

    public int RedeemObmeLio3 { 
      get 
      { 
        return _RedeemObmeLio3;
      } 
      set
      {
        if (value != _RedeemObmeLio3)
        {
          _RedeemObmeLio3 = value;
          GDEDataManager.SetInt(_key, RedeemObmeLio3Key, _RedeemObmeLio3);
        }
      }
    }

    /// <summary>
    /// The string setter compares with !=, which for strings is ordinal value equality, not
    /// reference equality. Assigning an equal string built elsewhere therefore makes no write.
    /// </summary>
    public string watchVideoFor5Gem { 
      get 
      { 
        return _watchVideoFor5Gem;
      } 
      set
      {
        // null compares unequal to every non-null string, so assigning null over a stored value
        // updates the field and writes null through SetString. Assigning null when the field is
        // already null writes nothing.
        if (value != _watchVideoFor5Gem)
        {
          _watchVideoFor5Gem = value;
          GDEDataManager.SetString(_key, watchVideoFor5GemKey, _watchVideoFor5Gem);
        }
      }
    }

    public string randomGoodsRefreshTime { 
      get 
      { 
        return _randomGoodsRefreshTime;
      } 
      set
      {
        if (value != _randomGoodsRefreshTime)
        {
          _randomGoodsRefreshTime = value;
          GDEDataManager.SetString(_key, randomGoodsRefreshTimeKey, _randomGoodsRefreshTime);
        }
      }
    }

    public string missionRefreshTime { 
      get 
      { 
        return _missionRefreshTime;
      } 
      set
      {
        if (value != _missionRefreshTime)
        {
          _missionRefreshTime = value;
          GDEDataManager.SetString(_key, missionRefreshTimeKey, _missionRefreshTime);
        }
      }
    }

    public string HUTRefreshTime { 
      get 
      { 
        return _HUTRefreshTime;
      } 
      set
      {
        if (value != _HUTRefreshTime)
        {
          _HUTRefreshTime = value;
          GDEDataManager.SetString(_key, HUTRefreshTimeKey, _HUTRefreshTime);
        }
      }
    }

    public string MOUNTAINRefreshTime { 
      get 
      { 
        return _MOUNTAINRefreshTime;
      } 
      set
      {
        if (value != _MOUNTAINRefreshTime)
        {
          _MOUNTAINRefreshTime = value;
          GDEDataManager.SetString(_key, MOUNTAINRefreshTimeKey, _MOUNTAINRefreshTime);
        }
      }
    }

    public string lastDispatchCalculateTime { 
      get 
      { 
        return _lastDispatchCalculateTime;
      } 
      set
      {
        if (value != _lastDispatchCalculateTime)
        {
          _lastDispatchCalculateTime = value;
          GDEDataManager.SetString(_key, lastDispatchCalculateTimeKey, _lastDispatchCalculateTime);
        }
      }
    }

    public string doubleCoinStartTime { 
      get 
      { 
        return _doubleCoinStartTime;
      } 
      set
      {
        if (value != _doubleCoinStartTime)
        {
          _doubleCoinStartTime = value;
          GDEDataManager.SetString(_key, doubleCoinStartTimeKey, _doubleCoinStartTime);
        }
      }
    }

    public string employersRefreshTime { 
      get 
      { 
        return _employersRefreshTime;
      } 
      set
      {
        if (value != _employersRefreshTime)
        {
          _employersRefreshTime = value;
          GDEDataManager.SetString(_key, employersRefreshTimeKey, _employersRefreshTime);
        }
      }
    }

    public string knightDailyRefreshTime { 
      get 
      { 
        return _knightDailyRefreshTime;
      } 
      set
      {
        if (value != _knightDailyRefreshTime)
        {
          _knightDailyRefreshTime = value;
          GDEDataManager.SetString(_key, knightDailyRefreshTimeKey, _knightDailyRefreshTime);
        }
      }
    }

    public string NoviceGift1StartTTime { 
      get 
      { 
        return _NoviceGift1StartTTime;
      } 
      set
      {
        if (value != _NoviceGift1StartTTime)
        {
          _NoviceGift1StartTTime = value;
          GDEDataManager.SetString(_key, NoviceGift1StartTTimeKey, _NoviceGift1StartTTime);
        }
      }
    }

    public string NoviceGift2StartTTime { 
      get 
      { 
        return _NoviceGift2StartTTime;
      } 
      set
      {
        if (value != _NoviceGift2StartTTime)
        {
          _NoviceGift2StartTTime = value;
          GDEDataManager.SetString(_key, NoviceGift2StartTTimeKey, _NoviceGift2StartTTime);
        }
      }
    }

    public string NoviceGift3StartTTime { 
      get 
      { 
        return _NoviceGift3StartTTime;
      } 
      set
      {
        if (value != _NoviceGift3StartTTime)
        {
          _NoviceGift3StartTTime = value;
          GDEDataManager.SetString(_key, NoviceGift3StartTTimeKey, _NoviceGift3StartTTime);
        }
      }
    }

    public string firstDaySignUpTime { 
      get 
      { 
        return _firstDaySignUpTime;
      } 
      set
      {
        if (value != _firstDaySignUpTime)
        {
          _firstDaySignUpTime = value;
          GDEDataManager.SetString(_key, firstDaySignUpTimeKey, _firstDaySignUpTime);
        }
      }
    }

    public string lastSubscribedWeeklyRewardTime { 
      get 
      { 
        return _lastSubscribedWeeklyRewardTime;
      } 
      set
      {
        if (value != _lastSubscribedWeeklyRewardTime)
        {
          _lastSubscribedWeeklyRewardTime = value;
          GDEDataManager.SetString(_key, lastSubscribedWeeklyRewardTimeKey, _lastSubscribedWeeklyRewardTime);
        }
      }
    }

    public string SubscribeBuyTime { 
      get 
      { 
        return _SubscribeBuyTime;
      } 
      set
      {
        if (value != _SubscribeBuyTime)
        {
          _SubscribeBuyTime = value;
          GDEDataManager.SetString(_key, SubscribeBuyTimeKey, _SubscribeBuyTime);
        }
      }
    }

    public string lastReviveTime { 
      get 
      { 
        return _lastReviveTime;
      } 
      set
      {
        if (value != _lastReviveTime)
        {
          _lastReviveTime = value;
          GDEDataManager.SetString(_key, lastReviveTimeKey, _lastReviveTime);
        }
      }
    }

    public string lastDoubleCoinTime { 
      get 
      { 
        return _lastDoubleCoinTime;
      } 
      set
      {
        if (value != _lastDoubleCoinTime)
        {
          _lastDoubleCoinTime = value;
          GDEDataManager.SetString(_key, lastDoubleCoinTimeKey, _lastDoubleCoinTime);
        }
      }
    }

    /// <summary>
    /// This class only stores and returns the text. It performs no comparison between versions, so
    /// any change to the text's format affects only the callers that produce and interpret it.
    /// </summary>
    public string PlayerVersion { 
      get 
      { 
        return _PlayerVersion;
      } 
      set
      {
        if (value != _PlayerVersion)
        {
          _PlayerVersion = value;
          GDEDataManager.SetString(_key, PlayerVersionKey, _PlayerVersion);
        }
      }
    }

    /// <summary>
    /// Kept apart from MOUNTAINRefreshTime under its own key, just as lastRefreshTimeHUT is kept
    /// apart from HUTRefreshTime. Setting one of a pair never changes the other.
    /// </summary>
    public string lastRefreshTimeMOUNTAIN { 
      get 
      { 
        return _lastRefreshTimeMOUNTAIN;
      } 
      set
      {
        if (value != _lastRefreshTimeMOUNTAIN)
        {
          _lastRefreshTimeMOUNTAIN = value;
          GDEDataManager.SetString(_key, lastRefreshTimeMOUNTAINKey, _lastRefreshTimeMOUNTAIN);
        }
      }
    }

    public string lastRefreshTimeHUT { 
      get 
      { 
        return _lastRefreshTimeHUT;
      } 
      set
      {
        if (value != _lastRefreshTimeHUT)
        {
          _lastRefreshTimeHUT = value;
          GDEDataManager.SetString(_key, lastRefreshTimeHUTKey, _lastRefreshTimeHUT);
        }
      }
    }

    public string goodsRefreshTime { 
      get 
      { 
        return _goodsRefreshTime;
      } 
      set
      {
        if (value != _goodsRefreshTime)
        {
          _goodsRefreshTime = value;
          GDEDataManager.SetString(_key, goodsRefreshTimeKey, _goodsRefreshTime);
        }
      }
    }

    /// <summary>
    /// Assigning the same text twice in a row writes once. A caller that needs a write every time
    /// must supply a different string each time, or call SetString itself.
    /// </summary>
    public string lastLoginTime { 
      get 
      { 
        return _lastLoginTime;
      } 
      set
      {
        if (value != _lastLoginTime)
        {
          _lastLoginTime = value;
          GDEDataManager.SetString(_key, lastLoginTimeKey, _lastLoginTime);
        }
      }
    }

    public string lastSubTimeSaveStr { 
      get 
      { 
        return _lastSubTimeSaveStr;
      } 
      set
      {
        if (value != _lastSubTimeSaveStr)
        {
          _lastSubTimeSaveStr = value;
          GDEDataManager.SetString(_key, lastSubTimeSaveStrKey, _lastSubTimeSaveStr);
        }
      }
    }

    public string lastSubscribedDailyRewardTime { 
      get 
      { 
        return _lastSubscribedDailyRewardTime;
      } 
      set
      {
        if (value != _lastSubscribedDailyRewardTime)
        {
          _lastSubscribedDailyRewardTime = value;
          GDEDataManager.SetString(_key, lastSubscribedDailyRewardTimeKey, _lastSubscribedDailyRewardTime);
        }
      }
    }

    public string lastSubscribedWeeklyCheckTime { 
      get 
      { 
        return _lastSubscribedWeeklyCheckTime;
      } 
      set
      {
        if (value != _lastSubscribedWeeklyCheckTime)
        {
          _lastSubscribedWeeklyCheckTime = value;
          GDEDataManager.SetString(_key, lastSubscribedWeeklyCheckTimeKey, _lastSubscribedWeeklyCheckTime);
        }
      }
    }

    public string lastSignUpTime { 
      get 
      { 
        return _lastSignUpTime;
      } 
      set
      {
        if (value != _lastSignUpTime)
        {
          _lastSignUpTime = value;
          GDEDataManager.SetString(_key, lastSignUpTimeKey, _lastSignUpTime);
        }
      }
    }

    public string lastGetDailyGem5Time { 
      get 
      { 
        return _lastGetDailyGem5Time;
      } 
      set
      {
        if (value != _lastGetDailyGem5Time)
        {
          _lastGetDailyGem5Time = value;
          GDEDataManager.SetString(_key, lastGetDailyGem5TimeKey, _lastGetDailyGem5Time);
        }
      }
    }

    public string lastGetDailyGiftTime { 
      get 
      { 
        return _lastGetDailyGiftTime;
      } 
      set
      {
        if (value != _lastGetDailyGiftTime)
        {
          _lastGetDailyGiftTime = value;
          GDEDataManager.SetString(_key, lastGetDailyGiftTimeKey, _lastGetDailyGiftTime);
        }
      }
    }

    public string lastGetGem10Time { 
      get 
      { 
        return _lastGetGem10Time;
      } 
      set
      {
        if (value != _lastGetGem10Time)
        {
          _lastGetGem10Time = value;
          GDEDataManager.SetString(_key, lastGetGem10TimeKey, _lastGetGem10Time);
        }
      }
    }

    public string lastBonusSpeed5Time { 
      get 
      { 
        return _lastBonusSpeed5Time;
      } 
      set
      {
        if (value != _lastBonusSpeed5Time)
        {
          _lastBonusSpeed5Time = value;
          GDEDataManager.SetString(_key, lastBonusSpeed5TimeKey, _lastBonusSpeed5Time);
        }
      }
    }

    public string lastBuySummonTime { 
      get 
      { 
        return _lastBuySummonTime;
      } 
      set
      {
        if (value != _lastBuySummonTime)
        {
          _lastBuySummonTime = value;
          GDEDataManager.SetString(_key, lastBuySummonTimeKey, _lastBuySummonTime);
        }
      }
    }

    public string lastSaleRefeshTime { 
      get 
      { 
        return _lastSaleRefeshTime;
      } 
      set
      {
        if (value != _lastSaleRefeshTime)
        {
          _lastSaleRefeshTime = value;
          GDEDataManager.SetString(_key, lastSaleRefeshTimeKey, _lastSaleRefeshTime);
        }
      }
    }

    public string lastOpenStoreTime { 
      get 
      { 
        return _lastOpenStoreTime;
      } 
      set
      {
        if (value != _lastOpenStoreTime)
        {
          _lastOpenStoreTime = value;
          GDEDataManager.SetString(_key, lastOpenStoreTimeKey, _lastOpenStoreTime);
        }
      }
    }

    public string lastBuyStar5Time { 
      get 
      { 
        return _lastBuyStar5Time;
      } 
      set
      {
        if (value != _lastBuyStar5Time)
        {
          _lastBuyStar5Time = value;
          GDEDataManager.SetString(_key, lastBuyStar5TimeKey, _lastBuyStar5Time);
        }
      }
    }

    /// <summary>
    /// Pushes the whole current list to saved data under its key. It must be called after any Add,
    /// Remove or index assignment on AndroidAdsSum, because the list field has no setter to do
    /// this. Unlike the scalar properties there is no equality check, so every call writes, even
    /// when nothing changed.
    /// </summary>
    public void Set_AndroidAdsSum()
    {
      GDEDataManager.SetIntList(_key, AndroidAdsSumKey, AndroidAdsSum);
    }
    public void Set_AndroidAdsGetState()
    {
      GDEDataManager.SetIntList(_key, AndroidAdsGetStateKey, AndroidAdsGetState);
    }
    /// <summary>
    /// Writes whatever list object seatUnlocked refers to at the moment of the call. If the field
    /// has been pointed at a new list since the last call, that new list is what gets stored.
    /// </summary>
    public void Set_seatUnlocked()
    {
      GDEDataManager.SetIntList(_key, seatUnlockedKey, seatUnlocked);
    }
    public void Set_fondGotState()
    {
      GDEDataManager.SetIntList(_key, fondGotStateKey, fondGotState);
    }
    public void Set_chargeGotState()
    {
      GDEDataManager.SetIntList(_key, chargeGotStateKey, chargeGotState);
    }
    public void Set_consumeGotState()
    {
      GDEDataManager.SetIntList(_key, consumeGotStateKey, consumeGotState);
    }
    public void Set_saleItemsBuyTimes()
    {
      GDEDataManager.SetIntList(_key, saleItemsBuyTimesKey, saleItemsBuyTimes);
    }
    /// <summary>
    /// Uses SetStringList, the string-list counterpart of the int-list writes above. The same rule
    /// applies: edits to AndroidAdsGetTime stay in memory only until this runs.
    /// </summary>
    public void Set_AndroidAdsGetTime()
    {
      GDEDataManager.SetStringList(_key, AndroidAdsGetTimeKey, AndroidAdsGetTime);
    }

    /// <summary>
    /// Builds a new dictionary describing this record: a schema marker, then one entry per value
    /// built by the ToGDEDict extension for that value's key. It reads through the getters and the
    /// public list fields, so it exports the in-memory state. That includes list edits never
    /// persisted with a Set_ call. Nothing here writes to saved data.
    /// </summary>
    public override Dictionary<string, object> SaveToDict()
    {
      var ss = new Dictionary<string, object>();
      // The "_gdeSchema" entry is the first one added and names the record type as "Setting";
      // every value entry is merged after it.
      ss.Add("_gdeSchema", "Setting");
      // Each Merge call passes true and a one-entry dictionary from ToGDEDict. All key strings in
      // this class are distinct, so no two merges here target the same entry.
      ss.Merge(true, isMusicOn.ToGDEDict(isMusicOnKey));
      ss.Merge(true, isSoundEffectOn.ToGDEDict(isSoundEffectOnKey));
      ss.Merge(true, isAutoBattle.ToGDEDict(isAutoBattleKey));
      ss.Merge(true, isAutoHang.ToGDEDict(isAutoHangKey));
      ss.Merge(true, isSpeed3ModeEnabled.ToGDEDict(isSpeed3ModeEnabledKey));
      ss.Merge(true, enableHapticTouch.ToGDEDict(enableHapticTouchKey));
      ss.Merge(true, enablePush.ToGDEDict(enablePushKey));
      ss.Merge(true, fondPurchaseState.ToGDEDict(fondPurchaseStateKey));
      ss.Merge(true, obmelioNewVersion.ToGDEDict(obmelioNewVersionKey));
      ss.Merge(true, ChargeGiftGotState.ToGDEDict(ChargeGiftGotStateKey));
      ss.Merge(true, show7DaysActivity.ToGDEDict(show7DaysActivityKey));
      ss.Merge(true, newFlagReplace.ToGDEDict(newFlagReplaceKey));
      ss.Merge(true, newFlagWake.ToGDEDict(newFlagWakeKey));
      ss.Merge(true, Redeem20190513.ToGDEDict(Redeem20190513Key));
      ss.Merge(true, allNewVersion.ToGDEDict(allNewVersionKey));
      ss.Merge(true, show7Days0524.ToGDEDict(show7Days0524Key));
      // Ints are exported as the getter returns them at this moment. For example, battleSpeed 3
      // becomes an entry under "battleSpeed" holding 3, whatever saved data currently holds for
      // that key.
      ss.Merge(true, battleSpeed.ToGDEDict(battleSpeedKey));
      ss.Merge(true, WatchAdsSuccessNum.ToGDEDict(WatchAdsSuccessNumKey));
      ss.Merge(true, reviveTimes.ToGDEDict(reviveTimesKey));
      ss.Merge(true, doubleCoinTimes.ToGDEDict(doubleCoinTimesKey));
      ss.Merge(true, ForgeLockState.ToGDEDict(ForgeLockStateKey));
      ss.Merge(true, tut_reborn_enter_congress.ToGDEDict(tut_reborn_enter_congressKey));
      ss.Merge(true, mainMissionProgress.ToGDEDict(mainMissionProgressKey));
      ss.Merge(true, LastMainCastleMaxLevel.ToGDEDict(LastMainCastleMaxLevelKey));
      ss.Merge(true, tut_jobs.ToGDEDict(tut_jobsKey));
      ss.Merge(true, doubleCoinState.ToGDEDict(doubleCoinStateKey));
      ss.Merge(true, tut_forge.ToGDEDict(tut_forgeKey));
      ss.Merge(true, tut_hire.ToGDEDict(tut_hireKey));
      ss.Merge(true, RefreshEmployersOnce.ToGDEDict(RefreshEmployersOnceKey));
      ss.Merge(true, tut_introHUT.ToGDEDict(tut_introHUTKey));
      ss.Merge(true, tut_introMOUNTAIN.ToGDEDict(tut_introMOUNTAINKey));
      ss.Merge(true, EnterTimeHUT.ToGDEDict(EnterTimeHUTKey));
      ss.Merge(true, EnterTimeMOUNTAIN.ToGDEDict(EnterTimeMOUNTAINKey));
      ss.Merge(true, firstTimePass100.ToGDEDict(firstTimePass100Key));
      ss.Merge(true, firstTimePass500.ToGDEDict(firstTimePass500Key));
      ss.Merge(true, tut_reborn.ToGDEDict(tut_rebornKey));
      ss.Merge(true, tut_ending.ToGDEDict(tut_endingKey));
      ss.Merge(true, JobsLockState.ToGDEDict(JobsLockStateKey));
      ss.Merge(true, tut_deco.ToGDEDict(tut_decoKey));
      ss.Merge(true, ExchangeMaterialState.ToGDEDict(ExchangeMaterialStateKey));
      ss.Merge(true, StartAnimWatchTimes.ToGDEDict(StartAnimWatchTimesKey));
      ss.Merge(true, NoviceGift1Finish.ToGDEDict(NoviceGift1FinishKey));
      ss.Merge(true, NoviceGift2Finish.ToGDEDict(NoviceGift2FinishKey));
      ss.Merge(true, NoviceGift3Finish.ToGDEDict(NoviceGift3FinishKey));
      ss.Merge(true, NoviceGift1Showed.ToGDEDict(NoviceGift1ShowedKey));
      ss.Merge(true, NoviceGift2Showed.ToGDEDict(NoviceGift2ShowedKey));
      ss.Merge(true, NoviceGift3Showed.ToGDEDict(NoviceGift3ShowedKey));
      ss.Merge(true, PushPermission.ToGDEDict(PushPermissionKey));
      ss.Merge(true, PushNoti10.ToGDEDict(PushNoti10Key));
      ss.Merge(true, PushNoti20.ToGDEDict(PushNoti20Key));
      ss.Merge(true, signUpTimes.ToGDEDict(signUpTimesKey));
      ss.Merge(true, showTrainReddot.ToGDEDict(showTrainReddotKey));
      ss.Merge(true, Redeemzalrelix2019111.ToGDEDict(Redeemzalrelix2019111Key));
      ss.Merge(true, Redeemtaptaphappynewyear.ToGDEDict(RedeemtaptaphappynewyearKey));
      ss.Merge(true, Redeemzalrelixgamescool.ToGDEDict(RedeemzalrelixgamescoolKey));
      ss.Merge(true, Redeemlemon2019gogogo11.ToGDEDict(Redeemlemon2019gogogo11Key));
      ss.Merge(true, GetElfStoneCompensation.ToGDEDict(GetElfStoneCompensationKey));
      ss.Merge(true, openSceneAnimPlayed.ToGDEDict(openSceneAnimPlayedKey));
      ss.Merge(true, FirstTimeShowVersionContent201901.ToGDEDict(FirstTimeShowVersionContent201901Key));
      ss.Merge(true, battleTimes.ToGDEDict(battleTimesKey));
      ss.Merge(true, SignUpDone.ToGDEDict(SignUpDoneKey));
      ss.Merge(true, FixEquipIndexBug.ToGDEDict(FixEquipIndexBugKey));
      ss.Merge(true, isBigNumberVersion.ToGDEDict(isBigNumberVersionKey));
      ss.Merge(true, fixEquipmentsBug.ToGDEDict(fixEquipmentsBugKey));
      ss.Merge(true, isNewTargetVersion.ToGDEDict(isNewTargetVersionKey));
      ss.Merge(true, SkipAllAds.ToGDEDict(SkipAllAdsKey));
      ss.Merge(true, isSubscibe.ToGDEDict(isSubscibeKey));
      ss.Merge(true, VIPMonthCard.ToGDEDict(VIPMonthCardKey));
      ss.Merge(true, Intro_Help.ToGDEDict(Intro_HelpKey));
      ss.Merge(true, autoBattleHint.ToGDEDict(autoBattleHintKey));
      ss.Merge(true, badgeHint.ToGDEDict(badgeHintKey));
      ss.Merge(true, tut_start_game.ToGDEDict(tut_start_gameKey));
      ss.Merge(true, first_time_fail_game.ToGDEDict(first_time_fail_gameKey));
      ss.Merge(true, speed3LeftTime.ToGDEDict(speed3LeftTimeKey));
      ss.Merge(true, InfiniteKniightRateState.ToGDEDict(InfiniteKniightRateStateKey));
      ss.Merge(true, FirstTimeShowRelicStore.ToGDEDict(FirstTimeShowRelicStoreKey));
      ss.Merge(true, FirstTimeShowShare.ToGDEDict(FirstTimeShowShareKey));
      ss.Merge(true, showDecoReddot.ToGDEDict(showDecoReddotKey));
      ss.Merge(true, FirstTimeShowAdsExplain.ToGDEDict(FirstTimeShowAdsExplainKey));
      ss.Merge(true, allSignUpTimes.ToGDEDict(allSignUpTimesKey));
      ss.Merge(true, getLevelGemNum.ToGDEDict(getLevelGemNumKey));
      ss.Merge(true, lastBuySummonNum.ToGDEDict(lastBuySummonNumKey));
      ss.Merge(true, tut_house.ToGDEDict(tut_houseKey));
      ss.Merge(true, tut_altar.ToGDEDict(tut_altarKey));
      ss.Merge(true, RedeemObmeLio1.ToGDEDict(RedeemObmeLio1Key));
      ss.Merge(true, RedeemObmeLio2.ToGDEDict(RedeemObmeLio2Key));
      ss.Merge(true, RedeemObmeLio3.ToGDEDict(RedeemObmeLio3Key));
      // A null string field reaches ToGDEDict as null. Extension methods accept a null receiver,
      // so the call itself is made rather than failing at the dot.
      ss.Merge(true, watchVideoFor5Gem.ToGDEDict(watchVideoFor5GemKey));
      ss.Merge(true, randomGoodsRefreshTime.ToGDEDict(randomGoodsRefreshTimeKey));
      ss.Merge(true, missionRefreshTime.ToGDEDict(missionRefreshTimeKey));
      ss.Merge(true, HUTRefreshTime.ToGDEDict(HUTRefreshTimeKey));
      ss.Merge(true, MOUNTAINRefreshTime.ToGDEDict(MOUNTAINRefreshTimeKey));
      ss.Merge(true, lastDispatchCalculateTime.ToGDEDict(lastDispatchCalculateTimeKey));
      ss.Merge(true, doubleCoinStartTime.ToGDEDict(doubleCoinStartTimeKey));
      ss.Merge(true, employersRefreshTime.ToGDEDict(employersRefreshTimeKey));
      ss.Merge(true, knightDailyRefreshTime.ToGDEDict(knightDailyRefreshTimeKey));
      ss.Merge(true, NoviceGift1StartTTime.ToGDEDict(NoviceGift1StartTTimeKey));
      ss.Merge(true, NoviceGift2StartTTime.ToGDEDict(NoviceGift2StartTTimeKey));
      ss.Merge(true, NoviceGift3StartTTime.ToGDEDict(NoviceGift3StartTTimeKey));
      ss.Merge(true, firstDaySignUpTime.ToGDEDict(firstDaySignUpTimeKey));
      ss.Merge(true, lastSubscribedWeeklyRewardTime.ToGDEDict(lastSubscribedWeeklyRewardTimeKey));
      ss.Merge(true, SubscribeBuyTime.ToGDEDict(SubscribeBuyTimeKey));
      ss.Merge(true, lastReviveTime.ToGDEDict(lastReviveTimeKey));
      ss.Merge(true, lastDoubleCoinTime.ToGDEDict(lastDoubleCoinTimeKey));
      ss.Merge(true, PlayerVersion.ToGDEDict(PlayerVersionKey));
      ss.Merge(true, lastRefreshTimeMOUNTAIN.ToGDEDict(lastRefreshTimeMOUNTAINKey));
      ss.Merge(true, lastRefreshTimeHUT.ToGDEDict(lastRefreshTimeHUTKey));
      ss.Merge(true, goodsRefreshTime.ToGDEDict(goodsRefreshTimeKey));
      ss.Merge(true, lastLoginTime.ToGDEDict(lastLoginTimeKey));
      ss.Merge(true, lastSubTimeSaveStr.ToGDEDict(lastSubTimeSaveStrKey));
      ss.Merge(true, lastSubscribedDailyRewardTime.ToGDEDict(lastSubscribedDailyRewardTimeKey));
      ss.Merge(true, lastSubscribedWeeklyCheckTime.ToGDEDict(lastSubscribedWeeklyCheckTimeKey));
      ss.Merge(true, lastSignUpTime.ToGDEDict(lastSignUpTimeKey));
      ss.Merge(true, lastGetDailyGem5Time.ToGDEDict(lastGetDailyGem5TimeKey));
      ss.Merge(true, lastGetDailyGiftTime.ToGDEDict(lastGetDailyGiftTimeKey));
      ss.Merge(true, lastGetGem10Time.ToGDEDict(lastGetGem10TimeKey));
      ss.Merge(true, lastBonusSpeed5Time.ToGDEDict(lastBonusSpeed5TimeKey));
      ss.Merge(true, lastBuySummonTime.ToGDEDict(lastBuySummonTimeKey));
      ss.Merge(true, lastSaleRefeshTime.ToGDEDict(lastSaleRefeshTimeKey));
      ss.Merge(true, lastOpenStoreTime.ToGDEDict(lastOpenStoreTimeKey));
      ss.Merge(true, lastBuyStar5Time.ToGDEDict(lastBuyStar5TimeKey));
      // List entries use the list overloads of ToGDEDict with the current list objects. A list
      // still null because nothing was loaded is passed as null in the same way.
      ss.Merge(true, AndroidAdsSum.ToGDEDict(AndroidAdsSumKey));
      ss.Merge(true, AndroidAdsGetState.ToGDEDict(AndroidAdsGetStateKey));
      ss.Merge(true, seatUnlocked.ToGDEDict(seatUnlockedKey));
      ss.Merge(true, fondGotState.ToGDEDict(fondGotStateKey));
      ss.Merge(true, chargeGotState.ToGDEDict(chargeGotStateKey));
      ss.Merge(true, consumeGotState.ToGDEDict(consumeGotStateKey));
      ss.Merge(true, saleItemsBuyTimes.ToGDEDict(saleItemsBuyTimesKey));
      ss.Merge(true, AndroidAdsGetTime.ToGDEDict(AndroidAdsGetTimeKey));

      return ss;
    }

  /// <summary>
  /// Left empty. Every value in this record is a bool, int, string, or list of int or string, and
  /// none of these refer to other data items, so there is nothing to rebuild, and rebuildKeyList is
  /// not used.
  /// </summary>
  public override void UpdateCustomItems(bool rebuildKeyList)
  {
    
  }

  /// <summary>
  /// Loads in two stages. Values from the given dictionary fill the fields first, and then
  /// LoadFromSavedData reads each saved value, handing in the dictionary value as the fallback.
  /// Example: dict has battleSpeed 1 and saved data holds 3, so the field ends at 3; if nothing is
  /// saved for that key, the 1 from dict is what GetInt falls back to.
  /// </summary>
  public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
  {
    // _key is switched to dataKey before any read. Both stages and every later property write then
    // address this record, and calling this method with a different key repoints the whole object.
    _key = dataKey;
    // A null dictionary skips the first stage entirely. The fields keep their current values as
    // fallbacks, which on a freshly constructed object are false, 0 and null.
    if (dict == null)
    {
      LoadFromSavedData(dataKey);
      return;
    }

    // Each TryGet call writes into the field through an out parameter, and the language requires
    // out parameters to be assigned. A key missing from dict therefore still overwrites the field
    // with whatever the extension assigns; the old value is not kept.
    dict.TryGetBool(isMusicOnKey, out _isMusicOn);
    dict.TryGetBool(isSoundEffectOnKey, out _isSoundEffectOn);
    dict.TryGetBool(isAutoBattleKey, out _isAutoBattle);
    dict.TryGetBool(isAutoHangKey, out _isAutoHang);
    dict.TryGetBool(isSpeed3ModeEnabledKey, out _isSpeed3ModeEnabled);
    dict.TryGetBool(enableHapticTouchKey, out _enableHapticTouch);
    dict.TryGetBool(enablePushKey, out _enablePush);
    dict.TryGetBool(fondPurchaseStateKey, out _fondPurchaseState);
    dict.TryGetBool(obmelioNewVersionKey, out _obmelioNewVersion);
    dict.TryGetBool(ChargeGiftGotStateKey, out _ChargeGiftGotState);
    dict.TryGetBool(show7DaysActivityKey, out _show7DaysActivity);
    dict.TryGetBool(newFlagReplaceKey, out _newFlagReplace);
    dict.TryGetBool(newFlagWakeKey, out _newFlagWake);
    dict.TryGetBool(Redeem20190513Key, out _Redeem20190513);
    dict.TryGetBool(allNewVersionKey, out _allNewVersion);
    dict.TryGetBool(show7Days0524Key, out _show7Days0524);
    // The int block follows the bools in the same way. Each field is filled from the entry under
    // its key by TryGetInt, matching the SetInt and GetInt calls used for the same key elsewhere.
    dict.TryGetInt(battleSpeedKey, out _battleSpeed);
    dict.TryGetInt(WatchAdsSuccessNumKey, out _WatchAdsSuccessNum);
    dict.TryGetInt(reviveTimesKey, out _reviveTimes);
    dict.TryGetInt(doubleCoinTimesKey, out _doubleCoinTimes);
    dict.TryGetInt(ForgeLockStateKey, out _ForgeLockState);
    dict.TryGetInt(tut_reborn_enter_congressKey, out _tut_reborn_enter_congress);
    dict.TryGetInt(mainMissionProgressKey, out _mainMissionProgress);
    dict.TryGetInt(LastMainCastleMaxLevelKey, out _LastMainCastleMaxLevel);
    dict.TryGetInt(tut_jobsKey, out _tut_jobs);
    dict.TryGetInt(doubleCoinStateKey, out _doubleCoinState);
    dict.TryGetInt(tut_forgeKey, out _tut_forge);
    dict.TryGetInt(tut_hireKey, out _tut_hire);
    dict.TryGetInt(RefreshEmployersOnceKey, out _RefreshEmployersOnce);
    dict.TryGetInt(tut_introHUTKey, out _tut_introHUT);
    dict.TryGetInt(tut_introMOUNTAINKey, out _tut_introMOUNTAIN);
    dict.TryGetInt(EnterTimeHUTKey, out _EnterTimeHUT);
    dict.TryGetInt(EnterTimeMOUNTAINKey, out _EnterTimeMOUNTAIN);
    dict.TryGetInt(firstTimePass100Key, out _firstTimePass100);
    dict.TryGetInt(firstTimePass500Key, out _firstTimePass500);
    dict.TryGetInt(tut_rebornKey, out _tut_reborn);
    dict.TryGetInt(tut_endingKey, out _tut_ending);
    dict.TryGetInt(JobsLockStateKey, out _JobsLockState);
    dict.TryGetInt(tut_decoKey, out _tut_deco);
    dict.TryGetInt(ExchangeMaterialStateKey, out _ExchangeMaterialState);
    dict.TryGetInt(StartAnimWatchTimesKey, out _StartAnimWatchTimes);
    dict.TryGetInt(NoviceGift1FinishKey, out _NoviceGift1Finish);
    dict.TryGetInt(NoviceGift2FinishKey, out _NoviceGift2Finish);
    dict.TryGetInt(NoviceGift3FinishKey, out _NoviceGift3Finish);
    dict.TryGetInt(NoviceGift1ShowedKey, out _NoviceGift1Showed);
    dict.TryGetInt(NoviceGift2ShowedKey, out _NoviceGift2Showed);
    dict.TryGetInt(NoviceGift3ShowedKey, out _NoviceGift3Showed);
    dict.TryGetInt(PushPermissionKey, out _PushPermission);
    dict.TryGetInt(PushNoti10Key, out _PushNoti10);
    dict.TryGetInt(PushNoti20Key, out _PushNoti20);
    dict.TryGetInt(signUpTimesKey, out _signUpTimes);
    dict.TryGetInt(showTrainReddotKey, out _showTrainReddot);
    dict.TryGetInt(Redeemzalrelix2019111Key, out _Redeemzalrelix2019111);
    dict.TryGetInt(RedeemtaptaphappynewyearKey, out _Redeemtaptaphappynewyear);
    dict.TryGetInt(RedeemzalrelixgamescoolKey, out _Redeemzalrelixgamescool);
    dict.TryGetInt(Redeemlemon2019gogogo11Key, out _Redeemlemon2019gogogo11);
    dict.TryGetInt(GetElfStoneCompensationKey, out _GetElfStoneCompensation);
    dict.TryGetInt(openSceneAnimPlayedKey, out _openSceneAnimPlayed);
    dict.TryGetInt(FirstTimeShowVersionContent201901Key, out _FirstTimeShowVersionContent201901);
    dict.TryGetInt(battleTimesKey, out _battleTimes);
    dict.TryGetInt(SignUpDoneKey, out _SignUpDone);
    dict.TryGetInt(FixEquipIndexBugKey, out _FixEquipIndexBug);
    dict.TryGetInt(isBigNumberVersionKey, out _isBigNumberVersion);
    dict.TryGetInt(fixEquipmentsBugKey, out _fixEquipmentsBug);
    dict.TryGetInt(isNewTargetVersionKey, out _isNewTargetVersion);
    dict.TryGetInt(SkipAllAdsKey, out _SkipAllAds);
    dict.TryGetInt(isSubscibeKey, out _isSubscibe);
    dict.TryGetInt(VIPMonthCardKey, out _VIPMonthCard);
    dict.TryGetInt(Intro_HelpKey, out _Intro_Help);
    dict.TryGetInt(autoBattleHintKey, out _autoBattleHint);
    dict.TryGetInt(badgeHintKey, out _badgeHint);
    dict.TryGetInt(tut_start_gameKey, out _tut_start_game);
    dict.TryGetInt(first_time_fail_gameKey, out _first_time_fail_game);
    dict.TryGetInt(speed3LeftTimeKey, out _speed3LeftTime);
    dict.TryGetInt(InfiniteKniightRateStateKey, out _InfiniteKniightRateState);
    dict.TryGetInt(FirstTimeShowRelicStoreKey, out _FirstTimeShowRelicStore);
    dict.TryGetInt(FirstTimeShowShareKey, out _FirstTimeShowShare);
    dict.TryGetInt(showDecoReddotKey, out _showDecoReddot);
    dict.TryGetInt(FirstTimeShowAdsExplainKey, out _FirstTimeShowAdsExplain);
    dict.TryGetInt(allSignUpTimesKey, out _allSignUpTimes);
    dict.TryGetInt(getLevelGemNumKey, out _getLevelGemNum);
    dict.TryGetInt(lastBuySummonNumKey, out _lastBuySummonNum);
    dict.TryGetInt(tut_houseKey, out _tut_house);
    dict.TryGetInt(tut_altarKey, out _tut_altar);
    dict.TryGetInt(RedeemObmeLio1Key, out _RedeemObmeLio1);
    dict.TryGetInt(RedeemObmeLio2Key, out _RedeemObmeLio2);
    dict.TryGetInt(RedeemObmeLio3Key, out _RedeemObmeLio3);
    // For strings, the out parameter means a dictionary without, say, a lastLoginTime entry still
    // replaces that field before saved data is consulted. The field then takes whatever
    // TryGetString assigned as its fallback.
    dict.TryGetString(watchVideoFor5GemKey, out _watchVideoFor5Gem);
    dict.TryGetString(randomGoodsRefreshTimeKey, out _randomGoodsRefreshTime);
    dict.TryGetString(missionRefreshTimeKey, out _missionRefreshTime);
    dict.TryGetString(HUTRefreshTimeKey, out _HUTRefreshTime);
    dict.TryGetString(MOUNTAINRefreshTimeKey, out _MOUNTAINRefreshTime);
    dict.TryGetString(lastDispatchCalculateTimeKey, out _lastDispatchCalculateTime);
    dict.TryGetString(doubleCoinStartTimeKey, out _doubleCoinStartTime);
    dict.TryGetString(employersRefreshTimeKey, out _employersRefreshTime);
    dict.TryGetString(knightDailyRefreshTimeKey, out _knightDailyRefreshTime);
    dict.TryGetString(NoviceGift1StartTTimeKey, out _NoviceGift1StartTTime);
    dict.TryGetString(NoviceGift2StartTTimeKey, out _NoviceGift2StartTTime);
    dict.TryGetString(NoviceGift3StartTTimeKey, out _NoviceGift3StartTTime);
    dict.TryGetString(firstDaySignUpTimeKey, out _firstDaySignUpTime);
    dict.TryGetString(lastSubscribedWeeklyRewardTimeKey, out _lastSubscribedWeeklyRewardTime);
    dict.TryGetString(SubscribeBuyTimeKey, out _SubscribeBuyTime);
    dict.TryGetString(lastReviveTimeKey, out _lastReviveTime);
    dict.TryGetString(lastDoubleCoinTimeKey, out _lastDoubleCoinTime);
    dict.TryGetString(PlayerVersionKey, out _PlayerVersion);
    dict.TryGetString(lastRefreshTimeMOUNTAINKey, out _lastRefreshTimeMOUNTAIN);
    dict.TryGetString(lastRefreshTimeHUTKey, out _lastRefreshTimeHUT);
    dict.TryGetString(goodsRefreshTimeKey, out _goodsRefreshTime);
    dict.TryGetString(lastLoginTimeKey, out _lastLoginTime);
    dict.TryGetString(lastSubTimeSaveStrKey, out _lastSubTimeSaveStr);
    dict.TryGetString(lastSubscribedDailyRewardTimeKey, out _lastSubscribedDailyRewardTime);
    dict.TryGetString(lastSubscribedWeeklyCheckTimeKey, out _lastSubscribedWeeklyCheckTime);
    dict.TryGetString(lastSignUpTimeKey, out _lastSignUpTime);
    dict.TryGetString(lastGetDailyGem5TimeKey, out _lastGetDailyGem5Time);
    dict.TryGetString(lastGetDailyGiftTimeKey, out _lastGetDailyGiftTime);
    dict.TryGetString(lastGetGem10TimeKey, out _lastGetGem10Time);
    dict.TryGetString(lastBonusSpeed5TimeKey, out _lastBonusSpeed5Time);
    dict.TryGetString(lastBuySummonTimeKey, out _lastBuySummonTime);
    dict.TryGetString(lastSaleRefeshTimeKey, out _lastSaleRefeshTime);
    dict.TryGetString(lastOpenStoreTimeKey, out _lastOpenStoreTime);
    dict.TryGetString(lastBuyStar5TimeKey, out _lastBuyStar5Time);
    // List fields are replaced, not filled. The out parameter receives a list reference from the
    // dictionary read, and the previously held list is dropped. Outside code still holding that
    // old object stops tracking this record.
    dict.TryGetIntList(AndroidAdsSumKey, out AndroidAdsSum);
    dict.TryGetIntList(AndroidAdsGetStateKey, out AndroidAdsGetState);
    dict.TryGetIntList(seatUnlockedKey, out seatUnlocked);
    dict.TryGetIntList(fondGotStateKey, out fondGotState);
    dict.TryGetIntList(chargeGotStateKey, out chargeGotState);
    dict.TryGetIntList(consumeGotStateKey, out consumeGotState);
    dict.TryGetIntList(saleItemsBuyTimesKey, out saleItemsBuyTimes);
    dict.TryGetStringList(AndroidAdsGetTimeKey, out AndroidAdsGetTime);

    // Runs after every field has been set from dict, so saved data always has the final say over
    // the dictionary's values.
    LoadFromSavedData(dataKey);
  }

  /// <summary>
  /// Refreshes every field from saved data under dataKey, giving each Get call the field's current
  /// value as its fallback. Called alone, it keeps whatever is already in memory for values that
  /// have nothing saved. LoadFromDict also reaches it through its null-dictionary branch.
  /// </summary>
  public override void LoadFromSavedData(string dataKey)
  {
    // In the path from LoadFromDict, _key is already dataKey; setting it again here keeps a direct
    // call correct, because every Get below and every later property write uses _key.
    _key = dataKey;

    // Each read uses the same kind of call as the matching setter's write: GetBool pairs with
    // SetBool, GetInt with SetInt and GetString with SetString, each with the same static key.
    _isMusicOn = GDEDataManager.GetBool(_key, isMusicOnKey, _isMusicOn);
    _isSoundEffectOn = GDEDataManager.GetBool(_key, isSoundEffectOnKey, _isSoundEffectOn);
    _isAutoBattle = GDEDataManager.GetBool(_key, isAutoBattleKey, _isAutoBattle);
    _isAutoHang = GDEDataManager.GetBool(_key, isAutoHangKey, _isAutoHang);
    _isSpeed3ModeEnabled = GDEDataManager.GetBool(_key, isSpeed3ModeEnabledKey, _isSpeed3ModeEnabled);
    _enableHapticTouch = GDEDataManager.GetBool(_key, enableHapticTouchKey, _enableHapticTouch);
    _enablePush = GDEDataManager.GetBool(_key, enablePushKey, _enablePush);
    _fondPurchaseState = GDEDataManager.GetBool(_key, fondPurchaseStateKey, _fondPurchaseState);
    _obmelioNewVersion = GDEDataManager.GetBool(_key, obmelioNewVersionKey, _obmelioNewVersion);
    _ChargeGiftGotState = GDEDataManager.GetBool(_key, ChargeGiftGotStateKey, _ChargeGiftGotState);
    _show7DaysActivity = GDEDataManager.GetBool(_key, show7DaysActivityKey, _show7DaysActivity);
    _newFlagReplace = GDEDataManager.GetBool(_key, newFlagReplaceKey, _newFlagReplace);
    _newFlagWake = GDEDataManager.GetBool(_key, newFlagWakeKey, _newFlagWake);
    _Redeem20190513 = GDEDataManager.GetBool(_key, Redeem20190513Key, _Redeem20190513);
    _allNewVersion = GDEDataManager.GetBool(_key, allNewVersionKey, _allNewVersion);
    _show7Days0524 = GDEDataManager.GetBool(_key, show7Days0524Key, _show7Days0524);
    // For ints, the fallback is the value left by whatever ran before. Example: dict gave
    // reviveTimes 2 and saved data has nothing for it, so GetInt receives 2 as its fallback.
    _battleSpeed = GDEDataManager.GetInt(_key, battleSpeedKey, _battleSpeed);
    _WatchAdsSuccessNum = GDEDataManager.GetInt(_key, WatchAdsSuccessNumKey, _WatchAdsSuccessNum);
    _reviveTimes = GDEDataManager.GetInt(_key, reviveTimesKey, _reviveTimes);
    _doubleCoinTimes = GDEDataManager.GetInt(_key, doubleCoinTimesKey, _doubleCoinTimes);
    _ForgeLockState = GDEDataManager.GetInt(_key, ForgeLockStateKey, _ForgeLockState);
    _tut_reborn_enter_congress = GDEDataManager.GetInt(_key, tut_reborn_enter_congressKey, _tut_reborn_enter_congress);
    _mainMissionProgress = GDEDataManager.GetInt(_key, mainMissionProgressKey, _mainMissionProgress);
    _LastMainCastleMaxLevel = GDEDataManager.GetInt(_key, LastMainCastleMaxLevelKey, _LastMainCastleMaxLevel);
    _tut_jobs = GDEDataManager.GetInt(_key, tut_jobsKey, _tut_jobs);
    _doubleCoinState = GDEDataManager.GetInt(_key, doubleCoinStateKey, _doubleCoinState);
    _tut_forge = GDEDataManager.GetInt(_key, tut_forgeKey, _tut_forge);
    _tut_hire = GDEDataManager.GetInt(_key, tut_hireKey, _tut_hire);
    _RefreshEmployersOnce = GDEDataManager.GetInt(_key, RefreshEmployersOnceKey, _RefreshEmployersOnce);
    _tut_introHUT = GDEDataManager.GetInt(_key, tut_introHUTKey, _tut_introHUT);
    _tut_introMOUNTAIN = GDEDataManager.GetInt(_key, tut_introMOUNTAINKey, _tut_introMOUNTAIN);
    _EnterTimeHUT = GDEDataManager.GetInt(_key, EnterTimeHUTKey, _EnterTimeHUT);
    _EnterTimeMOUNTAIN = GDEDataManager.GetInt(_key, EnterTimeMOUNTAINKey, _EnterTimeMOUNTAIN);
    _firstTimePass100 = GDEDataManager.GetInt(_key, firstTimePass100Key, _firstTimePass100);
    _firstTimePass500 = GDEDataManager.GetInt(_key, firstTimePass500Key, _firstTimePass500);
    _tut_reborn = GDEDataManager.GetInt(_key, tut_rebornKey, _tut_reborn);
    _tut_ending = GDEDataManager.GetInt(_key, tut_endingKey, _tut_ending);
    _JobsLockState = GDEDataManager.GetInt(_key, JobsLockStateKey, _JobsLockState);
    _tut_deco = GDEDataManager.GetInt(_key, tut_decoKey, _tut_deco);
    _ExchangeMaterialState = GDEDataManager.GetInt(_key, ExchangeMaterialStateKey, _ExchangeMaterialState);
    _StartAnimWatchTimes = GDEDataManager.GetInt(_key, StartAnimWatchTimesKey, _StartAnimWatchTimes);
    _NoviceGift1Finish = GDEDataManager.GetInt(_key, NoviceGift1FinishKey, _NoviceGift1Finish);
    _NoviceGift2Finish = GDEDataManager.GetInt(_key, NoviceGift2FinishKey, _NoviceGift2Finish);
    _NoviceGift3Finish = GDEDataManager.GetInt(_key, NoviceGift3FinishKey, _NoviceGift3Finish);
    _NoviceGift1Showed = GDEDataManager.GetInt(_key, NoviceGift1ShowedKey, _NoviceGift1Showed);
    _NoviceGift2Showed = GDEDataManager.GetInt(_key, NoviceGift2ShowedKey, _NoviceGift2Showed);
    _NoviceGift3Showed = GDEDataManager.GetInt(_key, NoviceGift3ShowedKey, _NoviceGift3Showed);
    _PushPermission = GDEDataManager.GetInt(_key, PushPermissionKey, _PushPermission);
    _PushNoti10 = GDEDataManager.GetInt(_key, PushNoti10Key, _PushNoti10);
    _PushNoti20 = GDEDataManager.GetInt(_key, PushNoti20Key, _PushNoti20);
    _signUpTimes = GDEDataManager.GetInt(_key, signUpTimesKey, _signUpTimes);
    _showTrainReddot = GDEDataManager.GetInt(_key, showTrainReddotKey, _showTrainReddot);
    _Redeemzalrelix2019111 = GDEDataManager.GetInt(_key, Redeemzalrelix2019111Key, _Redeemzalrelix2019111);
    _Redeemtaptaphappynewyear = GDEDataManager.GetInt(_key, RedeemtaptaphappynewyearKey, _Redeemtaptaphappynewyear);
    _Redeemzalrelixgamescool = GDEDataManager.GetInt(_key, RedeemzalrelixgamescoolKey, _Redeemzalrelixgamescool);
    _Redeemlemon2019gogogo11 = GDEDataManager.GetInt(_key, Redeemlemon2019gogogo11Key, _Redeemlemon2019gogogo11);
    _GetElfStoneCompensation = GDEDataManager.GetInt(_key, GetElfStoneCompensationKey, _GetElfStoneCompensation);
    _openSceneAnimPlayed = GDEDataManager.GetInt(_key, openSceneAnimPlayedKey, _openSceneAnimPlayed);
    _FirstTimeShowVersionContent201901 = GDEDataManager.GetInt(_key, FirstTimeShowVersionContent201901Key, _FirstTimeShowVersionContent201901);
    _battleTimes = GDEDataManager.GetInt(_key, battleTimesKey, _battleTimes);
    _SignUpDone = GDEDataManager.GetInt(_key, SignUpDoneKey, _SignUpDone);
    _FixEquipIndexBug = GDEDataManager.GetInt(_key, FixEquipIndexBugKey, _FixEquipIndexBug);
    _isBigNumberVersion = GDEDataManager.GetInt(_key, isBigNumberVersionKey, _isBigNumberVersion);
    _fixEquipmentsBug = GDEDataManager.GetInt(_key, fixEquipmentsBugKey, _fixEquipmentsBug);
    _isNewTargetVersion = GDEDataManager.GetInt(_key, isNewTargetVersionKey, _isNewTargetVersion);
    _SkipAllAds = GDEDataManager.GetInt(_key, SkipAllAdsKey, _SkipAllAds);
    _isSubscibe = GDEDataManager.GetInt(_key, isSubscibeKey, _isSubscibe);
    _VIPMonthCard = GDEDataManager.GetInt(_key, VIPMonthCardKey, _VIPMonthCard);
    _Intro_Help = GDEDataManager.GetInt(_key, Intro_HelpKey, _Intro_Help);
    _autoBattleHint = GDEDataManager.GetInt(_key, autoBattleHintKey, _autoBattleHint);
    _badgeHint = GDEDataManager.GetInt(_key, badgeHintKey, _badgeHint);
    _tut_start_game = GDEDataManager.GetInt(_key, tut_start_gameKey, _tut_start_game);
    _first_time_fail_game = GDEDataManager.GetInt(_key, first_time_fail_gameKey, _first_time_fail_game);
    _speed3LeftTime = GDEDataManager.GetInt(_key, speed3LeftTimeKey, _speed3LeftTime);
    _InfiniteKniightRateState = GDEDataManager.GetInt(_key, InfiniteKniightRateStateKey, _InfiniteKniightRateState);
    _FirstTimeShowRelicStore = GDEDataManager.GetInt(_key, FirstTimeShowRelicStoreKey, _FirstTimeShowRelicStore);
    _FirstTimeShowShare = GDEDataManager.GetInt(_key, FirstTimeShowShareKey, _FirstTimeShowShare);
    _showDecoReddot = GDEDataManager.GetInt(_key, showDecoReddotKey, _showDecoReddot);
    _FirstTimeShowAdsExplain = GDEDataManager.GetInt(_key, FirstTimeShowAdsExplainKey, _FirstTimeShowAdsExplain);
    _allSignUpTimes = GDEDataManager.GetInt(_key, allSignUpTimesKey, _allSignUpTimes);
    _getLevelGemNum = GDEDataManager.GetInt(_key, getLevelGemNumKey, _getLevelGemNum);
    _lastBuySummonNum = GDEDataManager.GetInt(_key, lastBuySummonNumKey, _lastBuySummonNum);
    _tut_house = GDEDataManager.GetInt(_key, tut_houseKey, _tut_house);
    _tut_altar = GDEDataManager.GetInt(_key, tut_altarKey, _tut_altar);
    _RedeemObmeLio1 = GDEDataManager.GetInt(_key, RedeemObmeLio1Key, _RedeemObmeLio1);
    _RedeemObmeLio2 = GDEDataManager.GetInt(_key, RedeemObmeLio2Key, _RedeemObmeLio2);
    _RedeemObmeLio3 = GDEDataManager.GetInt(_key, RedeemObmeLio3Key, _RedeemObmeLio3);
    _watchVideoFor5Gem = GDEDataManager.GetString(_key, watchVideoFor5GemKey, _watchVideoFor5Gem);
    _randomGoodsRefreshTime = GDEDataManager.GetString(_key, randomGoodsRefreshTimeKey, _randomGoodsRefreshTime);
    _missionRefreshTime = GDEDataManager.GetString(_key, missionRefreshTimeKey, _missionRefreshTime);
    _HUTRefreshTime = GDEDataManager.GetString(_key, HUTRefreshTimeKey, _HUTRefreshTime);
    _MOUNTAINRefreshTime = GDEDataManager.GetString(_key, MOUNTAINRefreshTimeKey, _MOUNTAINRefreshTime);
    _lastDispatchCalculateTime = GDEDataManager.GetString(_key, lastDispatchCalculateTimeKey, _lastDispatchCalculateTime);
    _doubleCoinStartTime = GDEDataManager.GetString(_key, doubleCoinStartTimeKey, _doubleCoinStartTime);
    _employersRefreshTime = GDEDataManager.GetString(_key, employersRefreshTimeKey, _employersRefreshTime);
    _knightDailyRefreshTime = GDEDataManager.GetString(_key, knightDailyRefreshTimeKey, _knightDailyRefreshTime);
    _NoviceGift1StartTTime = GDEDataManager.GetString(_key, NoviceGift1StartTTimeKey, _NoviceGift1StartTTime);
    _NoviceGift2StartTTime = GDEDataManager.GetString(_key, NoviceGift2StartTTimeKey, _NoviceGift2StartTTime);
    _NoviceGift3StartTTime = GDEDataManager.GetString(_key, NoviceGift3StartTTimeKey, _NoviceGift3StartTTime);
    _firstDaySignUpTime = GDEDataManager.GetString(_key, firstDaySignUpTimeKey, _firstDaySignUpTime);
    _lastSubscribedWeeklyRewardTime = GDEDataManager.GetString(_key, lastSubscribedWeeklyRewardTimeKey, _lastSubscribedWeeklyRewardTime);
    _SubscribeBuyTime = GDEDataManager.GetString(_key, SubscribeBuyTimeKey, _SubscribeBuyTime);
    _lastReviveTime = GDEDataManager.GetString(_key, lastReviveTimeKey, _lastReviveTime);
    _lastDoubleCoinTime = GDEDataManager.GetString(_key, lastDoubleCoinTimeKey, _lastDoubleCoinTime);
    _PlayerVersion = GDEDataManager.GetString(_key, PlayerVersionKey, _PlayerVersion);
    _lastRefreshTimeMOUNTAIN = GDEDataManager.GetString(_key, lastRefreshTimeMOUNTAINKey, _lastRefreshTimeMOUNTAIN);
    _lastRefreshTimeHUT = GDEDataManager.GetString(_key, lastRefreshTimeHUTKey, _lastRefreshTimeHUT);
    _goodsRefreshTime = GDEDataManager.GetString(_key, goodsRefreshTimeKey, _goodsRefreshTime);
    _lastLoginTime = GDEDataManager.GetString(_key, lastLoginTimeKey, _lastLoginTime);
    _lastSubTimeSaveStr = GDEDataManager.GetString(_key, lastSubTimeSaveStrKey, _lastSubTimeSaveStr);
    _lastSubscribedDailyRewardTime = GDEDataManager.GetString(_key, lastSubscribedDailyRewardTimeKey, _lastSubscribedDailyRewardTime);
    _lastSubscribedWeeklyCheckTime = GDEDataManager.GetString(_key, lastSubscribedWeeklyCheckTimeKey, _lastSubscribedWeeklyCheckTime);
    _lastSignUpTime = GDEDataManager.GetString(_key, lastSignUpTimeKey, _lastSignUpTime);
    _lastGetDailyGem5Time = GDEDataManager.GetString(_key, lastGetDailyGem5TimeKey, _lastGetDailyGem5Time);
    _lastGetDailyGiftTime = GDEDataManager.GetString(_key, lastGetDailyGiftTimeKey, _lastGetDailyGiftTime);
    _lastGetGem10Time = GDEDataManager.GetString(_key, lastGetGem10TimeKey, _lastGetGem10Time);
    _lastBonusSpeed5Time = GDEDataManager.GetString(_key, lastBonusSpeed5TimeKey, _lastBonusSpeed5Time);
    _lastBuySummonTime = GDEDataManager.GetString(_key, lastBuySummonTimeKey, _lastBuySummonTime);
    _lastSaleRefeshTime = GDEDataManager.GetString(_key, lastSaleRefeshTimeKey, _lastSaleRefeshTime);
    _lastOpenStoreTime = GDEDataManager.GetString(_key, lastOpenStoreTimeKey, _lastOpenStoreTime);
    _lastBuyStar5Time = GDEDataManager.GetString(_key, lastBuyStar5TimeKey, _lastBuyStar5Time);
    // Lists take the reference the manager returns, with the previous list passed only as the
    // fallback. No copy is made here.
    AndroidAdsSum = GDEDataManager.GetIntList(_key, AndroidAdsSumKey, AndroidAdsSum);
    AndroidAdsGetState = GDEDataManager.GetIntList(_key, AndroidAdsGetStateKey, AndroidAdsGetState);
    seatUnlocked = GDEDataManager.GetIntList(_key, seatUnlockedKey, seatUnlocked);
    fondGotState = GDEDataManager.GetIntList(_key, fondGotStateKey, fondGotState);
    chargeGotState = GDEDataManager.GetIntList(_key, chargeGotStateKey, chargeGotState);
    consumeGotState = GDEDataManager.GetIntList(_key, consumeGotStateKey, consumeGotState);
    saleItemsBuyTimes = GDEDataManager.GetIntList(_key, saleItemsBuyTimesKey, saleItemsBuyTimes);
    AndroidAdsGetTime = GDEDataManager.GetStringList(_key, AndroidAdsGetTimeKey, AndroidAdsGetTime);
  }

  /// <summary>
  /// Creates a new record under a freshly generated GUID key, so it does not share a record with
  /// this one, and copies every value through the public setters. Because the new object starts at
  /// false, 0 and null, only differing values are written. Cloning an object with isMusicOn true
  /// and battleSpeed 0 stores isMusicOn but makes no battleSpeed write.
  /// </summary>
  public GDESettingData ShallowClone()
  {

    // Guid.NewGuid().ToString() gives the 36-character hyphenated form, which becomes the clone's
    // record key.
    string key = Guid.NewGuid().ToString();
    // The constructor registers the new key before any value is assigned, so the setters below
    // write into a record that has already been registered with the manager.
    var o = new GDESettingData(key);
    
    // Bools reach the clone's saved data only when true: the clone's fields start false, and the
    // setter skips equal values.
    o.isMusicOn = isMusicOn;
    o.isSoundEffectOn = isSoundEffectOn;
    o.isAutoBattle = isAutoBattle;
    o.isAutoHang = isAutoHang;
    o.isSpeed3ModeEnabled = isSpeed3ModeEnabled;
    o.enableHapticTouch = enableHapticTouch;
    o.enablePush = enablePush;
    o.fondPurchaseState = fondPurchaseState;
    o.obmelioNewVersion = obmelioNewVersion;
    o.ChargeGiftGotState = ChargeGiftGotState;
    o.show7DaysActivity = show7DaysActivity;
    o.newFlagReplace = newFlagReplace;
    o.newFlagWake = newFlagWake;
    o.Redeem20190513 = Redeem20190513;
    o.allNewVersion = allNewVersion;
    o.show7Days0524 = show7Days0524;
    // Ints copy the same way. battleSpeed 0 is not written for the clone, while 5 is. The clone's
    // saved data therefore lacks keys whose value equals the C# default, and a later
    // LoadFromSavedData on the clone falls back to its in-memory value for those keys.
    o.battleSpeed = battleSpeed;
    o.WatchAdsSuccessNum = WatchAdsSuccessNum;
    o.reviveTimes = reviveTimes;
    o.doubleCoinTimes = doubleCoinTimes;
    o.ForgeLockState = ForgeLockState;
    o.tut_reborn_enter_congress = tut_reborn_enter_congress;
    o.mainMissionProgress = mainMissionProgress;
    o.LastMainCastleMaxLevel = LastMainCastleMaxLevel;
    o.tut_jobs = tut_jobs;
    o.doubleCoinState = doubleCoinState;
    o.tut_forge = tut_forge;
    o.tut_hire = tut_hire;
    o.RefreshEmployersOnce = RefreshEmployersOnce;
    o.tut_introHUT = tut_introHUT;
    o.tut_introMOUNTAIN = tut_introMOUNTAIN;
    o.EnterTimeHUT = EnterTimeHUT;
    o.EnterTimeMOUNTAIN = EnterTimeMOUNTAIN;
    o.firstTimePass100 = firstTimePass100;
    o.firstTimePass500 = firstTimePass500;
    o.tut_reborn = tut_reborn;
    o.tut_ending = tut_ending;
    o.JobsLockState = JobsLockState;
    o.tut_deco = tut_deco;
    o.ExchangeMaterialState = ExchangeMaterialState;
    o.StartAnimWatchTimes = StartAnimWatchTimes;
    o.NoviceGift1Finish = NoviceGift1Finish;
    o.NoviceGift2Finish = NoviceGift2Finish;
    o.NoviceGift3Finish = NoviceGift3Finish;
    o.NoviceGift1Showed = NoviceGift1Showed;
    o.NoviceGift2Showed = NoviceGift2Showed;
    o.NoviceGift3Showed = NoviceGift3Showed;
    o.PushPermission = PushPermission;
    o.PushNoti10 = PushNoti10;
    o.PushNoti20 = PushNoti20;
    o.signUpTimes = signUpTimes;
    o.showTrainReddot = showTrainReddot;
    o.Redeemzalrelix2019111 = Redeemzalrelix2019111;
    o.Redeemtaptaphappynewyear = Redeemtaptaphappynewyear;
    o.Redeemzalrelixgamescool = Redeemzalrelixgamescool;
    o.Redeemlemon2019gogogo11 = Redeemlemon2019gogogo11;
    o.GetElfStoneCompensation = GetElfStoneCompensation;
    o.openSceneAnimPlayed = openSceneAnimPlayed;
    o.FirstTimeShowVersionContent201901 = FirstTimeShowVersionContent201901;
    o.battleTimes = battleTimes;
    o.SignUpDone = SignUpDone;
    o.FixEquipIndexBug = FixEquipIndexBug;
    o.isBigNumberVersion = isBigNumberVersion;
    o.fixEquipmentsBug = fixEquipmentsBug;
    o.isNewTargetVersion = isNewTargetVersion;
    o.SkipAllAds = SkipAllAds;
    o.isSubscibe = isSubscibe;
    o.VIPMonthCard = VIPMonthCard;
    o.Intro_Help = Intro_Help;
    o.autoBattleHint = autoBattleHint;
    o.badgeHint = badgeHint;
    o.tut_start_game = tut_start_game;
    o.first_time_fail_game = first_time_fail_game;
    o.speed3LeftTime = speed3LeftTime;
    o.InfiniteKniightRateState = InfiniteKniightRateState;
    o.FirstTimeShowRelicStore = FirstTimeShowRelicStore;
    o.FirstTimeShowShare = FirstTimeShowShare;
    o.showDecoReddot = showDecoReddot;
    o.FirstTimeShowAdsExplain = FirstTimeShowAdsExplain;
    o.allSignUpTimes = allSignUpTimes;
    o.getLevelGemNum = getLevelGemNum;
    o.lastBuySummonNum = lastBuySummonNum;
    o.tut_house = tut_house;
    o.tut_altar = tut_altar;
    o.RedeemObmeLio1 = RedeemObmeLio1;
    o.RedeemObmeLio2 = RedeemObmeLio2;
    o.RedeemObmeLio3 = RedeemObmeLio3;
    // Strings are immutable, so sharing the same string instances between original and clone
    // cannot let a change in one appear in the other. A null value equals the clone's starting
    // null and is not written.
    o.watchVideoFor5Gem = watchVideoFor5Gem;
    o.randomGoodsRefreshTime = randomGoodsRefreshTime;
    o.missionRefreshTime = missionRefreshTime;
    o.HUTRefreshTime = HUTRefreshTime;
    o.MOUNTAINRefreshTime = MOUNTAINRefreshTime;
    o.lastDispatchCalculateTime = lastDispatchCalculateTime;
    o.doubleCoinStartTime = doubleCoinStartTime;
    o.employersRefreshTime = employersRefreshTime;
    o.knightDailyRefreshTime = knightDailyRefreshTime;
    o.NoviceGift1StartTTime = NoviceGift1StartTTime;
    o.NoviceGift2StartTTime = NoviceGift2StartTTime;
    o.NoviceGift3StartTTime = NoviceGift3StartTTime;
    o.firstDaySignUpTime = firstDaySignUpTime;
    o.lastSubscribedWeeklyRewardTime = lastSubscribedWeeklyRewardTime;
    o.SubscribeBuyTime = SubscribeBuyTime;
    o.lastReviveTime = lastReviveTime;
    o.lastDoubleCoinTime = lastDoubleCoinTime;
    o.PlayerVersion = PlayerVersion;
    o.lastRefreshTimeMOUNTAIN = lastRefreshTimeMOUNTAIN;
    o.lastRefreshTimeHUT = lastRefreshTimeHUT;
    o.goodsRefreshTime = goodsRefreshTime;
    o.lastLoginTime = lastLoginTime;
    o.lastSubTimeSaveStr = lastSubTimeSaveStr;
    o.lastSubscribedDailyRewardTime = lastSubscribedDailyRewardTime;
    o.lastSubscribedWeeklyCheckTime = lastSubscribedWeeklyCheckTime;
    o.lastSignUpTime = lastSignUpTime;
    o.lastGetDailyGem5Time = lastGetDailyGem5Time;
    o.lastGetDailyGiftTime = lastGetDailyGiftTime;
    o.lastGetGem10Time = lastGetGem10Time;
    o.lastBonusSpeed5Time = lastBonusSpeed5Time;
    o.lastBuySummonTime = lastBuySummonTime;
    o.lastSaleRefeshTime = lastSaleRefeshTime;
    o.lastOpenStoreTime = lastOpenStoreTime;
    o.lastBuyStar5Time = lastBuyStar5Time;
    // Each list is copied into a new List before assignment, so later edits to the clone's lists
    // leave the original's lists untouched. new List<int>(null) throws ArgumentNullException, so
    // all eight list fields must be non-null, for example by having been loaded, before this
    // method is called.
    o.AndroidAdsSum = new List<int>(AndroidAdsSum);
    // Assigning the list field does not persist it. The Set_ call right after each copy is what
    // writes the clone's list to saved data; every list is written this way, empty or not.
    o.Set_AndroidAdsSum();
    o.AndroidAdsGetState = new List<int>(AndroidAdsGetState);
    o.Set_AndroidAdsGetState();
    o.seatUnlocked = new List<int>(seatUnlocked);
    o.Set_seatUnlocked();
    o.fondGotState = new List<int>(fondGotState);
    o.Set_fondGotState();
    o.chargeGotState = new List<int>(chargeGotState);
    o.Set_chargeGotState();
    o.consumeGotState = new List<int>(consumeGotState);
    o.Set_consumeGotState();
    o.saleItemsBuyTimes = new List<int>(saleItemsBuyTimes);
    o.Set_saleItemsBuyTimes();
    o.AndroidAdsGetTime = new List<string>(AndroidAdsGetTime);
    o.Set_AndroidAdsGetTime();
    // The clone is returned without a load call. Its fields already hold the copied values, and
    // its saved data holds only what the setters and Set_ calls wrote above.
    return o;
  }

  /// <summary>
  /// Returns the same result as ShallowClone. The only reference-typed members are strings, which
  /// cannot be changed in place, and lists of int or string, which ShallowClone already copies into
  /// new lists, so there is nothing deeper to copy.
  /// </summary>
  public GDESettingData DeepClone()
  {
    var o = ShallowClone();
    
    return o;
  }

    /// <summary>
    /// Restores the default in the manager first, then fetches the whole record dictionary for _key
    /// and reads this one value back into the field. The order matters: reading before
    /// ResetToDefault would leave the old value in the field while storage held the default.
    /// </summary>
    public void Reset_isMusicOn()
    {
      GDEDataManager.ResetToDefault(_key, isMusicOnKey);
      // The record dictionary comes back through Get's out parameter. Only the key being reset is
      // read from it; every other field in memory is left as it was.
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      // Assigns the field directly instead of going through the property, so no SetBool follows
      // the reset, and the manager's reset is the only write.
      dict.TryGetBool(isMusicOnKey, out _isMusicOn);
    }
    public void Reset_isSoundEffectOn()
    {
      GDEDataManager.ResetToDefault(_key, isSoundEffectOnKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(isSoundEffectOnKey, out _isSoundEffectOn);
    }
    public void Reset_isAutoBattle()
    {
      GDEDataManager.ResetToDefault(_key, isAutoBattleKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(isAutoBattleKey, out _isAutoBattle);
    }
    public void Reset_isAutoHang()
    {
      GDEDataManager.ResetToDefault(_key, isAutoHangKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(isAutoHangKey, out _isAutoHang);
    }
    public void Reset_isSpeed3ModeEnabled()
    {
      GDEDataManager.ResetToDefault(_key, isSpeed3ModeEnabledKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(isSpeed3ModeEnabledKey, out _isSpeed3ModeEnabled);
    }
    public void Reset_enableHapticTouch()
    {
      GDEDataManager.ResetToDefault(_key, enableHapticTouchKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(enableHapticTouchKey, out _enableHapticTouch);
    }
    public void Reset_enablePush()
    {
      GDEDataManager.ResetToDefault(_key, enablePushKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(enablePushKey, out _enablePush);
    }
    public void Reset_fondPurchaseState()
    {
      GDEDataManager.ResetToDefault(_key, fondPurchaseStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(fondPurchaseStateKey, out _fondPurchaseState);
    }
    public void Reset_obmelioNewVersion()
    {
      GDEDataManager.ResetToDefault(_key, obmelioNewVersionKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(obmelioNewVersionKey, out _obmelioNewVersion);
    }
    public void Reset_ChargeGiftGotState()
    {
      GDEDataManager.ResetToDefault(_key, ChargeGiftGotStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(ChargeGiftGotStateKey, out _ChargeGiftGotState);
    }
    public void Reset_show7DaysActivity()
    {
      GDEDataManager.ResetToDefault(_key, show7DaysActivityKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(show7DaysActivityKey, out _show7DaysActivity);
    }
    public void Reset_newFlagReplace()
    {
      GDEDataManager.ResetToDefault(_key, newFlagReplaceKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(newFlagReplaceKey, out _newFlagReplace);
    }
    public void Reset_newFlagWake()
    {
      GDEDataManager.ResetToDefault(_key, newFlagWakeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(newFlagWakeKey, out _newFlagWake);
    }
    public void Reset_Redeem20190513()
    {
      GDEDataManager.ResetToDefault(_key, Redeem20190513Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(Redeem20190513Key, out _Redeem20190513);
    }
    public void Reset_allNewVersion()
    {
      GDEDataManager.ResetToDefault(_key, allNewVersionKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(allNewVersionKey, out _allNewVersion);
    }
    public void Reset_show7Days0524()
    {
      GDEDataManager.ResetToDefault(_key, show7Days0524Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetBool(show7Days0524Key, out _show7Days0524);
    }
    /// <summary>
    /// After this call, battleSpeed returns what the record dictionary holds for its key. If that
    /// is 1 and the field was 4, the field becomes 1 without a SetInt.
    /// </summary>
    public void Reset_battleSpeed()
    {
      GDEDataManager.ResetToDefault(_key, battleSpeedKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(battleSpeedKey, out _battleSpeed);
    }
    public void Reset_WatchAdsSuccessNum()
    {
      GDEDataManager.ResetToDefault(_key, WatchAdsSuccessNumKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(WatchAdsSuccessNumKey, out _WatchAdsSuccessNum);
    }
    public void Reset_reviveTimes()
    {
      GDEDataManager.ResetToDefault(_key, reviveTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(reviveTimesKey, out _reviveTimes);
    }
    public void Reset_doubleCoinTimes()
    {
      GDEDataManager.ResetToDefault(_key, doubleCoinTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(doubleCoinTimesKey, out _doubleCoinTimes);
    }
    public void Reset_ForgeLockState()
    {
      GDEDataManager.ResetToDefault(_key, ForgeLockStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(ForgeLockStateKey, out _ForgeLockState);
    }
    public void Reset_tut_reborn_enter_congress()
    {
      GDEDataManager.ResetToDefault(_key, tut_reborn_enter_congressKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_reborn_enter_congressKey, out _tut_reborn_enter_congress);
    }
    public void Reset_mainMissionProgress()
    {
      GDEDataManager.ResetToDefault(_key, mainMissionProgressKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(mainMissionProgressKey, out _mainMissionProgress);
    }
    public void Reset_LastMainCastleMaxLevel()
    {
      GDEDataManager.ResetToDefault(_key, LastMainCastleMaxLevelKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(LastMainCastleMaxLevelKey, out _LastMainCastleMaxLevel);
    }
    /// <summary>
    /// Each Reset_ method touches exactly one key. Resetting tut_jobs leaves every other tutorial
    /// step, counter and flag at its current value in both memory and storage.
    /// </summary>
    public void Reset_tut_jobs()
    {
      GDEDataManager.ResetToDefault(_key, tut_jobsKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_jobsKey, out _tut_jobs);
    }
    public void Reset_doubleCoinState()
    {
      GDEDataManager.ResetToDefault(_key, doubleCoinStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(doubleCoinStateKey, out _doubleCoinState);
    }
    public void Reset_tut_forge()
    {
      GDEDataManager.ResetToDefault(_key, tut_forgeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_forgeKey, out _tut_forge);
    }
    public void Reset_tut_hire()
    {
      GDEDataManager.ResetToDefault(_key, tut_hireKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_hireKey, out _tut_hire);
    }
    public void Reset_RefreshEmployersOnce()
    {
      GDEDataManager.ResetToDefault(_key, RefreshEmployersOnceKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(RefreshEmployersOnceKey, out _RefreshEmployersOnce);
    }
    public void Reset_tut_introHUT()
    {
      GDEDataManager.ResetToDefault(_key, tut_introHUTKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_introHUTKey, out _tut_introHUT);
    }
    public void Reset_tut_introMOUNTAIN()
    {
      GDEDataManager.ResetToDefault(_key, tut_introMOUNTAINKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_introMOUNTAINKey, out _tut_introMOUNTAIN);
    }
    public void Reset_EnterTimeHUT()
    {
      GDEDataManager.ResetToDefault(_key, EnterTimeHUTKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(EnterTimeHUTKey, out _EnterTimeHUT);
    }
    public void Reset_EnterTimeMOUNTAIN()
    {
      GDEDataManager.ResetToDefault(_key, EnterTimeMOUNTAINKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(EnterTimeMOUNTAINKey, out _EnterTimeMOUNTAIN);
    }
    public void Reset_firstTimePass100()
    {
      GDEDataManager.ResetToDefault(_key, firstTimePass100Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(firstTimePass100Key, out _firstTimePass100);
    }
    public void Reset_firstTimePass500()
    {
      GDEDataManager.ResetToDefault(_key, firstTimePass500Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(firstTimePass500Key, out _firstTimePass500);
    }
    /// <summary>
    /// tut_reborn and tut_reborn_enter_congress have separate keys and separate reset methods.
    /// Resetting one leaves the other at its stored value.
    /// </summary>
    public void Reset_tut_reborn()
    {
      GDEDataManager.ResetToDefault(_key, tut_rebornKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_rebornKey, out _tut_reborn);
    }
    public void Reset_tut_ending()
    {
      GDEDataManager.ResetToDefault(_key, tut_endingKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_endingKey, out _tut_ending);
    }
    public void Reset_JobsLockState()
    {
      GDEDataManager.ResetToDefault(_key, JobsLockStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(JobsLockStateKey, out _JobsLockState);
    }
    public void Reset_tut_deco()
    {
      GDEDataManager.ResetToDefault(_key, tut_decoKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_decoKey, out _tut_deco);
    }
    public void Reset_ExchangeMaterialState()
    {
      GDEDataManager.ResetToDefault(_key, ExchangeMaterialStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(ExchangeMaterialStateKey, out _ExchangeMaterialState);
    }
    public void Reset_StartAnimWatchTimes()
    {
      GDEDataManager.ResetToDefault(_key, StartAnimWatchTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(StartAnimWatchTimesKey, out _StartAnimWatchTimes);
    }
    public void Reset_NoviceGift1Finish()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift1FinishKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(NoviceGift1FinishKey, out _NoviceGift1Finish);
    }
    public void Reset_NoviceGift2Finish()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift2FinishKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(NoviceGift2FinishKey, out _NoviceGift2Finish);
    }
    public void Reset_NoviceGift3Finish()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift3FinishKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(NoviceGift3FinishKey, out _NoviceGift3Finish);
    }
    public void Reset_NoviceGift1Showed()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift1ShowedKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(NoviceGift1ShowedKey, out _NoviceGift1Showed);
    }
    public void Reset_NoviceGift2Showed()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift2ShowedKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(NoviceGift2ShowedKey, out _NoviceGift2Showed);
    }
    public void Reset_NoviceGift3Showed()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift3ShowedKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(NoviceGift3ShowedKey, out _NoviceGift3Showed);
    }
    public void Reset_PushPermission()
    {
      GDEDataManager.ResetToDefault(_key, PushPermissionKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(PushPermissionKey, out _PushPermission);
    }
    public void Reset_PushNoti10()
    {
      GDEDataManager.ResetToDefault(_key, PushNoti10Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(PushNoti10Key, out _PushNoti10);
    }
    public void Reset_PushNoti20()
    {
      GDEDataManager.ResetToDefault(_key, PushNoti20Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(PushNoti20Key, out _PushNoti20);
    }
    public void Reset_signUpTimes()
    {
      GDEDataManager.ResetToDefault(_key, signUpTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(signUpTimesKey, out _signUpTimes);
    }
    public void Reset_showTrainReddot()
    {
      GDEDataManager.ResetToDefault(_key, showTrainReddotKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(showTrainReddotKey, out _showTrainReddot);
    }
    public void Reset_Redeemzalrelix2019111()
    {
      GDEDataManager.ResetToDefault(_key, Redeemzalrelix2019111Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(Redeemzalrelix2019111Key, out _Redeemzalrelix2019111);
    }
    public void Reset_Redeemtaptaphappynewyear()
    {
      GDEDataManager.ResetToDefault(_key, RedeemtaptaphappynewyearKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(RedeemtaptaphappynewyearKey, out _Redeemtaptaphappynewyear);
    }
    public void Reset_Redeemzalrelixgamescool()
    {
      GDEDataManager.ResetToDefault(_key, RedeemzalrelixgamescoolKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(RedeemzalrelixgamescoolKey, out _Redeemzalrelixgamescool);
    }
    public void Reset_Redeemlemon2019gogogo11()
    {
      GDEDataManager.ResetToDefault(_key, Redeemlemon2019gogogo11Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(Redeemlemon2019gogogo11Key, out _Redeemlemon2019gogogo11);
    }
    public void Reset_GetElfStoneCompensation()
    {
      GDEDataManager.ResetToDefault(_key, GetElfStoneCompensationKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(GetElfStoneCompensationKey, out _GetElfStoneCompensation);
    }
    public void Reset_openSceneAnimPlayed()
    {
      GDEDataManager.ResetToDefault(_key, openSceneAnimPlayedKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(openSceneAnimPlayedKey, out _openSceneAnimPlayed);
    }
    public void Reset_FirstTimeShowVersionContent201901()
    {
      GDEDataManager.ResetToDefault(_key, FirstTimeShowVersionContent201901Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(FirstTimeShowVersionContent201901Key, out _FirstTimeShowVersionContent201901);
    }
    public void Reset_battleTimes()
    {
      GDEDataManager.ResetToDefault(_key, battleTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(battleTimesKey, out _battleTimes);
    }
    public void Reset_SignUpDone()
    {
      GDEDataManager.ResetToDefault(_key, SignUpDoneKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(SignUpDoneKey, out _SignUpDone);
    }
    public void Reset_FixEquipIndexBug()
    {
      GDEDataManager.ResetToDefault(_key, FixEquipIndexBugKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(FixEquipIndexBugKey, out _FixEquipIndexBug);
    }
    public void Reset_isBigNumberVersion()
    {
      GDEDataManager.ResetToDefault(_key, isBigNumberVersionKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(isBigNumberVersionKey, out _isBigNumberVersion);
    }
    public void Reset_fixEquipmentsBug()
    {
      GDEDataManager.ResetToDefault(_key, fixEquipmentsBugKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(fixEquipmentsBugKey, out _fixEquipmentsBug);
    }
    public void Reset_isNewTargetVersion()
    {
      GDEDataManager.ResetToDefault(_key, isNewTargetVersionKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(isNewTargetVersionKey, out _isNewTargetVersion);
    }
    public void Reset_SkipAllAds()
    {
      GDEDataManager.ResetToDefault(_key, SkipAllAdsKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(SkipAllAdsKey, out _SkipAllAds);
    }
    public void Reset_isSubscibe()
    {
      GDEDataManager.ResetToDefault(_key, isSubscibeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(isSubscibeKey, out _isSubscibe);
    }
    public void Reset_VIPMonthCard()
    {
      GDEDataManager.ResetToDefault(_key, VIPMonthCardKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(VIPMonthCardKey, out _VIPMonthCard);
    }
    public void Reset_Intro_Help()
    {
      GDEDataManager.ResetToDefault(_key, Intro_HelpKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(Intro_HelpKey, out _Intro_Help);
    }
    public void Reset_autoBattleHint()
    {
      GDEDataManager.ResetToDefault(_key, autoBattleHintKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(autoBattleHintKey, out _autoBattleHint);
    }
    public void Reset_badgeHint()
    {
      GDEDataManager.ResetToDefault(_key, badgeHintKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(badgeHintKey, out _badgeHint);
    }
    public void Reset_tut_start_game()
    {
      GDEDataManager.ResetToDefault(_key, tut_start_gameKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_start_gameKey, out _tut_start_game);
    }
    public void Reset_first_time_fail_game()
    {
      GDEDataManager.ResetToDefault(_key, first_time_fail_gameKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(first_time_fail_gameKey, out _first_time_fail_game);
    }
    /// <summary>
    /// Resets only this int. isSpeed3ModeEnabled keeps its value unless Reset_isSpeed3ModeEnabled
    /// is also called.
    /// </summary>
    public void Reset_speed3LeftTime()
    {
      GDEDataManager.ResetToDefault(_key, speed3LeftTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(speed3LeftTimeKey, out _speed3LeftTime);
    }
    public void Reset_InfiniteKniightRateState()
    {
      GDEDataManager.ResetToDefault(_key, InfiniteKniightRateStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(InfiniteKniightRateStateKey, out _InfiniteKniightRateState);
    }
    public void Reset_FirstTimeShowRelicStore()
    {
      GDEDataManager.ResetToDefault(_key, FirstTimeShowRelicStoreKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(FirstTimeShowRelicStoreKey, out _FirstTimeShowRelicStore);
    }
    public void Reset_FirstTimeShowShare()
    {
      GDEDataManager.ResetToDefault(_key, FirstTimeShowShareKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(FirstTimeShowShareKey, out _FirstTimeShowShare);
    }
    public void Reset_showDecoReddot()
    {
      GDEDataManager.ResetToDefault(_key, showDecoReddotKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(showDecoReddotKey, out _showDecoReddot);
    }
    public void Reset_FirstTimeShowAdsExplain()
    {
      GDEDataManager.ResetToDefault(_key, FirstTimeShowAdsExplainKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(FirstTimeShowAdsExplainKey, out _FirstTimeShowAdsExplain);
    }
    public void Reset_allSignUpTimes()
    {
      GDEDataManager.ResetToDefault(_key, allSignUpTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(allSignUpTimesKey, out _allSignUpTimes);
    }
    public void Reset_getLevelGemNum()
    {
      GDEDataManager.ResetToDefault(_key, getLevelGemNumKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(getLevelGemNumKey, out _getLevelGemNum);
    }
    public void Reset_lastBuySummonNum()
    {
      GDEDataManager.ResetToDefault(_key, lastBuySummonNumKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(lastBuySummonNumKey, out _lastBuySummonNum);
    }
    public void Reset_tut_house()
    {
      GDEDataManager.ResetToDefault(_key, tut_houseKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_houseKey, out _tut_house);
    }
    public void Reset_tut_altar()
    {
      GDEDataManager.ResetToDefault(_key, tut_altarKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(tut_altarKey, out _tut_altar);
    }
    public void Reset_RedeemObmeLio1()
    {
      GDEDataManager.ResetToDefault(_key, RedeemObmeLio1Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(RedeemObmeLio1Key, out _RedeemObmeLio1);
    }
    public void Reset_RedeemObmeLio2()
    {
      GDEDataManager.ResetToDefault(_key, RedeemObmeLio2Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(RedeemObmeLio2Key, out _RedeemObmeLio2);
    }
    public void Reset_RedeemObmeLio3()
    {
      GDEDataManager.ResetToDefault(_key, RedeemObmeLio3Key);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetInt(RedeemObmeLio3Key, out _RedeemObmeLio3);
    }
    /// <summary>
    /// The string resets read back with TryGetString. Because out parameters are always assigned,
    /// the field takes whatever that call assigns even when the dictionary lacks the key, and code
    /// that parses the string afterward has to cope with that value, including null.
    /// </summary>
    public void Reset_watchVideoFor5Gem()
    {
      GDEDataManager.ResetToDefault(_key, watchVideoFor5GemKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(watchVideoFor5GemKey, out _watchVideoFor5Gem);
    }
    public void Reset_randomGoodsRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, randomGoodsRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(randomGoodsRefreshTimeKey, out _randomGoodsRefreshTime);
    }
    public void Reset_missionRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, missionRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(missionRefreshTimeKey, out _missionRefreshTime);
    }
    public void Reset_HUTRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, HUTRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(HUTRefreshTimeKey, out _HUTRefreshTime);
    }
    public void Reset_MOUNTAINRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, MOUNTAINRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(MOUNTAINRefreshTimeKey, out _MOUNTAINRefreshTime);
    }
    public void Reset_lastDispatchCalculateTime()
    {
      GDEDataManager.ResetToDefault(_key, lastDispatchCalculateTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastDispatchCalculateTimeKey, out _lastDispatchCalculateTime);
    }
    public void Reset_doubleCoinStartTime()
    {
      GDEDataManager.ResetToDefault(_key, doubleCoinStartTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(doubleCoinStartTimeKey, out _doubleCoinStartTime);
    }
    public void Reset_employersRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, employersRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(employersRefreshTimeKey, out _employersRefreshTime);
    }
    public void Reset_knightDailyRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, knightDailyRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(knightDailyRefreshTimeKey, out _knightDailyRefreshTime);
    }
    public void Reset_NoviceGift1StartTTime()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift1StartTTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(NoviceGift1StartTTimeKey, out _NoviceGift1StartTTime);
    }
    public void Reset_NoviceGift2StartTTime()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift2StartTTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(NoviceGift2StartTTimeKey, out _NoviceGift2StartTTime);
    }
    public void Reset_NoviceGift3StartTTime()
    {
      GDEDataManager.ResetToDefault(_key, NoviceGift3StartTTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(NoviceGift3StartTTimeKey, out _NoviceGift3StartTTime);
    }
    public void Reset_firstDaySignUpTime()
    {
      GDEDataManager.ResetToDefault(_key, firstDaySignUpTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(firstDaySignUpTimeKey, out _firstDaySignUpTime);
    }
    public void Reset_lastSubscribedWeeklyRewardTime()
    {
      GDEDataManager.ResetToDefault(_key, lastSubscribedWeeklyRewardTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastSubscribedWeeklyRewardTimeKey, out _lastSubscribedWeeklyRewardTime);
    }
    public void Reset_SubscribeBuyTime()
    {
      GDEDataManager.ResetToDefault(_key, SubscribeBuyTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(SubscribeBuyTimeKey, out _SubscribeBuyTime);
    }
    public void Reset_lastReviveTime()
    {
      GDEDataManager.ResetToDefault(_key, lastReviveTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastReviveTimeKey, out _lastReviveTime);
    }
    public void Reset_lastDoubleCoinTime()
    {
      GDEDataManager.ResetToDefault(_key, lastDoubleCoinTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastDoubleCoinTimeKey, out _lastDoubleCoinTime);
    }
    public void Reset_PlayerVersion()
    {
      GDEDataManager.ResetToDefault(_key, PlayerVersionKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(PlayerVersionKey, out _PlayerVersion);
    }
    public void Reset_lastRefreshTimeMOUNTAIN()
    {
      GDEDataManager.ResetToDefault(_key, lastRefreshTimeMOUNTAINKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastRefreshTimeMOUNTAINKey, out _lastRefreshTimeMOUNTAIN);
    }
    public void Reset_lastRefreshTimeHUT()
    {
      GDEDataManager.ResetToDefault(_key, lastRefreshTimeHUTKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastRefreshTimeHUTKey, out _lastRefreshTimeHUT);
    }
    public void Reset_goodsRefreshTime()
    {
      GDEDataManager.ResetToDefault(_key, goodsRefreshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(goodsRefreshTimeKey, out _goodsRefreshTime);
    }
    public void Reset_lastLoginTime()
    {
      GDEDataManager.ResetToDefault(_key, lastLoginTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastLoginTimeKey, out _lastLoginTime);
    }
    public void Reset_lastSubTimeSaveStr()
    {
      GDEDataManager.ResetToDefault(_key, lastSubTimeSaveStrKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastSubTimeSaveStrKey, out _lastSubTimeSaveStr);
    }
    public void Reset_lastSubscribedDailyRewardTime()
    {
      GDEDataManager.ResetToDefault(_key, lastSubscribedDailyRewardTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastSubscribedDailyRewardTimeKey, out _lastSubscribedDailyRewardTime);
    }
    public void Reset_lastSubscribedWeeklyCheckTime()
    {
      GDEDataManager.ResetToDefault(_key, lastSubscribedWeeklyCheckTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastSubscribedWeeklyCheckTimeKey, out _lastSubscribedWeeklyCheckTime);
    }
    public void Reset_lastSignUpTime()
    {
      GDEDataManager.ResetToDefault(_key, lastSignUpTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastSignUpTimeKey, out _lastSignUpTime);
    }
    public void Reset_lastGetDailyGem5Time()
    {
      GDEDataManager.ResetToDefault(_key, lastGetDailyGem5TimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastGetDailyGem5TimeKey, out _lastGetDailyGem5Time);
    }
    public void Reset_lastGetDailyGiftTime()
    {
      GDEDataManager.ResetToDefault(_key, lastGetDailyGiftTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastGetDailyGiftTimeKey, out _lastGetDailyGiftTime);
    }
    public void Reset_lastGetGem10Time()
    {
      GDEDataManager.ResetToDefault(_key, lastGetGem10TimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastGetGem10TimeKey, out _lastGetGem10Time);
    }
    public void Reset_lastBonusSpeed5Time()
    {
      GDEDataManager.ResetToDefault(_key, lastBonusSpeed5TimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastBonusSpeed5TimeKey, out _lastBonusSpeed5Time);
    }
    public void Reset_lastBuySummonTime()
    {
      GDEDataManager.ResetToDefault(_key, lastBuySummonTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastBuySummonTimeKey, out _lastBuySummonTime);
    }
    public void Reset_lastSaleRefeshTime()
    {
      GDEDataManager.ResetToDefault(_key, lastSaleRefeshTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastSaleRefeshTimeKey, out _lastSaleRefeshTime);
    }
    public void Reset_lastOpenStoreTime()
    {
      GDEDataManager.ResetToDefault(_key, lastOpenStoreTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastOpenStoreTimeKey, out _lastOpenStoreTime);
    }
    public void Reset_lastBuyStar5Time()
    {
      GDEDataManager.ResetToDefault(_key, lastBuyStar5TimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetString(lastBuyStar5TimeKey, out _lastBuyStar5Time);
    }
    /// <summary>
    /// Replaces the field with the list read back from the record dictionary rather than clearing
    /// the old list in place. Any other code still holding the previous list object keeps the old
    /// contents and is no longer connected to this record.
    /// </summary>
    public void Reset_AndroidAdsSum()
    {
      GDEDataManager.ResetToDefault(_key, AndroidAdsSumKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      // The manager's reset has already changed saved data, so no Set_AndroidAdsSum call follows
      // here; the field simply adopts the list read back.
      dict.TryGetIntList(AndroidAdsSumKey, out AndroidAdsSum);
    }
    public void Reset_AndroidAdsGetState()
    {
      GDEDataManager.ResetToDefault(_key, AndroidAdsGetStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetIntList(AndroidAdsGetStateKey, out AndroidAdsGetState);
    }
    public void Reset_seatUnlocked()
    {
      GDEDataManager.ResetToDefault(_key, seatUnlockedKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetIntList(seatUnlockedKey, out seatUnlocked);
    }
    public void Reset_fondGotState()
    {
      GDEDataManager.ResetToDefault(_key, fondGotStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetIntList(fondGotStateKey, out fondGotState);
    }
    public void Reset_chargeGotState()
    {
      GDEDataManager.ResetToDefault(_key, chargeGotStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetIntList(chargeGotStateKey, out chargeGotState);
    }
    public void Reset_consumeGotState()
    {
      GDEDataManager.ResetToDefault(_key, consumeGotStateKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetIntList(consumeGotStateKey, out consumeGotState);
    }
    public void Reset_saleItemsBuyTimes()
    {
      GDEDataManager.ResetToDefault(_key, saleItemsBuyTimesKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetIntList(saleItemsBuyTimesKey, out saleItemsBuyTimes);
    }
    /// <summary>
    /// The string-list counterpart of the int-list resets, using TryGetStringList. The previous
    /// AndroidAdsGetTime list object is likewise dropped, not cleared.
    /// </summary>
    public void Reset_AndroidAdsGetTime()
    {
      GDEDataManager.ResetToDefault(_key, AndroidAdsGetTimeKey);
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      dict.TryGetStringList(AndroidAdsGetTimeKey, out AndroidAdsGetTime);
    }

    /// <summary>
    /// Resets every listed key of this record in the manager and then reloads all fields in one
    /// pass. It does not call the individual Reset_ methods, so the record dictionary is fetched
    /// once instead of once per value.
    /// </summary>
    public override void ResetAll()
    {
      // The keys are listed in an order unlike the declaration order. Nothing in this method reads
      // a value between these calls, so the fields in memory stay stale until the final reload.
      GDEDataManager.ResetToDefault(_key, isMusicOnKey);
      GDEDataManager.ResetToDefault(_key, isSoundEffectOnKey);
      GDEDataManager.ResetToDefault(_key, isAutoBattleKey);
      GDEDataManager.ResetToDefault(_key, isAutoHangKey);
      GDEDataManager.ResetToDefault(_key, battleSpeedKey);
      GDEDataManager.ResetToDefault(_key, isSpeed3ModeEnabledKey);
      GDEDataManager.ResetToDefault(_key, enableHapticTouchKey);
      GDEDataManager.ResetToDefault(_key, enablePushKey);
      GDEDataManager.ResetToDefault(_key, watchVideoFor5GemKey);
      GDEDataManager.ResetToDefault(_key, randomGoodsRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, missionRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, HUTRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, MOUNTAINRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, lastDispatchCalculateTimeKey);
      GDEDataManager.ResetToDefault(_key, doubleCoinStartTimeKey);
      GDEDataManager.ResetToDefault(_key, employersRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, knightDailyRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift1StartTTimeKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift2StartTTimeKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift3StartTTimeKey);
      GDEDataManager.ResetToDefault(_key, firstDaySignUpTimeKey);
      GDEDataManager.ResetToDefault(_key, lastSubscribedWeeklyRewardTimeKey);
      GDEDataManager.ResetToDefault(_key, SubscribeBuyTimeKey);
      GDEDataManager.ResetToDefault(_key, lastReviveTimeKey);
      GDEDataManager.ResetToDefault(_key, lastDoubleCoinTimeKey);
      GDEDataManager.ResetToDefault(_key, PlayerVersionKey);
      GDEDataManager.ResetToDefault(_key, WatchAdsSuccessNumKey);
      GDEDataManager.ResetToDefault(_key, reviveTimesKey);
      GDEDataManager.ResetToDefault(_key, doubleCoinTimesKey);
      GDEDataManager.ResetToDefault(_key, ForgeLockStateKey);
      GDEDataManager.ResetToDefault(_key, tut_reborn_enter_congressKey);
      GDEDataManager.ResetToDefault(_key, mainMissionProgressKey);
      GDEDataManager.ResetToDefault(_key, LastMainCastleMaxLevelKey);
      GDEDataManager.ResetToDefault(_key, tut_jobsKey);
      GDEDataManager.ResetToDefault(_key, doubleCoinStateKey);
      GDEDataManager.ResetToDefault(_key, tut_forgeKey);
      GDEDataManager.ResetToDefault(_key, tut_hireKey);
      GDEDataManager.ResetToDefault(_key, RefreshEmployersOnceKey);
      GDEDataManager.ResetToDefault(_key, tut_introHUTKey);
      GDEDataManager.ResetToDefault(_key, tut_introMOUNTAINKey);
      GDEDataManager.ResetToDefault(_key, EnterTimeHUTKey);
      GDEDataManager.ResetToDefault(_key, EnterTimeMOUNTAINKey);
      GDEDataManager.ResetToDefault(_key, lastRefreshTimeMOUNTAINKey);
      GDEDataManager.ResetToDefault(_key, lastRefreshTimeHUTKey);
      GDEDataManager.ResetToDefault(_key, firstTimePass100Key);
      GDEDataManager.ResetToDefault(_key, firstTimePass500Key);
      GDEDataManager.ResetToDefault(_key, tut_rebornKey);
      GDEDataManager.ResetToDefault(_key, tut_endingKey);
      GDEDataManager.ResetToDefault(_key, JobsLockStateKey);
      GDEDataManager.ResetToDefault(_key, tut_decoKey);
      GDEDataManager.ResetToDefault(_key, ExchangeMaterialStateKey);
      GDEDataManager.ResetToDefault(_key, StartAnimWatchTimesKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift1FinishKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift2FinishKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift3FinishKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift1ShowedKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift2ShowedKey);
      GDEDataManager.ResetToDefault(_key, NoviceGift3ShowedKey);
      GDEDataManager.ResetToDefault(_key, PushPermissionKey);
      GDEDataManager.ResetToDefault(_key, PushNoti10Key);
      GDEDataManager.ResetToDefault(_key, PushNoti20Key);
      GDEDataManager.ResetToDefault(_key, signUpTimesKey);
      GDEDataManager.ResetToDefault(_key, showTrainReddotKey);
      GDEDataManager.ResetToDefault(_key, Redeemzalrelix2019111Key);
      GDEDataManager.ResetToDefault(_key, RedeemtaptaphappynewyearKey);
      GDEDataManager.ResetToDefault(_key, RedeemzalrelixgamescoolKey);
      GDEDataManager.ResetToDefault(_key, Redeemlemon2019gogogo11Key);
      GDEDataManager.ResetToDefault(_key, GetElfStoneCompensationKey);
      GDEDataManager.ResetToDefault(_key, openSceneAnimPlayedKey);
      GDEDataManager.ResetToDefault(_key, FirstTimeShowVersionContent201901Key);
      GDEDataManager.ResetToDefault(_key, battleTimesKey);
      GDEDataManager.ResetToDefault(_key, SignUpDoneKey);
      GDEDataManager.ResetToDefault(_key, FixEquipIndexBugKey);
      GDEDataManager.ResetToDefault(_key, isBigNumberVersionKey);
      GDEDataManager.ResetToDefault(_key, fixEquipmentsBugKey);
      GDEDataManager.ResetToDefault(_key, isNewTargetVersionKey);
      GDEDataManager.ResetToDefault(_key, SkipAllAdsKey);
      GDEDataManager.ResetToDefault(_key, isSubscibeKey);
      GDEDataManager.ResetToDefault(_key, VIPMonthCardKey);
      GDEDataManager.ResetToDefault(_key, Intro_HelpKey);
      GDEDataManager.ResetToDefault(_key, autoBattleHintKey);
      GDEDataManager.ResetToDefault(_key, badgeHintKey);
      GDEDataManager.ResetToDefault(_key, tut_start_gameKey);
      GDEDataManager.ResetToDefault(_key, first_time_fail_gameKey);
      GDEDataManager.ResetToDefault(_key, speed3LeftTimeKey);
      // List keys are reset in the same run as the scalars. The list fields in memory still point
      // at the old lists until LoadFromDict replaces them below.
      GDEDataManager.ResetToDefault(_key, AndroidAdsSumKey);
      GDEDataManager.ResetToDefault(_key, AndroidAdsGetStateKey);
      GDEDataManager.ResetToDefault(_key, seatUnlockedKey);
      GDEDataManager.ResetToDefault(_key, InfiniteKniightRateStateKey);
      GDEDataManager.ResetToDefault(_key, FirstTimeShowRelicStoreKey);
      GDEDataManager.ResetToDefault(_key, FirstTimeShowShareKey);
      GDEDataManager.ResetToDefault(_key, showDecoReddotKey);
      GDEDataManager.ResetToDefault(_key, goodsRefreshTimeKey);
      GDEDataManager.ResetToDefault(_key, AndroidAdsGetTimeKey);
      GDEDataManager.ResetToDefault(_key, lastLoginTimeKey);
      GDEDataManager.ResetToDefault(_key, FirstTimeShowAdsExplainKey);
      GDEDataManager.ResetToDefault(_key, lastSubTimeSaveStrKey);
      GDEDataManager.ResetToDefault(_key, lastSubscribedDailyRewardTimeKey);
      GDEDataManager.ResetToDefault(_key, lastSubscribedWeeklyCheckTimeKey);
      GDEDataManager.ResetToDefault(_key, lastSignUpTimeKey);
      GDEDataManager.ResetToDefault(_key, allSignUpTimesKey);
      GDEDataManager.ResetToDefault(_key, lastGetDailyGem5TimeKey);
      GDEDataManager.ResetToDefault(_key, fondGotStateKey);
      GDEDataManager.ResetToDefault(_key, fondPurchaseStateKey);
      GDEDataManager.ResetToDefault(_key, chargeGotStateKey);
      GDEDataManager.ResetToDefault(_key, consumeGotStateKey);
      GDEDataManager.ResetToDefault(_key, lastGetDailyGiftTimeKey);
      GDEDataManager.ResetToDefault(_key, lastGetGem10TimeKey);
      GDEDataManager.ResetToDefault(_key, getLevelGemNumKey);
      GDEDataManager.ResetToDefault(_key, lastBonusSpeed5TimeKey);
      GDEDataManager.ResetToDefault(_key, lastBuySummonTimeKey);
      GDEDataManager.ResetToDefault(_key, lastBuySummonNumKey);
      GDEDataManager.ResetToDefault(_key, obmelioNewVersionKey);
      GDEDataManager.ResetToDefault(_key, tut_houseKey);
      GDEDataManager.ResetToDefault(_key, tut_altarKey);
      GDEDataManager.ResetToDefault(_key, RedeemObmeLio1Key);
      GDEDataManager.ResetToDefault(_key, RedeemObmeLio2Key);
      GDEDataManager.ResetToDefault(_key, RedeemObmeLio3Key);
      GDEDataManager.ResetToDefault(_key, ChargeGiftGotStateKey);
      GDEDataManager.ResetToDefault(_key, saleItemsBuyTimesKey);
      GDEDataManager.ResetToDefault(_key, lastSaleRefeshTimeKey);
      GDEDataManager.ResetToDefault(_key, show7DaysActivityKey);
      GDEDataManager.ResetToDefault(_key, newFlagReplaceKey);
      GDEDataManager.ResetToDefault(_key, newFlagWakeKey);
      GDEDataManager.ResetToDefault(_key, lastOpenStoreTimeKey);
      GDEDataManager.ResetToDefault(_key, lastBuyStar5TimeKey);
      GDEDataManager.ResetToDefault(_key, Redeem20190513Key);
      GDEDataManager.ResetToDefault(_key, allNewVersionKey);
      GDEDataManager.ResetToDefault(_key, show7Days0524Key);

      // The reload goes through LoadFromDict with the fetched dictionary. Its values fill the
      // fields and saved data then overlays them, and if Get yields null, LoadFromDict falls back
      // to saved data alone.
      Dictionary<string, object> dict;
      GDEDataManager.Get(_key, out dict);
      // LoadFromDict reassigns _key to the same value, so the object keeps addressing this record
      // after the reset.
      LoadFromDict(_key, dict);
    }
  }
}
