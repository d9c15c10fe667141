using UnityEngine;

/// <summary>
/// The revive offer when every hero has fallen: an ad (RTAdsController.watchAdsForRevive) brings
/// the team back, or the player gives up and the run ends on the fail panel.
/// </summary>
public class RTGameRevive : MonoBehaviour
{
	/// <summary>
	/// The revives counted for today start again on a new day.
	/// </summary>
	public void initGameRevive()
	{
		SDGameController.Instance.checkLastReviveTime();
	}

	public void giveUpBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
		// Without a revive left, the game controller shows the fail panel.
		PersistentSingleton<SDGameManager>.Instance.canRevive = false;
		SDGameController.Instance.gameFail();
	}
}
