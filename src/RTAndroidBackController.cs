/*
 * Handles the Android back key for the whole game and, on the SHANJI channel, routes quitting
 * through a cloud upload of the current save. Update waits out a short cooldown, finishes a
 * pending exit once an upload has flagged completion, and on Escape either hides the newest entry
 * in popStacks or calls changeScene, then resumeGame. On the SHANJI channel a confirm prompt leads
 * either straight to exitZY or through saveDataBeforeExit and uploadData. The save continuation
 * only sets uploadDataSuccessFlag or uploadDataFailFlag, so the UI and exit steps run later in Update.
 * isExiting keeps a second exit prompt from opening while one is pending.
 */
using System.Collections;
using System.Collections.Generic;
using LeanCloud;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RTAndroidBackController : PersistentSingleton<RTAndroidBackController> {
    /// <summary>
    /// Open popups in the order they were added; the back key acts on the last entry. It only
    /// starts hiding that entry, and taking it out of the list is left to removeFromStack.
    /// </summary>
    public List<Transform> popStacks;
    public bool enableBackBtn = true;
    /// <summary>
    /// Seconds left before Update reacts again. It starts at 0.3, so input is ignored briefly after
    /// start, and it is reset to 0.3 after each Escape so one press is not handled twice.
    /// </summary>
    public float cdTime = 0.3f;
    /// <summary>
    /// The current Android activity, looked up lazily and cached by InitGP.
    /// </summary>
    AndroidJavaObject m_ANObj;
    /// <summary>
    /// Set by the save-task continuation in uploadData and cleared by Update, which then runs the
    /// exit.
    /// </summary>
    public bool uploadDataSuccessFlag;
    bool uploadDataFailFlag;
    public Transform loadingPanel;
    /// <summary>
    /// True from the moment the SHANJI exit prompt opens. It is cleared on cancel, on direct exits,
    /// when the query fails, and by Update after an upload.
    /// </summary>
    public bool isExiting;
    // Start is called before the first frame update
    protected void Start() {
        // Drops any entries assigned in the inspector, so the list starts empty in every run.
        popStacks.Clear();
    }

    public void showLoading() {
        loadingPanel.gameObject.SetActive(true);
    }

    public void hideLoading() {
        loadingPanel.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        // While the cooldown runs, the whole frame is skipped, including the upload-completion
        // check below. For example, at 60 fps a reset to 0.3 covers about 18 frames.
        if (cdTime > 0) {
            cdTime -= Time.deltaTime;
            return;
        }
        // This runs before the enableBackBtn check, so a finished upload still hides the loading
        // panel and exits even when the back key is disabled.
        if (uploadDataSuccessFlag) {
            hideLoading();
            uploadDataSuccessFlag = false;
            isExiting = false;
            PersistentSingleton<SDGameManager>.Instance.isUploadingZYData = false;
            exitZY();
        }
        if (uploadDataFailFlag) {
            uploadDataFailFlag = false;
            popOutMsg(SDGameManager.T("OP_FAIL"));
            isExiting = false;
        }
        if (!enableBackBtn) {
            return;
        }
        // In Unity on Android, the hardware back button arrives as KeyCode.Escape.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            cdTime = 0.3f;
            // While an SLPopoutController alert is showing, popups and scenes are left alone. The
            // channel-specific block below still runs.
            if (!SLPopoutController.isShowingPopout) {
                // A finished game takes the scene path even when popups are open; otherwise only
                // the topmost popup is faded out.
                if (popStacks.Count == 0 || PersistentSingleton<SDGameManager>.Instance.isGameFinished) {
                    changeScene();
                }
                else {
                    PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(popStacks[popStacks.Count - 1]);
                }
                resumeGame();
            }
            // This is evaluated independently of the popup branch above, so on this channel one
            // press can both change scene or hide a popup and open the exit prompt.
            if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI) {
                // An exit prompt or upload is already pending, so a further press adds nothing.
                if (isExiting) {
                    return;
                }
                string currentSceneName = SceneManager.GetActiveScene().name;
                // In these two scenes the game exits at once, with no prompt and no upload.
                if (currentSceneName == "Logo" || currentSceneName == "begin") {
                    exitZY();
                    return;
                }
                // Only these four scenes prompt before exiting; in any other scene the press has
                // no further effect here.
                if (currentSceneName == "GameScene" || currentSceneName == "HomeScene" || currentSceneName == "new"
                                                    || currentSceneName == "Open") {
                    isExiting = true;
                    string content = SDGameManager.T("退出游戏前请使用云存档功能上传数据，以避免游戏进度丢失。是否要退出游戏？");
                    SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true,
                        SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) => {
                            if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                                // From the two main play scenes, confirming always goes through
                                // the upload flow rather than exiting directly.
                                if (currentSceneName == "GameScene" || currentSceneName == "HomeScene") {
                                    saveDataBeforeExit();
                                }
                                if (currentSceneName == "new") {
                                    // In "new", a dimension of 0 exits without uploading; any
                                    // other value uploads first.
                                    if (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 0) {
                                        isExiting = false;
                                        exitZY();
                                    }
                                    else {
                                        saveDataBeforeExit();
                                    }
                                }
                                if (currentSceneName == "Open") {
                                    isExiting = false;
                                    exitZY();
                                }
                            }
                            else {
                                // On cancel the guard is released. HomeScene then opens a settings
                                // panel and GameScene shows an uploading message, both through
                                // SDGameManager.
                                isExiting = false;
                                if (currentSceneName == "HomeScene") {
                                    PersistentSingleton<SDGameManager>.Instance.gotoSettingPanelShanJi();
                                }
                                else if (currentSceneName == "GameScene") {
                                    PersistentSingleton<SDGameManager>.Instance.popUpploadingMessage();
                                }
                            }
                        }, "con");
                }
            }
        }
    }

    /// <summary>
    /// A second, single-button message that explains the automatic upload. Only an OnConfirm result
    /// marks isUploadingZYData and starts uploadData; Update clears that flag after the save
    /// completes.
    /// </summary>
    public void saveDataBeforeExit() {
        string content = SDGameManager.T("点击“好的”后会自动上传当前账号的存档，上传成功后会自动退出。");
        SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) => {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                    PersistentSingleton<SDGameManager>.Instance.isUploadingZYData = true;
                    uploadData();
                }
            }, string.Empty);
    }

    /// <summary>
    /// Writes the current save to the "gameData" class, keyed by userName = lastZYLoginAccount. It
    /// updates the first matching record, or creates one when there is none, with coin always
    /// written as 0. Completion is reported only through uploadDataSuccessFlag or uploadDataFailFlag.
    /// </summary>
    public void uploadData() {
        showLoading();
        Debug.Log("Cathy自动上传数据中...");
        // The save string and setting values are read here, before the query starts, so the upload
        // carries the state as of this call.
        string data = GameDataEditor.GDEDataManager.GetSavedData();
        int firstTimePass100 = PersistentSingleton<SDDataManager>.Instance.settingData.firstTimePass100;
        int firstTimePass500 = PersistentSingleton<SDDataManager>.Instance.settingData.firstTimePass500;
        int tut_reborn = PersistentSingleton<SDDataManager>.Instance.settingData.tut_reborn;
        int tut_ending = PersistentSingleton<SDDataManager>.Instance.settingData.tut_ending;
        int JobsLockState = PersistentSingleton<SDDataManager>.Instance.settingData.JobsLockState;
        int ForgeLockState = PersistentSingleton<SDDataManager>.Instance.settingData.ForgeLockState;
        int mainMissionProgress = PersistentSingleton<SDDataManager>.Instance.settingData.mainMissionProgress;
        int tut_reborn_enter_congress = PersistentSingleton<SDDataManager>.Instance.settingData.tut_reborn_enter_congress;
        Debug.Log("Cathy自动上传"+PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount+"数据中...");
        var query = new AVQuery<AVObject>("gameData")
            .WhereEqualTo("userName", PersistentSingleton<SDGameManager>.Instance.lastZYLoginAccount);
        try {
            // Failures inside the query task come through here, not the catch below. They flag
            // Update to show OP_FAIL and release isExiting so the back key can prompt again.
            query.FindAsync().ContinueWith(t => {
                if (t.IsCanceled || t.IsFaulted) {
                    Debug.Log("Cathy自动上传数据失败1");
                    uploadDataFailFlag = true;
                    return;
                }
                IEnumerable<AVObject> avObjects = t.Result;
                Debug.Log("Pelnolix uploadData result success");
                if (avObjects != null) {
                    Debug.Log("Pelnolix uploadData exist");
                    // Only the first matching record is used. When Current comes back null, a new
                    // record is created instead of updated.
                    IEnumerator<AVObject> enumerator = avObjects.GetEnumerator();
                    enumerator.MoveNext();
                    AVObject current = enumerator.Current;
                    if (current == null) {
                        Debug.Log("Pelnolix uploadData current data not exist ");
                        // Same field set as the update branch and the null-result branch; keep the
                        // three in step when adding a field.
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
                        // Only a flag is set here; hiding the loading panel and exiting happen in
                        // the next Update after the cooldown.
                        avObject.SaveAsync().ContinueWith(t2 => {
                            if (t2.IsCanceled || t2.IsFaulted) {
                                uploadDataFailFlag = true;
                            }
                            else {
                                uploadDataSuccessFlag = true;
                            }
                        });
                    }
                    else {
                        Debug.Log("Pelnolix uploadData current data exist ");
                        // Every field of the existing record is overwritten, including userName
                        // and coin, so the cloud copy matches the local state exactly.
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
                            if (t4.IsCanceled || t4.IsFaulted) {
                                uploadDataFailFlag = true;
                            }
                            else {
                                uploadDataSuccessFlag = true;
                            }
                        });
                    }
                }
                else {
                    // A null result set is treated like no match: a fresh record is created.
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
                        if (t5.IsCanceled || t5.IsFaulted) {
                            uploadDataFailFlag = true;
                        }
                        else {
                            uploadDataSuccessFlag = true;
                        }
                    });
                }
            });
        }
        catch (AVException e) {
            // Reached only for an AVException thrown while starting the query. Unlike the
            // task-failure path, isExiting is not cleared here.
            Debug.Log("Cathy自动上传数据失败2"+e);
            popOutMsg(SDGameManager.T("OP_FAIL"));
        }
    }

    /// <summary>
    /// Hides the loading panel before showing a one-button alert with no callback, so the message
    /// replaces the spinner.
    /// </summary>
    public void popOutMsg(string msg) {
        hideLoading();
        string content = msg;
        SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
    }

    /// <summary>
    /// Saves locally before anything else, so progress is on disk even when the activity cannot be
    /// found and the native exit call is skipped.
    /// </summary>
    public void exitZY() {
        GameDataEditor.GDEDataManager.Save();
        if (!InitGP()) return;
        m_ANObj.Call("exitZY", string.Empty);
    }

    /// <summary>
    /// Gets currentActivity from UnityPlayer on first use. It returns false when the lookup throws
    /// or yields null, and leaves m_ANObj null so the next call tries again.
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

    public void clearStack() {
        popStacks.Clear();
    }

    public void addToStack(Transform trans) {
        popStacks.Add(trans);
    }

    /// <summary>
    /// List.Remove deletes the first equal element, so if the same Transform was added twice, the
    /// earlier copy is the one removed. On an empty list nothing happens.
    /// </summary>
    public void removeFromStack() {
        if (popStacks.Count >= 1) {
            popStacks.Remove(popStacks[popStacks.Count - 1]);
        }
    }

    /// <summary>
    /// Back navigation by scene: HomeScene loads Open, Open asks to quit the app, and GameScene
    /// asks to return home. Any other scene does nothing.
    /// </summary>
    public void changeScene() {
        string currentSceneName = SceneManager.GetActiveScene().name;
        if (currentSceneName == "HomeScene") {
            clearStack();
            SLLoadingSceneController.LoadScene("Open");
            SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
        }
        else if (currentSceneName == "Open") {
            SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("ASK_QUIT_GAME"), 901, true,
                SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, d) => {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                        Debug.Log("==========================QUIT");
                        Application.Quit();
                    }
                }, "con");
        }
        else if (currentSceneName == "GameScene") {
            // Returning home from a game resets gold rate to 1, turns off triple-speed mode and
            // re-enables interstitial ads, but only after the player confirms.
            SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("BACK_HOME_HINT"), 901, true,
                SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, d) => {
                    if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                        clearStack();
                        SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
                        SLLoadingSceneController.LoadScene("HomeScene");
                        PersistentSingleton<SDGameManager>.Instance.goldRate = 1f;
                        PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled = false;
                        PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true;
                    }
                }, "con");
        }
    }

    /// <summary>
    /// In GameScene the pause state is set equal to isGameFinished: a finished game stays paused,
    /// and an unfinished one resumes. Other scenes are untouched.
    /// </summary>
    public void resumeGame() {
        string currentSceneName = SceneManager.GetActiveScene().name;
        if (currentSceneName == "GameScene") {
            if (PersistentSingleton<SDGameManager>.Instance.isGameFinished) {
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            }
            else {
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
            }
        }
    }
    /// <summary>
    /// When focus is lost in Open or new, the game saves locally, but only once SDDataManager
    /// exists and has player data. Unity's bool check on the instance also treats a destroyed
    /// object as missing.
    /// </summary>
    void OnApplicationFocus(bool focus) {
        string currentSceneName = SceneManager.GetActiveScene().name;
        if (currentSceneName == "Open" || currentSceneName == "new") {
            if (PersistentSingleton<SDDataManager>.Instance && PersistentSingleton<SDDataManager>.Instance.playerData != null) {
                if (!focus) {
                    GameDataEditor.GDEDataManager.Save();
                }
            }
        }
    }
    /// <summary>
    /// Same local save as on focus loss, here triggered when the app is paused in Open or new.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        string currentSceneName = SceneManager.GetActiveScene().name;
        if (currentSceneName == "Open" || currentSceneName == "new") {
            if (PersistentSingleton<SDDataManager>.Instance && PersistentSingleton<SDDataManager>.Instance.playerData != null) {
                if (pauseStatus) {
                    GameDataEditor.GDEDataManager.Save();
                }
            }
        }
    }
}
