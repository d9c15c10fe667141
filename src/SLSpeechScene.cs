/*
 * Plays a list of text lines as a timed caption scene, then fires a callback and can hide itself.
 * ShowSpeechScene stores the lines and callback in static fields and starts the coroutine. The
 * coroutine fades each line in and out with DOTween, can scroll the background, and fades the
 * CanvasGroup out at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
using UnityEngine.Events;

public class SLSpeechScene : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares the lines and the callback; a later ShowSpeechScene call
    /// replaces them for all.
    /// </summary>
    public static List<string> speeches = new List<string>();
    public Text speechText;
    public bool isScroll;
    public bool scrollDirIsUp;
    public float scrollDistance = 30f;
    public Transform bgImage;
    public bool isFade = true;

    protected static UnityEvent eve;

    void Start()
    {
        speechText.text = string.Empty;
    }

    public void ShowSpeechScene(List<string> sps, UnityEvent e)
    {
        speeches = sps;
        eve = e;
        StartCoroutine(IEStartSpeech());


    }

    public IEnumerator IEStartSpeech()
    {
        Color speechTextColor = speechText.color;
        Color clearColor = speechTextColor;
        clearColor.a = 0f;
        speechText.color = clearColor;

        if (isScroll)
        {
            yield return new WaitForSeconds(1.5f);
            if (scrollDirIsUp)
            {
                // The scroll tween is not awaited, so its 5 seconds overlap the lines.
                bgImage.DOLocalMove(bgImage.localPosition + new Vector3(0, scrollDistance, 0), 5f);
            }
            else
            {
                bgImage.DOLocalMove(bgImage.localPosition + new Vector3(0, -scrollDistance, 0), 5f);
            }

        }


        // Each line takes 3 seconds: a 2-second fade-in inside a 2.5-second wait, then a
        // 0.5-second fade-out. Three lines take 9 seconds before the final 2-second pause.
        for (int i = 0; i < speeches.Count; i++)
        {
            var speech = speeches[i];
            speechText.text = speech;
            speechText.DOFade(1f, 2f);
            yield return new WaitForSeconds(2.5f);
            speechText.DOFade(0f, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(2f);

        if (isFade)
        {
            transform.GetComponent<CanvasGroup>().DOFade(0, 2f);
        }

        // The callback fires as the CanvasGroup fade starts, 2 seconds before the object is
        // deactivated.
        if (eve != null)
        {
            eve.Invoke();
        }

        yield return new WaitForSeconds(2f);

        if (isFade)
        {
            this.gameObject.SetActive(false);
        }

    }
}
