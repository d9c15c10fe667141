/*
 * Sells a gem-priced summon. summonBtnTapped blocks the purchase if gems are below price or if any
 * of the four inventory checks reports full. Otherwise it starts IESummon, which takes the gems,
 * fades in an animation and after one second opens summonPanel. There,
 * RTSummonResult.initSummonStone rolls and grants the rewards. refreshLogo picks one of three logo
 * sprites by the current I2 localization language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 星尘 魔法石召唤管理类 - 改为宝石商店面板
/// </summary>
public class RTSummonPanel : MonoBehaviour {

    public Image logoImg;
    public Sprite[] logoSps;
    public Transform summonPanel;
    public Transform summonAnim;

    /// <summary>
    /// This is the gem cost of one summon. It is used both for the balance check and for the
    /// deduction.
    /// </summary>
    int price = 50;

    void Start () {
        refreshLogo();
    }


    /// <summary>
    /// 召唤按钮
    /// </summary>
    public void summonBtnTapped()
    {
        // A balance equal to price is allowed through.
        if(PersistentSingleton<SDDataManager>.Instance.GetGem() < price)
        {
            string popoutMessage = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(popoutMessage,901,null);
            return;
        }

        //是否达到背包装备上限
        if(PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false) || PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false) ||
        PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(false) || PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(2))
        {
            // The purchase is refused if any one of the four checks returns true.
            string popoutMessage = SDGameManager.T("Inventory_Full_Buy");
            SLPopoutController.CreatePopoutMessage(popoutMessage,901,null);
            return;
        }

        StartCoroutine(IESummon());
    }

    public IEnumerator IESummon()
    {
        // StartCoroutine runs this body up to its first yield at once, so the gems are taken in
        // the same frame as the checks in summonBtnTapped.
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(-price);
        summonAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(summonAnim);
        // Rewards are granted by initSummonStone when the result panel opens one second into the
        // animation, not when the button is tapped.
        yield return new WaitForSeconds(1);
        summonPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(summonPanel);

        RTSummonResult result = summonPanel.GetComponent<RTSummonResult>();        
        result.initSummonStone();

        // The animation is faded out one second after the result panel appears, about two seconds
        // after the start.
        yield return new WaitForSeconds(1);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(summonAnim);

    }

    public void summonInfoBtnTapped()
    {
        string popoutMessage = SDGameManager.T("SpecialOfferInfo");
        SLPopoutController.CreatePopoutAlert("", popoutMessage,901,
        true,SLPopoutController.PopoutWindowAlertType.ConfrimMessage,null,string.Empty);
    }



    /// <summary>
    /// 根据当前语言刷新logo
    /// </summary>
    public void refreshLogo()
    {
        // English uses sprite 1, "Chinese (Traditional)" uses sprite 2 and any other language uses
        // sprite 0, so logoSps needs at least three entries.
        if(I2.Loc.LocalizationManager.CurrentLanguage == "English")
        {
            logoImg.sprite = logoSps[1];

        }
        else
        {
            logoImg.sprite = logoSps[0];

            if(I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
            {
                logoImg.sprite = logoSps[2];
            }
        }
    }


}
