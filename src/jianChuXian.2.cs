/*
 * On Start, waits two seconds, swaps p4 for p5 and plays blackup. After two more seconds it
 * records openSceneAnimPlayed in PlayerPrefs and loads HomeScene with an empty pre-animation name.
 */
using System.Collections;
using UnityEngine;

public class jianChuXian : MonoBehaviour
{
    public GameObject p4;
    public GameObject p5;

    private IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        p4.SetActive(false);
        p5.SetActive(true);
        GetComponent<Animator>().Play("blackup");
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt("openSceneAnimPlayed", 1);

        SLLoadingSceneController.LoadScene("HomeScene");
        SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
    }

    private void Start() {
        StartCoroutine(wait());
    }

    private void Update()
    {
    }
}
