/*
 * Makes Google Play Games the social platform when the component starts, stores this component in
 * a static field, and asks the local user to sign in, logging the outcome.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayGameServiceUtils : MonoBehaviour
{
    public static PlayGameServiceUtils instance;

    void Start()
    {
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Activation comes before Authenticate so that the sign-in request goes through Play
        // Games.
        GooglePlayGames.PlayGamesPlatform.Activate();
        instance = this;
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("steve授权成功！");
            }
            else
            {
                Debug.Log("steve失败！");
            }
        });
    }

    void Update()
    {

    }
}
