/*
 * Opens the potion list in the battle and closes it again. Opening loads the Prop items into the
 * page controller, clears the detail panel, shows a hint when the first item has id 0, and scrolls
 * to the top. Closing fades the panel out and unpauses the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTPotionPanel : MonoBehaviour {

    public RTPotionDetail potionDetail;
    public RTPageController pageController;
    public ScrollRect scrollRect;
    public Text potionEmptyHintText;

    void Start () 
    {
	}

    public void initPotionPanel()
    {
        pageController.type = SDConstants.BagItemsType.Prop;
        pageController.ItemsInit();
        potionDetail.initEmptyPotionPanel();
        // An item id of 0 in the first slot is taken to mean there are no potions.
        if(pageController.items[0].itemId == 0)
        {
            potionEmptyHintText.text = SDGameManager.T("NO_POTION_USE");
        }else{
            potionEmptyHintText.text = string.Empty;
        }
        resetScollViewPosition();
    }

    public void resetScollViewPosition()
    {
        scrollRect.content.localPosition = Vector3.zero;
    }

    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
    }
}
