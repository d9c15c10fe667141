// Stand-in for the Umeng analytics SDK: each event, payment and level start is written to the log.
// Not Umeng's code.
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static void Event(string eventId, string label) { Debug.Log("Umeng event " + eventId + ": " + label); }
	}

	public class GA : Analytics
	{
		public enum PaySource { Paypal }

		public static void Pay(double cash, PaySource source, double coin) { Debug.Log("Umeng pay " + cash + " by " + source + " for " + coin); }

		public static void StartLevel(string level) { Debug.Log("Umeng start level " + level); }
	}
}
