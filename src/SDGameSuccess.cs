using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-run panel's gold: what the run earned, which an ad can double once. The panel's
/// home and replay buttons are SDGameFail's.
/// </summary>
public class SDGameSuccess : MonoBehaviour
{
	public Text goldText;
	public Transform doubleCoinBtn;

	private Number goldNum = Number.Zero;
	private bool isCoinDoubled;

	public void initGameSuccessPanel(Number gold)
	{
		goldNum = gold;
		isCoinDoubled = false;
		goldText.text = string.Empty + goldNum;
		doubleCoinBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// The player gets the run's gold a second time.
	/// </summary>
	public void doubleCoin()
	{
		if (isCoinDoubled)
		{
			return;
		}
		isCoinDoubled = true;
		PersistentSingleton<SDDataManager>.Instance.AddCoin(goldNum);
		goldNum = goldNum * 2;
		goldText.text = string.Empty + goldNum;
		doubleCoinBtn.gameObject.SetActive(false);
	}
}
