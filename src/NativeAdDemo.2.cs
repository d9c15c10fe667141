/*
 * Fills a native ad panel from the data the SDK returns for MobGiAdDemoScript.NativeAdBlockid,
 * loads the icon from a local file into a new texture and sprite, and reports the show to the SDK.
 * PresentNativeAd sets isShowing only when data came back. goBack then uses that flag to turn
 * clicking off before it leaves the scene, and ReportNativeAdClick passes clicks on. The last icon
 * texture and sprite are kept in fields so that each new display destroys them before it creates
 * replacements.
 */
using Ads;
using System;
using UnityEngine;
using UnityEngine.UI;
using AggregationAdsSDK;
using System.IO;

public class NativeAdDemo : MonoBehaviour
{
    public bool isShowing = false;

    public Text titleText;
    public Text desText;
    public Text adNameText;
    public Text actionText;

    public Image iconImage;

    public Sprite targetSprite;

    /// <summary>
    /// Kept so the next PresentNativeAd can Destroy them; runtime-created Unity objects stay in
    /// memory until they are destroyed.
    /// </summary>
    private Texture2D lastIconTexture;
    private Sprite lastIconSprite;

    public void PresentNativeAd()
    {
        if (isShowing)
        {
            Debug.Log("dismiss last ad.");
        }
        NativeAdDataInfo nativeAd = AggregationNativeAd.GetNativeAdData(MobGiAdDemoScript.NativeAdBlockid);
        if (nativeAd != null)
        {
            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：原生广告数据已经准备就绪!");
            titleText.text = nativeAd.title;
            desText.text = nativeAd.descriptionText;

            // An empty action text falls back to the built-in label.
            actionText.text = nativeAd.actionLanguageText == String.Empty?"立即下载":nativeAd.actionLanguageText;

            adNameText.text = nativeAd.adName;
            if (lastIconSprite != null) Destroy(lastIconSprite);
            if (lastIconTexture != null) Destroy(lastIconTexture);
            // 149 by 163 is only the starting size; LoadImage resizes the texture to the decoded
            // image, and with no icon path it keeps this size.
            Texture2D icontexture = new Texture2D(149, 163);
            lastIconTexture = icontexture;
            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：要使用的icon图片本地地址!" + nativeAd.iconLocalURL);
            byte[] byteArray;
            // With an empty path no file is read, but a sprite is still built from the unfilled
            // texture below.
            if (nativeAd.iconLocalURL.Length == 0)
            {
                Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：ICON图片字节数为0，不可用");
            }
            else
            {
                byteArray = File.ReadAllBytes(nativeAd.iconLocalURL);
                Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：要使用的icon图片字节数!" + byteArray.Length);
                icontexture.LoadImage(byteArray);
            }

            // The rect covers the whole texture and the pivot is its centre.
            Sprite spr = Sprite.Create(icontexture, new Rect(0, 0, icontexture.width, icontexture.height), new Vector2(0.5f, 0.5f));
            lastIconSprite = spr;

            this.targetSprite = spr;

            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：sprite:" + spr);

            this.iconImage.sprite = spr;

            Debug.Log("广告位：" + MobGiAdDemoScript.NativeAdBlockid + "：this.iconImage:" + this.iconImage + "this.iconImage.sprite:" + this.iconImage.sprite);

            NativeAdDetailsInfo detailInfo = new NativeAdDetailsInfo();
            detailInfo.isGame = true;
            // These four fixed values are sent as strings in the order x, width, y, height; they
            // are not measured from the panel.
            double x = 15f;
            double width = 1112f;
            double y = 720f;
            double height = 196f;
            String[] point = { x.ToString(), width.ToString(), y.ToString(), height.ToString() };

            AggregationNativeAd.ReportNativeAdShow(MobGiAdDemoScript.NativeAdBlockid, point,detailInfo);

            // Clicking is turned on only after the show has been reported; goBack turns it off.
            AggregationNativeAd.SetIsCanClick(MobGiAdDemoScript.NativeAdBlockid, true);
            isShowing = true;
        }
        else
        {
            Debug.Log("原生广告没有准备就绪！请稍后重试......");
            isShowing = false;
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
        // isShowing is false after a failed fetch, so clicking is only disabled for an ad that was
        // actually shown.
        if (isShowing)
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
