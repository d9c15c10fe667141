/*
 * Exposes the scene's dialog layer through a static Instance set in Start. It fades the layer in
 * or out with DOTween on its CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;

public class RTHomeUIController : MonoBehaviour
{
    public SLDialogManager dialogLayer;
    public static RTHomeUIController Instance;
    void Start()
    {
        Instance = this;
    }

    public void ShowDialogLayer()
    {
        if ( dialogLayer != null )
        {
            dialogLayer.gameObject.SetActive( true );
            // Alpha starts at 0 for the one-second fade-in. Raycasts are enabled at once, so the
            // layer catches input during the fade.
            dialogLayer.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            dialogLayer.gameObject.GetComponent<CanvasGroup>().interactable = true;
            dialogLayer.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
            dialogLayer.gameObject.GetComponent<CanvasGroup>().DOFade( 1, 1f );
        }
    }
    
    public void HideDialogLayer()
    {
        if ( dialogLayer != null )
        {
            // Input is cut off before the 0.3-second fade-out begins.
            dialogLayer.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            dialogLayer.gameObject.GetComponent<CanvasGroup>().interactable = false;
            dialogLayer.gameObject.GetComponent<CanvasGroup>().DOFade( 0, 0.3f ).OnComplete( () =>
            {
                dialogLayer.gameObject.SetActive( true );
            } );
        }
    }
}
