/*
 * Drives a two-tab rebate panel. Opening it fades the panel in, refreshes the charge and
 * gem-consumption tiers from the saved player totals, and selects the charge tab. Each tier item
 * gets its index and the current total, then initializes itself. The consumption tab also owns a
 * countdown: initConsumePanel turns the saved end time into remaining seconds, and Update ticks it
 * down each frame and formats it. When it reaches zero, Update clears the saved consumption total
 * and rebuilds the tab.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Globalization;

public class RTRebatePanel : MonoBehaviour
{
    public RTSingleCharge[] chargeItems;
    public RTSingleConsumeGem[] consumeItems;
    public Image[] btnImgs;
    public Sprite[] btnSps;
    public Transform consumePanel;
    public Text chargeNumText;
    public Text consumeNumText;
    public int chargeNum;
    public int consumeNum;
    public Transform rareHeroInfoPanel;
    public Transform getKnightAnim;
    float t;
    /// <summary>
    /// Seconds left on the consumption countdown. Any negative value makes Update return without
    /// touching the text.
    /// </summary>
    public double remainT = 0;
    public Text cdTimeText;
    // Use this for initialization
    void Start()
    {

    }
    public RTBasicRedDotController redDot;

    public void rebateBtnTapped() 
    {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(transform);
        initRebatePanel();
    }

    public void chargeBtnTapped() 
    {
        // The two tab images always hold opposite sprites, and the consume tab below swaps them
        // back.
        btnImgs[0].sprite = btnSps[1];
        btnImgs[1].sprite = btnSps[0];
        if (consumePanel.gameObject.activeSelf) 
        {
            consumePanel.gameObject.SetActive(false);
        }
    }

    public void consumeBtnTapped() 
    {
        btnImgs[0].sprite = btnSps[0];
        btnImgs[1].sprite = btnSps[1];
        if (!consumePanel.gameObject.activeSelf) 
        {
            consumePanel.gameObject.SetActive(true);
        }
    }

    public void initRebatePanel() 
    {
        //获取真实网络时间
        PersistentSingleton<RTTimeManager>.Instance.checkRealNetTime(false);

        initChargePanel();
        initConsumePanel();
        // Called last, so the panel always opens on the charge tab with the consume panel hidden.
        chargeBtnTapped();
    }
    public void initChargePanel() 
    {
        chargeNum = PersistentSingleton<SDDataManager>.Instance.playerData.playerChargeNum;
        chargeNumText.text = string.Empty + chargeNum;
        for (int i = 0; i < chargeItems.Length; i++)
        {
            RTSingleCharge chargeItem = chargeItems[i];
            chargeItem.chargeIndex = i;
            chargeItem.currNum = chargeNum;
            chargeItem.initCharge();
        }
    }

    public void initConsumePanel() 
    {
        consumeNum = PersistentSingleton<SDDataManager>.Instance.playerData.playerConsumeGemNum;
        consumeNumText.text = string.Empty + consumeNum;
        for (int i = 0; i < consumeItems.Length; i++)
        {
            RTSingleConsumeGem consumeItem = consumeItems[i];
            consumeItem.consumeIndex = i;
            consumeItem.currNum = consumeNum;
            consumeItem.initConsume();
        }

        string timeStr = PersistentSingleton<SDDataManager>.Instance.playerData.gemConsumEndTime;
        DateTime dt = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        // If the saved string doesn't parse, TryParseExact sets dt to DateTime.MinValue, so
        // remainT comes out hugely negative and the countdown never starts.
        DateTime.TryParseExact(timeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt);
        TimeSpan diffCurrTime = dt.Subtract(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime());
        cdTimeText.text = SDGameManager.T("TimeUp");
        // Truncated to whole seconds. The text shows the time-up label until the first Update
        // overwrites it.
        remainT = (int)(diffCurrTime.TotalSeconds);
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        redDot.CheckRedDot();
    }

    // Update is called once per frame
    void Update()
    {
        if (remainT < 0)
        {
            return;
        }
        remainT -= Time.deltaTime;
        // Example: remainT 3725 gives hour 1, min 2 and sec 5, shown as 01:02:05.
        int hour = (int)(remainT / 3600);
        int min = (int)(remainT % 3600 / 60);
        int sec = (int)(remainT % 60);
        string dt = (hour < 10 ? "0" : string.Empty) + hour + ":" + (min < 10 ? "0" : string.Empty) + min + 
            ":" + (sec < 10 ? "0" : string.Empty) + sec;
        // Days are split off only above 24 hours. remainT 90061 gives hour 25, so day 1 and hour
        // 1, shown as the day count, the localized days label and 01:01:01; exactly 24 hours still
        // reads 24:00:00.
        if (hour > 24)
        {
            int day = hour / 24;
            hour %= 24;
            dt = (day) + SDGameManager.T("C5_Days") + " " + (hour < 10 ? "0" : string.Empty) + hour + ":" + (min < 10 ? "0" : string.Empty) + min +
            ":" + (sec < 10 ? "0" : string.Empty) + sec;
        }
        cdTimeText.text = dt;
        if (remainT <= 0)
        {
            cdTimeText.text = SDGameManager.T("TimeUp");
            // Clearing the total and rebuilding recomputes remainT from the same end time, which
            // is now past, so remainT is typically negative and Update stops.
            PersistentSingleton<SDDataManager>.Instance.playerData.playerConsumeGemNum = 0;
            initConsumePanel();
        }
    }
}
