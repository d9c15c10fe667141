/*
 * Ends the opening: two seconds in, it swaps panel p4 for p5 and plays blackup. Two seconds later
 * it marks the opening as played and, unless isUploadingZYData is set, submits game entry and
 * loads HomeScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class jianChuXian : MonoBehaviour
{
	public GameObject p4;
	public GameObject p5;

	IEnumerator wait()
	{

		yield return new WaitForSeconds(2f);
		p4.SetActive (false);
		p5.SetActive (true);
		GetComponent<Animator> ().Play ("blackup");
		yield return new WaitForSeconds(2f);
		PersistentSingleton<SDDataManager>.Instance.settingData.openSceneAnimPlayed = 1;
		if (!PersistentSingleton<SDGameManager>.Instance.isUploadingZYData) {
			PersistentSingleton<RTSubmitController>.Instance.enterGameSubmit ();
			SLLoadingSceneController.LoadScene ("HomeScene");
			SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		}
	}
	void Start () {
		StartCoroutine (wait());
	}

	// Update is called once per frame
	void Update () {
		
	}
}
