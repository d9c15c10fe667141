/*
 * Animates img's material by setting its _Mask texture to the next entry of mask each time
 * timeScale seconds pass, wrapping at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class maskController : MonoBehaviour
{
    public Texture[] mask;
    int index;
    public Image img;


    void Start () {

    }

    void Update () {
        Cycle();
    }

    public float timeScale = 0.13f;
    float timeInterval = 0.13f;
    public void Cycle()
    {
        if (timeInterval > 0)
        {
            timeInterval -= Time.deltaTime;
        }
        else
        {
            // index starts at 0 and advances before use, so mask[1] shows first and mask[0] only
            // after a wrap.
            index = (index + 1) % mask.Length;
            img.material.SetTexture("_Mask", mask[index]);
            timeInterval = timeScale;
        }
    }
}
