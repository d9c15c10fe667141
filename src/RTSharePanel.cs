using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offered once after a rebirth (RTRebornInfo): shows the battle team and the generation, and
/// shares them through the Android activity's ShareApp, as RTInvitePanel shares its invite.
/// </summary>
public class RTSharePanel : MonoBehaviour
{
	public SDPageController pageController;

	public Text rebornTimesText;

	void Start()
	{
	}

	/// <summary>
	/// SDGameManager.DEBUG_ENABLE_SHARE switches the offer off.
	/// </summary>
	public void showSharePanel()
	{
		if (!PersistentSingleton<SDGameManager>.Instance.DEBUG_ENABLE_SHARE)
		{
			return;
		}
		transform.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(transform);
		rebornTimesText.text = SDGameManager.T("RebornTimes") + PersistentSingleton<SDDataManager>.Instance.GetDimension();
		pageController.showHeroesToShare();
	}

	public void shareBtnTapped()
	{
		string linkUrl = "https://play.google.com/store/apps/details?id=com.example.herogame";
		string msg = rebornTimesText.text + " " + linkUrl;
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if (activity != null)
		{
			activity.Call("ShareApp", msg, SDGameManager.T("Share"), "");
		}
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
