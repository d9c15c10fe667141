// Stand-in for the iOS store bridge's ExternalManager: restoring purchases restores nothing (there
// is no paid purchase here) and reports the failure to the store listener's RestoreFailed, as the
// native side does by message; a link opens through Application.OpenURL. Not the maker's code.
using UnityEngine;

public class ExternalManager : MonoBehaviour
{
	public void RestoreTransaction()
	{
		Debug.Log("Restore purchases: nothing to restore");
		foreach (GameObject go in Engine.AllObjects()) go.SendMessage("RestoreFailed", string.Empty);
	}

	public static void OpenLink(string url) { Application.OpenURL(url); }
}
