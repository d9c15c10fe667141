/*
 * Runs the knight-hiring screen, which has a row of randomly rolled employers that refresh on a
 * timer, plus paid draws for rarer knights. Opening the panel through initHirePanel compares the
 * current time with a refresh timestamp stored in PlayerPrefs. That comparison decides which
 * refresh button shows and seeds the countdown, and Update then ticks the countdown down each
 * frame. refreshEmployers rolls a career, experience and star rating for each slot, stores each
 * one in SDDataManager and asks the hire items to redraw. The rare draws check currency and guild
 * space, then a coroutine plays an animation, charges the player, rolls a knight with
 * getRandomRareKnight and hands it to the rare hero info panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Globalization;

public class RTHirePanel : MonoBehaviour
{

    /// <summary>
    /// One entry per employer slot. updateEmployersState indexes it from 0 to
    /// SDConstants.maxHireNumPerTime - 1, so it needs at least that many elements.
    /// </summary>
    public RTSingleHireItem[] hireItems;
    public Transform HireKnightPanel;
    public Text employersEmptyText;
    public Text cdTimeText;
    public Text mainCastleText;
    public Transform employerDetailPanel;
    public RTHeroInfo heroInfo;
    public int employeesCount;
    public Transform knightInfoPanel;
    public Transform heroesSelectPanel;
    public Transform heroDetailPanel;
    public float hireKnightLv1Prob;
    public float hireKnightLv2Prob;
    public float hireKnightLv3Prob;
    public float hireKnightLv4Prob;
    public float hireKnightLv5Prob;
    /// <summary>
    /// Rebuilt on every getKnightRandomLevel call as a weighted pool of levels, holding one entry
    /// per percentage point of each level's probability.
    /// </summary>
    public List<int> knightLevelArr;
    public RTKnightManagePanel knightManagePanel;
    public RTLeague leaguePanel;
    public Transform selectEffect;
    public RTBasicRedDotController redDotController;
    public Text clickKnightHintText;
    public SLPlayerInfoController playerInfoController;

    /// <summary>
    /// Length in seconds of one refresh cycle, for example 600 for ten minutes. showEmployers uses
    /// it for the countdown, while the free-refresh check itself compares against
    /// SDConstants.knightsRefreshSeconds.
    /// </summary>
    public int knightRefreshDuration = 600;
    private float t;
    /// <summary>
    /// Seconds left until the free refresh. Update counts it down and stops touching it once it
    /// drops below zero.
    /// </summary>
    private float remainT;
    public Transform rareHeroInfoPanel;
    public Transform getKnightPanel;
    public Text availableKnightText;
    public Transform getKnightAnim;

    public Transform freeRefreshBtn;
    public Transform adsRefreshBtn;
    public Transform nextRefreshTime;
    /// <summary>
    /// Enabled to grey out the daily coin hire button once that hire has been used today.
    /// </summary>
    public _2dxFX_GrayScale grayScale;
    public Text dailyHirePrice;

    void Start()
    {


    }


    /// <summary>
    /// The RefreshEmployersOnce flag in PlayerPrefs forces one employer reroll and restamps the
    /// refresh time the next time the panel opens. After that, showEmployers sets the button state
    /// and countdown, and the slots are redrawn from the stored employer data.
    /// </summary>
    public void initHirePanel()
    {
        if (PlayerPrefs.GetInt("RefreshEmployersOnce", 0) == 1)
        {
            refreshKnights();
            saveCurrentRefreshTime();
            // Cleared straight after use so the forced reroll does not repeat on the next open.
            PlayerPrefs.SetInt("RefreshEmployersOnce", 0);

        }
        redDotController.hideRedDot();
        PersistentSingleton<SDGameManager>.Instance.isHireKnignt = true;
        employerDetailPanel.gameObject.SetActive(false);
        clickKnightHintText.text = SDGameManager.T("clickKnightHintText");
        showHireProb();
        showEmployers();
        updateEmployersState();
        initMainCastleText();

    }

    /// <summary>
    /// Writes the localized KnightsLvHintText2 string into mainCastleText.
    /// </summary>
    public void initMainCastleText()
    {

        int mainCastleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        string text = mainCastleLevel.ToString();
        text = string.Format(SDGameManager.T("KnightsLvHintText"), text);
        text = SDGameManager.T("KnightsLvHintText2");
        mainCastleText.text = text;




    }

    /// <summary>
    /// Picks the refresh button from the time elapsed since the stored employersRefreshTime.
    /// Example with the default duration of 600: stored 10:00:00 and now 10:04:00 give 240 seconds.
    /// If that is under SDConstants.knightsRefreshSeconds, the ad button and countdown show and
    /// remainT becomes 600 - 240 = 360.
    /// </summary>
    public void showEmployers()
    {

        string currentTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
        // With nothing stored, the default start-of-epoch string makes the elapsed time very
        // large, so a first visit offers the free refresh.
        string lastRefreshTimeStr = PlayerPrefs.GetString("employersRefreshTime", "19700101000000");
        DateTime lastRefreshTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        if (lastRefreshTimeStr.Length > 0)
        {
            // On a parse failure TryParseExact sets lastRefreshTime to DateTime.MinValue, which
            // also yields a huge elapsed time and the free button.
            DateTime.TryParseExact(lastRefreshTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out lastRefreshTime);
        }
        DateTime currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        TimeSpan totalTime = currentTime.Subtract(lastRefreshTime);
        if (totalTime.TotalSeconds >= SDConstants.knightsRefreshSeconds)
        {
            refreshBtnState(true);

        }
        else
        {
            refreshBtnState(false);

            int temp = knightRefreshDuration - (int)(totalTime.TotalSeconds);
            remainT = temp;
        }
    }

    /// <summary>
    /// Stamps the current time as employersRefreshTime and restarts the countdown. remainT ends up
    /// at SDConstants.knightsRefreshSeconds, because that assignment comes last.
    /// </summary>
    public void saveCurrentRefreshTime()
    {

        string currentTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
        string lastRefreshTimeStr = PlayerPrefs.GetString("employersRefreshTime", "19700101000000");
        // ParseExact throws if the stored string is not in yyyyMMddHHmmss form, and the method
        // then stops before the new time is saved.
        DateTime lastRefreshTime = DateTime.ParseExact(lastRefreshTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
        DateTime currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        TimeSpan totalTime = currentTime.Subtract(lastRefreshTime);
        int remainSecond = (int)(totalTime.TotalSeconds) % knightRefreshDuration;
        int totalTimes = (int)(totalTime.TotalSeconds) / knightRefreshDuration;
        if (remainSecond < 0)
        {
            remainSecond = 0;
        }
        int currSecondsCount = knightRefreshDuration - remainSecond;
        remainT = currSecondsCount;
        DateTime refreshTime = lastRefreshTime.AddSeconds(totalTimes * knightRefreshDuration);
        PlayerPrefs.SetString("employersRefreshTime", currentTimeStr);
        remainT = SDConstants.knightsRefreshSeconds;
    }

    /// <summary>
    /// Clears the selection highlight, then tells each slot its index and has it reload its
    /// employer from stored data.
    /// </summary>
    public void updateEmployersState()
    {

        // Parks the highlight far off-screen rather than hiding it.
        selectEffect.localPosition = new Vector3(-9999, 0, 0);

        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++)
        {
            hireItems[i].employerIndex = i;
            hireItems[i].updateEmployer();

        }
    }

    /// <summary>
    /// Rolls a new employer for every slot. For each slot it picks a random unlocked career, rolls
    /// experience from that career's max level, converts the experience to a level, and rolls a
    /// star rating from that level and the castle level. The id is the career times 100000 plus a
    /// random number inside the star's 20000-wide band; for example, career 2 with 3 stars gets an
    /// id from 240000 to 259999.
    /// </summary>
    public void refreshEmployers()
    {
        Debug.Log("refreshEmployers");
        int currentTimeNumber = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
        List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        // The debug flag replaces the unlocked list with careers 0 to 8.
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
        {
            unlockedCareers = new List<int>();
            for (int i = 0; i < 9; i++)
            {
                unlockedCareers.Add(i);
            }
        }

        int unlockedCareersCount = unlockedCareers.Count;
        int mainCastleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++)
        {

            // Integer Random.Range excludes its maximum, so each unlocked career can be picked. An
            // empty list makes Range return 0, and indexing the list then throws.
            int randomIndex = unlockedCareers[UnityEngine.Random.Range(0, unlockedCareersCount)];

            Number expNestedInThisLevel = getRandomExpByLevel(PersistentSingleton<SDDataManager>.Instance.getMaxCareerLv(randomIndex));
            int levelFromExp = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(expNestedInThisLevel);
            int star = getStarNumByLevel(levelFromExp, mainCastleLevel);
            int employerId = randomIndex * 100000 + UnityEngine.Random.Range((star - 1) * 20000, star * 20000);
            PersistentSingleton<SDDataManager>.Instance.setEmployer(i, employerId, star, expNestedInThisLevel, false);
        }
        updateEmployersState();
    }

    /// <summary>
    /// The fourStarKnightProb and fiveStarKnightProb weights grow once per three castle levels,
    /// because the division is integer division. Example: castle level 10 gives 10 / 3 = 3, so
    /// fourStarKnightProb is 0.015 and, at level 20 or below, fiveStarKnightProb is 0.08, leaving
    /// 0.905 for threeStarKnightProb. Above level 20 no five-star weight is passed.
    /// </summary>
    public int getStarNumByLevel(int level, int mainCastleLevel)
    {
        int star = 1;
        if (level > 20)
        {
            float fourStarKnightProb = 0.005f * (mainCastleLevel / 3);
            float threeStarKnightProb = 1f - fourStarKnightProb;
            star = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, threeStarKnightProb, fourStarKnightProb, 0, 0);
        }
        else
        {
            float fourStarKnightProb = 0.005f * (mainCastleLevel / 3);
            float fiveStarKnightProb = 0.05f + 0.01f * (mainCastleLevel / 3);
            float threeStarKnightProb = 1f - fourStarKnightProb - fiveStarKnightProb;
            star = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, threeStarKnightProb, fourStarKnightProb, fiveStarKnightProb, 0);

        }

        return star;
    }

    /// <summary>
    /// Gets the random exp by level.
    /// </summary>
    /// <returns>The random exp by level.</returns>
    /// <param name="maxUnlockLv">Level.</param>
    public Number getRandomExpByLevel(int maxUnlockLv)
    {
        // Each max level maps to a fixed experience band, and integer Random.Range excludes the
        // upper bound, so level 2 gives 71 to 324. Any level outside 1 to 5 returns zero.
        Number exp = Number.Zero;
        Number levelUpExp = new Number("100");
        if (maxUnlockLv == 1)
        {
            exp = new Number("" + UnityEngine.Random.Range(0, 100));
        }
        else if (maxUnlockLv == 2)
        {
            exp = new Number("" + UnityEngine.Random.Range(71, 325));

        }
        else if (maxUnlockLv == 3)
        {
            exp = new Number("" + UnityEngine.Random.Range(596, 675));

        }
        else if (maxUnlockLv == 4)
        {
            exp = new Number("" + UnityEngine.Random.Range(676, 3050));

        }
        else if (maxUnlockLv == 5)
        {
            exp = new Number("" + UnityEngine.Random.Range(3051, 5950));

        }

        return exp;
    }

    /// <summary>
    /// Scans only the slots before index, so a caller filling slot i can see whether an earlier
    /// slot already holds id. An index of 0 always returns false.
    /// </summary>
    public bool checkHeroIdInEmployersTeam(int index, int id)
    {
        bool isSameId = false;

        for (int i = 0; i < index; i++)
        {
            int employerId = PersistentSingleton<SDDataManager>.Instance.getEmployer(i).employerId;

            if (employerId == id)
            {
                isSameId = true;
                break;
            }
        }
        return isSameId;
    }

    /// <summary>
    /// Builds a pool of level entries from the getKnightHireProb values and draws one uniformly.
    /// Example: probabilities 0.6, 0.3 and 0.1 give 60 ones, 30 twos and 10 threes, so level 1
    /// comes up 60% of the time. Levels 4 and 5 always get zero entries. In the debug mode the
    /// method returns 1 to 5 uniformly.
    /// </summary>
    public int getKnightRandomLevel(int maxLevel, int knightIndex)
    {
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
        {
            return UnityEngine.Random.Range(0, 5) + 1;
        }
        int level = 0;
        float lv1Prob = getNewProb(1, maxLevel);
        float lv2Prob = getNewProb(2, maxLevel);
        float lv3Prob = getNewProb(3, maxLevel);
        float lv4Prob = getNewProb(4, maxLevel);
        float lv5Prob = getNewProb(5, maxLevel);
        lv4Prob = 0;
        lv5Prob = 0;
        knightLevelArr = new List<int>(100);
        // The loop compares i with prob * 100, so a fractional count rounds up; 0.355 adds 36
        // entries. If every probability is zero the pool stays empty and the final indexing
        // throws.
        for (int i = 0; i < lv1Prob * 100; i++)
        {
            knightLevelArr.Add(1);
        }
        for (int i = 0; i < lv2Prob * 100; i++)
        {
            knightLevelArr.Add(2);
        }
        for (int i = 0; i < lv3Prob * 100; i++)
        {
            knightLevelArr.Add(3);
        }
        for (int i = 0; i < lv4Prob * 100; i++)
        {
            knightLevelArr.Add(4);
        }
        for (int i = 0; i < lv5Prob * 100; i++)
        {
            knightLevelArr.Add(5);
        }
        level = knightLevelArr[UnityEngine.Random.Range(0, knightLevelArr.Count)];
        return level;

    }

    public float getNewProb(int lv, int maxLevel)
    {

        return PersistentSingleton<SDDataManager>.Instance.getKnightHireProb(lv, maxLevel);
    }

    public void showHireProb()
    {
    }

    /// <summary>
    /// Fades the detail panel in only when it is hidden, so repeated taps just reload its contents
    /// through initHeroInfoPanel.
    /// </summary>
    public void showHeroDetail()
    {

        if (employerDetailPanel.gameObject.activeSelf == false)
        {
            employerDetailPanel.localScale = Vector3.one;
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(employerDetailPanel);
        }
        RTHeroInfo heroInfo = employerDetailPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();


    }

    /// <summary>
    /// Hires every occupied slot in order by loading its data into the detail panel's RTHeroInfo
    /// and calling hireBtnTapped. An itemId of 0 marks an empty slot and is skipped. If a hire
    /// leaves heroInfo.flag false, the loop returns and later slots are not tried.
    /// </summary>
    public void autoHireBtnTapped()
    {

        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++)
        {
            SDSingleItem temp = hireItems[i].employerBtn.transform.GetComponent<SDSingleItem>();
            if (temp.itemId != 0)
            {
                // Set before hireBtnTapped runs, so the game manager holds this slot's index
                // during the hire.
                PersistentSingleton<SDGameManager>.Instance.currentEmployerIndex = i;
                RTHeroInfo heroInfo = employerDetailPanel.GetComponent<RTHeroInfo>();

                Debug.Log("CATHYHIRE+++++++++" + temp.itemId + "," + temp.itemExp + "," + temp.itemLevel);
                heroInfo.currentSelectHeroId = temp.itemId;
                heroInfo.currentSelectHeroExp = temp.itemExp;
                heroInfo.currentSelectHeroLv = temp.itemLevel;
                heroInfo.initHeroInfoPanel();
                heroInfo.hireBtnTapped();
                if (heroInfo.flag == false)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Clears the hiring flag that initHirePanel set. When the panel was opened from knight
    /// management, it calls knightsInit(true) on that panel and resets the origin flag before
    /// fading out.
    /// </summary>
    public void closeBtnTapped()
    {
        PersistentSingleton<SDGameManager>.Instance.isHireKnignt = false;
        if (PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel)
        {
            knightManagePanel.knightsInit(true);
            PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
        }
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }



    /// <summary>
    /// Counts remainT down by frame time and shows it as hh:mm:ss. Example: 3725.4 truncates to
    /// 3725, giving 1 hour, 2 minutes and 5 seconds, shown as 01:02:05. When it reaches zero the
    /// free button reappears; on the next frame remainT is negative and the early return stops
    /// further ticks.
    /// </summary>
    void Update()
    {
        if (remainT < 0)
        {

            return;
        }
        remainT -= Time.deltaTime;

        int hSecondCount = ((int)remainT) / (60 * 60);
        int mSecondCount = ((int)remainT) % (60 * 60) / 60;
        int secondCount = ((int)remainT) % 60;
        string remainTimeStr = ((hSecondCount >= 10) ? "" : "0") + hSecondCount +
            ":" + ((mSecondCount >= 10) ? "" : "0") + mSecondCount + ":" +
            ((secondCount >= 10) ? "" : "0") + secondCount;
        cdTimeText.text = remainTimeStr;

        if (remainT <= 0)
        {

            refreshBtnState(true);
        }
    }

    /// <summary>
    /// True shows only the free refresh button. False hides it and shows the ad button together
    /// with the countdown.
    /// </summary>
    public void refreshBtnState(bool showFreeRefreshBtn)
    {
        if (showFreeRefreshBtn)
        {
            freeRefreshBtn.gameObject.SetActive(true);
            adsRefreshBtn.gameObject.SetActive(false);
            nextRefreshTime.gameObject.SetActive(false);
        }else{
            freeRefreshBtn.gameObject.SetActive(false);
            adsRefreshBtn.gameObject.SetActive(true);
            nextRefreshTime.gameObject.SetActive(true);

        }
    }

    public void refreshKnights()
    {
        refreshEmployers();
    }

    /// <summary>
    /// The time is stamped before rerolling so the countdown restarts at full length; the method
    /// then switches to the ad button.
    /// </summary>
    public void freeRefreshKnightsBtnTapped()
    {
        //免费刷新
        saveCurrentRefreshTime();
        refreshEmployers();
        refreshBtnState(false);
    }

    /// <summary>
    /// Costs 2 gems and rerolls without touching the timer or the button state. If there are too
    /// few gems, it shows a popup and opens the store instead.
    /// </summary>
    public void refreshByGemBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= 2)
        {
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-2);
            refreshEmployers();
        }
        else
        {
            string txt = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(txt, 901, null);
            playerInfoController.inPurchaseStoreBtnTapped();
        }
    }

    public void knightInfoBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(knightInfoPanel);
        RTKnightHireInfo knightInfo = knightInfoPanel.GetComponent<RTKnightHireInfo>();
        knightInfo.InitKnightHireInfoPanel();
    }


    public void showHeroesSelectPanel(int index)
    {
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
        SDHeroesSelect heroSelected = heroesSelectPanel.GetComponent<SDHeroesSelect>();
        heroSelected.index = index;
        heroSelected.heroesInit();
        heroSelected.resetScollViewPosition();
    }

    /// <summary>
    /// The coin hire is allowed once per calendar day. knightDailyRefreshTime holds the yyyyMMdd
    /// date of the last use and is written only after the coroutine charges the player. Coins and
    /// guild space are checked before the coroutine starts.
    /// </summary>
    public void getRare3StarKnightBtnTapped()
    {
        string datestr = PlayerPrefs.GetString("knightDailyRefreshTime", "19700101");
        string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        if (datestr == currTime)
        {
            string txt = SDGameManager.T("DAILY_HIRE_DONE");
            SLPopoutController.CreatePopoutMessage(txt, 901, null);
            return;
        }

        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= SDConstants.hire3StarKnightCoin)
        {
            if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
            {
                StartCoroutine(IEGet3StarKnight());
            }
            else
            {
                string txt = SDGameManager.T("GuildFull");
                SLPopoutController.CreatePopoutMessage(txt, 901, null);
            }

        }
        else
        {
            string txt = SDGameManager.T("CoinsNotEnough");
            playerInfoController.inPurchaseStoreBtnTapped();
            SLPopoutController.CreatePopoutMessage(txt, 901, null);
        }
    }

    /// <summary>
    /// Gem-priced draw with no daily limit. It checks the gem balance and guild space before
    /// starting the coroutine.
    /// </summary>
    public void getRare345StarKnightBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= SDConstants.hire4_5StarKnightGem)
        {
            if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
            {
                StartCoroutine(IEGet345StarKnight());
            }
            else
            {
                string txt = SDGameManager.T("GuildFull");
                SLPopoutController.CreatePopoutMessage(txt, 901, null);

            }
        }
        else
        {
            string txt = SDGameManager.T("DiamondNotEnough");
            playerInfoController.inPurchaseStoreBtnTapped();
            SLPopoutController.CreatePopoutMessage(txt, 901, null);
        }
    }

    /// <summary>
    /// Same checks as the 4-5 star draw, using the 5-star gem price.
    /// </summary>
    public void getRare5StarKnightBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= SDConstants.hire5StarKnightGem)
        {
            if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
            {
                StartCoroutine(IEGet5StarKnight());
            }
            else
            {
                string txt = SDGameManager.T("GuildFull");
                SLPopoutController.CreatePopoutMessage(txt, 901, null);


            }

        }
        else
        {
            string txt = SDGameManager.T("DiamondNotEnough");
            playerInfoController.inPurchaseStoreBtnTapped();
            SLPopoutController.CreatePopoutMessage(txt, 901, null);
        }
    }

    /// <summary>
    /// Rolls a career and star rating for a paid draw and loads the result into the rare hero panel
    /// without storing it as an employer. A rarity of 3 uses the coin-draw weights, 5 fixes the
    /// star at 5, and any other value uses the gem-draw weights. The id follows the same scheme as
    /// refreshEmployers, and the star is also passed in as the hero level.
    /// </summary>
    public void getRandomRareKnight(int rarity)
    {

        int currentTimeNumber = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
        List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
        {
            unlockedCareers = new List<int>();
            for (int i = 0; i < 9; i++)
            {
                unlockedCareers.Add(i);
            }
        }
        int unlockedCareersCount = unlockedCareers.Count;
        int randomIndex = unlockedCareers[UnityEngine.Random.Range(0, unlockedCareersCount)];
        List<Dictionary<string, string>> knightData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight" + randomIndex);

        List<int> probabilities = new List<int>();
        int star = 3;
        if (rarity == 3)
        {
            star = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f,
            0.95f, 0.025f, 0.005f, 0.01f);
        }
        else if (rarity == 5)
        {
            star = 5;
        }
        else
        {
            star = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0f, 0.9f, 0.075f, 0.025f);
        }
        int employerId = randomIndex * 100000 + UnityEngine.Random.Range((star - 1) * 20000, star * 20000);
        Number expNestedInThisLevel = getRandomExpByLevel(PersistentSingleton<SDDataManager>.Instance.getMaxCareerLv(randomIndex));

        RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfo.currentSelectHeroId = employerId;
        heroInfo.currentSelectHeroExp = expNestedInThisLevel;
        heroInfo.currentSelectHeroLv = star;
        heroInfo.initHeroInfoPanel();
    }

    /// <summary>
    /// Plays the draw animation and sound and waits 1.1 seconds, then charges the coins, opens the
    /// rare panel and rolls the knight. It then saves today's date and greys the daily button
    /// through refreshDailyHireBtn. The coin cost is taken after the wait, relying on the check
    /// made in getRare3StarKnightBtnTapped.
    /// </summary>
    public IEnumerator IEGet3StarKnight()
    {
        getKnightAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
        yield return new WaitForSeconds(1.1f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
        PersistentSingleton<SDDataManager>.Instance.SubCoin(SDConstants.hire3StarKnightCoin);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
        getRandomRareKnight(3);
        string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        PlayerPrefs.SetString("knightDailyRefreshTime", currTime);
        RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();
        heroInfo.getRareKnigts();
        refreshDailyHireBtn();
    }
    /// <summary>
    /// Same sequence as IEGet3StarKnight, but it charges the 4-5 star gem price and records no
    /// date.
    /// </summary>
    public IEnumerator IEGet345StarKnight()
    {
        getKnightAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
        yield return new WaitForSeconds(1.1f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(-SDConstants.hire4_5StarKnightGem);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
        getRandomRareKnight(4);
        RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();
        heroInfo.getRareKnigts();
    }
    /// <summary>
    /// Same sequence, charging the 5-star gem price, with getRandomRareKnight(5) fixing the star at
    /// 5.
    /// </summary>
    public IEnumerator IEGet5StarKnight()
    {
        getKnightAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
        yield return new WaitForSeconds(1.1f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(-SDConstants.hire5StarKnightGem);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
        getRandomRareKnight(5);
        RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();
        heroInfo.getRareKnigts();
    }

    /// <summary>
    /// Resets the scale before fading in, then updates the daily button for today's date.
    /// </summary>
    public void showRareKnightHirePanel()
    {
        getKnightPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightPanel);
        refreshDailyHireBtn();
    }

    /// <summary>
    /// Greys the coin button and its price when today's date matches the stored last-use date; both
    /// sides use yyyyMMdd, so a plain string comparison is enough. The career list is written only
    /// when that label is assigned.
    /// </summary>
    public void refreshDailyHireBtn()
    {
        string datestr = PlayerPrefs.GetString("knightDailyRefreshTime", "19700101");
        string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        if (datestr == currTime)
        {
            grayScale.enabled = true;
            dailyHirePrice.text = "<color=#C9C9C9>① 10000</color>";
        }
        else
        {
            grayScale.enabled = false;
            dailyHirePrice.text = "<color=#FFFFFF>①</color> 10000";
        }
        if (availableKnightText != null)
        {
            availableKnightText.text = SDGameManager.T("CareerAvailable") + "\n" + getUnlockedCareerText();
        }
    }

    /// <summary>
    /// Lists each career whose unlocked level is nonzero in blue and adds a line break after every
    /// third listed name. Example: with Soldier, Mage, Priest and Archer unlocked, a break follows
    /// Priest, wrapNumber becomes 6, and Archer leaves count at 4, so no second break follows. The
    /// text always ends with a newline and the rareHireHint string.
    /// </summary>
    public string getUnlockedCareerText()
    {
        string txt = string.Empty;
        int count = 0;
        int wrapNumber = 3;

        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Soldier")) + " ";
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Mage")) + " ";
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Priest")) + " ";
        }
        // Raising wrapNumber after a break also stops a repeat break when the next career is
        // locked and count stays at 3. Angel, the last career, gets no break check.
        if (count > 0 && (count % wrapNumber == 0))
        {
            txt += "\n";
            wrapNumber += 3;
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Archer")) + " ";
        }
        if (count > 0 && (count % wrapNumber == 0))
        {
            txt += "\n";
            wrapNumber += 3;
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Paladin")) + " ";
        }
        if (count > 0 && (count % wrapNumber == 0))
        {
            txt += "\n";
            wrapNumber += 3;
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Theft")) + " ";
        }
        if (count > 0 && (count % wrapNumber == 0))
        {
            txt += "\n";
            wrapNumber += 3;
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Vagrant")) + " ";
        }
        if (count > 0 && (count % wrapNumber == 0))
        {
            txt += "\n";
            wrapNumber += 3;
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Elf")) + " ";
        }
        if (count > 0 && (count % wrapNumber == 0))
        {
            txt += "\n";
            wrapNumber += 3;
        }
        if (PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv() != 0)
        {
            count++;
            txt += getTextColor("blue", SDGameManager.T("Angel")) + " ";
        }
        txt += "\n";
        txt += SDGameManager.T("rareHireHint");
        return txt;

    }

    /// <summary>
    /// Wraps txt in a Unity rich-text color tag for red, green or blue. Any other color name
    /// returns an empty string, which drops the text.
    /// </summary>
    public string getTextColor(string color, string txt)
    {
        string colorTxt = string.Empty;
        if (color == "red")
        {
            colorTxt = "<color=#FF0000FF>" + txt + "</color>";
        }
        else if (color == "green")
        {
            colorTxt = "<color=#68C26CFF>" + txt + "</color>";
        }
        else if (color == "blue")
        {
            colorTxt = "<color=#3485FFFF>" + txt + "</color>";
        }
        return colorTxt;
    }

    public void closeRareKnightHirePanel()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightPanel);
    }
}
