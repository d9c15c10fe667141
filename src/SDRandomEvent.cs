using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A chance event between battles: half the time, or always with a hero who brings luck, the
/// heroes find coins, as many as a boss chest's gold; otherwise they find nothing. Closing it goes
/// on to the next battle (SDGameController.hideEventLayer).
/// </summary>
public class SDRandomEvent : MonoBehaviour
{
	public Text eventText;

	public void InitEvent()
	{
		if (PersistentSingleton<SDGameManager>.Instance.alwaysGoodEvent || Random.value < 0.5f)
		{
			int level = PersistentSingleton<SDGameManager>.Instance.currentLevel;
			Number coin = new Number((int)(level * level * Random.Range(0.8f, 1.2f)) + 1);
			PersistentSingleton<SDDataManager>.Instance.AddCoin(coin);
			eventText.text = SDGameManager.T("RandomEventGood") + " +" + coin;
		}
		else
		{
			eventText.text = SDGameManager.T("RandomEventBad");
		}
	}
}
