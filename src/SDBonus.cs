/*
 * Runs a three-box reward screen, fills every box with one random bonus, and grants it when the
 * player, or auto battle, opens a box. InitAllBonus rolls the bonus through createRandomBonus and
 * resets the boxes. createRandomBonus uses GetBonusType for a weighted type and a CSV picker for
 * the id. A box tap starts a coroutine that fades, reveals and grants the item through showBonusN
 * and addBonus, then closes the layer. The shared fields bonusLv and canUseInGame carry values
 * between helpers, so the order of calls matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SDBonus : MonoBehaviour
{
	/// <summary>
	/// Each slot holds a type, an id (the coin amount for Gold), a level and an equip type;
	/// createRandomBonus writes the same values into all three slots.
	/// </summary>
	public	SDConstants.BonusType   bonus1Type;
	public	int						bonus1Id;
	public	int						bonus1Lv;
	public	int						bonus1EquipType;

	public	SDConstants.BonusType   bonus2Type;
	public	int						bonus2Id;
	public	int						bonus2Lv;
	public	int						bonus2EquipType;

	public	SDConstants.BonusType   bonus3Type;
	public	int						bonus3Id;
	public	int						bonus3Lv;
	public	int						bonus3EquipType;

	public	Image					bonusImg1;
	public	Image					bonusImg2;
	public	Image					bonusImg3;

	public	Transform				bonus1Trans;
	public	Transform				bonus2Trans;
	public	Transform				bonus3Trans;

	public	Transform				light1;
	public	Transform				light2;
	public	Transform				light3;

	public	Image					bonus1;
	public	Image					bonus2;
	public	Image					bonus3;

	public	Text					bonusLvText1;
	public	Text					bonusLvText2;
	public	Text					bonusLvText3;

	public	SDBattleManager			battleManager;

	/// <summary>
	/// Set by the first tap handler that runs and cleared only in InitAllBonus, so only one open
	/// happens per round.
	/// </summary>
	public  bool					isProcessing = false;
	public	Sprite[]				boxState;

	/// <summary>
	/// Written as a side effect of getEquipGoodId and getPotionGoodId and read right after by
	/// createRandomBonus; for Gold it keeps whatever an earlier roll left.
	/// </summary>
	int									bonusLv;
	/// <summary>
	/// Set by getImageName for potion rows and read later by addBonus, so getImageName must run
	/// before addBonus for a potion.
	/// </summary>
	bool								canUseInGame = false;


	/// <summary>
	/// Length of the box fade and of the first wait in each open coroutine.
	/// </summary>
	float								OPEN_BONUS_TIME = 0.5f;

	void Start ()
	{
		
	}

	/// <summary>
	/// The bonus is rolled before the boxes are reset. Auto battle opens a random box after three
	/// seconds through Invoke, which calls the method by its string name.
	/// </summary>
	public  void InitAllBonus()
	{
		createRandomBonus();

		bonus1Trans.gameObject.SetActive(false);
		bonus2Trans.gameObject.SetActive(false);
		bonus3Trans.gameObject.SetActive(false);

		light1.gameObject.SetActive(false);
		light2.gameObject.SetActive(false);
		light3.gameObject.SetActive(false);

		// Only alpha is forced to 1, and the RGB of bonusImg1 is copied to all three boxes, which
		// undoes the fades from the last open.
		Color targetColor = bonusImg1.color;
		targetColor.a = 1;

		bonusImg1.color = targetColor;
		bonusImg2.color = targetColor;
		bonusImg3.color = targetColor;

		// boxState[0] is the closed sprite; the open coroutines switch to boxState[1].
		bonusImg1.sprite = boxState[0];
		bonusImg2.sprite = boxState[0];
		bonusImg3.sprite = boxState[0];

		isProcessing = false;

		if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle)
		{
			Invoke("autoOpenARandomBonus", 3f);
		}
	}

	/// <summary>
	/// Rolls one bonus and copies it into all three slots, so the box the player picks does not
	/// change the reward.
	/// </summary>
	public	void createRandomBonus()
	{
		SDConstants.BonusType		bonusType = GetBonusType();

		int goodId = 0;
		int	equipType = 0;

		if (bonusType == SDConstants.BonusType.Gold)
		{
			// The coin amount grows with the square of the level; for level 10 it is 100 ×
			// 0.8..1.2, truncated to 80..120.
			goodId = (int) (PersistentSingleton<SDGameManager>.Instance.currentLevel * PersistentSingleton<SDGameManager>.Instance.currentLevel * Random.Range(0.8f, 1.2f));
		}
		else if (bonusType == SDConstants.BonusType.Potion)
		{
			goodId = getPotionGoodId();
		}
		else if (bonusType == SDConstants.BonusType.Handheld)
		{
			goodId = getEquipGoodId("handheld");
			equipType = getEquipType("handheld", goodId);
		}
		else if (bonusType == SDConstants.BonusType.Armor)
		{
			goodId = getEquipGoodId("armor");
			equipType = getEquipType("armor", goodId);
		}
		else if (bonusType == SDConstants.BonusType.Stone)
		{
			goodId = getEquipGoodId("stone");
			equipType = getEquipType("stone", goodId);
		}

		bonus1Type = bonusType;
		bonus1Id = goodId;
		bonus1Lv = bonusLv;
		bonus1EquipType = equipType;

		bonus2Type = bonusType;
		bonus2Id = goodId;
		bonus2Lv = bonusLv;
		bonus2EquipType = equipType;

		bonus3Type = bonusType;
		bonus3Id = goodId;
		bonus3Lv = bonusLv;
		bonus3EquipType = equipType;
	}

	/// <summary>
	/// Picks a random equipment row from the named CSV that matches a rolled rarity and a level
	/// band, and stores that row's level in bonusLv.
	/// </summary>
	public	int	getEquipGoodId(string fileName)
	{
		int								goodId = 0;
		List<Dictionary<string, string>> levelGoodData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		List<Dictionary<string, string>> goodData = new List<Dictionary<string, string>>();

		int			currentLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
		int			rarity = 0;

		// This default distribution applies below level 101 and at level 501 and above; the
		// branches below replace it for levels 101 to 500.
		rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.6f, 0.36f, 0.04f, 0f, 0f);

		if (currentLevel >= 101 && currentLevel < 201)
		{
			rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.21f, 0.4f, 0.36f, 0.03f, 0f);
		}
		else if (currentLevel >= 201 && currentLevel < 301)
		{
			rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.21f, 0.4f, 0.36f, 0.03f, 0f);
		}
		else if (currentLevel >= 301 && currentLevel < 401)
		{
			rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0.21f, 0.4f, 0.36f, 0.03f);
		}
		else if (currentLevel >= 401 && currentLevel < 501)
		{
			rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0f, 0.6f, 0.36f, 0.04f);
		}

		int		levelRange = 0;
		int		levelDivident = 20;

		// The band is currentLevel / 20 (integer division), capped at 10 and raised to at least 1;
		// level 45 gives 2, level 250 gives 10, and level 10 gives 0, which becomes 1.
		levelRange = (currentLevel/levelDivident) <= 10 ? (currentLevel/levelDivident) : 10;

		if (levelRange <= 0)
		{
			levelRange = 1;
		}

		for (int i = 0; i < levelGoodData.Count; i++)
		{
			Dictionary<string, string>			dict = levelGoodData[i];

			// Values are compared as strings, so the CSV must hold plain integers such as "2" and
			// not "02". Rows with id "9999" are never picked.
			if (dict["rarity"] == rarity.ToString() && dict["level"] == levelRange.ToString() && (dict["id"] != "9999"))
			{
				goodData.Add(dict);
			}
		}
			
		// At least one row must match, because the index is drawn from 0 to goodData.Count.
		int		rIndex1 = Random.Range(0, goodData.Count);
		goodId = PersistentSingleton<SDDataManager>.Instance.getInteger(goodData[rIndex1]["id"]);
		bonusLv = PersistentSingleton<SDDataManager>.Instance.getInteger(goodData[rIndex1]["level"]);

		return goodId;
	}

	/// <summary>
	/// Finds the row with the given id and converts its type column with the parser for that file.
	/// There is no break, so the last matching row wins. A name other than the three listed gives
	/// 0.
	/// </summary>
	public	int getEquipType(string fileName, int id)
	{
		int type = 0;

		List<Dictionary<string, string>> levelGoodData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);

		for (int i = 0; i < levelGoodData.Count; i++)
		{
			Dictionary<string, string>			dict = levelGoodData[i];

			if (dict["id"] == id.ToString())
			{
				if (fileName == "armor")
				{
					type = (int) PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dict["type"]);
				} 
				else if (fileName == "handheld")
				{
					type = (int) PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dict["type"]);
				}
				else if (fileName == "stone")
				{
					type = (int) PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dict["type"]);
				}
			}

		}

		return type;
	}

	/// <summary>
	/// Picks a random potion for the level band and stores its level in bonusLv. It uses the same
	/// band rule as equipment, but the cap is 5 and no rarity is rolled.
	/// </summary>
	public	int getPotionGoodId()
	{
		int								goodId = 0;
		List<Dictionary<string, string>> levelGoodData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		List<Dictionary<string, string>> goodData = new List<Dictionary<string, string>>();

		int			currentLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;

		int		levelRange = 0;
		int		levelDivident = 20;

		levelRange = (currentLevel/levelDivident) <= 5 ? (currentLevel/levelDivident) : 5;

		if (levelRange <= 0)
		{
			levelRange = 1;
		}

		for (int i = 0; i < levelGoodData.Count; i++)
		{
			Dictionary<string, string>			dict = levelGoodData[i];

			// Skips id "99999" and any row for which showPermanetPotion returns false.
			if (dict["level"] == levelRange.ToString() && (dict["id"] != "99999" && PersistentSingleton<SDDataManager>.Instance.showPermanetPotion(dict["id"])))
			{
				goodData.Add(dict);
			}
		}

		// As with equipment, at least one row must survive the filter.
		int		rIndex = Random.Range(0, goodData.Count);

		goodId = PersistentSingleton<SDDataManager>.Instance.getInteger(goodData[rIndex]["id"]);
		bonusLv = PersistentSingleton<SDDataManager>.Instance.getInteger(goodData[rIndex]["level"]);

		return goodId;
	}

	/// <summary>
	/// Builds a 102-entry weighted pool: 40 Gold, 16 Armor, 16 Handheld, 10 Stone and 20 Potion,
	/// since the `&lt;= 15` loops run 16 times. A category whose check returns true adds Gold in
	/// its place, so if armor is full, Gold gets 56 of 102 entries.
	/// </summary>
	public	SDConstants.BonusType GetBonusType()
	{
		SDConstants.BonusType	bonusType = SDConstants.BonusType.Gold;

		List<int>				bonusTypes = new List<int>(100);

		for (int i = 0; i < 40; i++)
		{
			bonusTypes.Add((int)SDConstants.BonusType.Gold);
		}

		bool	isArmorUnequipedUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false);

		for (int i = 0; i <= 15; i++)
		{
			if (isArmorUnequipedUpToMaxNum)
			{
				bonusTypes.Add((int)SDConstants.BonusType.Gold);
			} else 
			{
				bonusTypes.Add((int)SDConstants.BonusType.Armor);
			}
		}

		bool	isHandheldUnequipedUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false);

		for (int i = 0; i <= 15; i++)
		{
			if (isHandheldUnequipedUpToMaxNum)
			{
				bonusTypes.Add((int)SDConstants.BonusType.Gold);
			}
			else 
			{
				bonusTypes.Add((int)SDConstants.BonusType.Handheld);
			}
		}

		bool	isStoneUnequipedUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(false);

		for (int i = 0; i < 10; i++)
		{

			if (isStoneUnequipedUpToMaxNum)
			{
				bonusTypes.Add((int)SDConstants.BonusType.Gold);
			} else 
			{
				bonusTypes.Add((int)SDConstants.BonusType.Stone);
			}
		}

		bool	isPotionUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false);

		for (int i = 0; i < 20; i++)
		{
			
			if (isPotionUpToMaxNum)
			{
				bonusTypes.Add((int)SDConstants.BonusType.Gold);
			}
			else 
			{
				bonusTypes.Add((int)SDConstants.BonusType.Potion);
			}
		}

		// Random.Range with ints excludes the upper bound, so every pool entry can be drawn.
		int		rIndex1 = Random.Range(0, bonusTypes.Count);
		SDConstants.BonusType		selectedBonusType = (SDConstants.BonusType)bonusTypes[rIndex1];

		bonusType = selectedBonusType;

		return bonusType;
	}

	/// <summary>
	/// Random.Range(0, 3) returns 0, 1 or 2, so one of the three handlers always runs.
	/// </summary>
	public	void autoOpenARandomBonus()
	{
		int		rBox = UnityEngine.Random.Range(0, 3);

		if (rBox == 0)
		{
			bonus1BtnTapped();
		} else if (rBox == 1)
		{
			bonus2BtnTapped();
		} else if (rBox == 2)
		{
			bonus3BtnTapped();
		}
	}

	/// <summary>
	/// Each tap handler follows the same pattern: ignore the tap while busy, lock, then open either
	/// all boxes or only this one, as the game manager flag decides.
	/// </summary>
	public	void bonus1BtnTapped()
	{
		if (isProcessing)
		{
			return;
		}

		isProcessing = true;


		if (PersistentSingleton<SDGameManager>.Instance.openAllBonus)
		{
			openAllBonus();
		}
		else 
		{
			openBonus1();
		}

	}

	public	void bonus2BtnTapped()
	{
		if (isProcessing)
		{
			return;
		}

		isProcessing = true;

		if (PersistentSingleton<SDGameManager>.Instance.openAllBonus)
		{
			openAllBonus();
		}
		else 
		{
			openBonus2();
		}
	}

	public	void bonus3BtnTapped()
	{
		if (isProcessing)
		{
			return;
		}

		isProcessing = true;

		if (PersistentSingleton<SDGameManager>.Instance.openAllBonus)
		{
			openAllBonus();
		}
		else 
		{
			openBonus3();
		}

	}

	/// <summary>
	/// Passes false so no box is dimmed, and starts three coroutines that run side by side; each
	/// one ends by calling closeBonusLayer.
	/// </summary>
	public	void openAllBonus()
	{
		openBonus1(false);
		openBonus2(false);
		openBonus3(false);
	}

	public	void openBonus1(bool hideOtherBox = true)
	{
		StartCoroutine(IEOpenBonus1(hideOtherBox));
	}

	/// <summary>
	/// Timeline: a 0.5 s fade, then the open sprite, the light, and the display and grant of the
	/// bonus; after 0.2 s the item appears, and after 1 s more the layer closes, about 1.7 s in
	/// total.
	/// </summary>
	public	IEnumerator IEOpenBonus1(bool hideOtherBox)
	{
		if (hideOtherBox)
		{
			bonusImg2.DOFade(0.4f, OPEN_BONUS_TIME);
			bonusImg3.DOFade(0.4f, OPEN_BONUS_TIME);
		}

		bonusImg1.DOFade(1f, OPEN_BONUS_TIME);

		yield return new WaitForSeconds(OPEN_BONUS_TIME);

		bonusImg1.sprite = boxState[1];
		light1.gameObject.SetActive(true);
		// The reward is granted here, during the reveal, and not when the layer closes.
		showBonus1();

		yield return new WaitForSeconds(0.2f);

		bonus1Trans.gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);

		closeBonusLayer();
	}

	public	void openBonus2(bool hideOtherBox = true)
	{
		StartCoroutine(IEOpenBonus2(hideOtherBox));
	}

	public	IEnumerator IEOpenBonus2(bool hideOtherBox)
	{
		if (hideOtherBox)
		{
			bonusImg1.DOFade(0.4f, OPEN_BONUS_TIME);
			bonusImg3.DOFade(0.4f, OPEN_BONUS_TIME);
		}

		bonusImg2.DOFade(0f, OPEN_BONUS_TIME);


		yield return new WaitForSeconds(OPEN_BONUS_TIME);


		bonusImg2.sprite = boxState[1];
		light2.gameObject.SetActive(true);
		showBonus2();

		yield return new WaitForSeconds(0.2f);

		bonus2Trans.gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);

		closeBonusLayer();
	}

	public	void openBonus3(bool hideOtherBox = true)
	{
		StartCoroutine(IEOpenBonus3(hideOtherBox));
	}

	public	IEnumerator IEOpenBonus3(bool hideOtherBox)
	{
		if (hideOtherBox)
		{
			bonusImg2.DOFade(0.4f, OPEN_BONUS_TIME);
			bonusImg1.DOFade(0.4f, OPEN_BONUS_TIME);
		}

		bonusImg3.DOFade(0f, OPEN_BONUS_TIME);

		yield return new WaitForSeconds(OPEN_BONUS_TIME);

		bonusImg3.sprite = boxState[1];

		light3.gameObject.SetActive(true);

		showBonus3();

		yield return new WaitForSeconds(0.2f);

		bonus3Trans.gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);

		closeBonusLayer();
	}

	public	void closeBonusLayer()
	{
		battleManager.gameManager.hideBonusLayer();
	}


	/// <summary>
	/// Sets the icon and label from the slot's type, then grants the item. For Armor, Handheld,
	/// Stone and Potion, getImageName runs before addBonus, which is what sets canUseInGame for a
	/// potion.
	/// </summary>
	public	void	showBonus1()
	{

		if (bonus1Type == SDConstants.BonusType.Gold)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/ShareImage/Gold");
			// For Gold the id field is the coin amount, so it is shown as a number with a
			// translated suffix.
			bonusLvText1.text = string.Empty + new Number(bonus1Id) + " " + SDGameManager.T("Coins");
		}
		else if (bonus1Type == SDConstants.BonusType.Armor)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("armor", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation("Lv.") + bonus1Lv;
		}
		else if (bonus1Type == SDConstants.BonusType.Handheld)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("handheld", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation("Lv.") + bonus1Lv;
		}
		else if (bonus1Type == SDConstants.BonusType.Stone)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("stone", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation(string.Empty);
		}
		else if (bonus1Type == SDConstants.BonusType.Potion)
		{
			bonus1.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + getImageName("potion", bonus1Id));
			bonusLvText1.text = SDGameManager.GetTranslation(string.Empty);
		}

		addBonus(bonus1Type, bonus1Id, bonus1Lv, bonus1EquipType);
	}

	public	void	showBonus2()
	{
		if (bonus2Type == SDConstants.BonusType.Gold)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/ShareImage/Gold");
			bonusLvText2.text = string.Empty + new Number(bonus2Id) + " " + SDGameManager.T("Coins");
		}
		else if (bonus2Type == SDConstants.BonusType.Armor)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("armor", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation("Lv.") + bonus2Lv;
		}
		else if (bonus2Type == SDConstants.BonusType.Handheld)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("handheld", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation("Lv.") + bonus2Lv;
		}
		else if (bonus2Type == SDConstants.BonusType.Stone)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("stone", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation(string.Empty);
		}
		else if (bonus2Type == SDConstants.BonusType.Potion)
		{
			bonus2.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + getImageName("potion", bonus2Id));
			bonusLvText2.text = SDGameManager.GetTranslation(string.Empty);
		}

		addBonus(bonus2Type, bonus2Id, bonus2Lv, bonus2EquipType);
	}

	public	void	showBonus3()
	{
		if (bonus3Type == SDConstants.BonusType.Gold)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/ShareImage/Gold");
			bonusLvText3.text = string.Empty + new Number(bonus3Id) + " " + SDGameManager.T("Coins");
		}
		else if (bonus3Type == SDConstants.BonusType.Armor)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("armor", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation("Lv.") + bonus3Lv;
		}
		else if (bonus3Type == SDConstants.BonusType.Handheld)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("handheld", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation("Lv.") + bonus3Lv;
		}
		else if (bonus3Type == SDConstants.BonusType.Stone)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + getImageName("stone", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation(string.Empty);
		}
		else if (bonus1Type == SDConstants.BonusType.Potion)
		{
			bonus3.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + getImageName("potion", bonus3Id));
			bonusLvText3.text = SDGameManager.GetTranslation(string.Empty);
		}

		addBonus(bonus3Type, bonus3Id, bonus3Lv, bonus3EquipType);
	}

	/// <summary>
	/// Dispatches on type to the data manager. Equipment is added with the rolled level, equip type
	/// and 0 as the third argument, and the final argument is 1 in each add call.
	/// </summary>
	public	void	addBonus(SDConstants.BonusType bonusType, int id, int lv, int type)
	{
		if (bonusType == SDConstants.BonusType.Gold)
		{
			// The coin amount passes through a string to build the Number.
			PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number(string.Empty + id));
		}
		else if (bonusType == SDConstants.BonusType.Armor)
		{
			PersistentSingleton<SDDataManager>.Instance.addArmor(id, lv, 0, type, 1);
		}
		else if (bonusType == SDConstants.BonusType.Handheld)
		{
			PersistentSingleton<SDDataManager>.Instance.addHandheld(id, lv, 0, type, 1);
		}
		else if (bonusType == SDConstants.BonusType.Stone)
		{
			PersistentSingleton<SDDataManager>.Instance.addStone(id, lv, 0, type, 1);
		}
		else if (bonusType == SDConstants.BonusType.Potion)
		{
			PersistentSingleton<SDDataManager>.Instance.addPotion(id, canUseInGame, 1);
		}
	}

	/// <summary>
	/// Returns the image column of the first row whose id parses to the given id. For potion rows
	/// it also sets canUseInGame from that row's canUseInGame column being 1. If no row matches,
	/// imageName keeps its initial value.
	/// </summary>
	public	string getImageName(string fileName, int id)
	{
		string	imageName = string.Empty;


		List<Dictionary<string, string>> levelGoodData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);

		for (int i = 0; i < levelGoodData.Count; i++)
		{
			Dictionary<string, string>			dict = levelGoodData[i];

			if (PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]) == id)
			{
				imageName = dict["image"];
				
				if (fileName == "potion")
				{
					canUseInGame = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["canUseInGame"]) == 1 ? true : false;
				}
				break;
			}
		}

		return imageName;
	}


}
