/*
 * Backs up and restores player progress in a LeanCloud "gameData" table, with one record per
 * game-center player id stored in userName. Upload and download each start from a confirm dialog
 * and pass a game-center login check before querying the player's record. Upload creates or
 * overwrites that record from the saved GDE data string and a set of PlayerPrefs integers, and
 * download writes those values back locally. Upload success and any failure set one of two flags,
 * which Update turns into popups. A successful download opens its own alert from
 * savePlayerPrefsData. The same query also fills a text with the record's last update time.
 */
using UnityEngine;
using LeanCloud;
using UnityEngine.UI;

public class RTLeanCloudManager : MonoBehaviour
{
    /// <summary>
    /// Cached game-center player id. getUserUniqId fills it on the first call after login and
    /// reuses it afterwards.
    /// </summary>
    public string UserUniqId = string.Empty;
    /// <summary>
    /// Set in an upload save continuation and cleared by Update when the success message is shown.
    /// </summary>
    private bool uploadDataSuccessFlag;
    /// <summary>
    /// Set on failures of upload, download and sign-up: a failed or cancelled query or save, a missing
    /// record on download, or an exception while starting a query. Update clears it and shows the generic
    /// failure popup.
    /// </summary>
    private bool downloadDataFailFlag; 
    /// <summary>
    /// Optional. When it is unassigned, refreshLastUploadDataTime does nothing.
    /// </summary>
    public Text uploadDataTimeText;
    /// <summary>
    /// Work queued from task continuations and run by Update on the main thread.
    /// </summary>
    private readonly System.Collections.Generic.Queue<System.Action> mainThreadActions = new System.Collections.Generic.Queue<System.Action>();

    private void runOnMainThread(System.Action action)
    {
        lock (mainThreadActions)
        {
            mainThreadActions.Enqueue(action);
        }
    }

    void Start()
    {
        uploadDataSuccessFlag = false;
        downloadDataFailFlag = false; 
        refreshLastUploadDataTime();
    }

    /// <summary>
    /// Clears the text, then looks up the logged-in player's record and writes its updatedAt value
    /// into the text. The text stays empty if the player is not logged in, the query fails or is
    /// cancelled, or no record exists.
    /// </summary>
    public void refreshLastUploadDataTime()
    {

        if (uploadDataTimeText != null)
        {

            uploadDataTimeText.text = string.Empty;
            if (GameCenterManager.IsPlayerAuthenticated)
            {
                AVQuery<AVObject> query = new AVQuery<AVObject>("gameData")
                .WhereEqualTo("userName", this.getUserUniqId());
                // This catch covers only exceptions thrown while starting the query. Failures of
                // the query itself arrive as a faulted or cancelled task inside the continuation.
                try
                {
                    query.FindAsync().ContinueWith(t =>
                    {
                        Debug.Log("checkuploadData  result");
                        if (t.IsCanceled || t.IsFaulted)
                        {

                            return;
                        }
                        var result = t.Result;
                        Debug.Log("uploadData result success");
                        if (result != null)
                        {
                            Debug.Log("uploadData exist");
                            // Only the first matching record is read, and any further matches are
                            // ignored. The upload and download paths below follow the same rule.
                            var avObjects = result.GetEnumerator();
                            avObjects.MoveNext();
                            AVObject gameData = avObjects.Current;
                            if (gameData == null)
                            {
                                Debug.Log("uploadData current data not exist ");
                            }
                            else
                            {
                                Debug.Log("uploadData current data exist ");
                                runOnMainThread(() => uploadDataTimeText.text = gameData.UpdatedAt.ToString());
                            }
                        } else
                        {
                            Debug.Log("uploadData not exist ");
                        }
                    });
                } catch (AVException e)
                {
                    Debug.Log("avException" + e);
                }
            }
        }
    }

    /// <summary>
    /// Handles at most one flag per frame, success first. If both flags are set, the failure popup
    /// appears on the following frame.
    /// </summary>
    void Update()
    {
        System.Action[] pending;
        lock (mainThreadActions)
        {
            pending = mainThreadActions.ToArray();
            mainThreadActions.Clear();
        }
        foreach (System.Action action in pending)
        {
            action();
        }

        if (uploadDataSuccessFlag)
        {
            uploadDataSuccessFlag = false;
            popUploadSuccessMsg();
        } else if (downloadDataFailFlag)
        {
            downloadDataFailFlag = false;
            popOutFailMsg();
        }
    }

    /// <summary>
    /// Returns an empty string whenever the player is not logged in, even if an id was cached
    /// earlier. Otherwise it stores Player.Id on first use and returns the cached value from then
    /// on.
    /// </summary>
    public string getUserUniqId()
    {
        if (!GameCenterManager.IsPlayerAuthenticated)
        {
            return string.Empty;
        } 

        if (this.UserUniqId == string.Empty)
        {
            this.UserUniqId = GameCenterManager.Player.Id;

        }
        return this.UserUniqId;
    }

    /// <summary>
    /// Asks for confirmation first. Only confirm goes on to the login check and upload, and cancel
    /// closes the dialog without further action.
    /// </summary>
    public void uploadBtnTapped()
    {
        SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("UPLOAD_DATA_HINT"), FONT_SIZE.DEFAULT, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType) =>
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                this.checkUserLogInStateToUpload();
            } else if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
            {

            }
        }, "con");
    }

    /// <summary>
    /// Same confirm flow as upload, leading to the login check and downloadData.
    /// </summary>
    public void downloladBtnTapped()
    {
        SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("DOWNLOAD_DATA_HINT"), FONT_SIZE.DEFAULT, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType) =>
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                this.checkUserLogInStateToDownload();
            }
            else if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
            {

            }
        }, "con");
    }

    /// <summary>
    /// Reads the GDE data string and the PlayerPrefs values before the query is sent. The record
    /// therefore holds the values from the moment the upload started, not from when the query
    /// returns.
    /// </summary>
    public void uploadData()
    {
        Debug.Log("uploadData");
        string gdeData = GameDataEditor.GDEDataManager.GetSavedData();
        // Keys that were never set are uploaded with these defaults, so a created record always
        // carries every field.
        int firstTimePass100 = PlayerPrefs.GetInt("firstTimePass100", 0);
        int firstTimePass500 = PlayerPrefs.GetInt("firstTimePass500", 0);
        int tut_reborn = PlayerPrefs.GetInt("tut_reborn", 0);
        int tut_ending = PlayerPrefs.GetInt("tut_ending", 0);
        int JobsLockState = PlayerPrefs.GetInt("JobsLockState", 0);
        int ForgeLockState = PlayerPrefs.GetInt("ForgeLockState", 0);
        int mainMissionProgress = PlayerPrefs.GetInt("mainMissionProgress", 12001);
        int tut_reborn_enter_congress = PlayerPrefs.GetInt("tut_reborn_enter_congress", 0);

        Debug.Log("GDEDATA:" + gdeData);
      
        AVQuery<AVObject> query = new AVQuery<AVObject>("gameData")
            .WhereEqualTo("userName", this.getUserUniqId());
        try {

            // There are three outcomes: a failed query sets the failure flag, a found record is
            // overwritten, and a missing record is created with the same fields.
            query.FindAsync().ContinueWith(t =>
            {
                Debug.Log("uploadData  result");
                if (t.IsCanceled || t.IsFaulted)
                {
                    downloadDataFailFlag = true;
                    return;
                }
                var result = t.Result;

                Debug.Log("uploadData result success");
                if (result != null)
                {
                    Debug.Log("uploadData exist");
                    var avObjects = result.GetEnumerator();
                    avObjects.MoveNext();
                    AVObject gameData = avObjects.Current;
                    // Reached when the query succeeded but matched no record, which is the case on
                    // this player's first upload.
                    if (gameData == null)
                    {
                        Debug.Log("uploadData current data not exist ");

                        // coin and gem are read from SDDataManager here, at save time, rather than
                        // in the snapshot above. downloadData does not read either field back.
                        AVObject gameData2 = new AVObject("gameData") {
                            { "userName",       this.getUserUniqId() },
                            { "coin",           PersistentSingleton<SDDataManager>.Instance.GetCoin() },
                            { "gem",            PersistentSingleton<SDDataManager>.Instance.GetGem() },
                            { "GDEData",        gdeData },
                            { "firstTimePass100",        firstTimePass100 },
                            { "firstTimePass500",        firstTimePass500 },
                            { "tut_reborn",        tut_reborn },
                            { "tut_ending",        tut_ending },
                            { "JobsLockState",        JobsLockState },
                            { "ForgeLockState",        ForgeLockState },
                            { "mainMissionProgress",        mainMissionProgress },
                            { "tut_reborn_enter_congress",        tut_reborn_enter_congress },
                        };

                        gameData2.SaveAsync().ContinueWith(t2 =>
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
                        // The existing record is first saved unchanged. Only in that save's
                        // continuation are the fields assigned and saved a second time, and the
                        // success flag is set when the second save finishes.
                        gameData.SaveAsync().ContinueWith(t3 =>
                        {
                            gameData["userName"] = this.getUserUniqId();
                            gameData["coin"] = PersistentSingleton<SDDataManager>.Instance.GetCoin();
                            gameData["gem"] = PersistentSingleton<SDDataManager>.Instance.GetGem();
                            gameData["GDEData"] = gdeData;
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
                    Debug.Log("uploadData not exist ");
                    // This field list matches the create branch above and the overwrite branch.
                    // All three must stay in step with the fields that downloadData reads.
                    AVObject gameData = new AVObject("gameData") {
                               { "userName",       this.getUserUniqId() },
                               { "coin",           PersistentSingleton<SDDataManager>.Instance.GetCoin() },
                               { "gem",            PersistentSingleton<SDDataManager>.Instance.GetGem() },
                               { "GDEData",        gdeData },
                               { "firstTimePass100",        firstTimePass100 },
                               { "firstTimePass500",        firstTimePass500 },
                               { "tut_reborn",        tut_reborn },
                               { "tut_ending",        tut_ending },
                               { "JobsLockState",        JobsLockState },
                               { "ForgeLockState",        ForgeLockState },
                               { "mainMissionProgress",        mainMissionProgress },
                               { "tut_reborn_enter_congress",        tut_reborn_enter_congress },
                    };
                    gameData.SaveAsync().ContinueWith(t5 =>
                    {
                        if (t5.IsCanceled || t5.IsFaulted)
                        {
                            downloadDataFailFlag = true;
                            return;
                        }
                        uploadDataSuccessFlag = true;
                    });
                }
            });
        } catch (AVException e)
        {
            downloadDataFailFlag = true;
        } 
    }

    public void popUploadSuccessMsg()
    {
        Debug.Log("上传数据成功");
        popOutMsg(SDGameManager.T("UPLOAD_DATA_SUCCESS_HINT"));
    }

    /// <summary>
    /// Looks up the player's record. When one is found, it reads the GDE string and eight integer
    /// fields and passes them to savePlayerPrefsData. A failed query or a missing record sets the
    /// failure flag instead.
    /// </summary>
    public void downloadData()
    {
        Debug.Log("downloadData");
        AVQuery<AVObject> query = new AVQuery<AVObject>("gameData")
            .WhereEqualTo("userName", this.getUserUniqId());
        Debug.Log("query 1" + query);
        try
        {
            query.FindAsync().ContinueWith(t =>
            {
                Debug.Log("query 2" + query.Condition);
                if (t.IsCanceled || t.IsFaulted)
                {
                    Debug.Log("download fail" + t);
                    downloadDataFailFlag = true;
                    return;
                }
                Debug.Log("download result" + t.Result);
                var result = t.Result;
                if (result != null)
                {
                    var avObjects = result.GetEnumerator();
                    avObjects.MoveNext();
                    AVObject gameData = avObjects.Current;
                    if (gameData != null)
                    {
                        // These field names must match those written by uploadData. The values are
                        // taken from the record as stored, so any defaults applied at upload time
                        // come back unchanged.
                        string _GDEData = gameData.Get<string>("GDEData");
                        int _firstTimePass100 = gameData.Get<int>("firstTimePass100");
                        int _firstTimePass500 = gameData.Get<int>("firstTimePass500");
                        int _tut_reborn = gameData.Get<int>("tut_reborn");
                        int _tut_ending = gameData.Get<int>("tut_ending");
                        int _JobsLockState = gameData.Get<int>("JobsLockState");
                        int _ForgeLockState = gameData.Get<int>("ForgeLockState");
                        int _mainMissionProgress = gameData.Get<int>("mainMissionProgress");
                        int _tut_reborn_enter_congress = gameData.Get<int>("tut_reborn_enter_congress");

                        runOnMainThread(() => savePlayerPrefsData(_GDEData, _firstTimePass100, _firstTimePass500, _tut_reborn, _tut_ending, _JobsLockState, _ForgeLockState, _mainMissionProgress, _tut_reborn_enter_congress));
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
            });
        } catch (AVException e)
        {
            downloadDataFailFlag = true;
        } 
    }

    public void popOutFailMsg()
    {
        Debug.Log("操作失败");
        popOutMsg(SDGameManager.T("OP_FAIL"));
    }

    /// <summary>
    /// Runs on the main thread after the download succeeds. It restores the GDE data through SaveByLeanCloudDData
    /// and overwrites the eight PlayerPrefs keys. It then shows a single-button alert whose confirm
    /// quits the application.
    /// </summary>
    public void savePlayerPrefsData(string GDEData, int firstTimePass100, int firstTimePass500, int tut_reborn, int tut_ending, int JobsLockState, int ForgeLockState, int mainMissionProgress, int tut_reborn_enter_congress)
    {
        GameDataEditor.GDEDataManager.SaveByLeanCloudDData(GDEData);
        PlayerPrefs.SetInt("firstTimePass100", firstTimePass100);
        PlayerPrefs.SetInt("firstTimePass500", firstTimePass500);
        PlayerPrefs.SetInt("tut_reborn", tut_reborn);
        PlayerPrefs.SetInt("tut_ending", tut_ending);
        PlayerPrefs.SetInt("JobsLockState", JobsLockState);
        PlayerPrefs.SetInt("ForgeLockState", ForgeLockState);
        PlayerPrefs.SetInt("mainMissionProgress", mainMissionProgress);
        PlayerPrefs.SetInt("tut_reborn_enter_congress", tut_reborn_enter_congress);
        string showMsg = SDGameManager.T("DOWNLOAD_DATA_SUCCESS_HINT");
        SLPopoutController.CreatePopoutAlert(string.Empty, showMsg, FONT_SIZE.DEFAULT, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType actionType) =>
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                Application.Quit();
            }
        }, string.Empty);
    }

    /// <summary>
    /// Passes an empty string through the same restore call that download uses.
    /// </summary>
    public void DEBUG_SAVE_GDEData()
    {
        string gdeData = string.Empty;
        GameDataEditor.GDEDataManager.SaveByLeanCloudDData(gdeData);
    }

    /// <summary>
    /// Signs up a LeanCloud user whose username and email are both the game-center id, with a random
    /// password.
    /// </summary>
    public void registerUser()
    {
        Debug.Log("registerUser");
        string username = this.getUserUniqId();
        string password = System.Guid.NewGuid().ToString("N");
        string email = this.getUserUniqId();
        AVUser user = new AVUser();
        user.Username = username;
        user.Password = password;
        user.Email = email;

        user.SignUpAsync().ContinueWith(t =>
        {
            if (t.IsCanceled || t.IsFaulted)
            {
                downloadDataFailFlag = true;
                return;
            }
            string result = user.ObjectId;
        });
    }   

    /// <summary>
    /// Shows the not-logged-in message and stops unless game center reports an authenticated
    /// player. uploadData does not repeat this check itself.
    /// </summary>
    public void checkUserLogInStateToUpload()
    {
        Debug.Log("checkUserLogInStateToUpload");
        if (!GameCenterManager.IsPlayerAuthenticated)
        {
            popOutMsg(SDGameManager.T("NOT_LOGIN_GAME_CENTER")); 
            return;
        }

        this.uploadData();
    }

    /// <summary>
    /// Same gate as the upload path, leading to downloadData.
    /// </summary>
    public void checkUserLogInStateToDownload()
    {
        Debug.Log("checkUserLogInStateToDownload");
        if (!GameCenterManager.IsPlayerAuthenticated)
        {
            popOutMsg(SDGameManager.T("NOT_LOGIN_GAME_CENTER"));
            return;
        }

        this.downloadData();
    }

    public void deliveryGiftToAllUser()
    {

    }

    /// <summary>
    /// Shows a confirm-only alert with no callback, so closing it has no further effect.
    /// </summary>
    public void popOutMsg(string msg)
    {
        string showMsg = msg;
        SLPopoutController.CreatePopoutAlert(string.Empty, showMsg, FONT_SIZE.DEFAULT, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty); 
    }



}
