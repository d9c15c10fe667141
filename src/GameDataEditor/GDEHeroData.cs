/*
 * Holds one hero record: thirteen ints, eight strings and five equipment slots, each slot a
 * GDEEquipmentData object, all stored in GDEDataManager under the key given at construction.
 * Setters write one changed field through SetInt, SetString or SetCustom, while the load methods
 * fill the private fields directly and write nothing back. LoadFromDict reads a dictionary, builds
 * slot objects from the key strings it holds, and then always calls LoadFromSavedData, so the
 * manager's Get calls set the final values. DeepClone and the slot resets also act on each slot's
 * own record.
 */
using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 勇士数据

namespace GameDataEditor
{
    /// <summary>
    /// Saved record for one owned knight. The ints exp, fightForce and the potion bonuses are the
    /// older forms of the n_ strings; the five equiped fields each hold the key of a GDEEquipmentData
    /// record, the knight's slot.
    /// </summary>
    public class GDEHeroData : IGDEData
    {
		// Property keys
		private static string idKey = "id";
		/// <summary>
		/// These names are the field names in saved data and in SaveToDict. Renaming one leaves
		/// values saved under the old name unread.
		/// </summary>
		private static string indexKey = "index";
		private static string lvKey = "lv";
		private static string hashCodeKey = "hashCode";
		private static string stateKey = "state";
		private static string starNumUpgradeTimesKey = "starNumUpgradeTimes";
		private static string expKey = "exp";
		private static string fightForceKey = "fightForce";
		private static string hpPotionAddKey = "hpPotionAdd";
		private static string strPotionAddKey = "strPotionAdd";
		private static string defPotionAddKey = "defPotionAdd";
		private static string mpPotionAddKey = "mpPotionAdd";
		private static string mgDamagePotionAddKey = "mgDamagePotionAdd";
		private static string nameKey = "name";
		/// <summary>
		/// The n_ keys are separate entries from the int keys of similar name, such as exp; nothing
		/// in this class converts one into the other.
		/// </summary>
		private static string n_expKey = "n_exp";
		private static string n_fightForceKey = "n_fightForce";
		private static string n_hpPotionAddKey = "n_hpPotionAdd";
		private static string n_strPotionAddKey = "n_strPotionAdd";
		private static string n_defPotionAddKey = "n_defPotionAdd";
		private static string n_mpPotionAddKey = "n_mpPotionAdd";
		private static string n_mgDamagePotionAddKey = "n_mgDamagePotionAdd";
		/// <summary>
		/// Each of these keys stores one equipment slot; LoadFromDict reads it back as a string and
		/// builds the slot object from that string.
		/// </summary>
		private static string equipedArmorKey = "equipedArmor";
		private static string equipedMasterHandKey = "equipedMasterHand";
		private static string equipedSlaveHandKey = "equipedSlaveHand";
		private static string equipedStone1Key = "equipedStone1";
		private static string equipedStone2Key = "equipedStone2";


		// Member variables
		private int _id;
		private int _index;
		private int _lv;
		private int _hashCode;
		private int _state;
		private int _starNumUpgradeTimes;
		private int _exp;
		private int _fightForce;
		private int _hpPotionAdd;
		private int _strPotionAdd;
		private int _defPotionAdd;
		private int _mpPotionAdd;
		private int _mgDamagePotionAdd;
		/// <summary>
		/// The string fields start as null on a new object until a load or a setter fills them.
		/// </summary>
		private string _name;
		private string _n_exp;
		private string _n_fightForce;
		private string _n_hpPotionAdd;
		private string _n_strPotionAdd;
		private string _n_defPotionAdd;
		private string _n_mpPotionAdd;
		private string _n_mgDamagePotionAdd;
		/// <summary>
		/// These hold whole GDEEquipmentData objects, not keys. After a load they are the objects
		/// built in LoadFromDict or returned by GetCustom in LoadFromSavedData.
		/// </summary>
		private GDEEquipmentData _equipedArmor;
		private GDEEquipmentData _equipedMasterHand;
		private GDEEquipmentData _equipedSlaveHand;
		private GDEEquipmentData _equipedStone1;
		private GDEEquipmentData _equipedStone2;


		// Constructor
		public GDEHeroData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public int id
		{
			get { return _id; }
			set
			{
				// As in every setter here, an equal value causes no write, so assigning the
				// current value does not touch the manager.
				if (_id != value)
				{
					_id = value;
					GDEDataManager.SetInt(_key, idKey, _id);
				}
			}
		}
		public int index
		{
			get { return _index; }
			set
			{
				if (_index != value)
				{
					_index = value;
					GDEDataManager.SetInt(_key, indexKey, _index);
				}
			}
		}
		public int lv
		{
			get { return _lv; }
			set
			{
				if (_lv != value)
				{
					_lv = value;
					GDEDataManager.SetInt(_key, lvKey, _lv);
				}
			}
		}
		public int hashCode
		{
			get { return _hashCode; }
			set
			{
				if (_hashCode != value)
				{
					_hashCode = value;
					GDEDataManager.SetInt(_key, hashCodeKey, _hashCode);
				}
			}
		}
		public int state
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					GDEDataManager.SetInt(_key, stateKey, _state);
				}
			}
		}
		public int starNumUpgradeTimes
		{
			get { return _starNumUpgradeTimes; }
			set
			{
				if (_starNumUpgradeTimes != value)
				{
					_starNumUpgradeTimes = value;
					GDEDataManager.SetInt(_key, starNumUpgradeTimesKey, _starNumUpgradeTimes);
				}
			}
		}
		public int exp
		{
			get { return _exp; }
			set
			{
				if (_exp != value)
				{
					_exp = value;
					GDEDataManager.SetInt(_key, expKey, _exp);
				}
			}
		}
		public int fightForce
		{
			get { return _fightForce; }
			set
			{
				if (_fightForce != value)
				{
					_fightForce = value;
					GDEDataManager.SetInt(_key, fightForceKey, _fightForce);
				}
			}
		}
		public int hpPotionAdd
		{
			get { return _hpPotionAdd; }
			set
			{
				if (_hpPotionAdd != value)
				{
					_hpPotionAdd = value;
					GDEDataManager.SetInt(_key, hpPotionAddKey, _hpPotionAdd);
				}
			}
		}
		public int strPotionAdd
		{
			get { return _strPotionAdd; }
			set
			{
				if (_strPotionAdd != value)
				{
					_strPotionAdd = value;
					GDEDataManager.SetInt(_key, strPotionAddKey, _strPotionAdd);
				}
			}
		}
		public int defPotionAdd
		{
			get { return _defPotionAdd; }
			set
			{
				if (_defPotionAdd != value)
				{
					_defPotionAdd = value;
					GDEDataManager.SetInt(_key, defPotionAddKey, _defPotionAdd);
				}
			}
		}
		public int mpPotionAdd
		{
			get { return _mpPotionAdd; }
			set
			{
				if (_mpPotionAdd != value)
				{
					_mpPotionAdd = value;
					GDEDataManager.SetInt(_key, mpPotionAddKey, _mpPotionAdd);
				}
			}
		}
		public int mgDamagePotionAdd
		{
			get { return _mgDamagePotionAdd; }
			set
			{
				if (_mgDamagePotionAdd != value)
				{
					_mgDamagePotionAdd = value;
					GDEDataManager.SetInt(_key, mgDamagePotionAddKey, _mgDamagePotionAdd);
				}
			}
		}
		public string name
		{
			get { return _name; }
			set
			{
				// For strings, != compares content, so assigning an equal string held in another
				// instance writes nothing.
				if (_name != value)
				{
					_name = value;
					GDEDataManager.SetString(_key, nameKey, _name);
				}
			}
		}
		public string n_exp
		{
			get { return _n_exp; }
			set
			{
				if (_n_exp != value)
				{
					_n_exp = value;
					GDEDataManager.SetString(_key, n_expKey, _n_exp);
				}
			}
		}
		public string n_fightForce
		{
			get { return _n_fightForce; }
			set
			{
				if (_n_fightForce != value)
				{
					_n_fightForce = value;
					GDEDataManager.SetString(_key, n_fightForceKey, _n_fightForce);
				}
			}
		}
		public string n_hpPotionAdd
		{
			get { return _n_hpPotionAdd; }
			set
			{
				if (_n_hpPotionAdd != value)
				{
					_n_hpPotionAdd = value;
					GDEDataManager.SetString(_key, n_hpPotionAddKey, _n_hpPotionAdd);
				}
			}
		}
		public string n_strPotionAdd
		{
			get { return _n_strPotionAdd; }
			set
			{
				if (_n_strPotionAdd != value)
				{
					_n_strPotionAdd = value;
					GDEDataManager.SetString(_key, n_strPotionAddKey, _n_strPotionAdd);
				}
			}
		}
		public string n_defPotionAdd
		{
			get { return _n_defPotionAdd; }
			set
			{
				if (_n_defPotionAdd != value)
				{
					_n_defPotionAdd = value;
					GDEDataManager.SetString(_key, n_defPotionAddKey, _n_defPotionAdd);
				}
			}
		}
		public string n_mpPotionAdd
		{
			get { return _n_mpPotionAdd; }
			set
			{
				if (_n_mpPotionAdd != value)
				{
					_n_mpPotionAdd = value;
					GDEDataManager.SetString(_key, n_mpPotionAddKey, _n_mpPotionAdd);
				}
			}
		}
		public string n_mgDamagePotionAdd
		{
			get { return _n_mgDamagePotionAdd; }
			set
			{
				if (_n_mgDamagePotionAdd != value)
				{
					_n_mgDamagePotionAdd = value;
					GDEDataManager.SetString(_key, n_mgDamagePotionAddKey, _n_mgDamagePotionAdd);
				}
			}
		}
		public GDEEquipmentData equipedArmor
		{
			get { return _equipedArmor; }
			set
			{
				// A changed slot, null included, is passed whole to SetCustom under this record's
				// key.
				if (_equipedArmor != value)
				{
					_equipedArmor = value;
					GDEDataManager.SetCustom<GDEEquipmentData>(_key, equipedArmorKey, _equipedArmor);
				}
			}
		}
		public GDEEquipmentData equipedMasterHand
		{
			get { return _equipedMasterHand; }
			set
			{
				if (_equipedMasterHand != value)
				{
					_equipedMasterHand = value;
					GDEDataManager.SetCustom<GDEEquipmentData>(_key, equipedMasterHandKey, _equipedMasterHand);
				}
			}
		}
		public GDEEquipmentData equipedSlaveHand
		{
			get { return _equipedSlaveHand; }
			set
			{
				if (_equipedSlaveHand != value)
				{
					_equipedSlaveHand = value;
					GDEDataManager.SetCustom<GDEEquipmentData>(_key, equipedSlaveHandKey, _equipedSlaveHand);
				}
			}
		}
		public GDEEquipmentData equipedStone1
		{
			get { return _equipedStone1; }
			set
			{
				if (_equipedStone1 != value)
				{
					_equipedStone1 = value;
					GDEDataManager.SetCustom<GDEEquipmentData>(_key, equipedStone1Key, _equipedStone1);
				}
			}
		}
		public GDEEquipmentData equipedStone2
		{
			get { return _equipedStone2; }
			set
			{
				if (_equipedStone2 != value)
				{
					_equipedStone2 = value;
					GDEDataManager.SetCustom<GDEEquipmentData>(_key, equipedStone2Key, _equipedStone2);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			// The fixed "_gdeSchema" entry names the table these values belong to; every field is
			// merged in after it under its own key.
			genDict.Add("_gdeSchema", "Hero");
			genDict.Merge(true, id.ToGDEDict(idKey));
			genDict.Merge(true, index.ToGDEDict(indexKey));
			genDict.Merge(true, lv.ToGDEDict(lvKey));
			genDict.Merge(true, hashCode.ToGDEDict(hashCodeKey));
			genDict.Merge(true, state.ToGDEDict(stateKey));
			genDict.Merge(true, starNumUpgradeTimes.ToGDEDict(starNumUpgradeTimesKey));
			genDict.Merge(true, exp.ToGDEDict(expKey));
			genDict.Merge(true, fightForce.ToGDEDict(fightForceKey));
			genDict.Merge(true, hpPotionAdd.ToGDEDict(hpPotionAddKey));
			genDict.Merge(true, strPotionAdd.ToGDEDict(strPotionAddKey));
			genDict.Merge(true, defPotionAdd.ToGDEDict(defPotionAddKey));
			genDict.Merge(true, mpPotionAdd.ToGDEDict(mpPotionAddKey));
			genDict.Merge(true, mgDamagePotionAdd.ToGDEDict(mgDamagePotionAddKey));
			genDict.Merge(true, name.ToGDEDict(nameKey));
			genDict.Merge(true, n_exp.ToGDEDict(n_expKey));
			genDict.Merge(true, n_fightForce.ToGDEDict(n_fightForceKey));
			genDict.Merge(true, n_hpPotionAdd.ToGDEDict(n_hpPotionAddKey));
			genDict.Merge(true, n_strPotionAdd.ToGDEDict(n_strPotionAddKey));
			genDict.Merge(true, n_defPotionAdd.ToGDEDict(n_defPotionAddKey));
			genDict.Merge(true, n_mpPotionAdd.ToGDEDict(n_mpPotionAddKey));
			genDict.Merge(true, n_mgDamagePotionAdd.ToGDEDict(n_mgDamagePotionAddKey));
			// The slots go through the generic ToGDEDict overload for GDEEquipmentData, unlike the
			// int and string fields above.
			genDict.Merge(true, equipedArmor.ToGDEDict<GDEEquipmentData>(equipedArmorKey));
			genDict.Merge(true, equipedMasterHand.ToGDEDict<GDEEquipmentData>(equipedMasterHandKey));
			genDict.Merge(true, equipedSlaveHand.ToGDEDict<GDEEquipmentData>(equipedSlaveHandKey));
			genDict.Merge(true, equipedStone1.ToGDEDict<GDEEquipmentData>(equipedStone1Key));
			genDict.Merge(true, equipedStone2.ToGDEDict<GDEEquipmentData>(equipedStone2Key));
			return genDict;
		}

		// Update internal lists related to custom properties
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
			// Each slot that is set is passed to UpdateItem and then asked to update its own
			// custom items, so the update reaches nested equipment data. Slots holding null are
			// skipped.
			if (equipedArmor != null)
			{
				GDEDataManager.UpdateItem(equipedArmor, rebuildKeyList);
				equipedArmor.UpdateCustomItems(rebuildKeyList);
			}
			if (equipedMasterHand != null)
			{
				GDEDataManager.UpdateItem(equipedMasterHand, rebuildKeyList);
				equipedMasterHand.UpdateCustomItems(rebuildKeyList);
			}
			if (equipedSlaveHand != null)
			{
				GDEDataManager.UpdateItem(equipedSlaveHand, rebuildKeyList);
				equipedSlaveHand.UpdateCustomItems(rebuildKeyList);
			}
			if (equipedStone1 != null)
			{
				GDEDataManager.UpdateItem(equipedStone1, rebuildKeyList);
				equipedStone1.UpdateCustomItems(rebuildKeyList);
			}
			if (equipedStone2 != null)
			{
				GDEDataManager.UpdateItem(equipedStone2, rebuildKeyList);
				equipedStone2.UpdateCustomItems(rebuildKeyList);
			}
		}

		// Load data from @dict, then sync with saved data
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			// _key is set before either branch, so both branches load under the new key.
			_key = dataKey;
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			// An out argument is always assigned, so a field whose key is missing from dict is
			// still overwritten by these calls.
			dict.TryGetInt(idKey, out _id);
			dict.TryGetInt(indexKey, out _index);
			dict.TryGetInt(lvKey, out _lv);
			dict.TryGetInt(hashCodeKey, out _hashCode);
			dict.TryGetInt(stateKey, out _state);
			dict.TryGetInt(starNumUpgradeTimesKey, out _starNumUpgradeTimes);
			dict.TryGetInt(expKey, out _exp);
			dict.TryGetInt(fightForceKey, out _fightForce);
			dict.TryGetInt(hpPotionAddKey, out _hpPotionAdd);
			dict.TryGetInt(strPotionAddKey, out _strPotionAdd);
			dict.TryGetInt(defPotionAddKey, out _defPotionAdd);
			dict.TryGetInt(mpPotionAddKey, out _mpPotionAdd);
			dict.TryGetInt(mgDamagePotionAddKey, out _mgDamagePotionAdd);
			dict.TryGetString(nameKey, out _name);
			dict.TryGetString(n_expKey, out _n_exp);
			dict.TryGetString(n_fightForceKey, out _n_fightForce);
			dict.TryGetString(n_hpPotionAddKey, out _n_hpPotionAdd);
			dict.TryGetString(n_strPotionAddKey, out _n_strPotionAdd);
			dict.TryGetString(n_defPotionAddKey, out _n_defPotionAdd);
			dict.TryGetString(n_mpPotionAddKey, out _n_mpPotionAdd);
			dict.TryGetString(n_mgDamagePotionAddKey, out _n_mgDamagePotionAdd);
			// Each slot's key string is read from dict into a local, and a new GDEEquipmentData is
			// built from it.
			string n_equipedArmorKey;
			dict.TryGetString(equipedArmorKey, out n_equipedArmorKey);
			// A new slot object is built on every load, even when the key is absent from dict, so
			// slot objects held from an earlier load are no longer this record's slots.
			_equipedArmor = new GDEEquipmentData(n_equipedArmorKey);
			string n_equipedMasterHandKey;
			dict.TryGetString(equipedMasterHandKey, out n_equipedMasterHandKey);
			_equipedMasterHand = new GDEEquipmentData(n_equipedMasterHandKey);
			string n_equipedSlaveHandKey;
			dict.TryGetString(equipedSlaveHandKey, out n_equipedSlaveHandKey);
			_equipedSlaveHand = new GDEEquipmentData(n_equipedSlaveHandKey);
			string n_equipedStone1Key;
			dict.TryGetString(equipedStone1Key, out n_equipedStone1Key);
			_equipedStone1 = new GDEEquipmentData(n_equipedStone1Key);
			string n_equipedStone2Key;
			dict.TryGetString(equipedStone2Key, out n_equipedStone2Key);
			_equipedStone2 = new GDEEquipmentData(n_equipedStone2Key);
			// This must stay last. Each Get call receives the value just read from dict, and
			// GetCustom receives the slot objects built above.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_id = GDEDataManager.GetInt(_key, idKey, _id);
			_index = GDEDataManager.GetInt(_key, indexKey, _index);
			_lv = GDEDataManager.GetInt(_key, lvKey, _lv);
			_hashCode = GDEDataManager.GetInt(_key, hashCodeKey, _hashCode);
			_state = GDEDataManager.GetInt(_key, stateKey, _state);
			_starNumUpgradeTimes = GDEDataManager.GetInt(_key, starNumUpgradeTimesKey, _starNumUpgradeTimes);
			_exp = GDEDataManager.GetInt(_key, expKey, _exp);
			_fightForce = GDEDataManager.GetInt(_key, fightForceKey, _fightForce);
			_hpPotionAdd = GDEDataManager.GetInt(_key, hpPotionAddKey, _hpPotionAdd);
			_strPotionAdd = GDEDataManager.GetInt(_key, strPotionAddKey, _strPotionAdd);
			_defPotionAdd = GDEDataManager.GetInt(_key, defPotionAddKey, _defPotionAdd);
			_mpPotionAdd = GDEDataManager.GetInt(_key, mpPotionAddKey, _mpPotionAdd);
			_mgDamagePotionAdd = GDEDataManager.GetInt(_key, mgDamagePotionAddKey, _mgDamagePotionAdd);
			_name = GDEDataManager.GetString(_key, nameKey, _name);
			_n_exp = GDEDataManager.GetString(_key, n_expKey, _n_exp);
			_n_fightForce = GDEDataManager.GetString(_key, n_fightForceKey, _n_fightForce);
			_n_hpPotionAdd = GDEDataManager.GetString(_key, n_hpPotionAddKey, _n_hpPotionAdd);
			_n_strPotionAdd = GDEDataManager.GetString(_key, n_strPotionAddKey, _n_strPotionAdd);
			_n_defPotionAdd = GDEDataManager.GetString(_key, n_defPotionAddKey, _n_defPotionAdd);
			_n_mpPotionAdd = GDEDataManager.GetString(_key, n_mpPotionAddKey, _n_mpPotionAdd);
			_n_mgDamagePotionAdd = GDEDataManager.GetString(_key, n_mgDamagePotionAddKey, _n_mgDamagePotionAdd);
			// GetCustom receives the slot object already in the field, whether it was built in
			// LoadFromDict or set earlier, and its result replaces that field.
			_equipedArmor = GDEDataManager.GetCustom<GDEEquipmentData>(_key, equipedArmorKey, _equipedArmor);
			_equipedMasterHand = GDEDataManager.GetCustom<GDEEquipmentData>(_key, equipedMasterHandKey, _equipedMasterHand);
			_equipedSlaveHand = GDEDataManager.GetCustom<GDEEquipmentData>(_key, equipedSlaveHandKey, _equipedSlaveHand);
			_equipedStone1 = GDEDataManager.GetCustom<GDEEquipmentData>(_key, equipedStone1Key, _equipedStone1);
			_equipedStone2 = GDEDataManager.GetCustom<GDEEquipmentData>(_key, equipedStone2Key, _equipedStone2);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEHeroData ShallowClone()
		{
			string dataKey;
			// A new Guid makes the copy its own store entry instead of another name for this one.
			dataKey = System.Guid.NewGuid().ToString();

			GDEHeroData newData = new GDEHeroData(dataKey);
			// Copying through the setters writes to the new key only the fields that differ from
			// the new object's starting values, such as ints other than 0 or strings other than
			// null.
			newData.id = this.id;
			newData.index = this.index;
			newData.lv = this.lv;
			newData.hashCode = this.hashCode;
			newData.state = this.state;
			newData.starNumUpgradeTimes = this.starNumUpgradeTimes;
			newData.exp = this.exp;
			newData.fightForce = this.fightForce;
			newData.hpPotionAdd = this.hpPotionAdd;
			newData.strPotionAdd = this.strPotionAdd;
			newData.defPotionAdd = this.defPotionAdd;
			newData.mpPotionAdd = this.mpPotionAdd;
			newData.mgDamagePotionAdd = this.mgDamagePotionAdd;
			newData.name = this.name;
			newData.n_exp = this.n_exp;
			newData.n_fightForce = this.n_fightForce;
			newData.n_hpPotionAdd = this.n_hpPotionAdd;
			newData.n_strPotionAdd = this.n_strPotionAdd;
			newData.n_defPotionAdd = this.n_defPotionAdd;
			newData.n_mpPotionAdd = this.n_mpPotionAdd;
			newData.n_mgDamagePotionAdd = this.n_mgDamagePotionAdd;
			// The copy's slots point to the same GDEEquipmentData objects as this record's slots,
			// so a change made through either one shows in both.
			newData.equipedArmor = this.equipedArmor;
			newData.equipedMasterHand = this.equipedMasterHand;
			newData.equipedSlaveHand = this.equipedSlaveHand;
			newData.equipedStone1 = this.equipedStone1;
			newData.equipedStone2 = this.equipedStone2;
			return newData;
		}
		public GDEHeroData DeepClone()
		{
			// The shallow copy is made first, so its scalar fields are already written before its
			// slots are replaced.
			GDEHeroData newData = this.ShallowClone() as GDEHeroData;
			// Each slot that is set is replaced with that slot's own DeepClone through the setter,
			// which writes the new object under the copy's key. Slots holding null keep the shared
			// null.
			if (equipedArmor != null)
				newData.equipedArmor = equipedArmor.DeepClone();
			if (equipedMasterHand != null)
				newData.equipedMasterHand = equipedMasterHand.DeepClone();
			if (equipedSlaveHand != null)
				newData.equipedSlaveHand = equipedSlaveHand.DeepClone();
			if (equipedStone1 != null)
				newData.equipedStone1 = equipedStone1.DeepClone();
			if (equipedStone2 != null)
				newData.equipedStone2 = equipedStone2.DeepClone();

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_id()
		{
			// After the manager resets the entry, the value is read back from the record's
			// dictionary straight into the field, so the setter does not write the default again.
			GDEDataManager.ResetToDefault(_key, idKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(idKey, out _id);
		}
		public void Reset_index()
		{
			GDEDataManager.ResetToDefault(_key, indexKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(indexKey, out _index);
		}
		public void Reset_lv()
		{
			GDEDataManager.ResetToDefault(_key, lvKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(lvKey, out _lv);
		}
		public void Reset_hashCode()
		{
			GDEDataManager.ResetToDefault(_key, hashCodeKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(hashCodeKey, out _hashCode);
		}
		public void Reset_state()
		{
			GDEDataManager.ResetToDefault(_key, stateKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(stateKey, out _state);
		}
		public void Reset_starNumUpgradeTimes()
		{
			GDEDataManager.ResetToDefault(_key, starNumUpgradeTimesKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(starNumUpgradeTimesKey, out _starNumUpgradeTimes);
		}
		public void Reset_exp()
		{
			GDEDataManager.ResetToDefault(_key, expKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(expKey, out _exp);
		}
		public void Reset_fightForce()
		{
			GDEDataManager.ResetToDefault(_key, fightForceKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(fightForceKey, out _fightForce);
		}
		public void Reset_hpPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, hpPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(hpPotionAddKey, out _hpPotionAdd);
		}
		public void Reset_strPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, strPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(strPotionAddKey, out _strPotionAdd);
		}
		public void Reset_defPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, defPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(defPotionAddKey, out _defPotionAdd);
		}
		public void Reset_mpPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, mpPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(mpPotionAddKey, out _mpPotionAdd);
		}
		public void Reset_mgDamagePotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, mgDamagePotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(mgDamagePotionAddKey, out _mgDamagePotionAdd);
		}
		public void Reset_name()
		{
			GDEDataManager.ResetToDefault(_key, nameKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			// String resets follow the int pattern with TryGetString.
			genDict.TryGetString(nameKey, out _name);
		}
		public void Reset_n_exp()
		{
			GDEDataManager.ResetToDefault(_key, n_expKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_expKey, out _n_exp);
		}
		public void Reset_n_fightForce()
		{
			GDEDataManager.ResetToDefault(_key, n_fightForceKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_fightForceKey, out _n_fightForce);
		}
		public void Reset_n_hpPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, n_hpPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_hpPotionAddKey, out _n_hpPotionAdd);
		}
		public void Reset_n_strPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, n_strPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_strPotionAddKey, out _n_strPotionAdd);
		}
		public void Reset_n_defPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, n_defPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_defPotionAddKey, out _n_defPotionAdd);
		}
		public void Reset_n_mpPotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, n_mpPotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_mpPotionAddKey, out _n_mpPotionAdd);
		}
		public void Reset_n_mgDamagePotionAdd()
		{
			GDEDataManager.ResetToDefault(_key, n_mgDamagePotionAddKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_mgDamagePotionAddKey, out _n_mgDamagePotionAdd);
		}
		public void Reset_equipedArmor()
		{
			// Resetting a slot resets two things: this record's entry for the slot, and the
			// equipment record that the reset entry names.
			GDEDataManager.ResetToDefault(_key, equipedArmorKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			string n_key;
			// The reset entry is read as a string and used as the key of a new slot object.
			genDict.TryGetString(equipedArmorKey, out n_key);
			// The field is set directly, so SetCustom is not called, and the old slot object is
			// dropped from this record.
			_equipedArmor = new GDEEquipmentData(n_key);
			// ResetAll on the new object resets that equipment record's own fields under its key.
			equipedArmor.ResetAll();
		}
		public void Reset_equipedMasterHand()
		{
			GDEDataManager.ResetToDefault(_key, equipedMasterHandKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			string n_key;
			genDict.TryGetString(equipedMasterHandKey, out n_key);
			_equipedMasterHand = new GDEEquipmentData(n_key);
			equipedMasterHand.ResetAll();
		}
		public void Reset_equipedSlaveHand()
		{
			GDEDataManager.ResetToDefault(_key, equipedSlaveHandKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			string n_key;
			genDict.TryGetString(equipedSlaveHandKey, out n_key);
			_equipedSlaveHand = new GDEEquipmentData(n_key);
			equipedSlaveHand.ResetAll();
		}
		public void Reset_equipedStone1()
		{
			GDEDataManager.ResetToDefault(_key, equipedStone1Key);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			string n_key;
			genDict.TryGetString(equipedStone1Key, out n_key);
			_equipedStone1 = new GDEEquipmentData(n_key);
			equipedStone1.ResetAll();
		}
		public void Reset_equipedStone2()
		{
			GDEDataManager.ResetToDefault(_key, equipedStone2Key);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			string n_key;
			genDict.TryGetString(equipedStone2Key, out n_key);
			_equipedStone2 = new GDEEquipmentData(n_key);
			equipedStone2.ResetAll();
		}
		public override void ResetAll()
		{
			// Every entry is reset before any value is read back, so the reads below see only
			// defaults.
			GDEDataManager.ResetToDefault(_key, idKey);
			GDEDataManager.ResetToDefault(_key, indexKey);
			GDEDataManager.ResetToDefault(_key, lvKey);
			GDEDataManager.ResetToDefault(_key, hashCodeKey);
			GDEDataManager.ResetToDefault(_key, stateKey);
			GDEDataManager.ResetToDefault(_key, starNumUpgradeTimesKey);
			GDEDataManager.ResetToDefault(_key, expKey);
			GDEDataManager.ResetToDefault(_key, fightForceKey);
			GDEDataManager.ResetToDefault(_key, hpPotionAddKey);
			GDEDataManager.ResetToDefault(_key, strPotionAddKey);
			GDEDataManager.ResetToDefault(_key, defPotionAddKey);
			GDEDataManager.ResetToDefault(_key, mpPotionAddKey);
			GDEDataManager.ResetToDefault(_key, mgDamagePotionAddKey);
			GDEDataManager.ResetToDefault(_key, nameKey);
			GDEDataManager.ResetToDefault(_key, n_expKey);
			GDEDataManager.ResetToDefault(_key, n_fightForceKey);
			GDEDataManager.ResetToDefault(_key, n_hpPotionAddKey);
			GDEDataManager.ResetToDefault(_key, n_strPotionAddKey);
			GDEDataManager.ResetToDefault(_key, n_defPotionAddKey);
			GDEDataManager.ResetToDefault(_key, n_mpPotionAddKey);
			GDEDataManager.ResetToDefault(_key, n_mgDamagePotionAddKey);
			GDEDataManager.ResetToDefault(_key, equipedArmorKey);
			GDEDataManager.ResetToDefault(_key, equipedMasterHandKey);
			GDEDataManager.ResetToDefault(_key, equipedSlaveHandKey);
			GDEDataManager.ResetToDefault(_key, equipedStone1Key);
			GDEDataManager.ResetToDefault(_key, equipedStone2Key);
			// The slot resets run after the bulk reset. Each one resets its entry again and then
			// resets the equipment record that the entry names.
			Reset_equipedArmor();
			Reset_equipedMasterHand();
			Reset_equipedSlaveHand();
			Reset_equipedStone1();
			Reset_equipedStone2();


			// The final reload refills every field. With a non-null dictionary, LoadFromDict
			// builds the slot objects again, replacing those created by the slot resets above.
			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			LoadFromDict(_key, genDict);
		}
	}
}
