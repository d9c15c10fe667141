/*
 * Shows a templated banner that the CrossPromoteAd library draws itself. PresentBannerTemplateAd
 * first reports any banner it already shows as closed. Then, if the ad is ready, it asks the
 * library to show it with template TEMPLATE2 in the middle of the screen, with a push animation
 * and a colour value. goBack reports the close and returns to the previous scene. Start requests
 * the data whenever the static isLoadBannerAd is false; this class only ever sets that flag to
 * false, in goBack.
 */
using Ads;
using System.Collections.Generic;
using UnityEngine;

public class CustomAdTemplate : MonoBehaviour
{
    private string bannerTemplateBlockid = "2017111517314998947927";

    //展示广告的状态
    public bool isShowing;
    //设为静态确保进入主界面场景只加载一次
    public static bool isLoadBannerAd;

    /// <summary>
    /// 展示模板自定义banner广告
    /// </summary>
    public void PresentBannerTemplateAd()
    {
        if (isShowing)
        {
            Debug.Log("dismiss last ad.");
            // The close is reported with true here, where CustomAd passes false for its own
            // banner.
            CrossPromoteAd.ReportCustomAdClose(this.bannerTemplateBlockid, true);
        }
        bool isReady = CrossPromoteAd.IsCustomAdReady(this.bannerTemplateBlockid);
        if (isReady)
        {
            Debug.Log("bannber广告已经准备就绪!");
            //param携带动画和模板颜色参数
            Dictionary<string, string> param = new Dictionary<string, string>();
            //动画类型
            param.Add("animateType", "push");
            //模板颜色或者图片
            param.Add("templateColorValue", "#f13b1c");
            //展示广告
            CrossPromoteAd.ShowCustomAd(this.bannerTemplateBlockid, "TEMPLATE2", TemplateAdPosition.MIDDLE_CENTER, param);
            // Set right after ShowCustomAd returns; a failed readiness check clears it so goBack
            // won't report a close.
            this.isShowing = true;
        }
        else
        {
            Debug.Log("bannber广告没有准备就绪！请稍后重试......");
            this.isShowing = false;
        }
    }

    //返回主界面
    public void goBack()
    {
        Debug.Log("CustomAdTemplate goBack");
        if (isShowing)
        {
            CrossPromoteAd.ReportCustomAdClose(this.bannerTemplateBlockid, true);
        }

        button_behavior.goBackScene();
        isLoadBannerAd = false;
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("CustomAdTemplate Start");
        if (!isLoadBannerAd) {
            CrossPromoteAd.LoadCustomBannerAdData(this.bannerTemplateBlockid);
        }
        
    }

}
