/*
 * Runs one mine card for wood, stone or copper, chosen by mineType. While the stored mine level is
 * 0 it shows a locked panel with the unlock requirement; otherwise it shows the current rate, the
 * upgrade price and the next-level rate. Unlocking and upgrading both spend coins and raise the
 * same stored level, then re-read it through the matching refresh method, which also caches
 * upgradePrice for the next tap. Once a second, Update grants materialAddNumPerSecond times
 * currentLevel of the mine's material, floats a fading text and has dispatchPanel redraw its
 * counts. The card also opens the shared hero select panel and draws hero models in three slots.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RTDispatchMission : MonoBehaviour
{
	public Transform lockedPanel;
	public Transform unlockedPanel;

	public SDConstants.MineType mineType;

	/// <summary>
	/// The pass level the player must have reached before unlocking is allowed. It is also shown on
	/// the locked panel.
	/// </summary>
	public int unlockedLevel = 1;

	/// <summary>
	/// Coin cost of unlocking, and the base of the cubic upgrade price.
	/// </summary>
	public int unlockPrice = 50;
	/// <summary>
	/// Set only by the refresh methods, from currentLevel. upgradeBtnTapped compares coins against
	/// this cached value.
	/// </summary>
	private int upgradePrice;

	/// <summary>
	/// Mirrors the stored mine level after each refresh. A value of 0 means locked, and the value
	/// drives both the rate text and the per-second grant.
	/// </summary>
	public int currentLevel;

	public int maxLevel = 30;

	public Text unlockConditionText;
	public Text unlockPriceText;
	public Text materialAddSpeedText;
	public Text currMaterialAddText;
	public Text upgradePriceText;
	public Text nextLevelSpeedText;

	public Transform upgradeBtn;

	public int materialAddNumPerSecond = 1;

	public int[] heroesHashcode;

	public Transform heroesSelectPanel;
	public Transform heroDetailPanel;

	public CharacterModelController imgHero1;
	public CharacterModelController imgHero2;
	public CharacterModelController imgHero3;

	public RTDispatchPanel dispatchPanel;

	public Transform animTextPos;
	public Text animText;

	private void Start()
	{

	}

	public void initDispatchMissionPanel()
	{
		if (mineType == SDConstants.MineType.WoodMine)
		{
			refreshWoodMineState();
		}
		else if (mineType == SDConstants.MineType.StoneMine)
		{
			refreshStoneMineState();
		}
		else if (mineType == SDConstants.MineType.CopperMine)
		{
			refreshCopperMineState();
		}
	}

	public void unlockBtnTapped()
	{
		// The pass level is checked before coins, so a player below the required level sees the
		// level message even when coins are also short.
		if (PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= unlockedLevel)
		{
			if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < unlockPrice)
			{
				string msg = SDGameManager.T("CoinsNotEnough");
				SLPopoutController.CreatePopoutMessage(msg, 901, null);
			}
			else
			{
				PersistentSingleton<SDDataManager>.Instance.SubCoin(unlockPrice);

				// Unlocking uses the same level-raising call as an upgrade. The refresh that
				// follows reads the new level and switches panels.
				if (mineType == SDConstants.MineType.WoodMine)
				{
					PersistentSingleton<SDDataManager>.Instance.upgradeWoodMineLv();
					refreshWoodMineState();
				}
				else if (mineType == SDConstants.MineType.StoneMine)
				{
					PersistentSingleton<SDDataManager>.Instance.upgradeStoneMineLv();
					refreshStoneMineState();
				}
				else if (mineType == SDConstants.MineType.CopperMine)
				{
					PersistentSingleton<SDDataManager>.Instance.upgradeCopperMineLv();
					refreshCopperMineState();
				}

				string msgSuccess = SDGameManager.T("UnlockSuccess");
				SLPopoutController.CreatePopoutMessage(msgSuccess, 901, null);
			}
		}
		else
		{
			var message = string.Format(SDGameManager.T("PassLevelMsg"), unlockedLevel);
			SLPopoutController.CreatePopoutMessage(message, 901, null);
		}

	}

	public void showMaxLevelPopout()
	{
		string msgMax = SDGameManager.T("MAXLevel");
		SLPopoutController.CreatePopoutMessage(msgMax, 901, null);
	}

	public void upgradeBtnTapped()
	{
		
		// The cap is checked before coins, so a mine at maxLevel is never charged.
		// refreshUpgradeBtnState also hides the button at this level.
		if (currentLevel >= maxLevel)
		{
			showMaxLevelPopout();
			return;
		}

		if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < upgradePrice)
		{
			string msg = SDGameManager.T("CoinsNotEnough");
			SLPopoutController.CreatePopoutMessage(msg, 901, null);
		}
		else
		{
			PersistentSingleton<SDDataManager>.Instance.SubCoin(upgradePrice);

			if (mineType == SDConstants.MineType.WoodMine)
			{
				PersistentSingleton<SDDataManager>.Instance.upgradeWoodMineLv();
				refreshWoodMineState();
			}
			else if (mineType == SDConstants.MineType.StoneMine)
			{
				PersistentSingleton<SDDataManager>.Instance.upgradeStoneMineLv();
				refreshStoneMineState();
			}
			else if (mineType == SDConstants.MineType.CopperMine)
			{
				PersistentSingleton<SDDataManager>.Instance.upgradeCopperMineLv();
				refreshCopperMineState();
			}

			string msgSuccess = SDGameManager.T("UpgradeSuccess");
			SLPopoutController.CreatePopoutMessage(msgSuccess, 901, null);
		}
	}

	/// <summary>
	/// The three refresh methods differ only in which stored level they read, so a change to the
	/// card layout has to be made in each of them.
	/// </summary>
	public void refreshWoodMineState()
	{
		currentLevel = PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();

		if (currentLevel == 0)
		{
			lockedPanel.gameObject.SetActive(true);
			unlockedPanel.gameObject.SetActive(false);

			var message = string.Format(SDGameManager.T("PassLevel"), unlockedLevel);
			unlockConditionText.text = message;
			unlockPriceText.text = string.Empty + unlockPrice;
		}
		else
		{
			lockedPanel.gameObject.SetActive(false);
			unlockedPanel.gameObject.SetActive(true);

			// The rate line and currMaterialAddText both show the current level's rate, e.g.
			// "+3/s" at level 3 when materialAddNumPerSecond is 1.
			materialAddSpeedText.text = "+" + getAddSpeed(currentLevel) + "/s";

			upgradePrice = getUpgradePriceByLevel(currentLevel);
			upgradePriceText.text = string.Empty + new Number(upgradePrice);

			currMaterialAddText.text = materialAddSpeedText.text;

			refreshUpgradeBtnState();
		}
	}

	public void refreshUpgradeBtnState()
	{
		// At or above maxLevel the button is hidden and the next-level rate is not updated. Below
		// maxLevel the text previews currentLevel + 1.
		if (currentLevel >= maxLevel)
		{
			upgradeBtn.gameObject.SetActive(false);
		}
		else
		{
			upgradeBtn.gameObject.SetActive(true);

			nextLevelSpeedText.text = "+" + getAddSpeed(currentLevel + 1) + "/s";
		}
	}

	/// <summary>
	/// The rate grows linearly with level: materialAddNumPerSecond 1 at level 5 gives 5 per second.
	/// Level 0 gives 0.
	/// </summary>
	public int getAddSpeed(int level)
	{
		int addSpeed = 0;
		addSpeed = materialAddNumPerSecond * level;
		return addSpeed;
	}

	public void refreshStoneMineState()
	{
		currentLevel = PersistentSingleton<SDDataManager>.Instance.getStoneMineLv();

		if (currentLevel == 0)
		{
			lockedPanel.gameObject.SetActive(true);
			unlockedPanel.gameObject.SetActive(false);

			var message = string.Format(SDGameManager.T("PassLevel"), unlockedLevel);
			unlockConditionText.text = message;
			unlockPriceText.text = string.Empty + unlockPrice;
		}
		else
		{
			lockedPanel.gameObject.SetActive(false);
			unlockedPanel.gameObject.SetActive(true);

			materialAddSpeedText.text = "+" + getAddSpeed(currentLevel) + "/s";

			upgradePrice = getUpgradePriceByLevel(currentLevel);
			upgradePriceText.text = string.Empty + new Number(upgradePrice);

			currMaterialAddText.text = materialAddSpeedText.text;

			refreshUpgradeBtnState();
		}
	}

	public void refreshCopperMineState()
	{
		currentLevel = PersistentSingleton<SDDataManager>.Instance.getCopperMineLv();

		if (currentLevel == 0)
		{
			lockedPanel.gameObject.SetActive(true);
			unlockedPanel.gameObject.SetActive(false);

			var message = string.Format(SDGameManager.T("PassLevel"), unlockedLevel);
			unlockConditionText.text = message;
			unlockPriceText.text = string.Empty + unlockPrice;
		}
		else
		{
			lockedPanel.gameObject.SetActive(false);
			unlockedPanel.gameObject.SetActive(true);

			materialAddSpeedText.text = "+" + getAddSpeed(currentLevel) + "/s";

			upgradePrice = getUpgradePriceByLevel(currentLevel);
			upgradePriceText.text = string.Empty + new Number(upgradePrice);

			currMaterialAddText.text = materialAddSpeedText.text;

			refreshUpgradeBtnState();
		}
	}

	public int getUpgradePriceByLevel(int lv)
	{
		// The price grows with the cube of the next level. With unlockPrice 50, level 1 costs 50 ×
		// 8 = 400 and level 2 costs 50 × 27 = 1350. Mathf.Pow returns a float, which is truncated
		// to int.
		int price = 0;
		price = unlockPrice * (int)Mathf.Pow(lv + 1, 3);
		return price;
	}

	public void showHeroesSelectPanel(int index)
	{
		// Marks the shared game manager as picking a knight for dispatch from this mine, before
		// the select panel is shown and initialised.
		PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
		PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.Dispatch;
		PersistentSingleton<SDGameManager>.Instance.currentMineType = mineType;
		heroesSelectPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);

		SDHeroesSelect heroesSelectController = heroesSelectPanel.GetComponent<SDHeroesSelect>();
		heroesSelectController.index = index;
		heroesSelectController.heroesInit();
		heroesSelectController.resetScollViewPosition();
	}

	public void setHeroImg(int index, int hashcode)
	{
		// Resolves the hero id from the hashcode, then its career id, which is cast to the
		// animation type used to build the model. Indices other than 0–2 draw nothing.
		int heroId = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(hashcode);
		var career = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroId);

		if(index == 0)
		{
			imgHero1.initCharacterModel(hashcode, career, SDConstants.KNIGHTS_MODLE_RATIO);
		}
		else if(index == 1)
		{
			imgHero2.initCharacterModel(hashcode, career, SDConstants.KNIGHTS_MODLE_RATIO);
		}
		else if(index == 2)
		{
			imgHero3.initCharacterModel(hashcode, career, SDConstants.KNIGHTS_MODLE_RATIO);
		}
	}

	public void setHeroImgEmpty(int index)
	{
		if(index == 0)
		{
			imgHero1.setEmptyCharacterModel();
		}
		else if(index == 1)
		{
			imgHero2.setEmptyCharacterModel();
		}
		else if(index == 2)
		{
			imgHero3.setEmptyCharacterModel();
		}
	}

	void addWoodEvent()
	{
		// The grant equals getAddSpeed(currentLevel). At level 0 it adds 0 and still shows the
		// floating text.
		string txt = "+" + (materialAddNumPerSecond * currentLevel) + SDGameManager.T("Wood");
		showTextAnim(txt);
		PersistentSingleton<SDDataManager>.Instance.changeWoodNum(materialAddNumPerSecond * currentLevel);
		dispatchPanel.refreshMaterialNum();
	}

	void addStoneEvent()
	{
		string txt = "+" + (materialAddNumPerSecond * currentLevel) + SDGameManager.T("Stone");
		showTextAnim(txt);
		PersistentSingleton<SDDataManager>.Instance.changeStoneNum(materialAddNumPerSecond * currentLevel);
		dispatchPanel.refreshMaterialNum();
	}

	void addCopperEvent()
	{
		string txt = "+" + (materialAddNumPerSecond * currentLevel) + SDGameManager.T("Copper");
		showTextAnim(txt);
		PersistentSingleton<SDDataManager>.Instance.changeCopperNum(materialAddNumPerSecond * currentLevel);
		dispatchPanel.refreshMaterialNum();
	}

	public void showTextAnim(string s)
	{
		// Each call puts the text back at the anchor with full opacity, then fades it out over 0.8
		// s while moving it 20 units up.
		animText.text = s;
		animText.transform.localPosition = animTextPos.localPosition;

		Color c = animText.color;
		c.a = 1f;
		animText.color = c;
		animText.DOFade(0f, 0.8f);
		animText.transform.DOLocalMove(animTextPos.localPosition + new Vector3(0f, 20f, 0f), 0.8f);
	}

	/// <summary>
	/// Seconds until the next grant. Starting at 0 means the first grant happens on the first
	/// frame.
	/// </summary>
	private float t;

	private void Update()
	{
		// Grants at most once per frame. Time left over past the threshold is dropped when t is
		// reset to 1, so one long frame yields a single grant.
		t -= Time.deltaTime;
		if (t <= 0)
		{
			t = 1.0f;
			addMaterial();
			return;
		}
	}

	public void addMaterial()
	{
		if(mineType == SDConstants.MineType.WoodMine)
		{
			addWoodEvent();
		}
		else if(mineType == SDConstants.MineType.StoneMine)
		{
			addStoneEvent();
		}
		else if(mineType == SDConstants.MineType.CopperMine)
		{
			addCopperEvent();
		}
	}

}
