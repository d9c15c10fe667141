/*
 * Keeps a player's cloud save and invite-code data on LeanCloud, keyed by the signed-in Google
 * Play user id, and drives the login, save-panel and phone-verification UI around it. Button
 * handlers start the network calls. The ContinueWith callbacks mostly store results in fields and
 * raise a bool flag instead of touching the UI, and Update checks those flags in a fixed order
 * every frame to do the popups and panel work. Upload reads the local GDE save string and several
 * PlayerPrefs ints, then creates or updates the user's gameData record. Download first fetches
 * that record's update time for a confirmation popup, and only after confirmation writes the
 * record's fields back locally. The invite flow reads or creates the user's invite code, credits
 * the owner of an entered code, and grants gems; the shared downloadDataFailFlag reports failure
 * for upload, download and invite requests alike.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using LeanCloud;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

/// <summary>
/// A MonoBehaviour whose inspector references must be assigned before Start: Start and
/// checkUserLogInState use the login and account buttons, the account text, the account title and
/// the invite button without null checks.
/// </summary>
public class RTSaveManager : MonoBehaviour
{
    /// <summary>
    /// Completion flags written by the async callbacks and read by Update. Each one stays true
    /// until Update reaches its branch, then that branch clears it before handling it.
    /// </summary>
    private bool uploadDataSuccessFlag;
    private bool downloadDataFailFlag;
    private bool getLastUploadTimeSuccess;
    private bool getLastUploadTimeFail;
    /// <summary>
    /// Raised together with gameDataFetched once downloadData finds the user's record. Update then
    /// reads every save field from gameDataFetched and writes them locally.
    /// </summary>
    private bool savingData;
    private AVObject gameDataFetched;
    public Transform loginBtn;
    public Transform accountBtn;
    public Text accountText;
    public Transform loadingPanel;
    public Image basicSettingImg;
    public Image accountSettingImg;
    public Sprite[] btSprites;
    public Transform savePanel;
    /// <summary>
    /// Selected settings tab: true shows the save (account) panel, false the basic settings. Only
    /// refreshSavePanelState turns this into visible state.
    /// </summary>
    private bool showSavePanel;
    public Text loadingText;
    public string UserUniqId = string.Empty;
    private bool isDebugAccount;
    /// <summary>
    /// Cached text of the cloud record's UpdatedAt. While it is non-empty, checkLastUploadDataTime
    /// reuses it instead of querying. A successful upload clears it, so the next check fetches the
    /// new time.
    /// </summary>
    public string lastUploadTime = string.Empty;

    public Text accountTitle;

    //自动更新开关
    public RTCountDown uploadCD;
    public RTCountDown downloadCD;

    //key值
    public string TEST_USER_UPLAD_NAME = "tester00001";
    //手机登录Panel
    public Transform loginPanel;
    /// <summary>
    /// Count-down on the SMS code button. It is re-initialised when the login panel opens and after
    /// each code request.
    /// </summary>
    public RTCountDown getCodeCD;
    public Text phoneHintText;
    public Text codeHintText;
    public Text phoneText;
    public Text codeText;

    //邀请码面板
    public RTInvitePanel invitePanel;
    public RTCountDown inviteBtn;
    private bool inviteDataSuccessFlag;
    /// <summary>
    /// Invite counters and codes read from the user's gameData record in inviteBtnTapped. Update
    /// copies them into invitePanel when it handles inviteDataSuccessFlag.
    /// </summary>
    public int inviteNum;
    public int inviteRewardGetNum;
    /// <summary>
    /// Gems granted for entering a code and for each claimed reward. When checkInviteOpenState
    /// succeeds, the server's gameParam value replaces this default.
    /// </summary>
    public int inviteRewardGemNum = 500;
    public string myInviteCode = string.Empty;
    public string inviterCode = string.Empty;
    private bool inviterCodeSuccessFlag;
    private bool inviterCodeExistFlag;
    private bool inviteRewardAddNumSuccessFlag;
    /// <summary>
    /// True when the gameParam row's state equals 1. Update enables the invite button only when
    /// this holds and the player is signed in.
    /// </summary>
    public bool inviteOpenState;
    private bool inviteOpenDataSuccess;
    /// <summary>
    /// Outcome of SMS code verification. They are set in the VerifySmsCodeAsync continuation and
    /// turned into UI changes by Update.
    /// </summary>
    private bool loginByPhoneSuccessFlag;
    private bool loginByPhoneFailFlag;
    public RTBasicRedDotController redDotController;
    public RTSettingPanel settingPanel;


    /// <summary>
    /// Order matters here. The invite button starts disabled, checkUserLogInState may enable it for
    /// a signed-in player, and the async checkInviteOpenState result settles it later in Update.
    /// </summary>
    void Start()
    {
        uploadDataSuccessFlag = false;
        downloadDataFailFlag = false;
        inviteBtn.refreshBtnState(false);

        checkUserLogInState();
        checkInviteOpenState();
        refreshSavePanelState();

        //Debug 
        LeanCloud.AVClient.HttpLog(Debug.Log);

        // The account title comes from the localized text key instead of the scene's text.
        accountTitle.text = SDGameManager.T("ac_gpAccount");
    }


    /// <summary>
    /// Fades the phone-login panel in with both error hints hidden and the code count-down
    /// re-initialised.
    /// </summary>
    public void showLoginPanel()
    {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(loginPanel);
        phoneHintText.gameObject.SetActive(false);
        codeHintText.gameObject.SetActive(false);
        getCodeCD.initState();
    }

    public void closeLoginPanel()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(loginPanel);
    }

    /// <summary>
    /// Limits SMS code requests to five per calendar day, tracked in playerData. lastGetCodeTimes
    /// holds the day as yyyyMMdd and getCodeTimes holds the count for that day.
    /// </summary>
    public void getCodeBtnTapped()
    {
        var st1 = PersistentSingleton<SDDataManager>.Instance.playerData.lastGetCodeTimes;
        var st1_2 = SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMdd");
        // A new day resets the counter. For example, with getCodeTimes at 4 a valid request raises
        // it to 5, and the next tap on the same day is refused; on the following day the stamp
        // differs and the count returns to 0.
        if (st1 != st1_2)
        {
            PersistentSingleton<SDDataManager>.Instance.playerData.lastGetCodeTimes = st1_2;
            PersistentSingleton<SDDataManager>.Instance.playerData.getCodeTimes = 0;
        }
        if (PersistentSingleton<SDDataManager>.Instance.playerData.getCodeTimes >= 5)
        {
            popOutMsg(SDGameManager.T("验证码获取次数过多"));
            return;
        }
        // Only a number that passes checkPhoneRight counts toward the daily limit. An invalid one
        // just shows the phone hint.
        var isRight = checkPhoneRight();
        if (isRight)
        {
            //发送验证码
            PersistentSingleton<SDDataManager>.Instance.playerData.getCodeTimes = PersistentSingleton<SDDataManager>.Instance.playerData.getCodeTimes + 1;
            AVCloud.RequestSMSCodeAsync(phoneText.text);
            getCodeCD.saveRefreshTime();
            getCodeCD.initState();
            phoneHintText.gameObject.SetActive(false);
        }
        else
        {
            phoneHintText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Eleven-digit shape check: a leading 1, one character from the listed class, then nine
    /// digits.
    /// </summary>
    public bool checkPhoneRight()
    {
        return Regex.IsMatch(phoneText.text, "^1[3,4,5,7,8]\\d{9}");
    }

    /// <summary>
    /// Passes when the code text contains six consecutive digits.
    /// </summary>
    public bool checkCodeRight()
    {
        return Regex.IsMatch(codeText.text, "\\d{6}");
    }

    /// <summary>
    /// Validates the phone first and then the code locally, showing the matching hint on failure,
    /// and only then asks LeanCloud to verify the SMS code. The result comes back through
    /// loginByPhoneSuccessFlag or loginByPhoneFailFlag. Update handles these by refreshing login
    /// state and closing the panel, or by showing the code hint.
    /// </summary>
    public void loginByPhone()
    {
        var isPhoneRight = checkPhoneRight();
        if (isPhoneRight)
        {
            phoneHintText.gameObject.SetActive(false);
            var isCodeRight = checkCodeRight();
            if (isCodeRight)
            {
                codeHintText.gameObject.SetActive(false);
                try
                {
                    // A task that finishes without being cancelled or faulted stores the phone
                    // number in playerData and counts as success. A cancelled or faulted task
                    // raises the fail flag.
                    AVCloud.VerifySmsCodeAsync(codeText.text, phoneText.text).ContinueWith(t2 =>
                   {
                       if (t2.IsCanceled || t2.IsFaulted)
                       {
                           Debug.Log("codeException" + t2.IsCanceled + "," + t2.IsFaulted);
                           loginByPhoneFailFlag = true;
                       }
                       else
                       {
                           var isRight = t2.Result;
                           Debug.Log("dev code result:" + isRight);

                           SDDataManager.Instance.playerData.lastLoginPhoneNumber = phoneText.text;
                           loginByPhoneSuccessFlag = true;
                       }
                   });

                }
                catch (AVException e)
                {
                    // This catch only sees exceptions thrown while starting the call. Failures of
                    // the running task arrive in the continuation instead.
                    Debug.Log("codeException" + e);
                    codeHintText.gameObject.SetActive(true);
                }
            }
            else
            {
                //验证不正确
                codeHintText.gameObject.SetActive(true);
            }
        }
        else
        {
            //手机号不正确
            phoneHintText.gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// Showing the save tab swaps btSprites[0] and btSprites[1] between the two tab images. The
    /// other tab reverses them, so btSprites needs at least two entries.
    /// </summary>
    public void refreshSavePanelState()
    {
        if (showSavePanel)
        {
            savePanel.gameObject.SetActive(true);
            basicSettingImg.sprite = btSprites[0];
            accountSettingImg.sprite = btSprites[1];
        }
        else
        {
            savePanel.gameObject.SetActive(false);
            basicSettingImg.sprite = btSprites[1];
            accountSettingImg.sprite = btSprites[0];
        }
    }

    /// <summary>
    /// Both tab handlers also re-run checkUserLogInState, so the buttons reflect any sign-in change
    /// made since the panel was last shown.
    /// </summary>
    public void basicSettingBtnTapped()
    {
        showSavePanel = false;
        refreshSavePanelState();
        checkUserLogInState();
    }


    public void accountSettingBtnTapped()
    {
        showSavePanel = true;
        refreshSavePanelState();
        checkUserLogInState();
    }


    /// <summary>
    /// Drives every login-dependent control. When signed in, it shows the account button with the
    /// user id and enables invite, upload and download. When signed out, it shows the login button
    /// and disables all three. The count-downs and invite button are null-checked; the other
    /// references are not.
    /// </summary>
    public void checkUserLogInState()
    {
        if (isPlayerLogin())
        {
            loginBtn.gameObject.SetActive(false);
            accountBtn.gameObject.SetActive(true);
            accountText.text = getUserUniqId();

            // Enables invite here regardless of inviteOpenState. Only the inviteOpenDataSuccess
            // branch in Update combines login with the server switch.
            if (inviteBtn != null)
                inviteBtn.refreshBtnState(true);
            if (uploadCD != null)
                uploadCD.initState();
            if (downloadCD != null)
                downloadCD.initState();
        }
        else
        {
            loginBtn.gameObject.SetActive(true);
            accountBtn.gameObject.SetActive(false);
            if (uploadCD != null)
                uploadCD.refreshBtnState(false);
            if (downloadCD != null)
                downloadCD.refreshBtnState(false);
            if (inviteBtn != null)
                inviteBtn.refreshBtnState(false);
        }
    }

    /// <summary>
    /// isDebugAccount makes this true without Social authentication, and getUserUniqId then returns
    /// a fixed id.
    /// </summary>
    public bool isPlayerLogin()
    {
        if (isDebugAccount)
            return true;
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Authenticate reports back through HandleAction. The immediate checkUserLogInState shows the
    /// state as it is now, and HandleAction refreshes it again once sign-in succeeds.
    /// </summary>
    public void login()
    {
        //OK google play
        Social.localUser.Authenticate(HandleAction);

        checkUserLogInState();
    }
    private void OnAuthFinished(ISN_Result res)
    {
        if (res.IsSucceeded)
        {
            checkUserLogInState();
        }
        else
        {
            Debug.Log("Game Center login failed");
        }
    }
    /// <summary>
    /// Only success is handled. A failed sign-in leaves the UI as the earlier refresh in login set
    /// it.
    /// </summary>
    void HandleAction(bool success)
    {
        if (success)
        {
            Debug.Log("Dev Google Play Login Success.");
            checkUserLogInState();
        }
    }
    //Android Google Play登录按钮方法：
    public void loginBtnTapped()
    {
        login();
    }

    /// <summary>
    /// Signs out of Google Play Games only after the player confirms the localized popup, then
    /// refreshes the buttons to the signed-out state.
    /// </summary>
    public void logoutBtnTapped()
    {
        var s = string.Empty;

        s = SDGameManager.T("ac_logoutGPMsg");
        SLPopoutController.CreatePopoutAlert(string.Empty,
            s, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, type) =>
          {
              if (type == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
              {
                  PlayGamesPlatform.Instance.SignOut();
                  checkUserLogInState();
              }
          }, "con");
    }

    /// <summary>
    /// Reads the gameParam row whose Param is ALL to get the invite switch and reward size. A
    /// cancelled or faulted query returns without raising inviteOpenDataSuccess, so the invite
    /// button keeps what checkUserLogInState set.
    /// </summary>
    public void checkInviteOpenState()
    {
        AVQuery<AVObject> query = new AVQuery<AVObject>("gameParam").
        WhereEqualTo("Param", "ALL");

        try
        {
            query.FindAsync().ContinueWith(t =>
            {

                if (t.IsCanceled || t.IsFaulted)
                {
                    return;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;

                    if (result != null)
                    {
                        // Only the first matching row is used, and the null check below guards the
                        // case where Current is null.
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        if (gameData != null)
                        {
                            Debug.Log("checkLastUploadDataTime current data exist ");
                            inviteRewardGemNum = gameData.Get<int>("inviteRewardGemNum");
                            // A state of 1 opens invites; any other value closes them.
                            inviteOpenState = gameData.Get<int>("state") == 1 ? true : false;
                            inviteOpenDataSuccess = true;
                        }
                    }
                }
            });
        }
        catch (AVException e)
        {
            Debug.Log("avException" + e);
        }
    }

    /// <summary>
    /// First step of a download. It gets the time the user's cloud record was last updated and
    /// signals Update through getLastUploadTimeSuccess or getLastUploadTimeFail, which shows the
    /// confirm or no-data popup. With lastUploadTime already cached, it reports success at once
    /// without a query.
    /// </summary>
    public void checkLastUploadDataTime()
    {
        if (lastUploadTime == string.Empty)
        {
            // downloladBtnTapped has already checked login before calling this. When the player is
            // not signed in, nothing is signalled.
            if (isPlayerLogin())
            {
                AVQuery<AVObject> query = new AVQuery<AVObject>("gameData").
                WhereEqualTo("userName", getUserUniqId());

                try
                {
                    query.FindAsync().ContinueWith(t =>
                    {
                        Debug.Log("checkLastUploadDataTime  result");

                        if (t.IsCanceled || t.IsFaulted)
                        {
                            return;
                        }
                        else
                        {
                            IEnumerable<AVObject> result = t.Result;

                            Debug.Log("checkLastUploadDataTime result success");
                            if (result != null)
                            {
                                Debug.Log("checkLastUploadData exist");
                                // Only the first record matching this userName is used; any
                                // further matches are ignored.
                                var enumerator = result.GetEnumerator();
                                enumerator.MoveNext();
                                AVObject gameData = enumerator.Current;

                                if (gameData == null)
                                {
                                    Debug.Log("checkLastUploadDataTime current data not exist ");
                                    getLastUploadTimeFail = true;
                                    return;
                                }
                                else
                                {
                                    Debug.Log("checkLastUploadDataTime current data exist ");
                                    try
                                    {
                                        // UpdatedAt is turned into text with ToString, so the
                                        // popup shows it in the current culture's date format.
                                        lastUploadTime = gameData.UpdatedAt.ToString();
                                        getLastUploadTimeSuccess = true;
                                    }
                                    catch (AVException e)
                                    {
                                        Debug.Log("avException" + e);
                                        getLastUploadTimeFail = true;
                                    }
                                }
                            }
                            else
                            {
                                Debug.Log("uploadData not exist ");
                                getLastUploadTimeFail = true;
                            }
                        }
                    });
                }
                catch (AVException e)
                {
                    Debug.Log("avException" + e);
                    getLastUploadTimeFail = true;
                }
            }
        }
        else
        {
            getLastUploadTimeSuccess = true;
        }
    }

    /// <summary>
    /// Processes at most one completion flag per frame. The else-if chain is checked in the order
    /// below, and the first raised flag is cleared and handled, so a flag raised while another is
    /// pending waits for a later frame. Doing the UI work here lets the async callbacks just set
    /// fields.
    /// </summary>
    void Update()
    {
        //上传成功
        if (uploadDataSuccessFlag)
        {
            //关闭显示Loading
            hideLoading();
            // Clearing the cached time forces the next download check to query the new UpdatedAt.
            lastUploadTime = string.Empty;
            uploadDataSuccessFlag = false;
            if (uploadCD != null)
            {
                // The upload count-down restarts only after a confirmed save, so a failed upload
                // does not start the wait.
                uploadCD.saveRefreshTime();
                uploadCD.initState();
            }
            popUploadSuccessMsg();

        }
        //数据下载失败
        else if (downloadDataFailFlag)
        {
            // downloadDataFailFlag is the shared failure signal for upload, download and invite
            // requests. All of them are answered with the same OP_FAIL popup.
            hideLoading();
            downloadDataFailFlag = false;
            popOutFailMsg();
        }
        //成功拿到上传时间
        else if (getLastUploadTimeSuccess)
        {
            hideLoading();
            getLastUploadTimeSuccess = false;
            createGetDownloadTimePopout();
        }
        //没有上传过数据，拿不到时间
        else if (getLastUploadTimeFail)
        {
            hideLoading();
            getLastUploadTimeFail = false;
            createNoDownloadTimePopout();
        }
        //下载到数据并存储数据
        else if (savingData)
        {
            // savePlayerPrefsData ends in a popup whose confirm quits the application, so no
            // further state is reset in this branch.
            savingData = false;

            if (gameDataFetched != null)
            {
                // The keys read here match those written by uploadData. A renamed or added save
                // field must change in both places.
                var GDEData = gameDataFetched.Get<string>("GDEData");
                var firstTimePass100 = gameDataFetched.Get<int>("firstTimePass100");
                var firstTimePass500 = gameDataFetched.Get<int>("firstTimePass500");
                var tut_reborn = gameDataFetched.Get<int>("tut_reborn");
                var tut_ending = gameDataFetched.Get<int>("tut_ending");
                var JobsLockState = gameDataFetched.Get<int>("JobsLockState");
                var ForgeLockState = gameDataFetched.Get<int>("ForgeLockState");
                var mainMissionProgress = gameDataFetched.Get<int>("mainMissionProgress");
                var tut_reborn_enter_congress = gameDataFetched.Get<int>("tut_reborn_enter_congress");
                savePlayerPrefsData(GDEData, firstTimePass100, firstTimePass500, tut_reborn, tut_ending, JobsLockState, ForgeLockState, mainMissionProgress, tut_reborn_enter_congress);
            }
        }

        //邀请码数据
        else if (inviteDataSuccessFlag)
        {
            hideLoading();
            inviteDataSuccessFlag = false;
            // The panel fades in, is filled from the fields inviteBtnTapped stored, and is then
            // told to redraw with initInvitePanel.
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(invitePanel.transform);
            invitePanel.inviteNum = inviteNum;
            invitePanel.inviteRewardGetNum = inviteRewardGetNum;
            invitePanel.myInviteCode = myInviteCode;
            invitePanel.inviterCode = inviterCode;
            invitePanel.rewardGemNum = inviteRewardGemNum;
            invitePanel.initInvitePanel();
        }
        //是否存在邀请码
        else if (inviterCodeExistFlag)
        {
            // Second step of entering a code: the inviter's record has already been credited, so
            // setInviterCode now stores the code on this user's record.
            inviterCodeExistFlag = false;
            setInviterCode();

        }
        //输入邀请码成功
        else if (inviterCodeSuccessFlag)
        {
            hideLoading();
            inviterCodeSuccessFlag = false;
            // Entering a valid code grants inviteRewardGemNum gems through the reward popup.
            getGem(inviteRewardGemNum);
        }
        // 邀请码领取奖励
        else if (inviteRewardAddNumSuccessFlag)
        {
            hideLoading();
            inviteRewardAddNumSuccessFlag = false;
            // Claiming a reward grants gems and raises the panel's claimed count locally, matching
            // the increment just saved to the cloud by addInviteNum.
            getGem(inviteRewardGemNum);
            invitePanel.inviteRewardGetNum++;
            invitePanel.initInvitePanel();
        }
        //邀请码开关
        else if (inviteOpenDataSuccess)
        {
            inviteOpenDataSuccess = false;
            // The server switch and the current login state together decide the invite button.
            if (isPlayerLogin() && inviteOpenState)
            {
                inviteBtn.refreshBtnState(true);
            }
            else
            {
                inviteBtn.refreshBtnState(false);
            }
        }
        //手机登录
        else if (loginByPhoneSuccessFlag)
        {
            loginByPhoneSuccessFlag = false;
            //登录成功
            checkUserLogInState();
            closeLoginPanel();
        }
        else if (loginByPhoneFailFlag)
        {
            loginByPhoneFailFlag = false;
            codeHintText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shown when the user has no cloud record. Both buttons just close it.
    /// </summary>
    public void createNoDownloadTimePopout()
    {
        var title = SDGameManager.T("ac_NoDataTitle");
        var s = SDGameManager.T("ac_NoDataMsg");

        SLPopoutController.CreatePopoutAlert(title,
            s, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, type) =>
          {
              if (type == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
              {
              }
          }, "con");
    }

    public void createGetDownloadTimePopout()
    {
        var s = string.Empty;

        // Joins the two localized lines and formats them with lastUploadTime as the argument.
        // Confirming starts the actual download through checkUserLogInStateToDownload.
        s = string.Format(SDGameManager.T("ac_data_updateTime") + "\n" + SDGameManager.T("ac_data_updateTime2"), lastUploadTime);
        SLPopoutController.CreatePopoutAlert(string.Empty,
            s, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, type) =>
          {
              if (type == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
              {
                  checkUserLogInStateToDownload();
              }
          }, "con");
    }

    //登录获取UniqId
    public string getUserUniqId()
    {
        // The Social user id is the userName key for every gameData query here, so all cloud data
        // follows the signed-in account. The value is also cached in UserUniqId.
        if (isDebugAccount)
            return "tester@mail.example";
        UserUniqId = Social.localUser.id;
        return UserUniqId;
    }

    public void uploadBtnTapped()
    {
        // Upload needs confirmation first, because it writes the local save over the fields of the
        // user's cloud record.
        SLPopoutController.CreatePopoutAlert(string.Empty,
            SDGameManager.T("UPLOAD_DATA_HINT"), 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, type) =>
          {
              if (type == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
              {
                  checkUserLogInStateToUpload();
              }
          }, "con");
    }

    public void downloladBtnTapped()
    {
        // Backs up the local save with SaveDownloadingBackup before anything else, then shows
        // loading and starts the update-time check. The download itself waits for the player to
        // confirm the popup that check produces.
        if (!isPlayerLogin())
        {
            popOutMsg(SDGameManager.T("NOT_LOGIN"));
            return;
        }
        GameDataEditor.GDEDataManager.SaveDownloadingBackup();
        loadingText.text = SDGameManager.T("ac_downloading");
        showLoading();
        checkLastUploadDataTime();
    }




    /// <summary>
    /// Writes a separate record under TEST_USER_UPLAD_NAME with fixed coin and gem values and
    /// reports through the same upload flags.
    /// </summary>
    public void testUpload()
    {
        AVObject gameData = new AVObject("gameData");
        gameData["userName"] = TEST_USER_UPLAD_NAME;
        gameData["coin"] = 20;
        gameData["gem"] = 123456;
        gameData.SaveAsync().ContinueWith(t2 =>
        {
            if (t2.IsCanceled || t2.IsFaulted)
            {
                downloadDataFailFlag = true;
                return;
            }
            uploadDataSuccessFlag = true;
        });

        Debug.Log(gameData.ObjectId);
    }

    public void uploadData()
    {
        Debug.Log("uploadData");
        // Snapshots the local save (the GDE string plus eight PlayerPrefs ints) before the query,
        // so the upload carries the state at the moment of the call. Success raises
        // uploadDataSuccessFlag, and any cancelled or faulted step raises downloadDataFailFlag.
        var data = GameDataEditor.GDEDataManager.GetSavedData();
        var firstTimePass100 = PlayerPrefs.GetInt("firstTimePass100", 0);
        var firstTimePass500 = PlayerPrefs.GetInt("firstTimePass500", 0);
        var tut_reborn = PlayerPrefs.GetInt("tut_reborn", 0);
        var tut_ending = PlayerPrefs.GetInt("tut_ending", 0);
        var JobsLockState = PlayerPrefs.GetInt("JobsLockState", 0);
        var ForgeLockState = PlayerPrefs.GetInt("ForgeLockState", 0);
        // Unlike the other keys, this one falls back to a non-zero default when it was never set.
        var mainMissionProgress = PlayerPrefs.GetInt("mainMissionProgress", 12001);
        var tut_reborn_enter_congress = PlayerPrefs.GetInt("tut_reborn_enter_congress", 0);
        Debug.Log("GDEDATA:" + data);


        AVQuery<AVObject> query = new AVQuery<AVObject>("gameData").
        WhereEqualTo("userName", getUserUniqId());

        try
        {
            query.FindAsync().ContinueWith(t =>
            {
                Debug.Log("uploadData  result");

                if (t.IsCanceled || t.IsFaulted)
                {
                    downloadDataFailFlag = true;
                    return;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;

                    Debug.Log("uploadData result success");
                    if (result != null)
                    {
                        Debug.Log("uploadData exist");
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        // No record for this user yet, so a new one is built holding every save
                        // field.
                        if (gameData == null)
                        {
                            Debug.Log("uploadData current data not exist ");
                            var gameDataNew = new AVObject("gameData");
                            gameDataNew.Add("userName", getUserUniqId());
                            gameDataNew.Add("coin", 0);
                            // coin is always written as 0, and the gem count comes from
                            // SDDataManager at save time.
                            gameDataNew.Add("gem", SDDataManager.Instance.GetGem());
                            gameDataNew.Add("GDEData", data);
                            gameDataNew.Add("firstTimePass100", firstTimePass100);
                            gameDataNew.Add("firstTimePass500", firstTimePass500);
                            gameDataNew.Add("tut_reborn", tut_reborn);
                            gameDataNew.Add("tut_ending", tut_ending);
                            gameDataNew.Add("JobsLockState", JobsLockState);
                            gameDataNew.Add("ForgeLockState", ForgeLockState);
                            gameDataNew.Add("mainMissionProgress", mainMissionProgress);
                            gameDataNew.Add("tut_reborn_enter_congress", tut_reborn_enter_congress);

                            gameDataNew.SaveAsync().ContinueWith(t2 =>
                            {
                                if (t2.IsCanceled || t2.IsFaulted)
                                {
                                    downloadDataFailFlag = true;
                                    return;
                                }
                                uploadDataSuccessFlag = true;
                            });
                        }
                        else
                        {
                            Debug.Log("uploadData current data exist ");
                            gameData.SaveAsync().ContinueWith(t3 =>
                            {
                                // The full field set is assigned again here; these keys must stay
                                // in line with the reads in Update's savingData branch.
                                gameData["userName"] = getUserUniqId();
                                gameData["coin"] = 0;
                                gameData["gem"] = SDDataManager.Instance.GetGem();
                                gameData["GDEData"] = data;
                                gameData["firstTimePass100"] = firstTimePass100;
                                gameData["firstTimePass500"] = firstTimePass500;
                                gameData["tut_reborn"] = tut_reborn;
                                gameData["tut_ending"] = tut_ending;
                                gameData["JobsLockState"] = JobsLockState;
                                gameData["ForgeLockState"] = ForgeLockState;
                                gameData["mainMissionProgress"] = mainMissionProgress;
                                gameData["tut_reborn_enter_congress"] = tut_reborn_enter_congress;
                                gameData.SaveAsync().ContinueWith(t4 =>
                                {
                                    if (t4.IsCanceled || t4.IsFaulted)
                                    {
                                        downloadDataFailFlag = true;
                                        return;
                                    }
                                    uploadDataSuccessFlag = true;
                                });
                            });

                        }
                    }
                    else
                    {
                        // A null result takes the same new-record path as a missing record above.
                        Debug.Log("uploadData not exist ");
                        var gameDataNew = new AVObject("gameData");
                        gameDataNew.Add("userName", getUserUniqId());
                        gameDataNew.Add("coin", 0);
                        gameDataNew.Add("gem", SDDataManager.Instance.GetGem());
                        gameDataNew.Add("GDEData", data);
                        gameDataNew.Add("firstTimePass100", firstTimePass100);
                        gameDataNew.Add("firstTimePass500", firstTimePass500);
                        gameDataNew.Add("tut_reborn", tut_reborn);
                        gameDataNew.Add("tut_ending", tut_ending);
                        gameDataNew.Add("JobsLockState", JobsLockState);
                        gameDataNew.Add("ForgeLockState", ForgeLockState);
                        gameDataNew.Add("mainMissionProgress", mainMissionProgress);
                        gameDataNew.Add("tut_reborn_enter_congress", tut_reborn_enter_congress);

                        gameDataNew.SaveAsync().ContinueWith(t5 =>
                        {
                            if (t5.IsCanceled || t5.IsFaulted)
                            {
                                downloadDataFailFlag = true;
                                return;
                            }
                            uploadDataSuccessFlag = true;
                        });


                    }
                }
            });
        }
        catch (AVException e)
        {
            downloadDataFailFlag = true;
        }
    }

    public void popUploadSuccessMsg()
    {
        Debug.Log("上传数据成功");
        popOutMsg(SDGameManager.T("UPLOAD_DATA_SUCCESS_HINT"));
    }

    public void downloadData()
    {
        Debug.Log("downloadData");

        AVQuery<AVObject> query = new AVQuery<AVObject>("gameData").
        WhereEqualTo("userName", getUserUniqId());

        Debug.Log("query 1" + query.ToString());
        try
        {
            query.FindAsync().ContinueWith(t =>
            {
                Debug.Log("query 2" + query.Condition);
                if (t.IsCanceled || t.IsFaulted)
                {
                    Debug.Log("download fail" + t);
                    downloadDataFailFlag = true;
                }
                else
                {
                    Debug.Log("download result" + t.Result);
                    IEnumerable<AVObject> result = t.Result;

                    if (result != null)
                    {
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        if (gameData != null)
                        {
                            gameDataFetched = gameData;

                            savingData = true;
                        }
                        else
                        {
                            downloadDataFailFlag = true;
                        }
                    }
                    else
                    {
                        downloadDataFailFlag = true;
                    }
                }
            });
        }
        catch (AVException e)
        {
            downloadDataFailFlag = true;
        }
    }

    public void popOutFailMsg()
    {
        Debug.Log("操作失败");
        popOutMsg(SDGameManager.T("OP_FAIL"));
    }






    public void savePlayerPrefsData(string GDEData
        , int firstTimePass100, int firstTimePass500
        , int tut_reborn
        , int tut_ending
        , int JobsLockState
        , int ForgeLockState
        , int mainMissionProgress
        , int tut_reborn_enter_congress)
    {

        // Applies a downloaded save. The GDE string goes through SaveByLeanCloudDData, the eight
        // ints overwrite their PlayerPrefs keys, the download count-down restarts, and
        // GDEDataManager.Save persists the result before the success popup.
        GameDataEditor.GDEDataManager.SaveByLeanCloudDData(GDEData);

        PlayerPrefs.SetInt("firstTimePass100", firstTimePass100);
        PlayerPrefs.SetInt("firstTimePass500", firstTimePass500);
        PlayerPrefs.SetInt("tut_reborn", tut_reborn);
        PlayerPrefs.SetInt("tut_ending", tut_ending);
        PlayerPrefs.SetInt("JobsLockState", JobsLockState);
        PlayerPrefs.SetInt("ForgeLockState", ForgeLockState);
        PlayerPrefs.SetInt("mainMissionProgress", mainMissionProgress);
        PlayerPrefs.SetInt("tut_reborn_enter_congress", tut_reborn_enter_congress);


        if (downloadCD != null)
        {
            downloadCD.saveRefreshTime();
            downloadCD.initState();
        }

        var s = SDGameManager.T("DOWNLOAD_DATA_SUCCESS_HINT");

        GameDataEditor.GDEDataManager.Save();

        // This popup has only a confirm button, and confirming it quits the application.
        SLPopoutController.CreatePopoutAlert(string.Empty,
            s, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (c, type) =>
          {
              if (type == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
              {
                  Application.Quit();
              }
          }, string.Empty);
    }

    public void DEBUG_SAVE_GDEData()
    {
        var data = string.Empty;
        GameDataEditor.GDEDataManager.SaveByLeanCloudDData(data);
    }


    public void registerUser()
    {
        Debug.Log("registerUser");
        // 注册
        var username = getUserUniqId();
        // Signs up an AVUser with the Social id as both username and email, and a fresh Guid in N
        // format (32 hex digits, no hyphens) as the password.
        var password = Guid.NewGuid().ToString("N");
        var email = getUserUniqId();

        AVUser user = new AVUser();
        user.Username = username;
        user.Password = password;
        user.Email = email;
        user.SignUpAsync().ContinueWith(t =>
                                      {
                                          var s = user.ObjectId;

                                      });
    }

    public void checkUserLogInStateToUpload()
    {
        // Upload entry point after confirmation. It refuses with NOT_LOGIN when signed out, and
        // otherwise shows the uploading text and starts uploadData.
        Debug.Log("checkUserLogInStateToUpload");
        {
            if (!isPlayerLogin())
            {
                popOutMsg(SDGameManager.T("NOT_LOGIN"));
                return;
            }
            loadingText.text = SDGameManager.T("ac_uploading");
            showLoading();
            uploadData();
        }
    }

    public void checkUserLogInStateToDownload()
    {
        // No login check here: this is reached from the update-time popup, which
        // downloladBtnTapped only opens after checking login.
        Debug.Log("checkUserLogInStateToDownload");
        loadingText.text = SDGameManager.T("ac_downloading");
        showLoading();
        downloadData();
    }

    //inviteCode
    public void inviteBtnTapped()
    {
        // Opening the invite panel requires login.
        if (!isPlayerLogin())
        {
            popOutMsg(SDGameManager.T("NOT_LOGIN"));
            return;
        }

        // Clears DEBUG_SHOW_INVITE and hides all three invite red dots once the player opens
        // invites. Only the settingPanel red dots are null-checked after settingPanel itself.
        PersistentSingleton<SDGameManager>.Instance.DEBUG_SHOW_INVITE = false;
        if (redDotController != null)
            redDotController.hideRedDot();
        if (settingPanel.inviteRedDot1 != null)
            settingPanel.inviteRedDot1.hideRedDot();
        if (settingPanel.inviteRedDot2 != null)
            settingPanel.inviteRedDot2.hideRedDot();

        //loading
        loadingText.text = SDGameManager.T("LOADING");
        showLoading();
        // Loads or creates this user's invite data on their gameData record, then raises
        // inviteDataSuccessFlag so Update opens the panel.
        AVQuery<AVObject> query = new AVQuery<AVObject>("gameData").
        WhereEqualTo("userName", getUserUniqId());

        try
        {
            query.FindAsync().ContinueWith(t =>
            {

                if (t.IsCanceled || t.IsFaulted)
                {
                    downloadDataFailFlag = true;
                    return;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;

                    if (result != null)
                    {
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        if (gameData == null)
                        {//如果数据连不上，那么就创立新的数据库
                            // No record: create one with a fresh code and zero counts, set the
                            // local fields to match, and save.
                            var inviteCode = GetRandomInviteCode();
                            gameData = new AVObject("gameData");
                            gameData.Add("userName", getUserUniqId());
                            gameData.Add("inviteCode", inviteCode);
                            gameData.Add("inviterCode", string.Empty);
                            gameData.Add("inviteCodeNum", 0);
                            gameData.Add("inviteCodeGetNum", 0);
                            inviteNum = 0;
                            inviteRewardGetNum = 0;
                            myInviteCode = inviteCode;
                            inviterCode = string.Empty;
                            gameData.SaveAsync().ContinueWith(t2 =>
                            {
                                if (t2.IsCanceled || t2.IsFaulted)
                                {
                                    downloadDataFailFlag = true;
                                    return;
                                }
                                inviteDataSuccessFlag = true;
                            });
                        }
                        else
                        {//拿到数据就保存下来，如果没有inviteCode则创建新的。
                            // Missing counters read as 0.
                            inviteNum = gameData.ContainsKey("inviteCodeNum") ? gameData.Get<int>("inviteCodeNum") : 0;
                            inviteRewardGetNum = gameData.ContainsKey("inviteCodeGetNum") ? gameData.Get<int>("inviteCodeGetNum") : 0;
                            if (gameData.Get<string>("inviteCode") != null)
                            {
                                myInviteCode = gameData.Get<string>("inviteCode");
                            }
                            else
                            {
                                myInviteCode = string.Empty;
                            }
                            if (gameData.Get<string>("inviteCode") != null)
                            {
                                inviterCode = gameData.Get<string>("inviterCode");
                            }
                            else
                            {
                                inviterCode = string.Empty;
                            }

                            // A code that is absent or not exactly 12 characters (the length
                            // GetRandomInviteCode produces) is replaced and saved together with
                            // the current counters.
                            if (myInviteCode == null || myInviteCode.Length != 12) //如果没有邀请码
                            {
                                var inviteCode = GetRandomInviteCode();
                                gameData["inviteCode"] = inviteCode;
                                gameData["inviteCodeNum"] = inviteNum;
                                gameData["inviteCodeGetNum"] = inviteRewardGetNum;
                                myInviteCode = inviteCode;
                                gameData.SaveAsync().ContinueWith(t6 =>
                                {
                                    if (t6.IsCanceled || t6.IsFaulted)
                                    {
                                        downloadDataFailFlag = true;
                                        return;
                                    }
                                    inviteDataSuccessFlag = true;
                                });
                            }
                            else
                            {
                                inviteDataSuccessFlag = true;
                            }
                        }
                    }
                    else//如果数据连不上，那么就创立新的数据库
                    {
                        // A null result takes the same create path as a missing record.
                        var inviteCode = GetRandomInviteCode();
                        AVObject gameData = new AVObject("gameData");
                        gameData.Add("userName", getUserUniqId());
                        gameData.Add("inviteCode", inviteCode);
                        gameData.Add("inviterCode", string.Empty);
                        gameData.Add("inviteCodeNum", 0);
                        gameData.Add("inviteCodeGetNum", 0);
                        inviteNum = 0;
                        inviteRewardGetNum = 0;
                        myInviteCode = inviteCode;
                        inviterCode = string.Empty;
                        gameData.SaveAsync().ContinueWith(t2 =>
                        {
                            if (t2.IsCanceled || t2.IsFaulted)
                            {
                                downloadDataFailFlag = true;
                                return;
                            }
                            inviteDataSuccessFlag = true;
                        });
                    }
                }
            });
        }
        catch (AVException e)
        {
            downloadDataFailFlag = true;
        }

    }

    //输入Code
    public void inputInviterCode(string code)
    {
        // A visible loading panel means a request is still running, so further taps are ignored
        // until it hides.
        if (loadingPanel.gameObject.active)
            return;

        // Kept in the field because setInviterCode writes it to this user's record in the next
        // step.
        inviterCode = code;
        //loading
        loadingText.text = SDGameManager.T("LOADING");
        showLoading();

        // Finds the record that owns the entered code. If found, its inviteCodeNum rises by one,
        // for example from 3 to 4, and inviterCodeExistFlag starts setInviterCode from Update; an
        // unknown code raises downloadDataFailFlag.
        AVQuery<AVObject> query1 = new AVQuery<AVObject>("gameData").
        WhereEqualTo("inviteCode", inviterCode);
        //这个邀请码是否存在 存在+1 不存在提示不存在
        try
        {
            query1.FindAsync().ContinueWith(t =>
            {

                if (t.IsCanceled || t.IsFaulted)
                {
                    downloadDataFailFlag = true;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;

                    if (result != null)
                    {
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        if (gameData == null)
                        {//如果数据连不上，那么提示验证码不正确，请检查后重新输入

                            downloadDataFailFlag = true;
                        }
                        else
                        {//修改邀请码数据
                            // The stored value is read back through its text form and parsed, so
                            // it must exist and hold an integer.
                            gameData["inviteCodeNum"] = int.Parse(gameData["inviteCodeNum"].ToString()) + 1;
                            gameData.SaveAsync().ContinueWith(t6 =>
                            {
                                if (t6.IsCanceled || t6.IsFaulted)
                                {
                                    downloadDataFailFlag = true;
                                    return;
                                }
                                inviterCodeExistFlag = true;
                            });
                        }
                    }
                    else
                    {
                        downloadDataFailFlag = true;
                        return;
                    }
                }
            });
        }
        catch (AVException e)
        {
            downloadDataFailFlag = true;

        }
    }

    public void setInviterCode()
    {
        // Stores the entered code in this user's inviterCode field. On success,
        // inviterCodeSuccessFlag lets Update grant the entry reward, and the panel's copy of the
        // code is updated.
        AVQuery<AVObject> query2 = new AVQuery<AVObject>("gameData").
        WhereEqualTo("userName", getUserUniqId());

        try
        {
            query2.FindAsync().ContinueWith(t =>
            {
                if (t.IsCanceled || t.IsFaulted)
                {
                    downloadDataFailFlag = true;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;

                    if (result != null)
                    {
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        if (gameData == null)
                        {
                            downloadDataFailFlag = true;
                            return;
                        }
                        else
                        {
                            gameData["inviterCode"] = inviterCode;

                            gameData.SaveAsync().ContinueWith(t6 =>
                            {
                                if (t6.IsCanceled || t6.IsFaulted)
                                {
                                    downloadDataFailFlag = true;
                                    return;
                                }
                                inviterCodeSuccessFlag = true;
                                invitePanel.inviterCode = inviterCode;
                            });
                        }
                    }

                    else
                    {
                        downloadDataFailFlag = true;
                        return;
                    }
                }
            });
        }
        catch (AVException e)
        {
            downloadDataFailFlag = true;
        }
    }

    public void addInviteNum()
    {
        // Claims one invite reward under the same loading-panel guard against repeat taps.
        if (loadingPanel.gameObject.active)
            return;
        //loading
        loadingText.text = SDGameManager.T("LOADING");
        showLoading();

        // Raises this user's inviteCodeGetNum by one, for example from 2 to 3.
        // inviteRewardAddNumSuccessFlag then lets Update grant gems and refresh the panel.
        AVQuery<AVObject> query2 = new AVQuery<AVObject>("gameData").
        WhereEqualTo("userName", getUserUniqId());

        try
        {
            query2.FindAsync().ContinueWith(t =>
            {
                if (t.IsCanceled || t.IsFaulted)
                {
                    downloadDataFailFlag = true;
                }
                else
                {
                    IEnumerable<AVObject> result = t.Result;

                    if (result != null)
                    {
                        var enumerator = result.GetEnumerator();
                        enumerator.MoveNext();
                        AVObject gameData = enumerator.Current;

                        if (gameData == null)
                        {
                            downloadDataFailFlag = true;
                            return;
                        }
                        else
                        {
                            gameData["inviteCodeGetNum"] = int.Parse(gameData["inviteCodeGetNum"].ToString()) + 1;

                            gameData.SaveAsync().ContinueWith(t6 =>
                            {
                                if (t6.IsCanceled || t6.IsFaulted)
                                {
                                    downloadDataFailFlag = true;
                                    return;
                                }
                                inviteRewardAddNumSuccessFlag = true;
                            });
                        }
                    }

                    else
                    {
                        downloadDataFailFlag = true;
                        return;
                    }
                }
            });
        }
        catch (AVException e)
        {
            downloadDataFailFlag = true;
        }
    }

    public void getGem(int num)
    {
        // Shows the gem reward popup with the amount appended to the prefix text, then adds num
        // gems through SDDataManager.ChangeGem.
        var s = "<color=#FFFFFF>②</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"),
            s, 901, true,
                SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutGemRewardConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
    }
    /// <summary>
    /// Builds a 12-character code from a 57-character alphabet that leaves out i, o, I, O and 0.
    /// </summary>
    public string GetRandomInviteCode()
    {
        string chars = "abcdefghjklmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ123456789";
        string verifyString = string.Empty;
        for (int i = 0; i < 12; i++)
        {
            // 创建验证码是会使用一个随机数
            var rand2 = UnityEngine.Random.Range(0, chars.Length);
            verifyString += chars[rand2];
        }
        return verifyString;
    }


    public void showLoading()
    {
        loadingPanel.gameObject.SetActive(true);
        // Schedules hideLoading after 30 seconds, so the panel closes even when no completion flag
        // arrives.
        Invoke("hideLoading", 30);
    }
    public void hideLoading()
    {
        loadingPanel.gameObject.SetActive(false);
    }






    /// <summary>
    /// Single-button message popup with no title and no callback.
    /// </summary>
    public void popOutMsg(string msg)
    {
        var s = msg;
        SLPopoutController.CreatePopoutAlert(string.Empty,
            s, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
    }
}
