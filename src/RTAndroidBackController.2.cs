/*
 * Handles the Android back key through a persistent singleton. Update reads Escape only after a
 * short cooldown. It then fades out the newest panel in popStacks, or acts on the current scene
 * through changeScene when none is listed or the game is finished, and afterwards syncs the pause
 * flag via resumeGame. Other scripts keep popStacks in order with addToStack, removeFromStack and
 * clearStack, so its last entry is the panel the key closes first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RTAndroidBackController : PersistentSingleton<RTAndroidBackController> {
    public bool enableBackBtn = true;
    public List<Transform> popStacks;

    /// <summary>
    /// Seconds left until the key is read. Starting at 0.3 skips presses right at launch, and each
    /// handled press sets it back to 0.3.
    /// </summary>
    public float cdTime = 0.3f;
    // Use this for initialization
    void Start () {
        popStacks.Clear();
    }
	
	// Update is called once per frame
	void Update () {
        if (cdTime > 0f)
        {
            cdTime -= Time.deltaTime;
        }
        else
        {
            if (!enableBackBtn)
                return;
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // The cooldown resets even when a popout is showing and the press is otherwise
                // ignored.
                cdTime = 0.3f;
                if(!SLPopoutController.isShowingPopout)
                {
                    if (popStacks.Count == 0 || SDGameManager.Instance.isGameFinished)
                    {
                        changeScene();
                    }
                    else
                    {
                        // Only fades the top panel; this method leaves it in popStacks.
                        UIEffectManager.Instance.hideAnimFadeOut(popStacks[popStacks.Count - 1]);
                    }
                    resumeGame();
                }
            }
        }
    }

    public void clearStack()
    {
        popStacks.Clear();
    }

    public void addToStack(Transform trans)
    {
        popStacks.Add(trans);
    }

    public void removeFromStack()
    {
        if (popStacks.Count >= 1)
        {
            // List.Remove drops the first entry equal to the last one, so a Transform added twice
            // loses its earlier copy.
            popStacks.Remove(popStacks[popStacks.Count - 1]);
        }
    }

    public void changeScene()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        // Only these three scene names react; in any other scene nothing happens.
        if(sceneName == "HomeScene")
        {
            clearStack();
            SLLoadingSceneController.LoadScene("Open");
            SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
        }
        else if(sceneName == "Open")
        {
            SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("ASK_QUIT_GAME"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d)
            {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    Debug.Log("==========================QUIT");
                    Application.Quit();
                }
            }, "con");
        }
        else if(sceneName == "GameScene")
        {
            SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("BACK_HOME_HINT"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d)
            {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    clearStack();
                    SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
                    SLLoadingSceneController.LoadScene("HomeScene");
                    // Leaving a match resets goldRate to 1, turns isSpeed3ModeEnabled off and sets
                    // isShowInteAds back to true.
                    SDGameManager.Instance.goldRate = 1f;
                    SDGameManager.Instance.isSpeed3ModeEnabled = false;
                    SDGameManager.Instance.isShowInteAds = true;
                }
            }, "con"); 
        }
    }

    public void resumeGame()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "GameScene")
        {
            // In GameScene the pause flag ends up equal to isGameFinished: a finished game stays
            // paused and a running one resumes.
            if(SDGameManager.Instance.isGameFinished)
            {
                SDGameManager.Instance.isGamePaused = true;
            }
            else
            {
                SDGameManager.Instance.isGamePaused = false;
            }
        }
    }
}
