/*
 * A MonoBehaviour with empty Start and Update, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class changeColor4 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
