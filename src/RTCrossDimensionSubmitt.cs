/*
 * On start, it submits cross-dimension data when the dimension isn't 0. It then gives the Android
 * back controller this scene's loading panel and clears its exiting flag.
 */
using UnityEngine;

public class RTCrossDimensionSubmitt : MonoBehaviour {
	public Transform loadingPanel;

	private void Start()
	{
		if (PersistentSingleton<SDDataManager>.Instance.GetDimension () != 0) {
			PersistentSingleton<RTSubmitController>.Instance.crossDimensionSubmit();
		}

		PersistentSingleton<RTAndroidBackController>.Instance.loadingPanel = loadingPanel;
		PersistentSingleton<RTAndroidBackController>.Instance.isExiting = false;
	}
}
