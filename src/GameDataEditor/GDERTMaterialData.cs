/*
 * Holds an id and num pair for one record, caching them in private fields and writing each changed
 * value to GDEDataManager under the instance's _key. LoadFromDict fills the fields from a
 * dictionary and then lets LoadFromSavedData override them with the manager's stored values. The
 * Reset methods restore stored values to their defaults and re-read them into the fields.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDERTMaterialData : IGDEData
	{

		private int _id;
		private int _num;

        public GDERTMaterialData(string key): base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDERTMaterialData>(), key);
        }

		#region Properties
		public int id
		{
			get { return _id; }
			set {
				// An assignment that does not change the value is skipped, so no write reaches
				// GDEDataManager.
				if ( _id != value )
				{
					_id = value;
					GDEDataManager.SetInt( _key, idKey, _id );
				}
			}
		}

		public int num
		{
			get { return _num; }
			set {
				if ( _num != value )
				{
					_num = value;
					GDEDataManager.SetInt( _key, numKey, _num );
				}
			}
		}

		#endregion

		public override Dictionary<string, object> SaveToDict()
		{
		    Dictionary<string, object> dict = new Dictionary<string, object>();
            // The tag "RTMaterial" is the same string as GDESchemaKeys.RTMaterial.
            dict.Add("_gdeSchema", "RTMaterial");
			dict.Merge(id.ToGDEDict(idKey));
			dict.Merge(num.ToGDEDict(numKey));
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
			dict.TryGetInt(idKey, out _id);
			dict.TryGetInt(numKey, out _num);
			// Saved values are read last, so they win over the dictionary's.
			LoadFromSavedData(dataKey);
        }
	    public override void LoadFromSavedData(string dataKey)
	    {
	        _key = dataKey;
	        _id = GDEDataManager.GetInt(_key, idKey, _id);
	        _num = GDEDataManager.GetInt(_key, numKey, _num);
	    }
		public GDERTMaterialData ShallowClone()
		{
			// The clone gets a new GUID key, registered by the constructor; only values that
			// differ from the clone's own fields are written through the setters.
			GDERTMaterialData clonedData = new GDERTMaterialData(System.Guid.NewGuid().ToString());

			clonedData.id = id;
			clonedData.num = num;
			return clonedData;
		}

		public GDERTMaterialData DeepClone()
		{
			GDERTMaterialData clonedData = ShallowClone();
			//Do not manually clone the fields here, update the ShallowClone function
			return clonedData;
		}

		/// <summary>
		/// Used by the setters, SaveToDict, the loaders and the resets alike, so renaming one moves
		/// where the value lives.
		/// </summary>
		static string idKey = "id";

		static string numKey = "num";


		public void Reset_id()
		{
			GDEDataManager.ResetToDefault( _key, idKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( idKey, out _id );
		}

		public void Reset_num()
		{
			GDEDataManager.ResetToDefault( _key, numKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( numKey, out _num );
		}


		public override void ResetAll()
		{
			// After both keys are reset, the refreshed dictionary is reloaded; a null one drops
			// through to LoadFromSavedData.
			GDEDataManager.ResetToDefault( _key, idKey );
			GDEDataManager.ResetToDefault( _key, numKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			LoadFromDict( _key, dict );
		}
		
	}
}
