/*
 * Offers rewarded video ads for a set of reward types, with ad tickets and gems as substitutes
 * when the player prefers them or no ad is loaded. Each watchAdsFor method stores the reward type
 * in the type field and asks checkAdsAvailable whether a video is cached for that type's ad unit.
 * If one is, it hands off to showRewardAds; if not, adsNotReady offers paid substitutes. Paying
 * with a ticket or gems grants nothing here; it only sets the static RTAdsInit.isRewardShouldGiven
 * flag. The pending type is written to SDGameManager.type before each readiness check and each
 * showing.
 */
using UnityEngine.Events;
using UnityEngine;
using I2.Loc;
using Umeng;

public class RTAdsController : MonoBehaviour {
    private string TAG = "DevYomob";

    //use Yomob unity tool
    public RTAdsInit adsManger;

    /// <summary>
    /// Reward type in progress. It is set by each watchAdsFor method and by the free-coin popup,
    /// and read by checkAdsAvailable, isRewardAdsReady and adsNotReady, so it must be assigned
    /// before those are called.
    /// </summary>
    public SDConstants.AdsRewardType type;

    public UnityEvent onSuccessEvent;

    /// <summary>
    /// Used only by freeCoinBtnTapped; while it is null that method does nothing.
    /// </summary>
    public SDBattleManager battleManager;

    /// <summary>
    /// Coin amount from the last accepted free-coin popup, also copied to SDGameManager.rewardNum.
    /// </summary>
    Number rewardNum = Number.Zero;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Reports whether a video is cached for the ad unit that GetLedouAdsUnitByType maps the
    /// current type field to. The debug flag returns true at once, skipping both the permission
    /// call and the SDK query.
    /// </summary>
    public bool isRewardAdsReady()
    {
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_SKIP_ADS_AND_PAY)
        {
            return true;
        }
        // The permission check runs on every readiness query, before the SDK is asked.
        checkPermission();
        bool ready = false;
        bool isReady = adsManger.androidAdSdk.getVideoAdCacheReady(PersistentSingleton<SDDataManager>.Instance.GetLedouAdsUnitByType(type));
        ready = isReady;        
        return ready;
    }

    /// <summary>
    /// Calls checkPermission on the current Android activity through the Unity player class,
    /// passing "cn" for either Chinese localisation and "en" for every other language.
    /// </summary>
    public void checkPermission()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (LocalizationManager.CurrentLanguage == "Chinese (Simplified)" || LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
        {
            jo.Call("checkPermission", "cn");
        }
        else
        {
            jo.Call("checkPermission", "en");
        }
    }

    /// <summary>
    /// Entry point once an ad is known to be ready. With at least one ticket the player is asked
    /// first: confirm spends a ticket instead of watching, and cancel logs the click and success
    /// events and plays the ad. With no tickets the ad plays at once. The parameter, not the field,
    /// is written to SDGameManager.type.
    /// </summary>
    public void showRewardAds(SDConstants.AdsRewardType type)
    {
        PersistentSingleton<SDGameManager>.Instance.type = type;
        int ticketsNum = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum();

        if (ticketsNum > 0)
        {
            if (type != SDConstants.AdsRewardType.Gem5 && type != SDConstants.AdsRewardType.Gem10)
            {
                SLPopoutController.PurchasePopoutAds1(string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
                {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        getRewardByTicket();
                    }
                    else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
                    {

                        // Both analytics events are sent before the ad is shown, so adsSuccess
                        // records the attempt rather than a finished view.
                        Umeng.Analytics.Event("adsClick", type.ToString());
                        Umeng.Analytics.Event("adsSuccess", type.ToString());
                        showAds(type);
                    }
                }, string.Empty);
            }
            else
            {
                SLPopoutController.PurchasePopoutAds1(string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
                {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        getRewardByTicket();
                    }
                    else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
                    {

                        Umeng.Analytics.Event("adsClick", type.ToString());
                        Umeng.Analytics.Event("adsSuccess", type.ToString());
                        showAds(type);
                    }
                }, string.Empty);
            }
        }
        else
        {
            Umeng.Analytics.Event("adsClick", type.ToString());
            Umeng.Analytics.Event("adsSuccess", type.ToString());
            showAds(type);
        }
        

    }

    /// <summary>
    /// Plays the video for the type's ad unit without checking readiness itself, so callers go
    /// through checkAdsAvailable first.
    /// </summary>
    public void showAds(SDConstants.AdsRewardType type)
    {                    
        adsManger.androidAdSdk.showVideoAd(PersistentSingleton<SDDataManager>.Instance.GetLedouAdsUnitByType(type));
    }

    /// <summary>
    /// Mirrors the type field into SDGameManager and returns the readiness result. When no ad is
    /// ready, it also opens the fallback popups of adsNotReady before returning false.
    /// </summary>
    public bool checkAdsAvailable()
    {
        PersistentSingleton<SDGameManager>.Instance.type = type;
        bool available = false;
        if (isRewardAdsReady())
        {
            Debug.Log("DEV=====ADS ready type:" + type);
            available = true;
        }
        else
        {
            adsNotReady();
            Debug.Log("DEV=====ADS not ready type:" + type);            
        }
        return available;
    }

    public void DEBUG_ADS()
    {
        Debug.Log("DEV=====showRewardDebugView");
    }

    /// <summary>
    /// Shows the localised WatchAdsFailed message with only a confirm button.
    /// </summary>
    public void watchAdsFailed()
    {
        string s = SDGameManager.T("WatchAdsFailed");
        SLPopoutController.CreatePopoutAlert(string.Empty, s, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
    }

    /// <summary>
    /// Fallback when no video is cached. With tickets above zero, a popup's confirm spends one
    /// ticket and its cancel does nothing. With zero tickets and a non-gem type, a second popup
    /// offers a ticket (confirm) or two gems (second confirm). With zero tickets and Gem5 or Gem10,
    /// a failed click is logged and ADS_NOT_READY is shown, so gems are never traded for a gem
    /// reward.
    /// </summary>
    public void adsNotReady()
    {
        int ticketsNum = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum();
        if (ticketsNum>0)
        {
            if (type != SDConstants.AdsRewardType.Gem5 && type != SDConstants.AdsRewardType.Gem10)
            {
                SLPopoutController.PurchasePopoutAds1(string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
                {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        getRewardByTicket();
                    }
                    else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
                    {

                    }
                }, string.Empty);
            }
            else
            {
                SLPopoutController.PurchasePopoutAds1(string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
                {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        getRewardByTicket();
                    }
                    else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
                    {

                    }
                }, string.Empty);
            }
        } 
        else
        {
            if (type != SDConstants.AdsRewardType.Gem5 && type != SDConstants.AdsRewardType.Gem10)
            {
                SLPopoutController.PurchasePopoutAds2(string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
                {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        // This popup only opens with zero tickets, so getRewardByTicket shows
                        // TicketNotEnough unless tickets were added while it was open.
                        getRewardByTicket();
                    }
                    else if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm2)
                    {
                        getRewardByGem();
                    }
                }, string.Empty);
            } 
            else
            {
                Umeng.Analytics.Event("adsClick", type.ToString());
                Umeng.Analytics.Event("adsFail", type.ToString());

                string s = SDGameManager.T("ADS_NOT_READY");
                SLPopoutController.CreatePopoutAlert(string.Empty, s, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);

            }         
        }
    }

    /// <summary>
    /// Spends one ad ticket for the pending reward. The count is read again here rather than taken
    /// from the popup, so a count of 0 at confirm time gives the TicketNotEnough alert and nothing
    /// is spent.
    /// </summary>
    public void getRewardByTicket()
    {
        int ticketsNum = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum();
        if (ticketsNum > 0)
        {
            PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(-1);
            // The reward is not granted here; only the shared static flag on RTAdsInit is raised.
            RTAdsInit.isRewardShouldGiven = true;
        }
        else
        {
            string s = SDGameManager.T("TicketNotEnough");
            SLPopoutController.CreatePopoutAlert(string.Empty, s, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
        }
    }

    /// <summary>
    /// Costs exactly 2 gems. With 2 gems the balance becomes 0 and the flag is raised; with 1 gem
    /// the DiamondNotEnough alert shows and the balance stays 1.
    /// </summary>
    public void getRewardByGem()
    {
        int gems = PersistentSingleton<SDDataManager>.Instance.GetGem();
        if (gems >= 2)
        {
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-2);
            RTAdsInit.isRewardShouldGiven = true;
        }
        else
        {
            string s = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutAlert(string.Empty, s, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
        }
    }

    /// <summary>
    /// Every watchAdsFor method follows this pattern: set the type field first, because
    /// checkAdsAvailable reads it, then show the ad only when it is ready.
    /// </summary>
    public void watchAdsForEquipUpgrade()
    {
        type = SDConstants.AdsRewardType.UpgadeEquip;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    public void watchAdsForRevive()
    {
        type = SDConstants.AdsRewardType.REVIVE;
        if (checkAdsAvailable())
        {
             showRewardAds(type);
        }
    }

    public void watchAdsForDoublebattleCoin()
    {
        type = SDConstants.AdsRewardType.DOUBLECOIN;
        if (checkAdsAvailable())
        {
             showRewardAds(type);
        }
    }

    public void watchAdsFor500Coin()
    {
        type = SDConstants.AdsRewardType.COIN500;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    public void watchAdsFor5Gem()
    {
        type = SDConstants.AdsRewardType.Gem5 ;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    public void watchAdsFor10Gem()
    {
        type = SDConstants.AdsRewardType.Gem10;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    /// <summary>
    /// Every index uses the Gem10 ad type; the index itself is only stored in
    /// SDGameManager.watchAdsType.
    /// </summary>
    public void watchAdsForGems(int index)
    {
        type = SDConstants.AdsRewardType.Gem10;
        PersistentSingleton<SDGameManager>.Instance.watchAdsType = index;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    public void watchAdsForKnightsRefresh()
    {
        type = SDConstants.AdsRewardType.KnightsRefresh;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    public void watchAdsForGoodsRefresh()
    {
        type = SDConstants.AdsRewardType.GoodsRefresh;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    public void watchAdsForRandomEquip()
    {
        type = SDConstants.AdsRewardType.RandomEquip;
        if (checkAdsAvailable())
        {
            showRewardAds(type);
        }
    }

    /// <summary>
    /// Adds 10 ad tickets directly, with no ad or cost, and shows the AdsTicketsAdd10 message.
    /// </summary>
    public void getTennAdsTickets()
    {
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(10);
        string s = SDGameManager.T("AdsTicketsAdd10");
        SLPopoutController.CreatePopoutMessage(s, 901, null);
    }

    /// <summary>
    /// Handles the in-battle free-coin button. Random.Range with ints returns 0 to 99, so values 0
    /// to 29 (30 percent) offer coins for an ad and the rest only play the free-coin animation. The
    /// game is paused while the offer is open and unpaused on decline or when no ad is ready; once
    /// an ad starts, the pause is left as it is.
    /// </summary>
    public void freeCoinBtnTapped()
    {
        if (battleManager != null)
        {
           if(Random.Range(0, 100) < 30)
            {
                // The popup callback captures this amount, so the number shown is the number
                // stored on confirm.
                Number n = battleManager.getRandomEnemyCoin(15);
                battleManager.hideFreeCoin();
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
                SLPopoutController.CreateFreeCoinPopoutAlert(SDGameManager.T("WatchForFreeCoin"),
                 n + string.Empty,
                 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
                {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                    {
                        type = SDConstants.AdsRewardType.FreeCoin;
                        rewardNum = n;
                        // Stored before checkAdsAvailable, so the amount is already in
                        // SDGameManager even if the not-ready fallback leads to a ticket or gem
                        // payment.
                        PersistentSingleton<SDGameManager>.Instance.rewardNum = rewardNum;
                        if (checkAdsAvailable())
                        {
                            Debug.Log("rewardNum:" + rewardNum);
                            showRewardAds(type);
                        } else
                        {
                            PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
                        }
                    
                    }
                    else
                    {
                        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
                    }

                }, "Windows/PopoutFreeCoinConfirmCon");
            }
            else
            {
                battleManager.showFreeCoinAnim();
            }
        }
             
    }

}
