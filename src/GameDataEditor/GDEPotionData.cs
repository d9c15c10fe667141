/*
 * Keeps one item record of four values (canUseInGame, id, num, index) in private fields and
 * mirrors each change into GDEDataManager under the instance's _key. The constructor registers the
 * key under this class's schema name, and property setters write through only when the value
 * actually changes. Loading has two stages: LoadFromDict copies values from a dictionary, then
 * LoadFromSavedData overrides them with GDEDataManager's stored values. The Reset methods restore
 * defaults in the manager first and then re-read the fields from it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDEPotionData : IGDEData
	{

		private bool _canUseInGame;
		private int _id;
		private int _num;
		private int _index;

        /// <summary>
        /// Registration runs on every construction, including each clone that ShallowClone makes
        /// with a new GUID key.
        /// </summary>
        public GDEPotionData(string key): base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDEPotionData>(), key);
        }

		#region Properties
		public bool canUseInGame
		{
			get { return _canUseInGame; }
			set {
				// Because of the equality check, assigning the current value writes nothing to
				// GDEDataManager.
				if ( _canUseInGame != value )
				{
					_canUseInGame = value;
					GDEDataManager.SetBool( _key, canUseInGameKey, _canUseInGame );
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

		public int index
		{
			get { return _index; }
			set {
				if ( _index != value )
				{
					_index = value;
					GDEDataManager.SetInt( _key, indexKey, _index );
				}
			}
		}

		#endregion

		/// <summary>
		/// Builds a flat dictionary tagged with the schema name "Potion", with each field merged in
		/// under its static key; LoadFromDict reads the same keys back.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
		    Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Potion");
			dict.Merge(canUseInGame.ToGDEDict(canUseInGameKey));
			dict.Merge(id.ToGDEDict(idKey));
			dict.Merge(num.ToGDEDict(numKey));
			dict.Merge(index.ToGDEDict(indexKey));
			return dict;
		}
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, the dictionary reads are skipped and only the saved data is
            // consulted.
            if(dict == null)
			{
			    LoadFromSavedData(dataKey);
			    return;
			}
			dict.TryGetBool(canUseInGameKey, out _canUseInGame);
			dict.TryGetInt(idKey, out _id);
			dict.TryGetInt(numKey, out _num);
			dict.TryGetInt(indexKey, out _index);
			// Runs after the dictionary reads, so saved values take precedence over the
			// dictionary's.
			LoadFromSavedData(dataKey);
        }
	    public override void LoadFromSavedData(string dataKey)
	    {
	        _key = dataKey;
	        // Each getter receives the current field value as its third argument, which after
	        // LoadFromDict is what the dictionary held.
	        _canUseInGame = GDEDataManager.GetBool(_key, canUseInGameKey, _canUseInGame);
	        _id = GDEDataManager.GetInt(_key, idKey, _id);
	        _num = GDEDataManager.GetInt(_key, numKey, _num);
	        _index = GDEDataManager.GetInt(_key, indexKey, _index);
	    }
		public GDEPotionData ShallowClone()
		{
			// The clone gets a random GUID key and registers it; assigning through the properties
			// writes each differing value to GDEDataManager under that new key.
			GDEPotionData clonedData = new GDEPotionData(System.Guid.NewGuid().ToString());

			clonedData.canUseInGame = canUseInGame;
			clonedData.id = id;
			clonedData.num = num;
			clonedData.index = index;
			return clonedData;
		}

		public GDEPotionData DeepClone()
		{
			// All fields are bool or int, so the shallow copy is already complete.
			GDEPotionData clonedData = ShallowClone();
			//Do not manually clone the fields here, update the ShallowClone function
			return clonedData;
		}

		/// <summary>
		/// These key strings are shared by the setters, SaveToDict, the loaders and the Reset
		/// methods, so changing one changes where the value is stored and read.
		/// </summary>
		static string canUseInGameKey = "canUseInGame";

		static string idKey = "id";

		static string numKey = "num";

		static string indexKey = "index";


		public void Reset_canUseInGame()
		{
			// Resets the stored value first, then re-reads the record's dictionary to refresh the
			// cached field from the reset data.
			GDEDataManager.ResetToDefault( _key, canUseInGameKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( canUseInGameKey, out _canUseInGame );
		}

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

		public void Reset_index()
		{
			GDEDataManager.ResetToDefault( _key, indexKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( indexKey, out _index );
		}


		/// <summary>
		/// Resets all four keys, then reloads through LoadFromDict, which falls back to
		/// LoadFromSavedData if Get yields null.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, idKey );
			GDEDataManager.ResetToDefault( _key, numKey );
			GDEDataManager.ResetToDefault( _key, canUseInGameKey );
			GDEDataManager.ResetToDefault( _key, indexKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			LoadFromDict( _key, dict );
		}
		
	}
}
