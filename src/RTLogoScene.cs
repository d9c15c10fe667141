/*
 * On start, runs a coroutine that activates a Chinese or English logo object based on the current
 * I2 localization language, waits, then loads the "begin" scene and clears the loading
 * controller's pre-animation name.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RTLogoScene : MonoBehaviour
{
    public Image healthImg;
    public Transform logoAnimCN;
    public Transform logoAnimEN;

    bool showHealth = true;
    void Start()
    {
        StartCoroutine(IEShowAnim());
    }

    public IEnumerator IEShowAnim()
    {
        healthImg.color = new Color(255,255,255,0);
        if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Simplified)")
        {
            showHealth = true;
        }
        else
        {
            showHealth = false;
        }
        showHealth = false;
        if (showHealth)
        {
            // The fade-in runs during the 3 s wait, and the 0.5 s wait matches the fade-out so it
            // finishes before the logo appears.
            healthImg.DOFade(1, 0.8f);
            yield return new WaitForSeconds(3f);
            healthImg.DOFade(0, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        // Simplified Chinese gets an extra second before the shared 2 s wait, giving 3 s in total
        // against 2 s for other languages.
        if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Simplified)")
        {
            logoAnimCN.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
        }
        else
        {
            logoAnimEN.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(2f);
            SLLoadingSceneController.LoadScene("begin");
            SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
    }
}
