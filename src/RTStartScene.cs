using UnityEngine;

/// <summary>
/// The title page ("Open"). Start plays the intro ("new") until jianChuXian has set
/// openSceneAnimPlayed to 1 at its end, and goes straight to HomeScene after that; a rebirth sets
/// it back to 0 (RTRelicSelect), so the intro plays again for the new generation. The Android
/// side's login and permission answers are kept here by RTGooglePlayManager.
/// </summary>
public class RTStartScene : MonoBehaviour
{
	public bool isDeviceSupportGooglePlay;

	public bool isAllPermissionOK;

	private bool flag = false;

	void Start()
	{
	}

	public void startBtnTapped()
	{
		if (flag)
		{
			return;
		}
		flag = true;
		if (PlayerPrefs.GetInt("openSceneAnimPlayed", 0) == 0)
		{
			SLLoadingSceneController.LoadScene("new");
		}
		else
		{
			SLLoadingSceneController.LoadScene("HomeScene");
		}
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
	}
}
