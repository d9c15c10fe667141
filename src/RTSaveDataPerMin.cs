/*
 * Saves GDE data every 60 seconds of real time and writes a backup every 401 seconds, as long as
 * SDDataManager holds player data. It also saves when the app loses focus or is paused.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;
public class RTSaveDataPerMin : MonoBehaviour
{
    public float t = 60f;
    public float backupt = 401f;

    /// <summary>
    /// Uses unscaled time, so the timers keep running while Time.timeScale is zero. Both countdowns
    /// run only while player data exists. The backup check sits outside that test but can fire only
    /// after its countdown reaches zero.
    /// </summary>
    void Update()
    {
        if (PersistentSingleton<SDDataManager>.Instance)
        {
            if (PersistentSingleton<SDDataManager>.Instance.playerData == null) { return; }
            t -= Time.unscaledDeltaTime;
            if (t <= 0f)
            {
                t = 60f; 
                GameDataEditor.GDEDataManager.Save();
            }
            backupt -= Time.unscaledDeltaTime ;
        }
        if (backupt <= 0f)
        {
            backupt = 401f; 
            GameDataEditor.GDEDataManager.SaveBackup();
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (PersistentSingleton<SDDataManager>.Instance)
        {
            if (PersistentSingleton<SDDataManager>.Instance.playerData == null) { return; }

            // Saves only on focus loss, not when focus returns.
            if (!focus)
            { 
                GameDataEditor.GDEDataManager.Save();
            } 
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (PersistentSingleton<SDDataManager>.Instance)
        {
            if (PersistentSingleton<SDDataManager>.Instance.playerData == null) { return; }
            if (pauseStatus)
            { 
                GameDataEditor.GDEDataManager.Save();
            } 
        }
    }
}
