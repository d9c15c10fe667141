using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold a unit gives up, shown over it: an enemy's gold when it dies, or what a thief steals.
/// The player gets the gold as it shows.
/// </summary>
public class SDGoldController : MonoBehaviour
{
	public Text goldText;

	public void showGold(Number gold)
	{
		PersistentSingleton<SDDataManager>.Instance.AddCoin(gold);
		goldText.text = "+" + gold;
		goldText.gameObject.SetActive(true);
	}

	public void hideGold()
	{
		goldText.gameObject.SetActive(false);
	}
}
