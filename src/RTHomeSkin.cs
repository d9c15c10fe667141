/*
 * Restyles the home screen by dimension. The background and building images get an alpha of 15 per
 * dimension, capped at 255, and one of five chicken groups is shown. Start applies the saved
 * dimension once, and TestHomeSkin steps through dimensions one call at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTHomeSkin : MonoBehaviour
{

    public Image imgBg;
    public Image imgTower;
    public Image imgSend;
    public Image imgStore;
    public Image imgKnights;
    public Image imgWeaponshop;
    public Sprite[] spBackgrounds;
    public Sprite[] spTowers;
    public Sprite[] spSends;
    public Sprite[] spStores;
    public Sprite[] spKnights;
    public Sprite[] spWeaponshops;
    public Transform[] chickens;
    public Transform[] chickensGroup1;
    public Transform[] chickensGroup2;
    public Transform[] chickensGroup3;
    public Transform[] chickensGroup4;
    public Transform[] chickensGroup5;
    int testIndex = 1;

    void Start()
    {

        changeSkin();


    }

    public void changeSkin()
    {
        int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();

        changeSkinByDimension(dimension);

    }

    public void changeSkinByDimension(int d)
    {
        Debug.Log("PELNOLIX====dimension:" + d);
        if (d == 0)
        {
            // A dimension of 0 leaves the scene exactly as authored.
            return;
        }
        // Example: dimension 4 gives an alpha of 60. From dimension 17 on, the cap holds the value
        // at 255, so the byte cast never wraps.
        int alpha = Mathf.Min(d * 15, 255);
        imgBg.color = new Color32(255, 255, 255, (byte)alpha);
        imgTower.color = new Color32(255, 255, 255, (byte)alpha);
        imgSend.color = new Color32(255, 255, 255, (byte)alpha);
        imgStore.color = new Color32(255, 255, 255, (byte)alpha);
        imgKnights.color = new Color32(255, 255, 255, (byte)alpha);
        imgWeaponshop.color = new Color32(255, 255, 255, (byte)alpha);
        // Every chicken is hidden first, so only the chosen group stays visible.
        foreach (var item in chickens)
        {
            item.gameObject.SetActive(false);
        }
        int r = SDDataManager.Rand(0, 5, d);
        showChikenGroup(r);
    }

    public void showChikenGroup(int index)
    {
        // Maps a non-negative index onto groups 1 to 5, so 7 selects group 3. A negative index
        // matches no group and shows none.
        index = index % 5 + 1;
        if (index == 1)
        {
            foreach (var item in chickensGroup1)
            {
                item.gameObject.SetActive(true);
            }
        }
        else if (index == 2)
        {
            foreach (var item in chickensGroup2)
            {
                item.gameObject.SetActive(true);
            }
        }
        else if (index == 3)
        {
            foreach (var item in chickensGroup3)
            {
                item.gameObject.SetActive(true);
            }
        }
        else if (index == 4)
        {
            foreach (var item in chickensGroup4)
            {
                item.gameObject.SetActive(true);
            }
        }
        else if (index == 5)
        {
            foreach (var item in chickensGroup5)
            {
                item.gameObject.SetActive(true);
            }
        }
    }

    public void TestHomeSkin()
    {
        changeSkinByDimension(testIndex);
        testIndex++;
    }

}
