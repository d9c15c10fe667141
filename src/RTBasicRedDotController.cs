using UnityEngine;

/// <summary>
/// Base of the red-dot badges. redDot is the dot the badge shows or hides; each subclass overrides
/// CheckRedDot with its own rule, and a plain badge only shows or hides when told to.
/// </summary>
public class RTBasicRedDotController : MonoBehaviour
{
	public Transform redDot;

	public bool isShowRedDot;

	public virtual void CheckRedDot()
	{
	}

	public void showRedDot()
	{
		isShowRedDot = true;
		redDot.gameObject.SetActive(true);
	}

	public void hideRedDot()
	{
		isShowRedDot = false;
		redDot.gameObject.SetActive(false);
	}
}
