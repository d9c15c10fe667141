using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of a hero or equipment list (SDPageController, the battle team's seats, a hire card).
/// type says which: Hero for the Init*Hero/Knight forms, otherwise the equipment kind. A tap on
/// equipment equips it through the list's SDEquipSelect; a tap on a hire card hires it while the
/// hire panel is open, and one on a listed hero hands it to the screen that opened the hero list,
/// after SDGameManager.knightSelectType.
/// </summary>
public class SDSingleItem : MonoBehaviour
{
	public CharacterModelController heroImg;

	public Image itemImg;

	public Image frameImg;

	public Image careerImg;

	public Text levelText;

	public Text nameText;

	public Text numText;

	public Text fightForceText;

	public Transform knightPanel;

	public Transform emptyPanel;

	public SDConstants.ItemsType type;

	public int itemId;

	public int itemHashcode;

	public int itemLevel;

	public int itemUpLv;

	public int itemNum;

	public int itemType;

	public Number itemExp = Number.Zero;

	public string itemName;

	void Start()
	{
	}

	public void InitKnight(GameDataEditor.GDEHeroData hero)
	{
		setHero(hero);
	}

	public void InitBattleHero(GameDataEditor.GDEHeroData hero)
	{
		setHero(hero);
	}

	public void InitHero(GameDataEditor.GDEHeroData hero)
	{
		setHero(hero);
	}

	public void InitSelectKnight(GameDataEditor.GDEHeroData hero)
	{
		setHero(hero);
	}

	/// <summary>
	/// As RTSingleTrainItem shows a hero: the frame index is lv + starNumUpgradeTimes - 1.
	/// </summary>
	public void setHero(GameDataEditor.GDEHeroData hero)
	{
		type = SDConstants.ItemsType.Hero;
		itemId = hero.id;
		itemHashcode = hero.hashCode;
		itemExp = new Number(hero.n_exp);
		itemLevel = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(hero.id, hero.starNumUpgradeTimes).starNum;
		itemName = SDGameManager.T(hero.name);
		SDConstants.CharacterAnimType careerType = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(itemId);
		heroImg.initCharacterModel(itemHashcode, careerType, SDConstants.KNIGHTS_MODLE_RATIO);
		frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityFrameSps[hero.lv + hero.starNumUpgradeTimes - 1];
		careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)careerType];
		PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(careerImg, itemId, 0.64f);
		levelText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);
		nameText.text = itemName;
		fightForceText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getFightForceByHashcode(itemHashcode);
	}

	public void InitArmor(int id, int upLv)
	{
		type = SDConstants.ItemsType.Armor;
		Dictionary<string, string> row = setEquip(id, upLv, "armor");
		itemType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(row["type"]);
		fightForceText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getArmorFightForce(id, upLv);
	}

	public void InitSword(int id, int upLv)
	{
		type = SDConstants.ItemsType.Sword;
		Dictionary<string, string> row = setEquip(id, upLv, "handheld");
		itemType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(row["type"]);
		fightForceText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getHandheldFightForce(id, upLv);
	}

	public void InitStone(int id, int upLv)
	{
		type = SDConstants.ItemsType.Stone;
		Dictionary<string, string> row = setEquip(id, upLv, "stone");
		itemType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(row["type"]);
		fightForceText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getStoneFightForce(id, upLv);
	}

	/// <summary>
	/// itemLevel and itemNum are set by the list before this runs. Returns the item's table row.
	/// </summary>
	public Dictionary<string, string> setEquip(int id, int upLv, string fileName)
	{
		itemId = id;
		itemUpLv = upLv;
		Dictionary<string, string> row = getEquipRow(fileName);
		itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + row["image"]);
		frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[PersistentSingleton<SDDataManager>.Instance.getInteger(row["rarity"]) - 1];
		itemName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(row["name"]);
		nameText.text = itemName;
		levelText.text = "LV." + itemLevel;
		numText.text = "X" + itemNum;
		return row;
	}

	public Dictionary<string, string> getEquipRow(string fileName)
	{
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		for (int i = 0; i < list.Count; i++)
		{
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(list[i]["id"]) == itemId)
			{
				return list[i];
			}
		}
		return null;
	}

	public void itemBtnTapped()
	{
		SDGameManager gameManager = PersistentSingleton<SDGameManager>.Instance;
		if (type != SDConstants.ItemsType.Hero)
		{
			GetComponentInParent<SDPageController>().equipSelect.equipItem(this);
		}
		else if (gameManager.isHireKnignt && GetComponentInParent<RTSingleHireItem>() != null)
		{
			hireBtnTapped();
		}
		else if (gameManager.isSelectKnight)
		{
			selectKnight(gameManager.knightSelectType);
		}
	}

	/// <summary>
	/// A hire card opens the hero's hire info, as RTHirePanel.autoHireBtnTapped fills it. A hired
	/// card has itemId 0.
	/// </summary>
	public void hireBtnTapped()
	{
		if (itemId == 0)
		{
			return;
		}
		RTHirePanel hirePanel = GetComponentInParent<RTHirePanel>();
		PersistentSingleton<SDGameManager>.Instance.currentEmployerIndex = GetComponentInParent<RTSingleHireItem>().employerIndex;
		RTHeroInfo heroInfo = hirePanel.employerDetailPanel.GetComponent<RTHeroInfo>();
		heroInfo.currentSelectHeroId = itemId;
		heroInfo.currentSelectHeroExp = itemExp;
		heroInfo.currentSelectHeroLv = itemLevel;
		hirePanel.showHeroDetail();
	}

	public void selectKnight(SDConstants.KnightSelectType selectType)
	{
		if (selectType == SDConstants.KnightSelectType.All)
		{
			// The owned list's empty slots show emptyPanel and hold no hero.
			if (!knightPanel.gameObject.activeSelf)
			{
				return;
			}
			RTKnightManagePanel knightManagePanel = GetComponentInParent<RTKnightManagePanel>();
			knightManagePanel.clickKnightHintText.text = string.Empty;
			knightManagePanel.heroDetail.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(knightManagePanel.heroDetail);
			knightManagePanel.heroDetail.GetComponent<SDHeroDetail>().InitHeroDetailPanel(itemHashcode);
			return;
		}
		SDHeroesSelect heroesSelect = GetComponentInParent<SDHeroesSelect>();
		if (selectType == SDConstants.KnightSelectType.Battle)
		{
			// The seat's hero leaves the team and the picked hero leaves whatever team it is in,
			// as autoChooseKnightToBattle does before seating.
			int seatHashcode = PersistentSingleton<SDDataManager>.Instance.GetHeroHashcodeByTeamIndex(heroesSelect.index);
			if (seatHashcode != 0)
			{
				PersistentSingleton<SDDataManager>.Instance.removeHeroFromBattleTeam(seatHashcode);
			}
			PersistentSingleton<SDDataManager>.Instance.removeFromTeam(itemHashcode);
			PersistentSingleton<SDDataManager>.Instance.SetHeroTeam(heroesSelect.index, itemHashcode);
			heroesSelect.heroSelectPanel.HeroPanelInit();
		}
		else if (selectType == SDConstants.KnightSelectType.Dispatch)
		{
			// The mine's slot (the mine RTDispatchMission.showHeroesSelectPanel set) takes the hero.
			PersistentSingleton<SDDataManager>.Instance.removeFromTeam(itemHashcode);
			PersistentSingleton<SDDataManager>.Instance.addToDispatchTeam(heroesSelect.index, itemHashcode);
			heroesSelect.dispatchPanel.initDispatchPanel();
		}
		else if (selectType == SDConstants.KnightSelectType.Train)
		{
			heroesSelect.trainPanel.chooseKnightToTrain(itemHashcode);
		}
		else if (selectType == SDConstants.KnightSelectType.TrainConsume)
		{
			heroesSelect.trainPanel.addKnightToTrain(itemHashcode);
		}
		else if (selectType == SDConstants.KnightSelectType.StarUp)
		{
			heroesSelect.starUpPanel.chooseKnightToTrain(itemHashcode);
		}
		else if (selectType == SDConstants.KnightSelectType.UsePotion)
		{
			heroesSelect.bagPanel.bagItemDetail.useOnePotionBtnTapped(itemHashcode, itemName);
		}
		else
		{
			return;
		}
		heroesSelect.closeBtnTapped();
	}
}
