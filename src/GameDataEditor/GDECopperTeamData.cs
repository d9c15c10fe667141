/*
 * Keeps three int slots for one record and mirrors each value into GDEDataManager under the key
 * given at construction. Setters write one changed slot at a time, while the load methods fill the
 * private fields directly and write nothing back. The Reset methods restore the manager's defaults
 * and read them back, and the clones build a new record under a fresh Guid key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	/// <summary>
	/// Record of three int knight slots under the schema "CopperTeam". Each slot is persisted on its
	/// own entry.
	/// </summary>
	public class GDECopperTeamData : IGDEData
	{
		/// <summary>
		/// Every later read and write in this class uses this key; it is registered with the
		/// manager under SchemaName().
		/// </summary>
		public GDECopperTeamData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		
		#region Member Properties
		public int knight1Hashcode
		{
			get { return _knight1Hashcode; } 
			set
			{
				// A slot is written only when its value changes.
				if ( _knight1Hashcode != value )
				{
					_knight1Hashcode = value;
					GDEDataManager.SetInt( _key, knight1HashcodeKey, _knight1Hashcode );
				}
			}
		}

		public int knight2Hashcode
		{
			get { return _knight2Hashcode; } 
			set
			{
				if ( _knight2Hashcode != value )
				{
					_knight2Hashcode = value;
					GDEDataManager.SetInt( _key, knight2HashcodeKey, _knight2Hashcode );
				}
			}
		}

		public int knight3Hashcode
		{
			get { return _knight3Hashcode; } 
			set
			{
				if ( _knight3Hashcode != value )
				{
					_knight3Hashcode = value;
					GDEDataManager.SetInt( _key, knight3HashcodeKey, _knight3Hashcode );
				}
			}
		}

		#endregion
		
		#region Persistence
		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			dict.Add( "_gdeSchema", "CopperTeam" );
			dict.Merge( true, this.knight1Hashcode.ToGDEDict(knight1HashcodeKey) );
			dict.Merge( true, this.knight2Hashcode.ToGDEDict(knight2HashcodeKey) );
			dict.Merge( true, this.knight3Hashcode.ToGDEDict(knight3HashcodeKey) );
			return dict ;
		}
		
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		/// <summary>
		/// The dict values go into the fields first and then become the third argument of each
		/// GetInt call in LoadFromSavedData, so the final slot values come from those calls. A null
		/// dict goes straight to saved data.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey ;
			if ( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				// An out argument is always assigned, so a slot whose key is missing from dict is
				// still overwritten here.
				dict.TryGetInt(knight1HashcodeKey, out _knight1Hashcode);
				dict.TryGetInt(knight2HashcodeKey, out _knight2Hashcode);
				dict.TryGetInt(knight3HashcodeKey, out _knight3Hashcode);
				LoadFromSavedData( dataKey );
			}
		}

		/// <summary>
		/// This also sets _key, so calling it with another key moves this object onto that record.
		/// </summary>
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey ;
			_knight1Hashcode = GDEDataManager.GetInt(_key, knight1HashcodeKey, _knight1Hashcode);
			_knight2Hashcode = GDEDataManager.GetInt(_key, knight2HashcodeKey, _knight2Hashcode);
			_knight3Hashcode = GDEDataManager.GetInt(_key, knight3HashcodeKey, _knight3Hashcode);
		}

		public GDECopperTeamData ShallowClone()
		{
			var newKey = System.Guid.NewGuid().ToString() ;
			var newItem = new GDECopperTeamData( newKey );
			
			// Slots equal to 0 get no entry under the new key, because the new record's slots
			// already start at 0.
			newItem.knight1Hashcode = this.knight1Hashcode ;
			newItem.knight2Hashcode = this.knight2Hashcode ;
			newItem.knight3Hashcode = this.knight3Hashcode ;
			return newItem ;
		}

		/// <summary>
		/// This is only ShallowClone, because int slots have nothing nested to copy.
		/// </summary>
		public GDECopperTeamData DeepClone()
		{
			GDECopperTeamData newItem = ShallowClone() ;
			return newItem ;
		}
		#endregion

		#region Reset
		/// <summary>
		/// The value is read back straight into the field instead of through the setter, so the
		/// default just restored is not written again.
		/// </summary>
		public void Reset_knight1Hashcode()
		{
			GDEDataManager.ResetToDefault(_key, knight1HashcodeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(knight1HashcodeKey, out _knight1Hashcode);
		}

		public void Reset_knight2Hashcode()
		{
			GDEDataManager.ResetToDefault(_key, knight2HashcodeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(knight2HashcodeKey, out _knight2Hashcode);
		}

		public void Reset_knight3Hashcode()
		{
			GDEDataManager.ResetToDefault(_key, knight3HashcodeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(knight3HashcodeKey, out _knight3Hashcode);
		}

		/// <summary>
		/// All three slot entries are reset before the single reload through LoadFromDict.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, knight1HashcodeKey);			
			GDEDataManager.ResetToDefault(_key, knight2HashcodeKey);			
			GDEDataManager.ResetToDefault(_key, knight3HashcodeKey);			
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			LoadFromDict( _key, dict );
		}
		#endregion
    	
		#region Local Vars
		/// <summary>
		/// These strings are the field names in saved data and in SaveToDict. Renaming one leaves
		/// values saved under the old name unread.
		/// </summary>
		static string knight1HashcodeKey = "knight1Hashcode" ;
		static string knight2HashcodeKey = "knight2Hashcode" ;
		static string knight3HashcodeKey = "knight3Hashcode" ;
		private int _knight1Hashcode ;
		private int _knight2Hashcode ;
		private int _knight3Hashcode ;
		#endregion
	}
}
