/*
 * Initialises the cross-promotion and aggregation ad SDKs and gives a menu its buttons to show ads
 * or open the banner, template and native demo scenes. Start staggers one SDK setup per coroutine,
 * and the static isInit flag stops a later Start from repeating them. NativeAdDemo reads its block
 * id through the static NativeAdBlockid property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AggregationAdsSDK;

public class MobGiAdDemoScript : MonoBehaviour
{
    private static MobGiAdDemoScript _instance;
    private static bool isInit;
    private static int initStep;

    private String appkey = "YOUR_APP_KEY";

    private String windowBlockid = "YOUR_WINDOW_BLOCK_ID";
    private String listBlockid = "YOUR_LIST_BLOCK_ID";

    private String videoBlockid = "YOUR_VIDEO_BLOCK_ID";
    private String interstitialBlockid = "YOUR_INTERSTITIAL_BLOCK_ID";

    private static String nativeAdBlockid2 = "YOUR_NATIVE_BLOCK_ID_2";
    private static String nativeAdBlockid1 = "YOUR_NATIVE_BLOCK_ID_1";
    private String nativeAdBlockid = String.Empty;
    public MobGiAdDemoScript getInstance()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        return _instance;
    }

    /// <summary>
    /// Always returns the first native block id, so NativeAdDemo uses that block even though both
    /// ids are initialised.
    /// </summary>
    public static String NativeAdBlockid {
        get { return nativeAdBlockid1; }
    }

    public void playVideoAd() {
        if (AggregationVideoAd.IsAvailable(videoBlockid)) {
            AggregationVideoAd.Show(videoBlockid);
        }
        else {
            Debug.Log(videoBlockid + "not ready!");
        }
    }

    public void playInterstitialAd() {
        // Shows the interstitial preloaded in Start. Unlike playVideoAd, it checks no readiness
        // first.
        AggregationInterstitialAd.ShowCache(interstitialBlockid);
    }

    public void PresentWindowAd()
    {
        bool isReady = CrossPromoteAd.IsWindowAdReady();
		if (isReady) 
		{
                Debug.Log("橱窗广告已经准备就绪!");
                CrossPromoteAd.PresentWindowAd();
		}
		else 
		{
                Debug.Log("橱窗广告没有准备就绪！请稍后重试......");
		}
	}

    public void SwitchTemplateBannerScene()
    {
        SceneManager.LoadScene("customAd_template");
    }



    public void SwitchBannerScene()
    {
        SceneManager.LoadScene("customAd");
    }

    public void SwitchNativeAdScene()
    {
        nativeAdBlockid = NativeAdBlockid;
        SceneManager.LoadScene("NativeAdDemo");
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so if Time.timeScale is 0 the action never runs.
    /// </summary>
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds){
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    void Start()
    {
        if (!isInit)
        {
            Debug.Log("CustomAdDemoScript Start");
            // The delays of 0.2, 0.4, 0.6 and 0.8 seconds run the cross-promotion, video,
            // interstitial and native setups in that order.
            StartCoroutine(DelayToInvokeDo(() => {
                if (initStep >= 1) return;
                initStep = 1;
                Debug.Log("开始初始化交叉推广广告");
                CrossPromoteAd.InitSDK(appkey);
                CrossPromoteAd.PreloadCustomWindowAd(windowBlockid, listBlockid);
            }, 0.2f));

            StartCoroutine(DelayToInvokeDo(() => {
                if (initStep >= 2) return;
                initStep = 2;
                Debug.Log("开始初始化视频聚合广告");
                AggregationVideoAd.InitSDK(appkey, new String[] { videoBlockid });
            }, 0.4f));

            StartCoroutine(DelayToInvokeDo(() => {
                if (initStep >= 3) return;
                initStep = 3;
                Debug.Log("开始初始化插页聚合广告");
                AggregationInterstitialAd.InitSDK(appkey);
                AggregationInterstitialAd.Preload(interstitialBlockid);
            }, 0.6f));

            StartCoroutine(DelayToInvokeDo(() => {
                if (initStep >= 4) return;
                initStep = 4;
                Debug.Log("开始初始化原生聚合广告");
                AggregationNativeAd.InitSDK(appkey, new String[] { nativeAdBlockid1, nativeAdBlockid2, String.Empty });
            }, 0.8f));

            // The flag is set at once, before any delayed setup has run, so a second Start inside
            // that 0.8 seconds still skips them.
            isInit = true;
        }
        else
        {
            Debug.Log(" ad has init!");
        }
		
    }

    void OnDestroy()
    {
        if (initStep < 4)
        {
            isInit = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
