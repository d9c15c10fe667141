/*
 * Runs a redeem-code panel. redeemBtnTapped compares the typed code with hard-coded codes, which
 * are checked and rewarded locally; any other code goes to the Android activity's checkRedeem
 * after the loading panel is shown. Local redemption records each code in its own flag in
 * settingData, so entering the same code again reports a failure instead of granting again. Gift
 * grants that find the potion inventory full clear that flag, so the code can be used later. Most
 * result paths hide the loading panel, set the status text and open a popout through
 * SLPopoutController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTRedeem : MonoBehaviour
{
    /// <summary>
    /// The current Android activity, filled in lazily by InitIPA. It stays null until a code that
    /// is not one of the local codes is submitted.
    /// </summary>
    AndroidJavaObject m_ANObj;
    public Transform redeemPanel, LoadingPanel;

    public Text text;

    public InputField inputField;

    public void showRedeemPanel()
    {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(redeemPanel);
    }
    public void hideRedeemPanel()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(redeemPanel);
    }
    /// <summary>
    /// Local codes are matched exactly, with no trimming or case folding, so a code typed with
    /// extra spaces falls through to the Android check. The first code depends on the channel type,
    /// and checkZalrelixRedeem repeats the same channel choice so both methods agree on which code
    /// belongs to the channel.
    /// </summary>
    public void redeemBtnTapped()
    {
        string zalrelixRedeemText = "zalrelix2019111";
        if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI)
        {
            zalrelixRedeemText = "sjqst888";
        }
        if (inputField.text == zalrelixRedeemText
            || inputField.text == "taptaphappynewyear"
            || inputField.text == "zalrelixgamescool"
            || inputField.text == "lemon2019gogogo11")
        {
            checkZalrelixRedeem(inputField.text);
            return;
        }
        else if (inputField.text == "sjqst666" || inputField.text == "sjqst777" || inputField.text == "debug0425" || inputField.text == "sjqst999")
        {
            checkShanJiRedeem(inputField.text);
            return;
        }
        // If the activity can't be obtained, nothing is shown and the status text is left
        // unchanged.
        bool b = InitIPA();
        if (b)
        {
            showLoading();
            m_ANObj.Call("checkRedeem", "infiniteknight", inputField.text);
            Debug.Log("Nora showRedeemView processing:" + inputField.text);
        }
    }

    /// <summary>
    /// Each code has its own persisted once-only flag in settingData. `use` collects the
    /// already-redeemed and expired cases so that one CheckRedeemFailWithResultCode("3") at the end
    /// reports them all. A code that matches no branch leaves use false and does nothing.
    /// </summary>
    public void checkShanJiRedeem(string code)
    {
        bool use = false;
        if (code == "sjqst666")
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi1 == 1)
            {
                use = true;
            }
            else
            {
                // The flag is set before the inventory check and reset to 0 if the potion
                // inventory is full. A rejected attempt therefore doesn't use up the code.
                PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi1 = 1;

                if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false))
                {
                    hideLoading();
                    string message = SDGameManager.T("Inventory_Full_Buy");
                    SLPopoutController.CreatePopoutMessage(message, 901, null);
                    PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi1 = 0;
                    return;
                }
                Debug.Log("Nora 首发礼包 兑换成功");
                hideLoading();
                text.text = "兑换成功";

                // These grants are applied inline rather than through one of the
                // CheckRedeemSuccess helpers. A dedicated gift popout with an empty message
                // follows.
                PersistentSingleton<SDDataManager>.Instance.addPotion(10067, true, 10);
                PersistentSingleton<SDDataManager>.Instance.AddCoin(10000);
                PersistentSingleton<SDDataManager>.Instance.addMaterial(10021, 10);
                SLPopoutController.CreateSJGif1PopoutAlert(string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutSJGif1Popout");
            }
        }
        else if (code == "sjqst777")
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi2 == 1)
            {
                use = true;
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi2 = 1;
                // CheckRedeemSuccessSJGift2 does its own full-inventory check and sets
                // RedeemShanJi2 back to 0 when the inventory is full.
                CheckRedeemSuccessSJGift2(string.Empty);
            }
        }
        else if (code == "debug0425")
        {
            var deadlineText = "20190524000000";
            var deadline = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
            // On a parse failure TryParseExact sets the out value to DateTime.MinValue. The
            // difference below is then negative, so the code counts as expired.
            DateTime.TryParseExact(deadlineText, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out deadline);
            // A positive number of seconds means the time from getMyCurrTime is still before the
            // deadline. At or after the deadline the code is treated like one already used and
            // reports result 3.
            if (deadline.Subtract(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime()).TotalSeconds > 0)
            {
                if (PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi3 == 1)
                {
                    use = true;
                }
                else
                {
                    PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi3 = 1;
                    hideLoading();
                    text.text = "兑换成功";
                    getGem(200);
                }
            }
            else
            {
                use = true;
            }
        }
        else if (code == "sjqst999")
        {
            var deadlineText = "20190601000000";
            var deadline = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
            DateTime.TryParseExact(deadlineText, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out deadline);
            if (deadline.Subtract(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime()).TotalSeconds > 0)
            {
                // This branch uses a bool flag instead of an int. CheckRedeemSuccessSJGift0513
                // sets the flag back to false when the potion inventory is full.
                if (PersistentSingleton<SDDataManager>.Instance.settingData.Redeem20190513)
                {
                    use = true;
                }
                else
                {
                    PersistentSingleton<SDDataManager>.Instance.settingData.Redeem20190513 = true;
                    hideLoading();
                    text.text = "兑换成功";
                    CheckRedeemSuccessSJGift0513(string.Empty);
                }
            }
            else
            {
                use = true;
            }
        }
        if (use)
        {
            // Result "3" is not "2", so CheckRedeemFailWithResultCode shows the generic failure
            // text with 3 appended instead of the already-redeemed message.
            CheckRedeemFailWithResultCode("3");
        }
    }
    /// <summary>
    /// On first use this sets the code's int flag to 1; on a repeat it reports result 2, which
    /// means already redeemed. On the SHANJI channel only that channel's own code grants SJGift1.
    /// On other channels every first-time code grants 50 gems. Both channels' first code share the
    /// Redeemzalrelix2019111 flag.
    /// </summary>
    public void checkZalrelixRedeem(string code)
    {
        string zalrelixRedeemText = "zalrelix2019111";
        if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI)
        {
            zalrelixRedeemText = "sjqst888";
        }
        bool use = false;
        if (code == zalrelixRedeemText)
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.Redeemzalrelix2019111 == 1)
            {
                use = true;
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.Redeemzalrelix2019111 = 1;
            }
        }
        else if (code == "taptaphappynewyear")
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.Redeemtaptaphappynewyear == 1)
            {
                use = true;
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.Redeemtaptaphappynewyear = 1;
            }
        }
        else if (code == "zalrelixgamescool")
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.Redeemzalrelixgamescool == 1)
            {
                use = true;
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.Redeemzalrelixgamescool = 1;
            }
        }
        else if (code == "lemon2019gogogo11")
        {
            if (PersistentSingleton<SDDataManager>.Instance.settingData.Redeemlemon2019gogogo11 == 1)
            {
                use = true;
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.Redeemlemon2019gogogo11 = 1;
            }
        }

        if (use)
        {
            CheckRedeemFailWithResultCode("2");
        }
        else
        {
            if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI)
            {
                if (code == "sjqst888")
                {
                    CheckRedeemSuccessSJGift1(string.Empty);
                }
            }
            else
            {
                CheckRedeemSuccessGem50(string.Empty);
            }
        }
    }

    /// <summary>
    /// A coroutine that posts the app name and the typed code to a verify endpoint and reads
    /// resultCode from the JSON reply. A value of 0 grants 100 gems through CheckRedeemSuccess, and
    /// any other value goes to CheckRedeemFailWithResultCode. The request runs synchronously inside
    /// the first step, before the single yield.
    /// </summary>
    IEnumerator check()
    {
        HttpClient.HttpClients httpClient = new HttpClient.HttpClients();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("appName", "infiniteknight");
        data.Add("redeemCode", inputField.text);
        try
        {
            HttpClient.ResultResponse resultResponse = httpClient.OpenPostUrl("http://203.0.113.10:8080/redeemservice/redeem/verify", null, data);
            LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(resultResponse.GetContent("utf-8").ToString());
            // Concatenating with an empty string turns the JSON value into text, so both numeric
            // and string resultCode values can be parsed. A missing or non-numeric value throws
            // and ends in the catch.
            var resultCode = int.Parse(jsonObject["resultCode"] + "");
            if (resultCode == 0)
            {
                CheckRedeemSuccess(string.Empty);
            }
            else
            {
                CheckRedeemFailWithResultCode(resultCode.ToString());
            }
            Debug.Log("Ivan 返回数据3 resultCode " + resultCode);
        }
        catch (Exception)
        {
            Debug.Log("Ivan catch exception redeem");
            // Any exception from posting, reading the content or parsing ends in the generic
            // failure, which shows no result code.
            CheckRedeemFail(string.Empty);
        }
        yield return null;
    }

    public void showLoading()
    {
        LoadingPanel.gameObject.SetActive(true);
        // The string-based Invoke hides the panel after 10 seconds even if no reply arrives. An
        // earlier hideLoading call doesn't cancel it, and renaming hideLoading would silently
        // break this timer.
        Invoke("hideLoading", 10f);
    }

    public void hideLoading()
    {
        LoadingPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the shared success text and grants 100 gems through getGem, which opens the reward
    /// popout.
    /// </summary>
    public void CheckRedeemSuccess(string str)
    {
        Debug.Log("Nora CheckRedeemSuccess");
        hideLoading();

        text.text = "兑换成功";

        getGem(100);
    }

    /// <summary>
    /// Identical to CheckRedeemSuccess except that it grants 50 gems. checkZalrelixRedeem uses it
    /// for first-time codes outside the SHANJI channel.
    /// </summary>
    public void CheckRedeemSuccessGem50(string str)
    {
        Debug.Log("Nora CheckRedeemSuccess");
        hideLoading();

        text.text = "兑换成功";

        getGem(50);
    }

    /// <summary>
    /// If checkPotionUpToMaxNum(false) reports the potion inventory as full, this resets the shared
    /// first-code flag and returns without granting. Otherwise it grants 8 potions, 88888 coins and
    /// 188 gems, the same figures passed to the popout.
    /// </summary>
    public void CheckRedeemSuccessSJGift1(string str)
    {
        if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false))
        {
            hideLoading();
            string message = SDGameManager.T("Inventory_Full_Buy");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
            PersistentSingleton<SDDataManager>.Instance.settingData.Redeemzalrelix2019111 = 0;
            return;
        }
        Debug.Log("Nora 关注礼包 兑换成功");
        hideLoading();

        text.text = "兑换成功";
        int id = 10090;
        string icon = string.Empty;
        string giftName = string.Empty;
        // The potion CSV is read only to find the icon and localized name for the popout. If no
        // row's id matches 10090, both stay empty and the grant still happens.
        var dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            if (data["id"] == id.ToString())
            {
                giftName = SDGameManager.T("POTION_NAME_" + id);
                icon = data["image"];
                break;
            }
        }
        PersistentSingleton<SDDataManager>.Instance.addPotion(id, false, 8);
        SLPopoutController.CreateDailyNoviceGiftBuySuccessPopoutAlert(8, 188, icon, giftName, SDGameManager.T("YouGot"), "X" + 88888, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");

        PersistentSingleton<SDDataManager>.Instance.AddCoin(88888);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(188);
    }

    /// <summary>
    /// Follows the same flow as CheckRedeemSuccessSJGift1, but with 5 potions of the same id and
    /// 99999 coins. Its full-inventory path clears the bool flag set by the last branch of
    /// checkShanJiRedeem.
    /// </summary>
    public void CheckRedeemSuccessSJGift0513(string str)
    {
        if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false))
        {
            hideLoading();
            string message = SDGameManager.T("Inventory_Full_Buy");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
            PersistentSingleton<SDDataManager>.Instance.settingData.Redeem20190513 = false;
            return;
        }
        Debug.Log("Nora 关注礼包 兑换成功");
        hideLoading();

        text.text = "兑换成功";
        int id = 10090;
        string icon = string.Empty;
        string giftName = string.Empty;
        var dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            if (data["id"] == id.ToString())
            {
                giftName = SDGameManager.T("POTION_NAME_" + id);
                icon = data["image"];
                break;
            }
        }
        PersistentSingleton<SDDataManager>.Instance.addPotion(id, false, 5);
        SLPopoutController.CreateDailyNoviceGiftBuySuccessPopoutAlert(5, 188, icon, giftName, SDGameManager.T("YouGot"), "X" + 99999, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");

        PersistentSingleton<SDDataManager>.Instance.AddCoin(99999);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(188);
    }

    /// <summary>
    /// Follows the same flow again with potion 10068: it grants 8 potions, 50000 coins and 150
    /// gems. When the inventory is full it resets RedeemShanJi2 to 0.
    /// </summary>
    public void CheckRedeemSuccessSJGift2(string str)
    {
        if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false))
        {
            hideLoading();
            string message = SDGameManager.T("Inventory_Full_Buy");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
            PersistentSingleton<SDDataManager>.Instance.settingData.RedeemShanJi2 = 0;
            return;
        }
        Debug.Log("Nora 惊喜礼包 兑换成功");
        hideLoading();

        text.text = "兑换成功";
        int id = 10068;
        string icon = string.Empty;
        string giftName = string.Empty;
        var dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            if (data["id"] == id.ToString())
            {
                giftName = SDGameManager.T("POTION_NAME_" + id);
                icon = data["image"];
                break;
            }
        }
        PersistentSingleton<SDDataManager>.Instance.addPotion(id, false, 8);
        SLPopoutController.CreateDailyNoviceGiftBuySuccessPopoutAlert(8, 150, icon, giftName, SDGameManager.T("YouGot"), "X" + 50000, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");

        PersistentSingleton<SDDataManager>.Instance.AddCoin(50000);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(150);
    }

    /// <summary>
    /// Opens the reward popout before changing the gem count. The message is a marker glyph wrapped
    /// in a Unity rich-text color tag, followed by the amount; for example, num 50 ends the message
    /// with "50".
    /// </summary>
    public void getGem(int num)
    {
        Debug.Log("nora==get Gem:" + num);
        var message = "<color=#FFFFFF>②</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), message, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutGemRewardConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
    }
    /// <summary>
    /// Only "2" gets the already-redeemed text and the RedeemUsed popout. Every other code,
    /// including the local "3" for used or expired codes, shows the failure text with the code
    /// appended and the RedeemFail popout.
    /// </summary>
    public void CheckRedeemFailWithResultCode(string resultCode)
    {
        Debug.Log("Nora CheckRedeemFailWithResultCode:" + resultCode);
        hideLoading();
        if (resultCode == "2")
        {
            text.text = "该兑换码已经兑换过";
            string message = SDGameManager.T("RedeemUsed");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
        }
        else
        {
            text.text = "兑换失败：" + resultCode;
            string message = SDGameManager.T("RedeemFail");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
        }
    }
    /// <summary>
    /// Unlike CheckRedeemFailWithResultCode, this shows no code. check() uses it when any exception
    /// is thrown.
    /// </summary>
    public void CheckRedeemFail(string str)
    {
        Debug.Log("Nora CheckRedeemFail");
        hideLoading();
        text.text = "兑换失败";
        string message = SDGameManager.T("RedeemFail");
        SLPopoutController.CreatePopoutMessage(message, 901, null);
    }
    /// <summary>
    /// Looks up UnityPlayer.currentActivity and caches it in m_ANObj. If an exception is thrown or
    /// the activity comes back null, it returns false. Because a failure leaves m_ANObj null, the
    /// lookup is tried again on the next call.
    /// </summary>
    private bool InitIPA()
    {
        if (m_ANObj == null)
        {
            try
            {
                Debug.Log("Nora Init IPA......");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch
            {
                Debug.Log("Nora Init IPA Fail");
                return false;
            }
        }

        if (m_ANObj == null)
        {
            Debug.Log("Nora Init IPA Not Found");
            return false;
        }

        return true;
    }
}
