/*
 * A Unity UI panel that shows ten decoration buildings and the main castle, reading every level
 * from the SDDataManager singleton and letting the player spend coins to raise a building by one
 * level. Each building has an init method, which loads its level, works out the next price with
 * getUpgradePriceByLv and writes the level and price labels. Each building also has a tap handler,
 * which checks the level cap, then the coin balance, then whether the building is below the castle
 * level, before charging, saving the upgrade and refreshing. After every upgrade, initMainCastle
 * re-reads the castle level and picks which popouts to show. initDecoration must run before any
 * tap handler, because the handlers test the cached level and price fields.
 */
using UnityEngine;
using UnityEngine.UI;


public class RTDecorationPanel : MonoBehaviour
{
    /// <summary>
    /// Each building has the same five members: its picture, its level label, its price label, and
    /// its cached level and next-upgrade price. The tap handlers compare the cached values, not
    /// freshly loaded ones, so these are only current after the matching init method has run.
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

    int mainCastleNextLvReqExp;
    public Image mainCastleImg;
    public Text mainCastleLvText;
    /// <summary>
    /// Cached castle level. Every building's tap handler allows an upgrade only while that
    /// building's level is strictly below this value.
    /// </summary>
    public int mainCastleCurrLv;
    /// <summary>
    /// This image's x scale is the progress bar fill: 0 is empty and 1 is full.
    /// </summary>
    public Image mainCastleForeImg;
    public Transform progressBar;

    public ScrollRect scrollRect;

    public RTKnightManagePanel knightManagePanel;

    public Text upgradeHintText;
    public Text mainCastleExpText;

    public SDHomeScene homeScene;

    public RTBasicRedDotController redDotController;
    /// <summary>
    /// A shared cap for all ten buildings and the castle label. Every check uses &gt;=, so a stored
    /// level above 30 is still shown as max and blocked from upgrading.
    /// </summary>
    private int maxDecoLevel = 30;
    void Start()
    {
    }
    /// <summary>
    /// Refreshes the whole panel without popouts. It loads all ten buildings and then calls
    /// refreshMainCastle, which reloads the castle level, bar and hint. This also sets
    /// mainCastleCurrLv, which the building tap handlers need as their gate.
    /// </summary>
    public void initDecoration()
    {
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
        initTheater();

        refreshMainCastle();
    }
    public string GetMaxLevelText()
    {
        return SDGameManager.T("MAX");
    }
    /// <summary>
    /// Quiet castle refresh used when the panel opens. Unlike initMainCastle, it does not compare
    /// against the previous level, shows no popouts and does not set mainCastleNextLvReqExp.
    /// </summary>
    public void refreshMainCastle()
    {
        mainCastleCurrLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        refreshProgressBar();
        refreshUpgradeHintText();
        // The later assignments overwrite this one, so the label ends up as the max text at level
        // 30 or above, the not-built text at level 0, and otherwise something like "LV.12/30".
        mainCastleLvText.text = SDGameManager.T("LV.") + mainCastleCurrLv  + "/" + maxDecoLevel;
        if (mainCastleCurrLv >= maxDecoLevel)
        {
            mainCastleLvText.text = GetMaxLevelText();
        }
        if (mainCastleCurrLv == 0)
        {
            mainCastleLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// Shows the next castle level the hint points at. It uses the higher of the current level and
    /// the level stored in PlayerPrefs, so the hint never points backwards.
    /// </summary>
    public void refreshUpgradeHintText()
    {
        int LastCityLevel = PlayerPrefs.GetInt("LastMainCastleMaxLevel", 0);
        // Rounds down to a multiple of 3 and adds 3. For example, current 7 with stored 6 gives
        // 7/3*3+3 = 9, and current 9 gives 12. At 28 the result is 30, and at 30 it is 33, which
        // takes the max branch below.
        int level = (mainCastleCurrLv <= LastCityLevel ? LastCityLevel:mainCastleCurrLv) / 3 * 3 + 3;
        // This compares against a literal 30 rather than maxDecoLevel, so the two must be changed
        // together.
        if (level > 30)
        {
            upgradeHintText.text = SDGameManager.T("GuildMAXLevel");
        }
        else
        {
            string hint = string.Format(SDGameManager.T("UpgradeGuild"), level);
            upgradeHintText.text = hint;
        }
    }
    /// <summary>
    /// Called after each building upgrade. It caches the previous castle level, reloads the level
    /// and the experience for the next level, and redraws the bar and hint. It then chooses
    /// popouts: a multiple-of-3 level-up, another level-up, or no castle change at all.
    /// </summary>
    public void initMainCastle()
    {
        // This must be captured before the reload below, because the level-up branch depends on
        // comparing old with new.
        int oldLevel = mainCastleCurrLv;
        mainCastleCurrLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        mainCastleNextLvReqExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelReqExp();
        refreshProgressBar();
        refreshUpgradeHintText();
        if (oldLevel != mainCastleCurrLv)
        {
            // Every third castle level is a milestone. The stored last-max level from PlayerPrefs
            // stops the hire bonus being given twice. For example, after reaching 6 once, reaching
            // 6 again shows the upgrade popout but not the bonus.
            if (mainCastleCurrLv % 3 == 0)
            {
                int lastGuildLevel = PlayerPrefs.GetInt("LastMainCastleMaxLevel", 0);
                // Only a level above any milestone already recorded calls
                // changeMaxKnightHireNum(3) and shows the extra knight popout.
                if (mainCastleCurrLv > lastGuildLevel)
                {
                    string message = string.Format(SDGameManager.T("UpgradeGuildMsg"), mainCastleCurrLv);
                    SLPopoutController.CreatePopoutMessage(message, 907, null);
                    PersistentSingleton<SDDataManager>.Instance.changeMaxKnightHireNum(3);
                    creatKnightMaxNumAddPopout();
                }
                // Both milestone paths record the level through the data manager, whether or not
                // the bonus was given. The hint above was already drawn from the earlier stored
                // value, but it takes the larger of that value and the current level.
                PersistentSingleton<SDDataManager>.Instance.setLastMainCastleMaxLevel();
                creatCastleUpgradePopout();
            }
            else
            {
                // A level-up that is not a multiple of 3 gets only the plain hint popout and the
                // castle upgrade popout.
                string message = string.Format(SDGameManager.T("GuildUpgradeHint"), mainCastleCurrLv);
                SLPopoutController.CreatePopoutMessage(message, 908, null);
                creatCastleUpgradePopout();
                PersistentSingleton<SDDataManager>.Instance.setLastMainCastleMaxLevel();
            }
        }
        else
        {
            // The castle level did not change, so the building upgrade alone is reported as a
            // success.
            string message = SDGameManager.T("UpgradeSuccess");
            SLPopoutController.CreatePopoutMessage(message, 909, null);
        }

        mainCastleLvText.text = SDGameManager.T("LV.") + mainCastleCurrLv +"/"+ maxDecoLevel;
        // The checks here run in the opposite order to refreshMainCastle. Because 0 is below
        // maxDecoLevel, both orders give the same label.
        if (mainCastleCurrLv == 0)
        {
            mainCastleLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
        if (mainCastleCurrLv >= maxDecoLevel)
        {
            mainCastleLvText.text = GetMaxLevelText();
        }
    }
    /// <summary>
    /// Shows the castle upgrade message filled with the current cached castle level. Callers must
    /// reload mainCastleCurrLv first, as initMainCastle does.
    /// </summary>
    public void creatCastleUpgradePopout()
    {
        string title = SDGameManager.T("TITLE_CASTLE_UPGRADE");
        string message = string.Format(SDGameManager.T( "MSG_CASTLE_UPGRADE"), mainCastleCurrLv);
        SLPopoutController.CreatePopoutMessage(message,907, null);
    }
    /// <summary>
    /// Shows the fixed message for the raised knight hire limit. It is called only from the
    /// first-time milestone branch of initMainCastle.
    /// </summary>
    public void creatKnightMaxNumAddPopout()
    {
        string title = SDGameManager.T("");
        string message = SDGameManager.T("MSG_KNIGHT_NUM_ADD");
        SLPopoutController.CreatePopoutMessage(message,907, null);
    }
    /// <summary>
    /// Shows the fixed building upgrade message. The tap handlers call it when a building reaches
    /// one of its own milestone levels.
    /// </summary>
    public void creatNewCareerOrLevelPopout()
    {
        string title = SDGameManager.T("TITLE_BUILDING_UPGRADE");
        string message = SDGameManager.T("MSG_BUILDING_UPGRADE");
        SLPopoutController.CreatePopoutMessage(message,907, null);
    }
    /// <summary>
    /// Draws the castle experience bar. At the cap it shows a full bar with an empty label.
    /// Otherwise the fill equals the current experience divided by the required experience, both
    /// read fresh from the data manager.
    /// </summary>
    public void refreshProgressBar()
    {

        // Returning early here skips the experience lookups, so at the cap no "current/required"
        // text is ever built.
        if (mainCastleCurrLv >= maxDecoLevel)
        {
            mainCastleForeImg.transform.localScale = new Vector3(1.0f, 1, 1);
            mainCastleExpText.text = "";
            return;
        }

        int currExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelCurrExp();
        int maxExp = PersistentSingleton<SDDataManager>.Instance.getMainCastleNextLevelReqExp();
        mainCastleExpText.text = currExp + "/" + maxExp;
        // Float division is used so that partial progress is kept. For example, 30/120 gives a
        // scale of 0.25, while integer division would give 0.
        float exp = (float)currExp / (float)maxExp;
        mainCastleForeImg.transform.localScale = new Vector3(exp, 1,1);

    }
    public void resetScollViewPosition()
    {
    }
    /// <summary>
    /// Debug helper. It raises nine buildings by one level each straight through the data manager,
    /// skipping the price, coin and castle checks, and then redraws everything. The theater is not
    /// among them.
    /// </summary>
    public void DBUG_Add_All_Level1()
    {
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
    /// <summary>
    /// Same as the helper above, but it repeats the nine upgrades ten times before a single redraw.
    /// </summary>
    public void DBUG_Add_All_Level10()
    {

        for (int l = 0; l < 10; l++)
        {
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


    // BUILDINGS
    public void initWall()
    {
        // Loads the wall level, derives the price of the next level from it and writes "LV.n/30".
        // A level of 0 is shown as not built.
        wallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoWallLv();
        wallUpgradePrice = getUpgradePriceByLv(wallCurrLv);
        wallLvText.text = SDGameManager.T("LV.") + wallCurrLv + "/"+ maxDecoLevel;

        if (wallCurrLv == 0)
        {
            wallLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
        // Empty strings around the Number force its string conversion, so the label shows the
        // Number's formatting of the price.
        wallUpgradeText.text = "" + new Number(wallUpgradePrice) + "";
        // At the cap, the price label shows the max text instead of a price that can never be
        // paid.
        if (wallCurrLv >= maxDecoLevel)
        {
            wallUpgradeText.text = GetMaxLevelText();
        }
    }
    /// <summary>
    /// Tries to raise the wall by one level. The checks run in a fixed order and only the first
    /// failing one shows its popout: cap, then coins, then castle gate. So a player short on coins
    /// sees the coin message even when the castle would also block the upgrade.
    /// </summary>
    public void wallUpgradeBtnTapped()
    {
        // For example, with castle 6, wall 4 and enough coins, the gate 4 < 6 passes, the price
        // for level 4 is charged and the wall becomes 5. At castle 0 nothing can be built, because
        // 0 < 0 fails.
        if (wallCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < new Number( "" + wallUpgradePrice))
        {
            createNoCoinPopoutMessage();
        }
        else if (wallCurrLv < mainCastleCurrLv)
        {
            // The coin test and this charge both turn the cached price into a Number through a
            // string. The price must still match the cached level, which initWall keeps true.
            PersistentSingleton<SDDataManager>.Instance.SubCoin(new Number( "" + wallUpgradePrice));
            // initWall reloads the level from the data manager straight afterwards, so the saved
            // value replaces this increment.
            wallCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoWallLv();
            // Reloading here updates the cached price for the new level before the next tap.
            initWall();
            // Run after the level is saved, so the unlock check sees the new wall level.
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            // Runs last among the state updates, so that its popouts reflect the upgrade just
            // made.
            initMainCastle();
            // Wall milestone levels that get the extra building popout. Each building has its own
            // set of levels.
            if(wallCurrLv == 5 || wallCurrLv == 13 || wallCurrLv == 20 || wallCurrLv == 25 || wallCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            // The BuildingType value also indexes upgradeImgs.
            showUpgradeAnim(SDConstants.BuildingType.Wall);
        }
        else
        {
            // Every other check passed, so the wall has caught up with the castle level.
            createUpgradeCastlePopoutMessage();
        }



    }
    /// <summary>
    /// Same steps as initWall, except that the cap check on the price label comes before the
    /// not-built check. Both orders give the same labels.
    /// </summary>
    public void initGarden()
    {
        gardenCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv();
        gardenUpgradePrice = getUpgradePriceByLv(gardenCurrLv);
        gardenLvText.text = SDGameManager.T("LV.") + gardenCurrLv + "/"+ maxDecoLevel;
        gardenUpgradeText.text = "" + new Number(gardenUpgradePrice) + "";
        if (gardenCurrLv >= maxDecoLevel)
        {
            gardenUpgradeText.text = GetMaxLevelText();
        }
        if (gardenCurrLv == 0)
        {
            gardenLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// Same flow as the wall handler. Here the coin test and the charge use the int price directly,
    /// not a Number built from a string.
    /// </summary>
    public void gardenUpgradeBtnTapped()
    {
        if (gardenCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < gardenUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (gardenCurrLv < mainCastleCurrLv)
        {

            PersistentSingleton<SDDataManager>.Instance.SubCoin(gardenUpgradePrice);
            gardenCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoGardenLv();
            initGarden();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Garden milestones are 20, 23, 26, 29 and 30.
            if(gardenCurrLv == 20 || gardenCurrLv == 23 || gardenCurrLv == 26 || gardenCurrLv == 29 || gardenCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.Garden);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the congress hall level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initCongressHall()
    {
        congressHallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv();
        congressHallUpgradePrice = getUpgradePriceByLv(congressHallCurrLv);
        congressHallLvText.text = SDGameManager.T("LV.") + congressHallCurrLv + "/"+ maxDecoLevel;
        congressHallUpgradeText.text = "" + new Number(congressHallUpgradePrice) + "";
        if (congressHallCurrLv >= maxDecoLevel)
        {
            congressHallUpgradeText.text = GetMaxLevelText();
        }
        if (congressHallCurrLv == 0)
        {
            congressHallLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }

    /// <summary>
    /// The same cap, coin and castle gate flow as the garden handler.
    /// </summary>
    public void congressHallUpgradeBtnTapped()
    {
        if (congressHallCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < congressHallUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (congressHallCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(congressHallUpgradePrice);
            congressHallCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoCongressHallLv();
            initCongressHall();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Congress hall milestones are the same as the garden's: 20, 23, 26, 29 and 30.
            if(congressHallCurrLv == 20 || congressHallCurrLv == 23 || congressHallCurrLv == 26 || congressHallCurrLv == 29 || congressHallCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.CongressHall);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the knight residence level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initKnightResidence()
    {
        knightResidenceCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv();
        knightResidenceUpgradePrice = getUpgradePriceByLv(knightResidenceCurrLv);
        knightResidenceLvText.text = SDGameManager.T("LV.") + knightResidenceCurrLv + "/"+ maxDecoLevel;
        knightResidenceUpgradeText.text = "" + new Number(knightResidenceUpgradePrice) + "";
        if (knightResidenceCurrLv >= maxDecoLevel)
        {
            knightResidenceUpgradeText.text = GetMaxLevelText();
        }
        if (knightResidenceCurrLv == 0)
        {
            knightResidenceLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers.
    /// </summary>
    public void knightResidenceUpgradeBtnTapped()
    {
        if (knightResidenceCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < knightResidenceUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (knightResidenceCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(knightResidenceUpgradePrice);
            knightResidenceCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightResidenceLv();
            initKnightResidence();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Knight residence milestones are 15, 20, 24, 28 and 30.
            if(knightResidenceCurrLv == 15 || knightResidenceCurrLv == 20 || knightResidenceCurrLv == 24 || knightResidenceCurrLv == 28 || knightResidenceCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.KnightResidence);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the knight restaurant level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initKnightRestaurant()
    {
        knightRestaurantCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv();
        knightRestaurantUpgradePrice = getUpgradePriceByLv(knightRestaurantCurrLv);
        knightRestaurantLvText.text = SDGameManager.T("LV.") + knightRestaurantCurrLv + "/"+ maxDecoLevel;
        knightRestaurantUpgradeText.text = "" + new Number(knightRestaurantUpgradePrice) + "";
        if (knightRestaurantCurrLv >= maxDecoLevel)
        {
            knightRestaurantUpgradeText.text = GetMaxLevelText();
        }
        if (knightRestaurantCurrLv == 0)
        {
            knightRestaurantLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers.
    /// </summary>
    public void knightRestaurantUpgradeBtnTapped()
    {
        if (knightRestaurantCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < knightRestaurantUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (knightRestaurantCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(knightRestaurantUpgradePrice);
            knightRestaurantCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoKnightRestaurantLv();
            initKnightRestaurant();

            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Only four milestones are listed here, and 30 is not among them, so reaching the cap
            // shows no building popout.
            if(knightRestaurantCurrLv == 5 || knightRestaurantCurrLv == 11 || knightRestaurantCurrLv == 21 || knightRestaurantCurrLv == 25){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.KnightRestaurant);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the altar level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initAltar()
    {
        altarCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv();
        altarUpgradePrice = getUpgradePriceByLv(altarCurrLv);
        altarLvText.text = SDGameManager.T("LV.") + altarCurrLv + "/"+ maxDecoLevel;
        altarUpgradeText.text = "" + new Number(altarUpgradePrice) + "";
        if (altarCurrLv >= maxDecoLevel)
        {
            altarUpgradeText.text = GetMaxLevelText();
        }
        if (altarCurrLv == 0)
        {
            altarLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers.
    /// </summary>
    public void altarUpgradeBtnTapped()
    {
        if (altarCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < altarUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (altarCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(altarUpgradePrice);
            altarCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoAltarLv();
            initAltar();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Altar milestones are 7, 15, 20, 23 and 30.
            if(altarCurrLv == 7 || altarCurrLv == 15 || altarCurrLv == 20 || altarCurrLv == 23 || altarCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.Altar);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the stable level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initStable()
    {
        stableCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoStableLv();
        stableUpgradePrice = getUpgradePriceByLv(stableCurrLv);
        stableLvText.text = SDGameManager.T("LV.") + stableCurrLv + "/"+ maxDecoLevel;
        stableUpgradeText.text = "" + new Number(stableUpgradePrice) + "";
        if (stableCurrLv >= maxDecoLevel)
        {
            stableUpgradeText.text = GetMaxLevelText();
        }
        if (stableCurrLv == 0)
        {
            stableLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers.
    /// </summary>
    public void stableUpgradeBtnTapped()
    {
        if (stableCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < stableUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (stableCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(stableUpgradePrice);
            stableCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoStableLv();
            initStable();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Stable milestones are 12, 17, 22, 27 and 30.
            if(stableCurrLv == 12 || stableCurrLv == 17 || stableCurrLv == 22 || stableCurrLv == 27 || stableCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.Stable);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the utility room level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initUtilityRoom()
    {
        utilityRoomCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv();
        utilityRoomUpgradePrice = getUpgradePriceByLv(utilityRoomCurrLv);
        utilityRoomLvText.text = SDGameManager.T("LV.") + utilityRoomCurrLv + "/"+ maxDecoLevel;
        utilityRoomUpgradeText.text = "" + new Number(utilityRoomUpgradePrice) + "";
        if (utilityRoomCurrLv >= maxDecoLevel)
        {
            utilityRoomUpgradeText.text = GetMaxLevelText();
        }
        if (utilityRoomCurrLv == 0)
        {
            utilityRoomLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers.
    /// </summary>
    public void utilityRoomUpgradeBtnTapped()
    {
        if (utilityRoomCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < utilityRoomUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (utilityRoomCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(utilityRoomUpgradePrice);
            utilityRoomCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoUtilityRoomLv();
            initUtilityRoom();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Utility room milestones are 12, 15, 25, 28 and 30.
            if(utilityRoomCurrLv == 12 || utilityRoomCurrLv == 15 || utilityRoomCurrLv == 25 || utilityRoomCurrLv == 28 || utilityRoomCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.UtilityRoom);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the mage hall level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initMageHall()
    {
        mageHallCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv();
        mageHallUpgradePrice = getUpgradePriceByLv(mageHallCurrLv);
        mageHallLvText.text = SDGameManager.T("LV.") + mageHallCurrLv + "/"+ maxDecoLevel;
        mageHallUpgradeText.text = "" + new Number(mageHallUpgradePrice) + "";
        if (mageHallCurrLv >= maxDecoLevel)
        {
            mageHallUpgradeText.text = GetMaxLevelText();
        }
        if (mageHallCurrLv == 0)
        {
            mageHallLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers.
    /// </summary>
    public void mageHallUpgradeBtnTapped()
    {
        if (mageHallCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < mageHallUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (mageHallCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(mageHallUpgradePrice);
            mageHallCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoMageHallLv();
            initMageHall();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            // Mage hall milestones fall every five levels from 10 to 30.
            if(mageHallCurrLv == 10 || mageHallCurrLv == 15 || mageHallCurrLv == 20 || mageHallCurrLv == 25 || mageHallCurrLv == 30){
                creatNewCareerOrLevelPopout();
            }
            showUpgradeAnim(SDConstants.BuildingType.MageHall);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Loads the theater level and price, using the same labelling rules as the garden.
    /// </summary>
    public void initTheater()
    {
        theaterCurrLv = PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv();
        theaterUpgradePrice = getUpgradePriceByLv(theaterCurrLv);
        theaterLvText.text = SDGameManager.T("LV.") + theaterCurrLv + "/"+ maxDecoLevel;
        theaterUpgradeText.text = "" + new Number(theaterUpgradePrice) + "";
        if (theaterCurrLv >= maxDecoLevel)
        {
            theaterUpgradeText.text = GetMaxLevelText();
        }
        if (theaterCurrLv == 0)
        {
            theaterLvText.text = SDGameManager.T("NOT_BUILD_YET");
        }
    }
    /// <summary>
    /// The same cap, coin and castle gate flow as the other building handlers. The theater has no
    /// milestone list, so it never shows the building popout.
    /// </summary>
    public void theaterUpgradeBtnTapped()
    {
        if (theaterCurrLv >= maxDecoLevel)
        {
            createMaxLevelPopoutMessage();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < theaterUpgradePrice)
        {
            createNoCoinPopoutMessage();
        }
        else if (theaterCurrLv < mainCastleCurrLv)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(theaterUpgradePrice);
            theaterCurrLv++;
            PersistentSingleton<SDDataManager>.Instance.upgradeDecoTheaterLv();
            initTheater();
            PersistentSingleton<SDDataManager>.Instance.checkCareerUnlocked();
            initMainCastle();
            showUpgradeAnim(SDConstants.BuildingType.Theater);
        }
        else
        {
            createUpgradeCastlePopoutMessage();
        }
    }
    /// <summary>
    /// Price of going from level lv to lv+1. It grows with the square of the next level, and every
    /// building uses the same formula.
    /// </summary>
    public int getUpgradePriceByLv(int lv)
    {
        // With the constant written as c: level 0 costs 1*1*c*2 = 2c, level 4 costs 5*5*c*2 = 50c,
        // and level 29 costs 30*30*c*2 = 1800c.
        return (lv + 1) * (lv + 1) * SDConstants.castleUpgradePricePerLevel*2;
    }
    /// <summary>
    /// Closes the panel. If it was opened from the knight management panel, that panel's knights
    /// are rebuilt and the flag is cleared, so the next opening starts clean. The home scene info
    /// is refreshed if a home scene is assigned, and then the panel fades out.
    /// </summary>
    public void closeBtnTapped()
    {
        if (PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel)
        {
            knightManagePanel.knightsInit(true);
            PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
        }
        // A Unity object reference tests false when it is unassigned, so an empty field skips the
        // refresh.
        if (homeScene)
        {
            homeScene.refreshHomeInfo();
        }
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }
    /// <summary>
    /// Asks for castle level current+1, because a building can only go up while it is below the
    /// castle level. Raising the castle by one therefore unlocks exactly one more building level.
    /// </summary>
    public void createUpgradeCastlePopoutMessage()
    {
        string message = string.Format( SDGameManager.T ("UpgradeGuildFirst"), mainCastleCurrLv+ 1);
        SLPopoutController.CreatePopoutMessage(message,904, null);
    }
    /// <summary>
    /// Shown by every building handler when the building has reached maxDecoLevel.
    /// </summary>
    public void createMaxLevelPopoutMessage()
    {
        string message = SDGameManager.T ("MAXLevel");
        SLPopoutController.CreatePopoutMessage(message, 905, null);
    }
    /// <summary>
    /// Shown when the coin balance is below the cached price. No coins are charged on this path.
    /// </summary>
    public void createNoCoinPopoutMessage()
    {
        string message = SDGameManager.T("CoinsNotEnough");
        SLPopoutController.CreatePopoutMessage(message, 906, null);
    }

    /// <summary>
    /// These are ordered by BuildingType's integer values. The array needs an entry at every index
    /// any handler passes, or the lookup below throws.
    /// </summary>
    public Transform[] upgradeImgs;
    public void showUpgradeAnim(SDConstants.BuildingType type)
    {
        // Casting the enum to int picks the matching transform for the effect.
        PersistentSingleton<UIEffectManager>.Instance.showUpgradeEffect(upgradeImgs[(int)type]);
    }
}
