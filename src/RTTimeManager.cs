using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Asks the time server (SDDataManager.timeURL) for the real time, so that rewards bound to dates
/// can't be had by setting the device's clock. flag is true once the real time came; while it is
/// false the rewards that need it are refused with popMsg.
/// </summary>
public class RTTimeManager : PersistentSingleton<RTTimeManager>
{
	public bool flag;

	/// <summary>
	/// Asks for the real time; showMsg tells at once when it can't be had.
	/// </summary>
	public void checkRealNetTime(bool showMsg)
	{
		StartCoroutine(IECheckRealNetTime(showMsg));
	}

	private IEnumerator IECheckRealNetTime(bool showMsg)
	{
		WWW www = new WWW(PersistentSingleton<SDDataManager>.Instance.timeURL);
		yield return www;
		DateTime netTime;
		// The reply starts with the time as "yyyy-MM-dd HH:mm:ss".
		flag = string.IsNullOrEmpty(www.error) && www.text.Length > 18 && DateTime.TryParseExact(www.text.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out netTime);
		if (!flag && showMsg)
		{
			popMsg();
		}
	}

	public void popMsg()
	{
		SLPopoutController.CreatePopoutMessage(SDGameManager.T("NET_TIME_FAIL"), 901);
	}
}
