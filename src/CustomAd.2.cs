/*
 * Drives a banner ad that this script fills in itself. Start asks CrossPromoteAd to load data for
 * a fixed block id. displayBannerAd copies the ready ad's title, description and icon into the
 * Text and Image fields, and adClick and goBack report clicks and closes only while isShowing is
 * set. The static isLoadBannerAd is shared by every instance and is cleared by goBack, so the next
 * Start loads the data again. Show, click and close reports all use the same block id.
 */
using Ads;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CustomAd : MonoBehaviour
{
    private string bannerBlockid = "2017111517322614037067";

    public Canvas adCanvas;

    public Text titleText;

    public Text desText;

    public Image iconImage;

    /// <summary>
    /// Set when displayBannerAd finds an ad ready and cleared when it doesn't; adClick and goBack
    /// report to CrossPromoteAd only while it is true.
    /// </summary>
    public bool isShowing;

    /// <summary>
    /// The sprite built from the last icon, kept so that it and its texture can be destroyed before
    /// the next icon replaces them.
    /// </summary>
    private Sprite iconSprite;

    //设为静态确保进入主界面场景只加载一次
    public static bool isLoadBannerAd;

    public void goBack()
    {
        Debug.Log("CustomAd goBack");
        if (isShowing)
        {
            CrossPromoteAd.ReportCustomAdClose(this.bannerBlockid, false);
        }

        button_behavior.goBackScene();
        isLoadBannerAd = false;
    }

    /// <summary>
    /// 展示自定义banner广告
    /// </summary>
    public void displayBannerAd() {
        
        // A banner already on screen is reported closed and its text and icon are blanked first,
        // so a failed readiness check leaves the banner empty.
        if (isShowing)
        {
            Debug.Log("dismiss last ad.");
            CrossPromoteAd.ReportCustomAdClose(this.bannerBlockid, false);
            titleText.text = string.Empty;
            desText.text = string.Empty;
            iconImage.sprite = null;
        }
        bool isReady = CrossPromoteAd.IsCustomAdReady(this.bannerBlockid);
        if (isReady)
        {
            Debug.Log("bannber广告已经准备就绪!");
            Debug.Log("start display...");
            isShowing = true;
            //通过blockid拿到广告信息
            CustomAdDataInfo adInfo = CrossPromoteAd.GetCustomAdData(this.bannerBlockid);
            //展示自定义广告信息
            titleText.text = adInfo.title;
            desText.text = adInfo.descriptionText;
            //显示自定义广告icon
            if (adInfo.iconLocalURL.Length <= 0)
            {
                // With no icon path, or an empty file below, the method returns before
                // ReportCustomAdShow, so the text is shown but no show is reported.
                return;
            }
            byte[] imageData = File.ReadAllBytes(adInfo.iconLocalURL);
            if (imageData.Length <= 0){
                return ;
            }
            // Frees the previous icon's texture and sprite so repeated displays don't pile up
            // textures; the Image is cleared first if it still points at that sprite.
            if (iconSprite != null)
            {
                if (iconImage.sprite == iconSprite)
                {
                    iconImage.sprite = null;
                }
                Destroy(iconSprite.texture);
                Destroy(iconSprite);
                iconSprite = null;
            }
            // 80x80 is only a starting size: LoadImage resizes the texture to the decoded image,
            // and the sprite rect uses the resulting width and height with a centre pivot.
            Texture2D texture2D = new Texture2D(80, 80);
            texture2D.LoadImage(imageData);
            Sprite sprite3 = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            iconSprite = sprite3;
            iconImage.sprite = sprite3;
            //上报自定义广告显示
            CrossPromoteAd.ReportCustomAdShow(this.bannerBlockid);
        }
        else
        {
            Debug.Log("bannber广告没有准备就绪！请稍后重试......");
            isShowing = false;
        }
    }

    public void adClick()
    {
        Debug.Log("bannber adClick");
        if (isShowing)
        {
            CrossPromoteAd.ReportCustomAdClick(this.bannerBlockid);
        }
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("CustomAd Start");
        // Only the first Start after the flag is cleared requests the data; later instances skip
        // the load until goBack clears it again.
        if (!isLoadBannerAd) {
            CrossPromoteAd.LoadCustomBannerAdData(this.bannerBlockid);
            isLoadBannerAd = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
