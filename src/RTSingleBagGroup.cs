/*
 * Handles one locked group of bag slots. showUnlockItems reveals the unlock overlay with a price
 * derived from the slot count. If the player has enough coins, unlockBtnTapped raises the unlocked
 * count for this group's item type, takes the coins and rebuilds the parent RTBagPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSingleBagGroup : MonoBehaviour
{
    public Image unlockBgImage;
    public Transform unlockBtn;
    public Text priceText;
    public int unlockPrice;
    public SDConstants.UnlockItemType type;
    public Image[] bgImages;

    void Start()
    {
    }

    public void unlockBtnTapped()
    {
        // Coins equal to the price are enough; otherwise only a not-enough message is shown and
        // nothing changes.
        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= this.unlockPrice)
        {
            if (type == SDConstants.UnlockItemType.Handheld)
            {
                PersistentSingleton<SDDataManager>.Instance.addHandheldUnlockedNum();
            }

            else if (type == SDConstants.UnlockItemType.Armor)
            {
                PersistentSingleton<SDDataManager>.Instance.addArmorUnlockedNum();
            }

            else if (type == SDConstants.UnlockItemType.Stone)
            {
                PersistentSingleton<SDDataManager>.Instance.addStoneUnlockedNum();
            }

            else if (type == SDConstants.UnlockItemType.Potion)
            {
                PersistentSingleton<SDDataManager>.Instance.addPotionUnlockedNum();
            }

            else if (type == SDConstants.UnlockItemType.Material)
            {
                PersistentSingleton<SDDataManager>.Instance.addMaterialUnlockedNum();
            }

            PersistentSingleton<SDDataManager>.Instance.SubCoin(this.unlockPrice);
            RTBagPanel bagPanel = GetComponentInParent<RTBagPanel>();
            // The parent bag panel is rebuilt so the new unlocked count takes effect; this
            // component must sit under an RTBagPanel.
            bagPanel.initBagPanel();

            string message = SDGameManager.T("UnlockSuccess");
            SLPopoutController.CreatePopoutMessage(message);
        }
        else
        {
            string message = SDGameManager.T("CoinsNotEnough");
            SLPopoutController.CreatePopoutMessage(message);
        }
    }

    public void showUnlockItems(int num)
    {
        unlockBgImage.gameObject.SetActive(true);
        unlockBtn.gameObject.SetActive(true);
        unlockPrice = getUnlockPrice(num);
        priceText.text = string.Empty + new Number(unlockPrice)+ string.Empty;
    }

    public void hideBgImage()
    {
        for (int i = 0; i < bgImages.Length; i++)
        {
            // Each slot background is replaced by the sprite loaded from Resources at
            // Sprites/empty.
            bgImages[i].sprite = Resources.Load<Sprite>("Sprites/empty");
        }
    }

    public void hideUnlockItems()
    {
        unlockBgImage.gameObject.SetActive(false);
        unlockBtn.gameObject.SetActive(false);
    }

    public int getUnlockPrice(int num)
    {
        // The price rises by 40000 for every four slots past bagItemsStartNum, using integer
        // division: offsets 0 to 3 cost 40000, and offsets 4 to 7 cost 80000.
        return 40000 * ((num - SDConstants.bagItemsStartNum) / 4 + 1);
    }
}
