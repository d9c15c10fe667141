/*
 * Plays a timed sword sequence once the player taps. Before the first tap it keeps the texshan
 * animation playing. After the tap a timer steps the animator through states bj1 to bj6, spawning
 * dirt effects, calling HapticFeedback and lightening the Image along the way. Reaching bj6 starts
 * a coroutine that shows the black object a second later, destroys the spawned energy and
 * small-dirt objects, and sets end so Update does nothing more. Start also turns on haptic touch
 * in the shared settings.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class bajian : MonoBehaviour
{
    /// <summary>
    /// Seconds since the first tap, added up only while down is set; this value alone chooses the
    /// stage.
    /// </summary>
    private float timm;
    private bool down;
    private bool sunn;
    private bool end;
    /// <summary>
    /// Set when bj5 starts; it keeps bj5 from starting twice and stops button release from counting
    /// as a tap after that point.
    /// </summary>
    private bool late;
    private Animator anima;
    public GameObject dirt;
    public GameObject energy;
    public GameObject littleDirt;
    public GameObject suu;
    public GameObject black;
    public GameObject light;
    public GameObject tex2;
    public GameObject qj;
    private GameObject enerr;
    private GameObject liDirr;
    private GameObject snn;
    private Image jian;
    private ParticleSystem sun;
    private ParticleSystem sun2;

    private IEnumerator blackDown() {
        yield return new WaitForSeconds(1f);
        black.SetActive(true);
    }

    private void Start() {
        anima = GetComponent<Animator>();
        jian = GetComponent<Image>();
        PersistentSingleton<SDDataManager>.Instance.settingData.enableHapticTouch = true;
    }

    private void Update()
    {
        if (!end)
        {
            if (!down)
            {
                // Called every frame until the first tap.
                tex2.GetComponent<Animator>().Play("texshan");
            }
            if (down)
            {
                timm += Time.deltaTime;
                AnimatorStateInfo info = anima.GetCurrentAnimatorStateInfo(0);
                // The stage comes from elapsed time, e.g. timm = 2.5 falls in [2.1, 3) and plays
                // bj3. A stage's spawns run only in a frame where the animator isn't yet in that
                // state, so they fire once while the state stays current.
                if (timm < 1.4f)
                {
                    if (!info.IsName("bj1"))
                    {
                        anima.Play("bj1");
                        Instantiate(dirt);
                        HapticFeedback();
                        enerr = Instantiate(energy, new Vector3(0f, 30f, 90f), Quaternion.Euler(0f, 0f, -45f));
                        enerr.transform.SetParent(jian.transform);
                        // SetParent keeps the world position, so the local position and scale are
                        // set again to place the effect relative to its new parent.
                        enerr.transform.localPosition = new Vector3(0f, 30f, 90f);
                        enerr.transform.localScale = Vector3.one;
                        liDirr = Instantiate(littleDirt, new Vector3(-11.4f, -7.4f, 90f), transform.rotation);
                        liDirr.transform.SetParent(qj.transform);
                        liDirr.transform.localPosition = new Vector3(-11.4f, -7.4f, 90f);
                        liDirr.transform.localScale = Vector3.one;
                    }
                }
                else if (timm < 2.1f)
                {
                    if (!info.IsName("bj2"))
                    {
                        anima.Play("bj2");
                        Instantiate(dirt);
                        HapticFeedback();
                        // The image lightens in steps: 150/255 grey at bj2, 200/255 at bj4, and
                        // white at bj6.
                        jian.color = new Color(150f/255f, 150f/255f, 150f/255f, 255f);
                    }
                }
                else if (timm < 3f)
                {
                    if (!info.IsName("bj3"))
                    {
                        anima.Play("bj3");
                        Instantiate(dirt);
                        HapticFeedback();
                    }
                }
                else if (timm < 3.4f)
                {
                    if (!info.IsName("bj4"))
                    {
                        anima.Play("bj4");
                        Instantiate(dirt);
                        HapticFeedback();
                        jian.color = new Color(200f/255f, 200f/255f, 200f/255f, 255f);
                    }
                }
                else if (timm < 4.5f)
                {
                    // bj5 is entered by crossfade, so the animator may not report it as current
                    // for a few frames; late stops the spawns from repeating in that gap.
                    if (!late && !info.IsName("bj5"))
                    {
                        late = true;
                        light.SetActive(true);
                        anima.CrossFade("bj5", 0.05f);
                        Instantiate(dirt);
                        HapticFeedback();
                    }
                }
                else if (timm < 6f)
                {
                    if (!info.IsName("bj6"))
                    {
                        StartCoroutine(blackDown());
                        anima.CrossFade("bj6", 0.1f);
                        jian.color = new Color(1f, 1f, 1f, 255f);
                        // Setting end stops all of Update from the next frame on, so this block
                        // runs once.
                        end = true;
                        Debug.Log(true);
                        if(enerr != null) Destroy(enerr);
                        if(liDirr != null) Destroy(liDirr);
                    }
                }
            }
            // Either a press or a release starts the sequence, but releases count only until bj5
            // begins; a press sets down at any time, and once down is set it stays set.
            if (!late)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    down = true;
                }
            }
            if(Input.GetMouseButtonDown(0)) down = true;
        }
    }

    public void HapticFeedback()
    {
    }
}
