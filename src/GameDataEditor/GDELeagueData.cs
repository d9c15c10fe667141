/*
 * Represents one League-schema record held by GDEDataManager under a string key, as thirteen int
 * fields. Every property setter mirrors a changed value into the manager at once, so the manager
 * stays in step with the object. Loading fills the fields from an optional dictionary and then
 * from the manager's saved data. ResetAll and the Reset_ methods push defaults back into the
 * manager and re-read them. SaveToDict produces a dictionary labelled with the schema name.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
	public class GDELeagueData : IGDEData
	{
		/// <summary>
		/// Storage field names, one per property. The same string is used by the setter,
		/// SaveToDict, LoadFromDict, LoadFromSavedData and the matching Reset method, so all five
		/// must agree for a value to round-trip.
		/// </summary>
		private static string maxKnightNumKey = "maxKnightNum";
		private static string maxDispatchNumKey = "maxDispatchNum";
		private static string maxKnightHireLevelKey = "maxKnightHireLevel";
		private static string unlockLvPaladinKey = "unlockLvPaladin";
		private static string unlockLvArcherKey = "unlockLvArcher";
		private static string unlockLvPriestKey = "unlockLvPriest";
		private static string unlockLvMageKey = "unlockLvMage";
		private static string unlockLvSoldierKey = "unlockLvSoldier";
		private static string currentMineIDKey = "currentMineID";
		private static string unlockLvThiefKey = "unlockLvThief";
		private static string unlockLvTrampKey = "unlockLvTramp";
		private static string unlockLvAngelKey = "unlockLvAngel";
		private static string unlockLvElfKey = "unlockLvElf";
		
		/// <summary>
		/// Backing fields start at 0 and hold whatever the last load, setter or reset left; the
		/// getters return them without asking the manager.
		/// </summary>
		private int _maxKnightNum;
		
		private int _maxDispatchNum;
		
		private int _maxKnightHireLevel;
		
		private int _unlockLvPaladin;
		
		private int _unlockLvArcher;
		
		private int _unlockLvPriest;
		
		private int _unlockLvMage;
		
		private int _unlockLvSoldier;
		
		private int _currentMineID;
		
		private int _unlockLvThief;
		
		private int _unlockLvTramp;
		
		private int _unlockLvAngel;
		
		private int _unlockLvElf;

		
		public GDELeagueData( string key ) : base(key)
		{
			// Registration happens before any field is set, so the record is known to the manager
			// even while all fields are still 0.
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		public int maxKnightNum 
		{
			get
			{
				return _maxKnightNum;
			}
			set
			{
				// The equality check skips redundant writes: setting maxKnightNum to 3 when it is
				// already 3 leaves the manager untouched, while going from 3 to 4 calls SetInt
				// once with 4.
				if( _maxKnightNum != value )
				{
					_maxKnightNum = value;
					GDEDataManager.SetInt( _key, maxKnightNumKey, _maxKnightNum );
				}
			}
		}
		
		public int maxDispatchNum 
		{
			get
			{
				return _maxDispatchNum;
			}
			set
			{
				if( _maxDispatchNum != value )
				{
					_maxDispatchNum = value;
					GDEDataManager.SetInt( _key, maxDispatchNumKey, _maxDispatchNum );
				}
			}
		}
		
		public int maxKnightHireLevel 
		{
			get
			{
				return _maxKnightHireLevel;
			}
			set
			{
				if( _maxKnightHireLevel != value )
				{
					_maxKnightHireLevel = value;
					GDEDataManager.SetInt( _key, maxKnightHireLevelKey, _maxKnightHireLevel );
				}
			}
		}
		
		/// <summary>
		/// Like every unlockLv property, this stores a plain int with no range check, so negative
		/// or very large values are written as given.
		/// </summary>
		public int unlockLvPaladin 
		{
			get
			{
				return _unlockLvPaladin;
			}
			set
			{
				if( _unlockLvPaladin != value )
				{
					_unlockLvPaladin = value;
					GDEDataManager.SetInt( _key, unlockLvPaladinKey, _unlockLvPaladin );
				}
			}
		}
		
		public int unlockLvArcher 
		{
			get
			{
				return _unlockLvArcher;
			}
			set
			{
				if( _unlockLvArcher != value )
				{
					_unlockLvArcher = value;
					GDEDataManager.SetInt( _key, unlockLvArcherKey, _unlockLvArcher );
				}
			}
		}
		
		public int unlockLvPriest 
		{
			get
			{
				return _unlockLvPriest;
			}
			set
			{
				if( _unlockLvPriest != value )
				{
					_unlockLvPriest = value;
					GDEDataManager.SetInt( _key, unlockLvPriestKey, _unlockLvPriest );
				}
			}
		}
		
		public int unlockLvMage 
		{
			get
			{
				return _unlockLvMage;
			}
			set
			{
				if( _unlockLvMage != value )
				{
					_unlockLvMage = value;
					GDEDataManager.SetInt( _key, unlockLvMageKey, _unlockLvMage );
				}
			}
		}
		
		public int unlockLvSoldier 
		{
			get
			{
				return _unlockLvSoldier;
			}
			set
			{
				if( _unlockLvSoldier != value )
				{
					_unlockLvSoldier = value;
					GDEDataManager.SetInt( _key, unlockLvSoldierKey, _unlockLvSoldier );
				}
			}
		}
		
		public int currentMineID 
		{
			get
			{
				return _currentMineID;
			}
			set
			{
				if( _currentMineID != value )
				{
					_currentMineID = value;
					GDEDataManager.SetInt( _key, currentMineIDKey, _currentMineID );
				}
			}
		}
		
		public int unlockLvThief 
		{
			get
			{
				return _unlockLvThief;
			}
			set
			{
				if( _unlockLvThief != value )
				{
					_unlockLvThief = value;
					GDEDataManager.SetInt( _key, unlockLvThiefKey, _unlockLvThief );
				}
			}
		}
		
		public int unlockLvTramp 
		{
			get
			{
				return _unlockLvTramp;
			}
			set
			{
				if( _unlockLvTramp != value )
				{
					_unlockLvTramp = value;
					GDEDataManager.SetInt( _key, unlockLvTrampKey, _unlockLvTramp );
				}
			}
		}
		
		public int unlockLvAngel 
		{
			get
			{
				return _unlockLvAngel;
			}
			set
			{
				if( _unlockLvAngel != value )
				{
					_unlockLvAngel = value;
					GDEDataManager.SetInt( _key, unlockLvAngelKey, _unlockLvAngel );
				}
			}
		}
		
		public int unlockLvElf 
		{
			get
			{
				return _unlockLvElf;
			}
			set
			{
				if( _unlockLvElf != value )
				{
					_unlockLvElf = value;
					GDEDataManager.SetInt( _key, unlockLvElfKey, _unlockLvElf );
				}
			}
		}
		
		public override Dictionary<string,object> SaveToDict()
		{
			Dictionary<string,object> dict = new Dictionary<string,object>();
			// The first entry tags the dictionary with the schema name, followed by one merge per
			// field in declaration order; each merge adds what ToGDEDict builds for that value
			// under its field key.
			dict.Add( "_gdeSchema", "League" );
			dict.Merge( true, maxKnightNum.ToGDEDict( maxKnightNumKey ) );
			dict.Merge( true, maxDispatchNum.ToGDEDict( maxDispatchNumKey ) );
			dict.Merge( true, maxKnightHireLevel.ToGDEDict( maxKnightHireLevelKey ) );
			dict.Merge( true, unlockLvPaladin.ToGDEDict( unlockLvPaladinKey ) );
			dict.Merge( true, unlockLvArcher.ToGDEDict( unlockLvArcherKey ) );
			dict.Merge( true, unlockLvPriest.ToGDEDict( unlockLvPriestKey ) );
			dict.Merge( true, unlockLvMage.ToGDEDict( unlockLvMageKey ) );
			dict.Merge( true, unlockLvSoldier.ToGDEDict( unlockLvSoldierKey ) );
			dict.Merge( true, currentMineID.ToGDEDict( currentMineIDKey ) );
			dict.Merge( true, unlockLvThief.ToGDEDict( unlockLvThiefKey ) );
			dict.Merge( true, unlockLvTramp.ToGDEDict( unlockLvTrampKey ) );
			dict.Merge( true, unlockLvAngel.ToGDEDict( unlockLvAngelKey ) );
			dict.Merge( true, unlockLvElf.ToGDEDict( unlockLvElfKey ) );
			return dict;
		}

		/// <summary>
		/// No field of this schema is a nested or list item, so there is nothing to rebuild and the
		/// flag is ignored.
		/// </summary>
		public override void UpdateCustomItems( bool rebuildKeyList )
		{

		}

		public override void LoadFromDict( string dataKey, Dictionary<string,object> dict )
		{
			_key = dataKey;
			// With no dictionary, the fields keep their current values and are only refreshed from
			// saved data.
			if( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				// Each TryGetInt writes its field through an out parameter, which C# requires the
				// callee to assign, so every one of the thirteen fields is overwritten here even
				// when its key is missing from the dictionary.
				dict.TryGetInt( maxKnightNumKey, out _maxKnightNum );
				dict.TryGetInt( maxDispatchNumKey, out _maxDispatchNum );
				dict.TryGetInt( maxKnightHireLevelKey, out _maxKnightHireLevel );
				dict.TryGetInt( unlockLvPaladinKey, out _unlockLvPaladin );
				dict.TryGetInt( unlockLvArcherKey, out _unlockLvArcher );
				dict.TryGetInt( unlockLvPriestKey, out _unlockLvPriest );
				dict.TryGetInt( unlockLvMageKey, out _unlockLvMage );
				dict.TryGetInt( unlockLvSoldierKey, out _unlockLvSoldier );
				dict.TryGetInt( currentMineIDKey, out _currentMineID );
				dict.TryGetInt( unlockLvThiefKey, out _unlockLvThief );
				dict.TryGetInt( unlockLvTrampKey, out _unlockLvTramp );
				dict.TryGetInt( unlockLvAngelKey, out _unlockLvAngel );
				dict.TryGetInt( unlockLvElfKey, out _unlockLvElf );
				// Saved data is read last, so a value the manager holds for this key wins over the
				// dictionary value, which only serves as the fallback.
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			// The current field value is passed as the fallback argument, so when the manager
			// returns it the field is unchanged. After a dictionary load that fallback is the
			// dictionary's value, for example a maxKnightNum of 5.
			_maxKnightNum = GDEDataManager.GetInt( _key, maxKnightNumKey, _maxKnightNum );
			_maxDispatchNum = GDEDataManager.GetInt( _key, maxDispatchNumKey, _maxDispatchNum );
			_maxKnightHireLevel = GDEDataManager.GetInt( _key, maxKnightHireLevelKey, _maxKnightHireLevel );
			_unlockLvPaladin = GDEDataManager.GetInt( _key, unlockLvPaladinKey, _unlockLvPaladin );
			_unlockLvArcher = GDEDataManager.GetInt( _key, unlockLvArcherKey, _unlockLvArcher );
			_unlockLvPriest = GDEDataManager.GetInt( _key, unlockLvPriestKey, _unlockLvPriest );
			_unlockLvMage = GDEDataManager.GetInt( _key, unlockLvMageKey, _unlockLvMage );
			_unlockLvSoldier = GDEDataManager.GetInt( _key, unlockLvSoldierKey, _unlockLvSoldier );
			_currentMineID = GDEDataManager.GetInt( _key, currentMineIDKey, _currentMineID );
			_unlockLvThief = GDEDataManager.GetInt( _key, unlockLvThiefKey, _unlockLvThief );
			_unlockLvTramp = GDEDataManager.GetInt( _key, unlockLvTrampKey, _unlockLvTramp );
			_unlockLvAngel = GDEDataManager.GetInt( _key, unlockLvAngelKey, _unlockLvAngel );
			_unlockLvElf = GDEDataManager.GetInt( _key, unlockLvElfKey, _unlockLvElf );
		}

		/// <summary>
		/// Builds a new record under a random GUID key, which registers it with the manager as a
		/// separate item, and copies the thirteen values through the setters. Because the new
		/// instance starts at 0, only nonzero values reach SetInt: copying a maxKnightNum of 10
		/// writes 10, while an unlockLvElf of 0 writes nothing.
		/// </summary>
		public GDELeagueData ShallowClone()
		{
			string _target;
			Guid _uuid = Guid.NewGuid();
			_target= _uuid.ToString();
			GDELeagueData copy = new GDELeagueData(_target);
			copy.maxKnightNum = this.maxKnightNum;
			copy.maxDispatchNum = this.maxDispatchNum;
			copy.maxKnightHireLevel = this.maxKnightHireLevel;
			copy.unlockLvPaladin = this.unlockLvPaladin;
			copy.unlockLvArcher = this.unlockLvArcher;
			copy.unlockLvPriest = this.unlockLvPriest;
			copy.unlockLvMage = this.unlockLvMage;
			copy.unlockLvSoldier = this.unlockLvSoldier;
			copy.currentMineID = this.currentMineID;
			copy.unlockLvThief = this.unlockLvThief;
			copy.unlockLvTramp = this.unlockLvTramp;
			copy.unlockLvAngel = this.unlockLvAngel;
			copy.unlockLvElf = this.unlockLvElf;
			return copy;
		}
		/// <summary>
		/// Every field is an int, so the shallow copy already shares no state with the source and
		/// is returned as the deep copy.
		/// </summary>
		public GDELeagueData DeepClone()
		{
			GDELeagueData copy = this.ShallowClone();

			return copy;
		}
		/// <summary>
		/// Asks the manager to restore the default for this one key, then fetches the whole record
		/// dictionary and copies only this field out of it; the other twelve fields keep their
		/// in-memory values.
		/// </summary>
		public void Reset_maxKnightNum()
		{
			GDEDataManager.ResetToDefault( _key, maxKnightNumKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxKnightNumKey, out _maxKnightNum);
		}
		public void Reset_maxDispatchNum()
		{
			GDEDataManager.ResetToDefault( _key, maxDispatchNumKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxDispatchNumKey, out _maxDispatchNum);
		}
		public void Reset_maxKnightHireLevel()
		{
			GDEDataManager.ResetToDefault( _key, maxKnightHireLevelKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxKnightHireLevelKey, out _maxKnightHireLevel);
		}
		public void Reset_unlockLvPaladin()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvPaladinKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvPaladinKey, out _unlockLvPaladin);
		}
		public void Reset_unlockLvArcher()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvArcherKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvArcherKey, out _unlockLvArcher);
		}
		public void Reset_unlockLvPriest()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvPriestKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvPriestKey, out _unlockLvPriest);
		}
		public void Reset_unlockLvMage()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvMageKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvMageKey, out _unlockLvMage);
		}
		public void Reset_unlockLvSoldier()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvSoldierKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvSoldierKey, out _unlockLvSoldier);
		}
		/// <summary>
		/// Unlike ResetAll, a single-field reset does not go through LoadFromSavedData, so
		/// currentMineID takes whatever TryGetInt reads from the fetched dictionary.
		/// </summary>
		public void Reset_currentMineID()
		{
			GDEDataManager.ResetToDefault( _key, currentMineIDKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(currentMineIDKey, out _currentMineID);
		}
		public void Reset_unlockLvThief()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvThiefKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvThiefKey, out _unlockLvThief);
		}
		public void Reset_unlockLvTramp()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvTrampKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvTrampKey, out _unlockLvTramp);
		}
		public void Reset_unlockLvAngel()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvAngelKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvAngelKey, out _unlockLvAngel);
		}
		/// <summary>
		/// This follows the same sequence as the other single-field resets. Adding a field to this
		/// schema needs its own key, property and reset method, plus entries in SaveToDict, both
		/// load methods, ShallowClone and ResetAll.
		/// </summary>
		public void Reset_unlockLvElf()
		{
			GDEDataManager.ResetToDefault( _key, unlockLvElfKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockLvElfKey, out _unlockLvElf);
		}
		/// <summary>
		/// All thirteen keys are reset before a single Get, so one dictionary fetch and one
		/// LoadFromDict call refresh every field, which then also re-reads saved data.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, maxKnightNumKey );
			GDEDataManager.ResetToDefault( _key, maxDispatchNumKey );
			GDEDataManager.ResetToDefault( _key, maxKnightHireLevelKey );
			GDEDataManager.ResetToDefault( _key, unlockLvPaladinKey );
			GDEDataManager.ResetToDefault( _key, unlockLvArcherKey );
			GDEDataManager.ResetToDefault( _key, unlockLvPriestKey );
			GDEDataManager.ResetToDefault( _key, unlockLvMageKey );
			GDEDataManager.ResetToDefault( _key, unlockLvSoldierKey );
			GDEDataManager.ResetToDefault( _key, currentMineIDKey );
			GDEDataManager.ResetToDefault( _key, unlockLvThiefKey );
			GDEDataManager.ResetToDefault( _key, unlockLvTrampKey );
			GDEDataManager.ResetToDefault( _key, unlockLvAngelKey );
			GDEDataManager.ResetToDefault( _key, unlockLvElfKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	}
}
