/*
 * Drives a forge screen for one forge type at a chosen level. setMaterialReq finds the
 * forgeMaterial CSV row for that level and type, and parseMaterials spreads its string into four
 * id/count slots. The updateMaterialNState methods then show each slot's icon, name, required and
 * owned counts. The level buttons step forgeLevel between 1 and forgeMaxLevel and repeat that
 * lookup. Forging checks materials and bag space when tapped. A coroutine then plays an animation
 * and only afterwards consumes materials, opens a success layer, refreshes the slots and adds
 * forge experience.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class RTForgeMaterial : MonoBehaviour {

    public SDConstants.ForgeType forgeType;
    /// <summary>
    /// Upper bound for forgeLevel; forgeLevelAddBtnTapped lowers it to 5 for potions.
    /// </summary>
    public int forgeMaxLevel;
    /// <summary>
    /// The level currently picked. It selects the CSV row, scales the gained experience and is
    /// handed to the success layers.
    /// </summary>
    public int forgeLevel;
    public Text forgeMaxLevelText;
    public Text forgeLevelText;

    /// <summary>
    /// Slots 1 to 4 hold a material id and its per-forge count parsed from the selected row. Slot 4
    /// is zeroed whenever a row is parsed and only refilled if the row lists a fourth entry.
    /// </summary>
    public int materialId1;
    public int materialReqNum1;
    public Image materialImg1;
    public Text materialReqNumText1;
    public Text materialOwnNumText1;
    public Text materialNameText1;

    public int materialId2;
    public int materialReqNum2;
    public Image materialImg2;
    public Text materialReqNumText2;
    public Text materialOwnNumText2;
    public Text materialNameText2;

    public int materialId3;
    public int materialReqNum3;
    public Image materialImg3;
    public Text materialReqNumText3;
    public Text materialOwnNumText3;
    public Text materialNameText3;

    public int materialId4;
    public int materialReqNum4;
    public Image materialImg4;
    public Text materialReqNumText4;
    public Text materialOwnNumText4;
    public Text materialNameText4;

    public Transform forgeSuccessLayer;
    public Transform forgeTenSuccessLayer;

    /// <summary>
    /// Raw materials string of the matched row, written as id:count entries separated by '|'. It
    /// persists between calls, so when no row matches, the previous string is parsed again.
    /// </summary>
    private string forgeMaterialStr;

    /// <summary>
    /// Hidden when slot 4 holds no material.
    /// </summary>
    public Transform material4Trans;

    /// <summary>
    /// Opened from the full-inventory alert and drawn above forgePanel through canvas sorting
    /// order.
    /// </summary>
    public Transform bagPanel;
    public Transform forgePanel;
    public Transform forgeAnimPanel;

    public Transform forgeAnim;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// The panel opens at the highest unlocked level. The requirement must be parsed before
    /// updateMaterialState, because the display reads the slot fields.
    /// </summary>
    public void initForgeMaterialPanel() {
        forgeLevel = forgeMaxLevel;

        setMaterialReq();

        updateMaterialState();

        forgeMaxLevelText.text = SDGameManager.T("ForgingLevel") + forgeMaxLevel;
        forgeLevelText.text = string.Empty + forgeLevel;
    }

    public void setMaterialReq() {

        // Scans rows in file order and stops at the first whose level and type both match
        // forgeLevel and forgeType.
        List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeMaterial");
        for (int i = 0; i < tableData.Count; i++) {
            Dictionary<string, string> row = tableData[i];

            int curLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["level"]);
            int curType = PersistentSingleton<SDDataManager>.Instance.getInteger(row["type"]);
            if (curLevel == forgeLevel && curType == (int)forgeType) {
                forgeMaterialStr = row["materials"];
                break;
            }
        }

        // Runs even when no row matched, reusing the last forgeMaterialStr.
        parseMaterials();
    }

    public void updateMaterialState() {
        updateMaterial1State();
        updateMaterial2State();
        updateMaterial3State();
        updateMaterial4State();
    }

    public void updateMaterial1State() {
        // Looks up slot 1's row by id for its localized name; the icon path is
        // Sprites/Material_assets/material followed by the id. If no row has this id, the slot
        // keeps its previous display.
        List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < tableData.Count; i++) {
            Dictionary<string, string> row = tableData[i];

            int curLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]);
            if (curLevel == materialId1) {
                materialImg1.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + materialId1);
                int ownNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId1);
                materialReqNumText1.text = "X" + materialReqNum1;
                // The owned count is colored against the single-forge requirement, not the tenfold
                // one.
                materialOwnNumText1.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum1, ownNum));
                materialNameText1.text = SDGameManager.T(row["name"]);
                break;
            }
        }
    }

    public void createMaterial1DropHint() {
        createMaterialDropHint(materialId1);
    }

    public void createMaterial2DropHint() {
        createMaterialDropHint(materialId2);
    }

    public void createMaterial3DropHint() {
        createMaterialDropHint(materialId3);
    }

    //提示素材掉落等级
    public void createMaterialDropHint(int id) {
        string msg = SDGameManager.T("");

        // The range 1 to 10 is shown when no material row has this id.
        int minLevel = 1;
        int maxLevel = 10;
        List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < tableData.Count; i++) {
            Dictionary<string, string> row = tableData[i];
            int currId = PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]);
            if (currId == id) {
                minLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["minLV"]);
                maxLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["maxLV"]);
                break;
            }
        }
        // A minLV of 0 in the table is shown as 1.
        if (minLevel == 0) {
            minLevel = 1;
        }

        msg = string.Format(SDGameManager.T("MATERIAL_DROP_HINT"), minLevel, maxLevel);
        SLPopoutController.CreatePopoutMessage(msg, 901, null);
    }
    /// <summary>
    /// Same lookup as updateMaterial1State, for slot 2.
    /// </summary>
    public void updateMaterial2State() {
        List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < tableData.Count; i++) {
            Dictionary<string, string> row = tableData[i];

            int curLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]);
            if (curLevel == materialId2) {
                materialImg2.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + materialId2);
                int ownNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId2);
                materialReqNumText2.text = "X" + materialReqNum2;
                materialOwnNumText2.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum2, ownNum));
                materialNameText2.text = SDGameManager.T(row["name"]);
                break;
            }
        }
    }

    /// <summary>
    /// Same lookup as updateMaterial1State, for slot 3.
    /// </summary>
    public void updateMaterial3State() {
        List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < tableData.Count; i++) {
            Dictionary<string, string> row = tableData[i];

            int curLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]);
            if (curLevel == materialId3) {
                materialImg3.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + materialId3);
                int ownNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId3);
                materialReqNumText3.text = "X" + materialReqNum3;
                materialOwnNumText3.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum3, ownNum));
                materialNameText3.text = SDGameManager.T(row["name"]);
                break;
            }
        }
    }

    public void updateMaterial4State() {
        // An id of 0 marks slot 4 as unused after parseMaterials. The whole row is hidden and its
        // texts are left unchanged.
        if (materialId4 == 0) {
            material4Trans.gameObject.SetActive(false);
        }
        else {
            material4Trans.gameObject.SetActive(true);
            List<Dictionary<string, string>> tableData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
            for (int i = 0; i < tableData.Count; i++) {
                Dictionary<string, string> row = tableData[i];

                int curLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]);
                if (curLevel == materialId4) {
                    materialImg4.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + materialId4);
                    int ownNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId4);
                    materialReqNumText4.text = "X" + materialReqNum4;
                    materialOwnNumText4.text = string.Format(SDGameManager.T("MaterialNumOwned"), getTextColor(materialReqNum4, ownNum));
                    materialNameText4.text = SDGameManager.T(row["name"]);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// num1 is the required count and num2 the owned count; only num2 is shown. It gets the first
    /// color tag when num2 &gt;= num1 and the second otherwise. Example: required 5, owned 3 gives
    /// 3 in the second color.
    /// </summary>
    public string getTextColor(int num1, int num2) {
        string result = string.Empty;
        if (num2 - num1 >= 0) {
            result = string.Concat("<color=#68C26CFF>", num2, "</color>");
        }
        else {
            result = string.Concat("<color=#FF0000FF>", num2, "</color>");
        }
        return result;
    }

    public void closeBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }

    //装备强化等级减少
    public void forgeLevelReduceBtnTapped() {
        // Level 1 is the floor. At 1 only a popout appears and nothing is reloaded.
        if (forgeLevel > 1) {
            forgeLevel--;

            forgeLevelText.text = string.Empty + forgeLevel;

            setMaterialReq();

            updateMaterialState();
        }
        else {
            string msg = SDGameManager.T("MinForgeLevel");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }


    //装备强化等级增加
    public void forgeLevelAddBtnTapped() {
        // The cap is written back into forgeMaxLevel, so a potion max of 8 stays 5 until the field
        // is assigned again.
        if (forgeType == SDConstants.ForgeType.Potion) {
            forgeMaxLevel = Mathf.Min(5, forgeMaxLevel);
        }
        if (forgeLevel < forgeMaxLevel) {
            forgeLevel++;

            forgeLevelText.text = string.Empty + forgeLevel;

            setMaterialReq();

            updateMaterialState();
        }
        else {
            string msg = SDGameManager.T("MAXForgeLevel");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    public void produceBtnTapped() {
        // Both checks run at tap time, before the animation. Materials are only taken when the
        // coroutine finishes.
        if (checkMaterialEnough(false)) {
            if (!checkBagUpToMaxNum(false)) {
                // The analytics event name carries the level, e.g. forgeLevel3, with the forge
                // type as its value.
                Umeng.Analytics.Event("forgeLevel" + forgeLevel, forgeType.ToString());
                StartCoroutine(IEForgeOneAnim());
            }
            else {
                string forgeAlertStr = SDGameManager.T("Inventory_Full_Rearrange");
                // On confirm the bag opens so space can be freed. Any other action just closes the
                // alert and nothing is forged.
                SLPopoutController.CreatePopoutAlert(string.Empty, forgeAlertStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, a) => {
                    if (a == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                        showBagBtnPanel();
                    }
                }, "con");
            }
        }
        else {
            string msg = SDGameManager.T("ResourcesNotEnough");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    public IEnumerator IEForgeOneAnim() {
        // The animation is reset to one-third scale before each fade-in.
        forgeAnim.localScale = new Vector3(0.33f, 0.33f, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeAnimPanel);

        // Waits total 1.9 seconds (0.2 + 0.4 + 0.5 + 0.5 + 0.3) before materials are consumed,
        // with one sound and three haptic calls along the way.
        yield return new WaitForSeconds(0.2f);

        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(12);

        HapticFeedback();

        yield return new WaitForSeconds(0.4f);

        HapticFeedback();

        yield return new WaitForSeconds(0.5f);

        HapticFeedback();

        yield return new WaitForSeconds(0.5f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(forgeAnimPanel);

        yield return new WaitForSeconds(0.3f);

        // Consumption happens after the fade-out and before the success layer opens, so the
        // refresh below already shows the reduced counts.
        consumeMaterial(false);

        forgeSuccessLayer.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeSuccessLayer);

        RTForgeSuccess fs = forgeSuccessLayer.GetComponent<RTForgeSuccess>();
        fs.forgeType = forgeType;
        fs.forgeLevel = forgeLevel;
        fs.initForgeSuccessPanel();

        // Refreshed after consuming so owned counts and their colors update.
        updateMaterialState();

        // Experience is forgeLevel times the number forged and is stored through the data manager.
        // RTForgePanel.addForgeExp is called afterwards.
        PersistentSingleton<SDDataManager>.Instance.addForgeExp(getForgeSuccessExp(forgeLevel, 1));

        forgePanel.GetComponent<RTForgePanel>().addForgeExp();
    }

    public void produceTenBtnTapped() {
        if (checkMaterialEnough(true)) {
            if (!checkBagUpToMaxNum(true)) {
                Umeng.Analytics.Event("forgeTenLevel" + forgeLevel, forgeType.ToString());
                StartCoroutine(IEForgeTenAnim());
            }
            else {
                string forgeAlertStr = SDGameManager.T("Inventory_Full_Rearrange");
                SLPopoutController.CreatePopoutAlert(string.Empty, forgeAlertStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, a) => {
                    if (a == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                        showBagBtnPanel();
                    }
                }, "con");
            }
        }
        else {
            string msg = SDGameManager.T("ResourcesNotEnough");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
    }

    /// <summary>
    /// Same sequence as IEForgeOneAnim, but it consumes ten times each requirement, opens the
    /// ten-result layer and grants ten times the experience.
    /// </summary>
    public IEnumerator IEForgeTenAnim() {
        forgeAnim.localScale = new Vector3(0.33f, 0.33f, 1);
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeAnimPanel);

        yield return new WaitForSeconds(0.2f);

        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(12);

        HapticFeedback();

        yield return new WaitForSeconds(0.4f);

        HapticFeedback();

        yield return new WaitForSeconds(0.5f);

        HapticFeedback();

        yield return new WaitForSeconds(0.5f);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(forgeAnimPanel);

        yield return new WaitForSeconds(0.3f);

        consumeMaterial(true);

        forgeTenSuccessLayer.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeTenSuccessLayer);

        RTForgeTenSuccess fs = forgeTenSuccessLayer.GetComponent<RTForgeTenSuccess>();
        fs.forgeType = forgeType;
        fs.forgeLevel = forgeLevel;
        fs.initForgeTenSuccessPanel();

        updateMaterialState();

        PersistentSingleton<SDDataManager>.Instance.addForgeExp(getForgeSuccessExp(forgeLevel, 10));

        forgePanel.GetComponent<RTForgePanel>().addForgeExp();
    }

    /// <summary>
    /// Example: level 4 forged ten times gives 40.
    /// </summary>
    public int getForgeSuccessExp(int forgeLevel, int forgeNum) {
        return forgeLevel * forgeNum;
    }

    public void showBagBtnPanel() {
        // Canvas orders 200 and 210 put the bag above the forge panel. The bag always opens on
        // handheld items, whatever the forge type.
        forgePanel.GetComponent<Canvas>().sortingOrder = 200;
        bagPanel.GetComponent<Canvas>().sortingOrder = 210;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(bagPanel);

        RTBagPanel rtBagPanel = bagPanel.GetComponent<RTBagPanel>();

        rtBagPanel.itemType = SDConstants.BagItemsType.Handheld;
        rtBagPanel.resetScollViewPosition();
        rtBagPanel.initQuickSellBtn();
        rtBagPanel.initBagPanel();
    }

    public bool checkMaterialEnough(bool isTen = false) {
        // The multiplier is 10 for a ten-forge. Each slot's requirement times it must not exceed
        // the owned count. An unused slot 4 has requirement 0, so it passes for any non-negative
        // owned count.
        int multiNum = (isTen == true) ? 10 : 1;

        if (materialReqNum1 * multiNum <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId1)
            && materialReqNum2 * multiNum <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId2)
            && materialReqNum3 * multiNum <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId3)
            && materialReqNum4 * multiNum <= PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId4)) {

            return true;
        }
        return false;
    }

    public int checkRepeatForgeNum(bool isTen = false) {
        int multiNum = (isTen == true) ? 10 : 1;

        // Counts possible repeats: owned divided by requirement times multiplier, rounded down by
        // integer division. A slot needing 0 yields 999999 so it never limits the minimum.
        // Example: owning 23 with requirement 5 gives 4 single forges, or 0 ten-forges.
        int repeatNum1 = 0 != materialReqNum1 ? PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId1) / (materialReqNum1 * multiNum) : 999999;
        int repeatNum2 = 0 != materialReqNum2 ? PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId2) / (materialReqNum2 * multiNum) : 999999;
        int repeatNum3 = 0 != materialReqNum3 ? PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId3) / (materialReqNum3 * multiNum) : 999999;
        int repeatNum4 = 0 != materialReqNum4 ? PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId4) / (materialReqNum4 * multiNum) : 999999;

        return Mathf.Min(repeatNum1, repeatNum2, repeatNum3, repeatNum4);
    }
    public bool checkBagUpToMaxNum(bool isTen = false) {

        bool isUpToMaxNum = false;
        // Picks the data manager's capacity check for forgeType. Any other type leaves the result
        // false, so the bag counts as not full.
        if (forgeType == SDConstants.ForgeType.Handheld) {
            isUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(isTen);
        }
        else if (forgeType == SDConstants.ForgeType.Armor) {
            isUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(isTen);
        }
        else if (forgeType == SDConstants.ForgeType.Stone) {
            isUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(isTen);
        }
        else if (forgeType == SDConstants.ForgeType.Potion) {
            isUpToMaxNum = PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(isTen);
        }
        return isUpToMaxNum;
    }

    public void consumeMaterial(bool isTen = false) {
        int multiNum = (isTen == true) ? 10 : 1;

        // All four slots are spent, with a count of 0 for an unused slot 4. This relies on the
        // checkMaterialEnough result taken when the button was tapped.
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(materialId1, materialReqNum1 * multiNum);
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(materialId2, materialReqNum2 * multiNum);
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(materialId3, materialReqNum3 * multiNum);
        PersistentSingleton<SDDataManager>.Instance.consumeMaterial(materialId4, materialReqNum4 * multiNum);
    }

    public void parseMaterials() {
        // Example: "12:3|15:1" sets slot 1 to id 12 count 3 and slot 2 to id 15 count 1, and
        // zeroes slot 4. Slot 3 is not touched and keeps its earlier values. Entries past the
        // fourth are ignored.
        string[] rowList = forgeMaterialStr.Split('|');
        // Only slot 4 is reset, since updateMaterial4State treats id 0 as a hidden slot.
        materialId4 = 0;
        materialReqNum4 = 0;

        for (int i = 0; i < rowList.Length; i++) {
            // Each entry needs a ':' followed by a count, or idAndNum[1] is out of range.
            string[] idAndNum = rowList[i].Split(':');
            if (i == 0) {
                materialId1 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[0]);
                materialReqNum1 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[1]);
            }
            else if (i == 1) {
                materialId2 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[0]);
                materialReqNum2 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[1]);
            }
            else if (i == 2) {
                materialId3 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[0]);
                materialReqNum3 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[1]);
            }
            else if (i == 3) {
                materialId4 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[0]);
                materialReqNum4 = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[1]);
            }
        }
    }

    public void HapticFeedback() {
    }
}
