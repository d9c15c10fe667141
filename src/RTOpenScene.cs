/*
 * Shows the localised publisher text. After 0.1 seconds it loads the Open scene with a black
 * pre-animation and adds one to the watch count. Skip works only once that count reaches 2, and
 * flag blocks a second load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class RTOpenScene : MonoBehaviour {
	public Text publishText;
	private bool flag = false;

	private void Start()
	{
		if (publishText != null) 
		{
			publishText.text = SDGameManager.T ("PUBLISH_BY_ZALRELIX");
		}
	}
	
	public void  gotoSwordInTheStoneScene() {
		if (flag) {
			return;
		}
		StartCoroutine (IEGotoSwordInTheStoneScene ());
	}

	public IEnumerator IEGotoSwordInTheStoneScene()
	{
		flag = true;
		yield return new WaitForSeconds (0.1f);
		SLLoadingSceneController.LoadScene ("Open");
		SLLoadingSceneController.loadingScenePreAnimationName = "black";
		PersistentSingleton<SDDataManager>.Instance.settingData.StartAnimWatchTimes++;
	}

	public void skipAnimBtnTapped()
	{
		if (PersistentSingleton<SDDataManager>.Instance.settingData.StartAnimWatchTimes >= 2)
		{
			gotoSwordInTheStoneScene ();
		}
	}
}
