/*
 * Schedules local reminders through JPush whenever the app is paused with push enabled, and clears
 * them when it regains focus. PlayerPrefs flags make the schedule step up across pauses. The first
 * pause queues the 10-minute reminder, the next one the 20-minute reminder, and every pause after
 * that the daily one. The id field numbers each scheduled notification.
 */
using UnityEngine;

public class RTPushManager : MonoBehaviour {
    private AndroidJavaObject m_ANObj;

    /// <summary>
    /// Goes up by one for each notification scheduled below.
    /// </summary>
    public int id;
    public void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            Debug.Log("Dana OnApplicationPause true");
            if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush)
            {
                // A PushPermission value of 0 marks the first pause. This branch also sets
                // PushNoti10, so the next pause moves straight on to the 20-minute reminder.
                if (PlayerPrefs.GetInt("PushPermission", 0) == 0)
                {
                    PlayerPrefs.SetInt("PushPermission", 1);
                    PlayerPrefs.SetInt("PushNoti10", 1);
                    pushNotiAfter10Min();
                }
                else if (PlayerPrefs.GetInt("PushNoti10", 0) == 0)
                {
                    PlayerPrefs.SetInt("PushNoti10", 1);
                    pushNotiAfter10Min();
                }
                else if (PlayerPrefs.GetInt("PushNoti20", 0) == 0)
                {
                    PlayerPrefs.SetInt("PushNoti20", 1);
                    pushNotiAfter20Min();
                }
                else
                {
                    pushNotiDaily();
                }
            }
        }
        else
        {
            Debug.Log("Dana OnApplicationPause false");
        }
    }

    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Debug.Log("Dana OnApplicationFocus true");
            // Regaining focus removes all local notifications, including ones queued by earlier
            // pauses.
            clearPush();
        }
        else
        {
            Debug.Log("Dana OnApplicationFocus false");
        }
    }

    public void pushNotiAfter10Min () {
        string pushTitle = SDGameManager.T("NOTI_TITLE_HERO");
        string pushMsg = SDGameManager.T("NOTI_1");
        Debug.Log("jpush dana 10min");
        // Both id arguments get the current value, since id++ yields it before adding one. The 600
        // here, and the 1200 and 86400 below, set each reminder's delay.
        JPush.JPushBinding.AddLocalNotification(id, pushMsg, pushTitle, id++, 600, string.Empty);
    }
	
	public void pushNotiAfter20Min () {
        string pushTitle = SDGameManager.T("NOTI_TITLE");
        string pushMsg = SDGameManager.T("NOTI_2");
        JPush.JPushBinding.AddLocalNotification(id, pushMsg, pushTitle, id++, 1200, string.Empty);
    }

    public void pushNotiDaily()
    {
        string pushTitle = SDGameManager.T("NOTI_TITLE");
        string pushMsg = SDGameManager.T("NOTI_3");
        JPush.JPushBinding.AddLocalNotification(id, pushMsg, pushTitle, id++, 86400, string.Empty);
    }

    public void clearPush()
    {
        JPush.JPushBinding.ClearLocalNotifications();
    }

    public void requestPushPermission()
    {
    }

    private bool InitNotificator()
    {
        return true;
    }
}
