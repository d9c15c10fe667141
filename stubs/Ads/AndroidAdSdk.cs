// Stand-in for the Android video and interstitial ad SDK's Unity component and its listener: a video
// is always ready, and showing one tells the listener it was presented and then dismissed, so the
// reward path runs. Nothing is shown. Not the SDK maker's code.
using UnityEngine;

public interface AndroidVideoAdListener
{
	void onAdsDismissed(string blockId, string result);

	void onAdsPresent(string blockId);

	void onAdsFailure(string error);
}

public class AndroidAdSdk : MonoBehaviour
{
	AndroidVideoAdListener videoListener;

	public void sdkInit(string appId) { Debug.Log("AndroidAdSdk init " + appId); }

	public void initVideoAd(AndroidVideoAdListener listener) { videoListener = listener; }

	public void initInterstitialAd() { Debug.Log("AndroidAdSdk interstitial ad ready"); }

	public bool getVideoAdCacheReady(string blockId) { return true; }

	public void showVideoAd(string blockId)
	{
		Debug.Log("AndroidAdSdk video " + blockId);
		if (videoListener == null)
		{
			Debug.Log("AndroidAdSdk video ad not initialised");
			return;
		}
		videoListener.onAdsPresent(blockId);
		videoListener.onAdsDismissed(blockId, "completed");
	}
}
