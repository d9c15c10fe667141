/*
 * Chooses one of three ways to pay for an action and shows only that button: ads tickets while any
 * remain, otherwise an ad button if checkIfShowAds allows it, otherwise a gem button. Each payment
 * handler takes its cost, fires onSuccessEvent and rebuilds the buttons; a shortfall shows a
 * message and opens the in-app store instead. goldBtnTapped charges the coin price set by
 * refreshGoldUpgradePrice.
 */
using UnityEngine;

public class RTCommonAdsBtn : MonoBehaviour
{
    public SDConstants.AdsRewardType type;
    public Transform adsBtn;
    public Transform adsTicketBtn;
    public int adsTicketsNum;
    public UnityEngine.UI.Text adsTicketsNumText;
    public Transform gemBtn;
    public UnityEngine.UI.Text gemNumText;
    public UnityEngine.UI.Text goldNumText;
    public SLPlayerInfoController playerInfoController;


    private int gemNum = 2;
    private Number goldNum = new Number("2000");

    public UnityEngine.Events.UnityEvent onSuccessEvent;

    // Start is called before the first frame update
    void Start()
    {
        initAdsBtn();
    }

    public void initAdsBtn()
    {
        adsTicketsNum = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum();
        if (adsTicketsNum > 0)
        {
            adsTicketsNumText.text = SDGameManager.T("LEFT") + " " + adsTicketsNum;
            adsBtn.gameObject.SetActive(false);
            adsTicketBtn.gameObject.SetActive(true);
            gemBtn.gameObject.SetActive(false);
        }
        else
        {
            if (checkIfShowAds())
            {
                adsBtn.gameObject.SetActive(true);
                adsTicketBtn.gameObject.SetActive(false);
                gemBtn.gameObject.SetActive(false);
            }
            else
            {
                adsBtn.gameObject.SetActive(false);
                adsTicketBtn.gameObject.SetActive(false);
                gemBtn.gameObject.SetActive(true);
                gemNumText.text = "" + gemNum;
            }
        }
    }

    public void refreshGoldUpgradePrice(int itemRarity)
    {
        // Price is 2000 times 5 to the power of rarity minus 1, truncated to an int: rarity 1
        // costs 2000, 2 costs 10000 and 3 costs 50000, while rarity 0 gives 0.2, which truncates
        // to 0.
        goldNum = new Number("2000") * (float) (int) Mathf.Pow(5, itemRarity - 1);
        if (goldNumText != null)
        {
            goldNumText.text = "<color=#FFFFFF>①</color> " + goldNum;
        }
    }

    public bool checkIfShowAds()
    {
        // Always false here, so without tickets the gem button is shown and the ad button stays
        // hidden.
        return false;
    }

    public void adsTicketBtnTapped()
    {
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(-1);
        if (onSuccessEvent != null)
        {
            onSuccessEvent.Invoke();
        }

        // Rebuilt after spending, so the gem button replaces the ticket button once the last
        // ticket is used.
        initAdsBtn();
    }

    public void gemBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= gemNum)
        {
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-gemNum);
            if (onSuccessEvent != null)
            {
                onSuccessEvent.Invoke();
            }

            initAdsBtn();
        }
        else
        {
            string messageText = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(messageText, 901, null);
            playerInfoController.inPurchaseStoreBtnTapped();
        }
    }

    public void goldBtnTapped()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= goldNum)
        {
            PersistentSingleton<SDDataManager>.Instance.SubCoin(goldNum);
            if (onSuccessEvent != null)
            {
                onSuccessEvent.Invoke();
            }

            initAdsBtn();
        }
        else
        {
            string messageText = SDGameManager.T("CoinsNotEnough");
            SLPopoutController.CreatePopoutMessage(messageText, 901, null);
            playerInfoController.inPurchaseStoreBtnTapped();
        }
    }
}
