/*
 * Shows a cross-promotion banner through the library's template instead of local UI.
 * PresentBannerTemplateAd first closes any previous ad. If the block is ready, it shows template
 * TEMPLATE2 in the middle centre with a push animation and a fixed colour. goBack reports the
 * close while isShowing is set and then clears the static load flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ads;

public class CustomAdTemplate : MonoBehaviour
{
    

    public bool isShowing = false;
    public static bool isLoadBannerAd = false;

    private String bannerTemplateBlockid = "YOUR_TEMPLATE_BANNER_BLOCK_ID";

    public void PresentBannerTemplateAd()
    {
        if (this.isShowing)
        {
            Debug.Log("dismiss last ad.");
            // This passes true, where CustomAd passes false for its hand-built banner.
            CrossPromoteAd.ReportCustomAdClose(bannerTemplateBlockid, true);
        }

        bool isReady = CrossPromoteAd.IsCustomAdReady(bannerTemplateBlockid);
        if (isReady)
        {
            Debug.Log("bannber广告已经准备就绪!");

            Dictionary<String,String> parameters = new Dictionary<String,String>();
            parameters.Add("animateType", "push");
            parameters.Add("templateColorValue", "#f13b1c");

            CrossPromoteAd.ShowCustomAd(bannerTemplateBlockid,"TEMPLATE2", TemplateAdPosition.MIDDLE_CENTER, parameters);
            this.isShowing = true;
        }
        else
        {
            Debug.Log("bannber广告没有准备就绪！请稍后重试......");
            this.isShowing = false;
        }
    }

    public void goBack()
    {
        Debug.Log("CustomAdTemplate goBack");
        if (this.isShowing)
        {
            CrossPromoteAd.ReportCustomAdClose(bannerTemplateBlockid,true);
        }
        button_behavior.goBackScene();
        isLoadBannerAd = false;
    }


    // Use this for initialization
    void Start()
    {
        Debug.Log("CustomAdTemplate Start");
        if (!CustomAdTemplate.isLoadBannerAd)
        {
            CrossPromoteAd.LoadCustomBannerAdData(bannerTemplateBlockid);
        }

    }


}
