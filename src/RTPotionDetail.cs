/*
 * Shows the selected battle potion's details and, when the use button is tapped, spends one potion
 * and hands the battle manager the effect to apply. The potion's row is found in the "potion" CSV
 * by item id to fill the text, images and the target and special strings. Use copies the target to
 * the battle manager, turns the special string into a function name and one or two parameters,
 * then closes the potion panel and shows the cancel button. Cancel returns the spent potion and
 * gives control back to the acting unit's default skill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTPotionDetail : MonoBehaviour {

    public RTSingleBagItem currPotion;
    public Text itemName;
    public Text itemNum;
    public Image itemImg;
    public Text levelText;
    public Image frameImg;
    public Text itemDes;
    public string specialStr;
    public string target;
    public SDBattleManager battleManager;
    public RTPotionPanel potionPanel;
    public Transform useBtn;
    public Transform cancelBtn;

    void Start () 
    { 
	}

    /// <summary>
    /// Clears every display field and hides the use button, so nothing can be used until a potion
    /// is chosen.
    /// </summary>
    public void initEmptyPotionPanel()
    {
        itemImg.sprite =Resources.Load<Sprite>("Sprites/" + "empty");
        frameImg.sprite = Resources.Load<Sprite>("Sprites/" + "empty");
        levelText.text = string.Empty;
        itemName.text = string.Empty;
        itemNum.text = string.Empty;
        itemDes.text = string.Empty;
        currPotion = null;
        useBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Scans the rows in order and fills the panel from the first whose id matches currPotion; if
    /// none matches, the panel and the use button stay as they were.
    /// </summary>
    public void initPotionDetail()
    {
        List<Dictionary<string, string>> potionData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < potionData.Count; i++)
        {
            Dictionary<string, string> equip = potionData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(equip["id"]) == currPotion.itemId)
            {
                itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + equip["image"]);
                itemName.text = SDGameManager.T("POTION_NAME_" + currPotion.itemId);
                int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(equip["rarity"]);
                // Rarity counts from 1, so rarity 1 takes frame sprite 0.
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity - 1];
                levelText.text = SDGameManager.T("LV.")+equip["level"];
                specialStr = equip["special"];
                target = equip["target"];
                itemDes.text = ("DES:XXXXX");
                // Only potions above level 1 get a level suffix after the name.
                if (currPotion.itemLevel > 1) itemName.text += (SDGameManager.T("LV.") + currPotion.itemLevel);
                itemDes.text = (PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(equip["des"]),specialStr, false));
                itemNum.text = ("X" + currPotion.itemNum);
                useBtn.gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Target is set before showPotionTarget and parseSpecialStr runs after it, so the battle
    /// manager has the target, the function name and the parameters before the panel closes.
    /// </summary>
    public void useBtnTapped()
    {
        if (currPotion != null)
        {
            PersistentSingleton<SDDataManager>.Instance.consumePotion(currPotion.itemId, 1);
            battleManager.potionTarget = target;

            // Only these three item ids pass true to showPotionTarget; every other potion passes
            // false.
            if(currPotion.itemId == 10040 || currPotion.itemId == 10041 || currPotion.itemId == 10042)
            {
                battleManager.showPotionTarget(true);
            }else{
                battleManager.showPotionTarget(false);
            }

            PersistentSingleton<SDGameManager>.Instance.isUsingPotion = true;
            parseSpecialStr();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("usePotion",1);
            potionPanel.closeBtnTapped();
            cancelBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Puts back the one potion taken in useBtnTapped, clears the using flag and refreshes the
    /// current unit's skills before tapping its default skill.
    /// </summary>
    public void cancelUseBtnTapped()
    {
        PersistentSingleton<SDDataManager>.Instance.addPotion(currPotion.itemId, true, 1);
        cancelBtn.gameObject.SetActive(false);
        PersistentSingleton<SDGameManager>.Instance.isUsingPotion = false;
        battleManager.currentActionUnit._apController.refreshSKillsState();
        battleManager.currentActionUnit._apController._defalutSkill.BtnTapped();
    }

    /// <summary>
    /// Reads "name:a", "name:a,b" or "name1:a|name2:b"; values are scaled by the magic damage
    /// percentage, e.g. 20 percent turns 50 into 50 × 1.2 = 60.
    /// </summary>
    public void parseSpecialStr()
    {
        int potionPer = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
        string[] strArr = specialStr.Split('|');
        if (strArr.Length == 1)
        {
            string[] str = strArr[0].Split(':');
            battleManager.potionFuncionName = str[0];
            string[] para = str[1].Split(',');
            if (para.Length == 1)
            {
                battleManager.param1 = new Number(para[0]);
                // A single value is scaled unless the function is addHPPercentage.
                if(str[0] != "addHPPercentage")
                {
                  battleManager.param1 *= (1 + potionPer / 100f);
                }
            }
            else
            {
                battleManager.param1 = new Number(para[0]);
                // The first value stays unscaled when it equals 9999 or the function is addDef or
                // blind; the second value is never scaled.
                if (battleManager.param1 != new Number("9999") && str[0] != "addDef" && str[0] != "blind")
                {
                  battleManager.param1 *= (1 + potionPer / 100f);
                }
                battleManager.param2 = new Number(para[1]);
            }
        }
        else if (strArr.Length == 2)
        {
            // With two parts, the second part's name is ignored and only its value becomes param2;
            // both values are scaled.
            string[] str1 = strArr[0].Split(':');
            if (str1[0] == "addHP")
            {
                // An addHP first part is renamed to the combined function addHpAndMp.
                battleManager.potionFuncionName = "addHpAndMp";
            }
            else
            {
                battleManager.potionFuncionName = str1[0];
            }            
            battleManager.param1 = new Number(str1[1]);
            battleManager.param1 *= (1 + potionPer / 100f);
            string[] str2 = strArr[1].Split(':');
            battleManager.param2 = new Number(str2[1]);
            battleManager.param2 *= (1 + potionPer / 100f);
        }
    }
}
