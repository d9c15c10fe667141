/*
 * Handles the two buttons on the game-over screen: one returns to the home scene, and the other
 * restarts the run from its starting level.
 */
using UnityEngine;

public class SDGameFail : MonoBehaviour {

	void Start () {
		
	}
	public	void homeBtnTapped()
	{
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		SLLoadingSceneController.LoadScene("HomeScene");
		// The flag is set after the scene load is requested.
		PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true;
	}

	public	void replayBtnTapped()
	{
		// Resets the level and the finished flag before the load, so GameScene starts a fresh run.
		PersistentSingleton<SDGameManager>.Instance.currentLevel = PersistentSingleton<SDGameManager>.Instance.startLevel;
		PersistentSingleton<SDGameManager>.Instance.isGameFinished = false;
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		SLLoadingSceneController.LoadScene("GameScene");
	}
}
