/*
 * Sets a localized publisher text on Start and moves to the Open scene through
 * SLLoadingSceneController. It counts each of those moves in PlayerPrefs, and the skip button
 * works only once that count reaches two.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RTOpenScene : MonoBehaviour
{
    public Text publishText;

    void Start()
    {
        if (publishText != null)
        {
            publishText.text = SDGameManager.T("PUBLISH_BY_ZALRELIX");
        }
    }

    /// <summary>
    /// Set by the coroutine so repeated taps start only one scene change; nothing here clears it.
    /// </summary>
    private bool flag = false;
    public void gotoSwordInTheStoneScene() {

        if (flag) {
            return;
        }

        StartCoroutine(IEGotoSwordInTheStoneScene());
    }

    public IEnumerator IEGotoSwordInTheStoneScene() {
        flag = true;

        yield return new WaitForSeconds(0.1f);
        SLLoadingSceneController.LoadScene("Open");
        SLLoadingSceneController.loadingScenePreAnimationName = "black";
        PlayerPrefs.SetInt("StartAnimWatchTimes",PlayerPrefs.GetInt("StartAnimWatchTimes",0) + 1);
    }

    public void skipAnimBtnTapped() {
        // With StartAnimWatchTimes at 0 or 1 the skip tap does nothing; from 2 upward it takes the
        // same path as a normal finish.
        if(PlayerPrefs.GetInt("StartAnimWatchTimes",0) >= 2){
            gotoSwordInTheStoneScene();
        }
    }
}
