/*
 * Picks one of 22 character model slots under this object, creates its prefab if needed, shows it
 * alone and fills it with appearance values. Callers pass a hero hashcode or raw id plus an
 * animation type. Non-enemy ids become a model type by integer division, with five exact ids
 * remapped, and their head, body and equipment come from SDDataManager.Rand. Enemy ids are matched
 * against rows read by ReadAnimFromCSV. Every path runs the same sequence: checkModelExist fills
 * an empty slot, setModelActiveByIndex hides the others, setCurrentCharacterModel stores the slot
 * in _currentCharacterModel, and that model is then initialized and faced.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterModelController : MonoBehaviour
{
	public SDConstants.CharacterModelType _type;
	/// <summary>
	/// One slot per model type, in enum order. A slot may be assigned in the Inspector or left null
	/// and filled on first use by checkModelExist. After setModelActiveByIndex, at most one
	/// assigned slot is active.
	/// </summary>
	public CharacterModel characterModel1;
	public CharacterModel characterModel2;
	public CharacterModel characterModel3;
	public CharacterModel characterModel4;
	public CharacterModel characterModel5;
	public CharacterModel characterModel6;
	public CharacterModel characterModel7;
	public CharacterModel characterModel8;
	public CharacterModel characterModel9;
	public CharacterModel characterModel10;
	public CharacterModel characterModel11;
	public CharacterModel characterModel12;
	public CharacterModel characterModel13;
	public CharacterModel characterModel14;
	public CharacterModel characterModel15;
	public CharacterModel characterModel16;
	public CharacterModel characterModel17;
	public CharacterModel characterModel18;
	public CharacterModel characterModel19;
	public CharacterModel characterModel20;
	public CharacterModel characterModel21;
	public CharacterModel characterModel22;
	
	/// <summary>
	/// The slot chosen by the last setCurrentCharacterModel call. The init methods write linked
	/// ids, alignment and appearance into whatever this points to, so it must be non-null after
	/// that call.
	/// </summary>
	public CharacterModel _currentCharacterModel;

	/// <summary>
	/// Read by checkModelExist only when a slot is instantiated, to choose the bottom prefab
	/// variant, and copied onto the model before each init. Changing it later does not replace
	/// models already created.
	/// </summary>
	public bool isModelAlignBottom;

	// Use this for initialization
	void Start ()
	{
		
	}
  
	
	/// <summary>
	/// Builds a hero model from a hashcode, or an enemy model when animType is Enemy. In the enemy
	/// case the hashcode is used directly as the enemy id with no lookup.
	/// </summary>
	public void initCharacterModel(int hashcode, SDConstants.CharacterAnimType animType, float scale=1.0f)
	{
		int charId = hashcode;
		if(animType != SDConstants.CharacterAnimType.Enemy)
		{
			// Non-enemy hashcodes are first resolved to a hero id. From here on, that id rather
			// than the hashcode drives the model type and the appearance values.
			charId = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(hashcode);
			// Integer division picks the type. An id of 300042 gives 3, cast to the
			// CharacterModelType whose value is 3. An id of 10000001 would give 100, so the five
			// exact ids below are remapped explicitly.
			SDConstants.CharacterModelType type = (SDConstants.CharacterModelType)(charId/100000);

			if(charId == 10000001)//英雄
			{
				type = SDConstants.CharacterModelType.CharacterModelType18;
			}else if(charId == 10000002)
			{
				type = SDConstants.CharacterModelType.CharacterModelType19;
			}else if(charId == 10000003)
			{
				type = SDConstants.CharacterModelType.CharacterModelType20;
			}else if(charId == 10000004)
			{
				type = SDConstants.CharacterModelType.CharacterModelType21;
			}else if(charId == 10000005)
			{
				type = SDConstants.CharacterModelType.CharacterModelType22;
			}

			// Head, body and both equipment values come from SDDataManager.Rand with arguments 1
			// and 6, the id, and a different last argument for each part. Earring, cloak, mouth
			// and helmet are fixed at 0.
			int head = SDDataManager.Rand(1,6,charId,5);
			int body = SDDataManager.Rand(1,6,charId,6);
			int earring = 0;
			int cloak = 0;
			int mouth = 0;
			int helmet = 0;
			int equip1 = SDDataManager.Rand(1,6,charId,8);
			int equip2 = SDDataManager.Rand(1,6,charId,9);

			// Inside this branch animType is already not Enemy, so the hero's master-hand
			// equipment is always queried. It replaces the generated equip2 only when the record
			// exists and its equipId is nonzero.
			if(animType != SDConstants.CharacterAnimType.Enemy)
			{
				GameDataEditor.GDEEquipmentData equip2Data = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipMasterHand(hashcode);
				if(equip2Data != null && equip2Data.equipId != 0)
				{
					equip2 = equip2Data.equipId;
				}
			}

			// Order matters here. setModelActiveByIndex skips null slots, so the prefab must be
			// instantiated first or the new model would stay hidden. setCurrentCharacterModel also
			// writes to the chosen slot, so that slot must already exist.
			checkModelExist(type);
			// The enum's integer value is the slot index: value 0 shows characterModel1 and value
			// 21 shows characterModel22.
			setModelActiveByIndex((int)type);
			setCurrentCharacterModel(type);
			// This path knows both the resolved id and the original hashcode, so both are stored.
			// initCharacterModelById stores 0 as the hashcode instead.
			_currentCharacterModel.linkedCharacterId = charId;
			_currentCharacterModel.linkedCharacterHashcode = hashcode;
			_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
			_currentCharacterModel.initCharacterModel(head,body,earring,cloak,mouth,helmet,equip1,equip2, scale);
			// Models built by this method always get setFaceDir(true); initCharacterModelById
			// takes the direction as a parameter.
			_currentCharacterModel.setFaceDir(true);

		}else
		{
			// This branch runs only for Enemy, so getFileNameByAnimType returns "enemyAnim" here.
			var prefList = PersistentSingleton<SDDataManager>.Instance.ReadAnimFromCSV(getFileNameByAnimType(animType));
			// Every row is scanned and each matching row re-initializes the model, so with
			// duplicate ids the last match wins. With no match nothing changes and whichever slot
			// was active stays active.
			for(int i=0;i<prefList.Count;i++)
			{
				var pref = prefList[i];
				// getInteger turns blank or malformed cells into 0, so a row with an empty id cell
				// matches an id of 0.
				if(getInteger(pref["id"])==charId)
				{
					// Enemy rows name their model type directly in the modelType column instead of
					// deriving it by division.
					SDConstants.CharacterModelType type = (SDConstants.CharacterModelType)getInteger(pref["modelType"]);
					int head = getInteger(pref["head"]);
					int body = getInteger(pref["body"]);
					int earring = 0;
					int cloak = 0;
					int mouth = 0;
					int helmet = 0;
					// These keys must match the CSV header text exactly, letter for letter.
					int defaultEquip1 = getInteger(pref["defalutEquip1"]);
					int defaultEquip2 = getInteger(pref["defalutEquip2"]);

					checkModelExist(type);
					setModelActiveByIndex((int)type);
					setCurrentCharacterModel(type);                          
					_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
					// Enemy models keep the CSV default equipment; no hand equipment lookup
					// happens in this branch.
					_currentCharacterModel.initCharacterModel(head,body,earring,cloak,mouth,helmet,defaultEquip1,defaultEquip2, scale);
					_currentCharacterModel.setFaceDir(true);
				}
			}
		}
	}

	/// <summary>
	/// Same flow as initCharacterModel but starting from a raw id. There is no hashcode lookup and
	/// no master-hand equipment override, the hashcode link is set to 0, and the facing direction
	/// comes from isFacingRight.
	/// </summary>
	public void initCharacterModelById(int id, SDConstants.CharacterAnimType animType, float scale=1.0f, bool isFacingRight = true)
	{
		if(animType != SDConstants.CharacterAnimType.Enemy)
		{		
			// Same division and exact-id remapping as initCharacterModel; the two lists must stay
			// in step or one id would get different models from the two methods.
			SDConstants.CharacterModelType type = (SDConstants.CharacterModelType)(id/100000);

			if(id == 10000001)//大水母
			{
				type = SDConstants.CharacterModelType.CharacterModelType18;
			}else if(id == 10000002)//骆驼
			{
				type = SDConstants.CharacterModelType.CharacterModelType19;
			}else if(id == 10000003)//大象
			{
				type = SDConstants.CharacterModelType.CharacterModelType20;
			}else if(id == 10000004)//鹰
			{
				type = SDConstants.CharacterModelType.CharacterModelType21;
			}else if(id == 10000005)//猩猩
			{
				type = SDConstants.CharacterModelType.CharacterModelType22;
			}

			// Appearance values come from the raw id in the same way initCharacterModel uses the
			// resolved hero id, with the same final arguments per part.
			int head = SDDataManager.Rand(1,6,id,5);
			int body = SDDataManager.Rand(1,6,id,6);
			int earring = 0;
			int cloak = 0;
			int mouth = 0;
			int helmet = 0;
			int equip1 = SDDataManager.Rand(1,6,id,8);
			int equip2 = SDDataManager.Rand(1,6,id,9);

			checkModelExist(type);
			setModelActiveByIndex((int)type);
			setCurrentCharacterModel(type);
			_currentCharacterModel.linkedCharacterId = id;
			_currentCharacterModel.linkedCharacterHashcode = 0;
			_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
			_currentCharacterModel.initCharacterModel(head,body,earring,cloak,mouth,helmet,equip1,equip2, scale);
			_currentCharacterModel.setFaceDir(isFacingRight);

		}else
		{
			// Only Enemy reaches this branch, so the rows come from "enemyAnim". As above, each
			// matching row re-initializes the model and the last one wins.
			var prefList = PersistentSingleton<SDDataManager>.Instance.ReadAnimFromCSV(getFileNameByAnimType(animType));
			for(int i=0;i<prefList.Count;i++)
			{
				var pref = prefList[i];
				if(getInteger(pref["id"])==id)
				{
					SDConstants.CharacterModelType type = (SDConstants.CharacterModelType)getInteger(pref["modelType"]);
					int head = getInteger(pref["head"]);
					int body = getInteger(pref["body"]);
					int earring = 0;
					int cloak = 0;
					int mouth = 0;
					int helmet = 0;
					int defaultEquip1 = getInteger(pref["defalutEquip1"]);
					int defaultEquip2 = getInteger(pref["defalutEquip2"]);

					checkModelExist(type);
					setModelActiveByIndex((int)type);
					setCurrentCharacterModel(type);
					// In this method the enemy id is stored as the linked id, with the hashcode
					// link cleared to 0.
					_currentCharacterModel.linkedCharacterId = id;
					_currentCharacterModel.linkedCharacterHashcode = 0;
					_currentCharacterModel.isModelAlignBottom = this.isModelAlignBottom;
					_currentCharacterModel.initCharacterModel(head,body,earring,cloak,mouth,helmet,defaultEquip1,defaultEquip2, scale);
					_currentCharacterModel.setFaceDir(isFacingRight);
				}
			}
		}
	}

	/// <summary>
	/// Each assigned slot is set active only when its position equals index, and every other
	/// assigned slot is deactivated. Null slots are skipped, and an index outside 0 to 21 hides all
	/// of them.
	/// </summary>
	public void setModelActiveByIndex(int index)
	{
		if(characterModel1 != null) characterModel1.gameObject.SetActive(index == 0);
		if(characterModel2 != null) characterModel2.gameObject.SetActive(index == 1);
		if(characterModel3 != null) characterModel3.gameObject.SetActive(index == 2);
		if(characterModel4 != null) characterModel4.gameObject.SetActive(index == 3);
		if(characterModel5 != null) characterModel5.gameObject.SetActive(index == 4);
		if(characterModel6 != null) characterModel6.gameObject.SetActive(index == 5);
		if(characterModel7 != null) characterModel7.gameObject.SetActive(index == 6);
		if(characterModel8 != null) characterModel8.gameObject.SetActive(index == 7);
		if(characterModel9 != null) characterModel9.gameObject.SetActive(index == 8);
		if(characterModel10 != null) characterModel10.gameObject.SetActive(index == 9);
		if(characterModel11 != null) characterModel11.gameObject.SetActive(index == 10);
		if(characterModel12 != null) characterModel12.gameObject.SetActive(index == 11);
		if(characterModel13 != null) characterModel13.gameObject.SetActive(index == 12);
		if(characterModel14 != null) characterModel14.gameObject.SetActive(index == 13);
		if(characterModel15 != null) characterModel15.gameObject.SetActive(index == 14);
		if(characterModel16 != null) characterModel16.gameObject.SetActive(index == 15);
		if(characterModel17 != null) characterModel17.gameObject.SetActive(index == 16);
		if(characterModel18 != null) characterModel18.gameObject.SetActive(index == 17);
		if(characterModel19 != null) characterModel19.gameObject.SetActive(index == 18);
		if(characterModel20 != null) characterModel20.gameObject.SetActive(index == 19);
		if(characterModel21 != null) characterModel21.gameObject.SetActive(index == 20);
		if(characterModel22 != null) characterModel22.gameObject.SetActive(index == 21);
	}

	/// <summary>
	/// Passing -1 matches no slot, so every assigned model is hidden. _currentCharacterModel still
	/// points at the previously chosen model.
	/// </summary>
	public void setEmptyCharacterModel()
	{
		setModelActiveByIndex(-1);
	}

	/// <summary>
	/// Maps each enum member to its slot field. A value with no case leaves _currentCharacterModel
	/// as it was, and the final line then tags that earlier model with the new type. Callers run
	/// checkModelExist first so the chosen slot is not null when modelType is written.
	/// </summary>
	public void setCurrentCharacterModel(SDConstants.CharacterModelType modelType)
	{
		switch(modelType)
		{
		case SDConstants.CharacterModelType.CharacterModelType1:
			_currentCharacterModel = characterModel1;
			break;
		case SDConstants.CharacterModelType.CharacterModelType2:
			_currentCharacterModel = characterModel2;
			break;
		case SDConstants.CharacterModelType.CharacterModelType3:
			_currentCharacterModel = characterModel3;
			break;
		case SDConstants.CharacterModelType.CharacterModelType4:
			_currentCharacterModel = characterModel4;
			break;
		case SDConstants.CharacterModelType.CharacterModelType5:
			_currentCharacterModel = characterModel5;
			break;
		case SDConstants.CharacterModelType.CharacterModelType6:
			_currentCharacterModel = characterModel6;
			break;
		case SDConstants.CharacterModelType.CharacterModelType7:
			_currentCharacterModel = characterModel7;
			break;
		case SDConstants.CharacterModelType.CharacterModelType8:
			_currentCharacterModel = characterModel8;
			break;
		case SDConstants.CharacterModelType.CharacterModelType9:
			_currentCharacterModel = characterModel9;
			break;
		case SDConstants.CharacterModelType.CharacterModelType10:
			_currentCharacterModel = characterModel10;
			break;
		case SDConstants.CharacterModelType.CharacterModelType11:
			_currentCharacterModel = characterModel11;
			break;
		case SDConstants.CharacterModelType.CharacterModelType12:
			_currentCharacterModel = characterModel12;
			break;
		case SDConstants.CharacterModelType.CharacterModelType13:
			_currentCharacterModel = characterModel13;
			break;
		case SDConstants.CharacterModelType.CharacterModelType14:
			_currentCharacterModel = characterModel14;
			break;
		case SDConstants.CharacterModelType.CharacterModelType15:
			_currentCharacterModel = characterModel15;
			break;
		case SDConstants.CharacterModelType.CharacterModelType16:
			_currentCharacterModel = characterModel16;
			break;
		case SDConstants.CharacterModelType.CharacterModelType17:
			_currentCharacterModel = characterModel17;
			break;
		case SDConstants.CharacterModelType.CharacterModelType18:
			_currentCharacterModel = characterModel18;
			break;
		case SDConstants.CharacterModelType.CharacterModelType19:
			_currentCharacterModel = characterModel19;
			break;
		case SDConstants.CharacterModelType.CharacterModelType20:
			_currentCharacterModel = characterModel20;
			break;
		case SDConstants.CharacterModelType.CharacterModelType21:
			_currentCharacterModel = characterModel21;
			break;
		case SDConstants.CharacterModelType.CharacterModelType22:
			_currentCharacterModel = characterModel22;
			break;
		}
		_currentCharacterModel.modelType = modelType;
	}

	/// <summary>
	/// Maps an animation type to the file name passed to ReadAnimFromCSV. The nine class types get
	/// numbered names, Enemy gets its own name, and any other value returns string.Empty.
	/// </summary>
	public string getFileNameByAnimType(SDConstants.CharacterAnimType animType)
	{
		string result = string.Empty;
		switch(animType)
		{
		case SDConstants.CharacterAnimType.Knight:
			result = "knightAnim0";
			break;
		case SDConstants.CharacterAnimType.Mage:
			result = "knightAnim1";
			break;
		case SDConstants.CharacterAnimType.Priest:
			result = "knightAnim2";
			break;
		case SDConstants.CharacterAnimType.Archer:
			result = "knightAnim3";
			break;
		case SDConstants.CharacterAnimType.Paladin:
			result = "knightAnim4";
			break;
		case SDConstants.CharacterAnimType.Thief:
			result = "knightAnim5";
			break;
		case SDConstants.CharacterAnimType.Tramp:
			result = "knightAnim6";
			break;
		case SDConstants.CharacterAnimType.Elf:
			result = "knightAnim7";
			break;
		case SDConstants.CharacterAnimType.Angel:
			result = "knightAnim8";
			break;
		case SDConstants.CharacterAnimType.Enemy:
			result = "enemyAnim";
			break;
		}
		return result;
	}

	/// <summary>
	/// Parses a CSV cell leniently: null, empty or non-numeric text gives 0. For example "12" gives
	/// 12, "-3" gives -3 and "12a" gives 0.
	/// </summary>
	public int getInteger(string s)
	{
		int value = 0;
		int n2;
		if (s != null)
		{
			// TryParse only validates the text; int.Parse then produces the value that is
			// returned.
			if (s != string.Empty && int.TryParse(s, out n2))
			{
				value = int.Parse(s);
			}
		}
		return value;
	}
	
	//检查并生成模型
	public void checkModelExist(SDConstants.CharacterModelType modelType)
	{
		// Instantiates the prefab for modelType only while its slot is null, so repeated calls
		// reuse the same instance. isModelAlignBottom chooses the ModelManager prefab variant at
		// creation time, and a type with no case creates nothing.
		Transform t;
		switch(modelType)
		{
		case SDConstants.CharacterModelType.CharacterModelType1:
			if(characterModel1 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_soldier);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_soldier);
				// The new instance is parented and reset under this object, and its CharacterModel
				// component becomes the slot value used by every later call.
				characterModel1 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType2:
			if(characterModel2 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_mage);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_mage);
				characterModel2 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType3:
			if(characterModel3 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_preist);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_preist);
				characterModel3 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType4:
			if(characterModel4 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_archer);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_archer);
				characterModel4 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType5:
			if(characterModel5 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_paladin);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_paladin);
				characterModel5 = initCharacterModelPrefab(t);
			}	
			break;
		case SDConstants.CharacterModelType.CharacterModelType6:
			if(characterModel6 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_thief);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_thief);
				characterModel6 = initCharacterModelPrefab(t);
			}	
			break;
		case SDConstants.CharacterModelType.CharacterModelType7:
			if(characterModel7 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_tramp);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_tramp);
				characterModel7 = initCharacterModelPrefab(t);
			}	
			break;
		case SDConstants.CharacterModelType.CharacterModelType8:
			if(characterModel8 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_elf);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_elf);
				characterModel8 = initCharacterModelPrefab(t);
			}	
			break;
		case SDConstants.CharacterModelType.CharacterModelType9:
			if(characterModel9 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_angel);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_angel);
				characterModel9 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType10://敌人
			if(characterModel10 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_1);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_1);
				characterModel10 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType11:
			if(characterModel11 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_2);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_2);
				characterModel11 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType12:
			if(characterModel12 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_3);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_3);
				characterModel12 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType13:
			if(characterModel13 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_boss_1);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_boss_1);
				characterModel13 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType14:
			if(characterModel14 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_enemy_boss_2);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_enemy_boss_2);
				characterModel14 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType15://终极boss1
			if(characterModel15 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_final_boss_1);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_final_boss_1);
				characterModel15 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType16://终极boss2
			if(characterModel16 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_final_boss_2);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_final_boss_2);
				characterModel16 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType17://终极boss3
			if(characterModel17 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_final_boss_3);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_final_boss_3);
				characterModel17 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType18://水母
			if(characterModel18 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_rare_kight1);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_rare_kight1);
				characterModel18 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType19://骆驼
			if(characterModel19 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_rare_kight2);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_rare_kight2);
				characterModel19 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType20://大象
			if(characterModel20 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_rare_kight3);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_rare_kight3);
				characterModel20 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType21://鹰
			if(characterModel21 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_rare_kight4);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_rare_kight4);
				characterModel21 = initCharacterModelPrefab(t);
			}
			break;
		case SDConstants.CharacterModelType.CharacterModelType22://猩猩
			if(characterModel22 == null)
			{
				if(!isModelAlignBottom)
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_rare_kight5);
				else
					t = Instantiate(PersistentSingleton<ModelManager>.Instance.model_bottom_rare_kight5);
				characterModel22 = initCharacterModelPrefab(t);
			}
			break;
		}
	}
	
	/// <summary>
	/// Attaches a freshly instantiated prefab under this controller and returns its CharacterModel
	/// component, which the caller stores in a slot.
	/// </summary>
	public CharacterModel initCharacterModelPrefab(Transform t)
	{
		// Assigning parent keeps the world transform, so local scale and position are reset
		// afterwards. This puts the model at this object's origin with unit scale relative to it.
		t.parent = transform;             
		t.localScale = Vector3.one;
		t.localPosition = Vector3.zero;
		// GetComponent returns null when the prefab has no CharacterModel. The slot then stays
		// empty, so the next checkModelExist call for that type instantiates again.
		return t.GetComponent<CharacterModel>();
	}
}
