/*
 * Keeps the player's spare equipment within its unlocked slot limits, matches armor, handhelds and
 * stones to hero careers, and reads the CSV tables for item power, prices, names, star counts and
 * hero experience levels. Every limit check counts the spare items from GetAllUnequip*(false),
 * adds one for an item about to leave a hero where needed, and compares that count with the
 * matching get*UnlockedNum. It reports an overflow only when the count is strictly greater, and
 * checkEquipsToDiscard sells items based on those same checks. The career filters wrap the spare
 * lists with the check*SuitCareer code tables, which the get*SuitCareerText methods mirror for
 * display. Table lookups call ReadFromCSV on each call and scan the rows in order by their id, lv
 * or allExp column. Player-wide values such as ad tickets, elf stones and percentage bonuses are
 * read and changed directly on playerData, and each elf stone change is posted through
 * NotificationCenter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class SDDataManager : PersistentSingleton<SDDataManager>
{
	/// <summary>
	/// 把装备卖掉（用于超过上限）
	/// </summary>
    public void checkEquipsToDiscard(
        int armorId, int armorUpLv, 
        int masterHandheldId, int masterHandheldUpLv, 
        int slaveHandheldId, int slaveHandheldUpLv, 
        int stone1Id, int stone1UpLv, 
        int stone2Id, int stone2UpLv)  
    {
        // Slots are visited in this order: stone 1, stone 2, slave hand, master hand, armor. An id
        // of 0 means the slot is empty, and it is skipped. The over-limit check is called again
        // before each sale rather than computed once, so each check runs after any earlier sale in
        // this method. Each sale passes a count of 1 together with the item's upLv.
        if (stone1Id != 0 && checkStoneUnequipedExceedMaxNum()) {
            sellStone(stone1Id, stone1UpLv, 1);
        }
        if (stone2Id != 0 && checkStoneUnequipedExceedMaxNum()) {
            sellStone(stone2Id, stone2UpLv, 1);
        }
        if (slaveHandheldId != 0 && checkHandheldUnequipedExceedMaxNum()) {
            sellHandheld(slaveHandheldId, slaveHandheldUpLv, 1);
        }
        if (masterHandheldId != 0 && checkHandheldUnequipedExceedMaxNum()) {
            sellHandheld(masterHandheldId, masterHandheldUpLv, 1);
        }
        if (armorId != 0 && checkArmorUnequipedExceedMaxNum()) {
            sellArmor(armorId, armorUpLv, 1);
        }
    }

    /// <summary>
    /// 该函数用于检查之前解锁数量是否超过最大值，以决定装备要不要自动出售，只检查未装备列表的数量
    /// </summary>
    /// <returns><c>true</c>, if handheld unequiped exceed max num was checked, <c>false</c> otherwise.</returns>
    public bool checkHandheldUnequipedExceedMaxNum()
    {
        // Counts only the spare list, fetched unsorted. The result is true only when that count is
        // strictly greater than the unlocked slot count. For example, 10 spare with 10 unlocked
        // gives false, while 11 spare gives true.
        bool isExceedMaxNum = false;
        int checkUnequipNum = 0;
        checkUnequipNum += GetAllUnequipHandheld(false).Count;
        if (checkUnequipNum > getHandheldUnlockedNum()) {
            isExceedMaxNum = true;
        }
        return isExceedMaxNum;
    }

    /// <summary>
    /// Same rule as the handheld check, applied to armor: the spare count from
    /// GetAllUnequipArmors(false) must be strictly greater than getArmorUnlockedNum.
    /// </summary>
    public bool checkArmorUnequipedExceedMaxNum()
    {
        bool isExceedMaxNum = false;
        int checkUnequipNum = 0;
        checkUnequipNum += GetAllUnequipArmors(false).Count;
        if (checkUnequipNum > getArmorUnlockedNum()) {
            isExceedMaxNum = true;
        }
        return isExceedMaxNum;
    }

    /// <summary>
    /// Same rule again for stones, against getStoneUnlockedNum.
    /// </summary>
    public bool checkStoneUnequipedExceedMaxNum()
    {
        bool isExceedMaxNum = false;
        int checkUnequipNum = 0;
        checkUnequipNum += GetAllUnequipStones(false).Count;
        if (checkUnequipNum > getStoneUnlockedNum()) {
            isExceedMaxNum = true;
        }
        return isExceedMaxNum;
    }

	/// <summary>
	/// 该英雄是否能被解雇
	/// </summary>
	/// <returns><c>true</c>, if fire hero equips unequiped up to max num was checked, <c>false</c> otherwise.</returns>
	/// <param name="heroHashcode">Hero hashcode.</param>
    public bool checkFireHeroEquipsUnequipedUpToMaxNum(int heroHashcode)
    {
        // Predicts whether firing the hero would push any category of spare equipment past its
        // limit. Each item the hero wears is added to the matching spare count as though it had
        // been taken off.
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipArmorNum = 0;
        int checkUnequipHandheldNum = 0;
        int checkUnequipStoneNum = 0;

        checkUnequipArmorNum += GetAllUnequipArmors(false).Count;
        checkUnequipHandheldNum += GetAllUnequipHandheld(false).Count;
        checkUnequipStoneNum += GetAllUnequipStones(false).Count;

        GameDataEditor.GDEHeroData heroToFire = GetHeroOwnedByHashcode(heroHashcode);
        // A missing hero, or one whose id is 0, returns false after a debug log, and the counts
        // gathered above go unused.
        if (heroToFire == null || heroToFire.id == 0) {
            Debug.Log("Dev FireHeroOwned hero == null");
            return false;
        }

        // A worn item raises its category count only when no spare item has the same id and upLv.
        // A match is treated as already counted in the spare list.
        if (heroToFire.equipedArmor != null && heroToFire.equipedArmor.equipId != 0 && 
            checkArmorInUnequipedArmors(heroToFire.equipedArmor.equipId, heroToFire.equipedArmor.equipUpLv) == false) {
            checkUnequipArmorNum++;
        }
        if (heroToFire.equipedMasterHand != null && heroToFire.equipedMasterHand.equipId != 0 && 
            checkHandheldInUnequipedHandhelds(heroToFire.equipedMasterHand.equipId, heroToFire.equipedMasterHand.equipUpLv) == false) {
            checkUnequipHandheldNum++;
        }
        // The slave hand is skipped when it shares the master hand's equipId; upLv is not
        // compared. So two hand items with the same id add at most one to the handheld count.
        if (heroToFire.equipedSlaveHand != null && heroToFire.equipedSlaveHand.equipId != 0 && (heroToFire.equipedMasterHand == null || heroToFire.equipedMasterHand.equipId != heroToFire.equipedSlaveHand.equipId)&& 
            checkHandheldInUnequipedHandhelds(heroToFire.equipedSlaveHand.equipId, heroToFire.equipedSlaveHand.equipUpLv) == false) {
            checkUnequipHandheldNum++;
        }
        if (heroToFire.equipedStone1 != null && heroToFire.equipedStone1.equipId != 0 && 
            checkStoneInUnequipedStones(heroToFire.equipedStone1.equipId, heroToFire.equipedStone1.equipUpLv) == false) {
            checkUnequipStoneNum++;
        }
        // Stone 2 follows the same rule against stone 1: an equal equipId means it is not counted
        // a second time.
        if (heroToFire.equipedStone2 != null && heroToFire.equipedStone2.equipId != 0 && (heroToFire.equipedStone1 == null || heroToFire.equipedStone1.equipId != heroToFire.equipedStone2.equipId) && 
            checkStoneInUnequipedStones(heroToFire.equipedStone2.equipId, heroToFire.equipedStone2.equipUpLv) == false) {
            checkUnequipStoneNum++;
        }

        // Any single category over its limit is enough. Example: 10 armor slots unlocked, 10 spare
        // armors, and the hero's armor (id 3, upLv 2) has no spare match. The armor count becomes
        // 11 > 10, so the result is true even if handhelds and stones are within their limits.
        if (checkUnequipArmorNum > getArmorUnlockedNum() ||
            checkUnequipHandheldNum > getHandheldUnlockedNum() ||
            checkUnequipStoneNum > getStoneUnlockedNum()) {
            // 解雇的时候，要检查是否人物身上带有装备装备超过栏位上限
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;
    }

	/// <summary>
	/// 该函数用于检查装备从英雄身上拆下来之前，要不要提示即将超过上限的警告
	/// </summary>
	/// <returns><c>true</c>, if remove armor up to max num was checked, <c>false</c> otherwise.</returns>
    public bool checkRemoveArmorUpToMaxNum(int id, int upLv)
    {
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipArmorNum = 0;

        // Used before taking one armor off a hero. The item adds one to the spare count unless a
        // spare with the same id and upLv already exists.
        checkUnequipArmorNum += GetAllUnequipArmors(false).Count;

        if (checkArmorInUnequipedArmors(id, upLv) == false) {
            checkUnequipArmorNum++;
        }

        // Example: 8 unlocked and 8 spare, with the removed armor not among them, gives 9 > 8 and
        // so true. If a spare with the same id and upLv is present, the count stays 8 and the
        // result is false.
        if (checkUnequipArmorNum > getArmorUnlockedNum() )
        {
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;
    }

    /// <summary>
    /// Handheld version of the removal check, with the same counting and the same strict comparison
    /// against getHandheldUnlockedNum.
    /// </summary>
    public bool checkRemoveHandheldUpToMaxNum(int id, int upLv)
    {
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipHandheldNum = 0;

        checkUnequipHandheldNum += GetAllUnequipHandheld(false).Count;

        if (checkHandheldInUnequipedHandhelds(id, upLv) == false) {
            checkUnequipHandheldNum++;
        }

        if (checkUnequipHandheldNum > getHandheldUnlockedNum() )
        {
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;
    }

    /// <summary>
    /// Stone version of the removal check, compared against getStoneUnlockedNum.
    /// </summary>
    public bool checkRemoveStoneUpToMaxNum(int id, int upLv)
    {
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipStoneNum = 0;

        checkUnequipStoneNum += GetAllUnequipStones(false).Count;

        if (checkStoneInUnequipedStones(id, upLv) == false) {
            checkUnequipStoneNum++;
        }

        if (checkUnequipStoneNum > getStoneUnlockedNum() )
        {
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;
    }

    public bool checkReplaceArmorUpToMaxNum(int equipedId, int equipedUpLv, int willEquipId, int willEquipUpLv)
    {
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipArmorNum = 0;

        checkUnequipArmorNum += GetAllUnequipArmors(false).Count;


        // The extra count needs both conditions to hold. First, the item coming off has no
        // matching spare. Second, getUnequipedArmorNumById reports more than one spare copy of the
        // incoming item by id and upLv. Example with 10 unlocked and 10 spare: a copy count of 2
        // for the incoming armor gives 11 > 10, so true; a copy count of 1 leaves 10, so false.
        if (checkArmorInUnequipedArmors(equipedId, equipedUpLv) == false 
            && getUnequipedArmorNumById(willEquipId, willEquipUpLv) > 1) {
            // 比方说（如果我们只有一个正常呼吸的盔甲），我们现在把装备替换成2盔上去
            // 我们拿下来的是1盔，而又不在未装备列表里，背包中已经有一个不能解锁(因为1为基数，1+1>1)，所以此时需要自动拆下 
            // 同理2盔装备上也一样
            checkUnequipArmorNum++;
        }

        if (checkUnequipArmorNum > getArmorUnlockedNum() )
        {
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;

    }

    /// <summary>
    /// Handheld version of the replacement check, with the same two-condition increment and strict
    /// comparison.
    /// </summary>
    public bool checkReplaceHandheldUpToMaxNum(int equipedId, int equipedUpLv, int willEquipId, int willEquipUpLv)
    {
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipHandheldNum = 0;

         checkUnequipHandheldNum += GetAllUnequipHandheld(false).Count;

        if (checkHandheldInUnequipedHandhelds(equipedId, equipedUpLv) == false 
            && getUnequipedHandheldNumById(willEquipId, willEquipUpLv) > 1) {
            checkUnequipHandheldNum++;
        }

        if (checkUnequipHandheldNum > getHandheldUnlockedNum() )
        {
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;
    }

    /// <summary>
    /// Stone version of the replacement check, using getUnequipedStoneNumById for the incoming
    /// item.
    /// </summary>
    public bool checkReplaceStoneUpToMaxNum(int equipedId, int equipedUpLv, int willEquipId, int willEquipUpLv)
    {
        bool isCheckUnequipUpToMaxNum = false; // 全部能解锁的装备是否已经超过最大装备数

        int checkUnequipStoneNum = 0;

         checkUnequipStoneNum += GetAllUnequipStones(false).Count;

        if (checkStoneInUnequipedStones(equipedId, equipedUpLv) == false
            && getUnequipedStoneNumById(willEquipId, willEquipUpLv) > 1) {
            checkUnequipStoneNum++;
        }

        if (checkUnequipStoneNum > getStoneUnlockedNum() )
        {
            isCheckUnequipUpToMaxNum = true;
        }

        return isCheckUnequipUpToMaxNum;
    }

    /// <summary>
    /// True when any spare armor matches both id and upLv, and the scan stops at the first match.
    /// The same id at a different upLv does not count. An empty spare list gives false.
    /// </summary>
    public bool checkArmorInUnequipedArmors(int id, int upLv)
    {
        bool isIn = false;
        List<GameDataEditor.GDEArmorData> checkArmorDic
        = GetAllUnequipArmors(false);
        foreach (GameDataEditor.GDEArmorData current in checkArmorDic)
        {
            if (current.id == id  && current.upLv == upLv )
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    /// <summary>
    /// Same matching rule over the spare handhelds: both id and upLv must be equal.
    /// </summary>
    public bool checkHandheldInUnequipedHandhelds(int id, int upLv)
    {
        bool isIn = false;
        List<GameDataEditor.GDEHandheldData > checkHandheldDic
        = GetAllUnequipHandheld(false);
        foreach (GameDataEditor.GDEHandheldData current in checkHandheldDic)
        {
            if (current.id == id  && current.upLv == upLv )
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    /// <summary>
    /// Same matching rule over the spare stones.
    /// </summary>
    public bool checkStoneInUnequipedStones(int id, int upLv)
    {
        bool isIn = false;
        List<GameDataEditor.GDEStoneData > checkStoneDic
        = GetAllUnequipStones(false);
        foreach (GameDataEditor.GDEStoneData current in checkStoneDic)
        {
            if (current.id == id  && current.upLv == upLv )
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    /// <summary>
    /// Keeps the spare armors whose armorType passes checkArmorSuitCareer for the given career.
    /// They stay in the order GetAllUnequipArmors returns for listOrder. The result is a newly
    /// built list, so adding to or removing from it does not change the list it was filtered from.
    /// </summary>
    public List<GameDataEditor.GDEArmorData > GetAllUnequipArmorsByCareerType(SDConstants.CareerType careerType, bool listOrder = false) {
        List<GameDataEditor.GDEArmorData> armorList = new List<GameDataEditor.GDEArmorData>();

        List<GameDataEditor.GDEArmorData> unequipArmorDic = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmors(listOrder);

        foreach (GameDataEditor.GDEArmorData tempDic in unequipArmorDic)
        {
            int armorType = tempDic.armorType;

            if (checkArmorSuitCareer(armorType, careerType)) {
                armorList.Add(tempDic);
            }
        }
        return armorList;
    }

    /// <summary>
    /// Armor type codes: 0 fits every career; 1 fits Soldier, Paladin and Angel; 2 fits Archer,
    /// Thief and Angel. Any other code fits no career. Angel appears in both restricted groups.
    /// getArmorSuitCareerText describes the same codes, so a change here needs the matching change
    /// there.
    /// </summary>
    public bool checkArmorSuitCareer(int armorType, SDConstants.CareerType careerType) {
        if (armorType == 0) {
            return true;
        } else if (armorType == 1) {
            if (careerType == SDConstants.CareerType.Soldier || careerType == SDConstants.CareerType.Paladin || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (armorType == 2) {
            if (careerType == SDConstants.CareerType.Archer || careerType == SDConstants.CareerType.Thief || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 适用职业： 士兵、骑士、天使
    /// 适用职业： 弓箭手、盗贼、天使
    /// </summary>
    /// <returns>The armor suit career text.</returns>
    /// <param name="armorType">Armor type.</param>
    public string getArmorSuitCareerText(int armorType) {
        // Builds the localized "SUIT_CAREER" prefix followed by the career names, joined by single
        // spaces, for the codes checkArmorSuitCareer accepts. An unknown code returns the prefix
        // alone. The Thief career is shown through the key "Theft".
        string allCareerStr = SDGameManager.T("SUIT_CAREER");

        if (armorType == 0) {
            allCareerStr += SDGameManager.T("ALL_CAREER");
        } else if (armorType == 1) {
            allCareerStr += SDGameManager.T("Soldier") + " " + SDGameManager.T("Paladin") + " " +  SDGameManager.T("Angel");
        } else if (armorType == 2) {
            allCareerStr += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " +  SDGameManager.T("Angel");
        }

        return allCareerStr;
    }

    /// <summary>
    /// Handheld counterpart of the armor filter. It filters by handheldType through
    /// checkHandheldSuitCareer and keeps the source order.
    /// </summary>
    public List<GameDataEditor.GDEHandheldData > GetAllUnequipHandheldsByCareerType(SDConstants.CareerType careerType, bool listOrder = false) {
        List<GameDataEditor.GDEHandheldData> handheldList = new List<GameDataEditor.GDEHandheldData>();

        List<GameDataEditor.GDEHandheldData> unequipHandheldDic = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheld(listOrder);

        foreach (GameDataEditor.GDEHandheldData tempDic in unequipHandheldDic)
        {
            int handheldType = tempDic.handheldType;

            if (checkHandheldSuitCareer(handheldType, careerType)) {
                handheldList.Add(tempDic);
            }
        }
        return handheldList;
    }

    /// <summary>
    /// Handheld codes: 5 fits all careers; 0 fits Soldier, Paladin and Angel; 1, 3 and 4 fit
    /// Archer, Thief and Angel; 2 and 6 fit Mage, Priest, Elf and Angel. Any other code fits no
    /// career, and getHandheldSuitCareerText shows "NONE" for it, so keep the two methods in step.
    /// </summary>
    public bool checkHandheldSuitCareer(int handheldType, SDConstants.CareerType careerType) {
        if (handheldType == 5) {
            // 适合所有的职业
            return true;
        } else if (handheldType == 0) {
            if (careerType == SDConstants.CareerType.Soldier || careerType == SDConstants.CareerType.Paladin || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (handheldType == 1) {
            if (careerType == SDConstants.CareerType.Archer || careerType == SDConstants.CareerType.Thief || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (handheldType == 2) {
            if (careerType == SDConstants.CareerType.Mage || careerType == SDConstants.CareerType.Priest || careerType == SDConstants.CareerType.Elf || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (handheldType == 3) {
            if (careerType == SDConstants.CareerType.Archer || careerType == SDConstants.CareerType.Thief || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (handheldType == 4) {
            if (careerType == SDConstants.CareerType.Archer || careerType == SDConstants.CareerType.Thief || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (handheldType == 6) {
            if (careerType == SDConstants.CareerType.Mage || careerType == SDConstants.CareerType.Priest || careerType == SDConstants.CareerType.Elf || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 0=士兵、骑士、天使： 剑、圣剑
    /// 1=弓箭手、盗贼、天使： 弓箭
    /// 2=魔法师、牧师、天使、精灵：    魔杖
    /// 3=弓箭手、盗贼、天使：  手甲
    /// 4=弓箭手、盗贼、天使：  匕首
    /// 5=都通用
    /// 6=魔法师、牧师、天使、精灵：    法术书
    /// </summary>
    /// <returns>The handheld suit career text.</returns>
    /// <param name="handheldType">Handheld type.</param>
    public string getHandheldSuitCareerText(int handheldType) {
        // Produces the same career groups as checkHandheldSuitCareer. Unlike the armor and stone
        // text methods, an unknown code here appends the localized "NONE" after the prefix.
        string allCareerStr = SDGameManager.T("SUIT_CAREER");

        if (handheldType == 5) {
            allCareerStr += SDGameManager.T("ALL_CAREER");
        } else if (handheldType == 0) {
            allCareerStr += SDGameManager.T("Soldier") + " " + SDGameManager.T("Paladin") + " " +  SDGameManager.T("Angel");
        } else if (handheldType == 1) {
            allCareerStr += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " +  SDGameManager.T("Angel");
        } else if (handheldType == 2) {
            allCareerStr += SDGameManager.T("Mage") + " " + SDGameManager.T("Priest") + " " + SDGameManager.T("Elf") + " " +  SDGameManager.T("Angel");
        } else if (handheldType == 3) {
            allCareerStr += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " +  SDGameManager.T("Angel");
        } else if (handheldType == 4) {
            allCareerStr += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " +  SDGameManager.T("Angel");
        } else if (handheldType == 6) {
            allCareerStr += SDGameManager.T("Mage") + " " + SDGameManager.T("Priest") + " " + SDGameManager.T("Elf") + " " +  SDGameManager.T("Angel");
        } else {
            allCareerStr += SDGameManager.T("NONE");
        }

        return allCareerStr;
    }

    /// <summary>
    /// Stone counterpart of the armor filter, using stoneType and checkStoneSuitCareer.
    /// </summary>
    public List<GameDataEditor.GDEStoneData > GetAllUnequipStonesByCareerType(SDConstants.CareerType careerType, bool listOrder = false) {
        List<GameDataEditor.GDEStoneData> stoneList = new List<GameDataEditor.GDEStoneData>();

        List<GameDataEditor.GDEStoneData> unequipStoneDic = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStones(listOrder);

        foreach (GameDataEditor.GDEStoneData tempDic in unequipStoneDic)
        {
            int stoneType = tempDic.stoneType;

            if (checkStoneSuitCareer(stoneType, careerType)) {
                stoneList.Add(tempDic);
            }
        }
        return stoneList;
    }

    /// <summary>
    /// Stone codes match the armor ones: 0 fits all careers, 1 fits Soldier, Paladin and Angel, 2
    /// fits Archer, Thief and Angel, and any other code fits none.
    /// </summary>
    public bool checkStoneSuitCareer(int stoneType, SDConstants.CareerType careerType) {
        if (stoneType == 0) {
            return true;
        } else if (stoneType == 1) {
            if (careerType == SDConstants.CareerType.Soldier || careerType == SDConstants.CareerType.Paladin || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        } else if (stoneType == 2) {
            if (careerType == SDConstants.CareerType.Archer || careerType == SDConstants.CareerType.Thief || careerType == SDConstants.CareerType.Angel) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 适用职业： 士兵、骑士、天使
    /// 适用职业： 弓箭手、盗贼、天使
    /// </summary>
    /// <returns>The stone suit career text.</returns>
    /// <param name="stoneType">Stone type.</param>
    public string getStoneSuitCareerText(int stoneType) {
        // Mirrors checkStoneSuitCareer for display. An unknown code returns the "SUIT_CAREER"
        // prefix with nothing appended.
        string allCareerStr = SDGameManager.T("SUIT_CAREER");

        if (stoneType == 0) {
            allCareerStr += SDGameManager.T("ALL_CAREER");
        } else if (stoneType == 1) {
            allCareerStr += SDGameManager.T("Soldier") + " " + SDGameManager.T("Paladin") + " " +  SDGameManager.T("Angel");
        } else if (stoneType == 2) {
            allCareerStr += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " +  SDGameManager.T("Angel");
        }

        return allCareerStr;
    }
    // Armor value = (HP + 2 * STR + MP + 0.5 * MGK)/5
    // Handheld value = (HP + 2 * STR + MP + 0.5 * MGK)/5
    // Stone value = (HP + 2 * STR + MP + 0.5 * MGK)/5
    public int getArmorFightForce(int id, int upLv) {
        // Reads the armor table on each call and uses the first row whose id matches; an id not in
        // the table gives 0. All arithmetic is integer: mgDamage is halved, dropping any
        // remainder, before the sum, and the sum is then divided by 5 with truncation. Example: hp
        // 100, str 20, mp 10 and mgDamage 15 give 100 + 40 + 10 + 7 = 157, and 157 / 5 = 31.
        int result = 0;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["id"]) == id) {
                result = PersistentSingleton<SDDataManager>.Instance.getInteger(temp["hp"]) + 2 * PersistentSingleton<SDDataManager>.Instance.getInteger(temp["str"]) + 
                    PersistentSingleton<SDDataManager>.Instance.getInteger(temp["mp"]) + PersistentSingleton<SDDataManager>.Instance.getInteger(temp["mgDamage"]) / 2;
                result /= 5;
                break;
            }
        }
        return result;
    }

    public int getHandheldFightForce(int id, int upLv) {
        // Same integer formula and first-match lookup, on the handheld table.
        int result = 0;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(temp["id"]) == id) {
                result = PersistentSingleton<SDDataManager>.Instance.getInteger(temp["hp"]) + 2 * PersistentSingleton<SDDataManager>.Instance.getInteger(temp["str"]) + 
                    PersistentSingleton<SDDataManager>.Instance.getInteger(temp["mp"]) +  PersistentSingleton<SDDataManager>.Instance.getInteger(temp["mgDamage"]) / 2;
                result /= 5;
                break;
            }
        }
        return result;
    }

    public int getStoneFightForce(int id, int upLv) {
        // Same integer formula and first-match lookup, on the stone table.
        int result = 0;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(temp["id"]) == id) {
                result = PersistentSingleton<SDDataManager>.Instance.getInteger(temp["hp"]) + 2 * PersistentSingleton<SDDataManager>.Instance.getInteger(temp["str"]) + 
                    PersistentSingleton<SDDataManager>.Instance.getInteger(temp["mp"]) + PersistentSingleton<SDDataManager>.Instance.getInteger(temp["mgDamage"]) / 2;
                result /= 5;
                break;
            }
        }
        return result;
    }

	/// <summary>
	/// 获得可购买的装备或药剂的价格
	/// </summary>
	/// <returns>The item buy price.</returns>
	/// <param name="itemFileName">Item file name.</param>
	/// <param name="id">Identifier.</param>
    public Number getItemBuyPrice(string itemFileName, int id) {
        // Returns zero when no row has the id. Otherwise the raw "buyPrice-gold" text is parsed
        // into a Number, so a -1 in the table comes back as -1 and must be checked by the caller.
        Number result = Number.Zero;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(itemFileName);
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["id"]) == id) {
                // -1 表示不卖
                result = new Number(temp["buyPrice-gold"]);
                break;
            }
        }
        return result;
    }

    public int getLevelByExp(Number exp) {
        // 60 is the result when exp is not below any row's allExp, that is, beyond the last row of
        // the table.
        int knightLv = 60;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
        // Returns the lv of the first row whose cumulative allExp is strictly greater than exp, so
        // the rows must be in rising allExp order. Example: with rows lv 1 allExp 100 and lv 2
        // allExp 250, exp 120 gives 2. Exp of exactly 100 also gives 2, because an equal value
        // does not stop the scan.
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (new Number(temp["allExp"]) > exp) {
                knightLv = PersistentSingleton<SDDataManager>.Instance.getInteger(temp["lv"]);
                break;
            }
        }
        return knightLv;
    }

    public void addKnightExp(int heroHashcode, Number expAdd) {
        GameDataEditor.GDEHeroData tempHeroData = GetHeroOwnedByHashcode(heroHashcode);
        Number realExp = Number.Zero;
        // The hero's exp is stored as a string. It is parsed into a Number, increased, and written
        // back through ConvertNumberToString; realExp exists only to supply that method.
        tempHeroData.n_exp = realExp.ConvertNumberToString(new Number(tempHeroData.n_exp) + expAdd);
        // The new total is then capped at the cap exp for lv + starNumUpgradeTimes, so experience
        // past the cap is discarded. Example: lv 1 with 1 upgrade passes 2, so the cap is the
        // allExp of table row lv 29 (see getMaxExpByLv).
        if (new Number(tempHeroData.n_exp) > getMaxExpByLv(tempHeroData.lv + tempHeroData.starNumUpgradeTimes)) {
            tempHeroData.n_exp = realExp.ConvertNumberToString(getMaxExpByLv(tempHeroData.lv + tempHeroData.starNumUpgradeTimes));
        }
    }

	/// <summary>
	/// 获得经验条的最大经验值
	/// </summary>
	/// <returns>The max exp by lv.</returns>
	/// <param name="lv">Lv.</param>
    public Number getMaxExpByLv(int lv) {
        Number maxExp = Number.Zero;
        // Turns the input into a level cap with getMaxLvByRarity (2 gives 30). The cap exp is the
        // allExp of the row one level below that cap, 29 in this example. Without such a row the
        // result is zero, and addKnightExp would then cap exp at zero.
        int maxLv = getMaxLvByRarity(lv);
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["lv"]) == maxLv - 1) {
                maxExp = new Number(temp["allExp"]);
                break;
            }
        }
        return maxExp;
    }

	/// <summary>
	/// 根据游戏中通用的规则，获得不同稀有度的最大的英雄等级
	/// </summary>
	/// <returns>The max lv by rarity.</returns>
	/// <param name="lv">Lv.</param>
	public int getMaxLvByRarity(int lv) {
        // A linear rule: 1 gives 20, 3 gives 40, 5 gives 60. Callers here pass a hero's lv +
        // starNumUpgradeTimes or the constant 5, and 60 equals the fallback level of
        // getLevelByExp.
        int maxLv = lv * 10 + 10;
        return maxLv;
    }

	/// <summary>
	/// 获得当前等级内已获得的经验
	/// </summary>
	/// <returns>The current lv exp.</returns>
	/// <param name="exp">Exp.</param>
    public Number getCurrentLvExp(Number exp) {
        // Finds the same row as getLevelByExp and subtracts the previous row's allExp, or zero for
        // the first row, to give the progress within the current level. Example: rows allExp 100
        // then 250, with exp 120, give 120 - 100 = 20. Exp beyond the last row gives zero.
        Number currentLvExp = Number.Zero;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["allExp"]) > exp) {
                Number lastAllExp = (i > 0) ? new Number(list[i-1]["allExp"]) : Number.Zero;
                currentLvExp = exp - lastAllExp;
                break;
            }
        }
        return currentLvExp;
    }

	/// <summary>
	/// 获得下一个等级所需要的经验
	/// </summary>
	/// <returns>The next lv exp.</returns>
	/// <param name="exp">Exp.</param>
    public Number getNextLvExp(Number exp) {
        // Returns the reqExp column of the first row whose allExp is strictly greater than exp.
        // Exp beyond the last row gives zero.
        Number nextLvExp = Number.Zero;
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["allExp"]) > exp) {
                nextLvExp = new Number(temp["reqExp"]);
                break;
            }
        }
        return nextLvExp;
    }

    public string GetPotionDes(string des, string specialStr, bool showOriginData = false)
    {
        // Fills the placeholders of the des format string from specialStr. Most values are scaled
        // by the player's magic damage bonus from getMgDmgPerc. specialStr holds either one
        // "key:numbers" entry or two entries separated by '|'; any other number of entries returns
        // an empty string.
        string afterStr = string.Empty;
        int percentValue = 0;
        int fixValue = 0;
        int mgDmgPerc = getMgDmgPerc();
        string[] temps = specialStr.Split('|');
        // One entry: the part after ':' holds either one number or two comma-separated numbers. A
        // single number fills {0} and is scaled by (1 + mgDmgPerc / 100) and rounded, for every
        // key except "addHPPercentage". Example: mgDmgPerc 20 and a value of 50 give 60.
        if (temps.Length == 1) {
            string[] items = temps[0].Split(':');
            string[] numbersTemp = items[1].Split(',');
            if (numbersTemp.Length == 1) {
                percentValue = getInteger(numbersTemp[0]);
                if (items[0] != "addHPPercentage") {
                    percentValue = Mathf.RoundToInt(percentValue * (1 + mgDmgPerc / 100.0f));
                }
                string percentStr = string.Empty;
                // The "(original)" suffix, as in "60(50)", appears only when the bonus is
                // positive, the scaled value is nonzero and showOriginData is true. The suffix is
                // the raw text taken from specialStr.
                if (mgDmgPerc > 0 && percentValue != 0 && showOriginData != false) {
                    percentStr = string.Empty + new Number(percentValue) + "(" + numbersTemp[0] + ")";
                } else {
                    percentStr = string.Empty + new Number(percentValue);
                }
                afterStr = string.Format(des, percentStr);
            } else {
                // Two numbers: the first is a percentage for {0} and the second a fixed value for
                // {1}. The fixed value is not scaled in this branch.
                percentValue = getInteger(numbersTemp[0]);
                fixValue = getInteger(numbersTemp[1]);

                // A first number of exactly 9999 switches to a one-placeholder form. There {0}
                // receives the fixed value and no percentage is shown.
                if (percentValue != 9999) {
                    // The keys "addDef" and "blind" keep their percentage unscaled; all other keys
                    // are scaled by the bonus.
                    if (items[0] != "addDef" && items[0] != "blind") {
                        percentValue = Mathf.RoundToInt(percentValue * (1 + mgDmgPerc / 100.0f));
                    }
                    string percentStr = string.Empty;
                    if (mgDmgPerc > 0 && percentValue != 0 && showOriginData != false) {
                        percentStr = string.Empty + new Number(percentValue) + "(" + numbersTemp[0] + ")";
                    } else {
                        percentStr = string.Empty + new Number(percentValue);
                    }

                    afterStr = string.Format(des, percentStr, string.Empty + new Number(fixValue));
                } else {
                    afterStr = string.Format(des, string.Empty + new Number(fixValue));
                }
            }
        } else if (temps.Length == 2) {
            // Two entries: the number after ':' in each entry is scaled by the bonus. The first
            // fills {0} and the second fills {1}, each with its own "(original)" suffix under the
            // same three conditions. Example: "a:10|b:30" with mgDmgPerc 50 gives 15 and 45.
            string[] items = temps[0].Split(':');
            percentValue = getInteger(items[1]);
            percentValue = Mathf.RoundToInt(percentValue * (1 + mgDmgPerc / 100.0f));
            string percentStr = string.Empty;
            if (mgDmgPerc > 0 && percentValue != 0 && showOriginData != false) {
                percentStr = string.Empty + new Number(percentValue) + "(" + items[1] + ")";
            } else {
                percentStr = string.Empty + new Number(percentValue);
            }

            string[] itemsTemp = temps[1].Split(':');
            fixValue = getInteger(itemsTemp[1]);
            fixValue = Mathf.RoundToInt(fixValue * (1 + mgDmgPerc / 100.0f));
            string valueStr = string.Empty;
            if (mgDmgPerc > 0 && fixValue != 0 && showOriginData != false) {
                valueStr = string.Empty + new Number(fixValue) + "(" + itemsTemp[1] + ")";
            } else {
                valueStr = string.Empty + new Number(fixValue);
            }

            afterStr = string.Format(des, percentStr, valueStr);
        }

        return afterStr;
    }

    public string GetEquipDes(int CRI, int CRIDmg, int DODGE, int DmgReduction, int DmgReflection, int MGRate, Number HPRegenPerTurn)
    {
        // Appends one localized line per nonzero stat, in a fixed order: crit, dodge, damage
        // reduction, reflection, magic rate, HP regen. Crit chance and crit damage are written
        // together when either one is nonzero, so a zero partner still appears. If every stat is
        // zero, the result is an empty string.
        string afterStr = string.Empty;

        if (CRI != 0 || CRIDmg != 0) {
            afterStr += string.Format(SDGameManager.T("cri_DES"), CRI);
            afterStr += string.Format(SDGameManager.T("criDamage_DES"), CRIDmg);
        }
        if (DODGE != 0) {
            afterStr += string.Format(SDGameManager.T("dodge_DES"), DODGE);
        }
        if (DmgReduction != 0) {
            afterStr += string.Format(SDGameManager.T("dmgReduction_DES"), DmgReduction);
        }
        if (DmgReflection != 0) {
            afterStr += string.Format(SDGameManager.T("dmgReflection_DES"), DmgReflection);
        }
        if (MGRate != 0) {
            afterStr += string.Format(SDGameManager.T("mgRate_DES"), MGRate);
        }
        if (HPRegenPerTurn != 0) {
            afterStr += string.Format(SDGameManager.T("hpRegenPerTurn_DES"), HPRegenPerTurn);
        }

        return afterStr;
    }

    public int getForgeEquipRarityByProb()
    {
        // Passes getRandomRarityByProb fixed weights that sum to 1, which fills its list with 100
        // entries. Rarities 1 to 5 follow the order of the arguments.
        int rarity = getRandomRarityByProb(50/100.0f, 20/100.0f, 20/100.0f, 5/100.0f, 5/100.0f);
        return rarity;
    }

	/// <summary>
	/// 暂时提供5种稀有度，每种稀有度初始可能性分别为50%、20%、20%、5%、5%
	/// </summary>
	/// <returns>The random rarity by prob.</returns>
	/// <param name="prob1">Prob1.</param>
	/// <param name="prob2">Prob2.</param>
	/// <param name="prob3">Prob3.</param>
	/// <param name="prob4">Prob4.</param>
	/// <param name="prob5">Prob5.</param>
    public int getRandomRarityByProb(float prob1, float prob2, float prob3, float prob4, float prob5)
    {
        // Builds a lookup list with about prob * 100 copies of each rarity from 1 to 5, then picks
        // one entry uniformly. Each loop keeps adding while its counter is below prob * 100, so a
        // fractional product rounds up: 20.5 gives 21 copies. The weights are relative to the list
        // size, so arguments summing to 0.5 still give a fair draw over 50 entries. At least one
        // argument must be positive for the list to have an entry to pick.
        List<int> rarityRandomList = new List<int>(100);
        for (int i = 0; i < prob1 * 100; i++) {
            rarityRandomList.Add(1);
        }

        for (int i = 0; i < prob2 * 100; i++) {
            rarityRandomList.Add(2);
        }

        for (int i = 0; i < prob3 * 100; i++) {
            rarityRandomList.Add(3);
        }

        for (int i = 0; i < prob4 * 100; i++) {
            rarityRandomList.Add(4);
        }

        for (int i = 0; i < prob5 * 100; i++) {
            rarityRandomList.Add(5);
        }

        // Random.Range with int arguments excludes the upper bound, so every index from 0 to Count
        // - 1 can be chosen.
        int randomNum = UnityEngine.Random.Range(0, rarityRandomList.Count);
        int rarity = rarityRandomList[randomNum];
        return rarity;
    }

    public int getAdsTicketsNum()
    {
        return playerData.AdsTicketNum;
    }

    public void changeAdsTicketsNum(int val)
    {
        // Adds val, which is negative when spending. Reaching 50 or more sets the "SkipAllAds"
        // PlayerPrefs flag to 1, and this method does not clear the flag when the count later
        // drops.
        playerData.AdsTicketNum += val;
        if (playerData.AdsTicketNum >= 50) {
            // 达到上限后，以后广告不再出现
            PlayerPrefs.SetInt("SkipAllAds", 1);
        }
        // Clamped to zero after the flag check, so spending more than is held leaves 0 rather than
        // a negative count.
        if (playerData.AdsTicketNum < 0) {
            playerData.AdsTicketNum = 0;
        }
    }

    public string getPotionNameById(int id)
    {
        string potionNameStr = string.Empty;

        // Returns the localized "POTION_NAME_" + id only when the potion table has a row with that
        // id, and an empty string otherwise. Apart from id, the row's columns are not read.
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["id"]) == id) {
                potionNameStr = SDGameManager.T("POTION_NAME_" + id);
                break;
            }
        }
        return potionNameStr;
    }

    public string getMaterialNameById(int id)
    {
        string materialNameStr = string.Empty;

        // Translates the name column of the first row with a matching id. An id not in the
        // material table gives an empty string.
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < list.Count; i++) {
            Dictionary<string, string> temp = list[i];
            if (getInteger(temp["id"]) == id) {
                materialNameStr = SDGameManager.T(temp["name"]);
                break;
            }
        }
        return materialNameStr;
    }

    public string getEquipNameTranslation(string name)
    {
        // Splits the name into its text with every "⑩" removed and, separately, the marks. The
        // marks are recovered by deleting that text from the name, which yields them when they
        // follow the text. Each mark becomes "※", and one more "※" is placed in front. Example:
        // "Sword⑩⑩" gives T("Sword") + " ※※※".
        string nameBeforeGradeMark = name.Replace("⑩", "");
        string markStr = name.Replace(nameBeforeGradeMark, "");
        string equipNameToTranslate = markStr.Replace("⑩", "※");

        string after = string.Empty;
        after = SDGameManager.T(nameBeforeGradeMark) + " " + "※" + equipNameToTranslate;

        return after;
    }

    public Number getElfStoneNum() {
        // Elf stones are stored on playerData as a string and parsed into a Number on each read.
        return new Number(playerData.n_elfStone);
    }

    public void addElfStoneNum(Number val) {
        // Parses the stored value, adds val, writes it back as a string, then posts
        // "ElfStoneNumberChanged" so that observers can refresh.
        playerData.n_elfStone = val.ConvertNumberToString(new Number(playerData.n_elfStone) + val);
		NotificationCenter.DefaultCenter.PostNotification(this, "ElfStoneNumberChanged");
    }

    public void subElfStoneNum(Number val) {
        // Same as addElfStoneNum but with subtraction, and it posts the same change notice.
        playerData.n_elfStone = val.ConvertNumberToString(new Number(playerData.n_elfStone) - val);
		NotificationCenter.DefaultCenter.PostNotification(this, "ElfStoneNumberChanged");
    }

    public int getStar5KnightsNum() 
    {
        int starNum = 0;
        // A hero counts as five-star when lv + starNumUpgradeTimes equals exactly 5. A null hero
        // list gives 0.
        if (playerData.heroesOwned != null)
        {
            foreach (GameDataEditor.GDEHeroData current in playerData.heroesOwned)
            {
                if (current.lv + current.starNumUpgradeTimes == 5)
                {
                    starNum++;
                }
            }
        }
        return starNum;
    }

    public int getStar5EquipmentsNum() 
    {
        int starNum = 0;
        // Counts armors, handhelds and stones whose table rarity is 5, checking each list for null
        // first. Every owned item triggers its own table read through getEquipStarNum, so the cost
        // grows with the number of items times the table size.
        if (playerData.armors != null)
        {
            foreach (GameDataEditor.GDEArmorData current in playerData.armors)
            {
                if (getEquipStarNum("armor", current.id) == 5)
                {
                    starNum++;
                }
            }
        }
        if (playerData.handhelds != null)
        {
            foreach (GameDataEditor.GDEHandheldData current in playerData.handhelds)
            {
                if (getEquipStarNum("handheld", current.id) == 5)
                {
                    starNum++;
                }
            }
        }
        if (playerData.stones != null)
        {
            foreach (GameDataEditor.GDEStoneData current in playerData.stones)
            {
                if (getEquipStarNum("stone", current.id) == 5)
                {
                    starNum++;
                }
            }
        }
        return starNum;
    }

    public int getEquipStarNum(string fileName, int id) 
    {
        // Returns the rarity column of the first row with the id, or 0 if the named table has no
        // such row.
        int starNum = 0;
        List<Dictionary<string, string>> temps = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        foreach (var current in temps )
        {
            if (getInteger(current["id"]) == id)
            {
                starNum = getInteger(current["rarity"]);
                break;
            }
        }
        return starNum;
    }

	/// <summary>
	/// 获得5星满级英雄的数量
	/// </summary>
	/// <returns>The star5 max lv knights number.</returns>
    public int getStar5MaxLvKnightsNum() 
    {
        int starNum = 0;
        if (playerData.heroesOwned != null)
        {
            foreach (GameDataEditor.GDEHeroData current in playerData.heroesOwned)
            {
                // Uses the same five-star rule as getStar5KnightsNum, then requires the level from
                // getLevelByExp to reach getMaxLvByRarity(5), which is 60. Because getLevelByExp
                // returns 60 once exp passes every table row, such a hero is then always counted;
                // below that, the row's lv decides.
                if (current.lv + current.starNumUpgradeTimes == 5)
                {
                    int heroLv = getLevelByExp(new Number(current.n_exp ));
                    if (heroLv >= getMaxLvByRarity(5))
                    {
                        starNum++;
                    }
                }
            }
        }
        return starNum;
    }

    public List<GameDataEditor.GDERelicData > getRelics() {
        return playerData.relics;
    }

    /// <summary>
    /// These percentage bonuses are running totals kept on playerData and changed only by the
    /// matching add methods. The total from addMgDmgPerc is what GetPotionDes reads through
    /// getMgDmgPerc to scale potion numbers.
    /// </summary>
    public int getHpPerc() {
        return playerData.addHpPerc;
    }

    public void addHpPerc(int val) {
        playerData.addHpPerc += val;
    }

    public int getStrPerc() {
        return playerData.addStrPerc;
    }

    public void addStrPerc(int val) {
        playerData.addStrPerc += val;
    }

    public int getMpPerc() {
        return playerData.addMpPerc;
    }

    public void addMpPerc(int val) {
        playerData.addMpPerc += val;
    }

    public int getMgDmgPerc() {
        return playerData.addMgDmgPerc;
    }

    public void addMgDmgPerc(int val) {
        playerData.addMgDmgPerc += val;
    }

    public int getGoldPerc() {
        return playerData.addGoldPerc;
    }

    public void addGoldPerc(int val) {
        playerData.addGoldPerc += val;
    }
}
