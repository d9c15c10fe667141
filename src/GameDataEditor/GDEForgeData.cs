using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 锻造数据类

namespace GameDataEditor
{
    /// <summary>
    /// Saved forging progress: a single experience value, written to GDEDataManager whenever it
    /// changes.
    /// </summary>
    public class GDEForgeData : IGDEData
    {
		// Property keys (for non-custom types)
		private static string forgeExpKey = "forgeExp";


		// Member variables
		private int _forgeExp;


		// Constructor
		public GDEForgeData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public int forgeExp
		{
			get { return _forgeExp; }
			set
			{
				// An unchanged value is not written to the store.
				if (_forgeExp != value)
				{
					_forgeExp = value;
					GDEDataManager.SetInt(_key, forgeExpKey, _forgeExp);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			genDict.Add("_gdeSchema", "Forge");//Forge，标注该数据来自什么的表
			genDict.Merge(true, forgeExp.ToGDEDict(forgeExpKey));
			return genDict;
		}

		/// <summary>
		/// Nothing to do here because forgeExp is a plain int.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		// Load data from @dict, then sync with saved data
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			dict.TryGetInt(forgeExpKey, out _forgeExp);
			// Saved data is read after the dict, with the dict value already in the field passed
			// to GetInt.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_forgeExp = GDEDataManager.GetInt(_key, forgeExpKey, _forgeExp);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEForgeData ShallowClone()
		{
			string dataKey;
			// A new Guid gives the copy its own store entry.
			dataKey = System.Guid.NewGuid().ToString();

			GDEForgeData newData = new GDEForgeData(dataKey);
			newData.forgeExp = this.forgeExp;
			return newData;
		}
		/// <summary>
		/// Same as ShallowClone, since an int needs no deeper copy.
		/// </summary>
		public GDEForgeData DeepClone()
		{
			GDEForgeData newData = this.ShallowClone() as GDEForgeData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_forgeExp()
		{
			GDEDataManager.ResetToDefault(_key, forgeExpKey);

			// The field is set directly, so the reset value is not written back through the
			// setter.
			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(forgeExpKey, out _forgeExp);
		}
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, forgeExpKey);


			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			LoadFromDict(_key, genDict);
		}
	}
}
