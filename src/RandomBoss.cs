/*
 * At Start, shows one sprite from sps on this object's Image, chosen by SDDataManager.Rand given
 * the current level.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
public class RandomBoss : MonoBehaviour
{
    public Sprite[] sps;

    void Start()
    {
        randomBoss();
    }



    public void randomBoss()
    {
        int currentLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        int bossNum = SDDataManager.Rand(0, sps.Length, currentLevel);
        gameObject.GetComponent<Image>().sprite = sps[bossNum];
    }

}
