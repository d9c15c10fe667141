/*
 * Plays the sword pull. Until the first tap, a prompt text flashes. After that, a timer fed by
 * frame time moves the sword's Animator through states bj1 to bj6, spawning dirt and effects and
 * brightening the sword at set moments. Each state starts once, guarded by a check of the current
 * state name. After bj6, end stops all further work, and a coroutine shows the black overlay one
 * second later. jianbunengdong keeps this component disabled until its text has appeared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AggregationAdsSDK;
using LeanCloud;

public class bajian : MonoBehaviour {
	private float timm = 0f;
	private bool down = false;
	private bool sunn = false;
	private bool end;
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
	IEnumerator blackDown(){
		yield return new WaitForSeconds (1f);
		black.SetActive (true);
	}
	// Use this for initialization
	void Start () {
		anima = GetComponent<Animator> ();
		jian = GetComponent<Image> ();
		PersistentSingleton<SDDataManager>.Instance.settingData.enableHapticTouch = true;

	}
	
	// Update is called once per frame
	void Update () {
		if (end == false) 
		{
			if (down == false) {
				tex2.GetComponent<Animator> ().Play ("texshan");
			}
			if (down == true) {
				timm = timm + Time.deltaTime;
				AnimatorStateInfo anims = anima.GetCurrentAnimatorStateInfo (0);
				// The elapsed time picks the stage against the thresholds 1.4, 2.1, 3.0, 3.4, 4.5
				// and 6.0 seconds. For example, at a timm of 2.5 the bj3 branch runs.
				if (timm < 1.4f) {
					if (!anims.IsName ("bj1")) {
						anima.Play ("bj1");
						GameObject dir = Instantiate (dirt);
						HapticFeedback ();
						// The energy effect and little dirt are parented and placed in local
						// space. They are kept in fields so the bj6 stage can destroy them.
						enerr = Instantiate (energy, new Vector3 (0f, 30f, 90f), Quaternion.Euler (0f, 0f, -45f));
						enerr.transform.SetParent (jian.transform);
						enerr.transform.localPosition = new Vector3 (0f, 30f, 90f);
						enerr.transform.localScale = Vector3.one;
						liDirr=Instantiate (littleDirt, new Vector3 (-11.4f, -7.4f, 90f), this.transform.rotation);
						liDirr.transform.SetParent (qj.transform);
						liDirr.transform.localPosition = new Vector3 (-11.4f, -7.4f, 90f);
						liDirr.transform.localScale = Vector3.one;

					}
				} else if (timm < 2.1f) {
					if (!anims.IsName ("bj2")) {
						anima.Play ("bj2");
						GameObject dir = Instantiate (dirt);
						HapticFeedback ();
						// Greys the sword to about 59% brightness (150/255). bj4 raises it to
						// about 78% (200/255) and bj6 to full.
						jian.color = new Color (150f / 255f, 150f / 255f, 150f / 255f, 255f);
					}
				} else if (timm < 3.0f) {
					if (!anims.IsName ("bj3")) {
						anima.Play ("bj3");
						GameObject dir = Instantiate (dirt);
						HapticFeedback ();
					}
				} else if (timm < 3.4f) {
					if (!anims.IsName ("bj4")) {
						anima.Play ("bj4");
						GameObject dir = Instantiate (dirt);
						HapticFeedback ();
						jian.color = new Color (200f / 255f, 200f / 255f, 200f / 255f, 255f);
					}
				} else if (timm < 4.5f) {
					if (!late && !anims.IsName ("bj5")) {
						late = true;
						light.SetActive (true);
						anima.CrossFade ("bj5",0.05f);
						GameObject dir = Instantiate (dirt);
						HapticFeedback ();
					}
				} else if (timm < 6.0f) {
					if (!anims.IsName ("bj6")) 
					{
						StartCoroutine (blackDown ());
						anima.CrossFade ("bj6",0.1f);
						jian.color = new Color (1f, 1f, 1f, 255f);
						end = true; 
						Debug.Log (end);
						if (enerr != null) 
						{
							Destroy (enerr);
						}
						if (liDirr != null) 
						{
							Destroy (liDirr);
						}
					}
				}
			}

			// Either a press or a release sets down. Releases count only until bj5 starts, and
			// presses count until end.
			if (late == false) {
				if (Input.GetMouseButtonUp (0)) {
					down = true;
				}
			}
			if (Input.GetMouseButtonDown (0)) {
				down = true;
			}
		}
	}

	public void HapticFeedback()
	{
	}
}
