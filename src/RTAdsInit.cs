/*
 * Connects the game to an Android ad SDK and to methods on the current Unity player activity, and
 * turns a finished rewarded video into an in-game reward. initADsSDK sets up the SDK once per game
 * manager at Start, and video and interstitial requests go through the activity object cached by
 * InitIPA. A completion, from the SDK listener or from ALI_AdsComplete, only raises the static
 * isRewardShouldGiven flag. Update consumes that flag on the next frame, reads the reward type
 * from the game manager and dispatches to the matching reward method, which updates PlayerPrefs
 * counters, the data manager and any scene panels wired in.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class RTAdsInit : MonoBehaviour
{
    private string TAG = "PelnolixYomob";
    public AndroidAdSdk androidAdSdk;
    public CallbackExample callbackExample;
    /// <summary>
    /// Static so the nested listener, which holds no instance reference, can raise it. Update
    /// clears it before the reward is handed out, so one raising of the flag yields one reward.
    /// </summary>
    public static bool isRewardShouldGiven;

    public SDGameSuccess gameSuccess;
    public SDGameSuccess gameSuccessHut;
    public RTHirePanel hirePanel;
    public RTStorePanel storePanel;
    public RTGameRevive revivePanel;
    public RTStoreItemDetail bonusEquipDeatil;
    public SDBattleManager battleManager;
    public SDHomeScene homeScene;
    public RTForgeSuccess forgeSuccess;
    public RTDoubleCoinPanel doubleCoinPanelAdsOnly;
    public Transform equipBtn;
    /// <summary>
    /// Level and rarity of the row last picked by getEquipGoodId; getRandomEquip reads them right
    /// after that call, so the call must come first.
    /// </summary>
    private int bonusLv;
    private int bonusRarity;

    /// <summary>
    /// Current Unity player activity, looked up lazily by InitIPA and reused for every later call.
    /// </summary>
    AndroidJavaObject m_ANObj;
    /// <summary>
    /// Static and shared by all instances; only ALI_SetVideoAdsReady and ALI_SetVideoAdsNotReady
    /// change it, so ALI_GetVideoAdsReady reports the last value they stored and false before
    /// either has run.
    /// </summary>
    public static bool isVideoReady;

    //检查视频状态
    public void ALI_CheckVideoAdsReady()
    {
        if (InitIPA())
        {
            // Only starts the check on the activity; nothing comes back here, and
            // ALI_GetVideoAdsReady reports the stored flag instead.
            m_ANObj.Call("CheckVideoAdsReady", string.Empty);
            Debug.Log("Pelnolix CheckVideoAdsReady processing");
        }
    }

    //视频状态成功
    public void ALI_SetVideoAdsReady()
    {
        isVideoReady = true;
    }

    //视频状态不成功
    public void ALI_SetVideoAdsNotReady()
    {
        isVideoReady = false;
    }

    //返回视频广告的状态
    public bool ALI_GetVideoAdsReady()
    {
        Debug.Log("Pelnolix ALI_GetVideoAdsReady:" + isVideoReady);
        return isVideoReady;
    }

    //播放视频广告
    public void ALI_ShowVideoAds(string blockID)
    {
        if (InitIPA())
        {
            // blockID is passed unchanged as the activity method's single argument.
            m_ANObj.Call("ShowVideoAds", blockID);
            Debug.Log("Pelnolix ALI_ShowVideoAds processing:" + blockID);
        }
    }

    //插页广告
    public void ALI_ShowInsertAds()
    {
        if (InitIPA())
        {
            m_ANObj.Call("ShowInsertAds", string.Empty);
            Debug.Log("Pelnolix ALI_ShowInsertAds processing");
        }
    }

    //广告播放成功
    public void ALI_AdsComplete()
    {
        Debug.Log("Pelnolix ALI_AdsComplete");
        // Defers the reward to Update instead of granting it here.
        isRewardShouldGiven = true;
    }

    //广告播放失败
    public void ALI_AdsFail()
    {
        Debug.Log("Pelnolix ALI_AdsFail");
    }

    bool InitIPA()
    {
        // Lookup happens only while the cache is empty; after a failure it stays null, so the next
        // call tries again.
        if (m_ANObj == null)
        {
            try
            {
                Debug.Log("Pelnolix Init IPA......");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch
            {
                Debug.Log("Pelnolix Init IPA Fail");
                return false;
            }
        }

        // Covers a lookup that completed without an exception but still left the cache null.
        if (m_ANObj == null)
        {
            Debug.Log("Pelnolix Init IPA Not Found");
            return false;
        }
        return true;
    }

    private void Update()
    {
        if (isRewardShouldGiven)
        {
            {
                // Cleared before dispatch, so a reward method that throws does not leave the flag
                // set and repeat the reward every frame.
                isRewardShouldGiven = false;
                // The reward kind is read from the game manager, so whatever started the ad must
                // have set type there beforehand.
                SDConstants.AdsRewardType type = PersistentSingleton<SDGameManager>.Instance.type;
                Debug.Log("Pelnolix giving reward:" + type);
                Umeng.Analytics.Event("adsComplete", type.ToString());
                if (type == SDConstants.AdsRewardType.REVIVE)
                {
                    revive();
                }
                else if (type == SDConstants.AdsRewardType.DOUBLECOIN)
                {
                    doubleCoin();
                }
                else if (type == SDConstants.AdsRewardType.COIN500)
                {
                    // In the ads-only channel this reward completes the double-coin purchase
                    // instead of granting 500 coins.
                    if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.ADSONLY)
                    {
                        buyDoubleCoinSuccess();
                    }
                    else
                    {
                        getCoin(new Number("500"));
                    }
                }
                else if (type == SDConstants.AdsRewardType.Gem5)
                {
                    // Same steps as getGem2: grant gems, stamp the current time as yyyyMMddHHmmss
                    // under watchVideoFor5Gem, then let the home scene refresh its watch-video
                    // button.
                    getGem(2);
                    
                    String nowTimeString = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
                    PlayerPrefs.SetString("watchVideoFor5Gem", nowTimeString);
                    if (homeScene != null)
                    {
                        homeScene.checkWatchVideoBtn();
                    }
                    
                }
                else if (type == SDConstants.AdsRewardType.Gem10)
                {
                    // The ads-only channel counts the view under the current watchAdsType slot
                    // instead of granting gems.
                    if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.ADSONLY)
                    {
                        addWatchAdsTimes(PersistentSingleton<SDGameManager>.Instance.watchAdsType);
                    }
                    else
                    {
                        getGem(2);
                    }
                }
                else if (type == SDConstants.AdsRewardType.KnightsRefresh)
                {
                    refreshKnights();
                }
                else if (type == SDConstants.AdsRewardType.GoodsRefresh)
                {
                    refreshGoods();
                }
                else if (type == SDConstants.AdsRewardType.RandomEquip)
                {
                    getRandomEquip();
                    // equipBtn must be assigned for this branch; it is hidden once the item has
                    // been granted.
                    equipBtn.gameObject.SetActive(false);
                }else if (type == SDConstants.AdsRewardType.FreeCoin)
                {
                    getFreeCoin();
                }else if (type == SDConstants.AdsRewardType.UpgadeEquip)
                {
                    if (forgeSuccess != null)
                    {
                        forgeSuccess.upgradeBtnTapped();
                    }
                }

                
                // Runs for every consumed flag, including types that match no branch above.
                PlayerPrefs.SetInt("WatchAdsSuccessNum",PlayerPrefs.GetInt("WatchAdsSuccessNum",0)+1);
                Debug.Log("WatchAdsSuccessNum:"+PlayerPrefs.GetInt("WatchAdsSuccessNum",0));
            }
        }
    }

    private void Start()
    {
        initADsSDK();
    }

    public void initADsSDK()
    {
        // Takes the shared SDK object from the game manager, so every instance works with the same
        // one.
        androidAdSdk = PersistentSingleton<SDGameManager>.Instance.androidAdSdk;
        // The game manager's flag makes SDK setup run once even when several scenes each create
        // this component; later instances skip it and create no listener of their own.
        if (!PersistentSingleton<SDGameManager>.Instance.isFirstTimeInitAds)
        {
            
            PersistentSingleton<SDGameManager>.Instance.isFirstTimeInitAds = true;
            androidAdSdk.sdkInit("YOUR_AD_SDK_APP_ID");
           
            callbackExample = new CallbackExample();
            // The listener must exist before initVideoAd, because the SDK is handed this instance
            // for its callbacks.
            androidAdSdk.initVideoAd(callbackExample);
            androidAdSdk.initInterstitialAd();
        }
    }

    public void addWatchAdsTimes(int index)
    {
        // The counter key carries the slot as a suffix, e.g. index 2 reads and writes
        // AndroidAdsSum2, starting from 0.
        PlayerPrefs.SetInt("AndroidAdsSum" + index,  PlayerPrefs.GetInt("AndroidAdsSum" + index,0)+1);
        
        // homeScene and its inPurchaseStorePanelAdsOnly must be assigned when this runs.
        homeScene.inPurchaseStorePanelAdsOnly.refreshAdsBtnState();
    }

    /// <summary>
    /// Listener handed to the SDK in initADsSDK; only dismissal affects the game, by raising the
    /// static reward flag, while present and failure are only logged.
    /// </summary>
    public class CallbackExample : AndroidVideoAdListener
    {
        public void onAdsDismissed(string blockId, string result)
        {
            // Raised on every dismissal; result is logged but not checked.
            RTAdsInit.isRewardShouldGiven = true;
            Debug.Log("video complete: " + blockId + "   " + result +
                      " give reward:" + RTAdsInit.isRewardShouldGiven);
        }

        public void onAdsPresent(string blockId)
        {
            Debug.Log("video shown start");
        }

        public void onAdsFailure(string error)
        {
            Debug.Log("video error:" + error);
        }
    }


    public void buyDoubleCoinSuccess()
    {
        Debug.Log("pelnolix buyDoubleCoinSuccess");
        //umeng 埋点内购成功付款
        Umeng.GA.Pay(6, Umeng.GA.PaySource.Paypal, 2);
        Umeng.Analytics.Event("BuySuccess", "DoubleCoin");
        // With no panel assigned, falls back to the nearest RTDoubleCoinPanel on this object or
        // its parents, and one must exist there.
        if (doubleCoinPanelAdsOnly == null)
        {
            Debug.Log("pelnolix doubleCoinPanel 为空");
            doubleCoinPanelAdsOnly = transform.GetComponentInParent<RTDoubleCoinPanel>();
        }

        doubleCoinPanelAdsOnly.buyDoubleCoinSuccess();
    }

    public void revive()
    {
        Debug.Log("Callback:revive");
        // Counts revives across sessions and clears canRevive before the panel fades out and all
        // knights come back; revivePanel and battleManager must be assigned.
        PlayerPrefs.SetInt("reviveTimes", PlayerPrefs.GetInt("reviveTimes", 0) + 1);
        PersistentSingleton<SDGameManager>.Instance.canRevive = false;
        DateTime now = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        string reviveTimeString = now.ToString("yyyyMMddHHmm");
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(revivePanel.transform);
        battleManager.reviveAllKnights();
    }

    public void doubleCoin()
    {
        Debug.Log("Callback:doubleCoin");
        // Normal uses gameSuccess and every other game type uses gameSuccessHut. The counter
        // only grows when the matching panel exists.
        if (PersistentSingleton<SDGameManager>.Instance.gameType ==
            SDConstants.GameType.Normal)
        {
            if (gameSuccess != null)
            {
                Debug.Log("gameSuccess not null");
                gameSuccess.doubleCoin();
                PlayerPrefs.SetInt("doubleCoinTimes", PlayerPrefs.GetInt("doubleCoinTimes", 0) + 1);
            }
        }
        else if (gameSuccessHut != null)
        {
            Debug.Log("gameSuccessHut not null");
            gameSuccessHut.doubleCoin();
            PlayerPrefs.SetInt("doubleCoinTimes", PlayerPrefs.GetInt("doubleCoinTimes", 0) + 1);
        }
    }

    public void getCoin(Number num)
    {
        Debug.Log("Callback:getCoin");
        // A rich-text prefix tints the currency glyph white in front of the amount.
        string numText = "<color=#FFFFFF>①</color>" + num;
        SLPopoutController.CreateCoinRewardsPopoutAlert(SDGameManager.T("YouGetRewards"),
            numText, 901,
            true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (c, d) =>
            {
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
            }, "Windows/PopoutCoinRewardConfirmCon");
        // Coins are added at once, whenever the popup is confirmed; the popup callback only
        // unpauses the game.
        PersistentSingleton<SDDataManager>.Instance.AddCoin(num);
    }

    public void getGem(int num)
    {
        Debug.Log("Callback:getGem");
        string numText = "<color=#FFFFFF>②</color>" + num;

        // Unlike getCoin, the popup gets no callback, so this path never touches isGamePaused.
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"),
            numText, 901,
            true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null,
            "Windows/PopoutGemRewardConfirmCon");
        // ChangeGem takes a signed delta (RTCommonAdsBtn passes a negative one), so a positive num
        // grants gems.
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
    }

    public void getGem2()
    {
        Debug.Log("Callback:getGem2");
        getGem(2);
        String nowTimeString = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
        PlayerPrefs.SetString("watchVideoFor5Gem", nowTimeString);
        if (homeScene != null)
        {
            homeScene.checkWatchVideoBtn();
        }
    }

    public void refreshKnights()
    {
        Debug.Log("Callback:refreshKnights");
        if (hirePanel != null)
        {
            Debug.Log("hirePanel not null");
            hirePanel.refreshKnights();
        }
    }


    public void refreshGoods()
    {
        Debug.Log("Callback:refreshGoods");
        if (storePanel != null)
        {
            Debug.Log("storePanel not null");
            storePanel.refreshGoodsSuccess();
        }
    }

    public void getRandomEquip()
    {
        Debug.Log("Callback:getRandomEquip");
        //设置随机物品刷新时间
        {
            string currDateString;
            DateTime now = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();

            {
                currDateString = now.ToString("yyyyMMdd");
            }


            PlayerPrefs.SetString("randomGoodsRefreshTime", currDateString);
        }
        int id = 0;
        int type = 0;
        SDConstants.BonusType bonusTypeRandom = SDConstants.BonusType.Gold;
        // Each category still below its unequipped cap adds 16 equal entries (i runs 0 to 15), so
        // open categories are equally likely; e.g. with armor full, handheld and stone each get
        // half.
        List<int> list = new List<int>(100);
        {
            bool isUpToMax = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false);
            for (int i = 0; i <= 15; i++)
            {
                if (!isUpToMax)
                {
                    list.Add((int) SDConstants.BonusType.Armor);
                }
            }

            isUpToMax = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false);
            for (int i = 0; i <= 15; i++)
            {
                if (!isUpToMax)
                {
                    list.Add((int) SDConstants.BonusType.Handheld);
                }
            }

            isUpToMax = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(false);
            for (int i = 0; i <= 15; i++)
            {
                if (!isUpToMax)
                {
                    list.Add((int) SDConstants.BonusType.Stone);
                }
            }
        }
        // Picks one entry uniformly; the list needs at least one entry, so at least one category
        // must be below its cap.
        bonusTypeRandom = (SDConstants.BonusType) (list[UnityEngine.Random.Range(0, list.Count)]);
        // The detail panel fades in, and its equipItem gets id, level and rarity so the matching
        // init call can display the granted item.
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(bonusEquipDeatil.transform);
        bonusEquipDeatil.equipItem.type = SDConstants.ForgeType.Potion;
        bonusEquipDeatil.equipItem.isSold = true;
        if (bonusTypeRandom == SDConstants.BonusType.Handheld)
        {
            // getEquipGoodId must run before getEquipType and before bonusLv and bonusRarity are
            // read, since it sets those fields.
            id = getEquipGoodId("handheld");
            type = getEquipType("handheld", id);
            bonusEquipDeatil.equipItem.itemId = id;
            bonusEquipDeatil.equipItem.itemLevel = bonusLv;
            bonusEquipDeatil.equipItem.itemRarity = bonusRarity;
            PersistentSingleton<SDDataManager>.Instance.addHandheld(id, bonusLv, 0, type, 1);
            bonusEquipDeatil.initHandheldDetail();
        }
        else if (bonusTypeRandom == SDConstants.BonusType.Armor)
        {
            id = getEquipGoodId("armor");
            type = getEquipType("armor", id);
            bonusEquipDeatil.equipItem.itemId = id;
            bonusEquipDeatil.equipItem.itemLevel = bonusLv;
            bonusEquipDeatil.equipItem.itemRarity = bonusRarity;
            PersistentSingleton<SDDataManager>.Instance.addArmor(id, bonusLv, 0, type, 1);
            bonusEquipDeatil.initArmorDetail();
        }
        else if (bonusTypeRandom == SDConstants.BonusType.Stone)
        {
            id = getEquipGoodId("stone");
            type = getEquipType("stone", id);
            bonusEquipDeatil.equipItem.itemId = id;
            bonusEquipDeatil.equipItem.itemLevel = bonusLv;
            bonusEquipDeatil.equipItem.itemRarity = bonusRarity;
            PersistentSingleton<SDDataManager>.Instance.addStone(id, bonusLv, 0, type, 1);
            bonusEquipDeatil.initStoneDetail();
        }
    }

    public int getEquipGoodId(string fileName)
    {
        int id = 0;
        int forgeLevel = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();
        // The allowed level window runs from forge level to forge level plus 2, clamped to 1..10;
        // e.g. forge 0 gives 1..2, forge 5 gives 5..7 and forge 9 gives 9..10.
        int minLv = forgeLevel >= 1 ? forgeLevel : 1;
        int maxLv = forgeLevel + 2 <= 10 ? forgeLevel + 2 : 10;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        List<Dictionary<string, string>> meetDataList = new List<Dictionary<string, string>>();
        int level = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        // One rarity is drawn per call; only rows with exactly that rarity, a level inside the
        // window and an id other than 9999 qualify.
        int rarity =
            PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0f, 0.3f, 0.1f, 0.1f);
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> tmpData = data[i];
            if (tmpData["id"] != "9999"
                && checkMeetForgeLevel(
                    PersistentSingleton<SDDataManager>.Instance.getInteger(tmpData["level"]),
                    minLv, maxLv)
                && tmpData["rarity"] == rarity.ToString())
            {
                meetDataList.Add(tmpData);
            }
        }

        // Chooses uniformly among qualifying rows, so at least one row must qualify; id, level and
        // rarity all come from that same row.
        int idPos = UnityEngine.Random.Range(0, meetDataList.Count);
        id = PersistentSingleton<SDDataManager>.Instance.getInteger(meetDataList[idPos]["id"]);
        bonusLv = PersistentSingleton<SDDataManager>.Instance.getInteger(meetDataList[idPos]["level"]);
        bonusRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(meetDataList[idPos]["rarity"]);

        return id;
    }

    public bool checkMeetForgeLevel(int lv, int minLv, int maxLv)
    {
        bool res = false;
        // Both bounds are inclusive.
        if (lv >= minLv && lv <= maxLv)
        {
            res = true;
        }

        return res;
    }

    public int getEquipType(string fileName, int id)
    {
        int res = 0;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        // Scans every row without stopping, so if an id repeats, the last match decides; returns 0
        // when nothing matches or when fileName is not armor, handheld or stone.
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> tmpData = data[i];
            if (tmpData["id"] == id.ToString())
            {
                if (fileName == "armor")
                {
                    res = (int) PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(tmpData["type"]);
                }
                else if (fileName == "handheld")
                {
                    res = (int) PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(tmpData["type"]);
                }
                else if (fileName == "stone")
                {
                    res = (int) PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(tmpData["type"]);
                }
            }
        }

        return res;
    }

    public void getFreeCoin()
    {
        Debug.Log("Callback:getFreeCoin:"+PersistentSingleton<SDGameManager>.Instance.rewardNum);
        // rewardNum must be set on the game manager before the ad; the game is unpaused right
        // away, not only through the popup callback as in getCoin.
        getCoin(PersistentSingleton<SDGameManager>.Instance.rewardNum);
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
    }
}
