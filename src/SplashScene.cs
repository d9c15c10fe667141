/*
 * Loads the SLHome scene by name shortly after startup: the coroutine waits for the end of the
 * first frame plus 0.4 seconds, then calls LoadFirstScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SplashScene : MonoBehaviour
{
    public void LoadFirstScreen()
    {
        Application.LoadLevel("SLHome");
    }

    public void Start()
    {
        StartCoroutine(WaitAndGotoFirstScene());
    }

    public IEnumerator WaitAndGotoFirstScene()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.4f);
        LoadFirstScreen();
    }

}
