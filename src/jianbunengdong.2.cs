/*
 * Keeps the assigned bajian disabled until the intro text has shown. Once the jian object's
 * animator is in bj0, it plays appear on tex a single time. When that appear state's
 * normalizedTime passes 1, one full pass, it enables bajian a single time.
 */
using UnityEngine;

public class jianbunengdong : MonoBehaviour
{
    public bajian bajian;
    private bool act;
    private bool tex;

    private void Start() {
        bajian.enabled = false;
    }

    private void Update()
    {
        // Objects named jian and tex are looked up by name every frame, so both must exist in the
        // scene.
        AnimatorStateInfo info = GameObject.Find("jian").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info.IsName("bj0"))
        {
            if (!tex)
            {
                GameObject.Find("tex").GetComponent<Animator>().Play("appear");
                tex = true;
            }
            AnimatorStateInfo info2 = GameObject.Find("tex").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (info2.IsName("appear"))
            {
                if(GameObject.Find("tex").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !act)
                {
                    bajian.enabled = true;
                    act = true;
                }
            }
        }
    }
}
