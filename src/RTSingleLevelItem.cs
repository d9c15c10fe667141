/*
 * Shows a button covering ten floors starting at startLv. initSingleLevelItem writes the floor
 * range and picks a background: sprite 1 when locked, sprite 2 when the player's highest passed
 * level falls in the range, and sprite 0 otherwise. Tapping an unlocked item with a non-empty hero
 * team resets the per-run state on SDGameManager and loads GameScene at startLv.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSingleLevelItem: MonoBehaviour {
	public Text levelText;
	public int startLv;
	public Image lockImg;
	public bool isLevelLocked;
	public CanvasGroup bgCanvasGroup;
	public Image bgImage;
	public Sprite[] bgSprites;

	void Start () {
	}

	public void initSingleLevelItem(){
		// Example: startLv 11 gives the label "11-20F".
		levelText.text = startLv+"-"+(startLv+9) + "F";
		creatRandomEnemyByLevel ();
		if (isLevelLocked) {
			lockImg.gameObject.SetActive (true);

			bgImage.sprite = bgSprites [1];
			bgCanvasGroup.alpha = 1;
		}  else {
			lockImg.gameObject.SetActive (false);

			int maxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();

			// Both ends are inclusive, so a max pass level of 20 highlights the 11-20 item.
			if (maxPassLevel <= startLv+9 &&  maxPassLevel >= startLv) {
				bgImage.sprite = bgSprites [2];
			} else {
				bgImage.sprite = bgSprites [0];
			}
			bgCanvasGroup.alpha = 1;
		}
	}

	public void levelBtnTapped(){
		if (isLevelLocked) {
			string message = SDGameManager.T ("PassLevelFirst");
			SLPopoutController.CreatePopoutMessage (message, 901, null);
		} else {

			// An empty hero team shows a message and stops before any run state is touched.
			if (PersistentSingleton<SDDataManager>.Instance.checkIFHeroTeamEmpty ()) {
				string message = SDGameManager.T ("Select1Knight");
				SLPopoutController.CreatePopoutMessage (message, 901, null);
				return;
			}
			
			PersistentSingleton<SDGameManager>.Instance.gameType = SDConstants.GameType.Normal;
			// The coin balance at run start is recorded; drop counts and the free coin counter are
			// reset to zero.
			PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum = PersistentSingleton<SDDataManager>.Instance.GetCoin();
			PersistentSingleton<SDGameManager> .Instance.isGameFinished = false;

			PersistentSingleton<SDGameManager> .Instance.dropMaterials = new int[SDConstants.materialTypeNum];
			for (int i = 0; i < SDConstants.materialTypeNum; i++) {
				PersistentSingleton<SDGameManager> .Instance.dropMaterials [i] = 0;
			}
			PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes = 0;
			// The max pass level from before the run is saved, and both the start and current
			// level are set to startLv.
			PersistentSingleton<SDGameManager>.Instance.lastMaxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel ();
			PersistentSingleton<SDGameManager>.Instance.startLevel = startLv;
			PersistentSingleton<SDGameManager>.Instance.currentLevel = startLv;
			SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
			SLLoadingSceneController.LoadScene("GameScene");
		}

	}

	public void creatRandomEnemyByLevel(){
	}
		
}
