using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 商品数据类

namespace GameDataEditor
{
    /// <summary>
    /// Saved record for one shop good. Setters write each change to GDEDataManager at once.
    /// </summary>
    public class GDEGoodData : IGDEData
    {
		// Property keys (for non-custom types)
		private static string isSoldKey = "isSold";
		/// <summary>
		/// Other records also use "id" as a key name. Their entries stay apart because each is
		/// stored under its own record key.
		/// </summary>
		private static string idKey = "id";
		private static string goodTypeKey = "goodType";


		// Member variables
		private bool _isSold;
		private int _id;
		private int _goodType;


		// Constructor
		public GDEGoodData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public bool isSold
		{
			get { return _isSold; }
			set
			{
				// Only a changed value is written.
				if (_isSold != value)
				{
					_isSold = value;
					GDEDataManager.SetBool(_key, isSoldKey, _isSold);
				}
			}
		}
		public int id
		{
			get { return _id; }
			set
			{
				if (_id != value)
				{
					_id = value;
					GDEDataManager.SetInt(_key, idKey, _id);
				}
			}
		}
		public int goodType
		{
			get { return _goodType; }
			set
			{
				if (_goodType != value)
				{
					_goodType = value;
					GDEDataManager.SetInt(_key, goodTypeKey, _goodType);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			// Schema tag naming the table this dictionary came from.
			genDict.Add("_gdeSchema", "Good");//Good，标注该数据来自什么的表
			genDict.Merge(true, isSold.ToGDEDict(isSoldKey));
			genDict.Merge(true, id.ToGDEDict(idKey));
			genDict.Merge(true, goodType.ToGDEDict(goodTypeKey));
			return genDict;
		}

		/// <summary>
		/// All fields are bool or int, so there are no custom items.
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
			// Out fields are always assigned, so a missing key still overwrites its field.
			dict.TryGetBool(isSoldKey, out _isSold);
			dict.TryGetInt(idKey, out _id);
			dict.TryGetInt(goodTypeKey, out _goodType);
			// Reads saved data with the dict values already in the fields passed to the Get calls.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;
			
			// Sync up properties with saved data
			_isSold = GDEDataManager.GetBool(_key, isSoldKey, _isSold);
			_id = GDEDataManager.GetInt(_key, idKey, _id);
			_goodType = GDEDataManager.GetInt(_key, goodTypeKey, _goodType);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEGoodData ShallowClone()
		{
			string dataKey;
			// A fresh Guid key for each copy.
			dataKey = System.Guid.NewGuid().ToString();

			GDEGoodData newData = new GDEGoodData(dataKey);
			// A value equal to the new object's current field is not written, because the setter
			// skips it.
			newData.isSold = this.isSold;
			newData.id = this.id;
			newData.goodType = this.goodType;
			return newData;
		}
		/// <summary>
		/// There is nothing deeper to copy than ShallowClone already does.
		/// </summary>
		public GDEGoodData DeepClone()
		{
			GDEGoodData newData = this.ShallowClone() as GDEGoodData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_isSold()
		{
			GDEDataManager.ResetToDefault(_key, isSoldKey);

			// Direct field assignment avoids writing the default back through the setter.
			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetBool(isSoldKey, out _isSold);
		}
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(idKey, out _id);
		}
		public void Reset_goodType()
		{
			GDEDataManager.ResetToDefault(_key, goodTypeKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(goodTypeKey, out _goodType);
		}
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, isSoldKey);
			GDEDataManager.ResetToDefault(_key, idKey);
			GDEDataManager.ResetToDefault(_key, goodTypeKey);


			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			// A single reload after all three resets. A null genDict is handled inside
			// LoadFromDict.
			LoadFromDict(_key, genDict);
		}
	}
}
