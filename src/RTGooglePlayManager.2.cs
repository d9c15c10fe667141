/*
 * Receives login and permission results and records them on the linked start scene as
 * isDeviceSupportGooglePlay and isAllPermissionOK.
 */
using UnityEngine;

public class RTGooglePlayManager : MonoBehaviour
{

    public RTStartScene startScene;

    public void LoginFail()
    {
        // With no start scene assigned, each callback does nothing. The str argument of the
        // permission callbacks is not read.
        if (startScene != null)
        {
            startScene.isDeviceSupportGooglePlay = false;
        }
    }

    public void LoginSuccess()
    {
        if (startScene != null)
        {
            startScene.isDeviceSupportGooglePlay = true;
        }
    }

    public void CheckPermissionFail(string str)
    {
        if (startScene != null)
        {
            startScene.isAllPermissionOK = false;
        }
    }

    public void CheckPermissionSuccess(string str)
    {
        if (startScene != null)
        {
            startScene.isAllPermissionOK = true;
        }
    }


}
