/*
 * Shows or hides the attached GameObject based on player progress or on switches from a remote
 * service. Start makes it visible. refreshState applies defaultShowState for early players. The
 * two coroutines post app name, platform, language and channel, then set the object from key1,
 * key2 or key3, as picked by paramIndex. They differ only in platform and channel, and in whether
 * a failure is logged.
 */
using HttpClient;
using LeanCloud;
using LeanCloud.Storage;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RTOnlineParam : MonoBehaviour
{
    /// <summary>
    /// Picks which remote key drives this object: 0 for key1, 1 for key2, 2 for key3. Any other
    /// value leaves the coroutines' success path untouched.
    /// </summary>
    public int paramIndex;

    public bool forceToShow = false;

    /// <summary>
    /// Fallback state used by refreshState for early players and whenever a coroutine's request or
    /// parsing throws.
    /// </summary>
    public bool defaultShowState = true;

    // Use this for initialization
    void Start()
    {
        transform.gameObject.SetActive(true);
    }

    public void refreshState()
    {
        int levelId = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        int Dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        // Players with a max passed level of 20 or more, or any dimension above 0, keep whatever
        // state the object already has. For example, level 19 at dimension 0 gets the default, but
        // level 20 does not.
        if (levelId >= 20 || Dimension > 0)
        {
        }
        else
        {
            transform.gameObject.SetActive(defaultShowState);
        }
    }

    IEnumerator check()
    {
        // The request is sent and its answer applied before the only yield, so all the work
        // happens in the coroutine's first step.
        HttpClients HttpClient = new HttpClients();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("appName", "infiniteknights");
        data.Add("platform", "ios");
        data.Add("language", "chinese");
        data.Add("channel", "ios");

        try
        {
            ResultResponse response = HttpClient.OpenPostUrl("http://203.0.113.10:8080/studio/service/cross", null, data);
            JsonData param = JsonMapper.ToObject(response.GetContent("utf-8").ToString());

            // int.Parse succeeds only when resultCode serialises as a bare integer. Any other
            // value throws into the catch below.
            int resultCode = int.Parse(param["resultCode"].ToJson());

            // A nonzero result code leaves the object's state as it was, though it is still
            // logged.
            if (resultCode == 0)
            {
                // Concatenating with an empty string turns each JsonData into its text. Only text
                // exactly equal to ON shows the object; any other text, including other letter
                // case, hides it.
                string key1 = string.Empty + param["key1"];
                string key2 = string.Empty + param["key2"];
                string key3 = string.Empty + param["key3"];

                if (paramIndex == 0)
                {
                    if (key1 == "ON")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
                if (paramIndex == 1)
                {
                    if (key2 == "ON")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
                if (paramIndex == 2)
                {
                    if (key3 == "ON")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
            }
            Debug.Log("oliver 返回数据 resultCode " + resultCode);
        }
        catch (System.Exception)
        {
            // Any failure in the request, the parse or a key lookup falls back to defaultShowState
            // instead of a remote switch.
            Debug.Log("oliver catch exception param");
            transform.gameObject.SetActive(defaultShowState);
        }
        yield return null;
    }

    IEnumerator checkTapTap()
    {
        // Same flow as check, but sending android and the official TapTap channel instead of ios.
        HttpClients HttpClient = new HttpClients();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("appName", "infiniteknights");
        data.Add("platform", "android");
        data.Add("language", "chinese");
        data.Add("channel", "official_taptap");

        try
        {
            ResultResponse response = HttpClient.OpenPostUrl("http://203.0.113.10:8080/studio/service/cross", null, data);
            JsonData param = JsonMapper.ToObject(response.GetContent("utf-8").ToString());

            int resultCode = int.Parse(param["resultCode"].ToJson());

            if (resultCode == 0)
            {
                string key1 = string.Empty + param["key1"];
                string key2 = string.Empty + param["key2"];
                string key3 = string.Empty + param["key3"];

                if (paramIndex == 0)
                {
                    if (key1 == "ON")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
                if (paramIndex == 1)
                {
                    if (key2 == "ON")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
                if (paramIndex == 2)
                {
                    if (key3 == "ON")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
            }
            Debug.Log("oliver 返回数据 resultCode " + resultCode);
        }
        catch (System.Exception)
        {
            transform.gameObject.SetActive(defaultShowState);
        }
        yield return null;
    }
}
