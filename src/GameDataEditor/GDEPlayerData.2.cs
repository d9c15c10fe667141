/*
 * Keeps one player record of the "Player" schema in step with GDEDataManager, which stores each
 * value under this object's key (_key) plus a per-field key string. Scalar, string and single
 * nested properties write through to the store in their setters, but only when the value changes;
 * the list fields have no setter and reach the store only through their Set_ methods. Loading runs
 * in two stages: LoadFromDict reads a dictionary into the backing fields, then LoadFromSavedData
 * lets the store's answers replace them. SaveToDict flattens the fields back into a dictionary,
 * the Reset_ methods restore defaults down through nested records, and the clone methods copy the
 * record under a new Guid key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// IGDEData acts as a base class here: the constructor chains to base(key), the _key used by
    /// every store call is inherited rather than declared in this class, and SaveToDict,
    /// UpdateCustomItems, LoadFromDict and LoadFromSavedData override its members.
    /// </summary>
    public class GDEPlayerData 
		: IGDEData
	{
        public GDEPlayerData( string key )
            : base(key)
        {
            // Registration happens inside the constructor, before any property can be set, so a
            // record built here is already known to the manager when its setters start writing.
            // ShallowClone relies on this when it constructs the copy and assigns properties right
            // away.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Backing field. LoadFromDict, LoadFromSavedData and the Reset_ methods write such fields
        /// directly rather than through the property, so those paths never trigger the store write
        /// in the setter; the same holds for every backing field below.
        /// </summary>
        private bool _rareKnight1Owned;
        public bool rareKnight1Owned
        {
            get
            {
                return _rareKnight1Owned;
            }
            set
            {
                // Only a real change is written: assigning false while the field already holds
                // false makes no SetBool call. The field is updated before the write, so the value
                // handed to the store is the new one and the object and the store agree
                // afterwards.
                if (this._rareKnight1Owned != value)
                {
                    this._rareKnight1Owned = value;
                    GDEDataManager.SetBool(this._key, rareKnight1OwnedKey, this._rareKnight1Owned);
                }
            }
        }

        private bool _rareKnight2Owned;
        public bool rareKnight2Owned
        {
            get
            {
                return _rareKnight2Owned;
            }
            set
            {
                if (this._rareKnight2Owned != value)
                {
                    this._rareKnight2Owned = value;
                    GDEDataManager.SetBool(this._key, rareKnight2OwnedKey, this._rareKnight2Owned);
                }
            }
        }

        private bool _rareKnight3Owned;
        public bool rareKnight3Owned
        {
            get
            {
                return _rareKnight3Owned;
            }
            set
            {
                if (this._rareKnight3Owned != value)
                {
                    this._rareKnight3Owned = value;
                    GDEDataManager.SetBool(this._key, rareKnight3OwnedKey, this._rareKnight3Owned);
                }
            }
        }

        private bool _rareKnight4Owned;
        public bool rareKnight4Owned
        {
            get
            {
                return _rareKnight4Owned;
            }
            set
            {
                if (this._rareKnight4Owned != value)
                {
                    this._rareKnight4Owned = value;
                    GDEDataManager.SetBool(this._key, rareKnight4OwnedKey, this._rareKnight4Owned);
                }
            }
        }

        private bool _rareKnight5Owned;
        public bool rareKnight5Owned
        {
            get
            {
                return _rareKnight5Owned;
            }
            set
            {
                if (this._rareKnight5Owned != value)
                {
                    this._rareKnight5Owned = value;
                    GDEDataManager.SetBool(this._key, rareKnight5OwnedKey, this._rareKnight5Owned);
                }
            }
        }

        /// <summary>
        /// A plain stored flag. Within this class it is only saved, loaded, cloned and reset;
        /// nothing here sets or clears it as a side effect of other properties such as mainTarget
        /// or mainTargetID.
        /// </summary>
        private bool _refreshMainTarget;
        public bool refreshMainTarget
        {
            get
            {
                return _refreshMainTarget;
            }
            set
            {
                if (this._refreshMainTarget != value)
                {
                    this._refreshMainTarget = value;
                    GDEDataManager.SetBool(this._key, refreshMainTargetKey, this._refreshMainTarget);
                }
            }
        }

        private bool _getShareReward;
        public bool getShareReward
        {
            get
            {
                return _getShareReward;
            }
            set
            {
                if (this._getShareReward != value)
                {
                    this._getShareReward = value;
                    GDEDataManager.SetBool(this._key, getShareRewardKey, this._getShareReward);
                }
            }
        }

        /// <summary>
        /// Like every int property here there is no range check, so coin = -5 is kept and stored as
        /// -5; any limits must be enforced by the callers.
        /// </summary>
        private int _coin;
        public int coin
        {
            get
            {
                return _coin;
            }
            set
            {
                // Worked case: with _coin at 100, coin = 100 skips the store, while coin = 130
                // sets _coin to 130 and calls SetInt(_key, "coin", 130). A compound assignment
                // such as coin += 30 reads through the getter and then passes through this same
                // check.
                if (this._coin != value)
                {
                    this._coin = value;
                    GDEDataManager.SetInt(this._key, coinKey, this._coin);
                }
            }
        }

        private int _gem;
        public int gem
        {
            get
            {
                return _gem;
            }
            set
            {
                if (this._gem != value)
                {
                    this._gem = value;
                    GDEDataManager.SetInt(this._key, gemKey, this._gem);
                }
            }
        }

        private int _dimension;
        public int dimension
        {
            get
            {
                return _dimension;
            }
            set
            {
                if (this._dimension != value)
                {
                    this._dimension = value;
                    GDEDataManager.SetInt(this._key, dimensionKey, this._dimension);
                }
            }
        }

        /// <summary>
        /// maxPassLevel and lastPassLevel are stored independently; nothing in this class keeps one
        /// below the other or updates one when the other changes.
        /// </summary>
        private int _maxPassLevel;
        public int maxPassLevel
        {
            get
            {
                return _maxPassLevel;
            }
            set
            {
                if (this._maxPassLevel != value)
                {
                    this._maxPassLevel = value;
                    GDEDataManager.SetInt(this._key, maxPassLevelKey, this._maxPassLevel);
                }
            }
        }

        private int _lastPassLevel;
        public int lastPassLevel
        {
            get
            {
                return _lastPassLevel;
            }
            set
            {
                if (this._lastPassLevel != value)
                {
                    this._lastPassLevel = value;
                    GDEDataManager.SetInt(this._key, lastPassLevelKey, this._lastPassLevel);
                }
            }
        }

        private int _handheldUnlockedNum;
        public int handheldUnlockedNum
        {
            get
            {
                return _handheldUnlockedNum;
            }
            set
            {
                if (this._handheldUnlockedNum != value)
                {
                    this._handheldUnlockedNum = value;
                    GDEDataManager.SetInt(this._key, handheldUnlockedNumKey, this._handheldUnlockedNum);
                }
            }
        }

        private int _potionUnlockedNum;
        public int potionUnlockedNum
        {
            get
            {
                return _potionUnlockedNum;
            }
            set
            {
                if (this._potionUnlockedNum != value)
                {
                    this._potionUnlockedNum = value;
                    GDEDataManager.SetInt(this._key, potionUnlockedNumKey, this._potionUnlockedNum);
                }
            }
        }

        private int _materialUnlockedNum;
        public int materialUnlockedNum
        {
            get
            {
                return _materialUnlockedNum;
            }
            set
            {
                if (this._materialUnlockedNum != value)
                {
                    this._materialUnlockedNum = value;
                    GDEDataManager.SetInt(this._key, materialUnlockedNumKey, this._materialUnlockedNum);
                }
            }
        }

        private int _armorUnlockedNum;
        public int armorUnlockedNum
        {
            get
            {
                return _armorUnlockedNum;
            }
            set
            {
                if (this._armorUnlockedNum != value)
                {
                    this._armorUnlockedNum = value;
                    GDEDataManager.SetInt(this._key, armorUnlockedNumKey, this._armorUnlockedNum);
                }
            }
        }

        private int _stoneUnlockedNum;
        public int stoneUnlockedNum
        {
            get
            {
                return _stoneUnlockedNum;
            }
            set
            {
                if (this._stoneUnlockedNum != value)
                {
                    this._stoneUnlockedNum = value;
                    GDEDataManager.SetInt(this._key, stoneUnlockedNumKey, this._stoneUnlockedNum);
                }
            }
        }

        /// <summary>
        /// The key string keeps the property's capital A. The dictionaries built in SaveToDict use
        /// the default string comparer, which is case-sensitive, so a key spelled "adsTicketNum"
        /// would not match this entry.
        /// </summary>
        private int _AdsTicketNum;
        public int AdsTicketNum
        {
            get
            {
                return _AdsTicketNum;
            }
            set
            {
                if (this._AdsTicketNum != value)
                {
                    this._AdsTicketNum = value;
                    GDEDataManager.SetInt(this._key, AdsTicketNumKey, this._AdsTicketNum);
                }
            }
        }

        private int _onlineTime;
        public int onlineTime
        {
            get
            {
                return _onlineTime;
            }
            set
            {
                if (this._onlineTime != value)
                {
                    this._onlineTime = value;
                    GDEDataManager.SetInt(this._key, onlineTimeKey, this._onlineTime);
                }
            }
        }

        private int _elfStone;
        public int elfStone
        {
            get
            {
                return _elfStone;
            }
            set
            {
                if (this._elfStone != value)
                {
                    this._elfStone = value;
                    GDEDataManager.SetInt(this._key, elfStoneKey, this._elfStone);
                }
            }
        }

        /// <summary>
        /// addHpPerc is an int while n_addHpPerc further down is a string stored under its own key;
        /// the same split holds for the other add…Perc and n_… pairs, and this class never converts
        /// between the two forms.
        /// </summary>
        private int _addHpPerc;
        public int addHpPerc
        {
            get
            {
                return _addHpPerc;
            }
            set
            {
                if (this._addHpPerc != value)
                {
                    this._addHpPerc = value;
                    GDEDataManager.SetInt(this._key, addHpPercKey, this._addHpPerc);
                }
            }
        }

        private int _addStrPerc;
        public int addStrPerc
        {
            get
            {
                return _addStrPerc;
            }
            set
            {
                if (this._addStrPerc != value)
                {
                    this._addStrPerc = value;
                    GDEDataManager.SetInt(this._key, addStrPercKey, this._addStrPerc);
                }
            }
        }

        private int _addMpPerc;
        public int addMpPerc
        {
            get
            {
                return _addMpPerc;
            }
            set
            {
                if (this._addMpPerc != value)
                {
                    this._addMpPerc = value;
                    GDEDataManager.SetInt(this._key, addMpPercKey, this._addMpPerc);
                }
            }
        }

        private int _addMgDmgPerc;
        public int addMgDmgPerc
        {
            get
            {
                return _addMgDmgPerc;
            }
            set
            {
                if (this._addMgDmgPerc != value)
                {
                    this._addMgDmgPerc = value;
                    GDEDataManager.SetInt(this._key, addMgDmgPercKey, this._addMgDmgPerc);
                }
            }
        }

        private int _addGoldPerc;
        public int addGoldPerc
        {
            get
            {
                return _addGoldPerc;
            }
            set
            {
                if (this._addGoldPerc != value)
                {
                    this._addGoldPerc = value;
                    GDEDataManager.SetInt(this._key, addGoldPercKey, this._addGoldPerc);
                }
            }
        }

        private int _maxHutPassLevel;
        public int maxHutPassLevel
        {
            get
            {
                return _maxHutPassLevel;
            }
            set
            {
                if (this._maxHutPassLevel != value)
                {
                    this._maxHutPassLevel = value;
                    GDEDataManager.SetInt(this._key, maxHutPassLevelKey, this._maxHutPassLevel);
                }
            }
        }

        private int _maxMountainPassLv;
        public int maxMountainPassLv
        {
            get
            {
                return _maxMountainPassLv;
            }
            set
            {
                if (this._maxMountainPassLv != value)
                {
                    this._maxMountainPassLv = value;
                    GDEDataManager.SetInt(this._key, maxMountainPassLvKey, this._maxMountainPassLv);
                }
            }
        }

        private int _newBestLevel;
        public int newBestLevel
        {
            get
            {
                return _newBestLevel;
            }
            set
            {
                if (this._newBestLevel != value)
                {
                    this._newBestLevel = value;
                    GDEDataManager.SetInt(this._key, newBestLevelKey, this._newBestLevel);
                }
            }
        }

        /// <summary>
        /// getCodeTimes is an int and lastGetCodeTimes a string; each has its own key and this
        /// class never derives one from the other.
        /// </summary>
        private int _getCodeTimes;
        public int getCodeTimes
        {
            get
            {
                return _getCodeTimes;
            }
            set
            {
                if (this._getCodeTimes != value)
                {
                    this._getCodeTimes = value;
                    GDEDataManager.SetInt(this._key, getCodeTimesKey, this._getCodeTimes);
                }
            }
        }

        /// <summary>
        /// mainTargetID is a separate int from the mainTarget record; setting either leaves the
        /// other unchanged in memory and in the store.
        /// </summary>
        private int _mainTargetID;
        public int mainTargetID
        {
            get
            {
                return _mainTargetID;
            }
            set
            {
                if (this._mainTargetID != value)
                {
                    this._mainTargetID = value;
                    GDEDataManager.SetInt(this._key, mainTargetIDKey, this._mainTargetID);
                }
            }
        }

        private string _kingdomName;
        public string kingdomName
        {
            get
            {
                return _kingdomName;
            }
            set
            {
                // For strings != compares contents, so assigning an equal string built elsewhere
                // is not a change and writes nothing. A move between null and "" counts as a
                // change and is written.
                if (this._kingdomName != value)
                {
                    this._kingdomName = value;
                    GDEDataManager.SetString(this._key, kingdomNameKey, this._kingdomName);
                }
            }
        }

        /// <summary>
        /// Kept as a string, separate from the int coin above; setting one does not update the
        /// other.
        /// </summary>
        private string _n_coin;
        public string n_coin
        {
            get
            {
                return _n_coin;
            }
            set
            {
                if (this._n_coin != value)
                {
                    this._n_coin = value;
                    GDEDataManager.SetString(this._key, n_coinKey, this._n_coin);
                }
            }
        }

        private string _n_gem;
        public string n_gem
        {
            get
            {
                return _n_gem;
            }
            set
            {
                if (this._n_gem != value)
                {
                    this._n_gem = value;
                    GDEDataManager.SetString(this._key, n_gemKey, this._n_gem);
                }
            }
        }

        private string _n_elfStone;
        public string n_elfStone
        {
            get
            {
                return _n_elfStone;
            }
            set
            {
                if (this._n_elfStone != value)
                {
                    this._n_elfStone = value;
                    GDEDataManager.SetString(this._key, n_elfStoneKey, this._n_elfStone);
                }
            }
        }

        private string _n_addHpPerc;
        public string n_addHpPerc
        {
            get
            {
                return _n_addHpPerc;
            }
            set
            {
                if (this._n_addHpPerc != value)
                {
                    this._n_addHpPerc = value;
                    GDEDataManager.SetString(this._key, n_addHpPercKey, this._n_addHpPerc);
                }
            }
        }

        private string _n_addStrPerc;
        public string n_addStrPerc
        {
            get
            {
                return _n_addStrPerc;
            }
            set
            {
                if (this._n_addStrPerc != value)
                {
                    this._n_addStrPerc = value;
                    GDEDataManager.SetString(this._key, n_addStrPercKey, this._n_addStrPerc);
                }
            }
        }

        private string _n_addMpPerc;
        public string n_addMpPerc
        {
            get
            {
                return _n_addMpPerc;
            }
            set
            {
                if (this._n_addMpPerc != value)
                {
                    this._n_addMpPerc = value;
                    GDEDataManager.SetString(this._key, n_addMpPercKey, this._n_addMpPerc);
                }
            }
        }

        private string _n_addMgDmgPerc;
        public string n_addMgDmgPerc
        {
            get
            {
                return _n_addMgDmgPerc;
            }
            set
            {
                if (this._n_addMgDmgPerc != value)
                {
                    this._n_addMgDmgPerc = value;
                    GDEDataManager.SetString(this._key, n_addMgDmgPercKey, this._n_addMgDmgPerc);
                }
            }
        }

        private string _n_addGoldPerc;
        public string n_addGoldPerc
        {
            get
            {
                return _n_addGoldPerc;
            }
            set
            {
                if (this._n_addGoldPerc != value)
                {
                    this._n_addGoldPerc = value;
                    GDEDataManager.SetString(this._key, n_addGoldPercKey, this._n_addGoldPerc);
                }
            }
        }

        private string _lastLoginPhoneNumber;
        public string lastLoginPhoneNumber
        {
            get
            {
                return _lastLoginPhoneNumber;
            }
            set
            {
                if (this._lastLoginPhoneNumber != value)
                {
                    this._lastLoginPhoneNumber = value;
                    GDEDataManager.SetString(this._key, lastLoginPhoneNumberKey, this._lastLoginPhoneNumber);
                }
            }
        }

        private string _lastGetCodeTimes;
        public string lastGetCodeTimes
        {
            get
            {
                return _lastGetCodeTimes;
            }
            set
            {
                if (this._lastGetCodeTimes != value)
                {
                    this._lastGetCodeTimes = value;
                    GDEDataManager.SetString(this._key, lastGetCodeTimesKey, this._lastGetCodeTimes);
                }
            }
        }

        /// <summary>
        /// Holds a reference to a nested record. The setter runs its store write only when a
        /// different object is assigned, as judged by the type's != operator; edits to members of
        /// the object already held never pass through here, so this class does not write them.
        /// </summary>
        private GDEEmployeeTeamData _employeeTeam;
        public GDEEmployeeTeamData employeeTeam
        {
            get
            {
                return _employeeTeam;
            }
            set
            {
                if (this._employeeTeam != value)
                {
                    this._employeeTeam = value;
                    // SetCustom receives the object itself under employeeTeamKey. LoadFromDict
                    // later reads this key back with TryGetString and constructs a new object from
                    // that string, so the two sides use the same key.
                    GDEDataManager.SetCustom(this._key, employeeTeamKey, this._employeeTeam);
                }
            }
        }

        private GDELeagueData _league;
        public GDELeagueData league
        {
            get
            {
                return _league;
            }
            set
            {
                if (this._league != value)
                {
                    this._league = value;
                    GDEDataManager.SetCustom(this._key, leagueKey, this._league);
                }
            }
        }

        private GDEDecorationData _decorations;
        public GDEDecorationData decorations
        {
            get
            {
                return _decorations;
            }
            set
            {
                if (this._decorations != value)
                {
                    this._decorations = value;
                    GDEDataManager.SetCustom(this._key, decorationsKey, this._decorations);
                }
            }
        }

        private GDEDispatchData _dispatch;
        public GDEDispatchData dispatch
        {
            get
            {
                return _dispatch;
            }
            set
            {
                if (this._dispatch != value)
                {
                    this._dispatch = value;
                    GDEDataManager.SetCustom(this._key, dispatchKey, this._dispatch);
                }
            }
        }

        private GDEForgeData _forge;
        public GDEForgeData forge
        {
            get
            {
                return _forge;
            }
            set
            {
                if (this._forge != value)
                {
                    this._forge = value;
                    GDEDataManager.SetCustom(this._key, forgeKey, this._forge);
                }
            }
        }

        private GDEAchievementDataData _achievementDatas;
        public GDEAchievementDataData achievementDatas
        {
            get
            {
                return _achievementDatas;
            }
            set
            {
                if (this._achievementDatas != value)
                {
                    this._achievementDatas = value;
                    GDEDataManager.SetCustom(this._key, achievementDatasKey, this._achievementDatas);
                }
            }
        }

        /// <summary>
        /// mainTarget uses GDETargetData, the same type as the items of the targets list, but it
        /// lives under its own key and is loaded, saved and reset independently of that list.
        /// </summary>
        private GDETargetData _mainTarget;
        public GDETargetData mainTarget
        {
            get
            {
                return _mainTarget;
            }
            set
            {
                if (this._mainTarget != value)
                {
                    this._mainTarget = value;
                    GDEDataManager.SetCustom(this._key, mainTargetKey, this._mainTarget);
                }
            }
        }

		/// <summary>
		/// The list fields are public fields with no change tracking: adding, removing or replacing
		/// items, or assigning a new list, writes nothing until the matching Set_ method runs.
		/// heroesTeam holds plain ints; the other lists hold nested records that UpdateCustomItems,
		/// DeepClone and the Reset_ methods walk item by item. Any list may be null, and the loops
		/// below check for that.
		/// </summary>
		public List<int> heroesTeam;
		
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
		
        /// <summary>
        /// Writes the whole current list under its key. Example: heroesTeam.Add(7) alone leaves the
        /// stored list as it was; calling Set_heroesTeam afterwards stores the list including 7.
        /// heroesTeam is the only list sent through SetIntList; every other list goes through
        /// SetCustomList.
        /// </summary>
        public void Set_heroesTeam()
		{
			GDEDataManager.SetIntList(_key, heroesTeamKey, this.heroesTeam);
		}
		
		/// <summary>
		/// Sends the field as it stands, so a null list is passed to SetCustomList as null; the
		/// same holds for each Set_ method below.
		/// </summary>
		public void Set_heroesOwned()
		{
			GDEDataManager.SetCustomList(_key, heroesOwnedKey, this.heroesOwned);
		}
		
		public void Set_relics()
		{
			GDEDataManager.SetCustomList(_key, relicsKey, this.relics);
		}
		
		public void Set_targets()
		{
			GDEDataManager.SetCustomList(_key, targetsKey, this.targets);
		}
		
		public void Set_employers()
		{
			GDEDataManager.SetCustomList(_key, employersKey, this.employers);
		}
		
		public void Set_armors()
		{
			GDEDataManager.SetCustomList(_key, armorsKey, this.armors);
		}
		
		public void Set_stones()
		{
			GDEDataManager.SetCustomList(_key, stonesKey, this.stones);
		}
		
		public void Set_handhelds()
		{
			GDEDataManager.SetCustomList(_key, handheldsKey, this.handhelds);
		}
		
		public void Set_materials()
		{
			GDEDataManager.SetCustomList(_key, materialsKey, this.materials);
		}
		
		public void Set_potions()
		{
			GDEDataManager.SetCustomList(_key, potionsKey, this.potions);
		}
		
		public void Set_goods()
		{
			GDEDataManager.SetCustomList(_key, goodsKey, this.goods);
		}
		
		public void Set_npcs()
		{
			GDEDataManager.SetCustomList(_key, npcsKey, this.npcs);
		}
		
		public void Set_achievements()
		{
			GDEDataManager.SetCustomList(_key, achievementsKey, this.achievements);
		}
		
		public void Set_jobs()
		{
			GDEDataManager.SetCustomList(_key, jobsKey, this.jobs);
		}
		
		public void Set_equipments()
		{
			GDEDataManager.SetCustomList(_key, equipmentsKey, this.equipments);
		}
		
        /// <summary>
        /// Builds a new dictionary on each call from the in-memory fields, not from what
        /// GDEDataManager holds, so list edits that were never pushed with a Set_ call still appear
        /// in the result.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // Add this dict as GDESchema
            dict.Add("_gdeSchema", "Player");

            // Each key merged here is distinct, including "_gdeSchema", so no Merge call
            // overwrites another field's entry and the order of the calls does not change the
            // content.
            dict.Merge(true, this.rareKnight1Owned.ToGDEDict(rareKnight1OwnedKey));
            dict.Merge(true, this.rareKnight2Owned.ToGDEDict(rareKnight2OwnedKey));
            dict.Merge(true, this.rareKnight3Owned.ToGDEDict(rareKnight3OwnedKey));
            dict.Merge(true, this.rareKnight4Owned.ToGDEDict(rareKnight4OwnedKey));
            dict.Merge(true, this.rareKnight5Owned.ToGDEDict(rareKnight5OwnedKey));
            dict.Merge(true, this.refreshMainTarget.ToGDEDict(refreshMainTargetKey));
            dict.Merge(true, this.getShareReward.ToGDEDict(getShareRewardKey));
            dict.Merge(true, this.coin.ToGDEDict(coinKey));
            dict.Merge(true, this.gem.ToGDEDict(gemKey));
            dict.Merge(true, this.dimension.ToGDEDict(dimensionKey));
            dict.Merge(true, this.maxPassLevel.ToGDEDict(maxPassLevelKey));
            dict.Merge(true, this.lastPassLevel.ToGDEDict(lastPassLevelKey));
            dict.Merge(true, this.handheldUnlockedNum.ToGDEDict(handheldUnlockedNumKey));
            dict.Merge(true, this.potionUnlockedNum.ToGDEDict(potionUnlockedNumKey));
            dict.Merge(true, this.materialUnlockedNum.ToGDEDict(materialUnlockedNumKey));
            dict.Merge(true, this.armorUnlockedNum.ToGDEDict(armorUnlockedNumKey));
            dict.Merge(true, this.stoneUnlockedNum.ToGDEDict(stoneUnlockedNumKey));
            dict.Merge(true, this.AdsTicketNum.ToGDEDict(AdsTicketNumKey));
            dict.Merge(true, this.onlineTime.ToGDEDict(onlineTimeKey));
            dict.Merge(true, this.elfStone.ToGDEDict(elfStoneKey));
            dict.Merge(true, this.addHpPerc.ToGDEDict(addHpPercKey));
            dict.Merge(true, this.addStrPerc.ToGDEDict(addStrPercKey));
            dict.Merge(true, this.addMpPerc.ToGDEDict(addMpPercKey));
            dict.Merge(true, this.addMgDmgPerc.ToGDEDict(addMgDmgPercKey));
            dict.Merge(true, this.addGoldPerc.ToGDEDict(addGoldPercKey));
            dict.Merge(true, this.maxHutPassLevel.ToGDEDict(maxHutPassLevelKey));
            dict.Merge(true, this.maxMountainPassLv.ToGDEDict(maxMountainPassLvKey));
            dict.Merge(true, this.newBestLevel.ToGDEDict(newBestLevelKey));
            dict.Merge(true, this.getCodeTimes.ToGDEDict(getCodeTimesKey));
            dict.Merge(true, this.mainTargetID.ToGDEDict(mainTargetIDKey));
            dict.Merge(true, this.kingdomName.ToGDEDict(kingdomNameKey));
            dict.Merge(true, this.n_coin.ToGDEDict(n_coinKey));
            dict.Merge(true, this.n_gem.ToGDEDict(n_gemKey));
            dict.Merge(true, this.n_elfStone.ToGDEDict(n_elfStoneKey));
            dict.Merge(true, this.n_addHpPerc.ToGDEDict(n_addHpPercKey));
            dict.Merge(true, this.n_addStrPerc.ToGDEDict(n_addStrPercKey));
            dict.Merge(true, this.n_addMpPerc.ToGDEDict(n_addMpPercKey));
            dict.Merge(true, this.n_addMgDmgPerc.ToGDEDict(n_addMgDmgPercKey));
            dict.Merge(true, this.n_addGoldPerc.ToGDEDict(n_addGoldPercKey));
            dict.Merge(true, this.lastLoginPhoneNumber.ToGDEDict(lastLoginPhoneNumberKey));
            dict.Merge(true, this.lastGetCodeTimes.ToGDEDict(lastGetCodeTimesKey));
            // heroesTeam uses the non-generic ToGDEDict because it holds ints; each nested single
            // record and custom list after it names its type explicitly.
            dict.Merge(true, this.heroesTeam.ToGDEDict(heroesTeamKey));
            // LoadFromDict reads these nested-record keys back with TryGetString and feeds the
            // result to the type's constructor, so what ToGDEDict<T> writes here and what that
            // constructor accepts have to stay in step.
            dict.Merge(true, this.employeeTeam.ToGDEDict<GDEEmployeeTeamData>(employeeTeamKey));
            dict.Merge(true, this.league.ToGDEDict<GDELeagueData>(leagueKey));
            dict.Merge(true, this.decorations.ToGDEDict<GDEDecorationData>(decorationsKey));
            dict.Merge(true, this.dispatch.ToGDEDict<GDEDispatchData>(dispatchKey));
            dict.Merge(true, this.forge.ToGDEDict<GDEForgeData>(forgeKey));
            dict.Merge(true, this.achievementDatas.ToGDEDict<GDEAchievementDataData>(achievementDatasKey));
            dict.Merge(true, this.mainTarget.ToGDEDict<GDETargetData>(mainTargetKey));
            // The custom lists come last; LoadFromDict reads them with TryGetCustomList under the
            // same keys.
            dict.Merge(true, this.heroesOwned.ToGDEDict<GDEHeroData>(heroesOwnedKey));
            dict.Merge(true, this.relics.ToGDEDict<GDERelicData>(relicsKey));
            dict.Merge(true, this.targets.ToGDEDict<GDETargetData>(targetsKey));
            dict.Merge(true, this.employers.ToGDEDict<GDEEmployerData>(employersKey));
            dict.Merge(true, this.armors.ToGDEDict<GDEArmorData>(armorsKey));
            dict.Merge(true, this.stones.ToGDEDict<GDEStoneData>(stonesKey));
            dict.Merge(true, this.handhelds.ToGDEDict<GDEHandheldData>(handheldsKey));
            dict.Merge(true, this.materials.ToGDEDict<GDERTMaterialData>(materialsKey));
            dict.Merge(true, this.potions.ToGDEDict<GDEPotionData>(potionsKey));
            dict.Merge(true, this.goods.ToGDEDict<GDEGoodData>(goodsKey));
            dict.Merge(true, this.npcs.ToGDEDict<GDENpcData>(npcsKey));
            dict.Merge(true, this.achievements.ToGDEDict<GDEAchievementData>(achievementsKey));
            dict.Merge(true, this.jobs.ToGDEDict<GDEJobsData>(jobsKey));
            dict.Merge(true, this.equipments.ToGDEDict<GDEEquipmentData>(equipmentsKey));
            // LoadFromDict does not read the "_gdeSchema" entry back; it only marks the
            // dictionary's schema.
            return dict;
        }
        
        /// <summary>
        /// Walks the nested records depth first: each child is first passed to
        /// GDEDataManager.UpdateItem and then asked to do the same for its own children, with
        /// rebuildKeyList passed down unchanged. The seven single nested fields are used without a
        /// null check, so they must hold objects when this runs; LoadFromDict constructs all seven
        /// before LoadFromSavedData.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            GDEDataManager.UpdateItem(this.employeeTeam,rebuildKeyList);
            this.employeeTeam.UpdateCustomItems(rebuildKeyList);
            GDEDataManager.UpdateItem(this.league,rebuildKeyList);
            this.league.UpdateCustomItems(rebuildKeyList);
            GDEDataManager.UpdateItem(this.decorations,rebuildKeyList);
            this.decorations.UpdateCustomItems(rebuildKeyList);
            GDEDataManager.UpdateItem(this.dispatch,rebuildKeyList);
            this.dispatch.UpdateCustomItems(rebuildKeyList);
            GDEDataManager.UpdateItem(this.forge,rebuildKeyList);
            this.forge.UpdateCustomItems(rebuildKeyList);
            GDEDataManager.UpdateItem(this.achievementDatas,rebuildKeyList);
            this.achievementDatas.UpdateCustomItems(rebuildKeyList);
            GDEDataManager.UpdateItem(this.mainTarget,rebuildKeyList);
            this.mainTarget.UpdateCustomItems(rebuildKeyList);
            // Only null skips a list; an empty list passes the check and simply runs no
            // iterations. The same check guards each list below.
            if(this.heroesOwned != null)
            {
                for(int i = 0; i < this.heroesOwned.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.heroesOwned[i],rebuildKeyList);
                    this.heroesOwned[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.relics != null)
            {
                for(int i = 0; i < this.relics.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.relics[i],rebuildKeyList);
                    this.relics[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.targets != null)
            {
                for(int i = 0; i < this.targets.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.targets[i],rebuildKeyList);
                    this.targets[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.employers != null)
            {
                for(int i = 0; i < this.employers.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.employers[i],rebuildKeyList);
                    this.employers[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.armors != null)
            {
                for(int i = 0; i < this.armors.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.armors[i],rebuildKeyList);
                    this.armors[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.stones != null)
            {
                for(int i = 0; i < this.stones.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.stones[i],rebuildKeyList);
                    this.stones[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.handhelds != null)
            {
                for(int i = 0; i < this.handhelds.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.handhelds[i],rebuildKeyList);
                    this.handhelds[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.materials != null)
            {
                for(int i = 0; i < this.materials.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.materials[i],rebuildKeyList);
                    this.materials[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.potions != null)
            {
                for(int i = 0; i < this.potions.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.potions[i],rebuildKeyList);
                    this.potions[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.goods != null)
            {
                for(int i = 0; i < this.goods.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.goods[i],rebuildKeyList);
                    this.goods[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.npcs != null)
            {
                for(int i = 0; i < this.npcs.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.npcs[i],rebuildKeyList);
                    this.npcs[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.achievements != null)
            {
                for(int i = 0; i < this.achievements.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.achievements[i],rebuildKeyList);
                    this.achievements[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.jobs != null)
            {
                for(int i = 0; i < this.jobs.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.jobs[i],rebuildKeyList);
                    this.jobs[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
            if(this.equipments != null)
            {
                for(int i = 0; i < this.equipments.Count; i++)
                {
                    GDEDataManager.UpdateItem(this.equipments[i],rebuildKeyList);
                    this.equipments[i].UpdateCustomItems(rebuildKeyList);
                }
            }
            
        }
        
        /// <summary>
        /// _key is set first, so the fallback path and every store call below use the new key. With
        /// a null dictionary the method goes straight to LoadFromSavedData, and the fields' current
        /// values are what the store calls receive.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
        {
            _key = dataKey;
            
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            
            // TryGet* writes into the backing fields and bypasses the setters, so nothing is
            // written back to the store while loading. Because these are out parameters, each
            // field is overwritten even when its key is missing, with whatever the TryGet method
            // assigns in that case; the previous in-memory value is not kept.
            dict.TryGetBool(rareKnight1OwnedKey, out this._rareKnight1Owned);
            dict.TryGetBool(rareKnight2OwnedKey, out this._rareKnight2Owned);
            dict.TryGetBool(rareKnight3OwnedKey, out this._rareKnight3Owned);
            dict.TryGetBool(rareKnight4OwnedKey, out this._rareKnight4Owned);
            dict.TryGetBool(rareKnight5OwnedKey, out this._rareKnight5Owned);
            dict.TryGetBool(refreshMainTargetKey, out this._refreshMainTarget);
            dict.TryGetBool(getShareRewardKey, out this._getShareReward);
            dict.TryGetInt(coinKey, out this._coin);
            dict.TryGetInt(gemKey, out this._gem);
            dict.TryGetInt(dimensionKey, out this._dimension);
            dict.TryGetInt(maxPassLevelKey, out this._maxPassLevel);
            dict.TryGetInt(lastPassLevelKey, out this._lastPassLevel);
            dict.TryGetInt(handheldUnlockedNumKey, out this._handheldUnlockedNum);
            dict.TryGetInt(potionUnlockedNumKey, out this._potionUnlockedNum);
            dict.TryGetInt(materialUnlockedNumKey, out this._materialUnlockedNum);
            dict.TryGetInt(armorUnlockedNumKey, out this._armorUnlockedNum);
            dict.TryGetInt(stoneUnlockedNumKey, out this._stoneUnlockedNum);
            dict.TryGetInt(AdsTicketNumKey, out this._AdsTicketNum);
            dict.TryGetInt(onlineTimeKey, out this._onlineTime);
            dict.TryGetInt(elfStoneKey, out this._elfStone);
            dict.TryGetInt(addHpPercKey, out this._addHpPerc);
            dict.TryGetInt(addStrPercKey, out this._addStrPerc);
            dict.TryGetInt(addMpPercKey, out this._addMpPerc);
            dict.TryGetInt(addMgDmgPercKey, out this._addMgDmgPerc);
            dict.TryGetInt(addGoldPercKey, out this._addGoldPerc);
            dict.TryGetInt(maxHutPassLevelKey, out this._maxHutPassLevel);
            dict.TryGetInt(maxMountainPassLvKey, out this._maxMountainPassLv);
            dict.TryGetInt(newBestLevelKey, out this._newBestLevel);
            dict.TryGetInt(getCodeTimesKey, out this._getCodeTimes);
            dict.TryGetInt(mainTargetIDKey, out this._mainTargetID);
            dict.TryGetString(kingdomNameKey, out this._kingdomName);
            dict.TryGetString(n_coinKey, out this._n_coin);
            dict.TryGetString(n_gemKey, out this._n_gem);
            dict.TryGetString(n_elfStoneKey, out this._n_elfStone);
            dict.TryGetString(n_addHpPercKey, out this._n_addHpPerc);
            dict.TryGetString(n_addStrPercKey, out this._n_addStrPerc);
            dict.TryGetString(n_addMpPercKey, out this._n_addMpPerc);
            dict.TryGetString(n_addMgDmgPercKey, out this._n_addMgDmgPerc);
            dict.TryGetString(n_addGoldPercKey, out this._n_addGoldPerc);
            dict.TryGetString(lastLoginPhoneNumberKey, out this._lastLoginPhoneNumber);
            dict.TryGetString(lastGetCodeTimesKey, out this._lastGetCodeTimes);
            // Nested records are read as a string under their key and a new object is constructed
            // from it on every load. A reference to the old employeeTeam held elsewhere is
            // therefore no longer this record's object afterwards. If the key is missing, the
            // constructor gets whatever TryGetString assigned to the out variable.
            string guidemployeeTeam;
            dict.TryGetString(employeeTeamKey, out guidemployeeTeam);
            this._employeeTeam = new GDEEmployeeTeamData(guidemployeeTeam);
            string guidleague;
            dict.TryGetString(leagueKey, out guidleague);
            this._league = new GDELeagueData(guidleague);
            string guiddecorations;
            dict.TryGetString(decorationsKey, out guiddecorations);
            this._decorations = new GDEDecorationData(guiddecorations);
            string guiddispatch;
            dict.TryGetString(dispatchKey, out guiddispatch);
            this._dispatch = new GDEDispatchData(guiddispatch);
            string guidforge;
            dict.TryGetString(forgeKey, out guidforge);
            this._forge = new GDEForgeData(guidforge);
            string guidachievementDatas;
            dict.TryGetString(achievementDatasKey, out guidachievementDatas);
            this._achievementDatas = new GDEAchievementDataData(guidachievementDatas);
            string guidmainTarget;
            dict.TryGetString(mainTargetKey, out guidmainTarget);
            this._mainTarget = new GDETargetData(guidmainTarget);
            
            // The lists are replaced the same way, so a list object captured before the load is no
            // longer the field's list after it.
            dict.TryGetIntList(heroesTeamKey, out this.heroesTeam);
            dict.TryGetCustomList(heroesOwnedKey, out this.heroesOwned);
            dict.TryGetCustomList(relicsKey, out this.relics);
            dict.TryGetCustomList(targetsKey, out this.targets);
            dict.TryGetCustomList(employersKey, out this.employers);
            dict.TryGetCustomList(armorsKey, out this.armors);
            dict.TryGetCustomList(stonesKey, out this.stones);
            dict.TryGetCustomList(handheldsKey, out this.handhelds);
            dict.TryGetCustomList(materialsKey, out this.materials);
            dict.TryGetCustomList(potionsKey, out this.potions);
            dict.TryGetCustomList(goodsKey, out this.goods);
            dict.TryGetCustomList(npcsKey, out this.npcs);
            dict.TryGetCustomList(achievementsKey, out this.achievements);
            dict.TryGetCustomList(jobsKey, out this.jobs);
            dict.TryGetCustomList(equipmentsKey, out this.equipments);
            
            // Runs last so that whatever GDEDataManager returns for each key replaces the value
            // just read from dict. Example: dict gives coin 100; if GetInt returns 250, _coin ends
            // at 250, and if it returns the 100 it was handed, _coin stays at 100.
            LoadFromSavedData(dataKey);
        }
        
        /// <summary>
        /// Rereads every field from GDEDataManager under dataKey. Each call gets the field's
        /// current value as its third argument and the field takes whatever comes back, again
        /// bypassing the setters so nothing is written. Called on its own, for example when
        /// LoadFromDict receives null, it starts from the fields' existing values rather than
        /// clearing them.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            
            _key = dataKey;
            
            this._rareKnight1Owned = GDEDataManager.GetBool(this._key, rareKnight1OwnedKey, this._rareKnight1Owned);
            this._rareKnight2Owned = GDEDataManager.GetBool(this._key, rareKnight2OwnedKey, this._rareKnight2Owned);
            this._rareKnight3Owned = GDEDataManager.GetBool(this._key, rareKnight3OwnedKey, this._rareKnight3Owned);
            this._rareKnight4Owned = GDEDataManager.GetBool(this._key, rareKnight4OwnedKey, this._rareKnight4Owned);
            this._rareKnight5Owned = GDEDataManager.GetBool(this._key, rareKnight5OwnedKey, this._rareKnight5Owned);
            this._refreshMainTarget = GDEDataManager.GetBool(this._key, refreshMainTargetKey, this._refreshMainTarget);
            this._getShareReward = GDEDataManager.GetBool(this._key, getShareRewardKey, this._getShareReward);
            this._coin = GDEDataManager.GetInt(this._key, coinKey, this._coin);
            this._gem = GDEDataManager.GetInt(this._key, gemKey, this._gem);
            this._dimension = GDEDataManager.GetInt(this._key, dimensionKey, this._dimension);
            this._maxPassLevel = GDEDataManager.GetInt(this._key, maxPassLevelKey, this._maxPassLevel);
            this._lastPassLevel = GDEDataManager.GetInt(this._key, lastPassLevelKey, this._lastPassLevel);
            this._handheldUnlockedNum = GDEDataManager.GetInt(this._key, handheldUnlockedNumKey, this._handheldUnlockedNum);
            this._potionUnlockedNum = GDEDataManager.GetInt(this._key, potionUnlockedNumKey, this._potionUnlockedNum);
            this._materialUnlockedNum = GDEDataManager.GetInt(this._key, materialUnlockedNumKey, this._materialUnlockedNum);
            this._armorUnlockedNum = GDEDataManager.GetInt(this._key, armorUnlockedNumKey, this._armorUnlockedNum);
            this._stoneUnlockedNum = GDEDataManager.GetInt(this._key, stoneUnlockedNumKey, this._stoneUnlockedNum);
            this._AdsTicketNum = GDEDataManager.GetInt(this._key, AdsTicketNumKey, this._AdsTicketNum);
            this._onlineTime = GDEDataManager.GetInt(this._key, onlineTimeKey, this._onlineTime);
            this._elfStone = GDEDataManager.GetInt(this._key, elfStoneKey, this._elfStone);
            this._addHpPerc = GDEDataManager.GetInt(this._key, addHpPercKey, this._addHpPerc);
            this._addStrPerc = GDEDataManager.GetInt(this._key, addStrPercKey, this._addStrPerc);
            this._addMpPerc = GDEDataManager.GetInt(this._key, addMpPercKey, this._addMpPerc);
            this._addMgDmgPerc = GDEDataManager.GetInt(this._key, addMgDmgPercKey, this._addMgDmgPerc);
            this._addGoldPerc = GDEDataManager.GetInt(this._key, addGoldPercKey, this._addGoldPerc);
            this._maxHutPassLevel = GDEDataManager.GetInt(this._key, maxHutPassLevelKey, this._maxHutPassLevel);
            this._maxMountainPassLv = GDEDataManager.GetInt(this._key, maxMountainPassLvKey, this._maxMountainPassLv);
            this._newBestLevel = GDEDataManager.GetInt(this._key, newBestLevelKey, this._newBestLevel);
            this._getCodeTimes = GDEDataManager.GetInt(this._key, getCodeTimesKey, this._getCodeTimes);
            this._mainTargetID = GDEDataManager.GetInt(this._key, mainTargetIDKey, this._mainTargetID);
            this._kingdomName = GDEDataManager.GetString(this._key, kingdomNameKey, this._kingdomName);
            this._n_coin = GDEDataManager.GetString(this._key, n_coinKey, this._n_coin);
            this._n_gem = GDEDataManager.GetString(this._key, n_gemKey, this._n_gem);
            this._n_elfStone = GDEDataManager.GetString(this._key, n_elfStoneKey, this._n_elfStone);
            this._n_addHpPerc = GDEDataManager.GetString(this._key, n_addHpPercKey, this._n_addHpPerc);
            this._n_addStrPerc = GDEDataManager.GetString(this._key, n_addStrPercKey, this._n_addStrPerc);
            this._n_addMpPerc = GDEDataManager.GetString(this._key, n_addMpPercKey, this._n_addMpPerc);
            this._n_addMgDmgPerc = GDEDataManager.GetString(this._key, n_addMgDmgPercKey, this._n_addMgDmgPerc);
            this._n_addGoldPerc = GDEDataManager.GetString(this._key, n_addGoldPercKey, this._n_addGoldPerc);
            this._lastLoginPhoneNumber = GDEDataManager.GetString(this._key, lastLoginPhoneNumberKey, this._lastLoginPhoneNumber);
            this._lastGetCodeTimes = GDEDataManager.GetString(this._key, lastGetCodeTimesKey, this._lastGetCodeTimes);
            // GetCustom receives the object LoadFromDict just built and may hand back a different
            // one; the field keeps the returned reference, so the object constructed above can be
            // replaced here.
            this._employeeTeam = GDEDataManager.GetCustom(this._key, employeeTeamKey, this._employeeTeam);
            this._league = GDEDataManager.GetCustom(this._key, leagueKey, this._league);
            this._decorations = GDEDataManager.GetCustom(this._key, decorationsKey, this._decorations);
            this._dispatch = GDEDataManager.GetCustom(this._key, dispatchKey, this._dispatch);
            this._forge = GDEDataManager.GetCustom(this._key, forgeKey, this._forge);
            this._achievementDatas = GDEDataManager.GetCustom(this._key, achievementDatasKey, this._achievementDatas);
            this._mainTarget = GDEDataManager.GetCustom(this._key, mainTargetKey, this._mainTarget);
            
			// The lists follow the same pattern; heroesTeam alone goes through GetIntList.
			this.heroesTeam = GDEDataManager.GetIntList(_key, heroesTeamKey, this.heroesTeam);
			this.heroesOwned = GDEDataManager.GetCustomList(_key, heroesOwnedKey, this.heroesOwned);
			this.relics = GDEDataManager.GetCustomList(_key, relicsKey, this.relics);
			this.targets = GDEDataManager.GetCustomList(_key, targetsKey, this.targets);
			this.employers = GDEDataManager.GetCustomList(_key, employersKey, this.employers);
			this.armors = GDEDataManager.GetCustomList(_key, armorsKey, this.armors);
			this.stones = GDEDataManager.GetCustomList(_key, stonesKey, this.stones);
			this.handhelds = GDEDataManager.GetCustomList(_key, handheldsKey, this.handhelds);
			this.materials = GDEDataManager.GetCustomList(_key, materialsKey, this.materials);
			this.potions = GDEDataManager.GetCustomList(_key, potionsKey, this.potions);
			this.goods = GDEDataManager.GetCustomList(_key, goodsKey, this.goods);
			this.npcs = GDEDataManager.GetCustomList(_key, npcsKey, this.npcs);
			this.achievements = GDEDataManager.GetCustomList(_key, achievementsKey, this.achievements);
			this.jobs = GDEDataManager.GetCustomList(_key, jobsKey, this.jobs);
			this.equipments = GDEDataManager.GetCustomList(_key, equipmentsKey, this.equipments);
        }
        /// <summary>
        /// Makes a copy under a new key and registers it through the constructor before any value
        /// is copied. Scalars and strings go through the public setters, so each one that differs
        /// from the clone's current field is written to the store under the new key. The seven
        /// nested single records are shared by reference, and their SetCustom calls store those
        /// same objects under the clone's key.
        /// </summary>
        public GDEPlayerData ShallowClone()
        {
            // Guid.NewGuid gives a new random key on each call, so repeated clones of one record
            // get separate keys in the store.
            string newKey = System.Guid.NewGuid().ToString();
            
            GDEPlayerData clone = new GDEPlayerData(newKey);
            clone.rareKnight1Owned = this.rareKnight1Owned;
            clone.rareKnight2Owned = this.rareKnight2Owned;
            clone.rareKnight3Owned = this.rareKnight3Owned;
            clone.rareKnight4Owned = this.rareKnight4Owned;
            clone.rareKnight5Owned = this.rareKnight5Owned;
            clone.refreshMainTarget = this.refreshMainTarget;
            clone.getShareReward = this.getShareReward;
            clone.coin = this.coin;
            clone.gem = this.gem;
            clone.dimension = this.dimension;
            clone.maxPassLevel = this.maxPassLevel;
            clone.lastPassLevel = this.lastPassLevel;
            clone.handheldUnlockedNum = this.handheldUnlockedNum;
            clone.potionUnlockedNum = this.potionUnlockedNum;
            clone.materialUnlockedNum = this.materialUnlockedNum;
            clone.armorUnlockedNum = this.armorUnlockedNum;
            clone.stoneUnlockedNum = this.stoneUnlockedNum;
            clone.AdsTicketNum = this.AdsTicketNum;
            clone.onlineTime = this.onlineTime;
            clone.elfStone = this.elfStone;
            clone.addHpPerc = this.addHpPerc;
            clone.addStrPerc = this.addStrPerc;
            clone.addMpPerc = this.addMpPerc;
            clone.addMgDmgPerc = this.addMgDmgPerc;
            clone.addGoldPerc = this.addGoldPerc;
            clone.maxHutPassLevel = this.maxHutPassLevel;
            clone.maxMountainPassLv = this.maxMountainPassLv;
            clone.newBestLevel = this.newBestLevel;
            clone.getCodeTimes = this.getCodeTimes;
            clone.mainTargetID = this.mainTargetID;
            clone.kingdomName = this.kingdomName;
            clone.n_coin = this.n_coin;
            clone.n_gem = this.n_gem;
            clone.n_elfStone = this.n_elfStone;
            clone.n_addHpPerc = this.n_addHpPerc;
            clone.n_addStrPerc = this.n_addStrPerc;
            clone.n_addMpPerc = this.n_addMpPerc;
            clone.n_addMgDmgPerc = this.n_addMgDmgPerc;
            clone.n_addGoldPerc = this.n_addGoldPerc;
            clone.lastLoginPhoneNumber = this.lastLoginPhoneNumber;
            clone.lastGetCodeTimes = this.lastGetCodeTimes;
            // From here on the nested single records are the same objects the source holds; a
            // change made through clone.employeeTeam is a change to this.employeeTeam. DeepClone
            // replaces these shared objects with copies.
            clone.employeeTeam = this.employeeTeam;
            clone.league = this.league;
            clone.decorations = this.decorations;
            clone.dispatch = this.dispatch;
            clone.forge = this.forge;
            clone.achievementDatas = this.achievementDatas;
            clone.mainTarget = this.mainTarget;
            // Each list is a new List object, so adding or removing items in the clone leaves the
            // original list untouched, but the element objects are the same. List fields have no
            // setter, so each copy is followed by its Set_ call to save it. A null source list
            // is copied as an empty list.
            clone.heroesTeam = new List<int>(this.heroesTeam ?? new List<int>());
            clone.Set_heroesTeam();
            clone.heroesOwned = new List<GDEHeroData>(this.heroesOwned ?? new List<GDEHeroData>());
            clone.Set_heroesOwned();
            clone.relics = new List<GDERelicData>(this.relics ?? new List<GDERelicData>());
            clone.Set_relics();
            clone.targets = new List<GDETargetData>(this.targets ?? new List<GDETargetData>());
            clone.Set_targets();
            clone.employers = new List<GDEEmployerData>(this.employers ?? new List<GDEEmployerData>());
            clone.Set_employers();
            clone.armors = new List<GDEArmorData>(this.armors ?? new List<GDEArmorData>());
            clone.Set_armors();
            clone.stones = new List<GDEStoneData>(this.stones ?? new List<GDEStoneData>());
            clone.Set_stones();
            clone.handhelds = new List<GDEHandheldData>(this.handhelds ?? new List<GDEHandheldData>());
            clone.Set_handhelds();
            clone.materials = new List<GDERTMaterialData>(this.materials ?? new List<GDERTMaterialData>());
            clone.Set_materials();
            clone.potions = new List<GDEPotionData>(this.potions ?? new List<GDEPotionData>());
            clone.Set_potions();
            clone.goods = new List<GDEGoodData>(this.goods ?? new List<GDEGoodData>());
            clone.Set_goods();
            clone.npcs = new List<GDENpcData>(this.npcs ?? new List<GDENpcData>());
            clone.Set_npcs();
            clone.achievements = new List<GDEAchievementData>(this.achievements ?? new List<GDEAchievementData>());
            clone.Set_achievements();
            clone.jobs = new List<GDEJobsData>(this.jobs ?? new List<GDEJobsData>());
            clone.Set_jobs();
            clone.equipments = new List<GDEEquipmentData>(this.equipments ?? new List<GDEEquipmentData>());
            clone.Set_equipments();
            return clone;
        }
        
        /// <summary>
        /// Starts from ShallowClone, so scalars, strings and heroesTeam come from there. It then
        /// replaces each shared nested record with that record's own DeepClone and rebuilds each
        /// custom list from per-item DeepClone results. heroesTeam holds ints, so ShallowClone's
        /// copy is already independent and is kept. Every assignment and Set_ call writes under the
        /// clone's key, replacing the shallow values stored a moment earlier.
        /// </summary>
        public GDEPlayerData DeepClone()
        {
            GDEPlayerData clone = this.ShallowClone();
            // The setter stores the new copy with SetCustom under the clone's key. The source's
            // employeeTeam is dereferenced here without a check, so it must be non-null, and the
            // same holds for the six records after it.
            clone.employeeTeam = this.employeeTeam.DeepClone();
            clone.league = this.league.DeepClone();
            clone.decorations = this.decorations.DeepClone();
            clone.dispatch = this.dispatch.DeepClone();
            clone.forge = this.forge.DeepClone();
            clone.achievementDatas = this.achievementDatas.DeepClone();
            clone.mainTarget = this.mainTarget.DeepClone();
            // The list ShallowClone built is dropped in favour of a new one. A null source list
            // gives an empty list in the copy, as ShallowClone does, and an empty source gives an
            // empty copy.
            clone.heroesOwned = new List<GDEHeroData>();
            if(this.heroesOwned != null) {
                foreach(GDEHeroData data in this.heroesOwned)
                {
                    clone.heroesOwned.Add(data.DeepClone());
                }
            }
            // Set_ runs only after the loop because Add writes nothing by itself; the filled list
            // is stored in one call. Each list below follows this order.
            clone.Set_heroesOwned();
            clone.relics = new List<GDERelicData>();
            if(this.relics != null) {
                foreach(GDERelicData data in this.relics)
                {
                    clone.relics.Add(data.DeepClone());
                }
            }
            clone.Set_relics();
            clone.targets = new List<GDETargetData>();
            if(this.targets != null) {
                foreach(GDETargetData data in this.targets)
                {
                    clone.targets.Add(data.DeepClone());
                }
            }
            clone.Set_targets();
            clone.employers = new List<GDEEmployerData>();
            if(this.employers != null) {
                foreach(GDEEmployerData data in this.employers)
                {
                    clone.employers.Add(data.DeepClone());
                }
            }
            clone.Set_employers();
            clone.armors = new List<GDEArmorData>();
            if(this.armors != null) {
                foreach(GDEArmorData data in this.armors)
                {
                    clone.armors.Add(data.DeepClone());
                }
            }
            clone.Set_armors();
            clone.stones = new List<GDEStoneData>();
            if(this.stones != null) {
                foreach(GDEStoneData data in this.stones)
                {
                    clone.stones.Add(data.DeepClone());
                }
            }
            clone.Set_stones();
            clone.handhelds = new List<GDEHandheldData>();
            if(this.handhelds != null) {
                foreach(GDEHandheldData data in this.handhelds)
                {
                    clone.handhelds.Add(data.DeepClone());
                }
            }
            clone.Set_handhelds();
            clone.materials = new List<GDERTMaterialData>();
            if(this.materials != null) {
                foreach(GDERTMaterialData data in this.materials)
                {
                    clone.materials.Add(data.DeepClone());
                }
            }
            clone.Set_materials();
            clone.potions = new List<GDEPotionData>();
            if(this.potions != null) {
                foreach(GDEPotionData data in this.potions)
                {
                    clone.potions.Add(data.DeepClone());
                }
            }
            clone.Set_potions();
            clone.goods = new List<GDEGoodData>();
            if(this.goods != null) {
                foreach(GDEGoodData data in this.goods)
                {
                    clone.goods.Add(data.DeepClone());
                }
            }
            clone.Set_goods();
            clone.npcs = new List<GDENpcData>();
            if(this.npcs != null) {
                foreach(GDENpcData data in this.npcs)
                {
                    clone.npcs.Add(data.DeepClone());
                }
            }
            clone.Set_npcs();
            clone.achievements = new List<GDEAchievementData>();
            if(this.achievements != null) {
                foreach(GDEAchievementData data in this.achievements)
                {
                    clone.achievements.Add(data.DeepClone());
                }
            }
            clone.Set_achievements();
            clone.jobs = new List<GDEJobsData>();
            if(this.jobs != null) {
                foreach(GDEJobsData data in this.jobs)
                {
                    clone.jobs.Add(data.DeepClone());
                }
            }
            clone.Set_jobs();
            clone.equipments = new List<GDEEquipmentData>();
            if(this.equipments != null) {
                foreach(GDEEquipmentData data in this.equipments)
                {
                    clone.equipments.Add(data.DeepClone());
                }
            }
            clone.Set_equipments();
            return clone;
        }
        

		#region Reset Functions
		/// <summary>
		/// Restores this one stored value to its default in GDEDataManager, then fetches the whole
		/// stored dictionary for _key and reads the field from it into the backing field. The
		/// object thus matches the store, and no write goes back through the setter. Every scalar
		/// and string Reset_ method below uses these same steps.
		/// </summary>
		public void Reset_rareKnight1Owned()
		{
			GDEDataManager.ResetToDefault(_key, rareKnight1OwnedKey);
			Dictionary<string, object> dict;
			// The dictionary comes from the store after the reset, so the value read next is the
			// default and not the object's old state. The same Get-then-TryGet pair appears in
			// each Reset_ method.
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(rareKnight1OwnedKey, out this._rareKnight1Owned);
		}
		public void Reset_rareKnight2Owned()
		{
			GDEDataManager.ResetToDefault(_key, rareKnight2OwnedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(rareKnight2OwnedKey, out this._rareKnight2Owned);
		}
		public void Reset_rareKnight3Owned()
		{
			GDEDataManager.ResetToDefault(_key, rareKnight3OwnedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(rareKnight3OwnedKey, out this._rareKnight3Owned);
		}
		public void Reset_rareKnight4Owned()
		{
			GDEDataManager.ResetToDefault(_key, rareKnight4OwnedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(rareKnight4OwnedKey, out this._rareKnight4Owned);
		}
		public void Reset_rareKnight5Owned()
		{
			GDEDataManager.ResetToDefault(_key, rareKnight5OwnedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(rareKnight5OwnedKey, out this._rareKnight5Owned);
		}
		public void Reset_refreshMainTarget()
		{
			GDEDataManager.ResetToDefault(_key, refreshMainTargetKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(refreshMainTargetKey, out this._refreshMainTarget);
		}
		public void Reset_getShareReward()
		{
			GDEDataManager.ResetToDefault(_key, getShareRewardKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(getShareRewardKey, out this._getShareReward);
		}
		/// <summary>
		/// Example: with coin at 500 and a stored default of 0, ResetToDefault makes the stored
		/// coin 0 and TryGetInt sets _coin to 0; a later coin = 0 then makes no SetInt call because
		/// nothing changed.
		/// </summary>
		public void Reset_coin()
		{
			GDEDataManager.ResetToDefault(_key, coinKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(coinKey, out this._coin);
		}
		public void Reset_gem()
		{
			GDEDataManager.ResetToDefault(_key, gemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(gemKey, out this._gem);
		}
		public void Reset_dimension()
		{
			GDEDataManager.ResetToDefault(_key, dimensionKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(dimensionKey, out this._dimension);
		}
		public void Reset_maxPassLevel()
		{
			GDEDataManager.ResetToDefault(_key, maxPassLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxPassLevelKey, out this._maxPassLevel);
		}
		public void Reset_lastPassLevel()
		{
			GDEDataManager.ResetToDefault(_key, lastPassLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(lastPassLevelKey, out this._lastPassLevel);
		}
		/// <summary>
		/// The int list is only reread; unlike the custom lists it has no nested records to reset
		/// item by item.
		/// </summary>
		public void Reset_heroesTeam()
		{
			GDEDataManager.ResetToDefault(_key, heroesTeamKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetIntList(heroesTeamKey, out this.heroesTeam);
		}
		/// <summary>
		/// Resets the list key and rereads the list from the stored dictionary. It then asks
		/// GDEDataManager for the list again, handing the list just read as the third argument, and
		/// finally calls ResetAll on each item so each nested record resets its own values. The
		/// second read spells the key as "heroesOwned", which equals heroesOwnedKey, so the two
		/// must change together.
		/// </summary>
		public void Reset_heroesOwned()
		{
			GDEDataManager.ResetToDefault(_key, heroesOwnedKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(heroesOwnedKey, out this.heroesOwned);
			
			this.heroesOwned = GDEDataManager.GetCustomList(_key, "heroesOwned", this.heroesOwned);
			List<GDEHeroData> loopList = this.heroesOwned;
			// loopList is the same list object as the field, so each item reset here is an item
			// this record now holds.
			loopList.ForEach(x => x.ResetAll());
		}
		/// <summary>
		/// Same reset, reread, fetch and per-item ResetAll steps as Reset_heroesOwned; the string
		/// literal again has to match relicsKey.
		/// </summary>
		public void Reset_relics()
		{
			GDEDataManager.ResetToDefault(_key, relicsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(relicsKey, out this.relics);
			
			this.relics = GDEDataManager.GetCustomList(_key, "relics", this.relics);
			List<GDERelicData> loopList = this.relics;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_targets()
		{
			GDEDataManager.ResetToDefault(_key, targetsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(targetsKey, out this.targets);
			
			this.targets = GDEDataManager.GetCustomList(_key, "targets", this.targets);
			List<GDETargetData> loopList = this.targets;
			loopList.ForEach(x => x.ResetAll());
		}
		/// <summary>
		/// A nested single record is reset by rebuilding it. After the key is reset, the string
		/// stored under employeeTeamKey is read, a new object is built from it and assigned to the
		/// backing field without SetCustom, and that object's ResetAll resets its own values. The
		/// previous object is no longer the one this record holds.
		/// </summary>
		public void Reset_employeeTeam()
		{
			GDEDataManager.ResetToDefault(_key, employeeTeamKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guidemployeeTeam;
            dict.TryGetString(employeeTeamKey, out guidemployeeTeam);
            this._employeeTeam = new GDEEmployeeTeamData(guidemployeeTeam);
            // The getter returns the object built on the line above, so ResetAll runs on the new
            // object, not the one held before.
            employeeTeam.ResetAll();
		}
		/// <summary>
		/// Same rebuild-then-ResetAll steps as Reset_employeeTeam, applied to league.
		/// </summary>
		public void Reset_league()
		{
			GDEDataManager.ResetToDefault(_key, leagueKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guidleague;
            dict.TryGetString(leagueKey, out guidleague);
            this._league = new GDELeagueData(guidleague);
            league.ResetAll();
		}
		/// <summary>
		/// Same steps as Reset_heroesOwned for the employers list; the literal "employers" equals
		/// employersKey.
		/// </summary>
		public void Reset_employers()
		{
			GDEDataManager.ResetToDefault(_key, employersKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(employersKey, out this.employers);
			
			this.employers = GDEDataManager.GetCustomList(_key, "employers", this.employers);
			List<GDEEmployerData> loopList = this.employers;
			loopList.ForEach(x => x.ResetAll());
		}
		/// <summary>
		/// Same rebuild-then-ResetAll steps as Reset_employeeTeam, applied to decorations.
		/// </summary>
		public void Reset_decorations()
		{
			GDEDataManager.ResetToDefault(_key, decorationsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guiddecorations;
            dict.TryGetString(decorationsKey, out guiddecorations);
            this._decorations = new GDEDecorationData(guiddecorations);
            decorations.ResetAll();
		}
		public void Reset_dispatch()
		{
			GDEDataManager.ResetToDefault(_key, dispatchKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guiddispatch;
            dict.TryGetString(dispatchKey, out guiddispatch);
            this._dispatch = new GDEDispatchData(guiddispatch);
            dispatch.ResetAll();
		}
		public void Reset_forge()
		{
			GDEDataManager.ResetToDefault(_key, forgeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guidforge;
            dict.TryGetString(forgeKey, out guidforge);
            this._forge = new GDEForgeData(guidforge);
            forge.ResetAll();
		}
		/// <summary>
		/// Same steps as Reset_heroesOwned for the armors list; this pattern repeats for stones,
		/// handhelds, materials, potions, goods, npcs, achievements, jobs and equipments, each with
		/// its own literal key.
		/// </summary>
		public void Reset_armors()
		{
			GDEDataManager.ResetToDefault(_key, armorsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(armorsKey, out this.armors);
			
			this.armors = GDEDataManager.GetCustomList(_key, "armors", this.armors);
			List<GDEArmorData> loopList = this.armors;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_stones()
		{
			GDEDataManager.ResetToDefault(_key, stonesKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(stonesKey, out this.stones);
			
			this.stones = GDEDataManager.GetCustomList(_key, "stones", this.stones);
			List<GDEStoneData> loopList = this.stones;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_handhelds()
		{
			GDEDataManager.ResetToDefault(_key, handheldsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(handheldsKey, out this.handhelds);
			
			this.handhelds = GDEDataManager.GetCustomList(_key, "handhelds", this.handhelds);
			List<GDEHandheldData> loopList = this.handhelds;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_materials()
		{
			GDEDataManager.ResetToDefault(_key, materialsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(materialsKey, out this.materials);
			
			this.materials = GDEDataManager.GetCustomList(_key, "materials", this.materials);
			List<GDERTMaterialData> loopList = this.materials;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_potions()
		{
			GDEDataManager.ResetToDefault(_key, potionsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(potionsKey, out this.potions);
			
			this.potions = GDEDataManager.GetCustomList(_key, "potions", this.potions);
			List<GDEPotionData> loopList = this.potions;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_goods()
		{
			GDEDataManager.ResetToDefault(_key, goodsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(goodsKey, out this.goods);
			
			this.goods = GDEDataManager.GetCustomList(_key, "goods", this.goods);
			List<GDEGoodData> loopList = this.goods;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_npcs()
		{
			GDEDataManager.ResetToDefault(_key, npcsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(npcsKey, out this.npcs);
			
			this.npcs = GDEDataManager.GetCustomList(_key, "npcs", this.npcs);
			List<GDENpcData> loopList = this.npcs;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_achievements()
		{
			GDEDataManager.ResetToDefault(_key, achievementsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(achievementsKey, out this.achievements);
			
			this.achievements = GDEDataManager.GetCustomList(_key, "achievements", this.achievements);
			List<GDEAchievementData> loopList = this.achievements;
			loopList.ForEach(x => x.ResetAll());
		}
		/// <summary>
		/// achievementDatas is a single nested record, so it takes the rebuild path of
		/// Reset_employeeTeam, while the achievements list above takes the per-item path.
		/// </summary>
		public void Reset_achievementDatas()
		{
			GDEDataManager.ResetToDefault(_key, achievementDatasKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guidachievementDatas;
            dict.TryGetString(achievementDatasKey, out guidachievementDatas);
            this._achievementDatas = new GDEAchievementDataData(guidachievementDatas);
            achievementDatas.ResetAll();
		}
		/// <summary>
		/// Int reset following Reset_coin: the stored value goes back to its default and
		/// _handheldUnlockedNum is reread from the stored dictionary.
		/// </summary>
		public void Reset_handheldUnlockedNum()
		{
			GDEDataManager.ResetToDefault(_key, handheldUnlockedNumKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(handheldUnlockedNumKey, out this._handheldUnlockedNum);
		}
		public void Reset_potionUnlockedNum()
		{
			GDEDataManager.ResetToDefault(_key, potionUnlockedNumKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(potionUnlockedNumKey, out this._potionUnlockedNum);
		}
		public void Reset_materialUnlockedNum()
		{
			GDEDataManager.ResetToDefault(_key, materialUnlockedNumKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(materialUnlockedNumKey, out this._materialUnlockedNum);
		}
		public void Reset_armorUnlockedNum()
		{
			GDEDataManager.ResetToDefault(_key, armorUnlockedNumKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(armorUnlockedNumKey, out this._armorUnlockedNum);
		}
		public void Reset_stoneUnlockedNum()
		{
			GDEDataManager.ResetToDefault(_key, stoneUnlockedNumKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(stoneUnlockedNumKey, out this._stoneUnlockedNum);
		}
		public void Reset_AdsTicketNum()
		{
			GDEDataManager.ResetToDefault(_key, AdsTicketNumKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(AdsTicketNumKey, out this._AdsTicketNum);
		}
		public void Reset_onlineTime()
		{
			GDEDataManager.ResetToDefault(_key, onlineTimeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(onlineTimeKey, out this._onlineTime);
		}
		public void Reset_elfStone()
		{
			GDEDataManager.ResetToDefault(_key, elfStoneKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(elfStoneKey, out this._elfStone);
		}
		public void Reset_addHpPerc()
		{
			GDEDataManager.ResetToDefault(_key, addHpPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(addHpPercKey, out this._addHpPerc);
		}
		public void Reset_addStrPerc()
		{
			GDEDataManager.ResetToDefault(_key, addStrPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(addStrPercKey, out this._addStrPerc);
		}
		public void Reset_addMpPerc()
		{
			GDEDataManager.ResetToDefault(_key, addMpPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(addMpPercKey, out this._addMpPerc);
		}
		public void Reset_addMgDmgPerc()
		{
			GDEDataManager.ResetToDefault(_key, addMgDmgPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(addMgDmgPercKey, out this._addMgDmgPerc);
		}
		public void Reset_addGoldPerc()
		{
			GDEDataManager.ResetToDefault(_key, addGoldPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(addGoldPercKey, out this._addGoldPerc);
		}
		public void Reset_jobs()
		{
			GDEDataManager.ResetToDefault(_key, jobsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(jobsKey, out this.jobs);
			
			this.jobs = GDEDataManager.GetCustomList(_key, "jobs", this.jobs);
			List<GDEJobsData> loopList = this.jobs;
			loopList.ForEach(x => x.ResetAll());
		}
		/// <summary>
		/// Strings follow the scalar pattern. TryGetString always assigns its out parameter, so
		/// _kingdomName takes whatever that call gives back, even when the dictionary lacks the
		/// key.
		/// </summary>
		public void Reset_kingdomName()
		{
			GDEDataManager.ResetToDefault(_key, kingdomNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(kingdomNameKey, out this._kingdomName);
		}
		public void Reset_n_coin()
		{
			GDEDataManager.ResetToDefault(_key, n_coinKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_coinKey, out this._n_coin);
		}
		public void Reset_n_gem()
		{
			GDEDataManager.ResetToDefault(_key, n_gemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_gemKey, out this._n_gem);
		}
		public void Reset_n_elfStone()
		{
			GDEDataManager.ResetToDefault(_key, n_elfStoneKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_elfStoneKey, out this._n_elfStone);
		}
		public void Reset_n_addHpPerc()
		{
			GDEDataManager.ResetToDefault(_key, n_addHpPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_addHpPercKey, out this._n_addHpPerc);
		}
		public void Reset_n_addStrPerc()
		{
			GDEDataManager.ResetToDefault(_key, n_addStrPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_addStrPercKey, out this._n_addStrPerc);
		}
		public void Reset_n_addMpPerc()
		{
			GDEDataManager.ResetToDefault(_key, n_addMpPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_addMpPercKey, out this._n_addMpPerc);
		}
		public void Reset_n_addMgDmgPerc()
		{
			GDEDataManager.ResetToDefault(_key, n_addMgDmgPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_addMgDmgPercKey, out this._n_addMgDmgPerc);
		}
		public void Reset_n_addGoldPerc()
		{
			GDEDataManager.ResetToDefault(_key, n_addGoldPercKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_addGoldPercKey, out this._n_addGoldPerc);
		}
		public void Reset_equipments()
		{
			GDEDataManager.ResetToDefault(_key, equipmentsKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(equipmentsKey, out this.equipments);
			
			this.equipments = GDEDataManager.GetCustomList(_key, "equipments", this.equipments);
			List<GDEEquipmentData> loopList = this.equipments;
			loopList.ForEach(x => x.ResetAll());
		}
		public void Reset_maxHutPassLevel()
		{
			GDEDataManager.ResetToDefault(_key, maxHutPassLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxHutPassLevelKey, out this._maxHutPassLevel);
		}
		public void Reset_maxMountainPassLv()
		{
			GDEDataManager.ResetToDefault(_key, maxMountainPassLvKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxMountainPassLvKey, out this._maxMountainPassLv);
		}
		public void Reset_newBestLevel()
		{
			GDEDataManager.ResetToDefault(_key, newBestLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(newBestLevelKey, out this._newBestLevel);
		}
		/// <summary>
		/// String reset following Reset_kingdomName.
		/// </summary>
		public void Reset_lastLoginPhoneNumber()
		{
			GDEDataManager.ResetToDefault(_key, lastLoginPhoneNumberKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(lastLoginPhoneNumberKey, out this._lastLoginPhoneNumber);
		}
		public void Reset_getCodeTimes()
		{
			GDEDataManager.ResetToDefault(_key, getCodeTimesKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(getCodeTimesKey, out this._getCodeTimes);
		}
		public void Reset_lastGetCodeTimes()
		{
			GDEDataManager.ResetToDefault(_key, lastGetCodeTimesKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(lastGetCodeTimesKey, out this._lastGetCodeTimes);
		}
		public void Reset_mainTargetID()
		{
			GDEDataManager.ResetToDefault(_key, mainTargetIDKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(mainTargetIDKey, out this._mainTargetID);
		}
		/// <summary>
		/// Rebuilds mainTarget from the string stored under mainTargetKey and resets it. Only
		/// mainTargetKey is reset, so the targets list and mainTargetID keep their values.
		/// </summary>
		public void Reset_mainTarget()
		{
			GDEDataManager.ResetToDefault(_key, mainTargetKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string guidmainTarget;
            dict.TryGetString(mainTargetKey, out guidmainTarget);
            this._mainTarget = new GDETargetData(guidmainTarget);
            mainTarget.ResetAll();
		}
		#endregion
		
		#region ResetAll
		/// <summary>
		/// Resets all the properties in GDEPlayerData to their default values, as 
		/// defined in your GameDataEditor settings.
		/// </summary>
		public void ResetAll()
		{
			// Stage one resets every key this class declares in the store only, scalars, strings,
			// nested records and lists alike. The in-memory fields still hold their old values
			// until the reload at the end.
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
			
			// Stage two rebuilds each nested single record and list and calls ResetAll on its
			// items, so defaults reach nested data as well. Each of these calls resets its own key
			// once more, which is already at its default after stage one.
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
			
            // Stage three reloads the whole record from the reset store: LoadFromDict reads every
            // field from dict and then calls LoadFromSavedData, building new nested objects from
            // the stored strings, so the objects made in stage two are replaced. If Get leaves
            // dict null, LoadFromDict uses LoadFromSavedData alone.
            Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
		#endregion

		/// <summary>
		/// Each key string is both the entry name in SaveToDict and LoadFromDict and the field name
		/// passed to GDEDataManager. Changing one moves where that value is stored, and values
		/// saved under the old string are no longer read. Each key equals its property's name.
		/// </summary>
		private static string rareKnight1OwnedKey = "rareKnight1Owned";
		private static string rareKnight2OwnedKey = "rareKnight2Owned";
		private static string rareKnight3OwnedKey = "rareKnight3Owned";
		private static string rareKnight4OwnedKey = "rareKnight4Owned";
		private static string rareKnight5OwnedKey = "rareKnight5Owned";
		private static string refreshMainTargetKey = "refreshMainTarget";
		private static string getShareRewardKey = "getShareReward";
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
		/// <summary>
		/// Keys of the nested single records; under each one LoadFromDict expects a string from
		/// which the record is constructed.
		/// </summary>
		private static string employeeTeamKey = "employeeTeam";
		private static string leagueKey = "league";
		private static string decorationsKey = "decorations";
		private static string dispatchKey = "dispatch";
		private static string forgeKey = "forge";
		private static string achievementDatasKey = "achievementDatas";
		private static string mainTargetKey = "mainTarget";
		/// <summary>
		/// heroesTeam is the only list key read and written as an int list; the keys after it hold
		/// lists of nested records.
		/// </summary>
		private static string heroesTeamKey = "heroesTeam";
		/// <summary>
		/// The list Reset_ methods also spell these names as string literals, for example
		/// "heroesOwned" in Reset_heroesOwned, so a change here has to be made there too.
		/// </summary>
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
	}
}
