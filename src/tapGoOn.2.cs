/*
 * On the first mouse press, plays disappear on the objects named tex and pic, the state optaptap
 * waits for, then deactivates itself so later presses are ignored.
 */
using UnityEngine;

public class tapGoOn : MonoBehaviour
{
    private void Start() {
        
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject.Find("tex").GetComponent<Animator>().Play("disappear");
            GameObject.Find("pic").GetComponent<Animator>().Play("disappear");
            this.gameObject.SetActive(false);
        }
    }
}
