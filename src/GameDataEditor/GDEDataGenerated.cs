/*
 * Defines five data classes: Stone, StoneTeam, Sword, Target and WoodTeam. Each holds a few int or
 * string fields for one item and mirrors every change into GDEDataManager under the item's key.
 * All five follow one pattern. The constructor registers the key under the schema name. Setters
 * write through to the manager only when the value actually changes. LoadFromDict seeds fields
 * from a dictionary and then always passes them through LoadFromSavedData. The Reset methods ask
 * the manager to restore defaults and then read the values back. The static field-key strings are
 * the names under which values are stored, so they must match the keys used in SaveToDict and in
 * the manager's stored data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;


namespace GameDataEditor
{
	/// <summary>
	/// Item of schema "Stone" with six int fields, each stored in GDEDataManager under this item's
	/// _key plus a per-field key.
	/// </summary>
	public class GDEStoneData : IGDEData
	{
		/// <summary>
		/// The base constructor receives the key first, then the key is registered with the manager
		/// under this class's schema name, so every instance, clones included, is known to the
		/// manager from construction.
		/// </summary>
		public GDEStoneData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		
		#region Member Properties
		/// <summary>
		/// Getter returns the cached field; the setter keeps the cache and the manager's stored
		/// value in step.
		/// </summary>
		public int id
		{
			get { return _id; } 
			set
			{
				// The write is skipped when the value is unchanged, so assigning the same number
				// twice calls SetInt once, and assigning 0 to a fresh item never calls it at all.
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
			set
			{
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
			set
			{
				if ( _num != value )
				{
					_num = value;
					GDEDataManager.SetInt( _key, numKey, _num );
				}
			}
		}

		public int stoneType
		{
			get { return _stoneType; } 
			set
			{
				if ( _stoneType != value )
				{
					_stoneType = value;
					GDEDataManager.SetInt( _key, stoneTypeKey, _stoneType );
				}
			}
		}

		public int index
		{
			get { return _index; } 
			set
			{
				if ( _index != value )
				{
					_index = value;
					GDEDataManager.SetInt( _key, indexKey, _index );
				}
			}
		}

		public int upLv
		{
			get { return _upLv; } 
			set
			{
				if ( _upLv != value )
				{
					_upLv = value;
					GDEDataManager.SetInt( _key, upLvKey, _upLv );
				}
			}
		}

		#endregion
		
		#region Persistence
		/// <summary>
		/// Builds a plain dictionary for this item: a "_gdeSchema" entry naming the schema,
		/// followed by one merged entry set per field produced by ToGDEDict with that field's key.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			// The schema tag must match this class's schema; only the string literal identifies
			// which type the dictionary belongs to.
			dict.Add( "_gdeSchema", "Stone" );
			dict.Merge( true, this.id.ToGDEDict(idKey) );
			dict.Merge( true, this.lv.ToGDEDict(lvKey) );
			dict.Merge( true, this.num.ToGDEDict(numKey) );
			dict.Merge( true, this.stoneType.ToGDEDict(stoneTypeKey) );
			dict.Merge( true, this.index.ToGDEDict(indexKey) );
			dict.Merge( true, this.upLv.ToGDEDict(upLvKey) );
			return dict ;
		}
		
		/// <summary>
		/// Empty because every field of this schema is a plain int, so there is nothing extra to
		/// rebuild.
		/// </summary>
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		/// <summary>
		/// Sets _key before anything else, because LoadFromSavedData and every later setter or
		/// reset use _key to address the manager.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey ;
			// With no dictionary, the fields keep their current values and go straight through
			// LoadFromSavedData.
			if ( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				dict.TryGetInt(idKey, out _id);
				dict.TryGetInt(lvKey, out _lv);
				dict.TryGetInt(numKey, out _num);
				dict.TryGetInt(stoneTypeKey, out _stoneType);
				dict.TryGetInt(indexKey, out _index);
				dict.TryGetInt(upLvKey, out _upLv);
				// Runs after the dictionary reads, so each value read from dict is handed to
				// GetInt as its third argument, and the field ends up holding whatever GetInt
				// returns.
				LoadFromSavedData( dataKey );
			}
		}

		/// <summary>
		/// Reassigns each field from GetInt using this item's key and the field key, passing the
		/// field's current value as the third argument; it also sets _key, so it can be called
		/// directly.
		/// </summary>
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey ;
			_id = GDEDataManager.GetInt(_key, idKey, _id);
			_lv = GDEDataManager.GetInt(_key, lvKey, _lv);
			_num = GDEDataManager.GetInt(_key, numKey, _num);
			_stoneType = GDEDataManager.GetInt(_key, stoneTypeKey, _stoneType);
			_index = GDEDataManager.GetInt(_key, indexKey, _index);
			_upLv = GDEDataManager.GetInt(_key, upLvKey, _upLv);
		}

		/// <summary>
		/// Creates a new item under a fresh GUID key. The constructor registers that key. Each
		/// value is then copied through the public setters so that it reaches the manager under the
		/// new key.
		/// </summary>
		public GDEStoneData ShallowClone()
		{
			var newKey = System.Guid.NewGuid().ToString() ;
			var newItem = new GDEStoneData( newKey );
			
			// Because the setters skip equal values and a new item's ints start at 0, a source
			// field of 0 produces no SetInt call for the clone; a source lv of 3 does produce one.
			newItem.id = this.id ;
			newItem.lv = this.lv ;
			newItem.num = this.num ;
			newItem.stoneType = this.stoneType ;
			newItem.index = this.index ;
			newItem.upLv = this.upLv ;
			return newItem ;
		}

		/// <summary>
		/// Identical to ShallowClone here, since the item holds only ints and there is no nested
		/// data to copy separately.
		/// </summary>
		public GDEStoneData DeepClone()
		{
			GDEStoneData newItem = ShallowClone() ;
			return newItem ;
		}
		#endregion

		#region Reset
		/// <summary>
		/// Resets one field in the manager, then reads the item's dictionary back to refresh the
		/// cached field; the reset must come first or the old value would be read.
		/// </summary>
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			// TryGetInt writes into the backing field directly, bypassing the setter, so no SetInt
			// call follows the reset.
			dict.TryGetInt(idKey, out _id);
		}

		public void Reset_lv()
		{
			GDEDataManager.ResetToDefault(_key, lvKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(lvKey, out _lv);
		}

		public void Reset_num()
		{
			GDEDataManager.ResetToDefault(_key, numKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(numKey, out _num);
		}

		public void Reset_stoneType()
		{
			GDEDataManager.ResetToDefault(_key, stoneTypeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(stoneTypeKey, out _stoneType);
		}

		public void Reset_index()
		{
			GDEDataManager.ResetToDefault(_key, indexKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(indexKey, out _index);
		}

		public void Reset_upLv()
		{
			GDEDataManager.ResetToDefault(_key, upLvKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(upLvKey, out _upLv);
		}

		/// <summary>
		/// Resets every field key in the manager, fetches the item's dictionary once and reloads
		/// all fields through LoadFromDict, which also ends in LoadFromSavedData.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, idKey);			
			GDEDataManager.ResetToDefault(_key, lvKey);			
			GDEDataManager.ResetToDefault(_key, numKey);			
			GDEDataManager.ResetToDefault(_key, stoneTypeKey);			
			GDEDataManager.ResetToDefault(_key, indexKey);			
			GDEDataManager.ResetToDefault(_key, upLvKey);			
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			// If Get yields a null dictionary, LoadFromDict takes its null branch and reloads from
			// saved data only.
			LoadFromDict( _key, dict );
		}
		#endregion
    	
		#region Local Vars
		/// <summary>
		/// Static and shared by every Stone instance; these strings are the stored field names, so
		/// changing one changes where the value is read and written.
		/// </summary>
		static string idKey = "id" ;
		static string lvKey = "lv" ;
		static string numKey = "num" ;
		static string stoneTypeKey = "stoneType" ;
		static string indexKey = "index" ;
		static string upLvKey = "upLv" ;
		/// <summary>
		/// Backing fields; they are written directly only by the load and reset paths, which avoids
		/// triggering SetInt.
		/// </summary>
		private int _id ;
		private int _lv ;
		private int _num ;
		private int _stoneType ;
		private int _index ;
		private int _upLv ;
		#endregion
	}
}

namespace GameDataEditor
{
	/// <summary>
	/// Item of schema "StoneTeam" holding three int fields, with the same write-through, load and
	/// reset flow as the Stone class.
	/// </summary>
	public class GDEStoneTeamData : IGDEData
	{
		public GDEStoneTeamData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		
		#region Member Properties
		/// <summary>
		/// Each of the three knight fields follows the same setter pattern: the cached value is
		/// updated and SetInt is called only when the new value differs.
		/// </summary>
		public int knight1Hashcode
		{
			get { return _knight1Hashcode; } 
			set
			{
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
			// "StoneTeam" distinguishes this dictionary from WoodTeam's, whose three field keys
			// are identical.
			dict.Add( "_gdeSchema", "StoneTeam" );
			dict.Merge( true, this.knight1Hashcode.ToGDEDict(knight1HashcodeKey) );
			dict.Merge( true, this.knight2Hashcode.ToGDEDict(knight2HashcodeKey) );
			dict.Merge( true, this.knight3Hashcode.ToGDEDict(knight3HashcodeKey) );
			return dict ;
		}
		
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey ;
			if ( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				// Dictionary values are read first and then overridden by the LoadFromSavedData
				// call below, as in every class here.
				dict.TryGetInt(knight1HashcodeKey, out _knight1Hashcode);
				dict.TryGetInt(knight2HashcodeKey, out _knight2Hashcode);
				dict.TryGetInt(knight3HashcodeKey, out _knight3Hashcode);
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey ;
			_knight1Hashcode = GDEDataManager.GetInt(_key, knight1HashcodeKey, _knight1Hashcode);
			_knight2Hashcode = GDEDataManager.GetInt(_key, knight2HashcodeKey, _knight2Hashcode);
			_knight3Hashcode = GDEDataManager.GetInt(_key, knight3HashcodeKey, _knight3Hashcode);
		}

		/// <summary>
		/// The fresh GUID key keeps the clone's stored values separate from the source's; all three
		/// fields are copied through setters, so zeros are not written.
		/// </summary>
		public GDEStoneTeamData ShallowClone()
		{
			var newKey = System.Guid.NewGuid().ToString() ;
			var newItem = new GDEStoneTeamData( newKey );
			
			newItem.knight1Hashcode = this.knight1Hashcode ;
			newItem.knight2Hashcode = this.knight2Hashcode ;
			newItem.knight3Hashcode = this.knight3Hashcode ;
			return newItem ;
		}

		public GDEStoneTeamData DeepClone()
		{
			GDEStoneTeamData newItem = ShallowClone() ;
			return newItem ;
		}
		#endregion

		#region Reset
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
		/// Resets all three knight keys before the single reload, so the reload sees every default
		/// at once.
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
		/// Same key strings as WoodTeam, but stored under different item keys, so the two never
		/// share values.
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

namespace GameDataEditor
{
	/// <summary>
	/// Item of schema "Sword" with three int fields, following the same register, write-through,
	/// load and reset flow as Stone.
	/// </summary>
	public class GDESwordData : IGDEData
	{
		public GDESwordData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		
		#region Member Properties
		public int id
		{
			get { return _id; } 
			set
			{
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
			set
			{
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
			set
			{
				if ( _num != value )
				{
					_num = value;
					GDEDataManager.SetInt( _key, numKey, _num );
				}
			}
		}

		#endregion
		
		#region Persistence
		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			// The dictionary carries the "Sword" tag, then the id, lv and num entries in
			// declaration order.
			dict.Add( "_gdeSchema", "Sword" );
			dict.Merge( true, this.id.ToGDEDict(idKey) );
			dict.Merge( true, this.lv.ToGDEDict(lvKey) );
			dict.Merge( true, this.num.ToGDEDict(numKey) );
			return dict ;
		}
		
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey ;
			if ( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				// Missing keys are handled by TryGetInt; whatever it leaves in the field is what
				// LoadFromSavedData then passes on to GetInt.
				dict.TryGetInt(idKey, out _id);
				dict.TryGetInt(lvKey, out _lv);
				dict.TryGetInt(numKey, out _num);
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey ;
			_id = GDEDataManager.GetInt(_key, idKey, _id);
			_lv = GDEDataManager.GetInt(_key, lvKey, _lv);
			_num = GDEDataManager.GetInt(_key, numKey, _num);
		}

		/// <summary>
		/// New GUID key, registration in the constructor, then field copies through setters so the
		/// clone persists under its own key.
		/// </summary>
		public GDESwordData ShallowClone()
		{
			var newKey = System.Guid.NewGuid().ToString() ;
			var newItem = new GDESwordData( newKey );
			
			newItem.id = this.id ;
			newItem.lv = this.lv ;
			newItem.num = this.num ;
			return newItem ;
		}

		public GDESwordData DeepClone()
		{
			GDESwordData newItem = ShallowClone() ;
			return newItem ;
		}
		#endregion

		#region Reset
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(idKey, out _id);
		}

		public void Reset_lv()
		{
			GDEDataManager.ResetToDefault(_key, lvKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(lvKey, out _lv);
		}

		public void Reset_num()
		{
			GDEDataManager.ResetToDefault(_key, numKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(numKey, out _num);
		}

		/// <summary>
		/// All three field keys are reset in the manager first, then one fetch and LoadFromDict
		/// refresh the cache.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, idKey);			
			GDEDataManager.ResetToDefault(_key, lvKey);			
			GDEDataManager.ResetToDefault(_key, numKey);			
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			LoadFromDict( _key, dict );
		}
		#endregion
    	
		#region Local Vars
		/// <summary>
		/// Static per-class keys; the "id", "lv" and "num" strings match Stone's but are stored
		/// under each item's own key.
		/// </summary>
		static string idKey = "id" ;
		static string lvKey = "lv" ;
		static string numKey = "num" ;
		private int _id ;
		private int _lv ;
		private int _num ;
		#endregion
	}
}

namespace GameDataEditor
{
	/// <summary>
	/// Item of schema "Target" mixing four int fields and two string fields; the strings use
	/// SetString, TryGetString and GetString in place of the int calls.
	/// </summary>
	public class GDETargetData : IGDEData
	{
		public GDETargetData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		
		#region Member Properties
		public int targetNum
		{
			get { return _targetNum; } 
			set
			{
				if ( _targetNum != value )
				{
					_targetNum = value;
					GDEDataManager.SetInt( _key, targetNumKey, _targetNum );
				}
			}
		}

		public int targetID
		{
			get { return _targetID; } 
			set
			{
				if ( _targetID != value )
				{
					_targetID = value;
					GDEDataManager.SetInt( _key, targetIDKey, _targetID );
				}
			}
		}

		public int NPCID
		{
			get { return _NPCID; } 
			set
			{
				if ( _NPCID != value )
				{
					_NPCID = value;
					GDEDataManager.SetInt( _key, NPCIDKey, _NPCID );
				}
			}
		}

		public int id
		{
			get { return _id; } 
			set
			{
				if ( _id != value )
				{
					_id = value;
					GDEDataManager.SetInt( _key, idKey, _id );
				}
			}
		}

		/// <summary>
		/// String setter: != on strings compares contents, so assigning an equal string held in a
		/// different instance does not call SetString.
		/// </summary>
		public string targetType
		{
			get { return _targetType; } 
			set
			{
				if ( _targetType != value )
				{
					_targetType = value;
					// Null is a possible value here, since the backing field starts as null;
					// assigning null to a fresh item is skipped by the comparison.
					GDEDataManager.SetString( _key, targetTypeKey, _targetType );
				}
			}
		}

		public string missionType
		{
			get { return _missionType; } 
			set
			{
				if ( _missionType != value )
				{
					_missionType = value;
					GDEDataManager.SetString( _key, missionTypeKey, _missionType );
				}
			}
		}

		#endregion
		
		#region Persistence
		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			// Entries follow declaration order: the four ints, then targetType and missionType.
			dict.Add( "_gdeSchema", "Target" );
			dict.Merge( true, this.targetNum.ToGDEDict(targetNumKey) );
			dict.Merge( true, this.targetID.ToGDEDict(targetIDKey) );
			dict.Merge( true, this.NPCID.ToGDEDict(NPCIDKey) );
			dict.Merge( true, this.id.ToGDEDict(idKey) );
			dict.Merge( true, this.targetType.ToGDEDict(targetTypeKey) );
			dict.Merge( true, this.missionType.ToGDEDict(missionTypeKey) );
			return dict ;
		}
		
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey ;
			if ( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				dict.TryGetInt(targetNumKey, out _targetNum);
				dict.TryGetInt(targetIDKey, out _targetID);
				dict.TryGetInt(NPCIDKey, out _NPCID);
				dict.TryGetInt(idKey, out _id);
				// Strings are read with TryGetString; the field keeps its prior value for
				// LoadFromSavedData to pass on if the read leaves it unchanged.
				dict.TryGetString(targetTypeKey, out _targetType);
				dict.TryGetString(missionTypeKey, out _missionType);
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey ;
			_targetNum = GDEDataManager.GetInt(_key, targetNumKey, _targetNum);
			_targetID = GDEDataManager.GetInt(_key, targetIDKey, _targetID);
			_NPCID = GDEDataManager.GetInt(_key, NPCIDKey, _NPCID);
			_id = GDEDataManager.GetInt(_key, idKey, _id);
			// The string fields go through GetString with the current value as the third argument,
			// mirroring the int fields.
			_targetType = GDEDataManager.GetString(_key, targetTypeKey, _targetType);
			_missionType = GDEDataManager.GetString(_key, missionTypeKey, _missionType);
		}

		public GDETargetData ShallowClone()
		{
			var newKey = System.Guid.NewGuid().ToString() ;
			var newItem = new GDETargetData( newKey );
			
			newItem.targetNum = this.targetNum ;
			newItem.targetID = this.targetID ;
			newItem.NPCID = this.NPCID ;
			newItem.id = this.id ;
			// Strings are immutable, so sharing the same string between source and clone is
			// enough; the clone still writes its copy through SetString.
			newItem.targetType = this.targetType ;
			newItem.missionType = this.missionType ;
			return newItem ;
		}

		public GDETargetData DeepClone()
		{
			GDETargetData newItem = ShallowClone() ;
			return newItem ;
		}
		#endregion

		#region Reset
		public void Reset_targetNum()
		{
			GDEDataManager.ResetToDefault(_key, targetNumKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(targetNumKey, out _targetNum);
		}

		public void Reset_targetID()
		{
			GDEDataManager.ResetToDefault(_key, targetIDKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(targetIDKey, out _targetID);
		}

		public void Reset_NPCID()
		{
			GDEDataManager.ResetToDefault(_key, NPCIDKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(NPCIDKey, out _NPCID);
		}

		/// <summary>
		/// Resetting id here affects only this Target item's key, not Stone's or Sword's id,
		/// because calls are addressed by _key.
		/// </summary>
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(idKey, out _id);
		}

		public void Reset_targetType()
		{
			GDEDataManager.ResetToDefault(_key, targetTypeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetString(targetTypeKey, out _targetType);
		}

		public void Reset_missionType()
		{
			GDEDataManager.ResetToDefault(_key, missionTypeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetString(missionTypeKey, out _missionType);
		}

		/// <summary>
		/// All six keys are reset, though not in declaration order; the single Get and LoadFromDict
		/// afterward reload every field together.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, targetNumKey);			
			GDEDataManager.ResetToDefault(_key, targetIDKey);			
			GDEDataManager.ResetToDefault(_key, targetTypeKey);			
			GDEDataManager.ResetToDefault(_key, missionTypeKey);			
			GDEDataManager.ResetToDefault(_key, NPCIDKey);			
			GDEDataManager.ResetToDefault(_key, idKey);			
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			LoadFromDict( _key, dict );
		}
		#endregion
    	
		#region Local Vars
		static string targetNumKey = "targetNum" ;
		static string targetIDKey = "targetID" ;
		static string NPCIDKey = "NPCID" ;
		static string idKey = "id" ;
		static string targetTypeKey = "targetType" ;
		static string missionTypeKey = "missionType" ;
		private int _targetNum ;
		private int _targetID ;
		private int _NPCID ;
		private int _id ;
		private string _targetType ;
		private string _missionType ;
		#endregion
	}
}

namespace GameDataEditor
{
	/// <summary>
	/// Item of schema "WoodTeam", structurally the same as StoneTeam with three int knight fields,
	/// but tagged with its own schema name.
	/// </summary>
	public class GDEWoodTeamData : IGDEData
	{
		public GDEWoodTeamData( string key ) : base(key)
		{
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		
		#region Member Properties
		public int knight1Hashcode
		{
			get { return _knight1Hashcode; } 
			set
			{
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
			// "WoodTeam" is the only part of this dictionary that tells it apart from a StoneTeam
			// dictionary.
			dict.Add( "_gdeSchema", "WoodTeam" );
			dict.Merge( true, this.knight1Hashcode.ToGDEDict(knight1HashcodeKey) );
			dict.Merge( true, this.knight2Hashcode.ToGDEDict(knight2HashcodeKey) );
			dict.Merge( true, this.knight3Hashcode.ToGDEDict(knight3HashcodeKey) );
			return dict ;
		}
		
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}

		/// <summary>
		/// As in the other classes, _key is set first; a null dictionary skips straight to
		/// LoadFromSavedData.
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
				dict.TryGetInt(knight1HashcodeKey, out _knight1Hashcode);
				dict.TryGetInt(knight2HashcodeKey, out _knight2Hashcode);
				dict.TryGetInt(knight3HashcodeKey, out _knight3Hashcode);
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey ;
			_knight1Hashcode = GDEDataManager.GetInt(_key, knight1HashcodeKey, _knight1Hashcode);
			_knight2Hashcode = GDEDataManager.GetInt(_key, knight2HashcodeKey, _knight2Hashcode);
			_knight3Hashcode = GDEDataManager.GetInt(_key, knight3HashcodeKey, _knight3Hashcode);
		}

		/// <summary>
		/// Copies the three knight values into a newly registered item under a GUID key; with the
		/// default 0 in the clone, only nonzero values trigger SetInt.
		/// </summary>
		public GDEWoodTeamData ShallowClone()
		{
			var newKey = System.Guid.NewGuid().ToString() ;
			var newItem = new GDEWoodTeamData( newKey );
			
			newItem.knight1Hashcode = this.knight1Hashcode ;
			newItem.knight2Hashcode = this.knight2Hashcode ;
			newItem.knight3Hashcode = this.knight3Hashcode ;
			return newItem ;
		}

		public GDEWoodTeamData DeepClone()
		{
			GDEWoodTeamData newItem = ShallowClone() ;
			return newItem ;
		}
		#endregion

		#region Reset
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

		/// <summary>
		/// Same reset-then-read order as the other per-field resets; the read updates the backing
		/// field without calling the setter.
		/// </summary>
		public void Reset_knight3Hashcode()
		{
			GDEDataManager.ResetToDefault(_key, knight3HashcodeKey);
			Dictionary<string, object> dict ;
			GDEDataManager.Get( _key, out dict ) ;
			dict.TryGetInt(knight3HashcodeKey, out _knight3Hashcode);
		}

		/// <summary>
		/// Resets all three knight keys, then reloads through LoadFromDict so the cached fields
		/// match the manager.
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
		/// Static keys shared by all WoodTeam items; they must match the names used in SaveToDict
		/// and in any existing stored data.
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
