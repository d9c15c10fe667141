/*
 * Drives the guild upgrade panel. The init methods read each building's saved level from the
 * SDDataManager singleton, cache it with the price of the next level, and write the labels. The
 * upgrade handlers check the cap, the coins and the castle level, then spend coins, persist the
 * new level and re-run the matching init method. Every successful upgrade then calls
 * initMainCastle, which re-reads the castle level, refreshes the progress bar and hint, and picks
 * popouts by comparing the old and new castle level. The cached mainCastleCurrLv is the cap each
 * handler tests against, so refreshMainCastle or initMainCastle must run before the handlers are
 * used.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RTDecorationPanel : MonoBehaviour {
	/// <summary>
	/// Each building has the same five members: its image, level label, price label, cached level
	/// and cached price for the next level. Only the building's init method and its handler's
	/// increment write the cached level and price, and the price always belongs to the level it was
	/// computed from.
	/// </summary>
	public Image wallImg;
	public Text wallLvText;
	public Text wallUpgradeText;
	public int wallCurrLv;
	public int wallUpgradePrice;

	public Image gardenImg;
	public Text gardenLvText;
	public Text gardenUpgradeText;
	public int gardenCurrLv;
	public int gardenUpgradePrice;

	public Image congressHallImg;
	public Text congressHallLvText;
	public Text congressHallUpgradeText;
	public int congressHallCurrLv;
	public int congressHallUpgradePrice;

	public Image knightResidenceImg;
	public Text knightResidenceLvText;
	public Text knightResidenceUpgradeText;
	public int knightResidenceCurrLv;
	public int knightResidenceUpgradePrice;

	public Image knightRestaurantImg;
	public Text knightRestaurantLvText;
	public Text knightRestaurantUpgradeText;
	public int knightRestaurantCurrLv;
	public int knightRestaurantUpgradePrice;

	public Image altarImg;
	public Text altarLvText;
	public Text altarUpgradeText;
	public int altarCurrLv;
	public int altarUpgradePrice;

	public Image stableImg;
	public Text stableLvText;
	public Text stableUpgradeText;
	public int stableCurrLv;
	public int stableUpgradePrice;

	public Image utilityRoomImg;
	public Text utilityRoomLvText;
	public Text utilityRoomUpgradeText;
	public int utilityRoomCurrLv;
	public int utilityRoomUpgradePrice;

	public Image mageHallImg;
	public Text mageHallLvText;
	public Text mageHallUpgradeText;
	public int mageHallCurrLv;
	public int mageHallUpgradePrice;

	public Image theaterImg;
	public Text theaterLvText;
	public Text theaterUpgradeText;
	public int theaterCurrLv;
	public int theaterUpgradePrice;

	private int mainCastleNextLvReqExp;
	public Image mainCastleImg;
	public Text mainCastleLvText;
	/// <summary>
	/// Cached castle level. Every upgrade handler compares the building level against it, and
	/// initMainCastle uses its old value to detect a castle level change, so it must hold the shown
	/// level before the next upgrade.
	/// </summary>
	public int mainCastleCurrLv;
	public Image mainCastleForeImg;
	public Transform progressBar;

	/// <summary>
	/// Shared cap for the castle and all buildings. It is also the pass count of
	/// autoUpgradeBtnTapped and the denominator in every level label.
	/// </summary>
	private int maxDecoLevel = 30;

	public ScrollRect scrollRect;

	public RTKnightManagePanel knightManagePanel;

	public Text upgradeHintText;

	public Text mainCastleExpText;

	public SDHomeScene homeScene;
	public RTBasicRedDotController redDotController;

    /// <summary>
    /// Indexed by the integer value of SDConstants.BuildingType in showUpgradeAnim, so element
    /// order must follow the enum values and the array must reach the largest value used.
    /// </summary>
    public Transform[] upgradeImgs;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Hides the red dot, then rebuilds each building's cached level, price and labels from saved
	/// data. refreshMainCastle runs last and sets mainCastleCurrLv, the cap the handlers use.
	/// </summary>
	public void initDecoration() {
		redDotController.hideRedDot();
		initWall();
		initGarden();
		initCongressHall();
		initKnightResidence();
		initKnightRestaurant();
		initAltar();
		initStable();
		initUtilityRoom();
		initMageHall();
		refreshMainCastle();
	}

	/// <summary>
	/// Localized label shown in place of a price or level once the cap is reached.
	/// </summary>
	public string GetMaxLevelText() {
		return SDGameManager.T("MAX");
	}

	/// <summary>
	/// Cleared only by createNoCoinPopoutMessage and set back to true only at the start of
	/// autoUpgradeBtnTapped. The chain reads it between steps to stop after the first purchase that
	/// cannot be paid.
	/// </summary>
	public bool coinEnoughtFlag = true;

	/// <summary>
	/// Runs up to maxDecoLevel passes, each trying one level on nine buildings in a fixed order, so
	/// 30 passes can take a building from 0 to 30. Only a coin shortfall ends the run early; the
	/// max-level and castle-cap branches leave the flag set, so a blocked building shows its popout
	/// on every pass. Example: with coins for exactly the wall, garden and congress hall prices,
	/// those three rise one level, the knight residence tap clears the flag, and the run ends.
	/// </summary>
	public void autoUpgradeBtnTapped() {
		coinEnoughtFlag = true;
		for (int i = 0; i < maxDecoLevel; i++) {
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				wallUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				gardenUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				congressHallUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				knightResidenceUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				knightRestaurantUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				altarUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				stableUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				utilityRoomUpgradeBtnTapped();
			}
			if (coinEnoughtFlag == false) {
				return;
			}
			else {
				mageHallUpgradeBtnTapped();
			}
		}
	}

	public void refreshMainCastle() {
		// Only reads and displays the level and shows no popouts, unlike initMainCastle.
		mainCastleCurrLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		refreshProgressBar();
		refreshUpgradeHintText();
		mainCastleLvText.text = SDGameManager.T("LV.") + mainCastleCurrLv + "/" + maxDecoLevel;
		// The max label is written before the zero check, so a level of 0 always ends on
		// NOT_BUILD_YET.
		if (mainCastleCurrLv >= maxDecoLevel) {
			mainCastleLvText.text = GetMaxLevelText();
		}
		if (mainCastleCurrLv == 0) {
			mainCastleLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}

	public void refreshUpgradeHintText() {
		int lastMainCastleMaxLevel = PersistentSingleton<SDDataManager>.Instance.settingData.LastMainCastleMaxLevel;
		// Rounds the higher of the current and stored castle levels down to a multiple of 3 and
		// adds 3, giving the next multiple of 3 strictly above it. Example: level 7 with stored 6
		// gives 7/3*3+3 = 9, level 9 gives 12 and level 28 gives 30. Level 30 gives 33, which is
		// above the cap and selects the GuildMAXLevel text.
		int nextMainCastleMaxLevel = (mainCastleCurrLv>lastMainCastleMaxLevel ? mainCastleCurrLv : lastMainCastleMaxLevel) / 3 * 3 + 3;
		if (nextMainCastleMaxLevel > maxDecoLevel) {
			upgradeHintText.text = SDGameManager.T("GuildMAXLevel");
		} else { 
			string hintText = String.Format(SDGameManager.T("UpgradeGuild"), nextMainCastleMaxLevel);
			upgradeHintText.text = hintText;
		}
	}

	public void initMainCastle() {
		// Must be read before the re-read, because comparing the previous cached level with the
		// fresh one is how a castle level-up from the building upgrade just made is detected. If
		// the field was never filled it is 0, so any built castle counts as a change.
		int prevCastleLv = mainCastleCurrLv;
		mainCastleCurrLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		mainCastleNextLvReqExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelReqExp();
		refreshProgressBar();
		refreshUpgradeHintText();
		if (prevCastleLv != mainCastleCurrLv) {
			// Every third castle level raises the guild cap. Hiring slots are added only when the
			// new level is above the stored LastMainCastleMaxLevel, so a multiple of 3 at or below
			// it gives only the castle popout. Example: castle 5 to 6 with stored 3 gives
			// UpgradeGuildMsg, three slots and both popouts; 6 to 7 takes the else branch with
			// GuildUpgradeHint.
			if (mainCastleCurrLv % 3 == 0) {
				int lastMainCastleMaxLevel = PersistentSingleton<SDDataManager>.Instance.settingData.LastMainCastleMaxLevel;
				if (mainCastleCurrLv > lastMainCastleMaxLevel) {
					string msg = string.Format(SDGameManager.T("UpgradeGuildMsg"), mainCastleCurrLv);
					SLPopoutController.CreatePopoutMessage(msg, 907, null);
					PersistentSingleton<SDDataManager>.Instance.changeMaxKnightHireNum(3);
					creatKnightMaxNumAddPopout();
				}
				PersistentSingleton<SDDataManager>.Instance.setLastMainCastleMaxLevel();
				creatCastleUpgradePopout();
			} else {
				string msg = string.Format(SDGameManager.T("GuildUpgradeHint"), mainCastleCurrLv);
				SLPopoutController.CreatePopoutMessage(msg, 908, null);
				creatCastleUpgradePopout();
				PersistentSingleton<SDDataManager>.Instance.setLastMainCastleMaxLevel();
			}
		} else {
			// The castle level did not change, so only the plain success message for the building
			// is shown.
			string msg = SDGameManager.T("UpgradeSuccess");
			SLPopoutController.CreatePopoutMessage(msg, 909, null);
		}

		// Here the zero check runs before the max check, the reverse of refreshMainCastle. The
		// results differ only if maxDecoLevel were 0.
		mainCastleLvText.text = SDGameManager.T("LV.") + mainCastleCurrLv + "/" + maxDecoLevel;
		if (mainCastleCurrLv == 0) {
			mainCastleLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
		if (mainCastleCurrLv >= maxDecoLevel) {
			mainCastleLvText.text = GetMaxLevelText();
		}
	}

	/// <summary>
	/// Fills the message with the cached castle level, so it must run after mainCastleCurrLv has
	/// been re-read.
	/// </summary>
	public void creatCastleUpgradePopout() {
		string title = SDGameManager.T("TITLE_CASTLE_UPGRADE"); 
		string description = String.Format(SDGameManager.T("MSG_CASTLE_UPGRADE"), mainCastleCurrLv);
		SLPopoutController.CreatePopoutMessage(description, 907, null);
	}

	public void creatKnightMaxNumAddPopout() {
		string title = SDGameManager.T(""); 
		string description = SDGameManager.T("MSG_KNIGHT_NUM_ADD");
		SLPopoutController.CreatePopoutMessage(description, 907, null);
	}

	public void creatNewCareerOrLevelPopout() {
		string title = SDGameManager.T("TITLE_BUILDING_UPGRADE"); 
		string description = SDGameManager.T("MSG_BUILDING_UPGRADE");
		SLPopoutController.CreatePopoutMessage(description, 907, null);
	}

	/// <summary>
	/// Scales the foreground image on x only, by current over required experience for the next
	/// castle level; both values are read fresh from the data manager. Example: 30 of 120 gives a
	/// scale of 0.25 and the text 30/120. At the cap the bar is full and the text is empty. Below
	/// the cap the required value must be positive for the scale to stay within 0 to 1.
	/// </summary>
	public void refreshProgressBar() {
		if (mainCastleCurrLv >= maxDecoLevel) {
			mainCastleForeImg.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			mainCastleExpText.text = string.Empty;
		} else {
			int currCastleLvCurrExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelCurrExp();
			int currCastleLvReqExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelReqExp();
			mainCastleExpText.text = currCastleLvCurrExp + "/" + currCastleLvReqExp;
			float val = (float)currCastleLvCurrExp / (float)currCastleLvReqExp;
			mainCastleForeImg.transform.localScale = new Vector3(val, 1.0f, 1.0f);
		}
	}

	public void resetScollViewPosition() {
	}

	// DBUG
	public void DBUG_Add_All_Level1() {
		// Raises every building one level directly through the data manager. This skips the coin,
		// cap and castle checks and all popouts, then re-reads everything.
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
		PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();
		initDecoration();
	}

	// DBUG
	public void DBUG_Add_All_Level10() {
		// Ten passes of the same direct upgrades, followed by a single refresh.
		for (int i = 0; i < 10; i++) {
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();
		}
		initDecoration();
	}

	/// <summary>
	/// Reads the saved level and caches the next level's price from getUpgradePriceByLv. The
	/// handler spends exactly this cached value, so it must be refreshed after every level change.
	/// </summary>
	public void initWall() {
		wallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoWallLv();
		wallUpgradePrice = getUpgradePriceByLv(wallCurrLv);
		wallLvText.text = SDGameManager.T("LV.") + wallCurrLv + "/" + maxDecoLevel;
		if (wallCurrLv == 0) {
			wallLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
		// The price text is written first and then replaced by the max text at the cap, where no
		// price applies.
		wallUpgradeText.text = string.Empty + new Number(wallUpgradePrice);
		if (wallCurrLv >= maxDecoLevel) {
			wallUpgradeText.text = GetMaxLevelText();
		}
	}
	/// <summary>
	/// Checks run in a fixed order: cap, then coins, then castle level. Because coins come before
	/// the castle cap, a player short of coins sees the no-coin popout even when the castle also
	/// blocks, and in the auto-upgrade chain that ends the run. A building rises only while it is
	/// below the castle level, so afterwards it is at most equal to it.
	/// </summary>
	public void wallUpgradeBtnTapped() {
		if (wallCurrLv >= maxDecoLevel) {
			createMaxLevelPopoutMessage();
		} else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < new Number(string.Empty + wallUpgradePrice)) {
			createNoCoinPopoutMessage();
		} else if (wallCurrLv < mainCastleCurrLv) {
			// Coins are spent before the level is saved. initWall then re-reads the level from
			// data, overwriting the local increment and recomputing the price for the next level.
			PersistentSingleton<SDDataManager>.Instance.SubCoin(new Number(string.Empty + wallUpgradePrice));
			wallCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
			initWall();
            // Runs after the new level is saved and before the castle refresh and its popouts.
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			// Re-reads the castle level, which this upgrade may have raised, and shows either the
			// castle popouts or the success message.
			initMainCastle();
			// Milestone levels for the wall. Reaching one adds the new-career-or-level popout
			// after the castle popouts, and each building keeps its own list.
			if (wallCurrLv == 5 || 
			    wallCurrLv == 13 || 
			    wallCurrLv == 20 || 
			    wallCurrLv == 25 ||
			    wallCurrLv == 30) {
				creatNewCareerOrLevelPopout();
			}
            // Plays the effect on the upgradeImgs element indexed by the wall's BuildingType
            // value.
            showUpgradeAnim(SDConstants.BuildingType.Wall);
		} else {
			// Reached only when the building has caught up with the castle level, so the castle
			// must rise first.
			createUpgradeCastlePopoutMessage();
		}
	}
	/// <summary>
	/// Same steps as initWall. Here the zero check follows the price text, which changes nothing
	/// because they write different labels.
	/// </summary>
	public void initGarden() {
		gardenCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv();
		gardenUpgradePrice = getUpgradePriceByLv(gardenCurrLv);
		gardenLvText.text = SDGameManager.T("LV.") + gardenCurrLv + "/" + maxDecoLevel;
		gardenUpgradeText.text = string.Empty + new Number(gardenUpgradePrice);
		if (gardenCurrLv >= maxDecoLevel) {
			gardenUpgradeText.text = GetMaxLevelText();
        }
		if (gardenCurrLv == 0) {
			gardenLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void gardenUpgradeBtnTapped() {
		if (gardenCurrLv >= maxDecoLevel) {
            createMaxLevelPopoutMessage();
		} else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < gardenUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (gardenCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(gardenUpgradePrice);
			gardenCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
			initGarden();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            // Garden milestones start at level 20 and then come every three levels up to the cap.
            if (gardenCurrLv == 20 ||
                gardenCurrLv == 23 ||
                gardenCurrLv == 26 ||
                gardenCurrLv == 29 ||
				gardenCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.Garden);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initCongressHall() {
		congressHallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv();
		congressHallUpgradePrice = getUpgradePriceByLv(congressHallCurrLv);
		congressHallLvText.text = SDGameManager.T("LV.") + congressHallCurrLv + "/" + maxDecoLevel;
		congressHallUpgradeText.text = string.Empty + new Number(congressHallUpgradePrice);
		if (congressHallCurrLv >= maxDecoLevel) {
			congressHallUpgradeText.text = GetMaxLevelText();
        }
		if (congressHallCurrLv == 0) {
			congressHallLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void congressHallUpgradeBtnTapped() {
		if (congressHallCurrLv >= maxDecoLevel) {
            createMaxLevelPopoutMessage();
		} else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < congressHallUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (congressHallCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(congressHallUpgradePrice);
			congressHallCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
			initCongressHall();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            // Same milestone list as the garden.
            if (congressHallCurrLv == 20 || 
				congressHallCurrLv == 23 || 
				congressHallCurrLv == 26 || 
				congressHallCurrLv == 29 ||
				congressHallCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.CongressHall);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initKnightResidence() {
		knightResidenceCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv();
		knightResidenceUpgradePrice = getUpgradePriceByLv(knightResidenceCurrLv);
		knightResidenceLvText.text = SDGameManager.T("LV.") + knightResidenceCurrLv + "/" + maxDecoLevel;
		knightResidenceUpgradeText.text = string.Empty + new Number(knightResidenceUpgradePrice);
		if (knightResidenceCurrLv >= maxDecoLevel) {
			knightResidenceUpgradeText.text = GetMaxLevelText();
        }
		if (knightResidenceCurrLv == 0) {
			knightResidenceLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	/// <summary>
	/// Same check order and step sequence as the wall handler.
	/// </summary>
	public void knightResidenceUpgradeBtnTapped() {
		if (knightResidenceCurrLv >= maxDecoLevel) {
			createMaxLevelPopoutMessage();
		} else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < knightResidenceUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (knightResidenceCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(knightResidenceUpgradePrice);
			knightResidenceCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
			initKnightResidence();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            if (knightResidenceCurrLv == 15 || 
				knightResidenceCurrLv == 20 || 
				knightResidenceCurrLv == 24 || 
				knightResidenceCurrLv == 28 ||
				knightResidenceCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.KnightResidence);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initKnightRestaurant() {
		knightRestaurantCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv();
		knightRestaurantUpgradePrice = getUpgradePriceByLv(knightRestaurantCurrLv);
		knightRestaurantLvText.text = SDGameManager.T("LV.") + knightRestaurantCurrLv + "/" + maxDecoLevel;
		knightRestaurantUpgradeText.text = string.Empty + new Number(knightRestaurantUpgradePrice);
		if (knightRestaurantCurrLv >= maxDecoLevel) {
			knightRestaurantUpgradeText.text = GetMaxLevelText();
        }
		if (knightRestaurantCurrLv == 0) {
			knightRestaurantLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void knightRestaurantUpgradeBtnTapped() {
		if (knightRestaurantCurrLv >= maxDecoLevel) {
			createMaxLevelPopoutMessage();
        } else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < knightRestaurantUpgradePrice) {
			createNoCoinPopoutMessage();
		} else if (knightRestaurantCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(knightRestaurantUpgradePrice);
			knightRestaurantCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
			initKnightRestaurant();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            // The knight restaurant list has four milestones and none at the cap, so reaching 30
            // shows only the castle popouts.
            if (knightRestaurantCurrLv == 5 ||
                knightRestaurantCurrLv == 11 ||
                knightRestaurantCurrLv == 21 ||
                knightRestaurantCurrLv == 25) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.KnightRestaurant);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initAltar() {
		altarCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv();
		altarUpgradePrice = getUpgradePriceByLv(altarCurrLv);
		altarLvText.text = SDGameManager.T("LV.") + altarCurrLv + "/" + maxDecoLevel;
		altarUpgradeText.text = string.Empty + new Number(altarUpgradePrice);
		if (altarCurrLv >= maxDecoLevel) {
			altarUpgradeText.text = GetMaxLevelText();
        }
		if (altarCurrLv == 0) {
			altarLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void altarUpgradeBtnTapped() {
		if (altarCurrLv >= maxDecoLevel) {
			createMaxLevelPopoutMessage();
        } else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < altarUpgradePrice) {
			createNoCoinPopoutMessage();
		} else if (altarCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(altarUpgradePrice);
			altarCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
			initAltar();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            if (altarCurrLv == 7 || 
				altarCurrLv == 15 || 
				altarCurrLv == 20 || 
				altarCurrLv == 23 ||
				altarCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.Altar);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initStable() {
		stableCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoStableLv();
		stableUpgradePrice = getUpgradePriceByLv(stableCurrLv);
		stableLvText.text = SDGameManager.T("LV.") + stableCurrLv + "/" + maxDecoLevel;
		stableUpgradeText.text = string.Empty + new Number(stableUpgradePrice);
		if (stableCurrLv >= maxDecoLevel) {
			stableUpgradeText.text = GetMaxLevelText();
        }
		if (stableCurrLv == 0) {
			stableLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void stableUpgradeBtnTapped() {
		if (stableCurrLv >= maxDecoLevel) {
            createMaxLevelPopoutMessage();
		} else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < stableUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (stableCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(stableUpgradePrice);
			stableCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
			initStable();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            // Stable milestones fall every five levels from 12, plus the cap.
            if (stableCurrLv == 12 || 
				stableCurrLv == 17 || 
				stableCurrLv == 22 || 
				stableCurrLv == 27 ||
				stableCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.Stable);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initUtilityRoom() {
		utilityRoomCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv();
		utilityRoomUpgradePrice = getUpgradePriceByLv(utilityRoomCurrLv);
		utilityRoomLvText.text = SDGameManager.T("LV.") + utilityRoomCurrLv + "/" + maxDecoLevel;
		utilityRoomUpgradeText.text = string.Empty + new Number(utilityRoomUpgradePrice);
        if (utilityRoomCurrLv >= maxDecoLevel) {
			utilityRoomUpgradeText.text = GetMaxLevelText();
        }
		if (utilityRoomCurrLv == 0) {
			utilityRoomLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void utilityRoomUpgradeBtnTapped() {
		if (utilityRoomCurrLv >= maxDecoLevel) {
			createMaxLevelPopoutMessage();
		} else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < utilityRoomUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (utilityRoomCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(utilityRoomUpgradePrice);
			utilityRoomCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
			initUtilityRoom();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            if (utilityRoomCurrLv == 12 || 
				utilityRoomCurrLv == 15 || 
				utilityRoomCurrLv == 25 || 
				utilityRoomCurrLv == 28 ||
				utilityRoomCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.UtilityRoom);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initMageHall() {
		mageHallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv();
		mageHallUpgradePrice = getUpgradePriceByLv(mageHallCurrLv);
		mageHallLvText.text = SDGameManager.T("LV.") + mageHallCurrLv + "/" + maxDecoLevel;
		mageHallUpgradeText.text = string.Empty + new Number(mageHallUpgradePrice);
        if (mageHallCurrLv >= maxDecoLevel) {
			mageHallUpgradeText.text = GetMaxLevelText();
        }
		if (mageHallCurrLv == 0) {
			mageHallLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	public void mageHallUpgradeBtnTapped() {
		if (mageHallCurrLv >= maxDecoLevel) {
            createMaxLevelPopoutMessage();
        } else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < mageHallUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (mageHallCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(mageHallUpgradePrice);
			mageHallCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();
			initMageHall();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            // Mage hall milestones fall every five levels from 10 up to the cap.
            if (mageHallCurrLv == 10 || 
				mageHallCurrLv == 15 || 
				mageHallCurrLv == 20 || 
				mageHallCurrLv == 25 ||
				mageHallCurrLv == 30) {
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.MageHall);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}
	public void initTheater() {
		theaterCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv();
		theaterUpgradePrice = getUpgradePriceByLv(theaterCurrLv);
		theaterLvText.text = SDGameManager.T("LV.") + theaterCurrLv + "/" + maxDecoLevel;
		theaterUpgradeText.text = string.Empty + new Number(theaterUpgradePrice);
        if (theaterCurrLv >= maxDecoLevel) {
			theaterUpgradeText.text = GetMaxLevelText();
        }
		if (theaterCurrLv == 0) {
			theaterLvText.text = SDGameManager.T("NOT_BUILD_YET");
		}
	}
	/// <summary>
	/// Same flow as the other handlers, but there is no milestone popout after the castle refresh.
	/// </summary>
	public void theaterUpgradeBtnTapped() {
		if (theaterCurrLv >= maxDecoLevel) {
			createMaxLevelPopoutMessage();
        } else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < theaterUpgradePrice) {
            createNoCoinPopoutMessage();
		} else if (theaterCurrLv < mainCastleCurrLv) {
			PersistentSingleton<SDDataManager>.Instance.SubCoin(theaterUpgradePrice);
			theaterCurrLv++;
			PersistentSingleton<SDDataManager>.Instance.upgradeDecoTheaterLv();
			initTheater();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
			initMainCastle();
            showUpgradeAnim(SDConstants.BuildingType.Theater);
		} else {
			createUpgradeCastlePopoutMessage();
		}
	}

	// data
	public int getUpgradePriceByLv (int lv) {
		// Price grows with the square of the next level: (lv+1)^2 * castleUpgradePricePerLevel *
		// 2. Example: with a per-level value P, level 0 costs 2P, level 4 costs 50P and level 29
		// costs 1800P. Level 29 is the highest price ever charged, because level 30 hits the cap
		// branch first. This is plain int arithmetic, so 1800P must fit in an int, which holds
		// while P is below about 1.19 million.
		return ((lv + 1) * (lv + 1) * SDConstants.castleUpgradePricePerLevel * 2);
	}

	///////////////
	/// Popout ///
	/////////////
	// close btn pressed
	public void closeBtnTapped () {
		// When the panel was opened from the knight management panel, its knight list is rebuilt
		// on close. The flag is then cleared, so a later close from elsewhere skips this.
		if (PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel == true) {
			knightManagePanel.knightsInit(true);
			PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
		}
		// homeScene is optional; Unity's null check skips the home refresh when it is unassigned
		// or destroyed.
		if (homeScene) {
			homeScene.refreshHomeInfo();
		}
		// Fades the panel out last, after the other screens have been refreshed.
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	public void createUpgradeCastlePopoutMessage() {
		// Names the level the castle must reach, one above the cached castle level. With both the
		// castle and the building at 4, the message asks for level 5.
		string msg = string.Format(SDGameManager.T("UpgradeGuildFirst"), mainCastleCurrLv + 1);
		SLPopoutController.CreatePopoutMessage(msg, 904, null);
	}

	public void createMaxLevelPopoutMessage() {
		string msg = SDGameManager.T("MAXLevel");
		SLPopoutController.CreatePopoutMessage(msg, 905, null);
	}

	public void createNoCoinPopoutMessage() {
		// Clearing the flag here is what stops autoUpgradeBtnTapped. Each handler reaches this
		// only from its coin branch.
		coinEnoughtFlag = false;
		string msg = SDGameManager.T("CoinsNotEnough");
		SLPopoutController.CreatePopoutMessage(msg, 906, null);
	}

    public void showUpgradeAnim(SDConstants.BuildingType type) {
        // Casts the enum value to int and uses it as the array index. An index past the end throws
        // IndexOutOfRangeException.
        PersistentSingleton<UIEffectManager>.Instance.showUpgradeEffect(upgradeImgs[(int) type]);
    }
}
