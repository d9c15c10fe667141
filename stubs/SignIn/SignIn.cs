// Stand-in for the sign-in services: Google Play Games' platform and iOS Native's Game Center
// manager. Both are the engine stand-in's Social.localUser, the local player whose id is the setting
// PLAYER_ID, as on a device the platform's sign-in is Social's. Not the makers' code.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			if (DebugLogEnabled) Debug.Log("Play Games activated");
			return Instance;
		}

		public void SignOut() { Social.SignOut(); }
	}
}

public class GameCenterManager
{
	public static bool IsPlayerAuthenticated { get { return Social.localUser.authenticated; } }

	public static GK_Player Player { get { return IsPlayerAuthenticated ? new GK_Player() : null; } }
}

public class GK_Player
{
	public string Id { get { return Social.localUser.id; } }
}

public class ISN_Result
{
	public bool IsSucceeded;
}
