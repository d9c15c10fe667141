/*
 * Starts the ad SDKs once per run and offers button handlers that show ads or switch scenes. Start
 * queues four coroutines at 0.2, 0.4, 0.6 and 0.8 seconds that set up cross-promotion, video,
 * interstitial and native ads in that order. Each step raises the static initStepsDone counter and
 * returns early if its step was already reached. The static isInit flag stops later Start calls
 * from queuing the steps again, and OnDestroy clears it when fewer than four steps ran, so a new
 * instance retries only the missing ones. Other scripts read the native block ID through the
 * static NativeAdBlockid property.
 */
using Ads;
using AggregationAdsSDK;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MobGiAdDemoScript : MonoBehaviour {

    /// <summary>
    /// Static, so it keeps the first instance that called getInstance even after that scene is
    /// reloaded.
    /// </summary>
    private static MobGiAdDemoScript _instance;

    private static bool isInit;

    /// <summary>
    /// Number of finished init steps, from 0 to 4; it is static so it survives scene changes and
    /// tells retried coroutines which steps to skip.
    /// </summary>
    private static int initStepsDone;

	private string appkey = "YOUR_APP_KEY";
	private string windowBlockid = "YOUR_WINDOW_BLOCK_ID";//广告位平铺列表ID
    private string listBlockid = "YOUR_LIST_BLOCK_ID";//广告位列表ID
    private string videoBlockid = "YOUR_VIDEO_BLOCK_ID";//视频广告位
	private string interstitialBlockid = "YOUR_INTERSTITIAL_BLOCK_ID";//插页式广告位1
	private static string nativeAdBlockid2 = "YOUR_NATIVE_AD_BLOCK_ID_2";//小图原生广告位

    private static string nativeAdBlockid1 = "YOUR_NATIVE_AD_BLOCK_ID_1";//原生广告位

    private string nativeAdBlockid = String.Empty;

	public MobGiAdDemoScript(){}

    public MobGiAdDemoScript getInstance()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        return _instance;
    }

    /// <summary>
    /// Returns nativeAdBlockid1 no matter what nativeAdBlockid holds; NativeAdDemo uses it for all
    /// of its native ad calls.
    /// </summary>
    public static string NativeAdBlockid
    {
        get { return nativeAdBlockid1; }
    }

    public void playVideoAd(){
        // Shows the video only when the SDK reports the block as available; otherwise it just
        // logs.
        if (AggregationVideoAd.IsAvailable(this.videoBlockid))
        {
            AggregationVideoAd.Show(this.videoBlockid);
        }
        else
        {
            Debug.Log(this.videoBlockid + "not ready!");
        }
    }

    public void playInterstitialAd(){
        AggregationInterstitialAd.ShowCache(interstitialBlockid);
    }
	
	public void PresentWindowAd (){
        bool isReady = CrossPromoteAd.IsWindowAdReady();
        if (isReady)
        {
            Debug.Log("橱窗广告已经准备就绪!");
            CrossPromoteAd.PresentWindowAd();
        }
        else{
            Debug.Log("橱窗广告没有准备就绪！请稍后重试......");
        }
	}

    public void SwitchTemplateBannerScene()
    {
        //切换模板广告场景
        SceneManager.LoadScene("customAd_template");
    }

    public void SwitchBannerScene()
    {
        //切换CustomBannerAd场景
        SceneManager.LoadScene("customAd");
    }

    public void SwitchNativeAdScene()
    {
        nativeAdBlockid = nativeAdBlockid1;
        SceneManager.LoadScene("NativeAdDemo");
    }

    /// <summary>
    /// Waits delaySeconds, then runs action once; Start passes rising delays so the steps run in
    /// order.
    /// </summary>
    public static IEnumerator DelayToInvokeDo(Action action,float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }


    // Use this for initialization
    void Start () {
		if(!isInit)
        {
            Debug.Log("CustomAdDemoScript Start");

            StartCoroutine(DelayToInvokeDo(() => {
                // For example, if an earlier instance was destroyed when initStepsDone was 2,
                // steps one and two return here and only steps three and four run.
                if (initStepsDone > 0) return;
                Debug.Log("开始初始化交叉推广广告");
                CrossPromoteAd.InitSDK(appkey);
                CrossPromoteAd.PreloadCustomWindowAd(windowBlockid, listBlockid);
                initStepsDone = 1;
            }, 0.2f));

            StartCoroutine(DelayToInvokeDo(() => {
                if (initStepsDone > 1) return;
                Debug.Log("开始初始化视频聚合广告");
                AggregationVideoAd.InitSDK(appkey, new string[]{ videoBlockid });
                initStepsDone = 2;
            }, 0.4f));

            StartCoroutine(DelayToInvokeDo(() => {
                if (initStepsDone > 2) return;
                Debug.Log("开始初始化插页聚合广告");
                AggregationInterstitialAd.InitSDK(appkey);
                AggregationInterstitialAd.Preload(interstitialBlockid);
                initStepsDone = 3;
            }, 0.6f));

            StartCoroutine(DelayToInvokeDo(() => {
                if (initStepsDone > 3) return;
                Debug.Log("开始初始化原生聚合广告");
                AggregationNativeAd.InitSDK(appkey, new string[] { nativeAdBlockid1, nativeAdBlockid2, String.Empty });
                initStepsDone = 4;
            }, 0.8f));
            
            // Set at once, before any delayed step has run; OnDestroy may clear it again.
            isInit = true;
        }
        else
        {
            Debug.Log(" ad has init!");
        }


	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnDestroy () {
		// If the object is destroyed before the 0.8 s step, its coroutines stop with it, so
		// clearing isInit lets the next Start queue the remaining steps.
		if (initStepsDone < 4)
		{
			isInit = false;
		}
	}
}
