/*
 * Binds one Material-schema record, made of two ints, to GDEDataManager under the key given at
 * construction. Setters write changed values straight to the manager. LoadFromDict reads an
 * optional dictionary and then lets saved data override it, and the reset methods restore defaults
 * in the manager before reloading the fields.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
	public class GDEMaterialData : IGDEData
	{
		private static string idKey = "id";
		private static string numKey = "num";
		
		private int _id;
		
		private int _num;

		
		public GDEMaterialData( string key ) : base(key)
		{
			// Registering here makes each new instance, clones included, a known item of its
			// schema.
			GDEDataManager.RegisterItem( this.SchemaName(), key );
		}
		public int id 
		{
			get
			{
				return _id;
			}
			set
			{
				if( _id != value )
				{
					_id = value;
					GDEDataManager.SetInt( _key, idKey, _id );
				}
			}
		}
		
		public int num 
		{
			get
			{
				return _num;
			}
			set
			{
				if( _num != value )
				{
					_num = value;
					GDEDataManager.SetInt( _key, numKey, _num );
				}
			}
		}
		
		public override Dictionary<string,object> SaveToDict()
		{
			Dictionary<string,object> dict = new Dictionary<string,object>();
			dict.Add( "_gdeSchema", "Material" );
			dict.Merge( true, id.ToGDEDict( idKey ) );
			dict.Merge( true, num.ToGDEDict( numKey ) );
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
				// The out parameters mean both fields are assigned even if a key is absent, before
				// saved data is layered on top.
				dict.TryGetInt( idKey, out _id );
				dict.TryGetInt( numKey, out _num );
				LoadFromSavedData( dataKey );
			}
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			_id = GDEDataManager.GetInt( _key, idKey, _id );
			_num = GDEDataManager.GetInt( _key, numKey, _num );
		}

		public GDEMaterialData ShallowClone()
		{
			string _target;
			Guid _uuid = Guid.NewGuid();
			_target= _uuid.ToString();
			// A random GUID key keeps the copy apart from the source; only a nonzero id or num is
			// written by its setters, since the new instance starts at 0.
			GDEMaterialData copy = new GDEMaterialData(_target);
			copy.id = this.id;
			copy.num = this.num;
			return copy;
		}
		public GDEMaterialData DeepClone()
		{
			GDEMaterialData copy = this.ShallowClone();

			return copy;
		}
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault( _key, idKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(idKey, out _id);
		}
		public void Reset_num()
		{
			GDEDataManager.ResetToDefault( _key, numKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(numKey, out _num);
		}
		/// <summary>
		/// Both keys are reset first, so the single fetched dictionary already holds both defaults.
		/// </summary>
		public override void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, idKey );
			GDEDataManager.ResetToDefault( _key, numKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	}
}
