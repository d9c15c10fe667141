/*
 * Steps one story panel through its animations. When the picture's appear completes, the text's
 * appear plays, and when that completes the tap prompt shows. Once the text's disappear passes 1.1
 * normalized time, it activates the next panel, fades the fire sprite for panels named 2 and 3,
 * and deactivates itself.
 */
using UnityEngine;
using DG.Tweening;

public class optaptap : MonoBehaviour {
	private bool pappe;
	private bool tappe;
	public GameObject next;
	public GameObject tap;
	public SpriteRenderer fireSp;
	public GameObject pic;
	public GameObject tex;
	int index = 1;

	// Use this for initialization
	void Start () {
		// Resets isZYLogin on the game manager when the panel starts.
		PersistentSingleton<SDGameManager>.Instance.isZYLogin = false;
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo anis = pic.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);
		if (pic.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("appear")) {
			if (pic.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1f) {
				if (pappe == false) {
					pappe = true;
					tex.GetComponent<Animator> ().Play ("appear",0);
				}
			}
		}
		if (tex.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("appear")) {
			if (tex.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1f) {
				if (tappe == false) {
					tappe = true;
					tap.SetActive (true);
				}
			}
		}
		if (tex.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("disappear")) {
			if (tex.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1.1f) {
				next.SetActive (true);
				if (gameObject.name == "2") {
					fireSp.DOFade (0.2f, 0.1f);
				}
				if (gameObject.name == "3") {
					fireSp.DOFade (0f, 0.1f);
				}
				gameObject.SetActive (false);
			}

		}
	}
}
