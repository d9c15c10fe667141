/*
 * Holds one armor's six saved ints in private fields that mirror GDEDataManager entries under this
 * item's key. Every setter writes through to GDEDataManager only when the new value differs.
 * LoadFromDict takes values from a dictionary first and then calls LoadFromSavedData to re-read
 * each entry. SaveToDict builds the matching dictionary tagged with the "Armor" schema.
 * ShallowClone copies all six values into an item under a new Guid key, and the Reset methods
 * restore defaults in GDEDataManager before reading them back.
 */
using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 护甲数据

namespace GameDataEditor
{
    /// <summary>
    /// Saved record for one armor. It has six int fields, each written to GDEDataManager as
    /// soon as its setter receives a new value.
    /// </summary>
    public class GDEArmorData : IGDEData
    {
		// Property keys (for non-custom types)
		private static string idKey = "id";
		/// <summary>
		/// These names, like idKey above, serve both as SaveToDict's dictionary keys and as the
		/// entry names in GDEDataManager, so renaming one leaves values saved under the old name
		/// unread.
		/// </summary>
		private static string lvKey = "lv";
		private static string numKey = "num";
		private static string armorTypeKey = "armorType";
		private static string indexKey = "index";
		private static string upLvKey = "upLv";


		// Member variables
		private int _id;
		private int _lv;
		private int _num;
		private int _armorType;
		private int _index;
		private int _upLv;


		// Constructor
		public GDEArmorData(string key) : base(key)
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
				// The compare stops a repeated assignment of the same value from writing again;
				// the other five setters follow the same pattern.
				if (_id != value)
				{
					_id = value;
					GDEDataManager.SetInt(_key, idKey, _id);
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
		public int num
		{
			get { return _num; }
			set
			{
				if (_num != value)
				{
					_num = value;
					GDEDataManager.SetInt(_key, numKey, _num);
				}
			}
		}
		public int armorType
		{
			get { return _armorType; }
			set
			{
				if (_armorType != value)
				{
					_armorType = value;
					GDEDataManager.SetInt(_key, armorTypeKey, _armorType);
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
		public int upLv
		{
			get { return _upLv; }
			set
			{
				if (_upLv != value)
				{
					_upLv = value;
					GDEDataManager.SetInt(_key, upLvKey, _upLv);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			genDict.Add("_gdeSchema", "Armor");//Armor，标注该数据来自什么的表
			// Each field is merged under its own key beside the schema tag; a field added to the
			// class needs a line here, in both load methods, in ShallowClone and in ResetAll.
			genDict.Merge(true, id.ToGDEDict(idKey));
			genDict.Merge(true, lv.ToGDEDict(lvKey));
			genDict.Merge(true, num.ToGDEDict(numKey));
			genDict.Merge(true, armorType.ToGDEDict(armorTypeKey));
			genDict.Merge(true, index.ToGDEDict(indexKey));
			genDict.Merge(true, upLv.ToGDEDict(upLvKey));
			return genDict;
		}

		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		// Load data from @dict, then sync with saved data
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// With no dict the fields keep their current values and are only synced from saved
			// data.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			dict.TryGetInt(idKey, out _id);
			dict.TryGetInt(lvKey, out _lv);
			dict.TryGetInt(numKey, out _num);
			dict.TryGetInt(armorTypeKey, out _armorType);
			dict.TryGetInt(indexKey, out _index);
			dict.TryGetInt(upLvKey, out _upLv);
			// The saved entries are read after the dict values, which go in as the fallback
			// argument of each GetInt call.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_id = GDEDataManager.GetInt(_key, idKey, _id);
			_lv = GDEDataManager.GetInt(_key, lvKey, _lv);
			_num = GDEDataManager.GetInt(_key, numKey, _num);
			_armorType = GDEDataManager.GetInt(_key, armorTypeKey, _armorType);
			_index = GDEDataManager.GetInt(_key, indexKey, _index);
			_upLv = GDEDataManager.GetInt(_key, upLvKey, _upLv);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEArmorData ShallowClone()
		{
			string dataKey;
			dataKey = System.Guid.NewGuid().ToString();

			// The constructor registers the new Guid key, so the clone is a separate saved item;
			// the setters below write only values that differ from its starting fields.
			GDEArmorData newData = new GDEArmorData(dataKey);
			newData.id = this.id;
			newData.lv = this.lv;
			newData.num = this.num;
			newData.armorType = this.armorType;
			newData.index = this.index;
			newData.upLv = this.upLv;
			return newData;
		}
		public GDEArmorData DeepClone()
		{
			// The six fields are plain ints, so the shallow copy already duplicates everything,
			// and ShallowClone already returns GDEArmorData.
			GDEArmorData newData = this.ShallowClone() as GDEArmorData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_id()
		{
			// The default is restored in GDEDataManager first, then the field is refreshed from
			// the item's dictionary so field and saved entry agree; the other Reset methods keep
			// this order.
			GDEDataManager.ResetToDefault(_key, idKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(idKey, out _id);
		}
		public void Reset_lv()
		{
			GDEDataManager.ResetToDefault(_key, lvKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(lvKey, out _lv);
		}
		public void Reset_num()
		{
			GDEDataManager.ResetToDefault(_key, numKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(numKey, out _num);
		}
		public void Reset_armorType()
		{
			GDEDataManager.ResetToDefault(_key, armorTypeKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(armorTypeKey, out _armorType);
		}
		public void Reset_index()
		{
			GDEDataManager.ResetToDefault(_key, indexKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(indexKey, out _index);
		}
		public void Reset_upLv()
		{
			GDEDataManager.ResetToDefault(_key, upLvKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(upLvKey, out _upLv);
		}
		public override void ResetAll()
		{
			// All six entries are reset before the dictionary is fetched, so one fetch reflects
			// every reset.
			GDEDataManager.ResetToDefault(_key, idKey);
			GDEDataManager.ResetToDefault(_key, lvKey);
			GDEDataManager.ResetToDefault(_key, numKey);
			GDEDataManager.ResetToDefault(_key, armorTypeKey);
			GDEDataManager.ResetToDefault(_key, indexKey);
			GDEDataManager.ResetToDefault(_key, upLvKey);


			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			// LoadFromDict fills the fields from that dictionary and then re-reads the saved
			// entries.
			LoadFromDict(_key, genDict);
		}
	}
}
