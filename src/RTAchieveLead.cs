using UnityEngine;

/// <summary>
/// Reports the floors reached to the platform's sign-in service: the leaderboard's best floor,
/// and an achievement for each milestone floor. The ids are the platform's, set in the scene.
/// Nothing is sent while the player is not signed in.
/// </summary>
public class RTAchieveLead : MonoBehaviour
{
	public string leaderboardId = string.Empty;
	public int[] achievementLevels;
	public string[] achievementIds;

	public void submitAchievement(int level)
	{
		if (!Social.localUser.authenticated)
		{
			return;
		}
		for (int i = 0; i < achievementLevels.Length && i < achievementIds.Length; i++)
		{
			if (achievementLevels[i] == level)
			{
				Social.ReportProgress(achievementIds[i], 100.0, (bool success) => Debug.Log("achievement " + level + " reported: " + success));
			}
		}
	}

	public void reportScore(int level)
	{
		if (!Social.localUser.authenticated)
		{
			return;
		}
		Social.ReportScore(level, leaderboardId, (bool success) => Debug.Log("floor " + level + " reported: " + success));
	}
}
