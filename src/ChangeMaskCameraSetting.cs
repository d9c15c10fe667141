/*
 * Sets the camera on this object to clear only depth at start, and to clear nothing once
 * changeCameraSetting is called.
 */
using UnityEngine;

public class ChangeMaskCameraSetting : MonoBehaviour
{
    protected Camera maskCamera;
    void Start()
    {
        maskCamera = this.transform.GetComponent<Camera>();
        maskCamera.clearFlags = CameraClearFlags.Depth;
    }

    public void changeCameraSetting()
    {
        maskCamera = this.transform.GetComponent<Camera>();
        maskCamera.clearFlags = CameraClearFlags.Nothing;
    }
}
