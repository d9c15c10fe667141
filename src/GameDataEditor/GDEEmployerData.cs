/*
 * Holds one Employer record in memory under a string key and keeps GDEDataManager in step with it.
 * Each property setter changes its backing field and, only when the value differs, passes it to
 * the manager's Set method for that type. LoadFromDict fills the fields from a supplied dictionary
 * and then calls LoadFromSavedData, which reads every field from the manager under the same key,
 * so those reads come last. SaveToDict goes the other way and turns the getters into a dictionary
 * tagged with the schema name. The Reset methods restore keys to their defaults in the manager and
 * copy the result into the fields, and ShallowClone makes a separate copy under a new GUID key.
 */
using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 雇员数据类

namespace GameDataEditor
{
    /// <summary>
    /// _key and the constructor taking the key come from IGDEData; every manager call below uses
    /// _key to address this record.
    /// </summary>
    public class GDEEmployerData : IGDEData
    {
		// Property keys (for non-custom types)
		private static string isHiredKey = "isHired";
		/// <summary>
		/// These strings are the field names used in the manager and in the SaveToDict/LoadFromDict
		/// dictionaries, so renaming one changes where that value is stored and read.
		/// </summary>
		private static string employerIdKey = "employerId";
		private static string employerLvKey = "employerLv";
		private static string employerExpKey = "employerExp";
		private static string n_employerExpKey = "n_employerExp";


		// Member variables
		private bool _isHired;
		/// <summary>
		/// The loaders and Reset methods assign these fields directly and bypass the setters, so
		/// those paths never call a Set method.
		/// </summary>
		private int _employerId;
		private int _employerLv;
		private int _employerExp;
		private string _n_employerExp;


		// Constructor
		public GDEEmployerData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public bool isHired
		{
			get { return _isHired; }
			set
			{
				if (_isHired != value)
				{
					_isHired = value;
					GDEDataManager.SetBool(_key, isHiredKey, _isHired);
				}
			}
		}
		public int employerId
		{
			get { return _employerId; }
			set
			{
				if (_employerId != value)
				{
					_employerId = value;
					GDEDataManager.SetInt(_key, employerIdKey, _employerId);
				}
			}
		}
		public int employerLv
		{
			get { return _employerLv; }
			set
			{
				// Example: if employerLv is 3, assigning 3 does nothing, while assigning 4 updates
				// the field and calls SetInt(_key, "employerLv", 4).
				if (_employerLv != value)
				{
					_employerLv = value;
					GDEDataManager.SetInt(_key, employerLvKey, _employerLv);
				}
			}
		}
		public int employerExp
		{
			get { return _employerExp; }
			set
			{
				if (_employerExp != value)
				{
					_employerExp = value;
					GDEDataManager.SetInt(_key, employerExpKey, _employerExp);
				}
			}
		}
		public string n_employerExp
		{
			get { return _n_employerExp; }
			set
			{
				// For strings, != compares contents, so an equal string with a different
				// reference, or null replaced by null, makes no SetString call.
				if (_n_employerExp != value)
				{
					_n_employerExp = value;
					GDEDataManager.SetString(_key, n_employerExpKey, _n_employerExp);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			// The "_gdeSchema" entry comes first, and the other entries use the same key strings
			// that LoadFromDict reads, so the two methods have to stay in step.
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			genDict.Add("_gdeSchema", "Employer");//Employer，标注该数据来自什么的表
			genDict.Merge(true, isHired.ToGDEDict(isHiredKey));
			genDict.Merge(true, employerId.ToGDEDict(employerIdKey));
			genDict.Merge(true, employerLv.ToGDEDict(employerLvKey));
			genDict.Merge(true, employerExp.ToGDEDict(employerExpKey));
			genDict.Merge(true, n_employerExp.ToGDEDict(n_employerExpKey));
			return genDict;
		}

		/// <summary>
		/// Left empty because the class holds only bool, int and string fields.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		// Load data from @dict, then sync with saved data
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// With no dictionary, the fields keep their current values and only the saved data is
			// read.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			dict.TryGetBool(isHiredKey, out _isHired);
			dict.TryGetInt(employerIdKey, out _employerId);
			dict.TryGetInt(employerLvKey, out _employerLv);
			dict.TryGetInt(employerExpKey, out _employerExp);
			dict.TryGetString(n_employerExpKey, out _n_employerExp);
			// This runs after the dictionary reads, so each manager Get receives the freshly read
			// field as its third argument and sets the field last.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_isHired = GDEDataManager.GetBool(_key, isHiredKey, _isHired);
			_employerId = GDEDataManager.GetInt(_key, employerIdKey, _employerId);
			_employerLv = GDEDataManager.GetInt(_key, employerLvKey, _employerLv);
			_employerExp = GDEDataManager.GetInt(_key, employerExpKey, _employerExp);
			_n_employerExp = GDEDataManager.GetString(_key, n_employerExpKey, _n_employerExp);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEEmployerData ShallowClone()
		{
			// The fresh GUID gives the copy its own key, and the constructor registers it, so the
			// copy's writes do not touch this record's entry.
			string dataKey;
			dataKey = System.Guid.NewGuid().ToString();

			GDEEmployerData newData = new GDEEmployerData(dataKey);
			// The copy goes through the setters, so a value equal to the new field's starting
			// value (false, 0 or null) is not written under the new key.
			newData.isHired = this.isHired;
			newData.employerId = this.employerId;
			newData.employerLv = this.employerLv;
			newData.employerExp = this.employerExp;
			newData.n_employerExp = this.n_employerExp;
			return newData;
		}
		public GDEEmployerData DeepClone()
		{
			// Every field is a value type or a string, so DeepClone returns the ShallowClone
			// result unchanged.
			GDEEmployerData newData = this.ShallowClone() as GDEEmployerData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_isHired()
		{
			// The manager's value is reset first, then the record's dictionary is fetched and the
			// value is copied straight into the field.
			GDEDataManager.ResetToDefault(_key, isHiredKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetBool(isHiredKey, out _isHired);
		}
		public void Reset_employerId()
		{
			GDEDataManager.ResetToDefault(_key, employerIdKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(employerIdKey, out _employerId);
		}
		public void Reset_employerLv()
		{
			GDEDataManager.ResetToDefault(_key, employerLvKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(employerLvKey, out _employerLv);
		}
		public void Reset_employerExp()
		{
			GDEDataManager.ResetToDefault(_key, employerExpKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(employerExpKey, out _employerExp);
		}
		public void Reset_n_employerExp()
		{
			GDEDataManager.ResetToDefault(_key, n_employerExpKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetString(n_employerExpKey, out _n_employerExp);
		}
		public override void ResetAll()
		{
			// ResetAll resets every key and then reloads through LoadFromDict; a null dictionary
			// from Get falls back to LoadFromSavedData alone.
			GDEDataManager.ResetToDefault(_key, employerIdKey);
			GDEDataManager.ResetToDefault(_key, employerLvKey);
			GDEDataManager.ResetToDefault(_key, isHiredKey);
			GDEDataManager.ResetToDefault(_key, employerExpKey);
			GDEDataManager.ResetToDefault(_key, n_employerExpKey);


			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			LoadFromDict(_key, genDict);
		}
	}
}
