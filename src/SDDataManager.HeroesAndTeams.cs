/*
 * Keeps the player's owned heroes, their equipment slots and their team seats inside the shared
 * playerData, and derives a combat power figure for each hero. Power is built by loading a hero's
 * base stats and relic effects into the _hero component, then adding bonuses looked up by
 * equipment id in the armor, handheld and stone CSV tables. Sorting and automatic battle selection
 * reuse that figure. Heroes are found by hashCode, with 0 marking an empty seat. The state field
 * records placement: 0 idle, 1 battle, 2 dispatch, 3 mission, 4 employee. Removal methods clear
 * the seat first and then reset state to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

public partial class SDDataManager : PersistentSingleton<SDDataManager>
{
    #region 获取勇士战力值 用于排序
    /// <summary>
    /// Returns a hero's combat power: the base power from getKnightPower on the _hero stats, plus a
    /// tenth of the weighted equipment bonuses. The hero must be owned, because the record from
    /// GetHeroOwnedByHashcode is used without a null check. Every call reads the three CSV tables
    /// again and may update the ownKnightFightForce achievement, so callers that loop over the
    /// roster repeat both.
    /// </summary>
    public Number getHeroWithEquipFightForce(int heroHashcode)
    {
        // _hero is created on first use by adding an SDBasicProperty to this GameObject. The same
        // component is then reloaded by initHeroData for every hero measured afterwards.
        if (_hero == null)
        {
            gameObject.AddComponent<SDBasicProperty>();
            _hero = GetComponent<SDBasicProperty>();
        }
        //总洗炼力最终结果
        Number addFinalFightForce = Number.Zero;
        //得到对应勇士的id
        int heroId = getHeroIdByHashCode(heroHashcode);
        //得到勇士的数据
        GDEHeroData hero = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
        //得到他的职业
        int career = getHeroCareerById(heroId);
        //得到该勇士的数据
        ROHeroData heroRawData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroId,hero.starNumUpgradeTimes);
        //得到勇士等级
        int level = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(hero.n_exp));
        //装备勇士基本信息
        _hero.initHeroData((SDConstants.CareerType)career, level, heroRawData.starNum, heroRawData.hp + new Number(hero.n_hpPotionAdd), heroRawData.str + new Number(hero.n_strPotionAdd),
            heroRawData.def, heroRawData.speed, heroRawData.cri, heroRawData.criDmg, heroRawData.dodge, heroRawData.dmgReduction, heroRawData.dmgReflection, heroRawData.goldRate, heroRawData.mgDamage + new Number(hero.n_mgDamagePotionAdd), heroRawData.mgRate,
            heroRawData.mp + new Number(hero.n_mpPotionAdd), heroRawData.hpRegenPerTurn, heroRawData.heroid, heroRawData.name);

        //装备遗物的能力
        _hero.addRelicEffect();

        //勇士装备结果
        Number addEquipFightHp = Number.Zero;
        // These totals hold only equipment bonuses. They are kept apart from the _hero stats and
        // weighted separately at the end.
        Number addEquipFightStr = Number.Zero;
        Number addEquipFightMP = Number.Zero;
        Number addEquipFightMgDamage = Number.Zero;

        //直接读取表格
        List<Dictionary<string, string>> armorRows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
        // Each table comes back as rows keyed by column header. A matching row needs id, hp, str,
        // mp and mgDamage columns, or the dictionary indexer throws.
        List<Dictionary<string, string>> handheldRows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        List<Dictionary<string, string>> stoneRows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
        //检测是否装备了护甲
        if (hero.equipedArmor != null && hero.equipedArmor.equipId != 0)
        {
            // An equipId of 0 means the slot is empty, so the check above skips it. Unequipping
            // zeroes slot records rather than deleting them.
            int equipId = hero.equipedArmor.equipId;
            // The scan does not stop at the first match, so every row whose id equals the equipped
            // id adds its stats.
            for (int j = 0; j < armorRows.Count; j++)
            {
                Dictionary<string, string> info = armorRows[j];
                // Ids are compared as text, so a table id written with leading zeros or spaces
                // would not match equipId.ToString().
                if (info["id"] == equipId.ToString())
                {
                    // Each stat is scaled by its global percentage bonus. With hp 50 in the table
                    // and getHpPerc() returning 20, the slot adds 50 * 120 / 100 = 60 to
                    // addEquipFightHp.
                    addEquipFightHp += new Number(info["hp"]) * (PersistentSingleton<SDDataManager>.Instance.getHpPerc() + 100) / 100F;
                    addEquipFightStr += new Number(info["str"]) * (PersistentSingleton<SDDataManager>.Instance.getStrPerc() + 100) / 100F;
                    addEquipFightMP += new Number(info["mp"]) * (PersistentSingleton<SDDataManager>.Instance.getMpPerc() + 100) / 100F;
                    addEquipFightMgDamage += new Number(info["mgDamage"]) * (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() + 100) / 100F;
                }
            }
        }
        //检测是否装备了主手
        if (hero.equipedMasterHand != null && hero.equipedMasterHand.equipId != 0)
        {
            // Main hand and off hand both read the handheld table, so one item id gives the same
            // bonus in either slot.
            int equipId = hero.equipedMasterHand.equipId;
            for (int j = 0; j < handheldRows.Count; j++)
            {
                Dictionary<string, string> info = handheldRows[j];
                if (info["id"] == equipId.ToString())
                {
                    addEquipFightHp += new Number(info["hp"]) * (PersistentSingleton<SDDataManager>.Instance.getHpPerc() + 100) / 100F;
                    addEquipFightStr += new Number(info["str"]) * (PersistentSingleton<SDDataManager>.Instance.getStrPerc() + 100) / 100F;
                    addEquipFightMP += new Number(info["mp"]) * (PersistentSingleton<SDDataManager>.Instance.getMpPerc() + 100) / 100F;
                    addEquipFightMgDamage += new Number(info["mgDamage"]) * (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() + 100) / 100F;
                }
            }
        }
        //检测是否装备了副手
        if (hero.equipedSlaveHand != null && hero.equipedSlaveHand.equipId != 0)
        {
            int equipId = hero.equipedSlaveHand.equipId;
            for (int j = 0; j < handheldRows.Count; j++)
            {
                Dictionary<string, string> info = handheldRows[j];
                if (info["id"] == equipId.ToString())
                {
                    addEquipFightHp += new Number(info["hp"]) * (PersistentSingleton<SDDataManager>.Instance.getHpPerc() + 100) / 100F;
                    addEquipFightStr += new Number(info["str"]) * (PersistentSingleton<SDDataManager>.Instance.getStrPerc() + 100) / 100F;
                    addEquipFightMP += new Number(info["mp"]) * (PersistentSingleton<SDDataManager>.Instance.getMpPerc() + 100) / 100F;
                    addEquipFightMgDamage += new Number(info["mgDamage"]) * (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() + 100) / 100F;
                }
            }
        }
        //检测是否装备了石头1
        if (hero.equipedStone1 != null && hero.equipedStone1.equipId != 0)
        {
            // Stone slots use the stone table with the same percentage scaling as armor and
            // handhelds.
            int equipId = hero.equipedStone1.equipId;
            for (int j = 0; j < stoneRows.Count; j++)
            {
                Dictionary<string, string> info = stoneRows[j];
                if (info["id"] == equipId.ToString())
                {
                    addEquipFightHp += new Number(info["hp"] ) * (PersistentSingleton<SDDataManager>.Instance.getHpPerc() + 100) / 100F;
                    addEquipFightStr += new Number(info["str"]) * (PersistentSingleton<SDDataManager>.Instance.getStrPerc() + 100) / 100F;
                    addEquipFightMP += new Number(info["mp"]) * (PersistentSingleton<SDDataManager>.Instance.getMpPerc() + 100) / 100F;
                    addEquipFightMgDamage += new Number(info["mgDamage"]) * (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() + 100) / 100F;
                }
            }
        }
        //检测是否装备了石头2
        if (hero.equipedStone2 != null && hero.equipedStone2.equipId != 0)
        {
            // The second stone is added independently of the first, so the same stone id in both
            // slots counts twice.
            int equipId = hero.equipedStone2.equipId;
            for (int j = 0; j < stoneRows.Count; j++)
            {
                Dictionary<string, string> info = stoneRows[j];
                if (info["id"] == equipId.ToString())
                {
                    addEquipFightHp += new Number(info["hp"]) * (PersistentSingleton<SDDataManager>.Instance.getHpPerc() + 100) / 100F;
                    addEquipFightStr += new Number(info["str"]) * (PersistentSingleton<SDDataManager>.Instance.getStrPerc() + 100) / 100F;
                    addEquipFightMP += new Number(info["mp"]) * (PersistentSingleton<SDDataManager>.Instance.getMpPerc() + 100) / 100F;
                    addEquipFightMgDamage += new Number(info["mgDamage"]) * (PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() + 100) / 100F;
                }
            }
        }
        //计算公式: 
        //A、根据勇士装备后的 生命力、力量、魔法攻击、魔法值，计算勇士战力
        //B、得出的骑士战力为调整后的 生命力、力量、魔法攻击、魔法值之和除以10；
        Number fightForce = getKnightPower(_hero.HP, _hero.STR, _hero.MGDamage, _hero.MP,level);
        // getKnightPower reads _hero after initHeroData and addRelicEffect, so it covers potion
        // additions and relic effects. Equipment enters only through the weighted sum below.
        addFinalFightForce += fightForce;
        // Strength counts double and magic damage half, then the sum is divided by 10. For hp 60,
        // str 20, mgDamage 40 and mp 10 the bonus is (60 + 40 + 20 + 10) / 10 = 13.
        addFinalFightForce += (addEquipFightHp + (addEquipFightStr * 2) + (addEquipFightMgDamage / 2) + (addEquipFightMP)) / 10;
               
        //最大最小值判断
        if(addFinalFightForce <= new Number("1000000000"))
        {
            // The achievement is fed only when the total is at most 1,000,000,000. Larger totals
            // are still returned but do not reach addAchievementDataByType.
            addAchievementDataByType("ownKnightFightForce", addFinalFightForce.ConvertNumberToInt(addFinalFightForce));
        }
        return addFinalFightForce;
    }
    #endregion

    #region 装备相关

    //计算勇士装备护甲的增幅
    public int getHeroEquipedArmorFightForce(int heroHashcode)
    {
        // Returns the equipFightForce value stored on the armor slot when it was equipped, not a
        // figure recomputed from the tables. Returns 0 when the hero is not owned, has no slot
        // record, or the slot is empty.
        int heroEquipedArmorFightForce = 0;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (hero.equipedArmor != null && hero.equipedArmor.equipId != 0)
                {
                    heroEquipedArmorFightForce = hero.equipedArmor.equipFightForce;
                }
                // The search ends at the first hero with this hashCode, whether or not its slot is
                // filled.
                break;
            }
        }
        return heroEquipedArmorFightForce;
    }

    //计算勇士装备主手的增幅
    public int getHeroEquipedMasterHandFightForce(int heroHashcode)
    {
        // Same lookup as the armor method, for the main-hand slot. The value is whatever
        // equipHandheld stored as fightForce.
        int heroEquipedMasterHandFightForce = 0;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (hero.equipedMasterHand != null && hero.equipedMasterHand.equipId != 0)
                {
                    heroEquipedMasterHandFightForce = hero.equipedMasterHand.equipFightForce;
                }
                break;
            }
        }
        return heroEquipedMasterHandFightForce;
    }

    //计算勇士装备副手的增幅
    public int getHeroEquipedSlaveHandFightForce(int heroHashcode)
    {
        // Same lookup for the off-hand slot, which equipHandheld fills when isMasterHand is false.
        int heroEquipedSlaveHandFightForce = 0;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (hero.equipedSlaveHand != null && hero.equipedSlaveHand.equipId != 0)
                {
                    heroEquipedSlaveHandFightForce = hero.equipedSlaveHand.equipFightForce;
                }
                break;
            }
        }
        return heroEquipedSlaveHandFightForce;
    }


    //计算勇士装备石头1 的增幅
    public int getHeroEquipedStone1FightForce(int heroHashcode)
    {
        // Same lookup for stone slot 1, filled by equipStone with isSecondStone false.
        int heroEquipedStone1FightForce = 0;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (hero.equipedStone1 != null && hero.equipedStone1.equipId != 0)
                {
                    heroEquipedStone1FightForce = hero.equipedStone1.equipFightForce;
                }
                break;
            }
        }

        return heroEquipedStone1FightForce;
    }

    //计算勇士装备石头2 的增幅
    public int getHeroEquipedStone2FightForce(int heroHashcode)
    {
        // Same lookup for stone slot 2, filled by equipStone with isSecondStone true.
        int heroEquipedStone2FightForce = 0;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (hero.equipedStone2 != null && hero.equipedStone2.equipId != 0)
                {
                    heroEquipedStone2FightForce = hero.equipedStone2.equipFightForce;
                }
                break;
            }
        }

        return heroEquipedStone2FightForce;
    }


    /// <summary>
    /// Matches on id rather than hashCode, so the result is true when any owned record carries this
    /// id.
    /// </summary>
    public bool checkHeroOwned(int heroId)
    {
        bool isHeroOwned = false;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.id == heroId)
            {

                isHeroOwned = true;
                break;
            }
        }

        return isHeroOwned;
    }



    /// <summary>
    /// A hashCode of 0 marks an empty seat, so it is refused before the roster scan.
    /// </summary>
    public void  fireHeroOwned(int hashCode)
    {
        if (hashCode == 0)
        {
            Debug.Log("Devon FireHeroOwned :"+hashCode + " return null.");
            return;
        }
        // The seat must be cleared while state and hashCode still hold their values. The removal
        // methods search by hashCode, and the resets below set both to 0.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashCode)
            {                
                if (hero.state == 1)
                {
                    removeHeroFromBattleTeam(hashCode);
                }
                else if (hero.state == 2)
                {
                    removeHeroFromDispatchTeam(hashCode);
                }
                else if (hero.state == 3)
                {
                    removeHeroFromMissionTeam(hashCode);
                }
                else if (hero.state == 4)
                {
                    removeHeroFromEmployeeTeam(hashCode);
                }

                // The record leaves heroesOwned first. The break at the end of this branch keeps
                // the foreach from advancing over the changed list.
                playerData.heroesOwned.Remove(hero);
              
                // Fields are zeroed on the record object itself, so any other reference to it sees
                // a blank hero with hashCode 0.
                hero.id = 0;
                hero.index = 0;
                hero.n_exp = "0";
                hero.lv = 0;
                hero.name = string.Empty;
                hero.n_fightForce = "0";
                hero.state = 0;
                hero.hashCode = 0;
                hero.starNumUpgradeTimes = 0;
                hero.n_hpPotionAdd = "0";
                hero.n_mpPotionAdd = "0";
                hero.n_defPotionAdd = "0";
                hero.n_strPotionAdd = "0";
                hero.n_mgDamagePotionAdd = "0";
                Debug.Log("Devon FireHeroOwned" );
                // Only equipId is cleared in each slot. The slot records stay in
                // playerData.equipments, and with id 0 every lookup here treats them as empty.
                if (hero.equipedArmor != null)
                {
                    hero.equipedArmor.equipId = 0;
                }
                if (hero.equipedMasterHand != null)
                {
                    hero.equipedMasterHand.equipId = 0;
                }
                if (hero.equipedSlaveHand != null)
                {
                    hero.equipedSlaveHand.equipId = 0;
                }
                if (hero.equipedStone1 != null)
                {
                    hero.equipedStone1.equipId = 0;
                }
                if (hero.equipedStone2 != null)
                {
                    hero.equipedStone2.equipId = 0;
                }
                // Listeners for KnightsNumberChanged are notified before the roster is saved with
                // Set_heroesOwned.
                NotificationCenter.DefaultCenter.PostNotification(this, "KnightsNumberChanged");
                playerData.Set_heroesOwned();
                Debug.Log("Devon FireHeroOwned success" );
                break;
            }
        }
    }

    /// <summary>
    /// 辞雇的时候从所有队伍切换中移除
    /// </summary>
    /// <param name="hashCode"></param>
    public void removeFromTeam(int hashCode)
    {
        // Uses the same state-based dispatch as fireHeroOwned, but the hero stays owned. Each
        // removal method sets state back to 0. A hero with state 0, or an unknown hashCode, is
        // left unchanged.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashCode)
            {               
                if (hero.state == 1)
                {
                    removeHeroFromBattleTeam(hashCode);
                }
                else if (hero.state == 2)
                {
                    removeHeroFromDispatchTeam(hashCode);
                }
                else if (hero.state == 3)
                {
                    removeHeroFromMissionTeam(hashCode);
                }
                else if (hero.state == 4)
                {
                    removeHeroFromEmployeeTeam(hashCode);
                }
                break;
            }
        }
    }

    /// <summary>
    /// 勇士穿戴护甲
    /// </summary>
    public void equipArmor(int heroHashcode, int armorId, int armorLevel, int armorUpLv, int armorType, int fightForce)
    {
        // Slot records are created on demand. The first armor equip makes a GDEEquipmentData keyed
        // by heroEquipedArmor plus the hero's index, adds it to playerData.equipments and saves
        // that list. The record is then filled below.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            // The loop has no break, so every owned record with this hashCode is updated.
            if (hero.hashCode == heroHashcode)
            {
                if (hero.equipedArmor == null)
                {
                    GDEEquipmentData equipment = new GDEEquipmentData("heroEquipedArmor" + hero.index);
                    equipment.equipId = 0;
                    equipment.equipLv = 0;
                    equipment.equipUpLv = 0;
                    equipment.equipType = 0;
                    equipment.equipFightForce = 0;
                    playerData.equipments.Add(equipment);
                    playerData.Set_equipments();
                    hero.equipedArmor = equipment;
                }

                // Passing armorId 0 with zeros elsewhere, as removeEquipedArmor does, marks the
                // slot empty. It still creates the record first if none existed.
                hero.equipedArmor.equipId = armorId;
                hero.equipedArmor.equipLv = armorLevel;
                hero.equipedArmor.equipUpLv = armorUpLv;
                hero.equipedArmor.equipType = armorType;
                hero.equipedArmor.equipFightForce = fightForce;
            }
        }
    }

    /// <summary>
    /// 勇士穿戴主副手
    /// </summary>
    public void equipHandheld(int heroHashcode, int handheldId, int handheldLv, int handheldUpLv, int handheldType, int fightForce, bool isMasterHand = true)
    {
        // isMasterHand picks the slot and defaults to true, so callers pass false for the off
        // hand.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (isMasterHand)
                {
                    if (hero.equipedMasterHand == null)
                    {
                        // Main and off hand use different key prefixes, so a hero gets a separate
                        // record for each hand.
                        GDEEquipmentData equipment = new GDEEquipmentData("heroEquipedMasterHandheld" + hero.index);
                        equipment.equipId = 0;
                        equipment.equipLv = 0;
                        equipment.equipUpLv = 0;
                        equipment.equipType = 0;
                        equipment.equipFightForce = 0;
                        playerData.equipments.Add(equipment);
                        playerData.Set_equipments();
                        hero.equipedMasterHand = equipment;
                    }

                    hero.equipedMasterHand.equipId = handheldId;
                    hero.equipedMasterHand.equipLv = handheldLv;
                    hero.equipedMasterHand.equipUpLv = handheldUpLv;
                    hero.equipedMasterHand.equipType = handheldType;
                    hero.equipedMasterHand.equipFightForce = fightForce;
                }
                else
                {
                    if (hero.equipedSlaveHand == null)
                    {
                        GDEEquipmentData equipment = new GDEEquipmentData("heroEquipedSlaveHandheld" + hero.index);
                        equipment.equipId = 0;
                        equipment.equipLv = 0;
                        equipment.equipUpLv = 0;
                        equipment.equipType = 0;
                        equipment.equipFightForce = 0;
                        playerData.equipments.Add(equipment);
                        playerData.Set_equipments();
                        hero.equipedSlaveHand = equipment;
                    }

                    hero.equipedSlaveHand.equipId = handheldId;
                    hero.equipedSlaveHand.equipLv = handheldLv;
                    hero.equipedSlaveHand.equipUpLv = handheldUpLv;
                    hero.equipedSlaveHand.equipType = handheldType;

                    hero.equipedSlaveHand.equipFightForce = fightForce;
                }
            }
        }
    }

    /// <summary>
    /// 勇士穿戴石头
    /// </summary>
    public void equipStone(int heroHashcode, int stoneId, int stoneLevel, int stoneUpLv, int stoneType, int fightForce, bool isSecondStone = false)
    {
        // isSecondStone false writes stone slot 1 and true writes slot 2. Each slot gets its own
        // record key, made lazily as for armor.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                if (isSecondStone == false)
                {
                    if (hero.equipedStone1 == null)
                    {
                        GDEEquipmentData equipment = new GDEEquipmentData("heroEquipedStone1" + hero.index);
                        equipment.equipId = 0;
                        equipment.equipLv = 0;
                        equipment.equipUpLv = 0;
                        equipment.equipType = 0;
                        equipment.equipFightForce = 0;
                        playerData.equipments.Add(equipment);
                        playerData.Set_equipments();
                        hero.equipedStone1 = equipment;
                    }

                    hero.equipedStone1.equipId = stoneId;
                    hero.equipedStone1.equipLv = stoneLevel;
                    hero.equipedStone1.equipUpLv = stoneUpLv;
                    hero.equipedStone1.equipType = stoneType;
                    hero.equipedStone1.equipFightForce = fightForce;
                }
                else
                {
                    if (hero.equipedStone2 == null)
                    {
                        GDEEquipmentData equipment = new GDEEquipmentData("heroEquipedStone2" + hero.index);
                        equipment.equipId = 0;
                        equipment.equipLv = 0;
                        equipment.equipUpLv = 0;
                        equipment.equipType = 0;
                        equipment.equipFightForce = 0;
                        playerData.equipments.Add(equipment);
                        playerData.Set_equipments();
                        hero.equipedStone2 = equipment;
                    }

                    hero.equipedStone2.equipId = stoneId;
                    hero.equipedStone2.equipLv = stoneLevel;
                    hero.equipedStone2.equipUpLv = stoneUpLv;
                    hero.equipedStone2.equipType = stoneType;
                    hero.equipedStone2.equipFightForce = fightForce;
                }
            }
        }
    }

    /// <summary>
    /// 取出勇士穿戴的护甲
    /// </summary>
    public GDEEquipmentData GetHeroEquipArmor(int heroHashcode)
    {
        // Returns the armor slot only after checking it against the inventory. If no armor in
        // playerData.armors has the same id and upLv, the slot is zeroed in place and returned
        // empty rather than null. For example, slot id 5 upLv 2 with only id 5 upLv 1 owned resets
        // the slot. Null is returned only when the hero is not owned or has no armor record.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode && hero.equipedArmor != null)
            {
                bool hasEquipment = false;
                foreach (GDEArmorData equipment in playerData.armors)
                {
                    if (equipment.id == hero.equipedArmor.equipId)
                    {
                        if (equipment.upLv == hero.equipedArmor.equipUpLv)
                        {
                            hasEquipment = true;
                        }
                    }
                }

                if (hasEquipment)
                {
                    return hero.equipedArmor;
                }
                else
                {
                    // Zeroing changes the hero's stored slot, so later getHeroWithEquipFightForce
                    // and getHeroEquipedArmorFightForce calls also see it empty.
                    hero.equipedArmor.equipId = 0;
                    hero.equipedArmor.equipLv = 0;
                    hero.equipedArmor.equipType = 0;
                    hero.equipedArmor.equipUpLv = 0;
                    hero.equipedArmor.equipFightForce = 0;
                    return hero.equipedArmor;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 取出勇士穿戴的主手
    /// </summary>
    public GDEEquipmentData GetHeroEquipMasterHand(int heroHashcode)
    {
        // Uses the same validation as the armor method, against playerData.handhelds. The inner
        // loop stops at the first id and upLv match.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode && hero.equipedMasterHand != null)
            {
                bool hasEquipment = false;
                foreach (GDEHandheldData equipment in playerData.handhelds)
                {
                    if (equipment.id == hero.equipedMasterHand.equipId)
                    {
                        if (equipment.upLv == hero.equipedMasterHand.equipUpLv)
                        {
                            hasEquipment = true;
                            break;
                        }
                    }
                }
                if (hasEquipment)
                {
                    return hero.equipedMasterHand;
                }
                else
                {
                    hero.equipedMasterHand.equipId = 0;
                    hero.equipedMasterHand.equipLv = 0;
                    hero.equipedMasterHand.equipType = 0;
                    hero.equipedMasterHand.equipUpLv = 0;
                    hero.equipedMasterHand.equipFightForce = 0;
                    return hero.equipedMasterHand;
                }
            }
        }
        return null;
    }



    /// <summary>
    /// 取出勇士穿戴的副手
    /// </summary>
    public GDEEquipmentData GetHeroEquipSlaveHand(int heroHashcode)
    {
        // Same as the main-hand method, but checks and possibly zeroes the off-hand slot.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode && hero.equipedSlaveHand != null)
            {
                bool hasEquipment = false;
                foreach (GDEHandheldData equipment in playerData.handhelds)
                {
                    if (equipment.id == hero.equipedSlaveHand.equipId)
                    {
                        if (equipment.upLv == hero.equipedSlaveHand.equipUpLv)
                        {
                            hasEquipment = true;
                            break;
                        }
                    }
                }

                if (hasEquipment)
                {
                    return hero.equipedSlaveHand;
                }
                else
                {
                    hero.equipedSlaveHand.equipId = 0;
                    hero.equipedSlaveHand.equipLv = 0;
                    hero.equipedSlaveHand.equipType = 0;
                    hero.equipedSlaveHand.equipUpLv = 0;
                    hero.equipedSlaveHand.equipFightForce = 0;
                    return hero.equipedSlaveHand;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 取出勇士穿戴的石头（石头1或石头2）
    /// </summary>
    public GDEEquipmentData GetHeroEquipStone(int heroHashcode, bool isSecondStone = false)
    {
        // When the requested stone slot has no record, the loop moves on and the method ends with
        // null. A present slot is validated against playerData.stones like the armor slot.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode )
            {
                if (isSecondStone == false)
                {
                    if (hero.equipedStone1 != null)
                    {
                        bool hasEquipment = false;
                        foreach (GDEStoneData equipment in playerData.stones)
                        {
                            if (equipment.id == hero.equipedStone1.equipId)
                            {
                                if (equipment.upLv == hero.equipedStone1.equipUpLv)
                                {
                                    hasEquipment = true;
                                }
                            }
                        }

                        if (hasEquipment)
                        {
                            return hero.equipedStone1;
                        }
                        else
                        {
                            hero.equipedStone1.equipId = 0;
                            hero.equipedStone1.equipLv = 0;
                            hero.equipedStone1.equipType = 0;
                            hero.equipedStone1.equipUpLv = 0;
                            hero.equipedStone1.equipFightForce = 0;
                            return hero.equipedStone1;
                        }
                    }
                }
                else
                {
                    if (hero.equipedStone2 != null)
                    {
                        bool hasEquipment = false;
                        foreach (GDEStoneData equipment in playerData.stones)
                        {
                            if (equipment.id == hero.equipedStone2.equipId)
                            {
                                if (equipment.upLv == hero.equipedStone2.equipUpLv)
                                {
                                    hasEquipment = true;
                                }
                            }
                        }
                        if (hasEquipment)
                        {
                            return hero.equipedStone2;
                        }
                        else
                        {
                            hero.equipedStone2.equipId = 0;
                            hero.equipedStone2.equipLv = 0;
                            hero.equipedStone2.equipType = 0;
                            hero.equipedStone2.equipUpLv = 0;
                            hero.equipedStone2.equipFightForce = 0;
                            return hero.equipedStone2;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 勇士卸下穿戴的护甲
    /// </summary>
    public void removeEquipedArmor(int heroHashcode)
    {
        // Unequipping is equipping id 0 with zero level, upgrade, type and fight force.
        equipArmor(heroHashcode, 0, 0, 0, 0, 0);
    }

    /// <summary>
    /// 勇士卸下穿戴的主手
    /// </summary>
    public void removeEquipedMasterHand(int heroHashcode)
    {
        // The default isMasterHand of true makes this clear the main hand.
        equipHandheld(heroHashcode, 0, 0, 0, 0, 0);
    }
    /// <summary>
    /// 勇士卸下穿戴的副手
    /// </summary>
    public void removeEquipedSlaveHand(int heroHashcode)
    {
        // Passing false clears the off hand instead.
        equipHandheld(heroHashcode, 0, 0, 0, 0, 0, false);
    }

    /// <summary>
    /// 勇士卸下穿戴的石头1
    /// </summary>
    public void removeEquipedStone1(int heroHashcode)
    {
        // The default isSecondStone of false makes this clear stone slot 1.
        equipStone(heroHashcode, 0, 0, 0, 0, 0);
    }
    /// <summary>
    /// 勇士卸下穿戴的石头2
    /// </summary>
    public void removeEquipedStone2(int heroHashcode)
    {
        // Passing true clears stone slot 2.
        equipStone(heroHashcode, 0, 0, 0, 0, 0, true);
    }

    #endregion
    #region 勇士相关
    //获取战斗队的hashcode数组
    public List<int> GetHeroTeam()
    {
        // Returns the live heroesTeam list. Caller changes alter playerData directly, without
        // Set_heroesTeam saving them.
        return playerData.heroesTeam;
    }

    /// <summary>
    /// 得到战斗队中正在使用的勇士
    /// </summary>
    /// <returns></returns>
    public int GetHeroInBattleTeamNum()
    {
        // Counts occupied seats, since a seat holding 0 is empty.
        int i = 0;
        foreach(int id in playerData.heroesTeam)
        {
            if(id != 0)
            {
                i++;
            }
        }
        return i;
    }

    //获取当前拥有的勇士
    public List<GDEHeroData> GetHeroOwned()
    {
        return playerData.heroesOwned;
    }

    //获取各等级拥有的勇士
    public List<GDEHeroData> GetHeroOwnedByLevel()
    {
        // 声明一个数组
        List<GDEHeroData> sortList = new List<GDEHeroData>();
        // Sorts by effective level (lv + starNumUpgradeTimes), highest first, using a parallel
        // array of original indices so heroesOwned is not reordered. Keys 3, 7, 5 at indices 0, 1,
        // 2 end as indices 1, 2, 0.
        List<GDEHeroData> heroes = playerData.heroesOwned;
        int[] _keyVal = new int[heroes.Count];
        int[] _newindex = new int[heroes.Count];
        for (int i = 0; i < heroes.Count; i++)
        {
            _newindex[i] = i;
        }
        for (int i = 0; i < heroes.Count; i++)
        {
            _keyVal[i] = heroes[i].lv + heroes[i].starNumUpgradeTimes;
        }
        // 对数组进行排序
        for (int i = 0; i < heroes.Count; i++)
        {
            for (int j = i + 1; j < heroes.Count; j++)
            {
                // A swap happens only when the earlier key is strictly smaller, which moves the
                // larger key forward and gives descending order.
                if (_keyVal[i] < _keyVal[j])
                {
                    int swapKey = _keyVal[i];
                    _keyVal[i] = _keyVal[j];
                    _keyVal[j] = swapKey;
                    int swapIndex = _newindex[i];
                    _newindex[i] = _newindex[j];
                    _newindex[j] = swapIndex;
                }
            }
        }
        for (int i = 0; i < heroes.Count; i++)
        {
            sortList.Add(heroes[_newindex[i]]);
        }
        return sortList;
    }

    //获取当前等级的空闲状态的勇士
    public List<GDEHeroData> GetLevelHeroOwnedIdle(int level)
    {
        // A hero qualifies when its effective level is at most level and its state is 0. Ids
        // 10000001 through 10000005 are left out.
        List<GDEHeroData> heroOwnedList = playerData.heroesOwned;
        List<GDEHeroData> heroList = new List<GDEHeroData>();
        for (int i = 0; i < heroOwnedList.Count; i++)
        {
            if(heroOwnedList[i].lv + heroOwnedList[i].starNumUpgradeTimes <= level)
            {
                if(heroOwnedList[i].state == 0)
                {
                    if (heroOwnedList[i].id < 10000001 || heroOwnedList[i].id > 10000005)
                    {
                        heroList.Add(heroOwnedList[i]);
                    }
                }
            }
        }

        return heroList;
    }

    public int getCurrKnightBattleNum()
    {
        // The seat count starts at 1 and adds the PlayerPrefs ints stored under seatUnlocked1
        // through seatUnlocked5, each 0 when unset. With all five set to 1 it returns 6.
        int currKnightNum = 1;
        currKnightNum = currKnightNum + PlayerPrefs.GetInt("seatUnlocked" + 1, 0);
        currKnightNum = currKnightNum + PlayerPrefs.GetInt("seatUnlocked" + 2, 0);
        currKnightNum = currKnightNum + PlayerPrefs.GetInt("seatUnlocked" + 3, 0);
        currKnightNum = currKnightNum + PlayerPrefs.GetInt("seatUnlocked" + 4, 0);
        currKnightNum = currKnightNum + PlayerPrefs.GetInt("seatUnlocked" + 5, 0);

        return currKnightNum;
    }

    public void autoChooseKnightToBattle()
    {
        // Fills the battle team with the strongest heroes that are not dispatched. heroesTeam must
        // hold at least this many entries, because SetHeroTeam writes by index.
        int currKnightNum = getCurrKnightBattleNum();

        // The ordering comes from getHeroWithEquipFightForce, which recomputes power for every
        // owned hero.
        List<GDEHeroData> heroList = GetHeroOwnedByFightForce();

        //先重置洞穴里的
        for(int i=0; i < heroList.Count; i++)
        {
            // Every current battle member is cleared first and returned to state 0. The fill below
            // then starts from emptied seats, and a hero not reselected stays out.
            if(heroList[i].state == 1)
            {
                removeFromTeam(heroList[i].hashCode);
            }
        }

        int maxHeroNum = Mathf.Min(heroList.Count, currKnightNum);

        int index = 0;

        for (int i = 0; i < heroList.Count; i++)
        {
            // Dispatched heroes (state 2) are skipped. Heroes on mission or employee teams are
            // pulled off those teams before being seated.
            if (heroList[i].state == 2)
            {
                continue;
            }
            removeFromTeam(heroList[i].hashCode);
            SetHeroTeam(index, heroList[i].hashCode);
            index++;
            // The fill stops once each unlocked seat is taken. With fewer eligible heroes, the
            // remaining seats stay as the clearing pass left them.
            if(index >= currKnightNum)
            {
                break;
            }
        }
    }

    //获取当前拥有的按照战斗力排序的勇士
    public List<GDEHeroData> GetHeroOwnedByFightForce()
    {
        // Uses the same index sort as GetHeroOwnedByLevel, keyed by Number combat power. The
        // strongest hero comes first and the stored roster order is untouched.
        List<GDEHeroData> heroes = playerData.heroesOwned;
        List<GDEHeroData> sortList = new List<GDEHeroData>();
        Number[] _keyVal = new Number[heroes.Count];
        int[] _newindex = new int[heroes.Count];

        for (int i = 0; i < heroes.Count; i++)
        {
            _newindex[i] = i;
        }
        // Each key computation reads the CSV tables and may update the achievement, so one sort
        // repeats that work once per hero.
        for (int i = 0; i < heroes.Count; i++)
        {
            //注意：这里的战斗力是勇士的战斗力数值
            _keyVal[i] = getHeroWithEquipFightForce(heroes[i].hashCode);
        }

        // 对数组进行排序
        for (int i = 0; i < heroes.Count; i++)
        {
            for (int j = i + 1; j < heroes.Count; j++)
            {
                if (_keyVal[i] < _keyVal[j])
                {
                    Number swapKey = _keyVal[i];
                    _keyVal[i] = _keyVal[j];
                    _keyVal[j] = swapKey;
                    int swapIndex = _newindex[i];
                    _newindex[i] = _newindex[j];
                    _newindex[j] = swapIndex;
                }
            }
        }
        for (int i = 0; i < heroes.Count; i++)
        {
            sortList.Add(heroes[_newindex[i]]);
        }
        return sortList;
    }

    //通过hashcode获取勇士
    public GDEHeroData GetHeroOwnedByHashcode(int hashcode)
    {
        // Returns the first owned hero with this hashCode, or null when none matches.
        List<GDEHeroData> heroOwnedList = playerData.heroesOwned;
        GDEHeroData heroData = null;
        foreach (GDEHeroData hero in heroOwnedList)
        {
            if (hero.hashCode == hashcode)
            {
                heroData = hero;
                break;
            }
        }
        return heroData;
    }

    //设置英雄队伍
    public void SetHeroTeam(int index, int hashcode)
    {
        // Writes the seat, sets the hero's state to 1 and saves only the team list. Whoever held
        // that seat before keeps its own state, which is why autoChooseKnightToBattle clears the
        // team first. The index must lie inside heroesTeam.
        playerData.heroesTeam[index] = hashcode;
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashcode)
            {
                hero.state = 1;
                break;
            }
        }
        playerData.Set_heroesTeam();
    }

    //获取英雄队伍的hashcode
    public int GetHeroHashcodeByTeamIndex(int index)
    {
        // Reads the seat directly: 0 means empty, and an index outside the list throws.
        int hashcode = playerData.heroesTeam[index];
        return hashcode;
    }

    //获取英雄队伍的id
    public int GetHeroIdByTeamIndex(int index)
    {
        int hashcode = playerData.heroesTeam[index];
        int id = getHeroIdByHashCode(hashcode);
        return id;
    }

    //获取英雄的等级
    public int getHeroLevelByHashcode(int hashcode)
    {
        // Effective level is lv plus starNumUpgradeTimes, so lv 10 with 2 upgrades gives 12. An
        // unknown hashCode gives 0.
        int level = 0;
        List<GDEHeroData> heroes = playerData.heroesOwned;
        foreach (GDEHeroData hero in heroes)
        {
            if (hero.hashCode == hashcode)
            {
                level = hero.lv + hero.starNumUpgradeTimes;
                break;
            }
        }
        return level;
    }

    public int GetHeroState(int hashcode)
    {
        List<GDEHeroData> heroes = playerData.heroesOwned;
        // An unknown hashCode returns 0, the same value an idle hero has.
        int state = 0;
        foreach (GDEHeroData hero in heroes)
        {
            if (hero.hashCode == hashcode)
            {
                state = hero.state;
                break;
            }
        }
        return state;
    }

 
    #region 切换队伍 1

    /// <summary>
    ///从鏖战队伍中移除
    /// </summary>
    public void removeHeroFromBattleTeam(int hashcode)
    {
        // Only the first seat holding this hashCode is cleared, and the team is saved only when
        // such a seat is found.
        for (int i = 0; i < playerData.heroesTeam.Count; i++)
        {
            if (playerData.heroesTeam[i] == hashcode)
            {
                playerData.heroesTeam[i] = 0;
                playerData.Set_heroesTeam();
                break;
            }
        }


        // State is reset on every matching hero, even when no seat held it. That change is not
        // saved here.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashcode)
            {
                hero.state = 0;
            }
        }
    }



    /// <summary>
    ///从勇士招聘队伍中移除
    /// </summary>
    public void removeHeroFromEmployeeTeam(int hashcode)
    {
        // The three employee slots are checked in order, and only the first match is cleared.
        if (playerData.employeeTeam.employee1Hashcode == hashcode)
        {
            playerData.employeeTeam.employee1Hashcode = 0;
        }
        else if (playerData.employeeTeam.employee2Hashcode == hashcode)
        {
            playerData.employeeTeam.employee2Hashcode = 0;
        }
        else if (playerData.employeeTeam.employee3Hashcode == hashcode)
        {
            playerData.employeeTeam.employee3Hashcode = 0;
        }

        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashcode)
            {
                hero.state = 0;
            }
        }
    }
    #endregion
    #region 商人矿场

    /// <summary>
    /// 从派遣队伍中移除
    /// </summary>
    public void removeHeroFromDispatchTeam(int hashcode)
    {
        // State 2 does not record which mine the hero works, so it is cleared from the wood, stone
        // and copper teams alike.
        removeHeroFromWoodTeam(hashcode);
        removeHeroFromStoneTeam(hashcode);
        removeHeroFromCopperTeam(hashcode);

        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashcode)
            {
                hero.state = 0;
            }
        }
    }

    /// <summary>
    /// 从伐木队伍中移除
    /// </summary>
    /// <param name="hashcode"></param>
    public void removeHeroFromWoodTeam(int hashcode)
    {
        // Only the first of the three seats holding the hashCode is cleared.
        if (woodTeam.knight1Hashcode == hashcode)
        {
            woodTeam.knight1Hashcode = 0;
        }
        else if (woodTeam.knight2Hashcode == hashcode)
        {
            woodTeam.knight2Hashcode = 0;
        }
        else if (woodTeam.knight3Hashcode == hashcode)
        {
            woodTeam.knight3Hashcode = 0;
        }
    }
    /// <summary>
    /// Same seat clearing as the wood team, for stoneTeam.
    /// </summary>
    public void removeHeroFromStoneTeam(int hashcode)
    {
        if (stoneTeam.knight1Hashcode == hashcode)
        {
            stoneTeam.knight1Hashcode = 0;
        }
        else if (stoneTeam.knight2Hashcode == hashcode)
        {
            stoneTeam.knight2Hashcode = 0;
        }
        else if (stoneTeam.knight3Hashcode == hashcode)
        {
            stoneTeam.knight3Hashcode = 0;
        }
    }
    public void removeHeroFromCopperTeam(int hashcode)
    {
        if (copperTeam.knight1Hashcode == hashcode)
        {
            copperTeam.knight1Hashcode = 0;
        }
        else if (copperTeam.knight2Hashcode == hashcode)
        {
            copperTeam.knight2Hashcode = 0;
        }
        else if (copperTeam.knight3Hashcode == hashcode)
        {
            copperTeam.knight3Hashcode = 0;
        }
    }


    /// <summary>
    /// 将勇士添加到派遣到商人派出路的队伍
    /// </summary>
    public void addToDispatchTeam(int index, int hashcode)
    {
        //添加资源到对应商路的队伍
        if (PersistentSingleton<SDGameManager>.Instance.currentMineType == SDConstants.MineType.WoodMine)
        {
            // The current mine type on SDGameManager picks the team that receives the hero.
            addHeroToWoodTeam(index, hashcode);
        }
        else if (PersistentSingleton<SDGameManager>.Instance.currentMineType == SDConstants.MineType.StoneMine)
        {
            addHeroToStoneTeam(index, hashcode);
        }
        else if (PersistentSingleton<SDGameManager>.Instance.currentMineType == SDConstants.MineType.CopperMine)
        {
            addHeroToCopperTeam(index, hashcode);
        }

        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == hashcode)
            {
                // State becomes 2 after the branch, even when the mine type matched none of the
                // three teams.
                hero.state = 2;
                break;
            }
        }
    }


    public void addHeroToWoodTeam(int index, int hashcode)
    {
        // Index 0, 1 and 2 map to knight1 through knight3. Any other index places nothing.
        if (index == 0)
        {
            woodTeam.knight1Hashcode = hashcode;
        }
        else if (index == 1)
        {
            woodTeam.knight2Hashcode = hashcode;
        }
        else if (index == 2)
        {
            woodTeam.knight3Hashcode = hashcode;
        }
    }
    /// <summary>
    /// Same seat mapping as the wood team, for stoneTeam.
    /// </summary>
    public void addHeroToStoneTeam(int index, int hashcode)
    {
        if (index == 0)
        {
            stoneTeam.knight1Hashcode = hashcode;
        }
        else if (index == 1)
        {
            stoneTeam.knight2Hashcode = hashcode;
        }
        else if (index == 2)
        {
            stoneTeam.knight3Hashcode = hashcode;
        }
    }

    #endregion
    #endregion



}
