/*
 * Runs the shop panel: it works out how many coins each diamond exchange pays and shows them,
 * refreshes store prices, the ads ticket count and the novice gift offers, and passes purchase
 * clicks to the purchaser. Purchase and restore results return through the Success methods, which
 * log analytics events, hide the loading overlay and credit coins, diamonds, tickets or a bonus
 * equipment item through the shared data manager. Novice gift state is split between per-gift
 * PlayerPrefs keys and the giftType, noviceGoldNum and remainT fields; refreshNoviceGiftState sets
 * these fields and Update counts remainT down each frame. initInPurchaseStore must run before the
 * exchange buttons are used, because it fills in the coin amounts they pay out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class RTPurchasePanel : MonoBehaviour
{
    #region 重载充值界面的data
    public Text gem10ChangeCoinNum;
    public Text gem100ChangeCoinNum;
    public Text gem1000ChangeCoinNum;
    /// <summary>
    /// Coin payouts for the three exchange tiers. They stay zero until initInPurchaseStore fills
    /// them, so an exchange made before that costs diamonds but grants zero coins.
    /// </summary>
    int gem10coinNum;
    int gem100coinNum;
    int gem1000coinNum;
    public SDHomeScene homeScene;
    public Transform noviceGift;               //新手礼包
    public Image noviceGiftImg;                //新手礼包图片
    public Sprite[] noviceGiftSps;             //新手礼包图片集
    /// <summary>
    /// Seconds left on the active novice gift offer. Any negative value means there is no
    /// countdown, and Update then skips the timer.
    /// </summary>
    public float remainT;
    public Text cdTimeText;
    public Text noviceContentText;
    public Text novicePriceText;
    public int noviceGoldNum;                  //新手礼包金币数量
    /// <summary>
    /// The current novice gift. IEGetNetPrices uses it to pick a price slot, and
    /// purchaseNoviceGiftSuccess uses it to pick the coin amount and the PlayerPrefs finish key.
    /// </summary>
    public SDConstants.NovinceGiftType giftType;
    /// <summary>
    /// Coins granted by the pending novice gift. It is copied from noviceGoldNum when the buy
    /// popout opens and set again from giftType on success.
    /// </summary>
    public int currNoviceGoldNum;
    public RTBasicRedDotController redDotController;
    public Transform gift1;
    public Transform gift2;
    public Transform gift3;
    public Text noviceContentText1;
    public Text noviceContentText2;
    public Text noviceContentText3;
    public Text ticketContentText;             //tickectPanel
    public Purchaser purchaser;
    public ExternalManager externalManager;
    public RTIPAManager ipaManager;
    public Text vipText;
    public RTRewardWeekly weeklyReward;
    public Transform loadingPanel;
    public ShopListener shopListener;
    /// <summary>
    /// Price labels indexed by shop product slot. Slot 3 also shows the subscription state.
    /// </summary>
    public Text[] priceTexts;
    public RTSingleAds[] singleAds;
    public RTDoubleCoinPanel doubleCoinPanelIOS;
    public RTDoubleCoinPanel doubleCoinPanelGP;
    public RTDoubleCoinPanel doubleCoinPanelOfficial;

    public RTDoubleCoinPanel doubleCoinPanelAdsOnly;
    #endregion
    // Use this for initialization
    void Start()
    {
    }
    public void initInPurchaseStore()
    {
        // Each tier's base amount is scaled by the gold bonus percentage, rounded, then multiplied
        // by the double-coin ratio. Example: with goldPerc 20 and ratio 2, the 10-diamond tier
        // gives round(50000 × 1.2) × 2 = 120000 coins.
        int doubleRatio = SDDataManager.Instance.getDoubleCoinRatio();
        int goldPerc = SDDataManager.Instance.getGoldPerc();
        gem10coinNum = Mathf.RoundToInt(50000 * (1 + goldPerc / 100f)) * doubleRatio;
        gem100coinNum = Mathf.RoundToInt(600000 * (1 + goldPerc / 100f)) * doubleRatio;
        gem1000coinNum = Mathf.RoundToInt(8000000 * (1 + goldPerc / 100f)) * doubleRatio;
        gem10ChangeCoinNum.text = "<color=#FFFFFF>①</color> x" + new Number(gem10coinNum) + "";
        gem100ChangeCoinNum.text = "<color=#FFFFFF>①</color> x" + new Number(gem100coinNum) + "";
        gem1000ChangeCoinNum.text = "<color=#FFFFFF>①</color> x" + new Number(gem1000coinNum) + "";
        refreshAdsTicketsNum();
        refreshNoviceGiftState();
        if (weeklyReward != null)
        {
            weeklyReward.initWeeklyReward();
        }

        // The single ad buttons are refreshed only on the ads-only channel.
        if (SDGameManager.Instance.channelType == SDConstants.ChannelType.ADSONLY)
        {
            refreshAdsBtnState();
        }
    }

    public void refreshAdsBtnState()
    {
        if (singleAds != null)
        {
            for (int i = 0; i < singleAds.Length; i++)
            {
                // Each ad entry is given its array position before it initialises, so the array
                // order decides which slot each entry serves.
                singleAds[i].index = i;
                singleAds[i].initAdsState();
            }
        }
    }
    public void refreshPrices()
    {
        StartCoroutine(IEGetNetPrices());
    }
    public IEnumerator IEGetNetPrices()
    {
        // Prices are read one second after the coroutine starts. Any slot whose price comes back
        // null keeps the text its label already has.
        yield return new WaitForSeconds(1f);
        // The novice gift price comes from slot 4 offset by the integer value of giftType. It
        // therefore follows whichever gift refreshNoviceGiftState or a buyNoviceGift method chose
        // last.
        if (shopListener.GetPrice(4 + (int)giftType) != null)
        {
            novicePriceText.text = shopListener.GetPrice(4 + (int)giftType);
        }
        for (int i = 0; i < priceTexts.Length; i++)
        {
            if (priceTexts[i] != null && shopListener.GetPrice(i) != null)
            {
                priceTexts[i].text = shopListener.GetPrice(i);
            }
        }
        // For subscribed users, slot 3 shows the subscribed text, or the purchased text when the
        // VIP month card is also active, at font size 16. Otherwise the font size goes back to 20
        // and the price fetched above stays.
        if (priceTexts[3] != null && SDDataManager.Instance.GetSubscibeState())
        {
            priceTexts[3].text = SDGameManager.T("SubscibedUser");
            if (SDDataManager.Instance.GetVIPMonthCardState())
            {
                priceTexts[3].text = SDGameManager.T("Purchased");
            }
            priceTexts[3].fontSize = 16;
        }
        else if (priceTexts[3] != null)
        {
            priceTexts[3].fontSize = 20;
        }
    }
    public void refreshAdsTicketsNum()
    {
        int ticketNum = SDDataManager.Instance.getAdsTicketsNum();
        if (ticketContentText != null)
        {
            // Shows the current ticket count, then an explanation line below it.
            ticketContentText.text = SDGameManager.T("CURR_TICKET_NUM") + ticketNum + "\n" + SDGameManager.T("TICKET_CAL");
        }
    }
    public void refreshThreeNoviceGiftState()
    {
        // Only gift1 is null-checked. The other two gift roots and their texts are used as if
        // assigned whenever gift1 is.
        if (gift1 == null ){ return; }
        // All three gifts are hidden first, then each one is shown again only while its finish key
        // is still 0, so a bought gift stays hidden. This three-gift layout fills in only when
        // DEBUG_SHOW_GIFT is on.
        gift1.gameObject.SetActive(false);
        gift2.gameObject.SetActive(false);
        gift3.gameObject.SetActive(false);
        if (SDGameManager.Instance.DEBUG_SHOW_GIFT)
        {
            if (PlayerPrefs.GetInt("NoviceGift1Finish", 0) == 0)
            {
                gift1.gameObject.SetActive(true);
                noviceContentText1.text = 5000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
            }
            if (PlayerPrefs.GetInt("NoviceGift2Finish", 0) == 0)
            {
                gift2.gameObject.SetActive(true);
                noviceContentText2.text = 15000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
            }
            if (PlayerPrefs.GetInt("NoviceGift3Finish", 0) == 0)
            {
                gift3.gameObject.SetActive(true);
                noviceContentText3.text = 50000 + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
            }
            // The equipment line is appended to all three texts, including those of hidden gifts.
            if (!SDGameManager.Instance.DEBUG_HIDE_EQUIP)
            {
                noviceContentText1.text += "\n" +SDGameManager.T("RANDOM_STAR5_EUQIP");
                noviceContentText2.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
                noviceContentText3.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
            }
            
        }
    }
    public void refreshNoviceGiftState()
    {
        if (noviceGift == null)
        {
            return;
        }
		// When the three-gift layout is active, the single gift entry is hidden and nothing else
		// here is updated.
		if (SDGameManager.Instance.DEBUG_SHOW_GIFT)
        {
            noviceGift.gameObject.SetActive(false);
            return;
        }
		
        // Both times start as the current time. startDateTime is then replaced by the parsed
        // record time of whichever gift qualifies.
        System.DateTime currDateTime = SDDataManager.Instance.getMyCurrTime();
        System.DateTime startDateTime = SDDataManager.Instance.getMyCurrTime();
        // These resets happen before a gift is chosen. If no gift qualifies, the entry stays
        // hidden, the countdown stays off and the default price text remains.
        remainT = -1f;
        if (cdTimeText != null)
        {
            cdTimeText.text = string.Empty;
        }
        noviceGift.gameObject.SetActive(false);
        noviceContentText.text = string.Empty;
        if (novicePriceText != null) { novicePriceText.text = SDGameManager.T("RMB3"); }
        // Gifts are checked in the order 1, 2, 3. The first one that is unfinished and whose
        // Showed key is 1 becomes the single offer, and the later ones wait until it finishes.
        if ( (PlayerPrefs.GetInt("NoviceGift1Finish", 0) == 0 && PlayerPrefs.GetInt("NoviceGift1Showed", 0) == 1) )
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType1;
            noviceGoldNum = 5000;
            noviceGiftImg.sprite = noviceGiftSps[0];
            string recordTime = PlayerPrefs.GetString("NoviceGift1StartTTime", "19700101000000");
            // The start time is stored as a yyyyMMddHHmmss string. If the key is missing, the
            // default string is parsed instead. If parsing fails, TryParseExact sets startDateTime
            // to DateTime.MinValue.
            System.DateTime.TryParseExact(recordTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startDateTime);
            System.TimeSpan timeTs = currDateTime.Subtract(startDateTime);
            // Each offer lasts 24 hours, so remainT is 86400 minus the seconds elapsed. Example: a
            // start 3600 s ago gives 82800, which Update shows as 23:00:00. Once more than a day
            // has passed, the value is negative and no countdown runs.
            remainT = 24 * 60 * 60 - (int)timeTs.TotalSeconds;
            noviceContentText.text = noviceGoldNum + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
        }
        else if (PlayerPrefs.GetInt("NoviceGift2Finish", 0) == 0 && PlayerPrefs.GetInt("NoviceGift2Showed", 0) == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType2;
            noviceGoldNum = 15000;
            noviceGiftImg.sprite = noviceGiftSps[1];
            string recordTime = PlayerPrefs.GetString("NoviceGift2StartTTime", "19700101000000");
            System.DateTime.TryParseExact(recordTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startDateTime);
            System.TimeSpan timeTs = currDateTime.Subtract(startDateTime);
            remainT = 24 * 60 * 60 - (int)timeTs.TotalSeconds;
            noviceContentText.text = noviceGoldNum + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
        }
        else if (PlayerPrefs.GetInt("NoviceGift3Finish", 0) == 0 && PlayerPrefs.GetInt("NoviceGift3Showed", 0) == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType3;
            noviceGoldNum = 50000;
            noviceGiftImg.sprite = noviceGiftSps[2];
            string recordTime = PlayerPrefs.GetString("NoviceGift3StartTTime", "19700101000000");
            System.DateTime.TryParseExact(recordTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startDateTime);
            System.TimeSpan timeTs = currDateTime.Subtract(startDateTime);
            remainT = 24 * 60 * 60 - (int)timeTs.TotalSeconds;
            noviceContentText.text = noviceGoldNum + " " + SDGameManager.T("Coins") + "\n20 " + SDGameManager.T("Diamonds");
        }
        // The equipment line is appended even when no gift qualified and the text was left empty.
        if (!SDGameManager.Instance.DEBUG_HIDE_EQUIP && noviceContentText != null)
        {
            noviceContentText.text += "\n" + SDGameManager.T("RANDOM_STAR5_EUQIP");
        }
    }
    //兑换金币
    public void exchangeFor1000Coin()
    {
        // Spends 10 diamonds for the first tier's coin amount, which initInPurchaseStore computes.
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

    public void exchangeForCoin(int gem, int coin)
    {
        int costGem = gem;
        // The balance must be at least the cost; an exact match is enough. Otherwise a
        // not-enough-diamonds popout appears and neither balance changes.
        if (SDDataManager.Instance.GetGem() >= costGem)
        {
            // Diamonds are deducted before the coins are granted.
            SDDataManager.Instance.ChangeGem(-costGem);
            getCoin(coin);
        }
        else
        { //钻石不够
            string msg = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    public void closeBtnTapped()
    {
        // Unpauses the game, fades the panel out, then rechecks the red dot if one is wired.
        SDGameManager.Instance.isGamePaused = false;
        UIEffectManager.Instance.hideAnimFadeOut(this.transform);
        if (redDotController != null)
        {
            redDotController.CheckRedDot();
        }
    }

    public void resumeBtnTapped()
    {
        resumeSubscirbe();
    }

    public void resumeSubscirbe()
    {
        showLoading();
        // The overlay shown just before this call hides itself after five seconds through
        // showLoading's Invoke, whatever the restore does.
        externalManager.RestoreTransaction();
    }

    public void showLoading()
    {
        loadingPanel.gameObject.SetActive(true);
        // Invoke looks the method up by its name string, so renaming hideLoading would silently
        // stop the timed hide.
        Invoke("hideLoading", 5f);
    }

    //加载中
    public void hideLoading()
    {
        if (loadingPanel != null)
        {
            loadingPanel.gameObject.SetActive(false);
        }
    }

    public void resumeSuccessNoMsg()
    {
		// A successful restore turns on speed-3 mode, refreshes the home scene's subscribe state
		// and re-initialises the weekly reward. Here weeklyReward is used without the null check
		// that initInPurchaseStore applies.
		SDDataManager.Instance.settingData.isSpeed3ModeEnabled = true;       
        if (homeScene)
        {
            homeScene.refreshUserSubscribeState();
        }
        weeklyReward.initWeeklyReward();
    }

    public void resumeSuccess()
    {       
		SDDataManager.Instance.settingData.isSpeed3ModeEnabled = true;       
		// Same steps as resumeSuccessNoMsg, plus a popout whose localized text is formatted with
		// the value 20.
		string resumeMsg = string.Format(SDGameManager.T("ResumeSuccess"), 20); 
        SLPopoutController.CreatePopoutMessage(resumeMsg, 901,null);
        if (homeScene)
        {
            homeScene.refreshUserSubscribeState();
        }
        weeklyReward.initWeeklyReward();
    }

    public void VIPBtnTapped()
    {
    }

    public void purchaseVip()
    {
    }

    public void purchaseVipSuccess()
    {
    }

    public void purchaseIOSVipMonthCard()
    {
    }

    public void purchaseIOSVipMonthCardSuccess()
    {
    }

    public void getCoin(int num)
    {
        string rewardMsg = "<color=#FFFFFF>①</color>" + num;
        // The coin reward popout is created before the coins are added to the data manager.
        SLPopoutController.CreateCoinRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), rewardMsg, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutCoinRewardConfirmCon");
        SDDataManager.Instance.AddCoin(num);
    }

    public void getGem(int num)
    {
        Debug.Log("devlog==get Gem:" + num);
        string rewardMsg = "<color=#FFFFFF>②</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), rewardMsg, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutGemRewardConfirmCon");
        SDDataManager.Instance.ChangeGem(num);
        // Bought diamonds also add the same number of ads tickets, and the ticket label is
        // refreshed. Example: getGem(300) adds 300 diamonds and 300 tickets.
        SDDataManager.Instance.changeAdsTicketsNum(num);
        refreshAdsTicketsNum();
    }

    public void buyGem50()
    {
        // Logs a click event, then hands the product id to the purchaser. The grant happens only
        // in buyGem50Success.
        Umeng.Analytics.Event("BuyClick", "Gem50");
        purchaser.BuyProductID(SDConstants.product_gp_1);
    }

    public void buyGem50Success()
    {
        Debug.Log("devlog buyGem50Success");
        hideLoading();
        // Reports the payment to analytics with the same diamond count that getGem then grants.
        Umeng.GA.Pay(6, Umeng.GA.PaySource.Paypal, 50.0);
        Umeng.Analytics.Event("BuySuccess", "Gem50");
        getGem(50);
    }

    #region 充钱
    /// <summary>
    /// The buy methods below share one pattern: log a click and request a product; the matching
    /// Success method logs the payment and grants the reward.
    /// </summary>
    public void buyGem300()
    {
        Umeng.Analytics.Event("BuyClick", "Gem300");
        purchaser.BuyProductID(SDConstants.product_gp_2);
    }

    public void buyGem300Success()
    {
        Debug.Log("devlog buyGem300Success");
        hideLoading();
        Umeng.GA.Pay(30, Umeng.GA.PaySource.Paypal, 300.0);
        Umeng.Analytics.Event("BuySuccess", "Gem300");
        getGem(300);
    }
    public void buyGem800()
    {
        Umeng.Analytics.Event("BuyClick", "Gem800");
        purchaser.BuyProductID(SDConstants.product_gp_3);
    }
    public void buyGem800Success()
    {
        Debug.Log("devlog buyGem800Success");
        // Same as the other tiers, except that the overlay is hidden after the analytics calls
        // rather than before them.
        Umeng.GA.Pay(60, Umeng.GA.PaySource.Paypal, 800.0);
        Umeng.Analytics.Event("BuySuccess", "Gem800");
        hideLoading();
        getGem(800);
    }
    public void buyDoubleCoin()
    {
        Umeng.Analytics.Event("BuyClick", "DoubleCoin");
        purchaser.BuyProductID(SDConstants.product_gp_5);
    }

    public void buyDoubleCoinSuccess()
    {
        Debug.Log("devlog buyDoubleCoinSuccess");
        Umeng.GA.Pay(6, Umeng.GA.PaySource.Paypal, 2);
        Umeng.Analytics.Event("BuySuccess", "DoubleCoin");
        // If no GP panel is assigned, the RTDoubleCoinPanel found on this object or its parents is
        // used instead.
        if (doubleCoinPanelGP == null)
        {
            Debug.Log("devlog doubleCoinPanelGP 为空");
            doubleCoinPanelGP = this.transform.GetComponentInParent<RTDoubleCoinPanel>();
        }
        doubleCoinPanelGP.buyDoubleCoinSuccess();
    }

    public void buyNoviceGift()
    {
        Umeng.Analytics.Event("BuyClick", "NewbiePackage");
        // Takes a snapshot of the coin amount for the popout. Only the confirm action starts the
        // purchase; cancelling leaves all state unchanged.
        currNoviceGoldNum = noviceGoldNum;
        SLPopoutController.CreateNoviceGiftPurchasePopoutAlert(SDGameManager.T("NOVICE_GIFT_TITLE"), "X" + currNoviceGoldNum, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, new System.Action<SLPopoutController, SLPopoutController.PopoutWindowAlertActionType>((SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
        {
            if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                purchaser.BuyProductID(SDConstants.product_gp_4);
            }
        }), "Windows/PopoutNoviceGiftPurchaseConfirmCon");
    }

    public void buyNoviceGift1()
    {
        // The gift type is set before buying so that the price slot and purchaseNoviceGiftSuccess
        // both use this gift.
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

    public void createTicketInfoPopout()
    {
        string desStr = SDGameManager.T("TICKET_NO_ADS");
        SLPopoutController.CreatePopoutAlert(string.Empty, desStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
    }

    public void purchaseNoviceGiftSuccess()
    {
        Debug.Log("devlog== Purchase Newbie Package Success");
        Umeng.Analytics.Event("BuySuccess", "NewbiePackage");
        hideLoading();
        // The bonus category is chosen in order: handheld unless its check reports the maximum
        // reached, then armor on the same test, otherwise stone.
        SDConstants.BonusType bonusType = SDConstants.BonusType.Handheld;
        int bonusEquipId = 0;
        bool isHandheld = SDDataManager.Instance.checkHandheldUnequipedUpToMaxNum(false);
        string typeStr = string.Empty;
        if (!isHandheld)
        {
            typeStr = "handheld";
        }
        else
        {
            bool isArmor = SDDataManager.Instance.checkArmorUnequipedUpToMaxNum(false);
            if (!isArmor)
            {
                bonusType = SDConstants.BonusType.Armor;
                typeStr = "armor";
            }
            else
            {
                bonusType = SDConstants.BonusType.Stone;
                typeStr = "stone";
            }
        }
        // A random item id is drawn from the category's CSV. Its row is then looked up to get the
        // name, image, level and type for the popout and the grant.
        bonusEquipId = getEquipGoodId(typeStr);
        string equipPicStr = string.Empty;
        string equipNameStr = string.Empty;
        int equipLv = 0;
        int equipType = 0;
        List<Dictionary<string, string>> equipDictionaryList = SDDataManager.Instance.ReadFromCSV(typeStr);
        for (int i = 0; i < equipDictionaryList.Count; i++)
        {
            Dictionary<string, string> equipDictionary = equipDictionaryList[i];
            if (SDDataManager.Instance.getInteger(equipDictionary["id"]) == bonusEquipId)
            {
                equipNameStr = SDDataManager.Instance.getEquipNameTranslation(equipDictionary["name"]);
                equipPicStr = equipDictionary["image"];
                equipLv = SDDataManager.Instance.getInteger(equipDictionary["level"]);
                equipType = getEquipType(typeStr, bonusEquipId);
                break;
            }
        }
        // The item is added to the inventory only when equipment is not hidden. The popout still
        // shows its name and image either way.
        if (!SDGameManager.Instance.DEBUG_HIDE_EQUIP)
        {
            if (bonusType == SDConstants.BonusType.Handheld)
            {
                SDDataManager.Instance.addHandheld(bonusEquipId, equipLv, 0, equipType, 1);
            }
            else if (bonusType == SDConstants.BonusType.Armor)
            {
                SDDataManager.Instance.addArmor(bonusEquipId, equipLv, 0, equipType, 1);
            }
            else if (bonusType == SDConstants.BonusType.Stone)
            {
                SDDataManager.Instance.addStone(bonusEquipId, equipLv, 0, equipType, 1);
            }
        }
        
        Debug.Log("devlog== currNoviceGoldNum" + currNoviceGoldNum);
        // The coin amount is reset from giftType, replacing the value stored when the buy popout
        // opened.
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
        SLPopoutController.CreateNoviceGiftBuySuccessPopoutAlert(equipPicStr, equipNameStr, SDGameManager.T("YouGot"), "X" + currNoviceGoldNum, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");
        // Besides the coins, each novice gift grants 20 diamonds and, below, 20 ads tickets.
        SDDataManager.Instance.AddCoin(currNoviceGoldNum);
        SDDataManager.Instance.ChangeGem(20);
        
        // Setting the finish key makes both refresh methods skip this gift, which lets the next
        // shown gift take its place.
        if (giftType == SDConstants.NovinceGiftType.NovinceGiftType1)
        {
            PlayerPrefs.SetInt("NoviceGift1Finish", 1);
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType2)
        {
            PlayerPrefs.SetInt("NoviceGift2Finish", 1);
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType3)
        {
            PlayerPrefs.SetInt("NoviceGift3Finish", 1);
        }
        // Stops the countdown in Update for the gift just bought.
        remainT = -1;
        SDDataManager.Instance.changeAdsTicketsNum(20);
        refreshAdsTicketsNum();
        if (noviceGift != null)
        {
            Debug.Log("devlog noviceGift != null");
            noviceGift.gameObject.SetActive(false);
        }
        // Both gift layouts are refreshed only when a red dot controller exists.
        if (redDotController != null)
        {
            Debug.Log("devlog redDotController != null");
            redDotController.CheckRedDot();
            refreshNoviceGiftState();
            refreshThreeNoviceGiftState();
        }
    }

    /// <summary>
    /// Polled in Update. Setting it to true runs purchaseNoviceGiftSuccess once on the next frame
    /// and clears the flag.
    /// </summary>
    public bool isNoviceGiftPurchased;
    public int getEquipGoodId(string fileName)
    {
        int equipGoodId = 0;
        List<Dictionary<string, string>> awardDictionaryList = SDDataManager.Instance.ReadFromCSV(fileName);
        List<Dictionary<string, string>> targetDictionaryList = new List<Dictionary<string, string>>();
        int currLv = SDGameManager.Instance.currentLevel;
        // Candidate rows are those whose rarity column equals this random rarity as text and whose
        // id is not 9999.
        int randomRarity = SDDataManager.Instance.getRandomRarityByProb(0, 0, 0, 0, 1);
        for (int i = 0; i < awardDictionaryList.Count; i++)
        {
            Dictionary<string, string> awardDictionary = awardDictionaryList[i];
            if (awardDictionary["id"] != "9999" && awardDictionary["rarity"] == randomRarity.ToString())
            {
                targetDictionaryList.Add(awardDictionary);
            }
        }
        // One candidate is picked uniformly, and its id column is converted to an integer.
        int rand = Random.Range(0, targetDictionaryList.Count);
        equipGoodId = SDDataManager.Instance.getInteger(targetDictionaryList[rand]["id"]);
        return equipGoodId;
    }

    public int getEquipType(string fileName, int id)
    {
        // Returns 0 when no row matches the id or when fileName is not armor, handheld or stone.
        // The loop keeps scanning after a match, so the last matching row decides the result.
        int equipType = 0;
        List<Dictionary<string, string>> dictionaryList = SDDataManager.Instance.ReadFromCSV(fileName);
        for (int i = 0; i < dictionaryList.Count; i++)
        {
            Dictionary<string, string> dictionary = dictionaryList[i];
            if (dictionary["id"] == id.ToString())
            {
                if (fileName == "armor")
	            {
                    equipType = (int)SDDataManager.Instance.getArmorTypeByString(dictionary["type"]);
	            }
                else if (fileName == "handheld")
                {
                    equipType = (int)SDDataManager.Instance.getHandheldTypeByString(dictionary["type"]);
                }
                else if (fileName == "stone")
                {
                    equipType = (int)SDDataManager.Instance.getStoneTypeByString(dictionary["type"]);
                }
            }
        }
        return equipType;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // A pending purchase is handled first, and the return skips the countdown for that frame.
        if (isNoviceGiftPurchased)
        {
            isNoviceGiftPurchased = false;
            purchaseNoviceGiftSuccess();
            return;
        }

        // Any negative value means no offer is counting down.
        if (remainT < 0) { return; }
        remainT -= Time.deltaTime;
        // The time is split into whole hours, minutes and seconds, and each part is padded to two
        // digits. Example: 3725.4 s gives 1, 2 and 5, shown as 01:02:05.
        int hour = (int)remainT / 3600;
        int minute = ((int)remainT % 3600) / 60;
        int second = ((int)remainT % 3600) % 60;
        string timeStr = ((hour < 10) ? ("0" + hour.ToString()) : hour.ToString()) + ":" + ((minute < 10) ? ("0" + minute.ToString()) : minute.ToString()) + ":" + ((second < 10) ? ("0" + second.ToString()) : second.ToString());
        if (cdTimeText != null)
        {
            cdTimeText.text = timeStr;
        }
        // When the time runs out, both refresh methods recompute remainT from the stored start
        // time, so an expired offer gets a value of zero or less.
        if (remainT <= 0)
        {
            refreshNoviceGiftState();
            refreshThreeNoviceGiftState();
        }
    }
}
