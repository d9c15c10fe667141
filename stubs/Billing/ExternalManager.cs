// Stand-in for the iOS store bridge's ExternalManager: restoring purchases reports to the store
// listener by message, as the native side does: RestoreFailed, as there is no paid purchase here,
// or RestoreSuccess (the player's subscription) when the store takes payment (UnityPurchasing.paid,
// set only by the tests); a link opens through Application.OpenURL. Not the maker's code.
using UnityEngine;

public class ExternalManager : MonoBehaviour
{
	public void RestoreTransaction()
	{
		bool paid = UnityEngine.Purchasing.UnityPurchasing.paid;
		Debug.Log("Restore purchases: " + (paid ? "the subscription" : "nothing to restore"));
		foreach (GameObject go in Engine.AllObjects()) go.SendMessage(paid ? "RestoreSuccess" : "RestoreFailed", string.Empty);
	}

	public static void OpenLink(string url) { Application.OpenURL(url); }
}
