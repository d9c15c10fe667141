// Stand-in for the iOS store bridge's ExternalManager: restoring purchases reports by message to
// the store listener on the bridge's own object, as the native side answers the object that
// asked: RestoreFailed, as there is no paid purchase here, or RestoreSuccess (the player's
// subscription) when the store takes payment (UnityPurchasing.paid, set only by the tests); a link
// opens through Application.OpenURL. Not the maker's code.
using UnityEngine;

public class ExternalManager : MonoBehaviour
{
	public void RestoreTransaction()
	{
		bool paid = UnityEngine.Purchasing.UnityPurchasing.paid;
		Debug.Log("Restore purchases: " + (paid ? "the subscription" : "nothing to restore"));
		gameObject.SendMessage(paid ? "RestoreSuccess" : "RestoreFailed", string.Empty);
	}

	public static void OpenLink(string url) { Application.OpenURL(url); }
}
