/*
 * On the first press, it plays disappear on the objects named tex and pic, then deactivates itself
 * so later taps are ignored.
 */
using UnityEngine;

public class tapGoOn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			GameObject.Find ("tex").GetComponent<Animator> ().Play ("disappear");
			GameObject.Find ("pic").GetComponent<Animator> ().Play ("disappear");

			gameObject.SetActive (false);
		}
	}
}
