/*
 * Handles redeem-code entry. redeemBtnTapped settles a built-in list of codes locally, granting 50
 * gems once per code through PlayerPrefs. Any other code goes to the current Android activity's
 * checkRedeem method while a loading panel shows. The result handlers each take a string, hide the
 * loading panel, set the status text, and then either show a popup or grant gems through
 * SDDataManager. The check coroutine posts the code over HTTP and maps resultCode 0 to success and
 * any other value to failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HttpClient;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class RTRedeem : MonoBehaviour
{
    public Transform redeemPanel;

    public Transform LoadingPanel;

    public Text text;

    public InputField inputField;

    /// <summary>
    /// The current Android activity, fetched by InitIPA on first use and reused after that.
    /// </summary>
    private AndroidJavaObject m_ANObj;

    public void showRedeemPanel() {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(redeemPanel);
    }

    public void hideRedeemPanel() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(redeemPanel);
    }

    public void redeemBtnTapped(){
        // Codes in this list never reach the native call.
        if (inputField.text == "zalrelix2019111" || inputField.text == "taptaphappynewyear" || inputField.text == "zalrelixgamescool" || inputField.text == "lemon2019gogogo11") {
            checkZalrelixRedeem(inputField.text);
            return;
        }
        if(InitIPA()){
            showLoading();

            m_ANObj.Call("checkRedeem", new object[] { "infiniteknight", inputField.text });
            Debug.Log("Alex showRedeemView processing:" + inputField.text);
        }
    }

    public void checkZalrelixRedeem(string code) {
        // The PlayerPrefs key is "Redeem" followed by the code and is set to 1 on first use; a
        // second use reports result code 2, the already-used message.
        if (PlayerPrefs.GetInt("Redeem" + code, 0) == 1)
        {
            CheckRedeemFailWithResultCode("2");
        }
        else {
            PlayerPrefs.SetInt("Redeem" + code,1);
            CheckRedeemSuccessGem50(string.Empty);
        }
    }

    private IEnumerator check(){
        HttpClients httpClient = new HttpClients();
        Dictionary<string,string> data = new Dictionary<string,string>();
        data.Add("appName","infiniteknight");
        data.Add("redeemCode",inputField.text);
        // The request runs synchronously before the single yield; a failure in the request, the
        // JSON parse or int.Parse lands in the catch and shows the generic failure.
        try
        {
            ResultResponse resultRes = httpClient.OpenPostUrl("http://203.0.113.10:8080/zalrelixstudio/zalrelix/verify", null, data);
            JsonData jd = JsonMapper.ToObject(resultRes.GetContent("utf-8") + "");
            // The value is turned into a string before parsing, so both a JSON number and a
            // numeric string work; for example, resultCode 2 leads to the already-used message.
            int resultCode = int.Parse(jd["resultCode"] + "");
            if(resultCode == 0){
                CheckRedeemSuccess(string.Empty);
            }else{
                CheckRedeemFailWithResultCode(resultCode+"");
            }
            Debug.Log("sam 返回数据3 resultCode "+resultCode);
        }
        catch (Exception)
        {
            Debug.Log("sam catch exception redeem");
            CheckRedeemFail(string.Empty);
        }
        yield return null;
    }


    public void showLoading() {
        LoadingPanel.gameObject.SetActive(true);
        // Hides the panel after 10 seconds even if no result arrives; a handler that hides it
        // sooner leaves this pending Invoke in place.
        Invoke("hideLoading", 10);
    }

    public void hideLoading()
    {
        LoadingPanel.gameObject.SetActive(false);
    }

    public void CheckRedeemSuccess(string str) {
        Debug.Log("Alex CheckRedeemSuccess");
        hideLoading();
        text.text = "兑换成功";
        getGem(100);
    }

    public void CheckRedeemSuccessGem50(string str)
    {
        Debug.Log("Alex CheckRedeemSuccess");
        hideLoading();
        text.text = "兑换成功";
        getGem(50);
    }

    public void getGem(int num) {
        Debug.Log("alex==get Gem:"+num);
        string msg = "<color=#FFFFFF>②</color>"+num;
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), msg, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutGemRewardConfirmCon");
        // The popup and the gem change happen together, so the message always matches the amount
        // added.
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
    }

    public void CheckRedeemFailWithResultCode(string resultCode)
    {
		Debug.Log("Alex CheckRedeemFailWithResultCode:"+resultCode);
        hideLoading();
        // Code 2 means the code was already redeemed; any other value shows the general failure
        // and puts the code in the status text.
        if(resultCode == "2"){
            text.text = "该兑换码已经兑换过";
			string errMsg = SDGameManager.T("RedeemUsed");
        	SLPopoutController.CreatePopoutMessage(errMsg, 901, null);        
        }else{
            text.text = "兑换失败：" + resultCode;
			string errMsg = SDGameManager.T("RedeemFail");
        	SLPopoutController.CreatePopoutMessage(errMsg, 901, null);             
        }
    }

    public void CheckRedeemFail(string str) {
        Debug.Log("Alex CheckRedeemFail");
        hideLoading();
        text.text = "兑换失败";
        {
            string msg = SDGameManager.T("RedeemFail");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    /// <summary>
    /// Returns true only when an activity object was obtained; if creating the AndroidJavaClass or
    /// reading currentActivity throws, the catch returns false and m_ANObj stays null for the next
    /// try.
    /// </summary>
    private bool InitIPA()   {
        if (m_ANObj == null)    {
            try    {
                Debug.Log("Alex Init IPA......");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch    {
                Debug.Log("Alex Init IPA Fail");
                return false;
            }
        }

        // Covers currentActivity coming back null without an exception.
        if (m_ANObj == null) {
            Debug.Log("Alex Init IPA Not Found");
            return false;
        }
        
        return true;
    }
}
