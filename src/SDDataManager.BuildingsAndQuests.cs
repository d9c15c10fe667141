/*
 * Keeps the castle's building levels, career unlock levels, mine resources, quest targets, forge
 * progress and potion and material stacks, all stored on playerData, and turns CSV tables into
 * levels and thresholds. Upgrading a decoration building raises its level and adds the new level
 * as main castle exp. The castle and forge levels come from tables read by ReadFromCSV: each
 * lookup scans for the first row whose cumulative allExp is above the current exp.
 * checkCareerUnlocked compares the building levels with the CareerUnlock rows and raises the
 * unlocked level of each career. Game events such as kills, forging, hiring and buying add to
 * targetNum on every matching target in the list and on mainTarget, while the inventory methods
 * merge stacks by id and compare counts with the unlocked slot numbers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using GameDataEditor;

public partial class SDDataManager : PersistentSingleton<SDDataManager>
{
    /// <summary>
    /// Raises the level by one and then adds the new level as castle exp, so going from 4 to 5 adds
    /// 5 exp, and taking a building from 0 to 3 one step at a time adds 1+2+3 = 6. Every
    /// upgradeDeco method shown here follows this same two-step pattern.
    /// </summary>
    public void upgradeDecoKnightResidenceLv()
    {
        playerData.decorations.KnightResidenceLv = playerData.decorations.KnightResidenceLv + 1;
        addMainCastleExp(playerData.decorations.KnightResidenceLv);
    }

    public int getDecoKnightRestaurantLv()
    {
        return playerData.decorations.KnightRestaurantLv;
    }

    public void upgradeDecoKnightRestaurantLv()
    {
        // The increment comes before the exp call because the exp added is the level after the
        // upgrade, not the level before it.
        playerData.decorations.KnightRestaurantLv = playerData.decorations.KnightRestaurantLv + 1;
        addMainCastleExp(playerData.decorations.KnightRestaurantLv);
    }

    public void upgradeDecoAltarLv()
    {
        playerData.decorations.AltarLv = playerData.decorations.AltarLv + 1;
        addMainCastleExp(playerData.decorations.AltarLv);
    }

    public int getDecoAltarLv()
    {
        return playerData.decorations.AltarLv;
    }

    public int getDecoStableLv()
    {
        return playerData.decorations.StableLv;
    }

    public void upgradeDecoStableLv()
    {
        playerData.decorations.StableLv = playerData.decorations.StableLv + 1;
        addMainCastleExp(playerData.decorations.StableLv);
    }

    public int getDecoUtilityRoomLv()
    {
        return playerData.decorations.UtilityRoomLv;
    }

    public void upgradeDecoUtilityRoomLv()
    {
        playerData.decorations.UtilityRoomLv = playerData.decorations.UtilityRoomLv + 1;
        addMainCastleExp(playerData.decorations.UtilityRoomLv);
    }
    public int getDecoMageHallLv()
    {
        return playerData.decorations.MageHallLv;
    }

    public void upgradeDecoMageHallLv()
    {
        playerData.decorations.MageHallLv = playerData.decorations.MageHallLv + 1;
        addMainCastleExp(playerData.decorations.MageHallLv);
    }

    public int getDecoTheaterLv()
    {
        return playerData.decorations.TheaterLv;
    }

    public void upgradeDecoTheaterLv()
    {
        playerData.decorations.TheaterLv = playerData.decorations.TheaterLv + 1;
        addMainCastleExp(playerData.decorations.TheaterLv);
    }

    /// <summary>
    /// Finds the first row of the decoration table whose cumulative allExp is strictly above the
    /// stored MainCastleExp and returns that row's castleLv. Rows must be in ascending allExp order
    /// for the first match to be the right one. The table is re-read on every call.
    /// </summary>
    public int getMainCastleLevel()
    {
        GDEDecorationData dec = playerData.decorations;

        // This value is returned only when no row's allExp exceeds the current exp, meaning the
        // exp has reached or passed the last row.
        int level = 30;
        int currExp = dec.MainCastleExp;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("decoration");
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            int needExp = getInteger(row["allExp"]);
            // Worked example: with rows allExp 100, 250, 450 and exp 180, rows 0 and 1 are
            // checked, 250 > 180 matches first, and row 1's castleLv is returned. Exp exactly 250
            // skips that row because the test is strict.
            if (needExp > currExp)
            {
                level = getInteger(row["castleLv"]);
                break;
            }
        }
        return level;

    }
    /// <summary>
    /// Returns the exp earned inside the current level. It finds the same row as getMainCastleLevel
    /// and subtracts the previous row's cumulative allExp. It returns 0 once exp is past the last
    /// row.
    /// </summary>
    public int getMainCastleNextLevelCurrExp()
    {
        GDEDecorationData dec = playerData.decorations;

        int currLevelExp = 0;
        int currExp = dec.MainCastleExp;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("decoration");
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            int needExp = getInteger(row["allExp"]);
            if (needExp > currExp)
            {
                // The first row has no previous row, so its baseline is 0. With rows 100, 250 and
                // exp 180, the match is row 1, the baseline is 100, and the result is 80.
                int lastExp = (i == 0) ? 0 : getInteger(data[i - 1]["allExp"]);
                currLevelExp = currExp - lastExp;
                break;
            }
        }
        return currLevelExp;
    }


    /// <summary>
    /// Returns the reqExp column of the row getMainCastleLevel selects, meaning the exp needed for
    /// that level's span. Paired with getMainCastleNextLevelCurrExp, it gives a progress value such
    /// as 80 of 150. It returns 0 once exp is past the last row.
    /// </summary>
    public int getMainCastleNextLevelReqExp()
    {
        GDEDecorationData dec = playerData.decorations;
        int nextLevelExp = 0;
        int currExp = dec.MainCastleExp;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("decoration");
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            int needExp = getInteger(row["allExp"]);
            if (needExp > currExp)
            {
                nextLevelExp = getInteger(row["reqExp"]);
                break;
            }
        }
        return nextLevelExp;
    }

    /// <summary>
    /// Adds to the running cumulative total without any bounds check. The three castle lookups
    /// above all derive their values from this single number.
    /// </summary>
    public void addMainCastleExp(int val)
    {
        GDEDecorationData  dec = playerData.decorations;
        dec.MainCastleExp += val;
    }

    public int getUnlockedSoldierLv()
    {
        return playerData.league.unlockLvSoldier;
    }

    /// <summary>
    /// Overwrites the value unconditionally. checkCareerUnlocked calls the setters only when the
    /// new level is higher, so unlock levels only rise through that path. The other career setters
    /// below behave the same way.
    /// </summary>
    public void setUnlockedSoldierLv(int lv)
    {
        playerData.league.unlockLvSoldier = lv;
    }

    public int getUnlockedMageLv()
    {
        return playerData.league.unlockLvMage;
    }

    public void setUnlockedMageLv(int lv)
    {
        playerData.league.unlockLvMage = lv;
    }
    public int getUnlockedPriestLv()
    {
        return playerData.league.unlockLvPriest;
    }

    public void setUnlockedPriestLv(int lv)
    {
        playerData.league.unlockLvPriest = lv;
    }

    public int getUnlockedArcherLv()
    {
        return playerData.league.unlockLvArcher;
    }

    public void setUnlockedArcherLv(int lv)
    {
        playerData.league.unlockLvArcher = lv;
    }

    public int getUnlockedPaladinLv()
    {
        return playerData.league.unlockLvPaladin;
    }

    public void setUnlockedPaladinLv(int lv)
    {
        playerData.league.unlockLvPaladin = lv;
    }

    public int getUnlockedThiefLv()
    {
        return playerData.league.unlockLvThief;
    }

    public void setUnlockedThiefLv(int lv)
    {
        playerData.league.unlockLvThief = lv;
    }
    public int getUnlockedTrampLv()
    {
        return playerData.league.unlockLvTramp;
    }

    public void setUnlockedTrampLv(int lv)
    {
        playerData.league.unlockLvTramp = lv;
    }
    public int getUnlockedElfLv()
    {
        return playerData.league.unlockLvElf;
    }

    public void setUnlockedElfLv(int lv)
    {
        playerData.league.unlockLvElf = lv;
    }

    public int getUnlockedAngelLv()
    {
        return playerData.league.unlockLvAngel;
    }

    public void setUnlockedAngelLv(int lv)
    {
        playerData.league.unlockLvAngel = lv;
    }

    /// <summary>
    /// For each CareerUnlock row, checks whether all ten current building levels meet the row's
    /// requirements. If they do, it raises the named career's unlocked level to the row's level
    /// when that is higher. Several rows may exist for one career, and the highest satisfied level
    /// wins whatever the row order. A row whose career column matches no branch is ignored. A
    /// missing column header throws, as the Dictionary indexer does for an absent key.
    /// </summary>
    public void checkCareerUnlocked()
    {
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("CareerUnlock");
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            //城墙,花园,议会大厅,骑士住所,骑士餐厅,祭坛,马厩,杂物室,魔法师大厅,剧院,等级
            int reqWall = getInteger(row["城墙"]);
            // getInteger turns a blank or non-numeric cell into 0, so such a column requires level
            // 0 for that building.
            int reqGarden = getInteger(row["花园"]);
            int reqCongressHall = getInteger(row["议会大厅"]);
            int reqKnightResidence = getInteger(row["骑士住所"]);
            int reqKnightRestaurant = getInteger(row["骑士餐厅"]);
            int reqAltar = getInteger(row["祭坛"]);
            int reqStable = getInteger(row["马厩"]);
            int reqUtilityRoom = getInteger(row["杂物室"]);
            int reqMageHall = getInteger(row["魔法师大厅"]);
            int reqTheater = getInteger(row["剧院"]);
            // The building check runs for every row, even when the row's level could not raise
            // anything.
            bool unlock = checkCareerUnlockLv(reqWall, reqGarden, reqCongressHall,reqKnightResidence,reqKnightRestaurant, reqAltar, reqStable, reqUtilityRoom, reqMageHall,reqTheater);

            // The level column is parsed for every row, but it is only used once the row's
            // requirements are met.
            int newLv = getInteger(row["等级"]);
            if (unlock)
            {
                // The career column is compared with exact, case-sensitive string equality against
                // the fixed career names below. The first branch that matches handles the row.
                if (row["职业"] == "战士")
                {
                    // The greater-than test makes repeated runs idempotent and keeps a lower
                    // satisfied row from overwriting a higher level set earlier.
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedSoldierLv(newLv);
                    }
                }
                else if (row["职业"] == "法师")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedMageLv(newLv);
                    }
                }
                else if (row["职业"] == "牧师")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedPriestLv(newLv);
                    }
                }
                else if (row["职业"] == "弓箭手")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedArcherLv(newLv);
                    }
                }
                else if (row["职业"] == "圣骑士")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedPaladinLv(newLv);
                    }
                }
                else if (row["职业"] == "盗贼")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedThiefLv(newLv);
                    }
                }
                else if (row["职业"] == "流浪汉")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedTrampLv(newLv);
                    }
                }
                else if (row["职业"] == "精灵")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedElfLv(newLv);
                    }
                }
                else if (row["职业"] == "天使")
                {
                    if (newLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv())
                    {
                        PersistentSingleton<SDDataManager>.Instance.setUnlockedAngelLv(newLv);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns true only when each of the ten requirements is less than or equal to the matching
    /// building's current level. The &amp;&amp; chain stops at the first requirement that fails.
    /// </summary>
    public bool checkCareerUnlockLv(int reqWall, int reqGarden, int reqCongressHall, int reqKnightResidence,int reqKnightRestaurant,int reqAltar, int reqStable, int reqUtilityRoom, int reqMageHall,int reqTheater)
    {

        if (reqWall <= PersistentSingleton<SDDataManager>.Instance.getDecoWallLv() &&
        reqGarden <= PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv() &&
        reqCongressHall <= PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv() &&
        reqKnightResidence <= PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv() &&
        reqKnightRestaurant <= PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv() &&
        reqAltar <= PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv() &&
        reqStable <= PersistentSingleton<SDDataManager>.Instance.getDecoStableLv() &&
        reqUtilityRoom <= PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv() &&
        reqMageHall <= PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv()&&
        reqTheater <= PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv())
        {
            return true;
        }
        return false;
    }


    public int getWoodNum()
    {
        return playerData.dispatch.WoodNum;
    }

    /// <summary>
    /// Adds only when the result fits in an int. A value larger than the remaining room up to
    /// Int32.MaxValue is dropped entirely rather than clamped. For example, with WoodNum at
    /// MaxValue - 5, adding 10 changes nothing. A negative val always fits while the count is not
    /// negative, so it is applied.
    /// </summary>
    public void changeWoodNum(int val)
    {
        if (val <= System.Int32.MaxValue - playerData.dispatch.WoodNum)
        {
            playerData.dispatch.WoodNum += val;
        }
    }

    public int getStoneNum()
    {
        return playerData.dispatch.StoneNum;
    }

    /// <summary>
    /// Uses the same headroom rule as changeWoodNum.
    /// </summary>
    public void changeStoneNum(int val)
    {
        if (val <= System.Int32.MaxValue - playerData.dispatch.StoneNum)
        {
            playerData.dispatch.StoneNum += val;
        }
    }

    public int getCopperNum()
    {
        return playerData.dispatch.CopperNum;
    }

    /// <summary>
    /// Uses the same headroom rule as changeWoodNum.
    /// </summary>
    public void changeCopperNum(int val)
    {
        if (val <= System.Int32.MaxValue - playerData.dispatch.CopperNum)
        {
            playerData.dispatch.CopperNum += val;
        }
    }

    public int getWoodMineLv()
    {
        return playerData.dispatch.WoodMineLv;
    }

    /// <summary>
    /// Unlike the decoration upgrades, mine upgrades add no castle exp.
    /// </summary>
    public void upgradeWoodMineLv()
    {
        playerData.dispatch.WoodMineLv = playerData.dispatch.WoodMineLv + 1;
    }

    public int getStoneMineLv()
    {
        return playerData.dispatch.StoneMineLv;
    }

    public void upgradeStoneMineLv()
    {
        playerData.dispatch.StoneMineLv = playerData.dispatch.StoneMineLv + 1;
    }

    public int getCopperMineLv()
    {
        return playerData.dispatch.CopperMineLv;
    }

    public void upgradeCopperMineLv()
    {
        playerData.dispatch.CopperMineLv = playerData.dispatch.CopperMineLv + 1;
    }

    /// <summary>
    /// A fixed cap that getOfflineSeconds multiplies by 3600, giving a limit of 28800 seconds.
    /// </summary>
    public int getMaxOfflineBonusHours()
    {
        return 8;
    }

    /// <summary>
    /// Measures the time from the stored lastDispatchCalculateTime to now, then clamps it to
    /// between 0 and the offline cap in seconds. This method only reads the stored key and never
    /// updates it.
    /// </summary>
    public int getOfflineSeconds()
    {
        int addSeconds = 0;

        DateTime lastTime;
        // If the key is absent, the default is the current time, so the gap is roughly 0. If the
        // stored string does not parse, it also falls back to now.
        if (!DateTime.TryParse(PlayerPrefs.GetString("lastDispatchCalculateTime", getMyCurrTime().ToString()), out lastTime))
        {
            lastTime = getMyCurrTime();
        }
        DateTime currTime = getMyCurrTime();
        // Converting each DateTime's ticks to a TimeSpan and subtracting them gives the same
        // elapsed time as subtracting the two DateTimes directly.
        TimeSpan lastCountdown = new TimeSpan(lastTime.Ticks);
        TimeSpan currCountdown = new TimeSpan(currTime.Ticks);
        TimeSpan sub = currCountdown.Subtract(lastCountdown);
        int maxOfflineBonusHours = PersistentSingleton<SDDataManager>.Instance.getMaxOfflineBonusHours();
        // Example: 10 hours away is 36000 s, which is above 28800, so 28800 is returned. 2 hours
        // is 7200 s and is returned as is.
        if (sub.TotalSeconds > (3600 * maxOfflineBonusHours))
        {
            addSeconds = 3600 * maxOfflineBonusHours;
        }
        else
        {
            // A stored time later than now gives a negative span, which is clamped to 0.
            addSeconds = Mathf.Max(0, (int)sub.TotalSeconds);
        }

        return addSeconds;
    }

    /// <summary>
    /// The wood rate equals the wood mine's level, but only once GetMaxPassLevel reaches 1.
    /// Otherwise it is 0.
    /// </summary>
    public int getWoodMineSpeed()
    {
        int woodSpeed = 0;
        if (GetMaxPassLevel() >= 1)
        {
            if (getWoodMineLv() != 0)
            {
                woodSpeed = getWoodMineLv();
            }
        }
        return woodSpeed;
    }

    /// <summary>
    /// Like the wood rate, but gated on a max pass level of at least 5.
    /// </summary>
    public int getStoneMineSpeed()
    {
        int stoneSpeed = 0;
        if (GetMaxPassLevel() >= 5)
        {
            if (getStoneMineLv() != 0)
            {
                stoneSpeed = getStoneMineLv();
            }
        }
        return stoneSpeed;
    }

    /// <summary>
    /// Like the wood rate, but gated on a max pass level of at least 10.
    /// </summary>
    public int getCopperMineSpeed()
    {
        int copperSpeed = 0;
        if (GetMaxPassLevel() >= 10)
        {
            if (getCopperMineLv() != 0)
            {
                copperSpeed = getCopperMineLv();
            }
        }
        return copperSpeed;
    }

    /// <summary>
    /// Does a linear search by NPCID and returns the first match, or null when that NPC has no
    /// target.
    /// </summary>
    public GDETargetData getTarget(int npcId)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.NPCID == npcId)
            {
                return target;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a target with zero progress and appends it without checking for an existing target
    /// for the same NPC. Callers use checkIfNpcCanDispatchTarget to keep one target per NPC.
    /// </summary>
    public void addToTargetList(int id, string targetType, int targetId,string missionType, int NPCId)
    {
        // The data key is the NPC id plus one followed by "target". For example, NPCId 2 gives
        // "3target", so two targets for one NPC share a key.
        GDETargetData target = new GDETargetData(((NPCId+1) + "target"));
            
        target.id = id;
        target.targetNum = 0;
        target.targetID = targetId;
        target.targetType = targetType;
        target.missionType = missionType;
        target.NPCID = NPCId;
        playerData.targets.Add(target);
        // The list is changed in place, then passed to Set_targets once the new target is added.
        playerData.Set_targets();
    }

    /// <summary>
    /// Removes only the first target whose NPCID matches. If none matches, the list is unchanged
    /// but Set_targets is still called.
    /// </summary>
    public void removeTargetFromTargetList(int npcId)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.NPCID == npcId)
            {
                playerData.targets.Remove(target);
                // The break must follow Remove: continuing a foreach over a List after changing it
                // throws InvalidOperationException.
                break;
            }
        }
        playerData.Set_targets();
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy, so changes made by the caller alter
    /// playerData.targets.
    /// </summary>
    public List<GDETargetData> getTargets()
    {
        return playerData.targets;
    }

    /// <summary>
    /// Matches the argument against NPCID despite the parameter name. Returns 0 when no target
    /// exists, which looks the same as a target with no progress.
    /// </summary>
    public int getTargetProgressNum(int targetIndex)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.NPCID == targetIndex)
            {
                return target.targetNum;
            }
        }
        return 0;
    }

    public int getMainTargetProgressNum()
    {
        return playerData.mainTarget.targetNum;
    }

    /// <summary>
    /// Returns true only when no current target belongs to the NPC. An empty target list therefore
    /// allows any NPC.
    /// </summary>
    public bool checkIfNpcCanDispatchTarget(int npcId)
    {
        bool canDis = true;

        foreach (GDETargetData target in playerData.targets)
        {
            if (target.NPCID == npcId)
            {
                canDis = false;
                break;
            }
        }

        return canDis;
    }

    /// <summary>
    /// Counts one kill against the target list and mainTarget. "enemyAll" targets count any kill,
    /// while "enemy" targets count only kills whose id equals their targetID. A target of any other
    /// mission type is left unchanged.
    /// </summary>
    public void addTargetkilledMonsterNum(int unityId)
    {

        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "enemyAll")
            {
                target.targetNum += 1;
            }
            else if (target.missionType == "enemy" && target.targetID == unityId)
            {
                target.targetNum += 1;
            }
        }

        // mainTarget is separate from the list and uses the same matching rules, so one kill can
        // advance both.
        if (playerData.mainTarget.missionType == "enemyAll")
        {
            playerData.mainTarget.targetNum += 1;
        }
        else if (playerData.mainTarget.missionType == "enemy" && playerData.mainTarget.targetID == unityId)
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    /// <summary>
    /// Adds one to every target, including mainTarget, whose missionType is exactly "coucilTarget".
    /// </summary>
    public void addTargetCoucilTargetCompleteNum()
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "coucilTarget")
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == "coucilTarget")
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    /// <summary>
    /// Only "killBoss" targets whose targetID equals the boss level advance. A kill at another
    /// level changes nothing.
    /// </summary>
    public void addTargetkilledBossNum(int lv)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "killBoss" && target.targetID == lv)
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == "killBoss" && playerData.mainTarget.targetID == lv)
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    /// <summary>
    /// Adds forgeNum to "forge" targets whose targetType equals forgeType. The default of 1 covers
    /// a single forge, and a batch passes its count.
    /// </summary>
    public void addTargetForgeNum(string forgeType,int forgeNum=1)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "forge" && target.targetType == forgeType)
            {
                target.targetNum += forgeNum;
            }
        }

        if (playerData.mainTarget.missionType== "forge" && playerData.mainTarget.targetType == forgeType)
        {
            playerData.mainTarget.targetNum += forgeNum;
        }
    }

    public void addTargetForgeWeaponNum(SDConstants.HandheldType type,int forgeLevel,int forgeNum = 1)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            // The handheld type is first mapped to its target string, for example Sword to
            // "forgeSword". Both that string and the forge level must match.
            if (target.missionType == "forgeWeapon" && target.targetType == getTargetHandheldForgeType(type) && target.targetID == forgeLevel)
            {
                target.targetNum += forgeNum;
            }
        }

        if (playerData.mainTarget.missionType == "forgeWeapon" && playerData.mainTarget.targetType == getTargetHandheldForgeType(type) && playerData.mainTarget.targetID == forgeLevel)
        {
            playerData.mainTarget.targetNum += forgeNum;
        }
    }

    /// <summary>
    /// Returns an empty string for any type not listed, such as UnEquiped, and no target can match
    /// an empty string.
    /// </summary>
    public string getTargetHandheldForgeType(SDConstants.HandheldType type)
    {
        string typeString = string.Empty;
        switch (type)
        {
            case SDConstants.HandheldType.Sword:
                typeString = "forgeSword";
                break;
            case SDConstants.HandheldType.Knife:
                typeString = "forgeKnife";
                break;
            case SDConstants.HandheldType.Wand:
                typeString = "forgeWand";
                break;
            case SDConstants.HandheldType.Bow:
                typeString = "forgeBow";
                break;
            case SDConstants.HandheldType.Gun:
                typeString = "forgeGun";
                break;
            case SDConstants.HandheldType.Shield:
                typeString = "forgeShield";
                break;
            case SDConstants.HandheldType.MagicBall:
                typeString = "forgeMagicBall";
                break;
        }
        return typeString;
    }

    public void addTargetHireNum()
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "hire")
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == "hire")
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    /// <summary>
    /// The comparison uses the string passed in, such as one built by getCareerHireType.
    /// "hireKnight" targets advance on every career hire.
    /// </summary>
    public void addCareerHireNum(string careerType)
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == careerType || target.missionType == "hireKnight")
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == careerType || playerData.mainTarget.missionType == "hireKnight")
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    /// <summary>
    /// Returns an empty string for any career not in the switch.
    /// </summary>
    public string getCareerHireType(SDConstants.CareerType careerType)
    {
        string typeString = string.Empty;
        switch (careerType)
        {
            case SDConstants.CareerType.Angel:
                typeString = "hireAngle";
                break;
            case SDConstants.CareerType.Archer:
                typeString = "hireArcher";
                break;
            case SDConstants.CareerType.Elf:
                typeString = "hireElf";
                break;
            case SDConstants.CareerType.Mage:
                typeString = "hireMage";
                break;
            case SDConstants.CareerType.Paladin:
                typeString = "hirePaladin";
                break;
            case SDConstants.CareerType.Priest:
                typeString = "hirePriest";
                break;
            case SDConstants.CareerType.Soldier:
                typeString = "hireSoldier";
                break;
            case SDConstants.CareerType.Thief:
                typeString = "hireThief";
                break;
            case SDConstants.CareerType.Tramp:
                typeString = "hireTramp";
                break;
        }
        return typeString;
    }
    public void addTrainKnightNum()
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "trainKnight")
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == "trainKnight")
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    public void addRarity3HireNum()
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "hireRarity")
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == "hireRarity")
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    public void addTargetBuyNum()
    {
        foreach (GDETargetData target in playerData.targets)
        {
            if (target.missionType == "buy")
            {
                target.targetNum += 1;
            }
        }

        if (playerData.mainTarget.missionType == "buy")
        {
            playerData.mainTarget.targetNum += 1;
        }
    }

    /// <summary>
    /// Outside dimension 0 this always returns true. In dimension 0 it returns false as long as any
    /// target has an NPCID of 3 or more, and true once none does, including when the list is empty.
    /// </summary>
    public bool checkIfPlayerFinishGuideTarget()
    {
        bool finished = true;
        if(GetDimension() == 0)
        {
            foreach (GDETargetData target in playerData.targets)
            {
                if (target.NPCID >= 3)
                {
                    finished = false;
                    break;
                }
            }
        }

        return finished;
    }

    /// <summary>
    /// Uses the same first-row-above-exp scan as getMainCastleLevel, on the forgeLvUp table and its
    /// lv column. It returns 10 when the forge exp reaches or passes the last row.
    /// </summary>
    public int getForgeLevel()
    {
        int currLevel = 10;
        List<Dictionary<string, string>> data= PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeLvUp");
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            int needExp = PersistentSingleton<SDDataManager>.Instance.getInteger(row["allExp"]);
            if (needExp > playerData.forge.forgeExp)
            {
                currLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(row["lv"]);
                break;
            }
        }
        return currLevel;
    }

    /// <summary>
    /// Adds to the cumulative exp without a cap. The forge level and its progress are recomputed
    /// from this total on each query.
    /// </summary>
    public void addForgeExp(int addExp)
    {
        playerData.forge.forgeExp += addExp;
    }

    /// <summary>
    /// The exp still needed for the next level: reqExp minus exp earned within the level. With req
    /// 150 and progress 80, the result is 70. Past the last row, both parts are 0, so the result is
    /// 0. Each call reads the table twice.
    /// </summary>
    public int getNextForgeLvLackExp()
    {
        return getNextForgeLvExp()-getCurrentForgeLvExp();
    }
    /// <summary>
    /// Subtracts the previous row's allExp, or 0 for the first row, from the current exp, just as
    /// getMainCastleNextLevelCurrExp does.
    /// </summary>
    public int getCurrentForgeLvExp()
    {
        int currLevelExp = 0;
        int currExp = playerData.forge.forgeExp;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeLvUp");
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            int needExp = getInteger(row["allExp"]);
            if (needExp > currExp)
            {
                int lastExp = (i == 0) ? 0 : getInteger(data[i - 1]["allExp"]);
                currLevelExp = currExp - lastExp;
                break;
            }
        }
        return currLevelExp;
    }

    /// <summary>
    /// Returns reqExp from the first row whose allExp is above the forge exp, or 0 past the last
    /// row.
    /// </summary>
    public int getNextForgeLvExp()
    {
        int nextLevelExp = 0;
        int currExp = playerData.forge.forgeExp;
        List<Dictionary<string, string>> data = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeLvUp");
        for (int i=0;i< data.Count; i++)
        {
            Dictionary<string, string> row = data[i];
            int needExp = getInteger(row["allExp"]);
            if (needExp > currExp)
            {
                nextLevelExp = getInteger(row["reqExp"]);
                break;
            }
        }
        return nextLevelExp;
    }

    public List<GDERTMaterialData> getMaterials()
    {
        return playerData.materials;
    }

    /// <summary>
    /// Returns the first stack's count for the id, or 0 when the id has no stack.
    /// </summary>
    public int getMaterialNum(int materialId)
    {
        int returnNum = 0;
        foreach (GDERTMaterialData material in playerData.materials)
        {
            if (material.id == materialId)
            {
                returnNum = material.num;
                break;
            }
        }

        return returnNum;
    }

    /// <summary>
    /// Merges into an existing stack with the same id, or creates one, so the list holds one entry
    /// per id. A negative num on an existing stack lowers it without removing it.
    /// </summary>
    public void addMaterial(int materialId, int num = 1)
    {
        bool alreadyHad = false;
        foreach (GDERTMaterialData material in playerData.materials)
        {
            if (material.id == materialId)
            {
                alreadyHad = true;
                material.num += num;
                playerData.Set_materials();
                break;
            }
        }
        if (!alreadyHad)
        {
            // The key comes from the material id, for example "Material7" for id 7.
            GDERTMaterialData newMaterial = new GDERTMaterialData("Material"+materialId);
            newMaterial.id = materialId;
            newMaterial.num = num;
            playerData.materials.Add(newMaterial);
            playerData.Set_materials();
        }
    }

    /// <summary>
    /// Subtracts from the stack and removes the stack once it reaches 0 or below, so a stack never
    /// stays at zero. If the id is absent, nothing happens and Set_materials is not called.
    /// </summary>
    public void consumeMaterial(int materialId, int num = 1)
    {
        foreach (GDERTMaterialData material in playerData.materials)
        {
            if (material.id == materialId)
            {
                material.num -= num;
                if (material.num <= 0)
                {
                    // Removing the stack is safe only because the loop breaks right after, before
                    // the enumerator moves again.
                    playerData.materials.Remove(material);
                }
                playerData.Set_materials();
                break;
            }
        }
    }

    public List<GDEPotionData> getPotions()
    {
        return playerData.potions;
    }

    /// <summary>
    /// Builds a new list with only the potions marked usable in game, so changes to the returned
    /// list do not affect playerData.potions.
    /// </summary>
    public List<GDEPotionData> getPotionsCanUseInGame()
    {
        List<GDEPotionData> list = new List<GDEPotionData>();
        foreach (GDEPotionData potion in playerData.potions)
        {
            if (potion.canUseInGame)
            {
                list.Add(potion);
            }
        }
        return list;
    }

    public int getPotionNum(int potionId)
    {
        int returnNum = 0;
        foreach (GDEPotionData potion in playerData.potions)
        {
            if (potion.id == potionId)
            {
                returnNum = potion.num;
                break;
            }
        }

        return returnNum;
    }

    /// <summary>
    /// Like addMaterial, this merges by id. When the stack already exists, canUseInGame is
    /// overwritten by the latest call's value, so the last call decides the whole stack's flag.
    /// </summary>
    public void addPotion(int potionId, bool canUseInGame, int num = 1)
    {
        bool alreadyHad = false;
        foreach (GDEPotionData potion in playerData.potions)
        {
            if (potion.id == potionId)
            {
                alreadyHad = true;
                potion.num += num;
                potion.canUseInGame = canUseInGame;
                playerData.Set_potions();
                break;
            }
        }
        if (!alreadyHad)
        {
            // New potion keys come from GetNewPotionIndex rather than from the id, and the index
            // is also stored on the potion.
            int index = GetNewPotionIndex();
            GDEPotionData newPotion = new GDEPotionData("Potion" + index);
            newPotion.id = potionId;
            newPotion.num = num;
            newPotion.index = index;
            newPotion.canUseInGame = canUseInGame;
            playerData.potions.Add(newPotion);
            playerData.Set_potions();
        }
    }

    /// <summary>
    /// Mirrors consumeMaterial: the stack is removed at 0 or below, and nothing happens when the id
    /// is absent.
    /// </summary>
    public void consumePotion(int potionId, int num = 1)
    {
        foreach (GDEPotionData potion in playerData.potions)
        {
            if (potion.id == potionId)
            {
                potion.num -= num;
                if (potion.num <= 0)
                {
                    playerData.potions.Remove(potion);
                }
                playerData.Set_potions();
                break;
            }
        }
    }

    /// <summary>
    /// Treats Sword, Knife, Wand, Bow and Gun as one group. The int is cast to the enum directly,
    /// so an undefined value is not in the group and returns false.
    /// </summary>
    public bool checkHandheldTypeIsSword(int type)
    {
        SDConstants.HandheldType equipmentType = (SDConstants.HandheldType)type;
        if (equipmentType == SDConstants.HandheldType.Sword ||
            equipmentType == SDConstants.HandheldType.Knife ||
            equipmentType == SDConstants.HandheldType.Wand ||
            equipmentType == SDConstants.HandheldType.Bow ||
            equipmentType == SDConstants.HandheldType.Gun)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only Shield and MagicBall are in this group, so UnEquiped is in neither this group nor the
    /// one above.
    /// </summary>
    public bool checkHandheldTypeIsShield(int type)
    {
        SDConstants.HandheldType equipmentType = (SDConstants.HandheldType)type;
        if (equipmentType == SDConstants.HandheldType.Shield ||
            equipmentType == SDConstants.HandheldType.MagicBall)
        {
            return true;
        }

        return false;
    }

    public SDConstants.ArmorType getArmorTypeByString(string s)
    {
        if (s == "轻甲")
        {
            return SDConstants.ArmorType.LightArmor;
        }
        else if (s == "重甲")
        {
            return SDConstants.ArmorType.HeavyArmor;
        }
        else if (s == "皮甲")
        {
            return SDConstants.ArmorType.LeatherArmor;
        }

        // Any string not matched above, including null, falls back to LightArmor.
        return SDConstants.ArmorType.LightArmor;
    }

    public SDConstants.StoneType getStoneTypeByString(string s)
    {

        if (s == "戒指")
        {
            return SDConstants.StoneType.Stone1;
        }
        else if (s == "Stone2")
        {
            return SDConstants.StoneType.Stone2;
        }
        else if (s == "Stone3")
        {
            return SDConstants.StoneType.Stone3;
        }

        // Strings not matched above fall back to Stone1.
        return SDConstants.StoneType.Stone1;
    }

    public SDConstants.HandheldType getHandheldTypeByString(string s)
    {
        if (s == "剑")
        { 
            return SDConstants.HandheldType.Sword;
        }
        else if (s == "刀")
        {
            return SDConstants.HandheldType.Knife;
        }
        else if (s == "法杖")
        {
            return SDConstants.HandheldType.Wand;
        }
        else if (s == "弓")
        {
            return SDConstants.HandheldType.Bow;
        }
        else if (s == "手枪")
        {
            return SDConstants.HandheldType.Gun;
        }
        else if (s == "盾")
        {
            return SDConstants.HandheldType.Shield;
        }
        else if (s == "魔法球")
        {
            return SDConstants.HandheldType.MagicBall;
        }
        else if (s == "石中剑")
        {
            // This one label maps to UnEquiped rather than to a weapon type.
            return SDConstants.HandheldType.UnEquiped;
        }

        // Any unmatched string falls back to Sword.
        return SDConstants.HandheldType.Sword;
    }

    /// <summary>
    /// Returns 0 for null, empty or non-numeric text, and for values outside the int range, because
    /// TryParse rejects them. The CSV readers above depend on this, so blank cells become 0.
    /// </summary>
    public int getInteger(string s)
    {
        int returnNum = 0;
        if (s != null && s != string.Empty)
        {
            int outNum;
            if (Int32.TryParse(s, out outNum))
            {
                returnNum = int.Parse(s);
            }
        }
        return returnNum;
    }

    /// <summary>
    /// Returns the hire weight for a knight level given the highest unlocked level. It returns 0
    /// for a level above maxUnlockLv and for any level outside 1 to 5. The per-level slopes cancel
    /// out, so once all five levels are unlocked the weights add up to exactly 1.
    /// </summary>
    public float getKnightHireProb(int level, int maxUnlockLv)
    {
        int myMaxLv = maxUnlockLv;
        float val = 0;

        if (level <= maxUnlockLv)
        {
            if (level == 1)
            {
                // Worked example with maxUnlockLv 5: level 1 gets 0.4 - 0.045 = 0.355, level 2
                // 0.255, level 3 0.312, level 4 0.07, and level 5 0.008. These add up to 1.000.
                val = 0.400f - (float)myMaxLv * 0.009f;
            }
            else if (level == 2)
            {
                val = 0.300f - (float)myMaxLv * 0.009f;
            }
            else if (level == 3)
            {
                val = 0.267f + (float)myMaxLv * 0.009f;
            }
            else if (level == 4)
            {
                val = 0.030f + (float)myMaxLv * 0.008f;
            }
            else if (level == 5)
            {
                val = 0.003f + (float)myMaxLv * 0.001f;
            }
        }

        return val;
    }

    /// <summary>
    /// Finds the first owned hero with the given hashCode, adds val to its stored potion HP bonus,
    /// and writes the total back as a string. If no hero matches, nothing happens. The other
    /// permanent-stat methods below use the same pattern on their own fields.
    /// </summary>
    public void addHeroPermanentHp(int heroHashcode, Number val)
    {
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                // The stored value is a string, so it is parsed into a Number, added to, and
                // converted back into a string.
                hero.n_hpPotionAdd = val.ConvertNumberToString(new Number(hero.n_hpPotionAdd) + val);

                break;
            }
        }
    }

    public void addHeroPermanentStr(int heroHashcode, Number val)
    {
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                hero.n_strPotionAdd = val.ConvertNumberToString(new Number(hero.n_strPotionAdd) + val);
                break;
            }
        }
    }

    public void addHeroPermanentDef(int heroHashcode, Number val)
    {
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                hero.n_defPotionAdd = val.ConvertNumberToString(new Number(hero.n_defPotionAdd) + val);
                break;
            }
        }
    }

    public void addHeroPermanentMp(int heroHashcode, Number val)
    {
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                hero.n_mpPotionAdd = val.ConvertNumberToString(new Number(hero.n_mpPotionAdd) + val);
                break;
            }
        }
    }
    public void addHeroPermanentMgDamage(int heroHashcode, Number val)
    {
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.hashCode == heroHashcode)
            {
                hero.n_mgDamagePotionAdd = val.ConvertNumberToString(new Number(hero.n_mgDamagePotionAdd) + val);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true when fewer than checkNum free slots remain, meaning count &gt; unlocked -
    /// checkNum. Example: with 20 unlocked slots, a ten-potion batch fits with 10 potions held (10
    /// &gt; 10 is false) but is refused with 11. Stacks are counted, not units.
    /// </summary>
    public bool checkPotionUpToMaxNum(bool isTen = false)
    {
        bool upToMax = false;
        int checkNum = (isTen == false) ? 1 : 10;
        if (getPotions().Count > (getPotionUnlockedNum() - checkNum))
        {
            upToMax = true;
        }
        return upToMax;
    }

    /// <summary>
    /// Uses the same rule as the bool overload with any batch size. For example, with 20 unlocked,
    /// 17 stacks and num 3, 17 &gt; 17 is false, so the batch is allowed.
    /// </summary>
    public bool checkPotionUpToMaxNum(int num)
    {
        bool upToMax = false;
        int checkNum = num;
        if (getPotions().Count > (getPotionUnlockedNum() - checkNum))
        {
            upToMax = true;
        }
        return upToMax;
    }

    /// <summary>
    /// Returns true only when no free slot remains. Because materials stack by id, a full list
    /// still accepts more of an id that already has a stack.
    /// </summary>
    public bool checkMaterialUpToMaxNum()
    {
        bool upToMax = false;
        if (getMaterials().Count >= getMaterialUnlockedNum())
        {
            upToMax = true;
        }
        return upToMax;
    }

    /// <summary>
    /// Counts unequipped handheld items only, via GetAllUnequipHandheld(false), against the
    /// handheld slot limit with a batch of 1 or 10.
    /// </summary>
    public bool checkHandheldUnequipedUpToMaxNum(bool isTen = false)
    {
        bool upToMax = false;
        int checkNum = (isTen == false) ? 1 : 10;
        int num = 0;
        num += GetAllUnequipHandheld(false).Count;
        if (num > (getHandheldUnlockedNum() - checkNum))
        {
            upToMax = true;
        }

        return upToMax;
    }

    /// <summary>
    /// Same rule as above, with any batch size, as checkPotionUpToMaxNum(int) has.
    /// </summary>
    public bool checkHandheldUnequipedUpToMaxNum(int num)
    {
        // Example: with 30 unlocked slots, 28 unequipped and num 2, 28 > 28 is false, so two more
        // items fit. With 29 unequipped, the check returns true.
        return GetAllUnequipHandheld(false).Count > (getHandheldUnlockedNum() - num);
    }

    /// <summary>
    /// Uses the same batch-of-1-or-10 rule as the handheld check, on unequipped armors and the
    /// armor slot limit.
    /// </summary>
    public bool checkArmorUnequipedUpToMaxNum(bool isTen = false)
    {
        bool upToMax = false;
        int checkNum = (isTen == false) ? 1 : 10;
        int num = 0;
        num += GetAllUnequipArmors(false).Count;
        if (num > (getArmorUnlockedNum() - checkNum))
        {
            upToMax = true;
        }

        return upToMax;
    }

    /// <summary>
    /// Same rule as above, with any batch size, as checkPotionUpToMaxNum(int) has.
    /// </summary>
    public bool checkArmorUnequipedUpToMaxNum(int num)
    {
        return GetAllUnequipArmors(false).Count > (getArmorUnlockedNum() - num);
    }

    /// <summary>
    /// Uses the same batch-of-1-or-10 rule, on unequipped stones and the stone slot limit.
    /// </summary>
    public bool checkStoneUnequipedUpToMaxNum(bool isTen = false)
    {
        bool upToMax = false;
        int checkNum = (isTen == false) ? 1 : 10;
        int num = 0;
        num += GetAllUnequipStones(false).Count;
        if (num > (getStoneUnlockedNum() - checkNum))
        {
            upToMax = true;
        }

        return upToMax;
    }

    /// <summary>
    /// Same rule as above, with any batch size, as checkPotionUpToMaxNum(int) has.
    /// </summary>
    public bool checkStoneUnequipedUpToMaxNum(int num)
    {
        return GetAllUnequipStones(false).Count > (getStoneUnlockedNum() - num);
    }
}
