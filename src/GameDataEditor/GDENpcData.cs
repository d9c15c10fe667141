/*
 * Mirrors one Npc-schema record, an int state and an int targetId, into GDEDataManager; each
 * setter that changes a value writes it under the record key at once. Loading takes an optional
 * dictionary as a fallback and prefers saved data. Cloning creates a new record under a GUID key,
 * and resets restore manager defaults and then re-read them.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
	public class GDENpcData : IGDEData
	{
		private static string stateKey = "state";
		private static string targetIdKey = "targetId";
		
		private int _state;
		
		private int _targetId;

		
		public GDENpcData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		public int state 
		{
			get
			{
				return _state;
			}
			set
			{
				// No write happens when the value is unchanged; for example, setting state from 2
				// to 2 makes no SetInt call.
				if( _state != value )
				{
					_state = value;
					GDEDataManager.SetInt( _key, stateKey, _state );
				}
			}
		}
		
		public int targetId 
		{
			get
			{
				return _targetId;
			}
			set
			{
				if( _targetId != value )
				{
					_targetId = value;
					GDEDataManager.SetInt( _key, targetIdKey, _targetId );
				}
			}
		}
		
		public override Dictionary<string,object> SaveToDict()
		{
			Dictionary<string,object> dict = new Dictionary<string,object>();
			dict.Add( "_gdeSchema", "Npc" );
			dict.Merge( true, state.ToGDEDict( stateKey ) );
			dict.Merge( true, targetId.ToGDEDict( targetIdKey ) );
			return dict;
		}

		public override void UpdateCustomItems( bool rebuildKeyList )
		{

		}

		public override void LoadFromDict( string dataKey, Dictionary<string,object> dict )
		{
			_key = dataKey;
			// A null dictionary skips straight to saved data, using the current field values as
			// fallbacks.
			if( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				dict.TryGetInt( stateKey, out _state );
				dict.TryGetInt( targetIdKey, out _targetId );
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			_state = GDEDataManager.GetInt( _key, stateKey, _state );
			_targetId = GDEDataManager.GetInt( _key, targetIdKey, _targetId );
		}

		public GDENpcData ShallowClone()
		{
			string _target;
			Guid _uuid = Guid.NewGuid();
			_target= _uuid.ToString();
			GDENpcData copy = new GDENpcData(_target);
			copy.state = this.state;
			copy.targetId = this.targetId;
			return copy;
		}
		/// <summary>
		/// Both fields are ints, so the shallow clone is already a full copy.
		/// </summary>
		public GDENpcData DeepClone()
		{
			GDENpcData copy = this.ShallowClone();

			return copy;
		}
		/// <summary>
		/// Only state is re-read from the refetched dictionary; targetId keeps its in-memory value.
		/// </summary>
		public void Reset_state()
		{
			GDEDataManager.ResetToDefault( _key, stateKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(stateKey, out _state);
		}
		public void Reset_targetId()
		{
			GDEDataManager.ResetToDefault( _key, targetIdKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(targetIdKey, out _targetId);
		}
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, stateKey );
			GDEDataManager.ResetToDefault( _key, targetIdKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			// Reloading through LoadFromDict reapplies saved data after the dictionary, matching
			// the normal load order.
			LoadFromDict(_key, dict);
		}
	}
}
