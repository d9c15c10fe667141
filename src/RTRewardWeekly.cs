/*
 * Shows the weekly subscriber card and grants its reward. initWeeklyReward hides the card for
 * non-subscribers and otherwise switches between ready and waiting states on a seven-day interval.
 * A claim needs the time manager's flag and room in the guild. It saves the claim time, refreshes
 * the card and runs a coroutine that plays the get-knight animation, rolls a random career and
 * rarity, and shows the result in the rare hero panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Globalization;

public class RTRewardWeekly : MonoBehaviour
{
    public Sprite[] bgSps;
    public Image bgImg;
    public Button GetRewardBtn;
    public Text nextRewardTime;
    public Transform rareHeroInfoPanel;
    public Transform getKnightAnim;
    public Transform rewardBtn;
    // Use this for initialization
    void Start()
    {

    }

    public void initWeeklyReward() 
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
        {
            gameObject.SetActive(true);
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(513f, 190f);
            // Seven or more days since the last claim makes the reward ready. Otherwise the button
            // is disabled and the next claim date is shown.
            if (PersistentSingleton<SDDataManager>.Instance.GetDaysSinceLastWeeklyReward() >= 7)
            {
                bgImg.sprite = bgSps[0];
                GetRewardBtn.enabled = true;
                nextRewardTime.text = string.Empty;
                rewardBtn.gameObject.SetActive(true);
            }
            else
            {
                bgImg.sprite = bgSps[1];
                GetRewardBtn.enabled = false;
                nextRewardTime.text = SDGameManager.T("VIP_NEXT_REWARD_TIME") + getNextRewardTime();
                rewardBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public string getNextRewardTime() 
    {
        string lastDateStr = PersistentSingleton<SDDataManager>.Instance.settingData.lastSubscribedWeeklyRewardTime;
        DateTime dtLastTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        // With no saved claim, the base is the current time, so the next date is seven days from
        // now. An unparsable string leaves DateTime.MinValue, and the date comes out seven days
        // after that.
        if (lastDateStr.Length > 0)
        {
            DateTime.TryParseExact(lastDateStr, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out dtLastTime);
        }
        DateTime nextRewardTime = dtLastTime.AddDays(7.0d);
        string str = nextRewardTime.ToString("yyyy-MM-dd");
        return str;
    }

    public void getRewardBtnTapped() 
    {
        // Until the time manager's flag is set, the claim is refused and its message popup is
        // shown.
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
        }
        else 
        {
            getKnight();
        }
    }

    public void getKnight()
    {
        if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
        {
            // The claim time is saved before the card is re-initialized, so the refresh reads the
            // new time.
            PersistentSingleton<SDDataManager>.Instance.SaveSubscribedWeeklyRewardTime();
            StartCoroutine(IEGet5StarKnight(false));
            initWeeklyReward();
        }
        else 
        {
            string msg = SDGameManager.T("GuildFull");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    public void getKnightStar5()
    {
        StartCoroutine(IEGet5StarKnight(true));
    }

    /// <summary>
    /// Runs the reveal: the get-knight animation for 1.1 seconds, a fade-out and a 0.3 second
    /// pause, then the rare hero panel fades in and is filled with the rolled knight.
    /// </summary>
    public IEnumerator IEGet5StarKnight(bool onlyStar5 = false)
    {
        getKnightAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
        yield return new WaitForSeconds(1.1f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
        yield return new WaitForSeconds(0.3f);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
        getRandomRareKnight(onlyStar5);
        RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        info.initHeroInfoPanel(0, "0", "0", "0", "0");
        info.getRareKnigts();
    }

    public void getRandomRareKnight(bool onlyStar5 = false)
    {
        int seed = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>
                                                                          .Instance.getMyCurrTime().ToString("MMddHHmmss"));
        List<int> careerList = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
        {
            careerList = new List<int>();
            for (int i = 0; i < 9; i++)
                careerList.Add(i);
        }

        int count = careerList.Count;
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to count -
        // 1 is possible. An empty career list makes this lookup throw.
        int careerId = careerList[UnityEngine.Random.Range(0, count)];
        //获得指定职业的精灵骑士列表
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight" + careerId);
        List<int> unlockedKnightsList = new List<int>();

        int rareLevel = 4;
        // Random.Range(0, 100) returns 0 to 99, so 20 values give rarity 5: a 20% chance, or
        // always when onlyStar5 is true.
        if (UnityEngine.Random.Range(0, 100) < 20 || onlyStar5)
        {
            rareLevel = 5;
        }
        // Each rarity owns a block of 20000 ids within the career's 100000 block. Career 3 at
        // rarity 5 gives 300000 plus 80000 to 99999, so 380000 to 399999; rarity 4 gives 360000 to
        // 379999.
        int heroId = careerId * 100000 + UnityEngine.Random.Range(20000 * (rareLevel - 1), 20000 * rareLevel);
        Number heroExp = getRandomExpByLevel(rareLevel);
        RTHeroInfo st = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        st.currentSelectHeroId = heroId;
        st.currentSelectHeroExp = heroExp;
        st.currentSelectHeroLv = rareLevel;
        st.initHeroInfoPanel(0, "0", "0", "0", "0");
    }

    /// <summary>
    /// Exp is drawn from a fixed band per rarity with the upper bound excluded: rarity 4 yields 676
    /// to 3049 and rarity 5 yields 3051 to 5949. Any value outside 1 to 5 returns zero.
    /// </summary>
    public Number getRandomExpByLevel(int maxUnlockLv)
    {
        Number retExp = Number.Zero;
        Number level = new Number("100");
        if (maxUnlockLv == 1)
        {
            retExp = new Number("" + UnityEngine.Random.Range(0, 100));
        }
        else if (maxUnlockLv == 2)
        {
            retExp = new Number("" + UnityEngine.Random.Range(71, 325));
        }
        else if (maxUnlockLv == 3)
        {
            retExp = new Number("" + UnityEngine.Random.Range(596, 675));
        }
        else if (maxUnlockLv == 4)
        {
            retExp = new Number("" + UnityEngine.Random.Range(676, 3050));
        }
        else if (maxUnlockLv == 5)
        {
            retExp = new Number("" + UnityEngine.Random.Range(3051, 5950));
        }
        return retExp;
    }
}
