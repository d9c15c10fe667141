using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shakes the camera it is on: a skill cast or a boss coming.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float shakeTime = 0.3f;
	public float strength = 0.2f;

	public void shake()
	{
		transform.DOShakePosition(shakeTime, new Vector3(strength, strength, 0f));
	}
}
