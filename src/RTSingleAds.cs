/*
 * Tracks one ad-reward tier, indexed 0 to 3, where watching enough ads unlocks a once-per-day gem
 * claim. Per-tier PlayerPrefs keys hold the watch count, a claimed flag and the claim day as
 * yyyyMMdd. initAdsState reads them, resets the tier when the stored claim day is not today, and
 * picks one of three views: claimed today, still watching, or ready to claim. btnTapped either
 * claims the gems and records the day, or hands the tier to RTAdsController to show an ad.
 */
using UnityEngine;
using UnityEngine.UI;


public class RTSingleAds : MonoBehaviour
{
    public int index;//0,1,2,3

    public int adsTimes;
    private int sumTimes;
    private int gemNum;

    public Text adsTimesText;
    public Image foreImg;
    public Button watchAdsBtn;

    public Image btnImg;
    public Image adsImg;

    public Sprite[] sprites;//0:normal  1:has right to get

    public _2dxFX_GrayScale grayScale;
    public Text stateText;

    public RTAdsController adsController;



    public void initAdsState()
    {
        setupGemNumAndAdsSum();
        adsTimes = PlayerPrefs.GetInt("AndroidAdsSum" + index, 0);
        // The daily reset happens only on a claimed tier whose saved claim day differs from today;
        // it clears both the count and the claimed flag.
        if (PlayerPrefs.GetInt("AndroidAdsGetState" + index, 0) ==1)
        {
            string timerString = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
            if (PlayerPrefs.GetString("AndroidAdsGetTime" + index, "19700101") != timerString)
            {
                adsTimes = 0;

                PlayerPrefs.SetInt("AndroidAdsSum" + index,0);

                PlayerPrefs.SetInt("AndroidAdsGetState" + index, 0);

                adsTimesText.text = adsTimes + "/" + sumTimes;
                setupProgress();
                watchAdsBtn.enabled = true;
                btnImg.sprite = sprites[0];
                grayScale.enabled = false;
                stateText.text = string.Empty;

                adsImg.gameObject.SetActive(true);
            }
            else
            {
                adsTimesText.text = adsTimes + "/" + sumTimes;
                setupProgress();
                // Claimed today: the button is disabled and grayed until the date changes.
                watchAdsBtn.enabled = false;
                btnImg.sprite = sprites[0];
                grayScale.enabled = true;
                stateText.text = "今日已领取";

                adsImg.gameObject.SetActive(false);
            }
        }
        else if (adsTimes < sumTimes)
        {
            adsTimesText.text = adsTimes + "/" + sumTimes;
            setupProgress();
            watchAdsBtn.enabled = true;
            btnImg.sprite = sprites[0];
            grayScale.enabled = false;
            stateText.text = string.Empty;
            adsImg.gameObject.SetActive(true);
        }
        else
        {
            adsTimesText.text = adsTimes + "/" + sumTimes;
            setupProgress();
            // Target reached: the button shows the ready sprite and the claim label, and a tap
            // pays out.
            watchAdsBtn.enabled = true;
            btnImg.sprite = sprites[1];
            grayScale.enabled = false;
            stateText.text = "领取";
            adsImg.gameObject.SetActive(false);
        }

    }

    public void setupProgress()
    {
        // Fraction of the target, clamped to 1: 3 of 10 scales the bar to 0.3, while 7 of 5 stays
        // at 1.
        float progress = ((float)adsTimes / (float)sumTimes);

        progress = progress <= 1 ? progress : 1;

        foreImg.transform.localScale = new Vector3(progress, 1, 1);
    }

    public void setupGemNumAndAdsSum()
    {
        // Targets and gem payouts per tier are 5 ads for 15, 10 for 40, 25 for 100 and 50 for 250;
        // other indexes leave both fields unchanged.
        if(index == 0)
        {
            sumTimes = 5;
            gemNum = 15;
        }
        else if(index == 1)
        {
            sumTimes = 10;
            gemNum = 40;
        }
        else if(index == 2)
        {
            sumTimes = 25;
            gemNum = 100;
        }
        else if (index == 3)
        {
            sumTimes = 50;
            gemNum = 250;
        }
    }

    public void getGem(int num)
    {
        Debug.Log("Callback:getGem");
        string numText = "<color=#FFFFFF>" + "②" + "</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(
            SDGameManager.T("YouGetRewards")
            , numText
            , 901
            , true
            , confirmPopoutType: SLPopoutController.PopoutWindowAlertType.ConfrimMessage
            , conPath: "Windows/PopoutGemRewardConfirmCon"
            );

        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
    }

    public void btnTapped()
    {
        if(adsTimes >= sumTimes)
        {
            getGem(gemNum);

            // Storing the flag with today's date makes initAdsState show the claimed view until
            // the day changes.
            PlayerPrefs.SetInt("AndroidAdsGetState" + index, 1);
            string timerString = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
            PlayerPrefs.SetString("AndroidAdsGetTime" + index, timerString);
            initAdsState();
        }
        else
        {
            adsController.watchAdsForGems(index);

        }
    }
}
