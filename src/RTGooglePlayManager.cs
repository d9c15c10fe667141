/*
 * Reacts to native login and permission results and runs account switching. The Login, ZYLogin and
 * CheckPermission callbacks only set flags on startScene, SDGameManager or RTShanJiPay.
 * SwitchToOpenScene either reloads Open at once or asks the player, then starts uploadData. The
 * save continuation sets uploadDataSuccessFlag, and Update reloads Open with isChangeZYAccount
 * set. isUploading turns away repeat switch requests while one is in progress. loginZY calls the
 * current activity, obtained and cached by InitGP.
 */
using System.Collections;
using System.Collections.Generic;
using LeanCloud;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RTGooglePlayManager : MonoBehaviour {

    /// <summary>
    /// May be unassigned; every callback that uses it checks for null first.
    /// </summary>
    public RTStartScene startScene;
    AndroidJavaObject m_ANObj;
    /// <summary>
    /// Set by the save-task continuation in uploadData; Update consumes it and performs the scene
    /// switch.
    /// </summary>
    public bool uploadDataSuccessFlag;
    bool uploadDataFailFlag;
    /// <summary>
    /// Set on entry to SwitchToOpenScene. It is cleared by Update after a completed or failed upload,
    /// and when the player dismisses the upload prompt.
    /// </summary>
    public bool isUploading;
    public Transform loadingPanel;

    public void showLoading() {
        loadingPanel.gameObject.SetActive(true);
    }

    public void hideLoading() {
        loadingPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Records that login failed by marking Google Play as unsupported on the start scene.
    /// </summary>
    public void LoginFail() {
        if (startScene != null) {
            startScene.isDeviceSupportGooglePlay = false;
        }
    }

    public void LoginSuccess() {
        if (startScene != null) {
            startScene.isDeviceSupportGooglePlay = true;
        }
    }

    public void ZYLoginFail() {
        PersistentSingleton<SDGameManager>.Instance.isZYLogin = false;
    }

    /// <summary>
    /// Keeps the native user id on RTShanJiPay before marking the account as logged in.
    /// </summary>
    public void ZYLoginSuccess(string userId) {
        PersistentSingleton<RTShanJiPay>.Instance.p_userId = userId;
        PersistentSingleton<SDGameManager>.Instance.isZYLogin = true;
    }

    /// <summary>
    /// The string argument is not read; only the outcome is recorded.
    /// </summary>
    public void CheckPermissionFail(string str) {
        if (startScene != null) {
            startScene.isAllPermissionOK = false;
        }
        
    }
    public void CheckPermissionSuccess(string str) {
        if (startScene != null) {
            startScene.isAllPermissionOK = true;
        }
    }

    /// <summary>
    /// Flow depends on the active scene. GameScene and HomeScene upload after a confirm. In "new",
    /// a dimension of 0 reloads Open directly and anything else uploads first. Open always reloads
    /// directly.
    /// </summary>
    public void SwitchToOpenScene(string str) {
        if (isUploading) {
            return;
        }
        isUploading = true;
        string currentSceneName = SceneManager.GetActiveScene().name;
        // The reload here happens in Update once the upload flags completion, not in this method.
        if (currentSceneName == "GameScene" || currentSceneName == "HomeScene") {
            string content =SDGameManager.T("点击“好的”后会自动上传当前账号的存档，上传成功后会自动回到游戏开始页，再进行账号切换。");
            SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true,
                SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) => {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                        PersistentSingleton<SDGameManager>.Instance.isUploadingZYData = true;
                        uploadData();
                    } else {
                        isUploading = false;
                    }
                    
                }, string.Empty);
        }

        // With dimension 0 there is nothing uploaded, and isChangeZYAccount is set before Open
        // reloads.
        if (currentSceneName == "new") {
            if (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 0) {
                PersistentSingleton<SDGameManager>.Instance.isChangeZYAccount = true;
                SLLoadingSceneController.LoadScene("Open");
                SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
            } else {
                string content = SDGameManager.T("点击“好的”后会自动上传当前账号的存档，上传成功后会自动回到游戏开始页，再进行账号切换。");
                SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true,
                    SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) => {
                        if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                            PersistentSingleton<SDGameManager>.Instance.isUploadingZYData = true;
                            uploadData();
                        } else {
                            isUploading = false;
                        }
                    }, string.Empty);
            }
        }
        // Reloading Open while already in it, with isChangeZYAccount set, restarts the start page
        // for the account change.
        if (currentSceneName == "Open") {
            PersistentSingleton<SDGameManager>.Instance.isChangeZYAccount = true;
            SLLoadingSceneController.LoadScene("Open");
            SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
        }
    }

    /// <summary>
    /// Builds the same "gameData" record as the back-key uploader: it updates the first record
    /// whose userName matches lastZYLoginAccount, or creates one. Success is signalled only through
    /// uploadDataSuccessFlag, and a failure through uploadDataFailFlag, which releases isUploading instead of an exit guard.
    /// </summary>
    public void uploadData() {
        showLoading();
        Debug.Log("Cathy自动上传数据中...");
        // Snapshot taken before the query, so the upload reflects state at the moment of the call.
        string data = GameDataEditor.GDEDataManager.GetSavedData();
        int firstTimePass100 = PersistentSingleton<SDDataManager>.Instance.settingData.firstTimePass100;
        int firstTimePass500 = PersistentSingleton<SDDataManager>.Instance.settingData.firstTimePass500;
        int tut_reborn = PersistentSingleton<SDDataManager>.Instance.settingData.tut_reborn;
        int tut_ending = PersistentSingleton<SDDataManager>.Instance.settingData.tut_ending;
        int JobsLockState = PersistentSingleton<SDDataManager>.Instance.settingData.JobsLockState;
        int ForgeLockState = PersistentSingleton<SDDataManager>.Instance.settingData.ForgeLockState;
        int mainMissionProgress = PersistentSingleton<SDDataManager>.Instance.settingData.mainMissionProgress;
        int tut_reborn_enter_congress = PersistentSingleton<SDDataManager>.Instance.settingData.tut_reborn_enter_congress;
        Debug.Log("Cathy自动上传" + PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount + "数据中...");
        var query = new AVQuery<AVObject>("gameData")
            .WhereEqualTo("userName", PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount);
        try {
            query.FindAsync().ContinueWith(t => {
                // Task failures land here, not in the catch; they raise uploadDataFailFlag so Update
                // shows OP_FAIL and releases isUploading, letting the player retry.
                if (t.IsCanceled || t.IsFaulted) {
                    Debug.Log("Cathy自动上传数据失败1");
                    uploadDataFailFlag = true;
                    return;
                }
                IEnumerable<AVObject> avObjects = t.Result;
                Debug.Log("Pelnolix uploadData result success");
                if (avObjects != null) {
                    Debug.Log("Pelnolix uploadData exist");
                    // Only the first match is used; a null Current sends the code to the create
                    // branch.
                    IEnumerator<AVObject> enumerator = avObjects.GetEnumerator();
                    enumerator.MoveNext();
                    AVObject current = enumerator.Current;
                    if (current == null) {
                        Debug.Log("Pelnolix uploadData current data not exist ");
                        AVObject avObject = new AVObject("gameData") {
                            {"userName", PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount},
                            {"coin", 0},
                            {"onlineTime", PersistentSingleton<SDDataManager>.Instance.GetPlayerOnlineTime()},
                            {"gem", PersistentSingleton<SDDataManager>.Instance.GetGem()},
                            {"GDEData", data},
                            {"firstTimePass100", firstTimePass100},
                            {"firstTimePass500", firstTimePass500},
                            {"tut_reborn", tut_reborn},
                            {"tut_ending", tut_ending},
                            {"JobsLockState", JobsLockState},
                            {"ForgeLockState", ForgeLockState},
                            {"mainMissionProgress", mainMissionProgress},
                            {"tut_reborn_enter_congress", tut_reborn_enter_congress}
                        };
                        // Completion only raises a flag; the scene load happens in the next
                        // Update.
                        avObject.SaveAsync().ContinueWith(t2 => {
                            if (t2.IsCanceled || t2.IsFaulted) uploadDataFailFlag = true;
                            else uploadDataSuccessFlag = true;
                        });
                    }
                    else {
                        Debug.Log("Pelnolix uploadData current data exist ");
                        // All fields are overwritten, with coin set to 0, as in the other two
                        // branches.
                        current["userName"] = PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount;
                        current["coin"] = 0;
                        current["onlineTime"] = PersistentSingleton<SDDataManager>.Instance.GetPlayerOnlineTime();
                        current["gem"] = PersistentSingleton<SDDataManager>.Instance.GetGem();
                        current["GDEData"] = data;
                        current["firstTimePass100"] = firstTimePass100;
                        current["firstTimePass500"] = firstTimePass500;
                        current["tut_reborn"] = tut_reborn;
                        current["tut_ending"] = tut_ending;
                        current["JobsLockState"] = JobsLockState;
                        current["ForgeLockState"] = ForgeLockState;
                        current["mainMissionProgress"] = mainMissionProgress;
                        current["tut_reborn_enter_congress"] = tut_reborn_enter_congress;
                        current.SaveAsync().ContinueWith(t4 => {
                            if (t4.IsCanceled || t4.IsFaulted) uploadDataFailFlag = true;
                            else uploadDataSuccessFlag = true;
                        });
                    }
                }
                else {
                    Debug.Log("Pelnolix uploadData not exist ");
                    AVObject avObject = new AVObject("gameData") {
                        {"userName", PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount},
                        {"coin", 0},
                        {"onlineTime", PersistentSingleton<SDDataManager>.Instance.GetPlayerOnlineTime()},
                        {"gem", PersistentSingleton<SDDataManager>.Instance.GetGem()},
                        {"GDEData", data},
                        {"firstTimePass100", firstTimePass100},
                        {"firstTimePass500", firstTimePass500},
                        {"tut_reborn", tut_reborn},
                        {"tut_ending", tut_ending},
                        {"JobsLockState", JobsLockState},
                        {"ForgeLockState", ForgeLockState},
                        {"mainMissionProgress", mainMissionProgress},
                        {"tut_reborn_enter_congress", tut_reborn_enter_congress}
                    };
                    avObject.SaveAsync().ContinueWith(t5 => {
                        if (t5.IsCanceled || t5.IsFaulted) uploadDataFailFlag = true;
                        else uploadDataSuccessFlag = true;
                    });
                }
            });
        }
        catch (AVException e) {
            // Covers an AVException thrown while starting the query; isUploading is left as it
            // was.
            Debug.Log("Cathy自动上传数据失败2" + e);
            popOutMsg(SDGameManager.T("OP_FAIL"));
        }
    }

    // Update is called once per frame
    void Update() {
        // Acts once per completed save: it clears the flag first, so the scene load is requested
        // only once.
        if (uploadDataSuccessFlag) {
            uploadDataSuccessFlag = false;
            PersistentSingleton<SDGameManager>.Instance.isChangeZYAccount = true;
            SLLoadingSceneController.LoadScene("Open");
            SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
            isUploading = false;
        }
        if (uploadDataFailFlag) {
            uploadDataFailFlag = false;
            popOutMsg(SDGameManager.T("OP_FAIL"));
            isUploading = false;
        }
    }

    /// <summary>
    /// Asks the native activity to start login; if the activity cannot be found, nothing happens.
    /// </summary>
    public void loginZY() {
        if (!InitGP()) return;
        m_ANObj.Call("loginBtnTapped", string.Empty);
    }

    public void popOutMsg(string msg) {
        hideLoading();
        string content = msg;
        // Single-button alert with no callback; the loading panel is hidden first.
        SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
    }

    /// <summary>
    /// Looks up UnityPlayer.currentActivity once and caches it. A thrown lookup or a null result
    /// returns false, and the lookup is retried on the next call.
    /// </summary>
    bool InitGP() {
        if (m_ANObj == null) {
            try {
                Debug.Log("Pelnolix Init GP......");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch {
                Debug.Log("Pelnolix Init GP Fail");
                return false;
            }
        }
        if (m_ANObj == null) {
            Debug.Log("Pelnolix Init GP Not Found");
            return false;
        }
        return true;
    }
}
