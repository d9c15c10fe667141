/*
 * Holds one settings record: seven on/off flags (music, sound effects, auto battle, auto hang,
 * speed-3 mode, haptic touch, push) and an integer battleSpeed. Each property caches its value in
 * a private field and, when the value changes, writes it to GDEDataManager under the instance's
 * _key and a per-field key string. LoadFromDict reads a dictionary into the fields, then
 * LoadFromSavedData overrides them with the manager's saved values, so stored settings take
 * precedence. Each Reset_ method restores one key in the manager and re-reads it, while ResetAll
 * resets every key and reloads the whole record.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDESettingData : IGDEData
	{

		private bool _isMusicOn;
		private bool _isSoundEffectOn;
		private bool _isAutoBattle;
		private bool _isAutoHang;
		private bool _isSpeed3ModeEnabled;
		private bool _enableHapticTouch;
		private bool _enablePush;
		private int _battleSpeed;

        /// <summary>
        /// Every construction registers its key, including the GUID keys made by ShallowClone.
        /// </summary>
        public GDESettingData(string key): base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDESettingData>(), key);
        }

		#region Properties
		public bool isMusicOn
		{
			get { return _isMusicOn; }
			set {
				// Writes happen only on a change, so setting isMusicOn to true twice stores it
				// once.
				if ( _isMusicOn != value )
				{
					_isMusicOn = value;
					GDEDataManager.SetBool( _key, isMusicOnKey, _isMusicOn );
				}
			}
		}

		public bool isSoundEffectOn
		{
			get { return _isSoundEffectOn; }
			set {
				if ( _isSoundEffectOn != value )
				{
					_isSoundEffectOn = value;
					GDEDataManager.SetBool( _key, isSoundEffectOnKey, _isSoundEffectOn );
				}
			}
		}

		public bool isAutoBattle
		{
			get { return _isAutoBattle; }
			set {
				if ( _isAutoBattle != value )
				{
					_isAutoBattle = value;
					GDEDataManager.SetBool( _key, isAutoBattleKey, _isAutoBattle );
				}
			}
		}

		public bool isAutoHang
		{
			get { return _isAutoHang; }
			set {
				if ( _isAutoHang != value )
				{
					_isAutoHang = value;
					GDEDataManager.SetBool( _key, isAutoHangKey, _isAutoHang );
				}
			}
		}

		public bool isSpeed3ModeEnabled
		{
			get { return _isSpeed3ModeEnabled; }
			set {
				if ( _isSpeed3ModeEnabled != value )
				{
					_isSpeed3ModeEnabled = value;
					GDEDataManager.SetBool( _key, isSpeed3ModeEnabledKey, _isSpeed3ModeEnabled );
				}
			}
		}

		public bool enableHapticTouch
		{
			get { return _enableHapticTouch; }
			set {
				if ( _enableHapticTouch != value )
				{
					_enableHapticTouch = value;
					GDEDataManager.SetBool( _key, enableHapticTouchKey, _enableHapticTouch );
				}
			}
		}

		public bool enablePush
		{
			get { return _enablePush; }
			set {
				if ( _enablePush != value )
				{
					_enablePush = value;
					GDEDataManager.SetBool( _key, enablePushKey, _enablePush );
				}
			}
		}

		public int battleSpeed
		{
			get { return _battleSpeed; }
			set {
				if ( _battleSpeed != value )
				{
					_battleSpeed = value;
					// battleSpeed is the only integer here, so it goes through SetInt while the
					// flags use SetBool.
					GDEDataManager.SetInt( _key, battleSpeedKey, _battleSpeed );
				}
			}
		}

		#endregion

		/// <summary>
		/// Tagged with "Setting" (GDESchemaKeys.Setting); the merged keys are the ones LoadFromDict
		/// reads, so feeding this output back into LoadFromDict restores all eight fields.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
		    Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Setting");
			dict.Merge(isMusicOn.ToGDEDict(isMusicOnKey));
			dict.Merge(isSoundEffectOn.ToGDEDict(isSoundEffectOnKey));
			dict.Merge(isAutoBattle.ToGDEDict(isAutoBattleKey));
			dict.Merge(isAutoHang.ToGDEDict(isAutoHangKey));
			dict.Merge(isSpeed3ModeEnabled.ToGDEDict(isSpeed3ModeEnabledKey));
			dict.Merge(enableHapticTouch.ToGDEDict(enableHapticTouchKey));
			dict.Merge(enablePush.ToGDEDict(enablePushKey));
			dict.Merge(battleSpeed.ToGDEDict(battleSpeedKey));
			return dict;
		}
		/// <summary>
		/// Left empty; every field is a plain bool or int.
		/// </summary>
		public override void UpdateCustomItems( bool rebuildKeyList )
		{
		}
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary skips the reads and goes straight to the saved data.
            if(dict == null)
			{
			    LoadFromSavedData(dataKey);
			    return;
			}
			// Each read touches only its own field, so the order of these lines carries no
			// dependency.
			dict.TryGetBool(isMusicOnKey, out _isMusicOn);
			dict.TryGetBool(isSoundEffectOnKey, out _isSoundEffectOn);
			dict.TryGetBool(isAutoBattleKey, out _isAutoBattle);
			dict.TryGetBool(isAutoHangKey, out _isAutoHang);
			dict.TryGetBool(isSpeed3ModeEnabledKey, out _isSpeed3ModeEnabled);
			dict.TryGetBool(enableHapticTouchKey, out _enableHapticTouch);
			dict.TryGetBool(enablePushKey, out _enablePush);
			dict.TryGetInt(battleSpeedKey, out _battleSpeed);
			// Runs last, so saved values override the dictionary's.
			LoadFromSavedData(dataKey);
        }
	    public override void LoadFromSavedData(string dataKey)
	    {
	        _key = dataKey;
	        // The third argument is the field's current value, which after LoadFromDict is what
	        // the dictionary held.
	        _isMusicOn = GDEDataManager.GetBool(_key, isMusicOnKey, _isMusicOn);
	        _isSoundEffectOn = GDEDataManager.GetBool(_key, isSoundEffectOnKey, _isSoundEffectOn);
	        _isAutoBattle = GDEDataManager.GetBool(_key, isAutoBattleKey, _isAutoBattle);
	        _isAutoHang = GDEDataManager.GetBool(_key, isAutoHangKey, _isAutoHang);
	        _isSpeed3ModeEnabled = GDEDataManager.GetBool(_key, isSpeed3ModeEnabledKey, _isSpeed3ModeEnabled);
	        _enableHapticTouch = GDEDataManager.GetBool(_key, enableHapticTouchKey, _enableHapticTouch);
	        _enablePush = GDEDataManager.GetBool(_key, enablePushKey, _enablePush);
	        _battleSpeed = GDEDataManager.GetInt(_key, battleSpeedKey, _battleSpeed);
	    }
		public GDESettingData ShallowClone()
		{
			// The clone is a separate record under a new GUID key; each property assignment writes
			// a differing value to that record and leaves this one unchanged.
			GDESettingData clonedData = new GDESettingData(System.Guid.NewGuid().ToString());

			clonedData.isMusicOn = isMusicOn;
			clonedData.isSoundEffectOn = isSoundEffectOn;
			clonedData.isAutoBattle = isAutoBattle;
			clonedData.isAutoHang = isAutoHang;
			clonedData.isSpeed3ModeEnabled = isSpeed3ModeEnabled;
			clonedData.enableHapticTouch = enableHapticTouch;
			clonedData.enablePush = enablePush;
			clonedData.battleSpeed = battleSpeed;
			return clonedData;
		}

		public GDESettingData DeepClone()
		{
			// Every field is a value type, so nothing further needs copying.
			GDESettingData clonedData = ShallowClone();
			//Do not manually clone the fields here, update the ShallowClone function
			return clonedData;
		}

		/// <summary>
		/// The setters, SaveToDict, the loaders and the resets all use these strings, so renaming
		/// one moves the setting to a different stored entry.
		/// </summary>
		static string isMusicOnKey = "isMusicOn";

		static string isSoundEffectOnKey = "isSoundEffectOn";

		static string isAutoBattleKey = "isAutoBattle";

		static string isAutoHangKey = "isAutoHang";

		static string isSpeed3ModeEnabledKey = "isSpeed3ModeEnabled";

		static string enableHapticTouchKey = "enableHapticTouch";

		static string enablePushKey = "enablePush";

		static string battleSpeedKey = "battleSpeed";


		public void Reset_isMusicOn()
		{
			// Restores the stored default first, then fetches the record's dictionary so the
			// cached field matches the reset data.
			GDEDataManager.ResetToDefault( _key, isMusicOnKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isMusicOnKey, out _isMusicOn );
		}

		public void Reset_isSoundEffectOn()
		{
			GDEDataManager.ResetToDefault( _key, isSoundEffectOnKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isSoundEffectOnKey, out _isSoundEffectOn );
		}

		public void Reset_isAutoBattle()
		{
			GDEDataManager.ResetToDefault( _key, isAutoBattleKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isAutoBattleKey, out _isAutoBattle );
		}

		public void Reset_isAutoHang()
		{
			GDEDataManager.ResetToDefault( _key, isAutoHangKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isAutoHangKey, out _isAutoHang );
		}

		public void Reset_isSpeed3ModeEnabled()
		{
			GDEDataManager.ResetToDefault( _key, isSpeed3ModeEnabledKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isSpeed3ModeEnabledKey, out _isSpeed3ModeEnabled );
		}

		public void Reset_enableHapticTouch()
		{
			GDEDataManager.ResetToDefault( _key, enableHapticTouchKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( enableHapticTouchKey, out _enableHapticTouch );
		}

		public void Reset_enablePush()
		{
			GDEDataManager.ResetToDefault( _key, enablePushKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( enablePushKey, out _enablePush );
		}

		public void Reset_battleSpeed()
		{
			GDEDataManager.ResetToDefault( _key, battleSpeedKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( battleSpeedKey, out _battleSpeed );
		}


		/// <summary>
		/// Resets all eight keys in the manager before a single reload, instead of refreshing the
		/// fields one at a time.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, isMusicOnKey );
			GDEDataManager.ResetToDefault( _key, isSoundEffectOnKey );
			GDEDataManager.ResetToDefault( _key, isAutoBattleKey );
			GDEDataManager.ResetToDefault( _key, isAutoHangKey );
			GDEDataManager.ResetToDefault( _key, battleSpeedKey );
			GDEDataManager.ResetToDefault( _key, isSpeed3ModeEnabledKey );
			GDEDataManager.ResetToDefault( _key, enableHapticTouchKey );
			GDEDataManager.ResetToDefault( _key, enablePushKey );
			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict );
			// Reloading reads both the dictionary and the saved data, refreshing all eight fields
			// at once; a null dictionary takes LoadFromDict's fallback to LoadFromSavedData.
			LoadFromDict( _key, dict );
		}
		
	}
}
