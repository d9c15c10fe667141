/*
 * Keeps one Jobs-schema record in step with GDEDataManager: two int and two string fields, each
 * stored under the record key plus a field key. Setters push changes to the manager. The load
 * methods pull values back, and saved data wins over a supplied dictionary. The Reset methods
 * restore defaults in the manager before re-reading them.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
	public class GDEJobsData : IGDEData
	{
		private static string jobUnlockLvKey = "jobUnlockLv";
		private static string goldCurrNumKey = "goldCurrNum";
		private static string goldAddStartTimeKey = "goldAddStartTime";
		private static string n_goldCurrNumKey = "n_goldCurrNum";
		
		private int _jobUnlockLv;
		
		private int _goldCurrNum;
		
		private string _goldAddStartTime;
		
		private string _n_goldCurrNum;

		
		public GDEJobsData( string key ) : base(key)
		{
			// Every instance, clones included, registers itself under its schema and key on
			// construction.
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		public int jobUnlockLv 
		{
			get
			{
				return _jobUnlockLv;
			}
			set
			{
				if( _jobUnlockLv != value )
				{
					_jobUnlockLv = value;
					GDEDataManager.SetInt( _key, jobUnlockLvKey, _jobUnlockLv );
				}
			}
		}
		
		public int goldCurrNum 
		{
			get
			{
				return _goldCurrNum;
			}
			set
			{
				if( _goldCurrNum != value )
				{
					_goldCurrNum = value;
					GDEDataManager.SetInt( _key, goldCurrNumKey, _goldCurrNum );
				}
			}
		}
		
		public string goldAddStartTime 
		{
			get
			{
				return _goldAddStartTime;
			}
			set
			{
				// Strings compare by value here, so assigning an equal string skips SetString; a
				// change to or from null still counts as a change.
				if( _goldAddStartTime != value )
				{
					_goldAddStartTime = value;
					GDEDataManager.SetString( _key, goldAddStartTimeKey, _goldAddStartTime );
				}
			}
		}
		
		public string n_goldCurrNum 
		{
			get
			{
				return _n_goldCurrNum;
			}
			set
			{
				if( _n_goldCurrNum != value )
				{
					_n_goldCurrNum = value;
					GDEDataManager.SetString( _key, n_goldCurrNumKey, _n_goldCurrNum );
				}
			}
		}
		
		public override Dictionary<string,object> SaveToDict()
		{
			Dictionary<string,object> dict = new Dictionary<string,object>();
			dict.Add( "_gdeSchema", "Jobs" );
			dict.Merge( true, jobUnlockLv.ToGDEDict( jobUnlockLvKey ) );
			dict.Merge( true, goldCurrNum.ToGDEDict( goldCurrNumKey ) );
			dict.Merge( true, goldAddStartTime.ToGDEDict( goldAddStartTimeKey ) );
			dict.Merge( true, n_goldCurrNum.ToGDEDict( n_goldCurrNumKey ) );
			return dict;
		}

		public override void UpdateCustomItems( bool rebuildKeyList )
		{

		}

		public override void LoadFromDict( string dataKey, Dictionary<string,object> dict )
		{
			_key = dataKey;
			if( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				// These reads only supply the fallback values that LoadFromSavedData then passes
				// to the manager, so stored data overrides them; reversing the two steps would let
				// the dictionary win.
				dict.TryGetInt( jobUnlockLvKey, out _jobUnlockLv );
				dict.TryGetInt( goldCurrNumKey, out _goldCurrNum );
				dict.TryGetString( goldAddStartTimeKey, out _goldAddStartTime );
				dict.TryGetString( n_goldCurrNumKey, out _n_goldCurrNum );
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			_jobUnlockLv = GDEDataManager.GetInt( _key, jobUnlockLvKey, _jobUnlockLv );
			_goldCurrNum = GDEDataManager.GetInt( _key, goldCurrNumKey, _goldCurrNum );
			_goldAddStartTime = GDEDataManager.GetString( _key, goldAddStartTimeKey, _goldAddStartTime );
			_n_goldCurrNum = GDEDataManager.GetString( _key, n_goldCurrNumKey, _n_goldCurrNum );
		}

		/// <summary>
		/// The copy is a separate record under a new GUID key. Values go through its setters, so
		/// only those differing from 0 or null are written; for example, a goldCurrNum of 0
		/// triggers no SetInt.
		/// </summary>
		public GDEJobsData ShallowClone()
		{
			string _target;
			Guid _uuid = Guid.NewGuid();
			_target= _uuid.ToString();
			GDEJobsData copy = new GDEJobsData(_target);
			copy.jobUnlockLv = this.jobUnlockLv;
			copy.goldCurrNum = this.goldCurrNum;
			copy.goldAddStartTime = this.goldAddStartTime;
			copy.n_goldCurrNum = this.n_goldCurrNum;
			return copy;
		}
		/// <summary>
		/// Ints and immutable strings need no deeper copy, so the shallow clone is returned as is.
		/// </summary>
		public GDEJobsData DeepClone()
		{
			GDEJobsData copy = this.ShallowClone();

			return copy;
		}
		/// <summary>
		/// Restores this key's default in the manager, then copies only this field out of the
		/// refetched record dictionary; the other three fields are not touched.
		/// </summary>
		public void Reset_jobUnlockLv()
		{
			GDEDataManager.ResetToDefault( _key, jobUnlockLvKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(jobUnlockLvKey, out _jobUnlockLv);
		}
		public void Reset_goldCurrNum()
		{
			GDEDataManager.ResetToDefault( _key, goldCurrNumKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(goldCurrNumKey, out _goldCurrNum);
		}
		public void Reset_goldAddStartTime()
		{
			GDEDataManager.ResetToDefault( _key, goldAddStartTimeKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(goldAddStartTimeKey, out _goldAddStartTime);
		}
		public void Reset_n_goldCurrNum()
		{
			GDEDataManager.ResetToDefault( _key, n_goldCurrNumKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(n_goldCurrNumKey, out _n_goldCurrNum);
		}
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, jobUnlockLvKey );
			GDEDataManager.ResetToDefault( _key, goldCurrNumKey );
			GDEDataManager.ResetToDefault( _key, goldAddStartTimeKey );
			GDEDataManager.ResetToDefault( _key, n_goldCurrNumKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			// LoadFromDict refreshes all four fields from the fetched dictionary and then from
			// saved data.
			LoadFromDict(_key, dict);
		}
	}
}
