/*
 * Fills a relic store screen. initElfStorePanel copies each relic's id and owned flag from the
 * data manager into the item views by position. refreshCurrEffect then writes the current bonus
 * percentages into one rich-text label. The item array and the label are inspector-set shared
 * state and must be assigned before the init call.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameDataEditor;

public class RTElfStorePanel : MonoBehaviour {

    public RTSingleElfStoneItem[] elfstoneItems;
    public RTElfItemDetail elfstoneItemDetail;

    public Text currElfStoneEffectText;

    public Transform content;

    // Use this for initialization
    void Start() {

    }

    //we need to calculate which relic is owned, and show a number to player.
    public void initElfStorePanel() {

        // relicsList and elfstoneItems must each hold at least SDConstants.elfStoreStoneNum
        // entries. Item i is paired with relic i by index, not by id.
        List<GDERelicData> relicsList = PersistentSingleton<SDDataManager>.Instance.getRelics();

        for (int i = 0; i < SDConstants.elfStoreStoneNum; i++) {
            GDERelicData relicData = relicsList[i];
            elfstoneItems[i].itemId = relicData.id;
            elfstoneItems[i].isSold = relicData.isOwned;
            elfstoneItems[i].InitElfStoneItem();
        }

        // Runs after the loop so the effect text is rebuilt once the item views are filled.
        refreshCurrEffect();
    }

    //show the percentage of the current effect
    public void refreshCurrEffect() {
        //hp add
        int hpPerc = PersistentSingleton<SDDataManager>.Instance.getHpPerc();

        // Cleared first because every later line appends with +=. Without this, a repeat call
        // would stack a second copy of the text.
        currElfStoneEffectText.text = string.Empty;

        // Each bonus formats a localized template around a colored number. A space follows the
        // first of each pair and a newline follows the second, so hp/atk share a row, mp/magic
        // share the next, and gold sits alone on the last row.
        currElfStoneEffectText.text += string.Format(SDGameManager.T("Relic_DES_1"), "<color=#fb2c2c>" + hpPerc + "</color>") + " ";

        //atk add
        int atkPerc = PersistentSingleton<SDDataManager>.Instance.getStrPerc();
        currElfStoneEffectText.text += string.Format(SDGameManager.T("Relic_DES_2"), "<color=#fc00e8>" + atkPerc + "</color>") + "\n";

        //mp add
        int mpPerc = PersistentSingleton<SDDataManager>.Instance.getMpPerc();
        currElfStoneEffectText.text += string.Format(SDGameManager.T("Relic_DES_3"), "<color=#2c74fb>" + mpPerc + "</color>") + " ";

        //mg add
        int mgPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
        currElfStoneEffectText.text += string.Format(SDGameManager.T("Relic_DES_4"), "<color=#21ffae>" + mgPerc + "</color>") + "\n";

        //gold add 
        int goldPerc = PersistentSingleton<SDDataManager>.Instance.getGoldPerc();
        currElfStoneEffectText.text += string.Format(SDGameManager.T("Relic_DES_5"), "<color=#ffd629>" + goldPerc + "</color>");
    }

    public void resetScollViewPosition() {
        // Scrolls the list back to the content's origin.
        content.localPosition = Vector3.zero;
    }

    public void closeBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }
}
