/*
 * Runs the store screen as one Unity component. initInPurchaseStore fills every section from the
 * shared PersistentSingleton<SDDataManager> data. The buyX methods start a store purchase through
 * Purchaser only after their local checks pass, and the matching buyXSuccess methods grant
 * diamonds, coins, items and ad tickets and refresh the affected widgets. Daily limits compare
 * yyyyMMdd day stamps saved in settingData with the current day from getMyCurrTime. Update runs
 * the newbie-gift countdown held in remainT, applies a novice-gift purchase flagged through
 * isNoviceGiftPurchased, and replays ShanJi orders reported as uncompleted. initInPurchaseStore
 * must run before the exchange buttons, because it computes the coin amounts they pay out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using Umeng;

public class RTPurchasePanel : MonoBehaviour
{
    public Text gem10ChangeCoinNum;
    public Text gem100ChangeCoinNum;
    public Text gem1000ChangeCoinNum;
    /// <summary>
    /// Coin payouts for the 10, 100 and 1000 diamond exchanges. They stay 0 until
    /// initInPurchaseStore computes them, so an exchange made before that pays nothing.
    /// </summary>
    private int gem10coinNum;
    private int gem100coinNum;
    private int gem1000coinNum;

    public SDHomeScene homeScene;
    public Transform noviceGift;
    public Image noviceGiftImg;
    public Sprite[] noviceGiftSps;
    /// <summary>
    /// Seconds left on the single newbie-gift countdown. Any negative value, set as -1 when no gift
    /// is running, stops Update from ticking or redrawing cdTimeText.
    /// </summary>
    public float remainT;
    public Text cdTimeText;
    public Text noviceContentText;
    public Text novicePriceText;
    /// <summary>
    /// Coin amount of the gift currently offered. Both refreshNoviceGiftState and the
    /// buyNoviceGiftN buttons write it, so whichever ran last decides what buyNoviceGift shows.
    /// </summary>
    public int noviceGoldNum;
    /// <summary>
    /// Which of the three newbie gifts a purchase refers to. purchaseNoviceGiftSuccess reads it to
    /// pick the coin amount and the finish flag to set, so it must not change between the tap and
    /// the success call.
    /// </summary>
    public SDConstants.NovinceGiftType giftType;
    /// <summary>
    /// Coin amount shown in the purchase popouts. The success handlers reassign it, from giftType
    /// or the fixed daily amount, before granting.
    /// </summary>
    public int currNoviceGoldNum;
    public RTBasicRedDotController redDotController;

    public Transform gift1;
    public Transform gift2;
    public Transform gift3;
    public Text noviceContentText1;
    public Text noviceContentText2;
    public Text noviceContentText3;

    public Text ticketContentText;

    public Purchaser purchaser;
    public ExternalManager externalManager;
    public RTIPAManager ipaManager;

    public Text vipText;
    public RTRewardWeekly weeklyReward;
    public Transform loadingPanel;

    public ShopListener shopListener;
    /// <summary>
    /// Price labels indexed the same way as shopListener.GetPrice. Slot 6 is the VIP card, which
    /// IEGetNetPrices handles separately.
    /// </summary>
    public Text[] priceTexts;

    public RTSingleAds[] singleAds;

    public RTDoubleCoinPanel doubleCoinPanelIOS;
    public RTDoubleCoinPanel doubleCoinPanelGP;
    public RTDoubleCoinPanel doubleCoinPanelOfficial;
    public RTDoubleCoinPanel doubleCoinPanelAdsOnly;
    /// <summary>
    /// Set from outside to request the novice-gift reward. Update clears it and calls
    /// purchaseNoviceGiftSuccess once per setting.
    /// </summary>
    public bool isNoviceGiftPurchased = false;

    /// <summary>
    /// Tab button images, with index 0 for tab 1 and index 1 for tab 2. btnSps[1] is the selected
    /// look and btnSps[0] the unselected one.
    /// </summary>
    public Image[] btnImgs;
    public Sprite[] btnSps;
    public Transform storeTab2Panel;

    public RTSignUpPanel signUpPanel;
    public RTSummonPanel summonPanel;
    private static Action<SLPopoutController, SLPopoutController.PopoutWindowAlertActionType> bro;

    public Button dailyGiftBtn;
    public Image dailyGiftImg;
    public Sprite[] dailyGiftSps;
    public Text dailyGiftText;
    /// <summary>
    /// Items of the second store tab. Each item's array position becomes its productIndex.
    /// </summary>
    public RTSinglePurchase[] singlePurchaseItems;

    public RTBasicRedDotController rebateReddot;
    public Text summonTimesText;
    public RTChargeGift chargeGift;
    public RTSpecialHire specialHire;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Prepares the whole screen each time the store opens. Each coin payout is the base amount
    /// times (1 + goldPerc/100), rounded, then multiplied by the double-coin ratio. For example,
    /// with goldPerc 20 and ratio 2, 50000 × 1.2 = 60000, and 60000 × 2 = 120000 coins for 10
    /// diamonds. Dividing by 100.0f keeps an integer percent from truncating to 0.
    /// </summary>
    public void initInPurchaseStore()
    {
        // Asks RTTimeManager to check network time. The purchase methods below test
        // RTTimeManager.flag before they start a purchase.
        PersistentSingleton<RTTimeManager>.Instance.checkRealNetTime(true);
        int doubleRatio = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();
        int goldPerc = PersistentSingleton<SDDataManager>.Instance.getGoldPerc();
        gem10coinNum = Mathf.RoundToInt(50000f * (1.0f + goldPerc / 100.0f)) * doubleRatio;
        gem100coinNum = Mathf.RoundToInt(600000f * (1.0f + goldPerc / 100.0f)) * doubleRatio;
        gem1000coinNum = Mathf.RoundToInt(8000000f * (1.0f + goldPerc / 100.0f)) * doubleRatio;
        // The Number instance is turned into text by string concatenation, which calls its
        // ToString.
        gem10ChangeCoinNum.text = "<color=#FFFFFF>①</color> x" + new Number(gem10coinNum) + "";
        gem100ChangeCoinNum.text = "<color=#FFFFFF>①</color> x" + new Number(gem100coinNum) + "";
        gem1000ChangeCoinNum.text = "<color=#FFFFFF>①</color> x" + new Number(gem1000coinNum) + "";
        refreshAdsTicketsNum();
        refreshNoviceGiftState();
        if (weeklyReward != null)
        {
            weeklyReward.initWeeklyReward();
        }
        
        // Ad buttons are set up only for the ads-only channel.
        if (SDGameManager.Instance.channelType == SDConstants.ChannelType.ADSONLY)
        {
            refreshAdsBtnState();
        }
        // For the ShanJi channel, requests the state of every order for this user id. Update later
        // replays any ids in uncompleteOrderIds once flagAllOrderFetchSuccess is set.
        if (SDGameManager.Instance.channelType == SDConstants.ChannelType.SHANJI)
        {
            PersistentSingleton<RTShanJiPay>.Instance.selectAllOrderIDState(PersistentSingleton<RTShanJiPay>.Instance.p_userId);
        }
        refreshDailyNewbiePackage();
        // The screen always opens on the first tab, after the sections that tab hides have been
        // refreshed.
        storeTab1Tapped();
        refreshStoreTab2Items();

        if (PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
        {
            vipText.text = SDGameManager.T("Purchased");
        }
        if (summonTimesText != null)
        {
            // An empty stamp is replaced by a fixed past day stamp, so the comparison below sees a
            // different day and resets the count.
            if(PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonTime==string.Empty)
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonTime = "19700101";
            }
            string lastBuySummonTime = PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonTime;
            DateTime currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
            // A new day resets the summon purchase count to 0 and stores today's stamp. buySummon
            // allows at most 3 purchases per day, and the label shows the count out of 3.
            if (currTime.ToString("yyyyMMdd") != lastBuySummonTime)
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonNum = 0;
                PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonTime = currTime.ToString("yyyyMMdd");
            }
            summonTimesText.text = SDGameManager.T("doubleCoinTimesLeft_2") + PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonNum + "/3";
        }
        // Records the day of the first store opening only; later openings leave it unchanged.
        if(PersistentSingleton<SDDataManager>.Instance.settingData.lastOpenStoreTime==string.Empty)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.lastOpenStoreTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        }
        specialHire.refreshState();
    }

    /// <summary>
    /// Gives each second-tab item its array index before initialising it, so the order of
    /// singlePurchaseItems must match the product indices those items use. This runs again whenever
    /// a first-purchase bonus is consumed, so the bonus labels update.
    /// </summary>
    public void refreshStoreTab2Items()
    {
        for (int i = 0; i < singlePurchaseItems.Length; i++)
        {
            var item = singlePurchaseItems[i];
            item.productIndex = i;
            item.initSinglePurchase();
        }
    }

    /// <summary>
    /// Enables the daily gift button unless its stored claim day equals today. Sprite 0 is the
    /// available look and sprite 1 the claimed look. The label lists the fixed contents that
    /// purchaseDailyNoviceGiftSuccess grants.
    /// </summary>
    public void refreshDailyNewbiePackage()
    {
        // Uses the same fixed past stamp as the summon count, so a player who never claimed sees
        // the button enabled.
        if (PersistentSingleton<SDDataManager>.Instance.settingData.lastGetDailyGiftTime == string.Empty)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.lastGetDailyGiftTime = "19700101";
        }
        string lastGetDailyGiftTime = PersistentSingleton<SDDataManager>.Instance.settingData.lastGetDailyGiftTime;
        DateTime currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        if (currTime.ToString("yyyyMMdd") == lastGetDailyGiftTime)
        {
            dailyGiftBtn.enabled = false;
            dailyGiftImg.sprite = dailyGiftSps[1];
        }
        else
        {
            dailyGiftBtn.enabled = true;
            dailyGiftImg.sprite = dailyGiftSps[0];
        }
        dailyGiftText.text = 10000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds") + "\n" + SDGameManager.T("PowerUpStone1");
    }

    /// <summary>
    /// Highlights button 0 and hides the second-tab panel; storeTab2Tapped mirrors this for the
    /// other tab.
    /// </summary>
    public void storeTab1Tapped()
    {
        btnImgs[0].sprite = btnSps[1];
        btnImgs[1].sprite = btnSps[0];
        if (storeTab2Panel.gameObject.activeSelf)
        {
            storeTab2Panel.gameObject.SetActive(false);
        }
    }

    public void storeTab2Tapped()
    {
        btnImgs[0].sprite = btnSps[0];
        btnImgs[1].sprite = btnSps[1];
        if (!storeTab2Panel.gameObject.activeSelf)
        {
            storeTab2Panel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each ad button receives its array index before initAdsState runs, so the array order decides
    /// which ad slot each button represents.
    /// </summary>
    public void refreshAdsBtnState()
    {
        if (singleAds != null)
        {
            for (int i = 0; i < singleAds.Length; i++)
            {
                var item = singleAds[i];
                item.index = i;
                item.initAdsState();
            }
        }
    }

    /// <summary>
    /// Runs IEGetNetPrices as a coroutine on this component, so it stops if the GameObject is
    /// deactivated before it finishes.
    /// </summary>
    public void refreshPrices()
    {
        StartCoroutine(IEGetNetPrices());
    }

    /// <summary>
    /// Waits one second before reading store prices, then copies each non-null price into the label
    /// with the same index. Labels whose price is null keep their current text.
    /// </summary>
    public IEnumerator IEGetNetPrices()
    {
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < priceTexts.Length; i++)
        {
            if (priceTexts[i] != null&& shopListener.GetPrice(i)!=null)
            {
                priceTexts[i].text = shopListener.GetPrice(i);
            }
        }
        // For subscribers, slot 6 shows the purchased text at font size 16; otherwise it returns
        // to size 20, so the size is restored if the state changes.
        if (priceTexts[6] != null && PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
        {
            priceTexts[6].text = SDGameManager.T("Purchased");            
            if (PersistentSingleton<SDDataManager>.Instance.GetVIPMonthCardState())
            {
                priceTexts[6].text = SDGameManager.T("Purchased");
            }
            priceTexts[6].fontSize = 16;
        }
        else if (priceTexts[6] != null)
        {
            priceTexts[6].fontSize = 20;
        }
    }

    /// <summary>
    /// Builds the ticket label from the current ticket count, with the ShanJi channel using its own
    /// pair of translation keys. getGem and the gift handlers call this after every ticket change.
    /// </summary>
    public void refreshAdsTicketsNum()
    {
        int num = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum();
        if (ticketContentText != null)
        {
            ticketContentText.text = SDGameManager.T("CURR_TICKET_NUM") + num +"\n"+ SDGameManager.T("TICKET_CAL");
            if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI)
            {
                ticketContentText.text = SDGameManager.T("CURR_TICKET_NUM_2") + num + "\n" + SDGameManager.T("TICKET_CAL_2");
            }
        }
    }

    /// <summary>
    /// The three-gift layout appears only when DEBUG_SHOW_GIFT is set, which is the reverse of
    /// refreshNoviceGiftState: that method hides the single gift in this mode, so only one layout
    /// is in use at a time. All three gifts are hidden first, then each unfinished one is shown
    /// with fixed contents of 5000, 15000 or 50000 coins plus 20 diamonds.
    /// </summary>
    public void refreshThreeNoviceGiftState()
    {
        if (gift1 == null)
        {
            return;
        }
        gift1.gameObject.SetActive(false);
        gift2.gameObject.SetActive(false);
        gift3.gameObject.SetActive(false);
        if (SDGameManager.Instance.DEBUG_SHOW_GIFT)
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift1Finish == 0)
            {
                gift1.gameObject.SetActive(true);
                noviceContentText1.text = 5000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
            }
            if (PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift2Finish == 0)
            {
                gift2.gameObject.SetActive(true);
                noviceContentText2.text = 15000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
            }
            if (PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift3Finish == 0)
            {
                gift3.gameObject.SetActive(true);
                noviceContentText3.text = 50000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
            }
            // The equipment line is appended to all three labels, including those whose gift stays
            // hidden.
            if (!SDGameManager.Instance.DEBUG_HIDE_EQUIP)
            {
                noviceContentText1.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
                noviceContentText2.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
                noviceContentText3.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
            }
        }
    }

    /// <summary>
    /// Shows the first newbie gift, in order 1, 2, 3, that has been shown but not finished, and
    /// starts its 24-hour countdown. remainT is 86400 minus the seconds since the saved start time:
    /// a gift started 20 hours ago gets 86400 − 72000 = 14400, which Update draws as 04:00:00. This
    /// also overwrites giftType and noviceGoldNum with the selected gift's values.
    /// </summary>
    public void refreshNoviceGiftState()
    {
        if (noviceGift == null)
        {
            return;
        }
        if (SDGameManager.Instance.DEBUG_SHOW_GIFT)
        {
            noviceGift.gameObject.SetActive(false);
            return;
        }
        // Both times start as now; NoviceGiftStartTTime is then replaced by the parsed start
        // stamp.
        DateTime currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        DateTime NoviceGiftStartTTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        // Everything is reset first, so when no gift qualifies the panel stays hidden and no
        // countdown runs.
        remainT = -1;
        if (cdTimeText != null)
        {
            cdTimeText.text = string.Empty;
        }
        noviceGift.gameObject.SetActive(false);
        noviceContentText.text = string.Empty;

        if (novicePriceText != null)
        {
            novicePriceText.text = SDGameManager.T("RMB3");
        }
        if (PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift1Finish == 0 && PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift1Showed == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType1;
            // Gift 1 pays 5000 coins, gift 2 15000 and gift 3 50000. buyNoviceGiftN,
            // refreshThreeNoviceGiftState and purchaseNoviceGiftSuccess repeat these amounts, so a
            // change must be made in every place.
            noviceGoldNum = 5000;
            noviceGiftImg.sprite = noviceGiftSps[0];
            //获取开始时间
            string startTimeStr = PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift1StartTTime;
            // The stored start time is a yyyyMMddHHmmss stamp parsed with the current culture.
            // When parsing fails, TryParseExact sets the out value to default(DateTime).
            DateTime.TryParseExact(startTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out NoviceGiftStartTTime);
            //获取自动逻辑与开始时间的差值
            TimeSpan timeDistance = currentTime.Subtract(NoviceGiftStartTTime);
            //显示倒计时差值
            remainT = 24 * 60 * 60 - (int)timeDistance.TotalSeconds;
            noviceContentText.text = noviceGoldNum + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
        }
        else if (PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift2Finish == 0 && PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift2Showed == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType2;
            noviceGoldNum = 15000;
            noviceGiftImg.sprite = noviceGiftSps[1];
            string startTimeStr = PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift2StartTTime;
            DateTime.TryParseExact(startTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out NoviceGiftStartTTime);
            TimeSpan timeDistance = currentTime.Subtract(NoviceGiftStartTTime);
            remainT = 24 * 60 * 60 - (int)timeDistance.TotalSeconds;
            noviceContentText.text = noviceGoldNum + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
        }
        else if (PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift3Finish == 0 && PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift3Showed == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType3;
            noviceGoldNum = 50000;
            noviceGiftImg.sprite = noviceGiftSps[2];
            string startTimeStr = PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift3StartTTime;
            DateTime.TryParseExact(startTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out NoviceGiftStartTTime);
            TimeSpan timeDistance = currentTime.Subtract(NoviceGiftStartTTime);
            remainT = 24 * 60 * 60 - (int)timeDistance.TotalSeconds;
            noviceContentText.text = noviceGoldNum + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
        }
        // The equipment line is appended even when no gift was selected and the text was cleared
        // above.
        if (!SDGameManager.Instance.DEBUG_HIDE_EQUIP && noviceContentText != null)
        {
            noviceContentText.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
        }
    }

    public void exchangeFor1000Coin()
    {
        exchangeForCoin(10, gem10coinNum);
    }

    public void exchangeFor10000Coin()
    {
        exchangeForCoin(100, gem100coinNum);
    }

    public void exchangeFor100000Coin()
    {
        exchangeForCoin(1000, gem1000coinNum);
    }

    /// <summary>
    /// Spends the diamonds only when the balance covers them, then grants the coins with a reward
    /// popout. With too few diamonds nothing changes and a message is shown instead.
    /// </summary>
    public void exchangeForCoin(int gem, int coin)
    {
        int needNum = gem;
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= needNum)
        {
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-needNum);
            getCoin(coin);
        }
        else
        {
            string msg = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    /// <summary>
    /// Unpauses the game before fading the panel out. It then re-evaluates both red dots and the
    /// charge gift, since purchases made on this screen change the data they show.
    /// </summary>
    public void closeBtnTapped()
    {
        SDGameManager.Instance.isGamePaused = false;
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        if (redDotController != null)
        {
            redDotController.CheckRedDot();
        }
        if (rebateReddot != null)
        {
            rebateReddot.CheckRedDot();
        }
        if (chargeGift != null)
        {
            chargeGift.initChargeGiftState();
        }
    }

    public void resumeBtnTapped()
    {
        resumeSubscirbe();
    }

    /// <summary>
    /// Shows the loading panel and asks ExternalManager to restore earlier transactions. The panel
    /// hides itself after 5 seconds even if no result arrives.
    /// </summary>
    public void resumeSubscirbe()
    {
        showLoading();
        externalManager.RestoreTransaction();
    }

    public void showLoading()
    {
        loadingPanel.gameObject.SetActive(true);
        // Invoke calls hideLoading by its string name after 5 seconds, so renaming hideLoading
        // would silently stop this timeout.
        Invoke("hideLoading", 5f);
    }

    public void hideLoading()
    {
        // The timed call can run after the panel object was destroyed; Unity's null comparison
        // covers that case.
        if (loadingPanel != null)
        {
            loadingPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does the same as resumeSuccess without the popout: it enables the speed-3 mode flag,
    /// refreshes the home scene's subscription display and rebuilds the weekly reward.
    /// </summary>
    public void resumeSuccessNoMsg()
    {
        PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = true;
        if (homeScene)
        {
            homeScene.refreshUserSubscribeState();
        }
        weeklyReward.initWeeklyReward();
    }

    public void resumeSuccess()
    {
        PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = true;
        // The 20 fills the placeholder in the translated message.
        string msg = string.Format(SDGameManager.T("ResumeSuccess"), 20);
        SLPopoutController.CreatePopoutMessage(msg, 901, null);
        if (homeScene)
        {
            homeScene.refreshUserSubscribeState();
        }
        weeklyReward.initWeeklyReward();
    }

    /// <summary>
    /// Subscribers get a popout whose confirm only writes a log line. Everyone else gets a purchase
    /// prompt whose confirm calls purchaseVip.
    /// </summary>
    public void VIPBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
        {
            string msg = SDGameManager.T("Purchased");

            SLPopoutController.CreateVipStorePurchasePopoutAlert(string.Empty, msg, 901,
                true,
                SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType)
            {
                if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    Debug.Log("Robin==SubscibedUser");
                }
            }
                                          , "Windows/PopoutVipStorePurchaseConfirmCon");
        }
        else
        {
            string msg = SDGameManager.T("PurchaseMonthCard");
            SLPopoutController.CreateVipStorePurchasePopoutAlert(string.Empty, msg, 901,
                true,
                SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType)
            {
                if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    purchaseVip();
                }
            }
                                          , "Windows/PopoutVipStorePurchaseConfirmCon");
        }
    }

    /// <summary>
    /// While RTTimeManager.flag is false, shows its message and starts no purchase. The same gate
    /// guards the knight, double-coin, fund and summon products.
    /// </summary>
    public void purchaseVip()
    {
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
            return;
        }
        purchaser.BuyProductID(SDConstants.product_gp_14);
    }

    /// <summary>
    /// Marks the subscription active and saves the purchase time first, so both are already stored
    /// when the home scene runs checkUserSubscribeState.
    /// </summary>
    public void purchaseVipSuccess()
    {
        PersistentSingleton<SDDataManager>.Instance.SetSubscibeState(true);
        PersistentSingleton<SDDataManager>.Instance.saveSubscribeBuyTime();
        string msg = string.Format(SDGameManager.T("PurchaseSuccess"), 20);
        SLPopoutController.CreatePopoutMessage(msg, 901, null);
        if (homeScene)
        {
            homeScene.checkUserSubscribeState();
        }
    }

    public void purchaseIOSVipMonthCard()
    {
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
            return;
        }
    }

    public void purchaseIOSVipMonthCardSuccess()
    {
    }

    /// <summary>
    /// Shows the reward popout and then adds the coins, using the same amount for both.
    /// </summary>
    public void getCoin(int num)
    {
        string rewardContent = "<color=#FFFFFF>①</color>" + num;
        SLPopoutController.CreateCoinRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), rewardContent, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
            null
                                                , "Windows/PopoutCoinRewardConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.AddCoin(num);
    }

    /// <summary>
    /// Each diamond grant also adds the same number of ad tickets, so a 120-diamond grant raises
    /// both counts by 120; the ticket label is then redrawn.
    /// </summary>
    public void getGem(int num)
    {
        Debug.Log("robin==get Gem:" + num);
        string rewardContent = "<color=#FFFFFF>②</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), rewardContent, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
            null
                                                , "Windows/PopoutGemRewardConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(num);
        refreshAdsTicketsNum();
    }

    /// <summary>
    /// Logs the tap with Umeng and starts the store purchase; the diamonds are granted only in
    /// buyGem50Success.
    /// </summary>
    public void buyGem50()
    {
        Umeng.Analytics.Event("BuyClick", "Gem50");
        purchaser.BuyProductID(SDConstants.product_gp_1);
    }

    /// <summary>
    /// firstTimeChargeStates[0] records whether this pack's first-purchase bonus is used up. The
    /// first success pays 120 diamonds and sets the slot to 1; later successes pay 68. The second
    /// tab is refreshed so the bonus display updates.
    /// </summary>
    public void buyGem50Success()
    {
        Debug.Log("robin buyGem50Success");
        hideLoading();
        // Reports the payment amount and the diamond count to Umeng analytics.
        Umeng.GA.Pay(6f, GA.PaySource.Paypal, 50);
        Umeng.Analytics.Event("BuySuccess", "Gem50");
        if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[0] == 0)
        {
            getGem(120);
            PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[0] = 1;
            refreshStoreTab2Items();
        }
        else
        {
            getGem(68);
        }
    }

    public void buyGem300()
    {
        Umeng.Analytics.Event("BuyClick", "Gem300");
        purchaser.BuyProductID(SDConstants.product_gp_2);
    }

    /// <summary>
    /// Uses slot 1 of firstTimeChargeStates: 600 diamonds the first time, 338 afterwards.
    /// </summary>
    public void buyGem300Success()
    {
        Debug.Log("robin buyGem300Success");
        hideLoading();
        Umeng.GA.Pay(30f, GA.PaySource.Paypal, 300);
        Umeng.Analytics.Event("BuySuccess", "Gem300");
        if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[1] == 0)
        {
            getGem(600);
            PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[1] = 1;
            refreshStoreTab2Items();
        }
        else
        {
            getGem(338);
        }
    }

    public void buyGem800()
    {
        Umeng.Analytics.Event("BuyClick", "Gem800");
        purchaser.BuyProductID(SDConstants.product_gp_3);
    }

    /// <summary>
    /// This pack has no first-purchase slot and always pays 800 diamonds.
    /// </summary>
    public void buyGem800Success()
    {
        Debug.Log("robin buyGem800Success");
        Umeng.GA.Pay(60f, GA.PaySource.Paypal, 800);
        Umeng.Analytics.Event("BuySuccess", "Gem800");
        hideLoading();
        getGem(800);
    }

    public void buyGem68()
    {
        Umeng.Analytics.Event("BuyClick", "Gem68");
        purchaser.BuyProductID(SDConstants.product_gp_9);
    }

    /// <summary>
    /// Uses slot 2: the first purchase pays 680 × 2 = 1360 diamonds, later ones 808.
    /// </summary>
    public void buyGem68Success()
    {
        Debug.Log("robin buyGem68Success");
        hideLoading();
        Umeng.GA.Pay(68f, GA.PaySource.Paypal, 680);
        Umeng.Analytics.Event("BuySuccess", "Gem68");
        if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[2] == 0)
        {
            getGem(680 * 2);
            PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[2] = 1;
            refreshStoreTab2Items();
        }
        else
        {
            getGem(808);
        }
    }

    public void buyGem98()
    {
        Umeng.Analytics.Event("BuyClick", "Gem98");
        purchaser.BuyProductID(SDConstants.product_gp_10);
    }

    /// <summary>
    /// Uses slot 3: 980 × 2 = 1960 diamonds the first time, then 1148.
    /// </summary>
    public void buyGem98Success()
    {
        Debug.Log("robin buyGem98Success");
        hideLoading();
        Umeng.GA.Pay(98f, GA.PaySource.Paypal, 980);
        Umeng.Analytics.Event("BuySuccess", "Gem98");
        if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[3] == 0)
        {
            getGem(980 * 2);
            PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[3] = 1;
            refreshStoreTab2Items();
        }
        else
        {
            getGem(1148);
        }
    }

    public void buyGem328()
    {
        Umeng.Analytics.Event("BuyClick", "Gem328");
        purchaser.BuyProductID(SDConstants.product_gp_11);
    }

    /// <summary>
    /// Uses slot 4: 3280 × 2 = 6560 diamonds the first time, then 3868.
    /// </summary>
    public void buyGem328Success()
    {
        Debug.Log("robin buyGem328Success");
        hideLoading();
        Umeng.GA.Pay(328, GA.PaySource.Paypal, 3280);
        Umeng.Analytics.Event("BuySuccess", "Gem328");
        if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[4] == 0)
        {
            getGem(3280 * 2);
            PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[4] = 1;
            refreshStoreTab2Items();
        }
        else
        {
            getGem(3868);
        }
    }

    public void buyGem648()
    {
        Umeng.Analytics.Event("BuyClick", "Gem648");
        purchaser.BuyProductID(SDConstants.product_gp_12);
    }

    /// <summary>
    /// Uses slot 5: 6480 × 2 = 12960 diamonds the first time, then 7768.
    /// </summary>
    public void buyGem648Success()
    {
        Debug.Log("robin buyGem648Success");
        hideLoading();
        Umeng.GA.Pay(648, GA.PaySource.Paypal, 6480);
        Umeng.Analytics.Event("BuySuccess", "Gem648");
        if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[5] == 0)
        {
            getGem(6480 * 2);
            PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates[5] = 1;
            refreshStoreTab2Items();
        }
        else
        {
            getGem(7768);
        }
    }

    /// <summary>
    /// Checks guild space before the time gate, so a full guild is reported first; either check
    /// stops the purchase.
    /// </summary>
    public void buyStar5Knight()
    {
        if (!PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
        {
            string msg = SDGameManager.T("GuildFull");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
            return;
        }
        Umeng.Analytics.Event("BuyClick", "Star5");
        purchaser.BuyProductID(SDConstants.product_gp_13);
    }

    /// <summary>
    /// Stamps today as the last star-5 purchase, grants the knight through weeklyReward and
    /// refreshes specialHire. Nothing is granted when weeklyReward is null.
    /// </summary>
    public void buyStar5KnightSuccess()
    {
        Debug.Log("robin buyStar5KnightSuccess");
        hideLoading();
        Umeng.GA.Pay(2, GA.PaySource.Paypal, 5);
        Umeng.Analytics.Event("BuySuccess", "Star5");
        if (weeklyReward != null)
        {
            if (weeklyReward.gameObject.activeSelf)
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.lastBuyStar5Time = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
                weeklyReward.getKnightStar5();
                specialHire.refreshState();
            }
            else
            {
                // An inactive weeklyReward is activated but scaled to zero with zero height, so
                // getKnightStar5 runs on an active object while nothing appears on screen.
                weeklyReward.gameObject.SetActive(true);
                weeklyReward.transform.localScale = new Vector3(0,0,0);
                weeklyReward.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(513, 0);
                PersistentSingleton<SDDataManager>.Instance.settingData.lastBuyStar5Time = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
                weeklyReward.getKnightStar5();

                specialHire.refreshState();
            }
        }
    }

    public void buyDoubleCoin()
    {
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
            return;
        }
        Umeng.Analytics.Event("BuyClick", "DoubleCoin");
        purchaser.BuyProductID(SDConstants.product_gp_5);
    }

    /// <summary>
    /// Credits the double-coin purchase through the Google Play panel. When that field is unset,
    /// the panel is looked up on this object or its parents instead.
    /// </summary>
    public void buyDoubleCoinSuccess()
    {
        Debug.Log("robin buyDoubleCoinSuccess");
        Umeng.GA.Pay(6, GA.PaySource.Paypal, 2);
        Umeng.Analytics.Event("BuySuccess", "DoubleCoin");
        if (doubleCoinPanelGP == null)
        {
            Debug.Log("robin doubleCoinPanelGP 为空");
            doubleCoinPanelGP = gameObject.GetComponentInParent<RTDoubleCoinPanel>();
        }
        doubleCoinPanelGP.buyDoubleCoinSuccess();
        if (rebateReddot != null)
        {
            rebateReddot.CheckRedDot();
        }
    }

    public void buyFond()
    {
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
            return;
        }
        Umeng.Analytics.Event("BuyClick", "Fond");
        purchaser.BuyProductID(SDConstants.product_gp_6);
    }

    /// <summary>
    /// The fund itself is granted by signUpPanel; this handler only reports the payment and
    /// refreshes the rebate red dot.
    /// </summary>
    public void buyFondSuccess()
    {
        Debug.Log("robin buyFondSuccess");
        Umeng.GA.Pay(98, GA.PaySource.Paypal, 2);
        Umeng.Analytics.Event("BuySuccess", "Fond");
        if (signUpPanel != null)
        {
            signUpPanel.buyFondSuccess();
        }
        if (rebateReddot != null)
        {
            rebateReddot.CheckRedDot();
        }
    }

    /// <summary>
    /// Rejects the purchase in three cases: today's count has reached 3, any of handheld, armor or
    /// stone storage is full, or potion storage is full when checked with argument 2. Each
    /// rejection shows a message and starts nothing.
    /// </summary>
    public void buySummon()
    {
        if (!PersistentSingleton<RTTimeManager>.Instance.flag)
        {
            PersistentSingleton<RTTimeManager>.Instance.popMsg();
            return;
        }
        if (PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonNum >= 3)
        {
            string msg = SDGameManager.T("SummonDone");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        if (PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false)
             || PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false)
             || PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(false)
             || PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(2))
        {
            string msg = SDGameManager.T("Inventory_Full_Buy");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        Umeng.Analytics.Event("BuyClick", "Summon");
        purchaser.BuyProductID(SDConstants.product_gp_7);
    }

    /// <summary>
    /// Counts the summon toward today's limit of 3 before summonPanel grants it, then redraws the
    /// counter.
    /// </summary>
    public void buySummonSuccess()
    {
        Debug.Log("robin buySummonSuccess");
        Umeng.GA.Pay(6, GA.PaySource.Paypal, 2);
        Umeng.Analytics.Event("BuySuccess", "Summon");
        PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonNum++;
        if (summonTimesText != null)
        {
            summonTimesText.text = SDGameManager.T("doubleCoinTimesLeft_2") + PersistentSingleton<SDDataManager>.Instance.settingData.lastBuySummonNum + "/3";
        }
        if (summonPanel != null)
        {
            summonPanel.summonSuccess();
        }
    }


    /// <summary>
    /// Keeps the coin amount for the confirmation popout and starts the purchase only when the
    /// player confirms. giftType must already be set, by refreshNoviceGiftState or a buyNoviceGiftN
    /// method, because the success handler reads it.
    /// </summary>
    public void buyNoviceGift()
    {
        Umeng.Analytics.Event("BuyClick", "NewbiePackage");
        currNoviceGoldNum = noviceGoldNum;
        SLPopoutController.CreateNoviceGiftPurchasePopoutAlert(SDGameManager.T("NOVICE_GIFT_TITLE"), "X" + currNoviceGoldNum, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType)
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                purchaser.BuyProductID(SDConstants.product_gp_4);
            }
        }
                                          , "Windows/PopoutNoviceGiftPurchaseConfirmCon");
    }

    /// <summary>
    /// Used by the three-gift layout: sets gift 1's amount and type before opening the shared
    /// confirmation.
    /// </summary>
    public void buyNoviceGift1()
    {
        noviceGoldNum = 5000;
        giftType = SDConstants.NovinceGiftType.NovinceGiftType1;
        buyNoviceGift();
    }

    public void buyNoviceGift2()
    {
        noviceGoldNum = 15000;
        giftType = SDConstants.NovinceGiftType.NovinceGiftType2;
        buyNoviceGift();
    }

    public void buyNoviceGift3()
    {
        noviceGoldNum = 50000;
        giftType = SDConstants.NovinceGiftType.NovinceGiftType3;
        buyNoviceGift();
    }

    /// <summary>
    /// Blocks the purchase when potion storage is full, because the daily gift always adds a
    /// potion. Otherwise the player must confirm before the purchase starts.
    /// </summary>
    public void buyDailyNoviceGift()
    {
        if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(1))
        {
            string msg = SDGameManager.T("Inventory_Full_Buy");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        Umeng.Analytics.Event("BuyClick", "NewbiePackage");
        currNoviceGoldNum = 10000;
        SLPopoutController.CreateDailyNoviceGiftPurchasePopoutAlert(SDGameManager.T("NOVICE_GIFT_TITLE"), "X" + currNoviceGoldNum, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType)
            {
                if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    purchaser.BuyProductID(SDConstants.product_gp_8);
                }
            }
                                              , "Windows/PopoutDailyNoviceGiftPurchaseConfirmCon");
    }

    /// <summary>
    /// Grants the daily gift: one random stone from getRandomPermanentStoneId, 10000 coins, 20
    /// diamonds and 20 ad tickets. It then stores today's stamp, so refreshDailyNewbiePackage
    /// disables the button until the day changes.
    /// </summary>
    public void purchaseDailyNoviceGiftSuccess()
    {
        Debug.Log("robin== Purchase Newbie Package Success");
        Umeng.Analytics.Event("BuySuccess", "NewbiePackage");
        hideLoading();
        int goodId = getRandomPermanentStoneId();
        string goodIcon = string.Empty;
        string goodName = string.Empty;
        // Looks up the stone's icon and name in the potion table, comparing ids as strings. If no
        // row matches, both stay empty and the popout shows no icon or name, but the potion is
        // still added.
        List<Dictionary<string, string>> lines = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < lines.Count; i++)
        {
            Dictionary<string, string> dict = lines[i];
            if (dict["id"] == goodId.ToString())
            {
                goodName = SDGameManager.T("POTION_NAME_" + goodId);
                goodIcon = dict["image"];
                break;
            }
        }
        PersistentSingleton<SDDataManager>.Instance.addPotion(goodId, false, 1);
        Debug.Log("robin== currNoviceGoldNum" + currNoviceGoldNum);

        // Reassigned to 10000 so the popout and the credit always use the fixed daily amount.
        currNoviceGoldNum = 10000;
        SLPopoutController.CreateDailyNoviceGiftBuySuccessPopoutAlert(1, 20, goodIcon, goodName, SDGameManager.T("YouGot"), "X" + currNoviceGoldNum, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null
                                                , "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.AddCoin(currNoviceGoldNum);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(20);
        PersistentSingleton<SDDataManager>.Instance.settingData.lastGetDailyGiftTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(20);
        refreshAdsTicketsNum();
        refreshDailyNewbiePackage();
    }

    /// <summary>
    /// Builds a pool in which each index i contributes distribution[i] copies of 10078 + i, then
    /// draws one entry uniformly. With weights 5, 0, 0 repeated, only 10078, 10081, 10084 and 10087
    /// appear, five copies each, so each has a 1 in 4 chance.
    /// </summary>
    public int getRandomPermanentStoneId()
    {
        int id = 0;
        List<int> randomPool = new List<int>();
        List<int> distribution = new List<int>() {
            5,0,0,//1
            5,0,0,//2
            5,0,0,//3
            5,0,0 //4
        };

        for (int i = 0; i < 12; i++)
        {
            for (int j = 0; j < distribution[i]; j++)
            {
                randomPool.Add(10078 + i);
            }
        }
        // Random.Range with integer bounds excludes the upper bound, so the index always falls
        // inside the pool.
        id = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
        return id;
    }

    /// <summary>
    /// Explains the ticket rules in a plain message popout; the ShanJi channel uses its own text.
    /// </summary>
    public void createTicketInfoPopout()
    {
        string msg = SDGameManager.T("TICKET_NO_ADS");
        if (PersistentSingleton<SDGameManager>.Instance.channelType== SDConstants.ChannelType.SHANJI)
        {
            msg = SDGameManager.T("TICKET_NO_ADS_2");
        }
        SLPopoutController.CreatePopoutAlert(string.Empty, msg, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
            null
                                               , string.Empty);
    }

    /// <summary>
    /// Grants a newbie gift after payment. The equipment kind depends on storage space: handheld
    /// unless handheld storage is full, then armor unless that is full, otherwise stone. The item
    /// comes from getEquipGoodId, and its display data and level come from the same table; it is
    /// added only when DEBUG_HIDE_EQUIP is off. Coins follow giftType, plus 20 diamonds and 20
    /// tickets.
    /// </summary>
    public void purchaseNoviceGiftSuccess()
    {
        Debug.Log("robin== Purchase Newbie Package Success");
        Umeng.Analytics.Event("BuySuccess", "NewbiePackage");
        hideLoading();
        SDConstants.BonusType bonusType = SDConstants.BonusType.Handheld;
        int id = 0;
        bool handheldFlag = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false);
        string fileKey = string.Empty;
        if (!handheldFlag)
        {
            fileKey = "handheld";
        }
        else
        {
            bool armorFlag = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false);
            if (!armorFlag)
            {
                bonusType = SDConstants.BonusType.Armor;
                fileKey = "armor";
            }
            else
            {
                bonusType = SDConstants.BonusType.Stone;
                fileKey = "stone";
            }
        }
        id = getEquipGoodId(fileKey);
        string goodIcon = string.Empty;
        string goodName = string.Empty;
        int goodLevel = 0;
        int goodEquipType = 0;
        List<Dictionary<string, string>> lines = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileKey);
        for (int i = 0; i < lines.Count; i++)
        {
            Dictionary<string, string> dict = lines[i];
            // Ids are compared as integers here, while getEquipType compares them as strings.
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]) == id)
            {
                goodName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dict["name"]);
                goodIcon = dict["image"];
                goodLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["level"]);
                goodEquipType = getEquipType(fileKey, id);
                break;
            }
        }
        //隐藏《神器》
        if (!SDGameManager.Instance.DEBUG_HIDE_EQUIP)
        {
            if (bonusType == SDConstants.BonusType.Handheld)
            {
                PersistentSingleton<SDDataManager>.Instance.addHandheld(id, goodLevel, 0, goodEquipType);
            }
            else if (bonusType == SDConstants.BonusType.Armor)
            {
                PersistentSingleton<SDDataManager>.Instance.addArmor(id, goodLevel, 0, goodEquipType);
            }
            else if (bonusType == SDConstants.BonusType.Stone)
            {
                PersistentSingleton<SDDataManager>.Instance.addStone(id, goodLevel, 0, goodEquipType);
            }
        }
        Debug.Log("robin== currNoviceGoldNum" + currNoviceGoldNum);
        // The coin amount is taken from giftType, not from the value shown when the purchase was
        // confirmed.
        if (giftType == SDConstants.NovinceGiftType.NovinceGiftType1)
        {
            currNoviceGoldNum = 5000;
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType2)
        {
            currNoviceGoldNum = 15000;
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType3)
        {
            currNoviceGoldNum = 50000;
        }
        SLPopoutController.CreateNoviceGiftBuySuccessPopoutAlert(goodIcon, goodName, SDGameManager.T("YouGot"), "X" + currNoviceGoldNum, 901,
            true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null
                                                , "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.AddCoin(currNoviceGoldNum);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(20);
        // Setting the finish flag stops this gift from being offered again in either layout.
        if (giftType == SDConstants.NovinceGiftType.NovinceGiftType1)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift1Finish = 1;
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType2)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift2Finish = 1;
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType3)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.NoviceGift3Finish = 1;
        }
        // Stops the countdown at once; refreshNoviceGiftState below may start the next gift's
        // countdown.
        remainT = -1;
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(20);
        refreshAdsTicketsNum();
        if (noviceGift != null)
        {
            Debug.Log("robin noviceGift != null");
            noviceGift.gameObject.SetActive(false);
        }
        // The gift states are recomputed here only when a red-dot controller is attached.
        if (redDotController != null)
        {
            Debug.Log("robin redDotController != null");
            redDotController.CheckRedDot();
            refreshNoviceGiftState();
            refreshThreeNoviceGiftState();
        }
    }

    /// <summary>
    /// Picks a random item id from the given table among rows of one rarity, skipping the row with
    /// id 9999. The probability arguments put all weight on the last position. At least one row
    /// must match, because the draw indexes into the filtered list.
    /// </summary>
    public int getEquipGoodId(string fileName)
    {
        int goodId = 0;
        List<Dictionary<string, string>> lines = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        List<Dictionary<string, string>> targetArray = new List<Dictionary<string, string>>();
        int currlevel = SDGameManager.Instance.currentLevel;
        int rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.0f, 0.0f, 0.0f, 0.0f, 1.0f);
        for (int i = 0; i < lines.Count; i++)
        {
            Dictionary<string, string> dict = lines[i];
            if (dict["id"] != "9999" && dict["rarity"] == rarity.ToString())
            {
                targetArray.Add(dict);
            }
        }
        int randIdx = UnityEngine.Random.Range(0, targetArray.Count);
        goodId = PersistentSingleton<SDDataManager>.Instance.getInteger(targetArray[randIdx]["id"]);
        return goodId;
    }

    /// <summary>
    /// Scans the whole table without stopping, so if several rows share the id, the last one
    /// decides. The type string is converted by the SDDataManager lookup for that table. Returns 0
    /// when no row matches or when the table name is not armor, handheld or stone.
    /// </summary>
    public int getEquipType(string fileName, int id)
    {
        int equipType = 0;
        List<Dictionary<string, string>> lines = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        for (int i = 0; i < lines.Count; i++)
        {
            Dictionary<string, string> dict = lines[i];
            if (dict["id"] == id.ToString())
            {
                if (fileName == "armor")
                {
                    equipType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dict["type"]);
                }
                else if (fileName == "handheld")
                {
                    equipType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dict["type"]);
                }
                else if (fileName == "stone")
                {
                    equipType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dict["type"]);
                }
            }
        }
        return equipType;
    }

    // Update is called once per frame
    void Update()
    {
        // Clears the ShanJi fetch flag before replaying, so each completed fetch sends its
        // uncompleted orders through shopListener.PaySuccess only once.
        if (PersistentSingleton<RTShanJiPay>.Instance.flagAllOrderFetchSuccess)
        {
            PersistentSingleton<RTShanJiPay>.Instance.flagAllOrderFetchSuccess = false;
            if (PersistentSingleton<RTShanJiPay>.Instance.uncompleteOrderIds != null)
            {
                for (int i = 0; i < PersistentSingleton<RTShanJiPay>.Instance.uncompleteOrderIds.Count; i++)
                {
                    shopListener.PaySuccess(PersistentSingleton<RTShanJiPay>.Instance.uncompleteOrderIds[i]);
                }
            }

        }
        // A flagged novice-gift purchase is applied here, and the countdown skips that frame.
        if (isNoviceGiftPurchased)
        {
            isNoviceGiftPurchased = false;
            purchaseNoviceGiftSuccess();
        }
        else//显示倒计时数字
        {
            // A negative remainT means no countdown is running.
            if (remainT < 0)
            {
                return;
            }
            remainT -= Time.deltaTime;
            // Splits the whole seconds into hours, minutes and seconds, each padded to two digits.
            // For example, 3725.4 seconds gives 1, 2 and 5, drawn as 01:02:05.
            int h = (int)remainT / 3600;
            int m = ((int)remainT % 3600) / 60;
            int s = (int)remainT % 60;
            string cdStr = (h < 10 ? "0" : "") + h + ":" + (m < 10 ? "0" : "") + m + ":" + (s < 10 ? "0" : "") + s;
            if (cdTimeText != null)
            {
                cdTimeText.text = cdStr;
            }
            // When time runs out, both gift layouts are recomputed. refreshNoviceGiftState then
            // sets remainT again; the value is negative once the gift's 24 hours have passed,
            // which stops this ticking.
            if (remainT <= 0)
            {
                refreshNoviceGiftState();
                refreshThreeNoviceGiftState();
            }
        }
    }
}
