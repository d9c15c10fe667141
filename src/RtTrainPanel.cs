/*
 * Runs a knight-training panel. The player picks one knight to train and adds other knights as
 * material through the page controller, then sees a coin price and an experience gain.
 * chooseKnightToTrain loads the chosen knight's star count, experience and baseline stats into
 * fields that pricing, level-cap checks and the result popout read later. startTrainBtnTapped
 * checks material, coins, selection and level cap. startTrain then charges coins, adds the
 * experience, consumes the material and runs the IEAddExpAnim coroutine. That coroutine animates
 * the bar and ends with a result popout, and blockImg covers the panel from the start of training
 * until the coroutine's last step.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class RTTrainPanel : MonoBehaviour
{
	public RTTrainPageController pageController;

	/// <summary>
	/// Hashcode of the knight that receives experience. 0 means none is chosen, which
	/// startTrainBtnTapped rejects, and initTrainPanel resets it to 0.
	/// </summary>
	public int traiKnightHashcode;

	public int trainKnightStarNum;

	public int trainKnightLevel;

	public Transform emptyKnightPanel;

	public Transform trainKnightPanel;

	public CharacterModelController itemImg;

	public Image frameImg;

	public Image careerImg;

	public Text levelText;

	public Text nameText;

	/// <summary>
	/// Holds the chosen knight's star count, not its level. Every getMaxLvByRarity call in this
	/// class passes this value as the rarity.
	/// </summary>
	public int itemLevel;

	public Text expText;

	public Image expForeImg;

	/// <summary>
	/// Experience of the chosen knight. It sets the price tier, the level checks and the bar, and
	/// startTrain reloads it from stored hero data after experience is added.
	/// </summary>
	public Number itemExp = Number.Zero;

	public Image blockImg;

	public Text maxlevelHintText;

	public Text trainNumText;

	public Text trainExpText;

	public Text trainPriceText;

	/// <summary>
	/// Seconds for each bar fill, each bar empty and each matching wait in IEAddExpAnim, so each
	/// level gained takes twice this value.
	/// </summary>
	public float EVERY_LEVEL_UP_TIME = 0.5f;

	/// <summary>
	/// Coins charged by startTrain. refreshTrainNumAndExp computes it and initTrainPriceAndExp
	/// forces it to 0.
	/// </summary>
	private int trainPrice;

	private SDHero originTrainHero;

	private SDHero afterTrainHero;

	private Number originPower = Number.Zero;

	private Number afterTrainPower = Number.Zero;

	public Transform fire1;

	public Transform fire2;

	public RTBasicRedDotController redDotController;

	public _2dxFX_GrayScale grayScaleBtn1;
	public _2dxFX_GrayScale grayScaleBtn2;

	/// <summary>
	/// Creates the two stat snapshots that readHeroData fills, so readHeroData must not run before
	/// Start.
	/// </summary>
	private void Start()
	{
		originTrainHero = new SDHero();
		afterTrainHero = new SDHero();
	}

	public void initTrainPanel()
	{
		redDotController.hideRedDot();
		blockImg.gameObject.SetActive(false);
		traiKnightHashcode = 0;
		initTrainPriceAndExp();
		pageController.ItemsInit();
		trainKnightPanel.gameObject.SetActive(false);
		emptyKnightPanel.gameObject.SetActive(true);
		fire1.gameObject.SetActive(true);
		fire2.gameObject.SetActive(true);
	}

	public void initTrainPriceAndExp()
	{
		// Refreshes the price and experience texts first, then overwrites the price with 0 in grey
		// and re-enables the grayscale on both buttons, whatever the computed price was.
		refreshTrainNumAndExp();
		trainPrice = 0;
		trainPriceText.text = "<color=#C9C9C9>" + trainPrice + "</color>";
		grayScaleBtn1.enabled = true;
		grayScaleBtn2.enabled = true;
	}

	public void refreshProgressBar(Number exp, Number nextLvExp)
	{
		expText.text = exp + "/" + nextLvExp;
		// The float from Number.ModTwoNumber becomes the x scale of expForeImg, so the bar fills
		// horizontally.
		float num = Number.ModTwoNumber(exp, nextLvExp);
		expForeImg.transform.localScale = new Vector3(num, 1f, 1f);
	}

	public void addKnightToTrain(int hashcode)
	{
		pageController.addTrainKnight(hashcode);
		refreshTrainNumAndExp();
	}

	public void refreshTrainNumAndExp()
	{
		int allTraiNum = pageController.getAllTraiNum();
		int levelByExp = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);
		// Price is material count times a tier rate times level, and it doubles from level 20 up.
		// For example, 2 knights at level 10 cost 2*5*10 = 100, while 3 knights at level 25 cost
		// 3*30*25*2 = 4500.
		if (levelByExp < 20)
		{
			trainPrice = allTraiNum * 5 * levelByExp;
		}
		else if (levelByExp <= 30)
		{
			trainPrice = allTraiNum * 30 * levelByExp * 2;
		}
		else if (levelByExp <= 40)
		{
			trainPrice = allTraiNum * 50 * levelByExp * 2;
		}
		else if (levelByExp <= 50)
		{
			trainPrice = allTraiNum * 80 * levelByExp * 2;
		}
		else
		{
			trainPrice = allTraiNum * 120 * levelByExp * 2;
		}
		trainPriceText.text = string.Empty + new Number(trainPrice);
		// Turning the grayscale off shows the buttons as active. The check below greys them again
		// when the price is under 1, for example when no material knights are added.
		grayScaleBtn1.enabled = false;
		grayScaleBtn2.enabled = false;
		if (trainPrice < new Number(1))
		{
			trainPrice = 0;
			trainPriceText.text = "<color=#C9C9C9>" + trainPrice + "</color>";
			grayScaleBtn1.enabled = true;
			grayScaleBtn2.enabled = true;
		}
		// The experience shown is computed from the chosen knight's current level, the same level
		// startTrain passes to getAllTraiExp.
		trainExpText.text = SDGameManager.T("EXPToGet") + "<color=#DC9B3FFF>" + pageController.getAllTraiExp(levelByExp) + "</color>";
	}

	public void chooseKnightToTrain(int heroHashcode)
	{
		trainKnightPanel.gameObject.SetActive(true);
		emptyKnightPanel.gameObject.SetActive(false);
		GDEHeroData heroOwnedByHashcode = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
		int heroIdByHashCode = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(heroHashcode);
		SDDataManager.ROHeroData heroDataByID = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroIdByHashCode, heroOwnedByHashcode.starNumUpgradeTimes);
		// Called before the fields below change, so originTrainHero and originPower record the
		// knight's stats before training, for the comparison popout at the end of IEAddExpAnim.
		readHeroData(heroHashcode);
		traiKnightHashcode = heroOwnedByHashcode.hashCode;
		trainKnightStarNum = heroDataByID.starNum;
		trainKnightLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(heroOwnedByHashcode.n_exp));
		itemLevel = heroDataByID.starNum;
		itemExp = new Number(heroOwnedByHashcode.n_exp);
		SDConstants.CharacterAnimType heroCareerById = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroOwnedByHashcode.id);
		itemImg.initCharacterModel(heroHashcode, heroCareerById, SDConstants.KNIGHTS_BIG_MODLE_RATIO);
		levelText.gameObject.SetActive(true);
		// The frame array is indexed by star count minus one, so starNum must be at least 1 and
		// within rarityBigFrameSps.
		frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBigFrameSps[heroDataByID.starNum - 1];
		careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)heroCareerById];
		PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(careerImg, heroOwnedByHashcode.id);
		levelText.text = SDGameManager.T("LV.") + PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(heroOwnedByHashcode.n_exp)) + "/<color=#DC9B3FFF>" + PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel) + "</color>";
		refreshProgressBar(PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(itemExp), PersistentSingleton<SDDataManager>.Instance.getNextLvExp(itemExp));
		// At the level cap the bar is shown full and the text reads MAXLevel instead of an exp
		// fraction.
		if (checkIfKnightUpToMaxLv(itemExp, itemLevel))
		{
			refreshProgressBar(new Number("1"), new Number("1"));
			expText.text = SDGameManager.T("MAXLevel");
		}
		// The Unity bool conversion skips the name when no nameText is assigned.
		if ((bool)nameText)
		{
			nameText.text = SDGameManager.T(heroDataByID.name);
		}
	}

	public void readHeroData(int heroHashcode, bool isOrigin = true)
	{
		GDEHeroData heroOwnedByHashcode = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
		int heroIdByHashCode = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(heroHashcode);
		int heroCareerById = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroIdByHashCode);
		SDDataManager.ROHeroData heroDataByID = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroIdByHashCode, heroOwnedByHashcode.starNumUpgradeTimes);
		// Each shown stat is the base value for the knight's star upgrades plus its stored potion
		// bonus.
		Number number = heroDataByID.hp + new Number(heroOwnedByHashcode.n_hpPotionAdd);
		Number number2 = heroDataByID.str + new Number(heroOwnedByHashcode.n_strPotionAdd);
		Number number3 = heroDataByID.mgDamage + new Number(heroOwnedByHashcode.n_mgDamagePotionAdd);
		Number number4 = heroDataByID.mp + new Number(heroOwnedByHashcode.n_mpPotionAdd);
		int levelByExp = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(heroOwnedByHashcode.n_exp));
		// isOrigin picks the snapshot to fill: the pre-training one from chooseKnightToTrain, or
		// the post-training one from IEAddExpAnim.
		if (isOrigin)
		{
			originTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, heroDataByID.starNum, number, number2, 0, 0, 0, 0, 0, 0, 0, Number.Zero, number3, 0, number4, Number.Zero, heroIdByHashCode, string.Empty);
			originTrainHero.addRelicEffect();
			originPower = PersistentSingleton<SDDataManager>.Instance.getFightForceByHashcode(heroHashcode);
		}
		else
		{
			afterTrainHero.initHeroData((SDConstants.CareerType)heroCareerById, levelByExp, heroDataByID.starNum, number, number2, 0, 0, 0, 0, 0, 0, 0, Number.Zero, number3, 0, number4, Number.Zero, heroIdByHashCode, string.Empty);
			afterTrainPower = PersistentSingleton<SDDataManager>.Instance.getFightForceByHashcode(heroHashcode);
			afterTrainHero.addRelicEffect();
		}
	}

	public bool checkIfKnightUpToMaxLv(Number exp, int lv)
	{
		// Compares the level derived from the given experience with the cap for the star count
		// held in itemLevel.
		if (PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp) >= PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel))
		{
			return true;
		}
		return false;
	}

	public void chooseKnightToTrainBtnTapped()
	{
		initTrainPanel();
		// Switches the game manager into knight-selection mode for training before opening the
		// hero selection panel.
		PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
		PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.Train;
		pageController.heroesSelectPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(pageController.heroesSelectPanel);
		SDHeroesSelect component = pageController.heroesSelectPanel.GetComponent<SDHeroesSelect>();
		component.resetScollViewPosition();
		component.heroesInit();
		pageController.ItemsInit();
		// Runs after the second ItemsInit so the price and experience texts reflect the reset
		// material list.
		initTrainPriceAndExp();
	}

	public void closeBtnTapped()
	{
		emptyKnightPanel.gameObject.SetActive(false);
		fire1.gameObject.SetActive(false);
		fire2.gameObject.SetActive(false);
		// Leaves knight-selection mode as the panel fades out.
		PersistentSingleton<SDGameManager>.Instance.isSelectKnight = false;
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(base.transform);
	}

	public void startTrainBtnTapped()
	{
		// Checks run in order: material present, enough coins, a knight chosen, knight below the
		// cap. The first failure shows its own message and stops.
		if (pageController.getAllTraiNum() == 0)
		{
			string popoutText = SDGameManager.T("SelectHelpTrainKnight");
			SLPopoutController.CreatePopoutMessage(popoutText, 901, null);
		}
		else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= trainPrice)
		{
			if (traiKnightHashcode != 0)
			{
				int maxLvByRarity = PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel);
				if (PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp) < maxLvByRarity)
				{
					// If any material knight is in battle, training waits for the player to
					// confirm, and cancelling does nothing.
					if (checkConsumedKnightsInBattle())
					{
						string popoutText2 = SDGameManager.T("KnightsInBattle");
						SLPopoutController.CreatePopoutAlert(string.Empty, popoutText2, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType type)
						{
							if (type == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
							{
								startTrain();
							}
						}, "con");
					}
					else
					{
						startTrain();
					}
				}
				else
				{
					string popoutText3 = SDGameManager.T("MAXLevel");
					SLPopoutController.CreatePopoutMessage(popoutText3, 901, null);
				}
			}
			else
			{
				string popoutText4 = SDGameManager.T("SelectTrainKnight");
				SLPopoutController.CreatePopoutMessage(popoutText4, 901, null);
			}
		}
		else
		{
			string popoutText5 = SDGameManager.T("CoinsNotEnough");
			SLPopoutController.CreatePopoutMessage(popoutText5, 901, null);
		}
	}

	public bool checkConsumedKnightsInBattle()
	{
		return pageController.checkConsumedKnightsInBattle();
	}

	public void startTrain()
	{
		blockImg.gameObject.SetActive(true);
		int levelByExp = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);
		// Coins are charged before any experience is added.
		PersistentSingleton<SDDataManager>.Instance.SubCoin(trainPrice);
		Number allTraiExp = pageController.getAllTraiExp(levelByExp);
		int levelByExp2 = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);
		// Both levels are read from itemExp before addKnightExp runs, giving the level before and
		// the predicted level after training, which drive the animation.
		int levelByExp3 = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp + allTraiExp);
		PersistentSingleton<SDDataManager>.Instance.addKnightExp(traiKnightHashcode, allTraiExp);
		// Reloads experience from stored data so later bar and level reads see the value after
		// training.
		itemExp = new Number(PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(traiKnightHashcode).n_exp);
		Umeng.Analytics.Event("TrainKnights", string.Empty + pageController.knightHashcodeArr.Count);
		// The analytics event counts the material knights before they are consumed.
		pageController.consumeAllKnights();
		StartCoroutine(IEAddExpAnim(allTraiExp, levelByExp2, levelByExp3));
		PersistentSingleton<SDDataManager>.Instance.addTrainKnightNum();
	}

	public IEnumerator IEAddExpAnim(Number expAdd, int lastLv, int newLv)
	{
		if (newLv > lastLv)
		{
			// The target level is clamped to the star cap, and the later newLv == maxLv check uses
			// this clamped value.
			newLv = Mathf.Min(newLv, PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel));
			expText.gameObject.SetActive(false);
			// Plays one fill-then-empty cycle per level gained. For example, going from level 5 to
			// level 7 runs i = 5 and i = 6, which updates the label to LV.6 and then LV.7 and
			// takes 4 × EVERY_LEVEL_UP_TIME seconds.
			for (int i = lastLv; i < newLv; i++)
			{
				expForeImg.transform.DOScale(new Vector3(1f, 1f, 1f), EVERY_LEVEL_UP_TIME);
				yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
				expForeImg.transform.DOScale(new Vector3(0f, 1f, 1f), EVERY_LEVEL_UP_TIME);
				yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
				levelText.text = SDGameManager.T("LV.") + (i + 1) + "/" + PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel);
			}
			// The final bar fraction comes from the stored experience after training, not from
			// expAdd.
			Number exp = new Number(PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(traiKnightHashcode).n_exp);
			float scale = Number.ModTwoNumber(PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp), PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp));
			expForeImg.transform.DOScale(new Vector3(scale, 1f, 1f), EVERY_LEVEL_UP_TIME);
			yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
			expText.gameObject.SetActive(true);
			expText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp) + "/" + PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp);
		}
		else
		{
			// With no level gained, itemExp already holds the post-training experience, so the bar
			// animates once to the new fraction.
			Number exp = itemExp;
			float scale = Number.ModTwoNumber(PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp), PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp));
			expForeImg.transform.DOScale(new Vector3(scale, 1f, 1f), EVERY_LEVEL_UP_TIME);
			expText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp) + "/" + PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp);
			yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
		}
		// The input block is lifted only after all animations and waits have finished.
		yield return new WaitForSeconds(0.3f);
		blockImg.gameObject.SetActive(false);
		int maxLv = PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel);
		if (newLv > lastLv)
		{
			// Reaching the cap shows a MAXLevel alert and a full bar instead of the stat
			// comparison.
			if (newLv == maxLv)
			{
				SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("MAXLevel"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null);
				refreshProgressBar(new Number("1"), new Number("1"));
				expText.text = SDGameManager.T("MAXLevel");
			}
			else
			{
				readHeroData(traiKnightHashcode, false);
				Number beforeTrainAdd = afterTrainHero.HP - originTrainHero.HP;
				Number beforeTrainAdd2 = afterTrainHero.STR - originTrainHero.STR;
				Number beforeTrainAdd3 = afterTrainHero.MP - originTrainHero.MP;
				Number beforeTrainAdd4 = afterTrainHero.MGDamage - originTrainHero.MGDamage;
				string String_ = originTrainHero.HP + "\n" + originTrainHero.MP + "\n" + originTrainHero.STR + "\n" + originTrainHero.MGDamage + "\n" + originPower;
				// Right-hand values turn green where the stat rose. Power always turns green
				// because 1 is passed as its increase.
				string String_2 = getTextColor(beforeTrainAdd, afterTrainHero.HP) + "\n" + getTextColor(beforeTrainAdd3, afterTrainHero.MP) + "\n" + getTextColor(beforeTrainAdd2, afterTrainHero.STR) + "\n" + getTextColor(beforeTrainAdd4, afterTrainHero.MGDamage) + "\n" + getTextColor(new Number("1"), afterTrainPower);
				SLPopoutController.CreateTrainLvUpPopoutAlert(string.Empty, String_, String_2, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutTrainConfirmCon");
			}
		}
		else
		{
			// No level gained shows only the experience added.
			string popoutText = SDGameManager.T("EXP") + "+" + expAdd;
			SLPopoutController.CreatePopoutAlert(string.Empty, popoutText, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null);
		}
	}

	public string getTextColor(Number addNum, Number num)
	{
		string result = string.Empty;
		// A positive increase wraps the value in a green colour tag, while zero or a negative
		// increase leaves it plain.
		if (addNum > 0)
		{
			result = "<color=#68C26CFF>" + num + "</color>";
		}
		else
		{
			result = string.Empty + num;
		}
		return result;
	}

	public string getTextColor(int addNum, int num)
	{
		string result = string.Empty;
		if (addNum > 0)
		{
			// Same rule as the Number overload, with the ints shown in Number format.
			result = "<color=#68C26CFF>" + new Number(num) + "</color>";
		}
		else
		{
			result = string.Empty + new Number(num);
		}
		return result;
	}

	public void createMaxLvInfoPopout()
	{
		string titleString = SDGameManager.T(string.Empty);
		// Builds one hint line per star count from 1 to 5, each paired with a highlighted level
		// number, then appends a greyed hint.
		string contentString = string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 1, "<color=#e59223> 20</color>") + "\n";
		contentString = contentString + string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 2, "<color=#e59223> 30</color>") + "\n";
		contentString = contentString + string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 3, "<color=#e59223> 40</color>") + "\n";
		contentString = contentString + string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 4, "<color=#e59223> 50</color>") + "\n";
		contentString = contentString + string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 5, "<color=#e59223> 60</color>") + "\n\n";
		contentString = contentString + "<color=#C9C9C9>" + SDGameManager.T("HigherStarHINT") + "</color>";
		SLPopoutController.CreateForgeUnlockPopoutAlert(titleString, contentString, 902, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutForgeUnlockConfirmCon");
	}
}
