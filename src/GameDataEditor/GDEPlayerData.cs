/*
 * Holds one player record, addressed by _key, and mirrors every change into GDEDataManager, the
 * shared store that loading and resetting both read back from. Scalar and nested-object properties
 * write to the store whenever their value changes. The public lists are plain fields and reach the
 * store only when the matching Set_ method is called. LoadFromDict seeds the fields from a schema
 * dictionary and then lets saved values override them, while LoadFromSavedData does only the
 * override step. The Reset_ methods restore one key in the store and reread it, ResetAll does this
 * for every key and cascades into nested records, and ShallowClone and DeepClone build copies that
 * are persisted under a fresh GUID key as they are filled.
 */
using System;
using System.Collections.Generic;

using GameDataEditor;
namespace GameDataEditor
{
/// <summary>
/// Each value here is stored under the pair (_key, field key). _key comes from the base class and
/// is assigned again on every load, so all store calls made by a method address the record that was
/// loaded most recently.
/// </summary>
public class GDEPlayerData : IGDEData
{
	#region Variables
	/// <summary>
	/// The backing fields are written directly only by the load and reset paths, which bypass the
	/// store. Any other change should go through the property so that memory and the store stay in
	/// step.
	/// </summary>
	private bool _rareKnight1Owned;
	private bool _rareKnight2Owned;
	private bool _rareKnight3Owned;
	private bool _rareKnight4Owned;
	private bool _rareKnight5Owned;
	/// <summary>
	/// These flags are independent booleans, and no code in this class ties one flag to another or
	/// to any counter.
	/// </summary>
	private bool _refreshMainTarget;
	private bool _getShareReward;
	private bool _shareWechatMoments;
	private bool _shareWeibo;
	/// <summary>
	/// These are plain int counters and bonuses. No setter applies range checks, so negative or
	/// very large values are stored exactly as given.
	/// </summary>
	private int _coin;
	private int _gem;
	private int _dimension;
	/// <summary>
	/// maxPassLevel and lastPassLevel are stored separately, and nothing in this class keeps one at
	/// or above the other.
	/// </summary>
	private int _maxPassLevel;
	private int _lastPassLevel;
	private int _handheldUnlockedNum;
	private int _potionUnlockedNum;
	private int _materialUnlockedNum;
	private int _armorUnlockedNum;
	private int _stoneUnlockedNum;
	private int _AdsTicketNum;
	private int _onlineTime;
	private int _elfStone;
	private int _addHpPerc;
	private int _addStrPerc;
	private int _addMpPerc;
	private int _addMgDmgPerc;
	private int _addGoldPerc;
	private int _maxHutPassLevel;
	private int _maxMountainPassLv;
	private int _newBestLevel;
	private int _getCodeTimes;
	/// <summary>
	/// mainTargetID is a plain int kept apart from the mainTarget object. No code here derives
	/// either one from the other.
	/// </summary>
	private int _mainTargetID;
	private int _fixVariableBug;
	private int _playerChargeNum;
	private int _playerConsumeGemNum;
	private string _kingdomName;
	/// <summary>
	/// The n_ string fields are persisted on their own keys, apart from the int fields with similar
	/// base names. Nothing in this class converts between the two forms or keeps them equal.
	/// </summary>
	private string _n_coin;
	private string _n_gem;
	private string _n_elfStone;
	private string _n_addHpPerc;
	private string _n_addStrPerc;
	private string _n_addMpPerc;
	private string _n_addMgDmgPerc;
	private string _n_addGoldPerc;
	private string _lastLoginPhoneNumber;
	private string _lastGetCodeTimes;
	private string _ZYAccount;
	/// <summary>
	/// These time values are held and stored as strings. Any parsing or comparison happens outside
	/// this class.
	/// </summary>
	private string _roleCreateUnixTime;
	private string _gemConsumEndTime;
	private string _manaGiftEndTime;
	/// <summary>
	/// Each of these nested records lives in the store under its own key. What LoadFromDict reads
	/// for them from a schema dictionary is a key string, and the object is rebuilt from that
	/// string.
	/// </summary>
	private GDEEmployeeTeamData _employeeTeam;
	private GDELeagueData _league;
	private GDEDecorationData _decorations;
	private GDEDispatchData _dispatch;
	private GDEForgeData _forge;
	private GDEAchievementDataData _achievementDatas;
	private GDETargetData _mainTarget;
	#endregion
	
	#region Arrays
	/// <summary>
	/// These int lists are public fields with no change tracking. Editing them in place leaves the
	/// store untouched until the matching Set_ method runs.
	/// </summary>
	public List<int> heroesTeam;
	public List<int> firstTimePassLvReward;
	public List<int> firstTimeChargeStates;
	/// <summary>
	/// These lists hold nested records. The list itself is persisted through its Set_ method, and
	/// each element is also registered with the manager by UpdateCustomItems.
	/// </summary>
	public List<GDEHeroData> heroesOwned;
	public List<GDERelicData> relics;
	public List<GDETargetData> targets;
	public List<GDEEmployerData> employers;
	public List<GDEArmorData> armors;
	public List<GDEStoneData> stones;
	public List<GDEHandheldData> handhelds;
	public List<GDERTMaterialData> materials;
	public List<GDEPotionData> potions;
	public List<GDEGoodData> goods;
	public List<GDENpcData> npcs;
	public List<GDEAchievementData> achievements;
	public List<GDEJobsData> jobs;
	public List<GDEEquipmentData> equipments;
	#endregion
	
	#region Keys
	/// <summary>
	/// These strings are the names used both in the schema dictionary and in saved data. Renaming
	/// one means values saved under the old name are no longer found on load and fall back to
	/// defaults.
	/// </summary>
	private static string rareKnight1OwnedKey = "rareKnight1Owned";
	private static string rareKnight2OwnedKey = "rareKnight2Owned";
	private static string rareKnight3OwnedKey = "rareKnight3Owned";
	private static string rareKnight4OwnedKey = "rareKnight4Owned";
	private static string rareKnight5OwnedKey = "rareKnight5Owned";
	private static string refreshMainTargetKey = "refreshMainTarget";
	private static string getShareRewardKey = "getShareReward";
	private static string shareWechatMomentsKey = "shareWechatMoments";
	private static string shareWeiboKey = "shareWeibo";
	private static string coinKey = "coin";
	private static string gemKey = "gem";
	private static string dimensionKey = "dimension";
	private static string maxPassLevelKey = "maxPassLevel";
	private static string lastPassLevelKey = "lastPassLevel";
	private static string handheldUnlockedNumKey = "handheldUnlockedNum";
	private static string potionUnlockedNumKey = "potionUnlockedNum";
	private static string materialUnlockedNumKey = "materialUnlockedNum";
	private static string armorUnlockedNumKey = "armorUnlockedNum";
	private static string stoneUnlockedNumKey = "stoneUnlockedNum";
	private static string AdsTicketNumKey = "AdsTicketNum";
	private static string onlineTimeKey = "onlineTime";
	private static string elfStoneKey = "elfStone";
	private static string addHpPercKey = "addHpPerc";
	private static string addStrPercKey = "addStrPerc";
	private static string addMpPercKey = "addMpPerc";
	private static string addMgDmgPercKey = "addMgDmgPerc";
	private static string addGoldPercKey = "addGoldPerc";
	private static string maxHutPassLevelKey = "maxHutPassLevel";
	private static string maxMountainPassLvKey = "maxMountainPassLv";
	private static string newBestLevelKey = "newBestLevel";
	private static string getCodeTimesKey = "getCodeTimes";
	private static string mainTargetIDKey = "mainTargetID";
	private static string fixVariableBugKey = "fixVariableBug";
	private static string playerChargeNumKey = "playerChargeNum";
	private static string playerConsumeGemNumKey = "playerConsumeGemNum";
	private static string kingdomNameKey = "kingdomName";
	private static string n_coinKey = "n_coin";
	private static string n_gemKey = "n_gem";
	private static string n_elfStoneKey = "n_elfStone";
	private static string n_addHpPercKey = "n_addHpPerc";
	private static string n_addStrPercKey = "n_addStrPerc";
	private static string n_addMpPercKey = "n_addMpPerc";
	private static string n_addMgDmgPercKey = "n_addMgDmgPerc";
	private static string n_addGoldPercKey = "n_addGoldPerc";
	private static string lastLoginPhoneNumberKey = "lastLoginPhoneNumber";
	private static string lastGetCodeTimesKey = "lastGetCodeTimes";
	private static string ZYAccountKey = "ZYAccount";
	private static string roleCreateUnixTimeKey = "roleCreateUnixTime";
	private static string gemConsumEndTimeKey = "gemConsumEndTime";
	private static string manaGiftEndTimeKey = "manaGiftEndTime";
	private static string employeeTeamKey = "employeeTeam";
	private static string leagueKey = "league";
	private static string decorationsKey = "decorations";
	private static string dispatchKey = "dispatch";
	private static string forgeKey = "forge";
	private static string achievementDatasKey = "achievementDatas";
	/// <summary>
	/// mainTargetKey names the nested target record, while mainTargetIDKey names the separate int.
	/// Both are reset by ResetAll.
	/// </summary>
	private static string mainTargetKey = "mainTarget";
	/// <summary>
	/// The list keys are used by SaveToDict, by the loaders, by the Set_ methods and by the Reset_
	/// methods, so one key string ties all four paths to the same stored entry.
	/// </summary>
	private static string heroesTeamKey = "heroesTeam";
	private static string firstTimePassLvRewardKey = "firstTimePassLvReward";
	private static string firstTimeChargeStatesKey = "firstTimeChargeStates";
	private static string heroesOwnedKey = "heroesOwned";
	private static string relicsKey = "relics";
	private static string targetsKey = "targets";
	private static string employersKey = "employers";
	private static string armorsKey = "armors";
	private static string stonesKey = "stones";
	private static string handheldsKey = "handhelds";
	private static string materialsKey = "materials";
	private static string potionsKey = "potions";
	private static string goodsKey = "goods";
	private static string npcsKey = "npcs";
	private static string achievementsKey = "achievements";
	private static string jobsKey = "jobs";
	private static string equipmentsKey = "equipments";
	#endregion
	
	#region Properties
	
	/// <summary>
	/// Every property follows the same pattern: the getter returns the backing field, and the
	/// setter writes to the store only when the new value differs from the current one. Assigning
	/// an unchanged value therefore causes no store write.
	/// </summary>
	public bool rareKnight1Owned
	{
		get { return _rareKnight1Owned; }
		set {
			if (_rareKnight1Owned != value)
			{
				_rareKnight1Owned = value;
				GDEDataManager.SetBool(_key, rareKnight1OwnedKey, _rareKnight1Owned);
			}
		}
	}
	
	public bool rareKnight2Owned
	{
		get { return _rareKnight2Owned; }
		set {
			if (_rareKnight2Owned != value)
			{
				_rareKnight2Owned = value;
				GDEDataManager.SetBool(_key, rareKnight2OwnedKey, _rareKnight2Owned);
			}
		}
	}
	
	public bool rareKnight3Owned
	{
		get { return _rareKnight3Owned; }
		set {
			if (_rareKnight3Owned != value)
			{
				_rareKnight3Owned = value;
				GDEDataManager.SetBool(_key, rareKnight3OwnedKey, _rareKnight3Owned);
			}
		}
	}
	
	public bool rareKnight4Owned
	{
		get { return _rareKnight4Owned; }
		set {
			if (_rareKnight4Owned != value)
			{
				_rareKnight4Owned = value;
				GDEDataManager.SetBool(_key, rareKnight4OwnedKey, _rareKnight4Owned);
			}
		}
	}
	
	public bool rareKnight5Owned
	{
		get { return _rareKnight5Owned; }
		set {
			if (_rareKnight5Owned != value)
			{
				_rareKnight5Owned = value;
				GDEDataManager.SetBool(_key, rareKnight5OwnedKey, _rareKnight5Owned);
			}
		}
	}
	
	/// <summary>
	/// Like the other flags, this one is persisted the moment it changes. Reading it back after a
	/// load or reset returns whatever the store held.
	/// </summary>
	public bool refreshMainTarget
	{
		get { return _refreshMainTarget; }
		set {
			if (_refreshMainTarget != value)
			{
				_refreshMainTarget = value;
				GDEDataManager.SetBool(_key, refreshMainTargetKey, _refreshMainTarget);
			}
		}
	}
	
	public bool getShareReward
	{
		get { return _getShareReward; }
		set {
			if (_getShareReward != value)
			{
				_getShareReward = value;
				GDEDataManager.SetBool(_key, getShareRewardKey, _getShareReward);
			}
		}
	}
	
	public bool shareWechatMoments
	{
		get { return _shareWechatMoments; }
		set {
			if (_shareWechatMoments != value)
			{
				_shareWechatMoments = value;
				GDEDataManager.SetBool(_key, shareWechatMomentsKey, _shareWechatMoments);
			}
		}
	}
	
	public bool shareWeibo
	{
		get { return _shareWeibo; }
		set {
			if (_shareWeibo != value)
			{
				_shareWeibo = value;
				GDEDataManager.SetBool(_key, shareWeiboKey, _shareWeibo);
			}
		}
	}
	
	/// <summary>
	/// For example, if coin is 100, assigning 100 does nothing. Assigning 150 sets the field to 150
	/// and calls SetInt with (_key, "coin", 150), so the stored value changes at once and no
	/// separate save step is needed.
	/// </summary>
	public int coin
	{
		get { return _coin; }
		set {
			if (_coin != value)
			{
				_coin = value;
				GDEDataManager.SetInt(_key, coinKey, _coin);
			}
		}
	}
	
	public int gem
	{
		get { return _gem; }
		set {
			if (_gem != value)
			{
				_gem = value;
				GDEDataManager.SetInt(_key, gemKey, _gem);
			}
		}
	}
	
	public int dimension
	{
		get { return _dimension; }
		set {
			if (_dimension != value)
			{
				_dimension = value;
				GDEDataManager.SetInt(_key, dimensionKey, _dimension);
			}
		}
	}
	
	/// <summary>
	/// The store is written as soon as the value changes, so a caller that raises maxPassLevel and
	/// then fails before other updates still leaves the new maximum persisted.
	/// </summary>
	public int maxPassLevel
	{
		get { return _maxPassLevel; }
		set {
			if (_maxPassLevel != value)
			{
				_maxPassLevel = value;
				GDEDataManager.SetInt(_key, maxPassLevelKey, _maxPassLevel);
			}
		}
	}
	
	public int lastPassLevel
	{
		get { return _lastPassLevel; }
		set {
			if (_lastPassLevel != value)
			{
				_lastPassLevel = value;
				GDEDataManager.SetInt(_key, lastPassLevelKey, _lastPassLevel);
			}
		}
	}
	
	public int handheldUnlockedNum
	{
		get { return _handheldUnlockedNum; }
		set {
			if (_handheldUnlockedNum != value)
			{
				_handheldUnlockedNum = value;
				GDEDataManager.SetInt(_key, handheldUnlockedNumKey, _handheldUnlockedNum);
			}
		}
	}
	
	public int potionUnlockedNum
	{
		get { return _potionUnlockedNum; }
		set {
			if (_potionUnlockedNum != value)
			{
				_potionUnlockedNum = value;
				GDEDataManager.SetInt(_key, potionUnlockedNumKey, _potionUnlockedNum);
			}
		}
	}
	
	public int materialUnlockedNum
	{
		get { return _materialUnlockedNum; }
		set {
			if (_materialUnlockedNum != value)
			{
				_materialUnlockedNum = value;
				GDEDataManager.SetInt(_key, materialUnlockedNumKey, _materialUnlockedNum);
			}
		}
	}
	
	public int armorUnlockedNum
	{
		get { return _armorUnlockedNum; }
		set {
			if (_armorUnlockedNum != value)
			{
				_armorUnlockedNum = value;
				GDEDataManager.SetInt(_key, armorUnlockedNumKey, _armorUnlockedNum);
			}
		}
	}
	
	public int stoneUnlockedNum
	{
		get { return _stoneUnlockedNum; }
		set {
			if (_stoneUnlockedNum != value)
			{
				_stoneUnlockedNum = value;
				GDEDataManager.SetInt(_key, stoneUnlockedNumKey, _stoneUnlockedNum);
			}
		}
	}
	
	public int AdsTicketNum
	{
		get { return _AdsTicketNum; }
		set {
			if (_AdsTicketNum != value)
			{
				_AdsTicketNum = value;
				GDEDataManager.SetInt(_key, AdsTicketNumKey, _AdsTicketNum);
			}
		}
	}
	
	public int onlineTime
	{
		get { return _onlineTime; }
		set {
			if (_onlineTime != value)
			{
				_onlineTime = value;
				GDEDataManager.SetInt(_key, onlineTimeKey, _onlineTime);
			}
		}
	}
	
	public int elfStone
	{
		get { return _elfStone; }
		set {
			if (_elfStone != value)
			{
				_elfStone = value;
				GDEDataManager.SetInt(_key, elfStoneKey, _elfStone);
			}
		}
	}
	
	/// <summary>
	/// The bonus values are whole ints. How they are scaled into percentages is decided by the code
	/// that reads them, not here.
	/// </summary>
	public int addHpPerc
	{
		get { return _addHpPerc; }
		set {
			if (_addHpPerc != value)
			{
				_addHpPerc = value;
				GDEDataManager.SetInt(_key, addHpPercKey, _addHpPerc);
			}
		}
	}
	
	public int addStrPerc
	{
		get { return _addStrPerc; }
		set {
			if (_addStrPerc != value)
			{
				_addStrPerc = value;
				GDEDataManager.SetInt(_key, addStrPercKey, _addStrPerc);
			}
		}
	}
	
	public int addMpPerc
	{
		get { return _addMpPerc; }
		set {
			if (_addMpPerc != value)
			{
				_addMpPerc = value;
				GDEDataManager.SetInt(_key, addMpPercKey, _addMpPerc);
			}
		}
	}
	
	public int addMgDmgPerc
	{
		get { return _addMgDmgPerc; }
		set {
			if (_addMgDmgPerc != value)
			{
				_addMgDmgPerc = value;
				GDEDataManager.SetInt(_key, addMgDmgPercKey, _addMgDmgPerc);
			}
		}
	}
	
	public int addGoldPerc
	{
		get { return _addGoldPerc; }
		set {
			if (_addGoldPerc != value)
			{
				_addGoldPerc = value;
				GDEDataManager.SetInt(_key, addGoldPercKey, _addGoldPerc);
			}
		}
	}
	
	public int maxHutPassLevel
	{
		get { return _maxHutPassLevel; }
		set {
			if (_maxHutPassLevel != value)
			{
				_maxHutPassLevel = value;
				GDEDataManager.SetInt(_key, maxHutPassLevelKey, _maxHutPassLevel);
			}
		}
	}
	
	public int maxMountainPassLv
	{
		get { return _maxMountainPassLv; }
		set {
			if (_maxMountainPassLv != value)
			{
				_maxMountainPassLv = value;
				GDEDataManager.SetInt(_key, maxMountainPassLvKey, _maxMountainPassLv);
			}
		}
	}
	
	public int newBestLevel
	{
		get { return _newBestLevel; }
		set {
			if (_newBestLevel != value)
			{
				_newBestLevel = value;
				GDEDataManager.SetInt(_key, newBestLevelKey, _newBestLevel);
			}
		}
	}
	
	public int getCodeTimes
	{
		get { return _getCodeTimes; }
		set {
			if (_getCodeTimes != value)
			{
				_getCodeTimes = value;
				GDEDataManager.SetInt(_key, getCodeTimesKey, _getCodeTimes);
			}
		}
	}
	
	public int mainTargetID
	{
		get { return _mainTargetID; }
		set {
			if (_mainTargetID != value)
			{
				_mainTargetID = value;
				GDEDataManager.SetInt(_key, mainTargetIDKey, _mainTargetID);
			}
		}
	}
	
	public int fixVariableBug
	{
		get { return _fixVariableBug; }
		set {
			if (_fixVariableBug != value)
			{
				_fixVariableBug = value;
				GDEDataManager.SetInt(_key, fixVariableBugKey, _fixVariableBug);
			}
		}
	}
	
	public int playerChargeNum
	{
		get { return _playerChargeNum; }
		set {
			if (_playerChargeNum != value)
			{
				_playerChargeNum = value;
				GDEDataManager.SetInt(_key, playerChargeNumKey, _playerChargeNum);
			}
		}
	}
	
	public int playerConsumeGemNum
	{
		get { return _playerConsumeGemNum; }
		set {
			if (_playerConsumeGemNum != value)
			{
				_playerConsumeGemNum = value;
				GDEDataManager.SetInt(_key, playerConsumeGemNumKey, _playerConsumeGemNum);
			}
		}
	}
	
	/// <summary>
	/// For strings the != operator compares contents. Assigning a different string object with the
	/// same text therefore does not write, and changing between null and any text does.
	/// </summary>
	public string kingdomName
	{
		get { return _kingdomName; }
		set {
			if (_kingdomName != value)
			{
				_kingdomName = value;
				GDEDataManager.SetString(_key, kingdomNameKey, _kingdomName);
			}
		}
	}
	
	/// <summary>
	/// Setting n_coin stores only this string and leaves the coin int unchanged, and setting coin
	/// leaves n_coin unchanged as well.
	/// </summary>
	public string n_coin
	{
		get { return _n_coin; }
		set {
			if (_n_coin != value)
			{
				_n_coin = value;
				GDEDataManager.SetString(_key, n_coinKey, _n_coin);
			}
		}
	}
	
	public string n_gem
	{
		get { return _n_gem; }
		set {
			if (_n_gem != value)
			{
				_n_gem = value;
				GDEDataManager.SetString(_key, n_gemKey, _n_gem);
			}
		}
	}
	
	public string n_elfStone
	{
		get { return _n_elfStone; }
		set {
			if (_n_elfStone != value)
			{
				_n_elfStone = value;
				GDEDataManager.SetString(_key, n_elfStoneKey, _n_elfStone);
			}
		}
	}
	
	public string n_addHpPerc
	{
		get { return _n_addHpPerc; }
		set {
			if (_n_addHpPerc != value)
			{
				_n_addHpPerc = value;
				GDEDataManager.SetString(_key, n_addHpPercKey, _n_addHpPerc);
			}
		}
	}
	
	public string n_addStrPerc
	{
		get { return _n_addStrPerc; }
		set {
			if (_n_addStrPerc != value)
			{
				_n_addStrPerc = value;
				GDEDataManager.SetString(_key, n_addStrPercKey, _n_addStrPerc);
			}
		}
	}
	
	public string n_addMpPerc
	{
		get { return _n_addMpPerc; }
		set {
			if (_n_addMpPerc != value)
			{
				_n_addMpPerc = value;
				GDEDataManager.SetString(_key, n_addMpPercKey, _n_addMpPerc);
			}
		}
	}
	
	public string n_addMgDmgPerc
	{
		get { return _n_addMgDmgPerc; }
		set {
			if (_n_addMgDmgPerc != value)
			{
				_n_addMgDmgPerc = value;
				GDEDataManager.SetString(_key, n_addMgDmgPercKey, _n_addMgDmgPerc);
			}
		}
	}
	
	public string n_addGoldPerc
	{
		get { return _n_addGoldPerc; }
		set {
			if (_n_addGoldPerc != value)
			{
				_n_addGoldPerc = value;
				GDEDataManager.SetString(_key, n_addGoldPercKey, _n_addGoldPerc);
			}
		}
	}
	
	public string lastLoginPhoneNumber
	{
		get { return _lastLoginPhoneNumber; }
		set {
			if (_lastLoginPhoneNumber != value)
			{
				_lastLoginPhoneNumber = value;
				GDEDataManager.SetString(_key, lastLoginPhoneNumberKey, _lastLoginPhoneNumber);
			}
		}
	}
	
	public string lastGetCodeTimes
	{
		get { return _lastGetCodeTimes; }
		set {
			if (_lastGetCodeTimes != value)
			{
				_lastGetCodeTimes = value;
				GDEDataManager.SetString(_key, lastGetCodeTimesKey, _lastGetCodeTimes);
			}
		}
	}
	
	public string ZYAccount
	{
		get { return _ZYAccount; }
		set {
			if (_ZYAccount != value)
			{
				_ZYAccount = value;
				GDEDataManager.SetString(_key, ZYAccountKey, _ZYAccount);
			}
		}
	}
	
	public string roleCreateUnixTime
	{
		get { return _roleCreateUnixTime; }
		set {
			if (_roleCreateUnixTime != value)
			{
				_roleCreateUnixTime = value;
				GDEDataManager.SetString(_key, roleCreateUnixTimeKey, _roleCreateUnixTime);
			}
		}
	}
	
	public string gemConsumEndTime
	{
		get { return _gemConsumEndTime; }
		set {
			if (_gemConsumEndTime != value)
			{
				_gemConsumEndTime = value;
				GDEDataManager.SetString(_key, gemConsumEndTimeKey, _gemConsumEndTime);
			}
		}
	}
	
	public string manaGiftEndTime
	{
		get { return _manaGiftEndTime; }
		set {
			if (_manaGiftEndTime != value)
			{
				_manaGiftEndTime = value;
				GDEDataManager.SetString(_key, manaGiftEndTimeKey, _manaGiftEndTime);
			}
		}
	}
	
	/// <summary>
	/// The nested-object properties persist through SetCustom only when a different object is
	/// assigned. Changes made inside the existing object never pass through this setter, so they
	/// are not written under this record by it.
	/// </summary>
	public GDEEmployeeTeamData employeeTeam
	{
		get { return _employeeTeam; }
		set {
			if (_employeeTeam != value)
			{
				_employeeTeam = value;
				GDEDataManager.SetCustom<GDEEmployeeTeamData>(_key, employeeTeamKey, _employeeTeam);
			}
		}
	}
	
	public GDELeagueData league
	{
		get { return _league; }
		set {
			if (_league != value)
			{
				_league = value;
				GDEDataManager.SetCustom<GDELeagueData>(_key, leagueKey, _league);
			}
		}
	}
	
	public GDEDecorationData decorations
	{
		get { return _decorations; }
		set {
			if (_decorations != value)
			{
				_decorations = value;
				GDEDataManager.SetCustom<GDEDecorationData>(_key, decorationsKey, _decorations);
			}
		}
	}
	
	public GDEDispatchData dispatch
	{
		get { return _dispatch; }
		set {
			if (_dispatch != value)
			{
				_dispatch = value;
				GDEDataManager.SetCustom<GDEDispatchData>(_key, dispatchKey, _dispatch);
			}
		}
	}
	
	public GDEForgeData forge
	{
		get { return _forge; }
		set {
			if (_forge != value)
			{
				_forge = value;
				GDEDataManager.SetCustom<GDEForgeData>(_key, forgeKey, _forge);
			}
		}
	}
	
	public GDEAchievementDataData achievementDatas
	{
		get { return _achievementDatas; }
		set {
			if (_achievementDatas != value)
			{
				_achievementDatas = value;
				GDEDataManager.SetCustom<GDEAchievementDataData>(_key, achievementDatasKey, _achievementDatas);
			}
		}
	}
	
	/// <summary>
	/// The mainTarget setter replaces the whole target object. Editing fields of the current target
	/// does not trigger this write.
	/// </summary>
	public GDETargetData mainTarget
	{
		get { return _mainTarget; }
		set {
			if (_mainTarget != value)
			{
				_mainTarget = value;
				GDEDataManager.SetCustom<GDETargetData>(_key, mainTargetKey, _mainTarget);
			}
		}
	}
	
	/// <summary>
	/// Call this after editing heroesTeam in place. For example, heroesTeam.Add(7) alone changes
	/// only memory, and the store keeps the old list until Set_heroesTeam passes the current list
	/// to SetIntList.
	/// </summary>
	public void Set_heroesTeam ()
	{
		GDEDataManager.SetIntList (_key, heroesTeamKey, heroesTeam);
	}
	
	public void Set_firstTimePassLvReward ()
	{
		GDEDataManager.SetIntList (_key, firstTimePassLvRewardKey, firstTimePassLvReward);
	}
	
	public void Set_firstTimeChargeStates ()
	{
		GDEDataManager.SetIntList (_key, firstTimeChargeStatesKey, firstTimeChargeStates);
	}
	
	/// <summary>
	/// The custom-list Set_ methods write the list object as it is now. Elements added or removed
	/// since the last call are persisted only when the method runs.
	/// </summary>
	public void Set_heroesOwned ()
	{
		GDEDataManager.SetCustomList<GDEHeroData>(_key, heroesOwnedKey, heroesOwned);
	}
	
	public void Set_relics ()
	{
		GDEDataManager.SetCustomList<GDERelicData>(_key, relicsKey, relics);
	}
	
	public void Set_targets ()
	{
		GDEDataManager.SetCustomList<GDETargetData>(_key, targetsKey, targets);
	}
	
	public void Set_employers ()
	{
		GDEDataManager.SetCustomList<GDEEmployerData>(_key, employersKey, employers);
	}
	
	public void Set_armors ()
	{
		GDEDataManager.SetCustomList<GDEArmorData>(_key, armorsKey, armors);
	}
	
	public void Set_stones ()
	{
		GDEDataManager.SetCustomList<GDEStoneData>(_key, stonesKey, stones);
	}
	
	public void Set_handhelds ()
	{
		GDEDataManager.SetCustomList<GDEHandheldData>(_key, handheldsKey, handhelds);
	}
	
	public void Set_materials ()
	{
		GDEDataManager.SetCustomList<GDERTMaterialData>(_key, materialsKey, materials);
	}
	
	public void Set_potions ()
	{
		GDEDataManager.SetCustomList<GDEPotionData>(_key, potionsKey, potions);
	}
	
	public void Set_goods ()
	{
		GDEDataManager.SetCustomList<GDEGoodData>(_key, goodsKey, goods);
	}
	
	public void Set_npcs ()
	{
		GDEDataManager.SetCustomList<GDENpcData>(_key, npcsKey, npcs);
	}
	
	public void Set_achievements ()
	{
		GDEDataManager.SetCustomList<GDEAchievementData>(_key, achievementsKey, achievements);
	}
	
	public void Set_jobs ()
	{
		GDEDataManager.SetCustomList<GDEJobsData>(_key, jobsKey, jobs);
	}
	
	public void Set_equipments ()
	{
		GDEDataManager.SetCustomList<GDEEquipmentData>(_key, equipmentsKey, equipments);
	}
	#endregion
	
	/// <summary>
	/// The constructor only registers the key under this schema's name and loads no values. The
	/// fields keep C# defaults (false, 0, null) until LoadFromDict or LoadFromSavedData is called.
	/// </summary>
	public GDEPlayerData(string key) : base(key)
	{
		GDEDataManager.RegisterItem(this.SchemaName(), key);
	}
	
	/// <summary>
	/// Builds a flat dictionary of every persisted value by merging one single-entry dictionary per
	/// field. The values are read through the getters, so the result reflects memory rather than
	/// the store.
	/// </summary>
	public override Dictionary<string, object> SaveToDict()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		// This entry tags the dictionary with the schema name, and it is added before the field
		// entries are merged in.
		dict.Add("_gdeSchema", "Player");
		
		dict.Merge(true, rareKnight1Owned.ToGDEDict(rareKnight1OwnedKey));
		dict.Merge(true, rareKnight2Owned.ToGDEDict(rareKnight2OwnedKey));
		dict.Merge(true, rareKnight3Owned.ToGDEDict(rareKnight3OwnedKey));
		dict.Merge(true, rareKnight4Owned.ToGDEDict(rareKnight4OwnedKey));
		dict.Merge(true, rareKnight5Owned.ToGDEDict(rareKnight5OwnedKey));
		dict.Merge(true, refreshMainTarget.ToGDEDict(refreshMainTargetKey));
		dict.Merge(true, getShareReward.ToGDEDict(getShareRewardKey));
		dict.Merge(true, shareWechatMoments.ToGDEDict(shareWechatMomentsKey));
		dict.Merge(true, shareWeibo.ToGDEDict(shareWeiboKey));
		dict.Merge(true, coin.ToGDEDict(coinKey));
		dict.Merge(true, gem.ToGDEDict(gemKey));
		dict.Merge(true, dimension.ToGDEDict(dimensionKey));
		dict.Merge(true, maxPassLevel.ToGDEDict(maxPassLevelKey));
		dict.Merge(true, lastPassLevel.ToGDEDict(lastPassLevelKey));
		dict.Merge(true, handheldUnlockedNum.ToGDEDict(handheldUnlockedNumKey));
		dict.Merge(true, potionUnlockedNum.ToGDEDict(potionUnlockedNumKey));
		dict.Merge(true, materialUnlockedNum.ToGDEDict(materialUnlockedNumKey));
		dict.Merge(true, armorUnlockedNum.ToGDEDict(armorUnlockedNumKey));
		dict.Merge(true, stoneUnlockedNum.ToGDEDict(stoneUnlockedNumKey));
		dict.Merge(true, AdsTicketNum.ToGDEDict(AdsTicketNumKey));
		dict.Merge(true, onlineTime.ToGDEDict(onlineTimeKey));
		dict.Merge(true, elfStone.ToGDEDict(elfStoneKey));
		dict.Merge(true, addHpPerc.ToGDEDict(addHpPercKey));
		dict.Merge(true, addStrPerc.ToGDEDict(addStrPercKey));
		dict.Merge(true, addMpPerc.ToGDEDict(addMpPercKey));
		dict.Merge(true, addMgDmgPerc.ToGDEDict(addMgDmgPercKey));
		dict.Merge(true, addGoldPerc.ToGDEDict(addGoldPercKey));
		dict.Merge(true, maxHutPassLevel.ToGDEDict(maxHutPassLevelKey));
		dict.Merge(true, maxMountainPassLv.ToGDEDict(maxMountainPassLvKey));
		dict.Merge(true, newBestLevel.ToGDEDict(newBestLevelKey));
		dict.Merge(true, getCodeTimes.ToGDEDict(getCodeTimesKey));
		dict.Merge(true, mainTargetID.ToGDEDict(mainTargetIDKey));
		dict.Merge(true, fixVariableBug.ToGDEDict(fixVariableBugKey));
		dict.Merge(true, playerChargeNum.ToGDEDict(playerChargeNumKey));
		dict.Merge(true, playerConsumeGemNum.ToGDEDict(playerConsumeGemNumKey));
		dict.Merge(true, kingdomName.ToGDEDict(kingdomNameKey));
		dict.Merge(true, n_coin.ToGDEDict(n_coinKey));
		dict.Merge(true, n_gem.ToGDEDict(n_gemKey));
		dict.Merge(true, n_elfStone.ToGDEDict(n_elfStoneKey));
		dict.Merge(true, n_addHpPerc.ToGDEDict(n_addHpPercKey));
		dict.Merge(true, n_addStrPerc.ToGDEDict(n_addStrPercKey));
		dict.Merge(true, n_addMpPerc.ToGDEDict(n_addMpPercKey));
		dict.Merge(true, n_addMgDmgPerc.ToGDEDict(n_addMgDmgPercKey));
		dict.Merge(true, n_addGoldPerc.ToGDEDict(n_addGoldPercKey));
		dict.Merge(true, lastLoginPhoneNumber.ToGDEDict(lastLoginPhoneNumberKey));
		dict.Merge(true, lastGetCodeTimes.ToGDEDict(lastGetCodeTimesKey));
		dict.Merge(true, ZYAccount.ToGDEDict(ZYAccountKey));
		dict.Merge(true, roleCreateUnixTime.ToGDEDict(roleCreateUnixTimeKey));
		dict.Merge(true, gemConsumEndTime.ToGDEDict(gemConsumEndTimeKey));
		dict.Merge(true, manaGiftEndTime.ToGDEDict(manaGiftEndTimeKey));
		
		// The int lists are merged by value. The nested records and custom lists follow, each
		// converted by the generic ToGDEDict for its element type.
		dict.Merge(true, heroesTeam.ToGDEDict(heroesTeamKey));
		dict.Merge(true, firstTimePassLvReward.ToGDEDict(firstTimePassLvRewardKey));
		dict.Merge(true, firstTimeChargeStates.ToGDEDict(firstTimeChargeStatesKey));

		dict.Merge(true, employeeTeam.ToGDEDict<GDEEmployeeTeamData>(employeeTeamKey));
		dict.Merge(true, league.ToGDEDict<GDELeagueData>(leagueKey));
		dict.Merge(true, decorations.ToGDEDict<GDEDecorationData>(decorationsKey));
		dict.Merge(true, dispatch.ToGDEDict<GDEDispatchData>(dispatchKey));
		dict.Merge(true, forge.ToGDEDict<GDEForgeData>(forgeKey));
		dict.Merge(true, achievementDatas.ToGDEDict<GDEAchievementDataData>(achievementDatasKey));
		dict.Merge(true, mainTarget.ToGDEDict<GDETargetData>(mainTargetKey));
		dict.Merge(true, heroesOwned.ToGDEDict<GDEHeroData>(heroesOwnedKey));
		dict.Merge(true, relics.ToGDEDict<GDERelicData>(relicsKey));
		dict.Merge(true, targets.ToGDEDict<GDETargetData>(targetsKey));
		dict.Merge(true, employers.ToGDEDict<GDEEmployerData>(employersKey));
		dict.Merge(true, armors.ToGDEDict<GDEArmorData>(armorsKey));
		dict.Merge(true, stones.ToGDEDict<GDEStoneData>(stonesKey));
		dict.Merge(true, handhelds.ToGDEDict<GDEHandheldData>(handheldsKey));
		dict.Merge(true, materials.ToGDEDict<GDERTMaterialData>(materialsKey));
		dict.Merge(true, potions.ToGDEDict<GDEPotionData>(potionsKey));
		dict.Merge(true, goods.ToGDEDict<GDEGoodData>(goodsKey));
		dict.Merge(true, npcs.ToGDEDict<GDENpcData>(npcsKey));
		dict.Merge(true, achievements.ToGDEDict<GDEAchievementData>(achievementsKey));
		dict.Merge(true, jobs.ToGDEDict<GDEJobsData>(jobsKey));
		dict.Merge(true, equipments.ToGDEDict<GDEEquipmentData>(equipmentsKey));
		return dict;
	}
	
	/// <summary>
	/// Walks every nested record and every element of each custom list. It registers each one with
	/// the manager through UpdateItem and then recurses into it, so records nested at any depth are
	/// reached.
	/// </summary>
	public override void UpdateCustomItems(bool rebuildKeyList)
	{
		// UpdateItem runs on the child before the child updates its own children, so the parent
		// registration always happens before its nested records are visited.
		GDEDataManager.UpdateItem(employeeTeam, rebuildKeyList);
		employeeTeam.UpdateCustomItems(rebuildKeyList);
		GDEDataManager.UpdateItem(league, rebuildKeyList);
		league.UpdateCustomItems(rebuildKeyList);
		GDEDataManager.UpdateItem(decorations, rebuildKeyList);
		decorations.UpdateCustomItems(rebuildKeyList);
		GDEDataManager.UpdateItem(dispatch, rebuildKeyList);
		dispatch.UpdateCustomItems(rebuildKeyList);
		GDEDataManager.UpdateItem(forge, rebuildKeyList);
		forge.UpdateCustomItems(rebuildKeyList);
		GDEDataManager.UpdateItem(achievementDatas, rebuildKeyList);
		achievementDatas.UpdateCustomItems(rebuildKeyList);
		GDEDataManager.UpdateItem(mainTarget, rebuildKeyList);
		mainTarget.UpdateCustomItems(rebuildKeyList);
		// A null list is skipped entirely, and an empty list loops zero times. Either way, no
		// element is registered.
		if (heroesOwned != null)
		{
			for (int n_i = 0; n_i < heroesOwned.Count; n_i++)
			{
				GDEDataManager.UpdateItem(heroesOwned[n_i], rebuildKeyList);
				heroesOwned[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (relics != null)
		{
			for (int n_i = 0; n_i < relics.Count; n_i++)
			{
				GDEDataManager.UpdateItem(relics[n_i], rebuildKeyList);
				relics[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (targets != null)
		{
			for (int n_i = 0; n_i < targets.Count; n_i++)
			{
				GDEDataManager.UpdateItem(targets[n_i], rebuildKeyList);
				targets[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (employers != null)
		{
			for (int n_i = 0; n_i < employers.Count; n_i++)
			{
				GDEDataManager.UpdateItem(employers[n_i], rebuildKeyList);
				employers[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (armors != null)
		{
			for (int n_i = 0; n_i < armors.Count; n_i++)
			{
				GDEDataManager.UpdateItem(armors[n_i], rebuildKeyList);
				armors[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (stones != null)
		{
			for (int n_i = 0; n_i < stones.Count; n_i++)
			{
				GDEDataManager.UpdateItem(stones[n_i], rebuildKeyList);
				stones[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (handhelds != null)
		{
			for (int n_i = 0; n_i < handhelds.Count; n_i++)
			{
				GDEDataManager.UpdateItem(handhelds[n_i], rebuildKeyList);
				handhelds[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (materials != null)
		{
			for (int n_i = 0; n_i < materials.Count; n_i++)
			{
				GDEDataManager.UpdateItem(materials[n_i], rebuildKeyList);
				materials[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (potions != null)
		{
			for (int n_i = 0; n_i < potions.Count; n_i++)
			{
				GDEDataManager.UpdateItem(potions[n_i], rebuildKeyList);
				potions[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (goods != null)
		{
			for (int n_i = 0; n_i < goods.Count; n_i++)
			{
				GDEDataManager.UpdateItem(goods[n_i], rebuildKeyList);
				goods[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (npcs != null)
		{
			for (int n_i = 0; n_i < npcs.Count; n_i++)
			{
				GDEDataManager.UpdateItem(npcs[n_i], rebuildKeyList);
				npcs[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (achievements != null)
		{
			for (int n_i = 0; n_i < achievements.Count; n_i++)
			{
				GDEDataManager.UpdateItem(achievements[n_i], rebuildKeyList);
				achievements[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (jobs != null)
		{
			for (int n_i = 0; n_i < jobs.Count; n_i++)
			{
				GDEDataManager.UpdateItem(jobs[n_i], rebuildKeyList);
				jobs[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
		if (equipments != null)
		{
			for (int n_i = 0; n_i < equipments.Count; n_i++)
			{
				GDEDataManager.UpdateItem(equipments[n_i], rebuildKeyList);
				equipments[n_i].UpdateCustomItems(rebuildKeyList);
			}
		}
	}
	
	/// <summary>
	/// Fills the record from a schema dictionary first and then overlays any saved values. When no
	/// dictionary is given, it reads saved values only, using the current fields as fallbacks.
	/// </summary>
	public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
	{
		// _key must be set before anything else, because LoadFromSavedData and every later store
		// call address the record through it.
		_key = dataKey;
		// With a null dictionary there is nothing to seed from, so every field's fallback is
		// whatever it already holds. On a freshly constructed object those fallbacks are the C#
		// defaults.
		if (dict == null)
		{
			LoadFromSavedData(dataKey);
		}
		else
		{
			// These are out parameters, so each call assigns its field whether or not the key is
			// present. Values from an earlier load are therefore replaced rather than kept.
			dict.TryGetBool(rareKnight1OwnedKey, out _rareKnight1Owned);
			dict.TryGetBool(rareKnight2OwnedKey, out _rareKnight2Owned);
			dict.TryGetBool(rareKnight3OwnedKey, out _rareKnight3Owned);
			dict.TryGetBool(rareKnight4OwnedKey, out _rareKnight4Owned);
			dict.TryGetBool(rareKnight5OwnedKey, out _rareKnight5Owned);
			dict.TryGetBool(refreshMainTargetKey, out _refreshMainTarget);
			dict.TryGetBool(getShareRewardKey, out _getShareReward);
			dict.TryGetBool(shareWechatMomentsKey, out _shareWechatMoments);
			dict.TryGetBool(shareWeiboKey, out _shareWeibo);
			dict.TryGetInt(coinKey, out _coin);
			dict.TryGetInt(gemKey, out _gem);
			dict.TryGetInt(dimensionKey, out _dimension);
			dict.TryGetInt(maxPassLevelKey, out _maxPassLevel);
			dict.TryGetInt(lastPassLevelKey, out _lastPassLevel);
			dict.TryGetInt(handheldUnlockedNumKey, out _handheldUnlockedNum);
			dict.TryGetInt(potionUnlockedNumKey, out _potionUnlockedNum);
			dict.TryGetInt(materialUnlockedNumKey, out _materialUnlockedNum);
			dict.TryGetInt(armorUnlockedNumKey, out _armorUnlockedNum);
			dict.TryGetInt(stoneUnlockedNumKey, out _stoneUnlockedNum);
			dict.TryGetInt(AdsTicketNumKey, out _AdsTicketNum);
			dict.TryGetInt(onlineTimeKey, out _onlineTime);
			dict.TryGetInt(elfStoneKey, out _elfStone);
			dict.TryGetInt(addHpPercKey, out _addHpPerc);
			dict.TryGetInt(addStrPercKey, out _addStrPerc);
			dict.TryGetInt(addMpPercKey, out _addMpPerc);
			dict.TryGetInt(addMgDmgPercKey, out _addMgDmgPerc);
			dict.TryGetInt(addGoldPercKey, out _addGoldPerc);
			dict.TryGetInt(maxHutPassLevelKey, out _maxHutPassLevel);
			dict.TryGetInt(maxMountainPassLvKey, out _maxMountainPassLv);
			dict.TryGetInt(newBestLevelKey, out _newBestLevel);
			dict.TryGetInt(getCodeTimesKey, out _getCodeTimes);
			dict.TryGetInt(mainTargetIDKey, out _mainTargetID);
			dict.TryGetInt(fixVariableBugKey, out _fixVariableBug);
			dict.TryGetInt(playerChargeNumKey, out _playerChargeNum);
			dict.TryGetInt(playerConsumeGemNumKey, out _playerConsumeGemNum);
			dict.TryGetString(kingdomNameKey, out _kingdomName);
			dict.TryGetString(n_coinKey, out _n_coin);
			dict.TryGetString(n_gemKey, out _n_gem);
			dict.TryGetString(n_elfStoneKey, out _n_elfStone);
			dict.TryGetString(n_addHpPercKey, out _n_addHpPerc);
			dict.TryGetString(n_addStrPercKey, out _n_addStrPerc);
			dict.TryGetString(n_addMpPercKey, out _n_addMpPerc);
			dict.TryGetString(n_addMgDmgPercKey, out _n_addMgDmgPerc);
			dict.TryGetString(n_addGoldPercKey, out _n_addGoldPerc);
			dict.TryGetString(lastLoginPhoneNumberKey, out _lastLoginPhoneNumber);
			dict.TryGetString(lastGetCodeTimesKey, out _lastGetCodeTimes);
			dict.TryGetString(ZYAccountKey, out _ZYAccount);
			dict.TryGetString(roleCreateUnixTimeKey, out _roleCreateUnixTime);
			dict.TryGetString(gemConsumEndTimeKey, out _gemConsumEndTime);
			dict.TryGetString(manaGiftEndTimeKey, out _manaGiftEndTime);
			// For each nested record, the dictionary holds a key string rather than the data
			// itself. A new object is built from that string, so the previous object held by this
			// record is always replaced.
			string n_employeeTeamKey;
			dict.TryGetString(employeeTeamKey, out n_employeeTeamKey);
			_employeeTeam = new GDEEmployeeTeamData(n_employeeTeamKey);
			string n_leagueKey;
			dict.TryGetString(leagueKey, out n_leagueKey);
			_league = new GDELeagueData(n_leagueKey);
			string n_decorationsKey;
			dict.TryGetString(decorationsKey, out n_decorationsKey);
			_decorations = new GDEDecorationData(n_decorationsKey);
			string n_dispatchKey;
			dict.TryGetString(dispatchKey, out n_dispatchKey);
			_dispatch = new GDEDispatchData(n_dispatchKey);
			string n_forgeKey;
			dict.TryGetString(forgeKey, out n_forgeKey);
			_forge = new GDEForgeData(n_forgeKey);
			string n_achievementDatasKey;
			dict.TryGetString(achievementDatasKey, out n_achievementDatasKey);
			_achievementDatas = new GDEAchievementDataData(n_achievementDatasKey);
			string n_mainTargetKey;
			dict.TryGetString(mainTargetKey, out n_mainTargetKey);
			_mainTarget = new GDETargetData(n_mainTargetKey);
			// The lists are taken from the dictionary here. LoadFromSavedData then replaces each
			// one if the store holds a saved list under this record's key.
			dict.TryGetIntList(heroesTeamKey, out this.heroesTeam);
			dict.TryGetIntList(firstTimePassLvRewardKey, out this.firstTimePassLvReward);
			dict.TryGetIntList(firstTimeChargeStatesKey, out this.firstTimeChargeStates);
			dict.TryGetCustomList<GDEHeroData>(heroesOwnedKey, out this.heroesOwned);
			dict.TryGetCustomList<GDERelicData>(relicsKey, out this.relics);
			dict.TryGetCustomList<GDETargetData>(targetsKey, out this.targets);
			dict.TryGetCustomList<GDEEmployerData>(employersKey, out this.employers);
			dict.TryGetCustomList<GDEArmorData>(armorsKey, out this.armors);
			dict.TryGetCustomList<GDEStoneData>(stonesKey, out this.stones);
			dict.TryGetCustomList<GDEHandheldData>(handheldsKey, out this.handhelds);
			dict.TryGetCustomList<GDERTMaterialData>(materialsKey, out this.materials);
			dict.TryGetCustomList<GDEPotionData>(potionsKey, out this.potions);
			dict.TryGetCustomList<GDEGoodData>(goodsKey, out this.goods);
			dict.TryGetCustomList<GDENpcData>(npcsKey, out this.npcs);
			dict.TryGetCustomList<GDEAchievementData>(achievementsKey, out this.achievements);
			dict.TryGetCustomList<GDEJobsData>(jobsKey, out this.jobs);
			dict.TryGetCustomList<GDEEquipmentData>(equipmentsKey, out this.equipments);
			// Saved values override the schema values just read. For example, if the dictionary
			// has coin 50 and the store has 80 saved, _coin ends at 80; if nothing is saved, it
			// stays 50.
			LoadFromSavedData(dataKey);
		}
	}
	
	/// <summary>
	/// Reads every field from the store, passing the field's current value as the fallback. The
	/// result depends on what was in memory before the call, whether that came from a schema load
	/// or from C# defaults.
	/// </summary>
	public override void LoadFromSavedData(string dataKey)
	{
		_key = dataKey;
		// The fields are assigned directly rather than through the properties, so loading never
		// writes back to the store.
		_rareKnight1Owned = GDEDataManager.GetBool(_key, rareKnight1OwnedKey, _rareKnight1Owned);
		_rareKnight2Owned = GDEDataManager.GetBool(_key, rareKnight2OwnedKey, _rareKnight2Owned);
		_rareKnight3Owned = GDEDataManager.GetBool(_key, rareKnight3OwnedKey, _rareKnight3Owned);
		_rareKnight4Owned = GDEDataManager.GetBool(_key, rareKnight4OwnedKey, _rareKnight4Owned);
		_rareKnight5Owned = GDEDataManager.GetBool(_key, rareKnight5OwnedKey, _rareKnight5Owned);
		_refreshMainTarget = GDEDataManager.GetBool(_key, refreshMainTargetKey, _refreshMainTarget);
		_getShareReward = GDEDataManager.GetBool(_key, getShareRewardKey, _getShareReward);
		_shareWechatMoments = GDEDataManager.GetBool(_key, shareWechatMomentsKey, _shareWechatMoments);
		_shareWeibo = GDEDataManager.GetBool(_key, shareWeiboKey, _shareWeibo);
		_coin = GDEDataManager.GetInt(_key, coinKey, _coin);
		_gem = GDEDataManager.GetInt(_key, gemKey, _gem);
		_dimension = GDEDataManager.GetInt(_key, dimensionKey, _dimension);
		_maxPassLevel = GDEDataManager.GetInt(_key, maxPassLevelKey, _maxPassLevel);
		_lastPassLevel = GDEDataManager.GetInt(_key, lastPassLevelKey, _lastPassLevel);
		_handheldUnlockedNum = GDEDataManager.GetInt(_key, handheldUnlockedNumKey, _handheldUnlockedNum);
		_potionUnlockedNum = GDEDataManager.GetInt(_key, potionUnlockedNumKey, _potionUnlockedNum);
		_materialUnlockedNum = GDEDataManager.GetInt(_key, materialUnlockedNumKey, _materialUnlockedNum);
		_armorUnlockedNum = GDEDataManager.GetInt(_key, armorUnlockedNumKey, _armorUnlockedNum);
		_stoneUnlockedNum = GDEDataManager.GetInt(_key, stoneUnlockedNumKey, _stoneUnlockedNum);
		_AdsTicketNum = GDEDataManager.GetInt(_key, AdsTicketNumKey, _AdsTicketNum);
		_onlineTime = GDEDataManager.GetInt(_key, onlineTimeKey, _onlineTime);
		_elfStone = GDEDataManager.GetInt(_key, elfStoneKey, _elfStone);
		_addHpPerc = GDEDataManager.GetInt(_key, addHpPercKey, _addHpPerc);
		_addStrPerc = GDEDataManager.GetInt(_key, addStrPercKey, _addStrPerc);
		_addMpPerc = GDEDataManager.GetInt(_key, addMpPercKey, _addMpPerc);
		_addMgDmgPerc = GDEDataManager.GetInt(_key, addMgDmgPercKey, _addMgDmgPerc);
		_addGoldPerc = GDEDataManager.GetInt(_key, addGoldPercKey, _addGoldPerc);
		_maxHutPassLevel = GDEDataManager.GetInt(_key, maxHutPassLevelKey, _maxHutPassLevel);
		_maxMountainPassLv = GDEDataManager.GetInt(_key, maxMountainPassLvKey, _maxMountainPassLv);
		_newBestLevel = GDEDataManager.GetInt(_key, newBestLevelKey, _newBestLevel);
		_getCodeTimes = GDEDataManager.GetInt(_key, getCodeTimesKey, _getCodeTimes);
		_mainTargetID = GDEDataManager.GetInt(_key, mainTargetIDKey, _mainTargetID);
		_fixVariableBug = GDEDataManager.GetInt(_key, fixVariableBugKey, _fixVariableBug);
		_playerChargeNum = GDEDataManager.GetInt(_key, playerChargeNumKey, _playerChargeNum);
		_playerConsumeGemNum = GDEDataManager.GetInt(_key, playerConsumeGemNumKey, _playerConsumeGemNum);
		_kingdomName = GDEDataManager.GetString(_key, kingdomNameKey, _kingdomName);
		_n_coin = GDEDataManager.GetString(_key, n_coinKey, _n_coin);
		_n_gem = GDEDataManager.GetString(_key, n_gemKey, _n_gem);
		_n_elfStone = GDEDataManager.GetString(_key, n_elfStoneKey, _n_elfStone);
		_n_addHpPerc = GDEDataManager.GetString(_key, n_addHpPercKey, _n_addHpPerc);
		_n_addStrPerc = GDEDataManager.GetString(_key, n_addStrPercKey, _n_addStrPerc);
		_n_addMpPerc = GDEDataManager.GetString(_key, n_addMpPercKey, _n_addMpPerc);
		_n_addMgDmgPerc = GDEDataManager.GetString(_key, n_addMgDmgPercKey, _n_addMgDmgPerc);
		_n_addGoldPerc = GDEDataManager.GetString(_key, n_addGoldPercKey, _n_addGoldPerc);
		_lastLoginPhoneNumber = GDEDataManager.GetString(_key, lastLoginPhoneNumberKey, _lastLoginPhoneNumber);
		_lastGetCodeTimes = GDEDataManager.GetString(_key, lastGetCodeTimesKey, _lastGetCodeTimes);
		_ZYAccount = GDEDataManager.GetString(_key, ZYAccountKey, _ZYAccount);
		_roleCreateUnixTime = GDEDataManager.GetString(_key, roleCreateUnixTimeKey, _roleCreateUnixTime);
		_gemConsumEndTime = GDEDataManager.GetString(_key, gemConsumEndTimeKey, _gemConsumEndTime);
		_manaGiftEndTime = GDEDataManager.GetString(_key, manaGiftEndTimeKey, _manaGiftEndTime);
		// The nested records are fetched by type, with the current object as the fallback. The
		// record is rebuilt only if the store returns one.
		_employeeTeam = GDEDataManager.GetCustom<GDEEmployeeTeamData>(_key, employeeTeamKey, _employeeTeam);
		_league = GDEDataManager.GetCustom<GDELeagueData>(_key, leagueKey, _league);
		_decorations = GDEDataManager.GetCustom<GDEDecorationData>(_key, decorationsKey, _decorations);
		_dispatch = GDEDataManager.GetCustom<GDEDispatchData>(_key, dispatchKey, _dispatch);
		_forge = GDEDataManager.GetCustom<GDEForgeData>(_key, forgeKey, _forge);
		_achievementDatas = GDEDataManager.GetCustom<GDEAchievementDataData>(_key, achievementDatasKey, _achievementDatas);
		_mainTarget = GDEDataManager.GetCustom<GDETargetData>(_key, mainTargetKey, _mainTarget);
		// Each list is replaced by the stored list when one exists; otherwise the current list
		// object is kept as the result.
		heroesTeam = GDEDataManager.GetIntList(_key, heroesTeamKey, heroesTeam);
		firstTimePassLvReward = GDEDataManager.GetIntList(_key, firstTimePassLvRewardKey, firstTimePassLvReward);
		firstTimeChargeStates = GDEDataManager.GetIntList(_key, firstTimeChargeStatesKey, firstTimeChargeStates);
		heroesOwned = GDEDataManager.GetCustomList<GDEHeroData>(_key, heroesOwnedKey, heroesOwned);
		relics = GDEDataManager.GetCustomList<GDERelicData>(_key, relicsKey, relics);
		targets = GDEDataManager.GetCustomList<GDETargetData>(_key, targetsKey, targets);
		employers = GDEDataManager.GetCustomList<GDEEmployerData>(_key, employersKey, employers);
		armors = GDEDataManager.GetCustomList<GDEArmorData>(_key, armorsKey, armors);
		stones = GDEDataManager.GetCustomList<GDEStoneData>(_key, stonesKey, stones);
		handhelds = GDEDataManager.GetCustomList<GDEHandheldData>(_key, handheldsKey, handhelds);
		materials = GDEDataManager.GetCustomList<GDERTMaterialData>(_key, materialsKey, materials);
		potions = GDEDataManager.GetCustomList<GDEPotionData>(_key, potionsKey, potions);
		goods = GDEDataManager.GetCustomList<GDEGoodData>(_key, goodsKey, goods);
		npcs = GDEDataManager.GetCustomList<GDENpcData>(_key, npcsKey, npcs);
		achievements = GDEDataManager.GetCustomList<GDEAchievementData>(_key, achievementsKey, achievements);
		jobs = GDEDataManager.GetCustomList<GDEJobsData>(_key, jobsKey, jobs);
		equipments = GDEDataManager.GetCustomList<GDEEquipmentData>(_key, equipmentsKey, equipments);
	}
	
	/// <summary>
	/// Creates a new record under a freshly generated key and fills it through the public setters
	/// and Set_ methods, so every copied value is persisted under the new key while it is filled.
	/// </summary>
	public GDEPlayerData ShallowClone()
	{
		// A new GUID gives the copy its own entries in the store. Changes to scalar fields of the
		// copy therefore never touch the source record.
		string n_key = System.Guid.NewGuid().ToString();
		GDEPlayerData newData = new GDEPlayerData(n_key);
		// The setters compare against the new object's default fields. So a source coin of 0
		// causes no SetInt call for the copy, while a coin of 120 is written under the new key.
		newData.rareKnight1Owned 	= rareKnight1Owned;
		newData.rareKnight2Owned 	= rareKnight2Owned;
		newData.rareKnight3Owned 	= rareKnight3Owned;
		newData.rareKnight4Owned 	= rareKnight4Owned;
		newData.rareKnight5Owned 	= rareKnight5Owned;
		newData.refreshMainTarget 	= refreshMainTarget;
		newData.getShareReward 	= getShareReward;
		newData.shareWechatMoments 	= shareWechatMoments;
		newData.shareWeibo 	= shareWeibo;
		newData.coin 	= coin;
		newData.gem 	= gem;
		newData.dimension 	= dimension;
		newData.maxPassLevel 	= maxPassLevel;
		newData.lastPassLevel 	= lastPassLevel;
		newData.handheldUnlockedNum 	= handheldUnlockedNum;
		newData.potionUnlockedNum 	= potionUnlockedNum;
		newData.materialUnlockedNum 	= materialUnlockedNum;
		newData.armorUnlockedNum 	= armorUnlockedNum;
		newData.stoneUnlockedNum 	= stoneUnlockedNum;
		newData.AdsTicketNum 	= AdsTicketNum;
		newData.onlineTime 	= onlineTime;
		newData.elfStone 	= elfStone;
		newData.addHpPerc 	= addHpPerc;
		newData.addStrPerc 	= addStrPerc;
		newData.addMpPerc 	= addMpPerc;
		newData.addMgDmgPerc 	= addMgDmgPerc;
		newData.addGoldPerc 	= addGoldPerc;
		newData.maxHutPassLevel 	= maxHutPassLevel;
		newData.maxMountainPassLv 	= maxMountainPassLv;
		newData.newBestLevel 	= newBestLevel;
		newData.getCodeTimes 	= getCodeTimes;
		newData.mainTargetID 	= mainTargetID;
		newData.fixVariableBug 	= fixVariableBug;
		newData.playerChargeNum 	= playerChargeNum;
		newData.playerConsumeGemNum 	= playerConsumeGemNum;
		newData.kingdomName 	= kingdomName;
		newData.n_coin 	= n_coin;
		newData.n_gem 	= n_gem;
		newData.n_elfStone 	= n_elfStone;
		newData.n_addHpPerc 	= n_addHpPerc;
		newData.n_addStrPerc 	= n_addStrPerc;
		newData.n_addMpPerc 	= n_addMpPerc;
		newData.n_addMgDmgPerc 	= n_addMgDmgPerc;
		newData.n_addGoldPerc 	= n_addGoldPerc;
		newData.lastLoginPhoneNumber 	= lastLoginPhoneNumber;
		newData.lastGetCodeTimes 	= lastGetCodeTimes;
		newData.ZYAccount 	= ZYAccount;
		newData.roleCreateUnixTime 	= roleCreateUnixTime;
		newData.gemConsumEndTime 	= gemConsumEndTime;
		newData.manaGiftEndTime 	= manaGiftEndTime;
		// The nested records are assigned by reference, so the copy and the source share the same
		// objects, and edits made inside one are visible through both.
		newData.employeeTeam  =  employeeTeam;
		newData.league  =  league;
		newData.decorations  =  decorations;
		newData.dispatch  =  dispatch;
		newData.forge  =  forge;
		newData.achievementDatas  =  achievementDatas;
		newData.mainTarget  =  mainTarget;
		// The int lists are copied into new List containers. Adding to or removing from the copy's
		// list does not affect the source, and Set_ then persists the copy.
		newData.heroesTeam = new List<int>(heroesTeam ?? new List<int>());
		newData.Set_heroesTeam();
		newData.firstTimePassLvReward = new List<int>(firstTimePassLvReward ?? new List<int>());
		newData.Set_firstTimePassLvReward();
		newData.firstTimeChargeStates = new List<int>(firstTimeChargeStates ?? new List<int>());
		newData.Set_firstTimeChargeStates();
		// The custom lists get new containers but hold the same element objects as the source.
		// Editing an element through either record changes it for both.
		newData.heroesOwned = new List<GDEHeroData>(heroesOwned ?? new List<GDEHeroData>());
		newData.Set_heroesOwned();
		newData.relics = new List<GDERelicData>(relics ?? new List<GDERelicData>());
		newData.Set_relics();
		newData.targets = new List<GDETargetData>(targets ?? new List<GDETargetData>());
		newData.Set_targets();
		newData.employers = new List<GDEEmployerData>(employers ?? new List<GDEEmployerData>());
		newData.Set_employers();
		newData.armors = new List<GDEArmorData>(armors ?? new List<GDEArmorData>());
		newData.Set_armors();
		newData.stones = new List<GDEStoneData>(stones ?? new List<GDEStoneData>());
		newData.Set_stones();
		newData.handhelds = new List<GDEHandheldData>(handhelds ?? new List<GDEHandheldData>());
		newData.Set_handhelds();
		newData.materials = new List<GDERTMaterialData>(materials ?? new List<GDERTMaterialData>());
		newData.Set_materials();
		newData.potions = new List<GDEPotionData>(potions ?? new List<GDEPotionData>());
		newData.Set_potions();
		newData.goods = new List<GDEGoodData>(goods ?? new List<GDEGoodData>());
		newData.Set_goods();
		newData.npcs = new List<GDENpcData>(npcs ?? new List<GDENpcData>());
		newData.Set_npcs();
		newData.achievements = new List<GDEAchievementData>(achievements ?? new List<GDEAchievementData>());
		newData.Set_achievements();
		newData.jobs = new List<GDEJobsData>(jobs ?? new List<GDEJobsData>());
		newData.Set_jobs();
		newData.equipments = new List<GDEEquipmentData>(equipments ?? new List<GDEEquipmentData>());
		newData.Set_equipments();
		return newData;
	}
	
	/// <summary>
	/// Starts from ShallowClone and then replaces every shared nested object and custom-list
	/// element with its own DeepClone. The copy then shares no records with the source.
	/// </summary>
	public GDEPlayerData DeepClone()
	{
		// The int lists and scalars are already independent after ShallowClone, so only the
		// reference-holding members are redone below.
		GDEPlayerData newData = ShallowClone();
		// Each nested record is cloned and assigned through its property. Because the clone is a
		// different object from the shallow-copied reference, the setter persists it under the
		// copy's key.
		newData.employeeTeam = employeeTeam.DeepClone();
		newData.league = league.DeepClone();
		newData.decorations = decorations.DeepClone();
		newData.dispatch = dispatch.DeepClone();
		newData.forge = forge.DeepClone();
		newData.achievementDatas = achievementDatas.DeepClone();
		newData.mainTarget = mainTarget.DeepClone();
		// A fresh list is always created. When the source list is null the copy gets an empty
		// list, which Set_heroesOwned then persists.
		newData.heroesOwned = new List<GDEHeroData>();
		if (heroesOwned != null)
			foreach (GDEHeroData element in heroesOwned)
				newData.heroesOwned.Add(element.DeepClone());
		// Set_ runs after the list is fully built, so the store receives the complete cloned list
		// in a single write.
		newData.Set_heroesOwned();
		newData.relics = new List<GDERelicData>();
		if (relics != null)
			foreach (GDERelicData element in relics)
				newData.relics.Add(element.DeepClone());
		newData.Set_relics();
		newData.targets = new List<GDETargetData>();
		if (targets != null)
			foreach (GDETargetData element in targets)
				newData.targets.Add(element.DeepClone());
		newData.Set_targets();
		newData.employers = new List<GDEEmployerData>();
		if (employers != null)
			foreach (GDEEmployerData element in employers)
				newData.employers.Add(element.DeepClone());
		newData.Set_employers();
		newData.armors = new List<GDEArmorData>();
		if (armors != null)
			foreach (GDEArmorData element in armors)
				newData.armors.Add(element.DeepClone());
		newData.Set_armors();
		newData.stones = new List<GDEStoneData>();
		if (stones != null)
			foreach (GDEStoneData element in stones)
				newData.stones.Add(element.DeepClone());
		newData.Set_stones();
		newData.handhelds = new List<GDEHandheldData>();
		if (handhelds != null)
			foreach (GDEHandheldData element in handhelds)
				newData.handhelds.Add(element.DeepClone());
		newData.Set_handhelds();
		newData.materials = new List<GDERTMaterialData>();
		if (materials != null)
			foreach (GDERTMaterialData element in materials)
				newData.materials.Add(element.DeepClone());
		newData.Set_materials();
		newData.potions = new List<GDEPotionData>();
		if (potions != null)
			foreach (GDEPotionData element in potions)
				newData.potions.Add(element.DeepClone());
		newData.Set_potions();
		newData.goods = new List<GDEGoodData>();
		if (goods != null)
			foreach (GDEGoodData element in goods)
				newData.goods.Add(element.DeepClone());
		newData.Set_goods();
		newData.npcs = new List<GDENpcData>();
		if (npcs != null)
			foreach (GDENpcData element in npcs)
				newData.npcs.Add(element.DeepClone());
		newData.Set_npcs();
		newData.achievements = new List<GDEAchievementData>();
		if (achievements != null)
			foreach (GDEAchievementData element in achievements)
				newData.achievements.Add(element.DeepClone());
		newData.Set_achievements();
		newData.jobs = new List<GDEJobsData>();
		if (jobs != null)
			foreach (GDEJobsData element in jobs)
				newData.jobs.Add(element.DeepClone());
		newData.Set_jobs();
		newData.equipments = new List<GDEEquipmentData>();
		if (equipments != null)
			foreach (GDEEquipmentData element in equipments)
				newData.equipments.Add(element.DeepClone());
		newData.Set_equipments();
		return newData;
	}
	
	/// <summary>
	/// Each scalar reset restores the stored value to its default, fetches the record's whole
	/// stored dictionary and reads the one field back from it. The field is assigned directly, so
	/// no write-through follows.
	/// </summary>
	public void Reset_rareKnight1Owned ()
	{
		GDEDataManager.ResetToDefault (_key, rareKnight1OwnedKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(rareKnight1OwnedKey, out _rareKnight1Owned);
	}
	
	public void Reset_rareKnight2Owned ()
	{
		// The order of the steps matters: reading the dictionary before ResetToDefault would
		// reload the old value into the field.
		GDEDataManager.ResetToDefault (_key, rareKnight2OwnedKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(rareKnight2OwnedKey, out _rareKnight2Owned);
	}
	
	public void Reset_rareKnight3Owned ()
	{
		GDEDataManager.ResetToDefault (_key, rareKnight3OwnedKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(rareKnight3OwnedKey, out _rareKnight3Owned);
	}
	
	public void Reset_rareKnight4Owned ()
	{
		GDEDataManager.ResetToDefault (_key, rareKnight4OwnedKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(rareKnight4OwnedKey, out _rareKnight4Owned);
	}
	
	public void Reset_rareKnight5Owned ()
	{
		GDEDataManager.ResetToDefault (_key, rareKnight5OwnedKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(rareKnight5OwnedKey, out _rareKnight5Owned);
	}
	
	public void Reset_refreshMainTarget ()
	{
		GDEDataManager.ResetToDefault (_key, refreshMainTargetKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(refreshMainTargetKey, out _refreshMainTarget);
	}
	
	public void Reset_getShareReward ()
	{
		GDEDataManager.ResetToDefault (_key, getShareRewardKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(getShareRewardKey, out _getShareReward);
	}
	
	public void Reset_shareWechatMoments ()
	{
		GDEDataManager.ResetToDefault (_key, shareWechatMomentsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(shareWechatMomentsKey, out _shareWechatMoments);
	}
	
	public void Reset_shareWeibo ()
	{
		GDEDataManager.ResetToDefault (_key, shareWeiboKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetBool(shareWeiboKey, out _shareWeibo);
	}
	
	/// <summary>
	/// For example, if coin is 500 in memory and in the store, after this call both hold the
	/// default recorded for coin, and the coin setter is never invoked.
	/// </summary>
	public void Reset_coin ()
	{
		GDEDataManager.ResetToDefault (_key, coinKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(coinKey, out _coin);
	}
	
	public void Reset_gem ()
	{
		GDEDataManager.ResetToDefault (_key, gemKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(gemKey, out _gem);
	}
	
	public void Reset_dimension ()
	{
		GDEDataManager.ResetToDefault (_key, dimensionKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(dimensionKey, out _dimension);
	}
	
	public void Reset_maxPassLevel ()
	{
		GDEDataManager.ResetToDefault (_key, maxPassLevelKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(maxPassLevelKey, out _maxPassLevel);
	}
	
	public void Reset_lastPassLevel ()
	{
		GDEDataManager.ResetToDefault (_key, lastPassLevelKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(lastPassLevelKey, out _lastPassLevel);
	}
	
	public void Reset_handheldUnlockedNum ()
	{
		GDEDataManager.ResetToDefault (_key, handheldUnlockedNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(handheldUnlockedNumKey, out _handheldUnlockedNum);
	}
	
	public void Reset_potionUnlockedNum ()
	{
		GDEDataManager.ResetToDefault (_key, potionUnlockedNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(potionUnlockedNumKey, out _potionUnlockedNum);
	}
	
	public void Reset_materialUnlockedNum ()
	{
		GDEDataManager.ResetToDefault (_key, materialUnlockedNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(materialUnlockedNumKey, out _materialUnlockedNum);
	}
	
	public void Reset_armorUnlockedNum ()
	{
		GDEDataManager.ResetToDefault (_key, armorUnlockedNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(armorUnlockedNumKey, out _armorUnlockedNum);
	}
	
	public void Reset_stoneUnlockedNum ()
	{
		GDEDataManager.ResetToDefault (_key, stoneUnlockedNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(stoneUnlockedNumKey, out _stoneUnlockedNum);
	}
	
	public void Reset_AdsTicketNum ()
	{
		GDEDataManager.ResetToDefault (_key, AdsTicketNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(AdsTicketNumKey, out _AdsTicketNum);
	}
	
	/// <summary>
	/// onlineTime is reset alone here. Other timing fields, such as the string end times, are
	/// unaffected unless their own Reset_ method is called.
	/// </summary>
	public void Reset_onlineTime ()
	{
		GDEDataManager.ResetToDefault (_key, onlineTimeKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(onlineTimeKey, out _onlineTime);
	}
	
	public void Reset_elfStone ()
	{
		GDEDataManager.ResetToDefault (_key, elfStoneKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(elfStoneKey, out _elfStone);
	}
	
	public void Reset_addHpPerc ()
	{
		GDEDataManager.ResetToDefault (_key, addHpPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(addHpPercKey, out _addHpPerc);
	}
	
	public void Reset_addStrPerc ()
	{
		GDEDataManager.ResetToDefault (_key, addStrPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(addStrPercKey, out _addStrPerc);
	}
	
	public void Reset_addMpPerc ()
	{
		GDEDataManager.ResetToDefault (_key, addMpPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(addMpPercKey, out _addMpPerc);
	}
	
	public void Reset_addMgDmgPerc ()
	{
		GDEDataManager.ResetToDefault (_key, addMgDmgPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(addMgDmgPercKey, out _addMgDmgPerc);
	}
	
	public void Reset_addGoldPerc ()
	{
		GDEDataManager.ResetToDefault (_key, addGoldPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(addGoldPercKey, out _addGoldPerc);
	}
	
	public void Reset_maxHutPassLevel ()
	{
		GDEDataManager.ResetToDefault (_key, maxHutPassLevelKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(maxHutPassLevelKey, out _maxHutPassLevel);
	}
	
	public void Reset_maxMountainPassLv ()
	{
		GDEDataManager.ResetToDefault (_key, maxMountainPassLvKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(maxMountainPassLvKey, out _maxMountainPassLv);
	}
	
	public void Reset_newBestLevel ()
	{
		GDEDataManager.ResetToDefault (_key, newBestLevelKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(newBestLevelKey, out _newBestLevel);
	}
	
	public void Reset_getCodeTimes ()
	{
		GDEDataManager.ResetToDefault (_key, getCodeTimesKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(getCodeTimesKey, out _getCodeTimes);
	}
	
	public void Reset_mainTargetID ()
	{
		GDEDataManager.ResetToDefault (_key, mainTargetIDKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(mainTargetIDKey, out _mainTargetID);
	}
	
	public void Reset_fixVariableBug ()
	{
		GDEDataManager.ResetToDefault (_key, fixVariableBugKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(fixVariableBugKey, out _fixVariableBug);
	}
	
	public void Reset_playerChargeNum ()
	{
		GDEDataManager.ResetToDefault (_key, playerChargeNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(playerChargeNumKey, out _playerChargeNum);
	}
	
	public void Reset_playerConsumeGemNum ()
	{
		GDEDataManager.ResetToDefault (_key, playerConsumeGemNumKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetInt(playerConsumeGemNumKey, out _playerConsumeGemNum);
	}
	
	/// <summary>
	/// The string resets follow the same pattern through TryGetString, and the field becomes
	/// whatever text the store reports as the default.
	/// </summary>
	public void Reset_kingdomName ()
	{
		GDEDataManager.ResetToDefault (_key, kingdomNameKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(kingdomNameKey, out _kingdomName);
	}
	
	public void Reset_n_coin ()
	{
		GDEDataManager.ResetToDefault (_key, n_coinKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_coinKey, out _n_coin);
	}
	
	public void Reset_n_gem ()
	{
		GDEDataManager.ResetToDefault (_key, n_gemKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_gemKey, out _n_gem);
	}
	
	public void Reset_n_elfStone ()
	{
		GDEDataManager.ResetToDefault (_key, n_elfStoneKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_elfStoneKey, out _n_elfStone);
	}
	
	public void Reset_n_addHpPerc ()
	{
		GDEDataManager.ResetToDefault (_key, n_addHpPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_addHpPercKey, out _n_addHpPerc);
	}
	
	public void Reset_n_addStrPerc ()
	{
		GDEDataManager.ResetToDefault (_key, n_addStrPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_addStrPercKey, out _n_addStrPerc);
	}
	
	public void Reset_n_addMpPerc ()
	{
		GDEDataManager.ResetToDefault (_key, n_addMpPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_addMpPercKey, out _n_addMpPerc);
	}
	
	public void Reset_n_addMgDmgPerc ()
	{
		GDEDataManager.ResetToDefault (_key, n_addMgDmgPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_addMgDmgPercKey, out _n_addMgDmgPerc);
	}
	
	public void Reset_n_addGoldPerc ()
	{
		GDEDataManager.ResetToDefault (_key, n_addGoldPercKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(n_addGoldPercKey, out _n_addGoldPerc);
	}
	
	public void Reset_lastLoginPhoneNumber ()
	{
		GDEDataManager.ResetToDefault (_key, lastLoginPhoneNumberKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(lastLoginPhoneNumberKey, out _lastLoginPhoneNumber);
	}
	
	public void Reset_lastGetCodeTimes ()
	{
		GDEDataManager.ResetToDefault (_key, lastGetCodeTimesKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(lastGetCodeTimesKey, out _lastGetCodeTimes);
	}
	
	public void Reset_ZYAccount ()
	{
		GDEDataManager.ResetToDefault (_key, ZYAccountKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(ZYAccountKey, out _ZYAccount);
	}
	
	public void Reset_roleCreateUnixTime ()
	{
		GDEDataManager.ResetToDefault (_key, roleCreateUnixTimeKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(roleCreateUnixTimeKey, out _roleCreateUnixTime);
	}
	
	public void Reset_gemConsumEndTime ()
	{
		GDEDataManager.ResetToDefault (_key, gemConsumEndTimeKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(gemConsumEndTimeKey, out _gemConsumEndTime);
	}
	
	public void Reset_manaGiftEndTime ()
	{
		GDEDataManager.ResetToDefault (_key, manaGiftEndTimeKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetString(manaGiftEndTimeKey, out _manaGiftEndTime);
	}
	
	/// <summary>
	/// The int-list reset reassigns heroesTeam from the store's dictionary. Any caller still
	/// holding the previous list keeps that object, which this record no longer uses.
	/// </summary>
	public void Reset_heroesTeam()
	{
		GDEDataManager.ResetToDefault(_key, heroesTeamKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetIntList(heroesTeamKey, out heroesTeam);
	}
	
	public void Reset_firstTimePassLvReward()
	{
		GDEDataManager.ResetToDefault(_key, firstTimePassLvRewardKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetIntList(firstTimePassLvRewardKey, out firstTimePassLvReward);
	}
	
	public void Reset_firstTimeChargeStates()
	{
		GDEDataManager.ResetToDefault(_key, firstTimeChargeStatesKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetIntList(firstTimeChargeStatesKey, out firstTimeChargeStates);
	}
	
	/// <summary>
	/// The nested-record reset restores the key string stored under employeeTeamKey and builds a
	/// new object from it. It then calls ResetAll on that object so the nested record's own fields
	/// return to their defaults as well.
	/// </summary>
	public void Reset_employeeTeam ()
	{
		GDEDataManager.ResetToDefault (_key, employeeTeamKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(employeeTeamKey, out n_key);
		// The backing field is assigned directly, so SetCustom is not called here. The restored
		// link already lives in the store after ResetToDefault.
		_employeeTeam = new GDEEmployeeTeamData(n_key);
		employeeTeam.ResetAll();
	}
	
	public void Reset_league ()
	{
		GDEDataManager.ResetToDefault (_key, leagueKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(leagueKey, out n_key);
		_league = new GDELeagueData(n_key);
		league.ResetAll();
	}
	
	public void Reset_decorations ()
	{
		GDEDataManager.ResetToDefault (_key, decorationsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(decorationsKey, out n_key);
		_decorations = new GDEDecorationData(n_key);
		decorations.ResetAll();
	}
	
	public void Reset_dispatch ()
	{
		GDEDataManager.ResetToDefault (_key, dispatchKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(dispatchKey, out n_key);
		_dispatch = new GDEDispatchData(n_key);
		dispatch.ResetAll();
	}
	
	public void Reset_forge ()
	{
		GDEDataManager.ResetToDefault (_key, forgeKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(forgeKey, out n_key);
		_forge = new GDEForgeData(n_key);
		forge.ResetAll();
	}
	
	public void Reset_achievementDatas ()
	{
		GDEDataManager.ResetToDefault (_key, achievementDatasKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(achievementDatasKey, out n_key);
		_achievementDatas = new GDEAchievementDataData(n_key);
		achievementDatas.ResetAll();
	}
	
	/// <summary>
	/// Resetting mainTarget leaves mainTargetID and refreshMainTarget untouched. Those have their
	/// own reset methods.
	/// </summary>
	public void Reset_mainTarget ()
	{
		GDEDataManager.ResetToDefault (_key, mainTargetKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		string n_key;
		dict.TryGetString(mainTargetKey, out n_key);
		_mainTarget = new GDETargetData(n_key);
		mainTarget.ResetAll();
	}
	
	/// <summary>
	/// The list reset reads the default list from the stored dictionary, then lets GetCustomList
	/// return a saved list if one exists. Finally, it resets every element so each item's own
	/// fields return to their defaults too.
	/// </summary>
	public void Reset_heroesOwned ()
	{
		GDEDataManager.ResetToDefault (_key, heroesOwnedKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEHeroData>(heroesOwnedKey, out this.heroesOwned);
		// The list just read from the dictionary is passed as the fallback. It stays only when
		// GetCustomList finds nothing else stored.
		this.heroesOwned = GDEDataManager.GetCustomList<GDEHeroData>(_key, heroesOwnedKey, this.heroesOwned);
		// This ForEach resets every element's own fields, so each item's data is cleared as well
		// as the list contents.
		this.heroesOwned.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_relics ()
	{
		GDEDataManager.ResetToDefault (_key, relicsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDERelicData>(relicsKey, out this.relics);
		this.relics = GDEDataManager.GetCustomList<GDERelicData>(_key, relicsKey, this.relics);
		this.relics.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_targets ()
	{
		GDEDataManager.ResetToDefault (_key, targetsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDETargetData>(targetsKey, out this.targets);
		this.targets = GDEDataManager.GetCustomList<GDETargetData>(_key, targetsKey, this.targets);
		this.targets.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_employers ()
	{
		GDEDataManager.ResetToDefault (_key, employersKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEEmployerData>(employersKey, out this.employers);
		this.employers = GDEDataManager.GetCustomList<GDEEmployerData>(_key, employersKey, this.employers);
		this.employers.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_armors ()
	{
		GDEDataManager.ResetToDefault (_key, armorsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEArmorData>(armorsKey, out this.armors);
		this.armors = GDEDataManager.GetCustomList<GDEArmorData>(_key, armorsKey, this.armors);
		this.armors.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_stones ()
	{
		GDEDataManager.ResetToDefault (_key, stonesKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEStoneData>(stonesKey, out this.stones);
		this.stones = GDEDataManager.GetCustomList<GDEStoneData>(_key, stonesKey, this.stones);
		this.stones.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_handhelds ()
	{
		GDEDataManager.ResetToDefault (_key, handheldsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEHandheldData>(handheldsKey, out this.handhelds);
		this.handhelds = GDEDataManager.GetCustomList<GDEHandheldData>(_key, handheldsKey, this.handhelds);
		this.handhelds.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_materials ()
	{
		GDEDataManager.ResetToDefault (_key, materialsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDERTMaterialData>(materialsKey, out this.materials);
		this.materials = GDEDataManager.GetCustomList<GDERTMaterialData>(_key, materialsKey, this.materials);
		this.materials.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_potions ()
	{
		GDEDataManager.ResetToDefault (_key, potionsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEPotionData>(potionsKey, out this.potions);
		this.potions = GDEDataManager.GetCustomList<GDEPotionData>(_key, potionsKey, this.potions);
		this.potions.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_goods ()
	{
		GDEDataManager.ResetToDefault (_key, goodsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEGoodData>(goodsKey, out this.goods);
		this.goods = GDEDataManager.GetCustomList<GDEGoodData>(_key, goodsKey, this.goods);
		this.goods.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_npcs ()
	{
		GDEDataManager.ResetToDefault (_key, npcsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDENpcData>(npcsKey, out this.npcs);
		this.npcs = GDEDataManager.GetCustomList<GDENpcData>(_key, npcsKey, this.npcs);
		this.npcs.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_achievements ()
	{
		GDEDataManager.ResetToDefault (_key, achievementsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEAchievementData>(achievementsKey, out this.achievements);
		this.achievements = GDEDataManager.GetCustomList<GDEAchievementData>(_key, achievementsKey, this.achievements);
		this.achievements.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_jobs ()
	{
		GDEDataManager.ResetToDefault (_key, jobsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEJobsData>(jobsKey, out this.jobs);
		this.jobs = GDEDataManager.GetCustomList<GDEJobsData>(_key, jobsKey, this.jobs);
		this.jobs.ForEach(x =>{ x.ResetAll(); });
	}
	
	public void Reset_equipments ()
	{
		GDEDataManager.ResetToDefault (_key, equipmentsKey);
		Dictionary<string,object> dict;
		GDEDataManager.Get (_key, out dict);
		dict.TryGetCustomList<GDEEquipmentData>(equipmentsKey, out this.equipments);
		this.equipments = GDEDataManager.GetCustomList<GDEEquipmentData>(_key, equipmentsKey, this.equipments);
		this.equipments.ForEach(x =>{ x.ResetAll(); });
	}
	/// <summary>
	/// Returns the whole record to its defaults in three phases: every key of this record is reset
	/// in the store, then each nested record and custom list is reset recursively, and finally all
	/// fields are reloaded from the store.
	/// </summary>
	public override void ResetAll()
	{
		// These calls change only the store. The in-memory fields keep their old values until the
		// reload at the end of this method.
		GDEDataManager.ResetToDefault(_key, coinKey);
		GDEDataManager.ResetToDefault(_key, gemKey);
		GDEDataManager.ResetToDefault(_key, dimensionKey);
		GDEDataManager.ResetToDefault(_key, maxPassLevelKey);
		GDEDataManager.ResetToDefault(_key, lastPassLevelKey);
	
		GDEDataManager.ResetToDefault(_key, heroesOwnedKey);
		GDEDataManager.ResetToDefault(_key, heroesTeamKey);
	
		GDEDataManager.ResetToDefault(_key, relicsKey);
		GDEDataManager.ResetToDefault(_key, targetsKey);
		GDEDataManager.ResetToDefault(_key, employeeTeamKey);
		GDEDataManager.ResetToDefault(_key, leagueKey);
		GDEDataManager.ResetToDefault(_key, employersKey);
		GDEDataManager.ResetToDefault(_key, decorationsKey);
		GDEDataManager.ResetToDefault(_key, dispatchKey);
		GDEDataManager.ResetToDefault(_key, forgeKey);
		GDEDataManager.ResetToDefault(_key, armorsKey);
		GDEDataManager.ResetToDefault(_key, stonesKey);
		GDEDataManager.ResetToDefault(_key, handheldsKey);
		GDEDataManager.ResetToDefault(_key, materialsKey);
		GDEDataManager.ResetToDefault(_key, potionsKey);
		GDEDataManager.ResetToDefault(_key, goodsKey);
		GDEDataManager.ResetToDefault(_key, npcsKey);
		GDEDataManager.ResetToDefault(_key, achievementsKey);
		GDEDataManager.ResetToDefault(_key, achievementDatasKey);
		GDEDataManager.ResetToDefault(_key, handheldUnlockedNumKey);
		GDEDataManager.ResetToDefault(_key, potionUnlockedNumKey);
		GDEDataManager.ResetToDefault(_key, materialUnlockedNumKey);
		GDEDataManager.ResetToDefault(_key, armorUnlockedNumKey);
		GDEDataManager.ResetToDefault(_key, stoneUnlockedNumKey);
		GDEDataManager.ResetToDefault(_key, AdsTicketNumKey);
		GDEDataManager.ResetToDefault(_key, onlineTimeKey);
		GDEDataManager.ResetToDefault(_key, elfStoneKey);
		GDEDataManager.ResetToDefault(_key, addHpPercKey);
		GDEDataManager.ResetToDefault(_key, addStrPercKey);
		GDEDataManager.ResetToDefault(_key, addMpPercKey);
		GDEDataManager.ResetToDefault(_key, addMgDmgPercKey);
		GDEDataManager.ResetToDefault(_key, addGoldPercKey);
		GDEDataManager.ResetToDefault(_key, jobsKey);
		GDEDataManager.ResetToDefault(_key, kingdomNameKey);
		GDEDataManager.ResetToDefault(_key, n_coinKey);
		GDEDataManager.ResetToDefault(_key, n_gemKey);
		GDEDataManager.ResetToDefault(_key, n_elfStoneKey);
		GDEDataManager.ResetToDefault(_key, n_addHpPercKey);
		GDEDataManager.ResetToDefault(_key, n_addStrPercKey);
		GDEDataManager.ResetToDefault(_key, n_addMpPercKey);
		GDEDataManager.ResetToDefault(_key, n_addMgDmgPercKey);
		GDEDataManager.ResetToDefault(_key, n_addGoldPercKey);
		GDEDataManager.ResetToDefault(_key, rareKnight1OwnedKey);
		GDEDataManager.ResetToDefault(_key, rareKnight2OwnedKey);
		GDEDataManager.ResetToDefault(_key, rareKnight3OwnedKey);
		GDEDataManager.ResetToDefault(_key, rareKnight4OwnedKey);
		GDEDataManager.ResetToDefault(_key, rareKnight5OwnedKey);
		GDEDataManager.ResetToDefault(_key, equipmentsKey);
		GDEDataManager.ResetToDefault(_key, maxHutPassLevelKey);
		GDEDataManager.ResetToDefault(_key, maxMountainPassLvKey);
		GDEDataManager.ResetToDefault(_key, newBestLevelKey);
		GDEDataManager.ResetToDefault(_key, lastLoginPhoneNumberKey);
		GDEDataManager.ResetToDefault(_key, getCodeTimesKey);
		GDEDataManager.ResetToDefault(_key, lastGetCodeTimesKey);
		GDEDataManager.ResetToDefault(_key, mainTargetIDKey);
		GDEDataManager.ResetToDefault(_key, mainTargetKey);
		GDEDataManager.ResetToDefault(_key, refreshMainTargetKey);
		GDEDataManager.ResetToDefault(_key, getShareRewardKey);
		GDEDataManager.ResetToDefault(_key, fixVariableBugKey);
		GDEDataManager.ResetToDefault(_key, firstTimePassLvRewardKey);
		GDEDataManager.ResetToDefault(_key, playerChargeNumKey);
		GDEDataManager.ResetToDefault(_key, playerConsumeGemNumKey);
		GDEDataManager.ResetToDefault(_key, ZYAccountKey);
		GDEDataManager.ResetToDefault(_key, firstTimeChargeStatesKey);
		GDEDataManager.ResetToDefault(_key, roleCreateUnixTimeKey);
		GDEDataManager.ResetToDefault(_key, gemConsumEndTimeKey);
		GDEDataManager.ResetToDefault(_key, manaGiftEndTimeKey);
		GDEDataManager.ResetToDefault(_key, shareWechatMomentsKey);
		GDEDataManager.ResetToDefault(_key, shareWeiboKey);
		// The cascading resets run after the parent's keys are restored, so each one reads the
		// default link or list from the store rather than the player's previous one.
		Reset_employeeTeam();
		Reset_league();
		Reset_decorations();
		Reset_dispatch();
		Reset_forge();
		Reset_achievementDatas();
		Reset_mainTarget();
		Reset_heroesOwned();
		Reset_relics();
		Reset_targets();
		Reset_employers();
		Reset_armors();
		Reset_stones();
		Reset_handhelds();
		Reset_materials();
		Reset_potions();
		Reset_goods();
		Reset_npcs();
		Reset_achievements();
		Reset_jobs();
		Reset_equipments();
		// The final reload brings every field, including ones that no individual Reset_ call read
		// back, into line with the store. If Get yields no dictionary, LoadFromDict falls back to
		// reading saved values only.
		Dictionary<string,object> d;
		GDEDataManager.Get(_key, out d);
		LoadFromDict(_key, d);
	}
}
}
