/*
 * Runs one step of a tap-through intro. When pic's appear state passes one full pass, tex plays
 * appear; when that finishes, the tap prompt is turned on. When tex's disappear state passes 1.1,
 * next is activated and this object deactivates itself. Objects named 2 and 3 also fade fireSp
 * with DOTween over 0.1 seconds, to alpha 0.2 and 0 respectively. The pappe and tappe flags make
 * the first two hand-offs fire once.
 */
using DG.Tweening;
using UnityEngine;

public class optaptap : MonoBehaviour
{
    public GameObject next;
    public GameObject tap;
    public GameObject pic;
    public GameObject tex;
    private bool pappe;
    private bool tappe;
    public SpriteRenderer fireSp;
    private int index = 1;

    private void Start() {
        
    }

    private void Update() {
        AnimatorStateInfo info = pic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo info2 = pic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info2.IsName("appear"))
        {
            if(pic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !pappe)
            {
                pappe = true;
                tex.GetComponent<Animator>().Play("appear", 0);
            }
        }
        AnimatorStateInfo info3 = tex.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info3.IsName("appear"))
        {
            if(tex.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !tappe)
            {
                tappe = true;
                tap.SetActive(true);
            }
        }
        AnimatorStateInfo info4 = tex.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info4.IsName("disappear"))
        {
            // A threshold above 1 waits a little past the end of disappear; deactivating this
            // object stops its Update, so the hand-off runs once.
            if(tex.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1.1f)
            {
                next.SetActive(true);
                if(this.gameObject.name == "2")
                {
                    fireSp.DOFade(0.2f, 0.1f);
                }
                if(this.gameObject.name == "3")
                {
                    fireSp.DOFade(0f, 0.1f);
                }
                this.gameObject.SetActive(false);
            }
        }
    }
}
