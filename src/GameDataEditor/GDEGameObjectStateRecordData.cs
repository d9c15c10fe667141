using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 游戏物体状态数据类

namespace GameDataEditor
{
    /// <summary>
    /// Saved state of one world object, stored as two strings under this record's key.
    /// </summary>
    public class GDEGameObjectStateRecordData : IGDEData
    {
       // Property keys (for non-custom types)
		private static string idKey = "id";
		private static string stateKey = "state";


		// Member variables
		private string _id;
		private string _state;


		// Constructor
		public GDEGameObjectStateRecordData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public string id
		{
			get { return _id; }
			set
			{
				// String != compares text, not references, so an equal string from another source
				// does not cause a write.
				if (_id != value)
				{
					_id = value;
					GDEDataManager.SetString(_key, idKey, _id);
				}
			}
		}
		public string state
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					GDEDataManager.SetString(_key, stateKey, _state);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			genDict.Add("_gdeSchema", "GameObjectStateRecord");//GameObjectStateRecord，标注该数据来自什么的表
			genDict.Merge(true, id.ToGDEDict(idKey));
			genDict.Merge(true, state.ToGDEDict(stateKey));
			return genDict;
		}

		/// <summary>
		/// There are no custom-type fields to refresh.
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
			// Both out fields are assigned even if their keys are missing from dict.
			dict.TryGetString(idKey, out _id);
			dict.TryGetString(stateKey, out _state);
			// Saved data is read after the dict values are in the fields passed to GetString.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_id = GDEDataManager.GetString(_key, idKey, _id);
			_state = GDEDataManager.GetString(_key, stateKey, _state);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEGameObjectStateRecordData ShallowClone()
		{
			string dataKey;
			// The clone gets a new Guid key, separate from the source's entry.
			dataKey = System.Guid.NewGuid().ToString();

			GDEGameObjectStateRecordData newData = new GDEGameObjectStateRecordData(dataKey);
			// Strings are immutable, so sharing the reference cannot let a change to one record
			// reach the other.
			newData.id = this.id;
			newData.state = this.state;
			return newData;
		}
		public GDEGameObjectStateRecordData DeepClone()
		{
			GDEGameObjectStateRecordData newData = this.ShallowClone() as GDEGameObjectStateRecordData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);

			// The field is assigned directly, so the reset does not write back through the setter.
			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(idKey, out _id);
		}
		public void Reset_state()
		{
			GDEDataManager.ResetToDefault(_key, stateKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(stateKey, out _state);
		}
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, idKey);
			GDEDataManager.ResetToDefault(_key, stateKey);


			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			// One reload after both resets. LoadFromDict also covers a null genDict.
			LoadFromDict(_key, genDict);
		}
	}
}
