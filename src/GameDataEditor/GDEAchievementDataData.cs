/*
 * Keeps twelve integer progress counters for one keyed data item in step with GDEDataManager
 * storage. Each property setter writes to the manager under its own key string only when the new
 * value differs from the field, and the getters just read the field. LoadFromDict seeds the fields
 * from a dictionary, then LoadFromSavedData overwrites each one with its stored value, using the
 * field as the fallback. The reset methods restore the manager's defaults and read them back into
 * the fields. The clone methods copy every counter through the setters onto a new item with a
 * fresh Guid key.
 */
using System.Collections.Generic;
using UnityEngine;
/// Summary: 
/// 成就数据

namespace GameDataEditor
{
    /// <summary>
    /// Saved counters of the player's achievements, one int field for each kind of progress. Each
    /// setter writes to GDEDataManager as soon as it receives a new value.
    /// </summary>
    public class GDEAchievementDataData : IGDEData
    {
		// Property keys (for non-custom types)
		private static string loginKey = "login";
		/// <summary>
		/// These key strings name each counter in the dictionary built by SaveToDict and in every
		/// GDEDataManager get, set and reset call. A counter stored under one string is not found
		/// by lookups that use another.
		/// </summary>
		private static string killEnemyKey = "killEnemy";
		private static string killBossKey = "killBoss";
		private static string forgeEquipKey = "forgeEquip";
		private static string forgePotionKey = "forgePotion";
		private static string usePotionKey = "usePotion";
		private static string ownKnightKey = "ownKnight";
		private static string ownKnightFightForceKey = "ownKnightFightForce";
		private static string ownEquipKey = "ownEquip";
		private static string finishTargetKey = "finishTarget";
		private static string earnGoldKey = "earnGold";
		private static string earnGemKey = "earnGem";


		// Member variables
		private int _login;
		/// <summary>
		/// The loading and reset paths assign these fields directly, bypassing the setters, so
		/// those paths never write back to storage.
		/// </summary>
		private int _killEnemy;
		private int _killBoss;
		private int _forgeEquip;
		private int _forgePotion;
		private int _usePotion;
		private int _ownKnight;
		private int _ownKnightFightForce;
		private int _ownEquip;
		private int _finishTarget;
		private int _earnGold;
		private int _earnGem;


		// Constructor
		public GDEAchievementDataData(string key) : base(key)
		{
			// Assign instance of schema singleton to tag item for saving
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		// Getters/Setters for data
		public int login
		{
			get { return _login; }
			set
			{
				// The inequality check skips the storage write for an unchanged value. Setting
				// login from 3 to 3 calls nothing, while 3 to 4 calls SetInt once. The other
				// eleven setters follow the same pattern.
				if (_login != value)
				{
					_login = value;
					GDEDataManager.SetInt(_key, loginKey, _login);
				}
			}
		}
		public int killEnemy
		{
			get { return _killEnemy; }
			set
			{
				if (_killEnemy != value)
				{
					_killEnemy = value;
					GDEDataManager.SetInt(_key, killEnemyKey, _killEnemy);
				}
			}
		}
		public int killBoss
		{
			get { return _killBoss; }
			set
			{
				if (_killBoss != value)
				{
					_killBoss = value;
					GDEDataManager.SetInt(_key, killBossKey, _killBoss);
				}
			}
		}
		public int forgeEquip
		{
			get { return _forgeEquip; }
			set
			{
				if (_forgeEquip != value)
				{
					_forgeEquip = value;
					GDEDataManager.SetInt(_key, forgeEquipKey, _forgeEquip);
				}
			}
		}
		public int forgePotion
		{
			get { return _forgePotion; }
			set
			{
				if (_forgePotion != value)
				{
					_forgePotion = value;
					GDEDataManager.SetInt(_key, forgePotionKey, _forgePotion);
				}
			}
		}
		public int usePotion
		{
			get { return _usePotion; }
			set
			{
				if (_usePotion != value)
				{
					_usePotion = value;
					GDEDataManager.SetInt(_key, usePotionKey, _usePotion);
				}
			}
		}
		public int ownKnight
		{
			get { return _ownKnight; }
			set
			{
				if (_ownKnight != value)
				{
					_ownKnight = value;
					GDEDataManager.SetInt(_key, ownKnightKey, _ownKnight);
				}
			}
		}
		public int ownKnightFightForce
		{
			get { return _ownKnightFightForce; }
			set
			{
				if (_ownKnightFightForce != value)
				{
					_ownKnightFightForce = value;
					GDEDataManager.SetInt(_key, ownKnightFightForceKey, _ownKnightFightForce);
				}
			}
		}
		public int ownEquip
		{
			get { return _ownEquip; }
			set
			{
				if (_ownEquip != value)
				{
					_ownEquip = value;
					GDEDataManager.SetInt(_key, ownEquipKey, _ownEquip);
				}
			}
		}
		public int finishTarget
		{
			get { return _finishTarget; }
			set
			{
				if (_finishTarget != value)
				{
					_finishTarget = value;
					GDEDataManager.SetInt(_key, finishTargetKey, _finishTarget);
				}
			}
		}
		public int earnGold
		{
			get { return _earnGold; }
			set
			{
				if (_earnGold != value)
				{
					_earnGold = value;
					GDEDataManager.SetInt(_key, earnGoldKey, _earnGold);
				}
			}
		}
		public int earnGem
		{
			get { return _earnGem; }
			set
			{
				if (_earnGem != value)
				{
					_earnGem = value;
					GDEDataManager.SetInt(_key, earnGemKey, _earnGem);
				}
			}
		}


		// Save data back to dictionary for saving and/or serialization
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> genDict = new Dictionary<string, object>();
			// The schema name sits as a plain entry next to the twelve counter entries merged
			// below.
			genDict.Add("_gdeSchema", "AchievementData");
			// Each ToGDEDict call builds the entry for one counter under its key, and Merge folds
			// it into the single flat dictionary that is returned.
			genDict.Merge(true, login.ToGDEDict(loginKey));
			genDict.Merge(true, killEnemy.ToGDEDict(killEnemyKey));
			genDict.Merge(true, killBoss.ToGDEDict(killBossKey));
			genDict.Merge(true, forgeEquip.ToGDEDict(forgeEquipKey));
			genDict.Merge(true, forgePotion.ToGDEDict(forgePotionKey));
			genDict.Merge(true, usePotion.ToGDEDict(usePotionKey));
			genDict.Merge(true, ownKnight.ToGDEDict(ownKnightKey));
			genDict.Merge(true, ownKnightFightForce.ToGDEDict(ownKnightFightForceKey));
			genDict.Merge(true, ownEquip.ToGDEDict(ownEquipKey));
			genDict.Merge(true, finishTarget.ToGDEDict(finishTargetKey));
			genDict.Merge(true, earnGold.ToGDEDict(earnGoldKey));
			genDict.Merge(true, earnGem.ToGDEDict(earnGemKey));
			return genDict;
		}

		// Update internal lists related to custom properties
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		// Load data from @dict, then sync with saved data
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// A null dictionary skips the dictionary step, so the current field values become the
			// fallbacks for the saved lookup.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			// Each field is passed as an out argument, so TryGetInt must assign it before
			// returning, even when the key is absent. These values only stand until the saved-data
			// pass below.
			dict.TryGetInt(loginKey, out _login);
			dict.TryGetInt(killEnemyKey, out _killEnemy);
			dict.TryGetInt(killBossKey, out _killBoss);
			dict.TryGetInt(forgeEquipKey, out _forgeEquip);
			dict.TryGetInt(forgePotionKey, out _forgePotion);
			dict.TryGetInt(usePotionKey, out _usePotion);
			dict.TryGetInt(ownKnightKey, out _ownKnight);
			dict.TryGetInt(ownKnightFightForceKey, out _ownKnightFightForce);
			dict.TryGetInt(ownEquipKey, out _ownEquip);
			dict.TryGetInt(finishTargetKey, out _finishTarget);
			dict.TryGetInt(earnGoldKey, out _earnGold);
			dict.TryGetInt(earnGemKey, out _earnGem);
			// This call comes last so that a stored value for a key takes precedence over the
			// dictionary's value. The dictionary value survives only where GetInt returns its
			// fallback argument.
			this.LoadFromSavedData(dataKey);
		}

		// Get @dataKey and set underlying data properly
		public override void LoadFromSavedData(string dataKey)
		{
			// Set key
			_key = dataKey;

			// Sync up properties with saved data
			_login = GDEDataManager.GetInt(_key, loginKey, _login);
			// Each GetInt gets the field's current value as its fallback. For example, a
			// _killEnemy of 7 taken from the dictionary stays 7 if the manager returns that
			// fallback.
			_killEnemy = GDEDataManager.GetInt(_key, killEnemyKey, _killEnemy);
			_killBoss = GDEDataManager.GetInt(_key, killBossKey, _killBoss);
			_forgeEquip = GDEDataManager.GetInt(_key, forgeEquipKey, _forgeEquip);
			_forgePotion = GDEDataManager.GetInt(_key, forgePotionKey, _forgePotion);
			_usePotion = GDEDataManager.GetInt(_key, usePotionKey, _usePotion);
			_ownKnight = GDEDataManager.GetInt(_key, ownKnightKey, _ownKnight);
			_ownKnightFightForce = GDEDataManager.GetInt(_key, ownKnightFightForceKey, _ownKnightFightForce);
			_ownEquip = GDEDataManager.GetInt(_key, ownEquipKey, _ownEquip);
			_finishTarget = GDEDataManager.GetInt(_key, finishTargetKey, _finishTarget);
			_earnGold = GDEDataManager.GetInt(_key, earnGoldKey, _earnGold);
			_earnGem = GDEDataManager.GetInt(_key, earnGemKey, _earnGem);
		}

		// Create a new instance of this class which is a duplicate of the save data
		public GDEAchievementDataData ShallowClone()
		{
			string dataKey;
			// The fresh Guid gives the clone its own key, so its writes go to separate stored
			// entries. The constructor registers that key.
			dataKey = System.Guid.NewGuid().ToString();

			GDEAchievementDataData newData = new GDEAchievementDataData(dataKey);
			// Copying through the setters writes each counter to storage under the new key. A new
			// instance's fields start at 0, so a counter of 0 is skipped, while one of 5 triggers
			// a SetInt.
			newData.login = this.login;
			newData.killEnemy = this.killEnemy;
			newData.killBoss = this.killBoss;
			newData.forgeEquip = this.forgeEquip;
			newData.forgePotion = this.forgePotion;
			newData.usePotion = this.usePotion;
			newData.ownKnight = this.ownKnight;
			newData.ownKnightFightForce = this.ownKnightFightForce;
			newData.ownEquip = this.ownEquip;
			newData.finishTarget = this.finishTarget;
			newData.earnGold = this.earnGold;
			newData.earnGem = this.earnGem;
			return newData;
		}
		public GDEAchievementDataData DeepClone()
		{
			// The as cast yields the same object, because ShallowClone already returns this type.
			// All fields are ints, so the shallow copy is already complete.
			GDEAchievementDataData newData = this.ShallowClone() as GDEAchievementDataData;

			return newData;
		}

		/// RESET VALUES ///
		public void Reset_login()
		{
			// Only the stored value is reset here. The field is then refreshed from the manager's
			// dictionary for this key without going through the setter, so no write follows the
			// reset.
			GDEDataManager.ResetToDefault(_key, loginKey);

			Dictionary<string, object> genDict;
			// Get fills genDict with the whole entry for _key, and only the login value is read
			// from it.
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(loginKey, out _login);
		}
		public void Reset_killEnemy()
		{
			GDEDataManager.ResetToDefault(_key, killEnemyKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(killEnemyKey, out _killEnemy);
		}
		public void Reset_killBoss()
		{
			GDEDataManager.ResetToDefault(_key, killBossKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(killBossKey, out _killBoss);
		}
		public void Reset_forgeEquip()
		{
			GDEDataManager.ResetToDefault(_key, forgeEquipKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(forgeEquipKey, out _forgeEquip);
		}
		public void Reset_forgePotion()
		{
			GDEDataManager.ResetToDefault(_key, forgePotionKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(forgePotionKey, out _forgePotion);
		}
		public void Reset_usePotion()
		{
			GDEDataManager.ResetToDefault(_key, usePotionKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(usePotionKey, out _usePotion);
		}
		public void Reset_ownKnight()
		{
			GDEDataManager.ResetToDefault(_key, ownKnightKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(ownKnightKey, out _ownKnight);
		}
		public void Reset_ownKnightFightForce()
		{
			GDEDataManager.ResetToDefault(_key, ownKnightFightForceKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(ownKnightFightForceKey, out _ownKnightFightForce);
		}
		public void Reset_ownEquip()
		{
			GDEDataManager.ResetToDefault(_key, ownEquipKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(ownEquipKey, out _ownEquip);
		}
		public void Reset_finishTarget()
		{
			GDEDataManager.ResetToDefault(_key, finishTargetKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(finishTargetKey, out _finishTarget);
		}
		public void Reset_earnGold()
		{
			GDEDataManager.ResetToDefault(_key, earnGoldKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(earnGoldKey, out _earnGold);
		}
		public void Reset_earnGem()
		{
			// This is the same reset-then-read-back sequence as Reset_login, applied to the
			// earnGem key and field.
			GDEDataManager.ResetToDefault(_key, earnGemKey);

			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			genDict.TryGetInt(earnGemKey, out _earnGem);
		}
		public override void ResetAll()
		{
			// All twelve stored keys are reset before anything is read back, so the LoadFromDict
			// call below sees defaults for every counter.
			GDEDataManager.ResetToDefault(_key, loginKey);
			GDEDataManager.ResetToDefault(_key, killEnemyKey);
			GDEDataManager.ResetToDefault(_key, killBossKey);
			GDEDataManager.ResetToDefault(_key, forgeEquipKey);
			GDEDataManager.ResetToDefault(_key, forgePotionKey);
			GDEDataManager.ResetToDefault(_key, usePotionKey);
			GDEDataManager.ResetToDefault(_key, ownKnightKey);
			GDEDataManager.ResetToDefault(_key, ownKnightFightForceKey);
			GDEDataManager.ResetToDefault(_key, ownEquipKey);
			GDEDataManager.ResetToDefault(_key, finishTargetKey);
			GDEDataManager.ResetToDefault(_key, earnGoldKey);
			GDEDataManager.ResetToDefault(_key, earnGemKey);


			Dictionary<string, object> genDict;
			GDEDataManager.Get(_key, out genDict);
			// LoadFromDict copies the reset values into the fields, then reruns the saved-data
			// pass, so the fields end up matching storage.
			LoadFromDict(_key, genDict);
		}
	}
}
