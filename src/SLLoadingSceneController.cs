using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name for the whole game. loadingScenePreAnimationName names the animation the
/// loading screen plays first ("black"), or is empty for none.
/// </summary>
public class SLLoadingSceneController : MonoBehaviour
{
	public static string loadingScenePreAnimationName = string.Empty;

	public static void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
