/*
 * Keeps an Equipment record's five int fields in memory and copies each change into GDEDataManager
 * under the record's key. A setter calls SetInt only when its value actually changes, while the
 * load and reset paths assign the backing fields directly and write nothing back. Loading has two
 * steps: values from a given dictionary come first, then LoadFromSavedData reads the stored values
 * for the same key. SaveToDict rebuilds a dictionary from the getters with a schema tag, and
 * ShallowClone and DeepClone create a registered copy under a fresh GUID.
 */
using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 装备数据类

namespace GameDataEditor
{
    /// <summary>
    /// The inherited _key decides which manager entry every Set, Get and ResetToDefault call here
    /// addresses.
    /// </summary>
    public class GDEEquipmentData : IGDEData
    {
		// Property keys (for non-custom types)
		private static string equipIdKey = "equipId";//装备ID
		/// <summary>
		/// Each string serves as the storage name in the manager and the dictionary key in
		/// SaveToDict and LoadFromDict, so it must match in all of them.
		/// </summary>
		private static string equipLvKey = "equipLv";//装备等级
		private static string equipTypeKey = "equipType";//装备攻守类型
		private static string equipFightForceKey = "equipFightForce";//装备战力
		private static string equipUpLvKey = "equipUpLv";


		// Member variables
		private int _equipId;
		/// <summary>
		/// These fields start at 0 until a load, a setter or a Reset assigns them.
		/// </summary>
		private int _equipLv;
		private int _equipType;
		private int _equipFightForce;
		private int _equipUpLv;


		// Constructor
		public GDEEquipmentData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public int equipId
		{
			get { return _equipId; }
			set
			{
				if (_equipId != value)
				{
					_equipId = value;
					GDEDataManager.SetInt(_key, equipIdKey, _equipId);
				}
			}
		}
		public int equipLv
		{
			get { return _equipLv; }
			set
			{
				// Example: with equipLv at 5, assigning 5 skips SetInt, and assigning 6 stores 6
				// and calls SetInt(_key, "equipLv", 6).
				if (_equipLv != value)
				{
					_equipLv = value;
					GDEDataManager.SetInt(_key, equipLvKey, _equipLv);
				}
			}
		}
		public int equipType
		{
			get { return _equipType; }
			set
			{
				if (_equipType != value)
				{
					_equipType = value;
					GDEDataManager.SetInt(_key, equipTypeKey, _equipType);
				}
			}
		}
		public int equipFightForce
		{
			get { return _equipFightForce; }
			set
			{
				if (_equipFightForce != value)
				{
					_equipFightForce = value;
					GDEDataManager.SetInt(_key, equipFightForceKey, _equipFightForce);
				}
			}
		}
		public int equipUpLv
		{
			get { return _equipUpLv; }
			set
			{
				if (_equipUpLv != value)
				{
					_equipUpLv = value;
					GDEDataManager.SetInt(_key, equipUpLvKey, _equipUpLv);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			// The result is built from the getters alone and does not call the manager.
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			genDict.Add("_gdeSchema", "Equipment");//Equipment，标注该数据来自什么的表
			genDict.Merge(true, equipId.ToGDEDict(equipIdKey));
			genDict.Merge(true, equipLv.ToGDEDict(equipLvKey));
			genDict.Merge(true, equipType.ToGDEDict(equipTypeKey));
			genDict.Merge(true, equipFightForce.ToGDEDict(equipFightForceKey));
			genDict.Merge(true, equipUpLv.ToGDEDict(equipUpLvKey));
			return genDict;
		}

		/// <summary>
		/// Nothing to refresh, because all five fields are plain ints.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		// Load data from @dict, then sync with saved data
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// A null dictionary means the fields are left as they are and only the manager's
			// stored values are read.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			// Each TryGetInt writes straight into the backing field through out, so the setters
			// and their SetInt calls are not triggered.
			dict.TryGetInt(equipIdKey, out _equipId);
			dict.TryGetInt(equipLvKey, out _equipLv);
			dict.TryGetInt(equipTypeKey, out _equipType);
			dict.TryGetInt(equipFightForceKey, out _equipFightForce);
			dict.TryGetInt(equipUpLvKey, out _equipUpLv);
			// The stored values are read after the dictionary values, and each GetInt is handed
			// the field just read as its third argument.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_equipId = GDEDataManager.GetInt(_key, equipIdKey, _equipId);
			_equipLv = GDEDataManager.GetInt(_key, equipLvKey, _equipLv);
			_equipType = GDEDataManager.GetInt(_key, equipTypeKey, _equipType);
			_equipFightForce = GDEDataManager.GetInt(_key, equipFightForceKey, _equipFightForce);
			_equipUpLv = GDEDataManager.GetInt(_key, equipUpLvKey, _equipUpLv);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEEquipmentData ShallowClone()
		{
			string dataKey;
			// The copy gets a new GUID key, which the constructor registers, so its setters write
			// to its own entry.
			dataKey = System.Guid.NewGuid().ToString();

			GDEEquipmentData newData = new GDEEquipmentData(dataKey);
			// The values pass through the new instance's setters, which skip any value equal to
			// its starting 0, so a 0 is not written under the new key.
			newData.equipId = this.equipId;
			newData.equipLv = this.equipLv;
			newData.equipType = this.equipType;
			newData.equipFightForce = this.equipFightForce;
			newData.equipUpLv = this.equipUpLv;
			return newData;
		}
		public GDEEquipmentData DeepClone()
		{
			// With only int fields there is nothing deeper to copy, so this returns the shallow
			// copy.
			GDEEquipmentData newData = this.ShallowClone() as GDEEquipmentData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_equipId()
		{
			GDEDataManager.ResetToDefault(_key, equipIdKey);

			Dictionary<string, object> genDict;
			// After the reset, the record's dictionary is fetched again and equipId is reread from
			// it, so the field matches the manager without a setter call.
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(equipIdKey, out _equipId);
		}
		public void Reset_equipLv()
		{
			GDEDataManager.ResetToDefault(_key, equipLvKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(equipLvKey, out _equipLv);
		}
		public void Reset_equipType()
		{
			GDEDataManager.ResetToDefault(_key, equipTypeKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(equipTypeKey, out _equipType);
		}
		public void Reset_equipFightForce()
		{
			GDEDataManager.ResetToDefault(_key, equipFightForceKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(equipFightForceKey, out _equipFightForce);
		}
		public void Reset_equipUpLv()
		{
			GDEDataManager.ResetToDefault(_key, equipUpLvKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(equipUpLvKey, out _equipUpLv);
		}
		public override void ResetAll()
		{
			// All five keys are reset before any reload, so LoadFromDict sees the reset values
			// together.
			GDEDataManager.ResetToDefault(_key, equipIdKey);
			GDEDataManager.ResetToDefault(_key, equipLvKey);
			GDEDataManager.ResetToDefault(_key, equipTypeKey);
			GDEDataManager.ResetToDefault(_key, equipFightForceKey);
			GDEDataManager.ResetToDefault(_key, equipUpLvKey);


			// If Get yields a null dictionary, LoadFromDict falls back to LoadFromSavedData.
			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			LoadFromDict(_key, genDict);
		}
	}
}
