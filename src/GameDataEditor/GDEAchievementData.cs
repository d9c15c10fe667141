/*
 * Holds one achievement's two saved values, whether its reward was taken and its id, in private
 * fields that mirror GDEDataManager entries under this item's key. The setters write through only
 * on change. LoadFromDict fills the fields from a dictionary first and then from the saved
 * entries. ShallowClone copies both values into an item under a fresh Guid key, and the Reset
 * methods restore a default in GDEDataManager before reading it back into the field.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
	/// <summary>
	/// Persisted achievement record. Setters write to GDEDataManager only when the value changes.
	/// </summary>
	[System.Serializable]
	public class GDEAchievementData : IGDEData
	{

		private bool _isRewardReceived;
		private int _id;

        public GDEAchievementData(string key): base(key)
        {
            // Registration uses the key passed in, so a clone made with a new Guid becomes its own
            // saved item.
            GDEDataManager.RegisterItem(this.SchemaName<GDEAchievementData>(), key);
        }

		#region Properties
		public bool isRewardReceived
		{
			get { return _isRewardReceived; }
			set {
				// An unchanged value skips the write, so assigning the same value again costs no
				// GDEDataManager call.
				if ( _isRewardReceived != value )
				{
					_isRewardReceived = value;
					GDEDataManager.SetBool( _key, isRewardReceivedKey, _isRewardReceived );
				}
			}
		}

		public int id
		{
			get { return _id; }
			set {
				if ( _id != value )
				{
					_id = value;
					GDEDataManager.SetInt( _key, idKey, _id );
				}
			}
		}

		#endregion

		public override Dictionary<string, object> SaveToDict()
		{
		    Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Achievement");
			dict.Merge(isRewardReceived.ToGDEDict(isRewardReceivedKey));
			dict.Merge(id.ToGDEDict(idKey));
			return dict;
		}
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if(dict == null)
			{
			    LoadFromSavedData(dataKey);
			    return;
			}
			dict.TryGetBool(isRewardReceivedKey, out _isRewardReceived);
			dict.TryGetInt(idKey, out _id);
			// The saved entries are read after the dict, with the dict's values passed as the
			// fallback argument.
			LoadFromSavedData(dataKey);
        }
	    public override void LoadFromSavedData(string dataKey)
	    {
	        _key = dataKey;
	        _isRewardReceived = GDEDataManager.GetBool(_key, isRewardReceivedKey, _isRewardReceived);
	        _id = GDEDataManager.GetInt(_key, idKey, _id);
	    }
		public GDEAchievementData ShallowClone()
		{
			// The setters below write only values that differ from the clone's starting fields.
			GDEAchievementData clonedData = new GDEAchievementData(System.Guid.NewGuid().ToString());

			clonedData.isRewardReceived = isRewardReceived;
			clonedData.id = id;
			return clonedData;
		}

		public GDEAchievementData DeepClone()
		{
			GDEAchievementData clonedData = ShallowClone();
			//Do not manually clone the fields here, update the ShallowClone function
			return clonedData;
		}

		/// <summary>
		/// These names are both the keys of SaveToDict's dictionary and the entry names in
		/// GDEDataManager, so renaming one leaves values saved under the old name unread.
		/// </summary>
		static string isRewardReceivedKey = "isRewardReceived";

		static string idKey = "id";


		public void Reset_isRewardReceived()
		{
			GDEDataManager.ResetToDefault( _key, isRewardReceivedKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isRewardReceivedKey, out _isRewardReceived );
		}

		public void Reset_id()
		{
			GDEDataManager.ResetToDefault( _key, idKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( idKey, out _id );
		}


		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, isRewardReceivedKey );
			GDEDataManager.ResetToDefault( _key, idKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			// LoadFromDict refills both fields from the fetched dictionary and then re-reads the
			// saved entries.
			LoadFromDict( _key, dict );
		}
		
	}
}
