/*
 * Drives one cell of a seven-day sign-up calendar. initSignUpItem picks the cell's reward from its
 * dayIndex. It marks the cell as today's when the whole days elapsed since the stored first
 * sign-up day equal that index, and shows it as received once the stored signUpTimes count has
 * passed it. getReawrd pays out only for today's unclaimed cell: gold and gems go to
 * popout-and-grant helpers, and the knight reward goes to getKnight, whose coroutine animates on
 * the parent RTSignUpPanel and rolls a random hero. All progress lives in PlayerPrefs keys, so
 * every path reads and writes those keys in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RTSignUpItem : MonoBehaviour
{
    /// <summary>
    /// Position in the calendar, 0 to 6; RTSignUpPanel assigns it from array order before
    /// initSignUpItem runs.
    /// </summary>
    public int dayIndex;
    SDConstants.SignUpType type;
    /// <summary>
    /// True only for the cell whose dayIndex equals the whole days elapsed since the first sign-up
    /// day; set by initSignUpItem.
    /// </summary>
    public bool isCurrGetRewardDay;

    public int rewardNum;
    public Text rewardNumText;
    public Image bgImg;
    public Image contentImg;
    public Image receivedImg;

    /// <summary>
    /// Mirrors whether the stored signUpTimes exceeds dayIndex; recomputed on each initSignUpItem
    /// call.
    /// </summary>
    public bool isRewardReceived;

    public Text dayText;

    public Sprite[] bgSprites;//0:normal  1:has right to get

    public Sprite[] contentSprites;//0:gold  1:gem


    /// <summary>
    /// Found lazily in getKnight; the knight coroutine relies on it already being set.
    /// </summary>
    protected RTSignUpPanel signUpPanel;

    // Use this for initialization
    void Start()
    {

    }

    public void initSignUpItem()
    {
        string firstDaySignUpTime = PlayerPrefs.GetString("firstDaySignUpTime", "19700101");
        System.DateTime firstLoginTimeDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        // Reads the first sign-up day as a yyyyMMdd string; when none is stored, the default
        // string is parsed instead.
        System.DateTime.TryParseExact(firstDaySignUpTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out firstLoginTimeDate);

        System.DateTime currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        System.TimeSpan timeSpan = currTime.Subtract(firstLoginTimeDate);
        // Days truncates to whole days, and the parsed date sits at midnight, so this counts
        // calendar days since the first day. Two days and five hours after it gives 2, which makes
        // dayIndex 2 today's cell.
        int dayMargin = timeSpan.Days;
        bgImg.sprite = bgSprites[0];
        // Rewards alternate gold and gems for days 0 to 5 and give one knight on day 6. Any other
        // dayIndex runs no branch, so type, rewardNum and the reward label keep their previous
        // values.
        if (dayIndex == 0)
        {
            type = SDConstants.SignUpType.Gold;
            rewardNum = 1000;
            rewardNumText.text = "X" + rewardNum;
            contentImg.sprite = contentSprites[0];
        }
        else if (dayIndex == 1)
        {
            type = SDConstants.SignUpType.Gem;
            rewardNum = 20;
            rewardNumText.text = "X" + rewardNum;
            contentImg.sprite = contentSprites[1];
        }
        else if (dayIndex == 2)
        {
            type = SDConstants.SignUpType.Gold;
            rewardNum = 50000;
            rewardNumText.text = "X" + rewardNum;
            contentImg.sprite = contentSprites[0];
        }
        else if (dayIndex == 3)
        {
            type = SDConstants.SignUpType.Gem;
            rewardNum = 30;
            rewardNumText.text = "X" + rewardNum;
            contentImg.sprite = contentSprites[1];
        }
        else if (dayIndex == 4)
        {
            type = SDConstants.SignUpType.Gold;
            rewardNum = 100000;
            rewardNumText.text = "X" + rewardNum;
            contentImg.sprite = contentSprites[0];
        }
        else if (dayIndex == 5)
        {
            type = SDConstants.SignUpType.Gem;
            rewardNum = 50;
            rewardNumText.text = "X" + rewardNum;
            contentImg.sprite = contentSprites[1];
        }
        else if (dayIndex == 6)
        {
            type = SDConstants.SignUpType.Knight;
            rewardNum = 1;
            // The knight cell shows a translated label instead of a count and leaves contentImg on
            // whatever sprite it already has.
            rewardNumText.text = SDGameManager.T("SIGNUP_RANDOM_5_STAR_KNIGHT");
        }
        // The day label is one-based, so dayIndex 0 reads as day 1.
        dayText.text = string.Format(SDGameManager.T("SIGN_UP_DAY"), (dayIndex + 1));

        isCurrGetRewardDay = false;

        // Only an exact match highlights the cell; once more than six days have passed, no
        // dayIndex from 0 to 6 matches.
        if (dayMargin == dayIndex)
        {
            bgImg.sprite = bgSprites[1];
            isCurrGetRewardDay = true;
        }

        int signUpTimes = PlayerPrefs.GetInt("signUpTimes", 0);

        // signUpTimes records how far claims have reached, so with 3, cells 0, 1 and 2 show as received.
        if (signUpTimes > dayIndex)
        {
            isRewardReceived = true;
            receivedImg.gameObject.SetActive(true);
        }
        else
        {
            isRewardReceived = false;
            receivedImg.gameObject.SetActive(false);
        }
    }

    public void getReawrd()
    {
        // Refuses when the one-time SignUpDone flag is set, when this cell was already claimed, or
        // when it is not today's cell, showing the same message in each case.
        if (PlayerPrefs.GetInt("SignUpDone", 0) == 1
            || isRewardReceived
            || !isCurrGetRewardDay
            )
        {
            string message = SDGameManager.T("DAILY_SIGNUP_DONE");

            SLPopoutController.CreatePopoutMessage(message);
            return;
        }

        if (type == SDConstants.SignUpType.Gold)
        {
            getCoin(rewardNum);
            int signUpTimes = PlayerPrefs.GetInt("signUpTimes", 0);
            // Max keeps the count from going backwards and sets it to at least dayIndex + 1, so
            // the initSignUpItem call below marks this cell and every earlier one as received.
            PlayerPrefs.SetInt("signUpTimes", Mathf.Max(signUpTimes, dayIndex + 1));

            initSignUpItem();
        }
        else if (type == SDConstants.SignUpType.Gem)
        {
            getGem(rewardNum);
            int signUpTimes = PlayerPrefs.GetInt("signUpTimes", 0);
            PlayerPrefs.SetInt("signUpTimes", Mathf.Max(signUpTimes, dayIndex + 1));

            initSignUpItem();
        }
        else if (type == SDConstants.SignUpType.Knight)
        {
            // The knight path updates signUpTimes itself inside getKnight, and only when a hire is
            // allowed.
            getKnight();
        }
    }

    public void getCoin(int num)
    {
        // Unity rich text: a white glyph followed by the amount.
        string numText = "<color=#FFFFFF>" + "①" + "</color>" + num;
        SLPopoutController.CreateCoinRewardsPopoutAlert(
            SDGameManager.T("YouGetRewards")
            , numText
            , 901
            , true
            , confirmPopoutType: SLPopoutController.PopoutWindowAlertType.ConfrimMessage
            , actionCallback: (SLPopoutController arg1, SLPopoutController.PopoutWindowAlertActionType arg2) =>
            {
                // Unpauses the game when the player confirms the popout.
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
            }
            , conPath: "Windows/PopoutCoinRewardConfirmCon"
            );

        // The coins are added right after the popout is created, not on confirmation.
        PersistentSingleton<SDDataManager>.Instance.AddCoin(num);
    }

    public void getGem(int num)
    {
        string numText = "<color=#FFFFFF>" + "②" + "</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(
            SDGameManager.T("YouGetRewards")
            , numText
            , 901
            , true
            , confirmPopoutType: SLPopoutController.PopoutWindowAlertType.ConfrimMessage
            , conPath: "Windows/PopoutGemRewardConfirmCon"
            );

        // Gems are granted immediately; this popout has no callback.
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
    }

    public void getKnight()
    {
        if (signUpPanel == null)
        {
            signUpPanel = GetComponentInParent<RTSignUpPanel>();
        }
        // When the data manager says no knight can be added, the GuildFull message is shown and
        // nothing is stored.
        if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
        {
            int signUpTimes = PlayerPrefs.GetInt("signUpTimes", 0);
            // Unlike the gold and gem paths, this adds one to the stored count and also sets
            // SignUpDone, which blocks every later getReawrd call.
            PlayerPrefs.SetInt("signUpTimes", signUpTimes + 1);
            initSignUpItem();
            PlayerPrefs.SetInt("SignUpDone", 1);
            StartCoroutine(IEGet5StarKnight());
        }

        else
        {
            string message = SDGameManager.T("GuildFull");

            SLPopoutController.CreatePopoutMessage(message);
        }
    }


    /// <summary>
    /// Shows the get-knight animation with a button sound for 1.1 seconds, fades it out, waits 0.3
    /// seconds, then opens the hero info panel filled with a rolled five-star knight.
    /// </summary>
    public IEnumerator IEGet5StarKnight()
    {
        signUpPanel.getKnightAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(signUpPanel.getKnightAnim);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(SDConstants.ButtonClickSoundType.OtherSubBtn);
        yield return new WaitForSeconds(1.1f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(signUpPanel.getKnightAnim);

        yield return new WaitForSeconds(0.3f);

        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(signUpPanel.rareHeroInfoPanel);
        getRandomRareKnight(5);
        RTHeroInfo info = signUpPanel.rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        info.initHeroInfoPanel();
        info.getRareKnigts();
    }

    public void getRandomRareKnight(int rarity)
    {
        SDDataManager dataManager = PersistentSingleton<SDDataManager>.Instance;
        int causeId = dataManager.getInteger(dataManager.getMyCurrTime().ToString("MMddHHmmss"));
        List<int> knightCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
        {
            knightCareers = new List<int>();
            for (int i = 0; i < 9; i++)
            {
                knightCareers.Add(i);
            }
        }

        int knightCareersCount = knightCareers.Count;
        // Random.Range with ints excludes the upper bound, so any listed career can be picked; the
        // list must not be empty, or the indexing fails.
        int heroCareer = knightCareers[Random.Range(0, knightCareersCount)];
        List<Dictionary<string, string>> dictList1 = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight" + heroCareer);
        List<int> hasIdList1 = new List<int>();
        int heroLevel = 3;
        // Level starts at 3. For rarity 3, an 18% roll lifts it to 4 and a separate 3% roll,
        // checked afterwards, sets 5 regardless. Rarity 5 always gives 5, and any other rarity
        // uses 20% and 5%.
        if (rarity == 3)
        {
            if (Random.Range(0, 100) < 18)
            {
                heroLevel = 4;
            }
            if (Random.Range(0, 100) < 3)
            {
                heroLevel = 5;
            }
        }
        else if (rarity == 5)
        {
            heroLevel = 5;
        }
        else
        {
            if (Random.Range(0, 100) < 20)
            {
                heroLevel = 4;
            }
            if (Random.Range(0, 100) < 5)
            {
                heroLevel = 5;
            }
        }

        // Ids pack the career above a 20000-wide band per level: career 2 at level 5 gives 200000
        // plus 80000 to 99999, so 280000 to 299999.
        int heroId = heroCareer * 100000 + Random.Range(20000 * (heroLevel - 1), 20000 * heroLevel);
        Number heroExp = getRandomExpByLevel(heroLevel);
        RTHeroInfo heroInfoPanel = signUpPanel.rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfoPanel.currentSelectHeroId = heroId;
        heroInfoPanel.currentSelectHeroExp = heroExp;
        heroInfoPanel.currentSelectHeroLv = heroLevel;

        // initHeroInfoPanel reads the selected id, experience and level just set above.
        heroInfoPanel.initHeroInfoPanel();
    }

    public Number getRandomExpByLevel(int lv)
    {
        Number currHeroExp = Number.Zero;
        int longExp = 0;
        int mainCastleLvUpedTimes = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        int maxExpLower = 10000;
        // Each level maps to an experience band whose upper bound is exclusive, so level 3 yields
        // 325 to 674. The 10000 cap is above every bound, and levels outside 1 to 5 leave 0.
        if (lv == 1)
        {
            longExp = Random.Range(0, Mathf.Min(100, maxExpLower));
        }
        else if (lv == 2)
        {
            longExp = Random.Range(100, Mathf.Min(325, maxExpLower));
        }
        else if (lv == 3)
        {
            longExp = Random.Range(325, Mathf.Min(675, maxExpLower));
        }
        else if (lv == 4)
        {
            longExp = Random.Range(675, Mathf.Min(1750, maxExpLower));
        }
        else if (lv == 5)
        {
            longExp = Random.Range(1750, Mathf.Min(2475, maxExpLower));
        }
        // The integer is turned into a Number by way of its string form.
        currHeroExp = new Number(string.Empty + longExp);

        return currHeroExp;
    }
}
