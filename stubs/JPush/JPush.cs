// Stand-in for the JPush push SDK: local notifications are kept, and written to the log, until they
// are cleared; none is shown. Not JPush's code.
using System.Collections.Generic;
using UnityEngine;

namespace JPush
{
	public static class JPushBinding
	{
		internal static readonly List<string> localNotifications = new List<string>();

		public static void AddLocalNotification(int builderId, string content, string title, int notificationId, int broadcastTime, string extrasStr)
		{
			string n = "#" + notificationId + " in " + broadcastTime + " s: " + title + ": " + content;
			localNotifications.Add(n);
			Debug.Log("JPush local notification " + n);
		}

		public static void ClearLocalNotifications()
		{
			localNotifications.Clear();
			Debug.Log("JPush local notifications cleared");
		}
	}
}
