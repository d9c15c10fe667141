/*
 * Draws a native ad from the aggregation SDK into local texts and an icon, then tells the SDK the
 * view's position and that it can be clicked. PresentNativeAd reads the block id that
 * MobGiAdDemoScript.NativeAdBlockid exposes, so that script's initialisation must have run first.
 * ReportNativeAdClick forwards a tap, and goBack turns clicking off before leaving the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AggregationAdsSDK;

public class NativeAdDemo: MonoBehaviour
{
    public bool isShowing = false;

    public Text titleText;
    public Text desText;
    public Text adNameText;
    public Text actionText;
    public Image iconImage;

    public Sprite targetSprite;

    private Texture2D lastIconTexture;
    private Sprite lastIconSprite;

    public void PresentNativeAd()
    {
        if (this.isShowing)
        {
            Debug.Log("dismiss last ad.");
        }

        NativeAdDataInfo nativeAd = AggregationNativeAd.GetNativeAdData(MobGiAdDemoScript.NativeAdBlockid);
        if (nativeAd != null)
        {
            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：原生广告数据已经准备就绪!");

            titleText.text = nativeAd.title;
            desText.text = nativeAd.descriptionText;
            // An empty action text falls back to a fixed default label.
            actionText.text = nativeAd.actionLanguageText == String.Empty ? "立即下载" : nativeAd.actionLanguageText;
            adNameText.text = nativeAd.adName;

            // The texture starts at 149 by 163. With no icon path, the sprite is built from this
            // blank texture; otherwise LoadImage resizes it to the decoded image.
            if (lastIconSprite != null) Destroy(lastIconSprite);
            if (lastIconTexture != null) Destroy(lastIconTexture);
            Texture2D iconTexture = new Texture2D(149, 163);
            lastIconTexture = iconTexture;
            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：要使用的icon图片本地地址!" + nativeAd.iconLocalURL);
            if (nativeAd.iconLocalURL.Length == 0)
            {
                Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：ICON图片字节数为0，不可用");
            }
            else {                
                byte[] iconImageData = System.IO.File.ReadAllBytes(nativeAd.iconLocalURL);
                Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：要使用的icon图片字节数!" + iconImageData.Length);
                iconTexture.LoadImage(iconImageData);
            }

            Sprite nativeImageSprite = Sprite.Create(iconTexture, new Rect(0, 0, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f));
            lastIconSprite = nativeImageSprite;

            // Keeps a reference in the public field as well as on the Image.
            targetSprite = nativeImageSprite;

            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：sprite:" + nativeImageSprite);


            iconImage.sprite = nativeImageSprite;


            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：this.iconImage:" + iconImage + "this.iconImage.sprite:" + iconImage.sprite);


            NativeAdDetailsInfo adDetailsInfo = new NativeAdDetailsInfo();
            adDetailsInfo.isGame = true;

            // The view's fixed position and size go into the show report as four strings in the
            // order dip_x, dip_y, csize_x, csize_y, which gives 15, 1112, 720 and 196.
            double dip_x = 15;
            double dip_y = 1112;
            double csize_x = 720;
            double csize_y = 196;

            String[] viewInfo = new String[4] { dip_x.ToString(), dip_y.ToString(), csize_x.ToString(), csize_y.ToString() };

            AggregationNativeAd.ReportNativeAdShow(MobGiAdDemoScript.NativeAdBlockid, viewInfo, adDetailsInfo);
            // Clicks are enabled only after the show is reported, and goBack disables them again.
            AggregationNativeAd.SetIsCanClick(MobGiAdDemoScript.NativeAdBlockid,true);

            this.isShowing = true;
        }
        else
        {
            Debug.Log("原生广告没有准备就绪！请稍后重试......");
            this.isShowing = false;
        }
	}

    public void ReportNativeAdClick()
    {
        Debug.Log("原生广告发生点击...." + MobGiAdDemoScript.NativeAdBlockid);
        AggregationNativeAd.ReportNativeAdClick(MobGiAdDemoScript.NativeAdBlockid);
    }

    public void goBack()
    {
        Debug.Log("NativeAdDemo goBack");
        if (this.isShowing)
        {
            AggregationNativeAd.SetIsCanClick(MobGiAdDemoScript.NativeAdBlockid, false);
        }
        button_behavior.goBackScene();

    }


    // Use this for initialization
    void Start()
    {
        Debug.Log("NativeAdDemo Start");

    }

}
