/*
 * Keeps the bajian component disabled until the intro finishes. Once the jian Animator is in bj0,
 * it plays appear on tex once. When that passes normalized time 1, it enables bajian a single
 * time.
 */
using UnityEngine;

public class jianbunengdong : MonoBehaviour {
	public bajian bajian;
	private bool act;
	private bool tex = false;

	// Use this for initialization
	void Start () {
		bajian.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if (GameObject.Find ("jian").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("bj0")) {
			if(!tex){
				GameObject.Find ("tex").GetComponent<Animator> ().Play ("appear");
				tex=true;
			}
			if (GameObject.Find ("tex").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("appear")) {
				if (GameObject.Find ("tex").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1f) {
					if (act == false) {
						bajian.enabled = true;
						act = true;
					}
				}
			}
		}
	}
}
