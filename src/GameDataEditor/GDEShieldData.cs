/*
 * Holds one record of id, lv and num, cached in private fields and written to GDEDataManager under
 * _key when a setter receives a new value. The constructor registers the key under this class's
 * schema name. LoadFromDict reads a dictionary and then lets LoadFromSavedData override it with
 * the manager's saved values. The Reset_ methods and ResetAll restore stored defaults and refresh
 * the fields.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDEShieldData : IGDEData
	{

		private int _id;
		private int _lv;
		private int _num;

        public GDEShieldData(string key): base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDEShieldData>(), key);
        }

		#region Properties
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

		public int lv
		{
			get { return _lv; }
			set {
				// Equal values are not written again.
				if ( _lv != value )
				{
					_lv = value;
					GDEDataManager.SetInt( _key, lvKey, _lv );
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
            // The schema tag written here is "Shield"; LoadFromDict reads only the field keys and
            // never reads this tag back.
            dict.Add("_gdeSchema", "Shield");
			dict.Merge(id.ToGDEDict(idKey));
			dict.Merge(lv.ToGDEDict(lvKey));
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
			dict.TryGetInt(lvKey, out _lv);
			dict.TryGetInt(numKey, out _num);
			// Saved values are applied last and win over the dictionary.
			LoadFromSavedData(dataKey);
        }
	    public override void LoadFromSavedData(string dataKey)
	    {
	        _key = dataKey;
	        _id = GDEDataManager.GetInt(_key, idKey, _id);
	        _lv = GDEDataManager.GetInt(_key, lvKey, _lv);
	        _num = GDEDataManager.GetInt(_key, numKey, _num);
	    }
		public GDEShieldData ShallowClone()
		{
			// Values are copied through the setters into a new GUID-keyed record, so the clone is
			// stored separately from this one.
			GDEShieldData clonedData = new GDEShieldData(System.Guid.NewGuid().ToString());

			clonedData.id = id;
			clonedData.lv = lv;
			clonedData.num = num;
			return clonedData;
		}

		public GDEShieldData DeepClone()
		{
			// All three fields are ints, so the shallow copy already holds everything.
			GDEShieldData clonedData = ShallowClone();
			//Do not manually clone the fields here, update the ShallowClone function
			return clonedData;
		}

		/// <summary>
		/// Shared by the setters, SaveToDict, the loaders and the resets; renaming one moves where
		/// the value lives.
		/// </summary>
		static string idKey = "id";

		static string lvKey = "lv";

		static string numKey = "num";


		public void Reset_id()
		{
			GDEDataManager.ResetToDefault( _key, idKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( idKey, out _id );
		}

		public void Reset_lv()
		{
			// Resets the stored lv before reading the dictionary back, so _lv reflects the
			// default.
			GDEDataManager.ResetToDefault( _key, lvKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( lvKey, out _lv );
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
			GDEDataManager.ResetToDefault( _key, idKey );
			GDEDataManager.ResetToDefault( _key, lvKey );
			GDEDataManager.ResetToDefault( _key, numKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			// If Get yields null, LoadFromDict takes its fallback to LoadFromSavedData.
			LoadFromDict( _key, dict );
		}
		
	}
}
