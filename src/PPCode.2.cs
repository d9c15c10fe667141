/*
 * Start passes this object's own transform to SlideInWindow, whose body, like SlideOutWindow's, is
 * empty.
 */
using UnityEngine;

public class PPCode : MonoBehaviour
{

	private void Start () {
		SlideInWindow(transform);
	}

    private void Update()
    {
    }

    public void SlideInWindow(Transform t) {
    }

    public void SlideOutWindow(Transform t) {
    }
}
