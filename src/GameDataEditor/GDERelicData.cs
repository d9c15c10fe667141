/*
 * Holds an isOwned flag and an id for one record, cached in private fields and written to
 * GDEDataManager under _key whenever a setter sees a new value. Constructing an instance registers
 * its key under this class's schema name. Loading reads a dictionary first and then overrides the
 * fields with the manager's saved values. Resetting restores defaults in the manager and refreshes
 * the fields from it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDERelicData : IGDEData
	{

		private bool _isOwned;
		private int _id;

        public GDERelicData(string key): base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDERelicData>(), key);
        }

		#region Properties
		public bool isOwned
		{
			get { return _isOwned; }
			set {
				// Assigning the same value again does nothing.
				if ( _isOwned != value )
				{
					_isOwned = value;
					GDEDataManager.SetBool( _key, isOwnedKey, _isOwned );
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
            // The tag "Relic" matches GDESchemaKeys.Relic; the fields follow under isOwnedKey and
            // idKey.
            dict.Add("_gdeSchema", "Relic");
			dict.Merge(isOwned.ToGDEDict(isOwnedKey));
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
			dict.TryGetBool(isOwnedKey, out _isOwned);
			dict.TryGetInt(idKey, out _id);
			// Saved values override whatever the dictionary supplied.
			LoadFromSavedData(dataKey);
        }
	    public override void LoadFromSavedData(string dataKey)
	    {
	        _key = dataKey;
	        _isOwned = GDEDataManager.GetBool(_key, isOwnedKey, _isOwned);
	        _id = GDEDataManager.GetInt(_key, idKey, _id);
	    }
		public GDERelicData ShallowClone()
		{
			// Copies into a new record under a GUID key; each copied value goes through a setter
			// and reaches GDEDataManager only if it differs from the clone's field.
			GDERelicData clonedData = new GDERelicData(System.Guid.NewGuid().ToString());

			clonedData.isOwned = isOwned;
			clonedData.id = id;
			return clonedData;
		}

		public GDERelicData DeepClone()
		{
			GDERelicData clonedData = ShallowClone();
			//Do not manually clone the fields here, update the ShallowClone function
			return clonedData;
		}

		static string isOwnedKey = "isOwned";

		static string idKey = "id";


		public void Reset_isOwned()
		{
			// The stored value is reset before the dictionary is fetched, so the field is
			// refreshed from the post-reset data.
			GDEDataManager.ResetToDefault( _key, isOwnedKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isOwnedKey, out _isOwned );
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
			GDEDataManager.ResetToDefault( _key, isOwnedKey );
			GDEDataManager.ResetToDefault( _key, idKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			// If Get yields null, LoadFromDict takes its fallback to LoadFromSavedData.
			LoadFromDict( _key, dict );
		}
		
	}
}
