/*
 * Builds and maintains the player's saved game records and serves game tables read from CSV. On
 * the instance the singleton keeps, Awake initializes the data manager with "gde_data", runs
 * SetupDatas and adds a ResourceManager; Start runs SetupDatas again and starts a loading
 * coroutine. SetupDatas creates each record from its key, runs one-time steps guarded by
 * PlayerPrefs flags, fills empty lists with default entries, and repeats checks that are harmless
 * to rerun. The getters and setters below all read and write through playerData, finding job
 * entries by the key "Jobs" plus index + 1. ReadFromCSV keeps loaded tables in the private list
 * fields so known tables are parsed once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;
using GameDataEditor;

public partial class SDDataManager : PersistentSingleton<SDDataManager>

{
    /// <summary>
    /// Root saved record; nearly every method here reads or writes through it, and SetupDatas
    /// replaces it with a fresh object built from the "playerData" key on each call.
    /// </summary>
    public GDEPlayerData playerData;
    public GDESettingData settingData;
    public GDEWoodTeamData woodTeam;
    public GDEStoneTeamData stoneTeam;
    public GDECopperTeamData copperTeam;

    public SDBasicProperty _hero;

    /// <summary>
    /// Lazy caches for ReadFromCSV: null means the table has not been parsed yet, and once set the
    /// same list instance is handed to every caller.
    /// </summary>
    private List<Dictionary<string, string>> achievementTable;
    private List<Dictionary<string, string>> armorTable;
    private List<Dictionary<string, string>> decorationTable;
    private List<Dictionary<string, string>> enemyTable;
    private List<Dictionary<string, string>> femaleHeadOffsetTable;
    private List<Dictionary<string, string>> femaleNamesTable;
    private List<Dictionary<string, string>> forgeLvUpTable;
    private List<Dictionary<string, string>> forgeMaterialTable;
    private List<Dictionary<string, string>> handheldTable;
    private List<Dictionary<string, string>> maleHeadOffsetTable;
    private List<Dictionary<string, string>> maleNamesTable;
    private List<Dictionary<string, string>> materialTable;
    private List<Dictionary<string, string>> knightLvUpTable;
    private List<Dictionary<string, string>> potionTable;
    private List<Dictionary<string, string>> relicTable;
    private List<Dictionary<string, string>> stoneTable;
    private List<Dictionary<string, string>> targetTable;
    private List<Dictionary<string, string>> enemyAnimTable;
    private List<Dictionary<string, string>> knightAnim0Table;
    private List<Dictionary<string, string>> knightAnim1Table;
    private List<Dictionary<string, string>> knightAnim2Table;
    private List<Dictionary<string, string>> knightAnim3Table;
    private List<Dictionary<string, string>> knightAnim4Table;
    private List<Dictionary<string, string>> knightAnim5Table;
    private List<Dictionary<string, string>> knightAnim6Table;
    private List<Dictionary<string, string>> knightAnim7Table;
    private List<Dictionary<string, string>> knightAnim8Table;
    private List<Dictionary<string, string>> mainTargetTable;
    private List<Dictionary<string, string>> femaleNamesDatas;
    private List<Dictionary<string, string>> maleNamesDatas;

    public string timeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";

    // Use this for initialization
    void Start()
    {
        // SetupDatas already ran in Awake, so it runs twice on this instance; its list fills only
        // act on empty or short lists and its flagged steps are skipped once their PlayerPrefs
        // flag is 1.
        SetupDatas();

        StartCoroutine(IELoadFileAsynchronously());
    }

    protected override void Awake()
    {
        base.Awake();
        // Only the instance that the base singleton kept as Instance does the setup, so a second
        // copy of this component does not initialize data or add another ResourceManager.
        if (PersistentSingleton<SDDataManager>.Instance == this)
        {
            // Init has to come before SetupDatas, because every record there is constructed from a
            // key looked up in the loaded data.
            GDEDataManager.Init("gde_data");
            SetupDatas();
            gameObject.AddComponent<ResourceManager>();
        }
    }

    public void SetupDatas()
    {
        // Each record is built from its key string, so the keys here must stay the same for saved
        // data to be found again.
        playerData = new GDEPlayerData("playerData");
        settingData = new GDESettingData("settings");
        woodTeam = new GDEWoodTeamData("woodTeam");
        stoneTeam = new GDEStoneTeamData("stoneTeam");
        copperTeam = new GDECopperTeamData("copperTeam");
        // 修复主角ID
        if (playerData.heroesOwned != null)
        {
            // Runs only when an owned-heroes list exists; the following step then grants 1000
            // coins when the "tut_hire" flag is still 0 and the coin count is zero or below.
            fixHeroIndexBug();

            // 修复首位骑士赠送的金币为0的情况
            if (PlayerPrefs.GetInt("tut_hire", 0) == 0 && GetCoin() <= Number.Zero) SetCoin(new Number("1000"));
        }

        // 修复装备IndexBug
        if (PlayerPrefs.GetInt("FixEquipIndexBug", 0) == 0)
        {
            fixEquipmentsIndexBug();
            // The flag is set after the routine, so it runs once per save; ResetDatas deletes
            // PlayerPrefs and makes it run again.
            PlayerPrefs.SetInt("FixEquipIndexBug", 1);
        }
        // 队伍数量从 '3' 改为 '6'
        if (playerData.heroesTeam != null && playerData.heroesTeam.Count == 0)
        {
            // An existing but empty team list gets six slots of 0; a list that already has entries
            // is left alone.
            for (int i = 0; i < 6; i++)
            {
                playerData.heroesTeam.Add(0);
            }
            playerData.Set_heroesTeam();
        }
        // 修复用UP增加星星时等级大于5的问题
        if (playerData.heroesOwned != null)
        {
            // Rechecked on every call; it only lowers values that are over the cap, so repeating
            // it changes nothing.
            fixKnightsStarUpBug();
        }
        // 设置公会
        if (playerData.league != null && playerData.league.maxKnightNum <= 0)
        {
            // League defaults are written only while maxKnightNum is zero or negative, which marks
            // a league that was never set up.
            playerData.league.currentMineID = 7001;
            playerData.league.maxKnightNum = 3;
            playerData.league.maxDispatchNum = 1;
            playerData.league.maxKnightHireLevel = 1;
            playerData.league.unlockLvAngel = 0;
            playerData.league.unlockLvArcher = 0;
            playerData.league.unlockLvElf = 0;
            playerData.league.unlockLvMage = 0;
            playerData.league.unlockLvPaladin = 0;
            playerData.league.unlockLvPriest = 0;
            playerData.league.unlockLvSoldier = 0;
            playerData.league.unlockLvThief = 0;
            playerData.league.unlockLvTramp = 0;
        }
        // These steps run on every call; each one fills in or adjusts only what is missing, as the
        // methods below show.
        setupUnlockNum();
        setupDecorations();
        setupEmployers();
        setupGoods();
        setupNpcs();
        setupRelics();
        setupJobs();
        setupAchievement();
        checkCareerUnlocked();

        if (playerData.handhelds.Count == 0)
        {
            // An empty handheld list receives one starting handheld through addHandheld with these
            // fixed arguments.
            addHandheld(9999, 5, 0, 7, 1);
        }

        // 修复大数字bug
        if (PlayerPrefs.GetInt("isBigNumberVersion", 0) == 0)
        {
            // Copies the numeric fields into their string twins once; the flag keeps later calls
            // from overwriting string values that have changed since.
            fixBigNumberBug();
            PlayerPrefs.SetInt("isBigNumberVersion", 1);
        }
        // 修复装备bug
        if (PlayerPrefs.GetInt("fixEquipmentsBug", 0) == 0)
        {
            // Run once per save; running it again would append another five equipment records per
            // hero.
            fixEquipmentsBug();
            PlayerPrefs.SetInt("fixEquipmentsBug", 1);
        }
        // 修复最高城堡等级
        setLastMainCastleMaxLevel();
        // 修复排序问题
        if (playerData.materialUnlockedNum < SDConstants.materialItemsStartNum) playerData.materialUnlockedNum = SDConstants.materialItemsStartNum;
        // 修复装备位置
        Debug_Equips_Bug();
        // 新任务系统 & 修复新主线任务完成后和NPC状态没有再刷新的问题
        if (PlayerPrefs.GetInt("isNewTargetVersion", 0) == 0)
        {
            // Run once per save, after the other setup, so the target list and NPC records it
            // touches already exist.
            removeOldMainTarget();
            PlayerPrefs.SetInt("isNewTargetVersion", 1);
        }
    }

    /// <summary>
    /// Looks for targets with ids 12001 to 12012 and maps each to a mainTargetID, for example 12003
    /// gives 42; if several match, the last one in the list decides the value. The loop only reads
    /// the list, so indices stay stable; removal happens after it, and only when a match was found.
    /// </summary>
    public void removeOldMainTarget()
    {
        List<GDETargetData> targetList = PersistentSingleton<SDDataManager>.Instance.getTargets();
        bool flag = false;
        for (int i = 0; i < targetList.Count; i++)
        {
            GDETargetData targetData = targetList[i];
            if (targetData.id >= 12001 && targetData.id <= 12012)
            {
                if (targetData.id == 12001) playerData.mainTargetID = 13;
                if (targetData.id == 12002) playerData.mainTargetID = 50;
                if (targetData.id == 12003) playerData.mainTargetID = 42;
                if (targetData.id == 12004) playerData.mainTargetID = 55;
                if (targetData.id == 12005) playerData.mainTargetID = 68;
                if (targetData.id == 12006) playerData.mainTargetID = 70;
                if (targetData.id == 12007) playerData.mainTargetID = 77;
                if (targetData.id == 12008) playerData.mainTargetID = 108;
                if (targetData.id == 12009) playerData.mainTargetID = 109;
                if (targetData.id == 12010) playerData.mainTargetID = 93;
                if (targetData.id == 12011) playerData.mainTargetID = 131;
                if (targetData.id == 12012) playerData.mainTargetID = 197;
                playerData.refreshMainTarget = true;
                flag = true;
            }
        }
        if (flag)
        {
            // With a match, NPC 0 is set to Idle and removeTargetFromTargetList is called with 0.
            PersistentSingleton<SDDataManager>.Instance.setNpcState(0, SDConstants.NPCState.Idle);
            PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(0);
        }
    }

    /// <summary>
    /// Ids 10068 to 10072 each pass their own fixed key to SDGameManager.T and return the result;
    /// any other id returns an empty string.
    /// </summary>
    public string getFiveRareKnightStoneDes(int materialId)
    {
        string des = string.Empty;
        if (materialId == 10068)
        {
            des = SDGameManager.T("战士凯斯召唤石说明");
        }
        else if (materialId == 10069)
        {
            des = SDGameManager.T("吸血鬼泰格尔召唤石说明");
        }
        else if (materialId == 10070)
        {
            des = SDGameManager.T("圣骑士格鲁召唤石说明");
        }
        else if (materialId == 10071)
        {
            des = SDGameManager.T("射手艾亚召唤石说明");
        }
        else if (materialId == 10072)
        {
            des = SDGameManager.T("法师贝卡召唤石说明");
        }
        return des;
    }

    /// <summary>
    /// Keeps the highest main castle level seen in PlayerPrefs and never lowers it: stored 4 with
    /// current 6 stores 6, while current 3 leaves 4.
    /// </summary>
    public void setLastMainCastleMaxLevel()
    {
        int dimension = PlayerPrefs.GetInt("LastMainCastleMaxLevel", 0);
        if (getMainCastleLevel() > dimension)
        {
            PlayerPrefs.SetInt("LastMainCastleMaxLevel", getMainCastleLevel());
        }
    }

    /// <summary>
    /// For each owned hero, builds five new equipment records (armor, two hands, two stones) keyed
    /// by slot prefix plus hero.index, for example "heroEquipedArmor3" for index 3. Each record
    /// copies the old slot's five fields, or zeros when the slot was null, is appended to
    /// equipments and saved, and then replaces the hero's slot reference.
    /// </summary>
    public void fixEquipmentsBug()
    {
        if (playerData.heroesOwned != null && playerData.heroesOwned.Count != 0)
        {
            foreach (var hero in playerData.heroesOwned)
            {  
                // Armor
                GDEEquipmentData armor = new GDEEquipmentData("heroEquipedArmor" + hero.index);
                armor.equipId = hero.equipedArmor == null ? 0 : hero.equipedArmor.equipId;
                armor.equipLv = hero.equipedArmor == null ? 0 : hero.equipedArmor.equipLv;
                armor.equipUpLv = hero.equipedArmor == null ? 0 : hero.equipedArmor.equipUpLv;
                armor.equipType = hero.equipedArmor == null ? 0 : hero.equipedArmor.equipType;
                armor.equipFightForce = hero.equipedArmor == null ? 0 : hero.equipedArmor.equipFightForce;
                playerData.equipments.Add(armor);
                playerData.Set_equipments();
                hero.equipedArmor = armor;
                // MasterHand
                GDEEquipmentData masterHand = new GDEEquipmentData("heroEquipedMasterHandheld" + hero.index);
                masterHand.equipId = hero.equipedMasterHand == null ? 0 : hero.equipedMasterHand.equipId;
                masterHand.equipLv = hero.equipedMasterHand == null ? 0 : hero.equipedMasterHand.equipLv;
                masterHand.equipUpLv = hero.equipedMasterHand == null ? 0 : hero.equipedMasterHand.equipUpLv;
                masterHand.equipType = hero.equipedMasterHand == null ? 0 : hero.equipedMasterHand.equipType;
                masterHand.equipFightForce = hero.equipedMasterHand == null ? 0 : hero.equipedMasterHand.equipFightForce;
                playerData.equipments.Add(masterHand);
                playerData.Set_equipments();
                hero.equipedMasterHand = masterHand;
                // SlaveHand
                GDEEquipmentData slaveHand = new GDEEquipmentData("heroEquipedSlaveHandheld" + hero.index);
                slaveHand.equipId = hero.equipedSlaveHand == null ? 0 : hero.equipedSlaveHand.equipId;
                slaveHand.equipLv = hero.equipedSlaveHand == null ? 0 : hero.equipedSlaveHand.equipLv;
                slaveHand.equipUpLv = hero.equipedSlaveHand == null ? 0 : hero.equipedSlaveHand.equipUpLv;
                slaveHand.equipType = hero.equipedSlaveHand == null ? 0 : hero.equipedSlaveHand.equipType;
                slaveHand.equipFightForce = hero.equipedSlaveHand == null ? 0 : hero.equipedSlaveHand.equipFightForce;
                playerData.equipments.Add(slaveHand);
                playerData.Set_equipments();
                hero.equipedSlaveHand = slaveHand;
                // Stone1
                GDEEquipmentData stone1 = new GDEEquipmentData("heroEquipedStone1" + hero.index);
                stone1.equipId = hero.equipedStone1 == null ? 0 : hero.equipedStone1.equipId;
                stone1.equipLv = hero.equipedStone1 == null ? 0 : hero.equipedStone1.equipLv;
                stone1.equipUpLv = hero.equipedStone1 == null ? 0 : hero.equipedStone1.equipUpLv;
                stone1.equipType = hero.equipedStone1 == null ? 0 : hero.equipedStone1.equipType;
                stone1.equipFightForce = hero.equipedStone1 == null ? 0 : hero.equipedStone1.equipFightForce;
                playerData.equipments.Add(stone1);
                playerData.Set_equipments();
                hero.equipedStone1 = stone1;
                // Stone2
                GDEEquipmentData stone2 = new GDEEquipmentData("heroEquipedStone2" + hero.index);
                stone2.equipId = hero.equipedStone2 == null ? 0 : hero.equipedStone2.equipId;
                stone2.equipLv = hero.equipedStone2 == null ? 0 : hero.equipedStone2.equipLv;
                stone2.equipUpLv = hero.equipedStone2 == null ? 0 : hero.equipedStone2.equipUpLv;
                stone2.equipType = hero.equipedStone2 == null ? 0 : hero.equipedStone2.equipType;
                stone2.equipFightForce = hero.equipedStone2 == null ? 0 : hero.equipedStone2.equipFightForce;
                playerData.equipments.Add(stone2);
                playerData.Set_equipments();
                hero.equipedStone2 = stone2;
            }
        }
    }

    // 修复大数字BUG
    public void fixBigNumberBug()
    {
        // String concatenation turns each number into its text form, for example coin 1500 gives
        // n_coin "1500"; employers and jobs are saved through their Set_ calls after the loops.
        playerData.n_coin = "" + playerData.coin;
        playerData.n_elfStone = "" + playerData.elfStone;
        if (playerData.employers != null && playerData.employers.Count != 0)
        {
            foreach (var employer in playerData.employers)
            {
                employer.n_employerExp = "" + employer.employerExp;
            }
            playerData.Set_employers();
        }

        if (playerData.jobs != null && playerData.jobs.Count != 0)
        {
            foreach (var job in playerData.jobs)
            {
                job.n_goldCurrNum = "" + job.goldCurrNum;
            }
            playerData.Set_jobs();
        }

        if (playerData.heroesOwned != null && playerData.heroesOwned.Count != 0)
        {
            foreach (var hero in playerData.heroesOwned)
            {
                hero.n_exp = "" + hero.exp;
                hero.n_fightForce = "" + hero.fightForce;
                hero.n_hpPotionAdd = "" + hero.hpPotionAdd;
                hero.n_mpPotionAdd = "" + hero.mpPotionAdd;
                hero.n_defPotionAdd = "" + hero.defPotionAdd;
                hero.n_strPotionAdd = "" + hero.strPotionAdd;
                hero.n_mgDamagePotionAdd = "" + hero.mgDamagePotionAdd;
            }
        }
    }
    // 修复因无限星UP导致等级>5级的BUG
    public void fixKnightsStarUpBug()
    {
        // Caps lv + starNumUpgradeTimes at 5: lv 2 with 4 upgrades sums to 6, so upgrades becomes
        // 3. A hero whose lv is already above 5 gets a negative upgrade count.
        foreach (GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.lv + hero.starNumUpgradeTimes > 5)
            {
                hero.starNumUpgradeTimes = 5 - hero.lv;
            }
        }
        playerData.Set_heroesTeam();
    }

    // 设置解锁数量
    public void setupUnlockNum()
    {
        // Zero means the count was never set, so each bag gets its starting size; nonzero counts
        // are kept.
        if (playerData.handheldUnlockedNum == 0) playerData.handheldUnlockedNum = SDConstants.bagItemsStartNum;
        if (playerData.armorUnlockedNum == 0) playerData.armorUnlockedNum = SDConstants.bagItemsStartNum;
        if (playerData.stoneUnlockedNum == 0) playerData.stoneUnlockedNum = SDConstants.bagItemsStartNum;
        if (playerData.potionUnlockedNum == 0) playerData.potionUnlockedNum = SDConstants.bagItemsStartNum;
        if (playerData.materialUnlockedNum == 0) playerData.materialUnlockedNum = SDConstants.materialItemsStartNum;
    }

    public void setupEmployers()
    {
        // Only an empty list is filled, with maxHireNumPerTime blank employers keyed "Employer1"
        // upward, and the "RefreshEmployersOnce" flag is set to 1.
        if (playerData.employers.Count == 0)
        {
            for (int i = 0; i < SDConstants.maxHireNumPerTime; ++i)
            {
                GDEEmployerData employerData = new GDEEmployerData("Employer" + (i + 1));
                employerData.employerId = 0;
                employerData.employerLv = 0;
                employerData.isHired = false;
                playerData.employers.Add(employerData);
            }
            playerData.Set_employers();
            PlayerPrefs.SetInt("RefreshEmployersOnce", 1);
        }
    }

    public void setupGoods()
    {
        // An empty goods list gets storeItemsNum blank entries keyed "Good1" upward with id and
        // type 0, unsold.
        if (playerData.goods.Count == 0)
        {
            for (int i = 0; i < SDConstants.storeItemsNum; ++i)
            {
                GDEGoodData goodData = new GDEGoodData("Good" + (i + 1));
                goodData.id = 0;
                goodData.goodType = 0;
                goodData.isSold = false;
                playerData.goods.Add(goodData);
            }
            playerData.Set_goods();
        }
    }

    public void setupAchievement()
    {
        // One record per CSV row, keyed "achievement" plus the row's id, is created only when the
        // saved list is empty, so rows added to the table later are not added to an existing save.
        // Each row must have an "id" column or the indexer throws KeyNotFoundException.
        List<Dictionary<string, string>> table = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("achievement");
        if (playerData.achievements.Count == 0)
        {
            for (int i = 0; i < table.Count; ++i)
            {
                Dictionary<string, string> item = table[i];
                int id = getInteger(item["id"]);
                GDEAchievementData pData = new GDEAchievementData("achievement" + id);
                pData.id = id;
                pData.isRewardReceived = false;
                playerData.achievements.Add(pData);
            }
            playerData.Set_achievements();
        }

        // Guarantees the counters object exists before getAchievementDataByType and
        // addAchievementDataByType read fields from it.
        if (playerData.achievementDatas == null) playerData.achievementDatas = new GDEAchievementDataData("achievementData");
    }
    public int getHandheldUnlockedNum()
    {
        return playerData.handheldUnlockedNum;
    }
    public void addHandheldUnlockedNum()
    {
        // Each add method raises its count by bagItemUnlockedNumPerTime; the material count uses
        // the same step as the bags.
        playerData.handheldUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;
    }
    public int getArmorUnlockedNum()
    {
        return playerData.armorUnlockedNum;
    }
    public void addArmorUnlockedNum()
    {
        playerData.armorUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;
    }
    public int getStoneUnlockedNum()
    {
        return playerData.stoneUnlockedNum;
    }
    public void addStoneUnlockedNum()
    {
        playerData.stoneUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;
    }
    public int getPotionUnlockedNum()
    {
        return playerData.potionUnlockedNum;
    }
    public void addPotionUnlockedNum()
    {
        playerData.potionUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;
    }
    public int getMaterialUnlockedNum()
    {
        return playerData.materialUnlockedNum;
    }
    public void addMaterialUnlockedNum()
    {
        playerData.materialUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;
    }

    //------------------成就信息------------------
    // 1 has achievements
    public List<GDEAchievementData> getAchievements()
    {
        return playerData.achievements;
    }
    // 2 achievement datas
    public GDEAchievementDataData getAchievementData()
    {
        return playerData.achievementDatas;
    }
    // 3 num by type
    public int getAchievementDataByType(string type)
    {
        // "castleLv" and "passLv" are computed live instead of stored; every other known type
        // reads a stored counter, and an unknown type returns 0.
        int num = 0;
        GDEAchievementDataData data = playerData.achievementDatas;
        if (type == "login")   num = data.login;
        else if (type == "castleLv")   num = getMainCastleLevel();
        else if (type == "killEnemy")   num = data.killEnemy;
        else if (type == "passLv")   num = GetMaxPassLevel();
        else if (type == "killBoss")   num = data.killBoss;
        else if (type == "forgeEquip")   num = data.forgeEquip;
        else if (type == "forgePotion")   num = data.forgePotion;
        else if (type == "usePotion")   num = data.usePotion;
        else if (type == "ownKnight")   num = data.ownKnight;
        else if (type == "ownKnightFightForce")   num = data.ownKnightFightForce;
        else if (type == "ownEquip")   num = data.ownEquip;
        else if (type == "finishTarget")   num = data.finishTarget;
        else if (type == "earnGold")   num = data.earnGold;
        else if (type == "earnGem")   num = data.earnGem;
        return num;
    }
    // 4 set num by type
    public void addAchievementDataByType(string type, int num = 1)
    {
        // Counters are summed, except ownKnightFightForce, which keeps the maximum (stored 800
        // with num 1200 gives 1200, num 500 keeps 800). earnGold skips the whole add when it would
        // pass int.MaxValue instead of clamping. castleLv, passLv and unknown types are ignored.
        GDEAchievementDataData data = playerData.achievementDatas;
        if (type == "login") data.login += num;
        else if (type == "killEnemy") data.killEnemy += num;
        else if (type == "killBoss") data.killBoss += num;
        else if (type == "forgeEquip") data.forgeEquip += num;
        else if (type == "forgePotion") data.forgePotion += num;
        else if (type == "usePotion") data.usePotion += num;
        else if (type == "ownKnight") data.ownKnight += num;
        else if (type == "ownKnightFightForce")  { if (num >= data.ownKnightFightForce) data.ownKnightFightForce = num; }
        else if (type == "ownEquip") data.ownEquip += num; 
        else if (type == "finishTarget") data.finishTarget += num;
        else if (type == "earnGold")  { if (num <= int.MaxValue - data.earnGold) data.earnGold += num; }
        else if (type == "earnGem") data.earnGem += num;
    }

    //------------------成就信息------------------
    // 1 set received
    public void setAchievementReceived(int id)
    {
        // Marks only the first achievement with this id and saves; an unknown id changes nothing.
        foreach (GDEAchievementData pData in playerData.achievements)
        {
            if (pData.id == id)
            {
                pData.isRewardReceived = true;
                playerData.Set_achievements();
                break;
            }
        }
    }

    //------------NpcIDList------------
    public void setupNpcs()
    {
        // Tops the NPC list up to npcsNum, keeping one-based keys after the existing ones: 3 NPCs
        // with npcsNum 5 adds "NPC4" and "NPC5".
        if (playerData.npcs.Count < SDConstants.npcsNum)
        {
            for (int i = playerData.npcs.Count; i < SDConstants.npcsNum; ++i)
            {
                GDENpcData npcData = new GDENpcData("NPC" + (i + 1));
                npcData.state = 0;
                npcData.targetId = 0;
                playerData.npcs.Add(npcData);
            }
            playerData.Set_npcs();
        }
        // A missing main target, or one with id zero or below, is replaced by a new "mainTarget"
        // record with id 0, so this repeats on each call while the id stays 0.
        if (playerData.mainTarget == null || playerData.mainTarget.id <= 0)
        {
            playerData.mainTarget = new GDETargetData("mainTarget");
            playerData.mainTarget.id = 0;
        }
    }

    //-----------城堡装饰------------
    public void setupDecorations()
    {
        // A WallLv of zero or below resets every decoration level and castle experience to 0;
        // levels of saves with a wall are untouched.
        if (playerData.decorations != null)
        {
            // 加入新3个城堡装饰物，玩家没有第一座大门时执行该代码
            if (playerData.decorations.WallLv <= 0)
            {
                playerData.decorations.WallLv = 0;
                playerData.decorations.GardenLv = 0;
                playerData.decorations.CongressHallLv = 0;
                playerData.decorations.KnightResidenceLv = 0;
                playerData.decorations.KnightRestaurantLv = 0;
                playerData.decorations.AltarLv = 0;
                playerData.decorations.StableLv = 0;
                playerData.decorations.UtilityRoomLv = 0;
                playerData.decorations.MageHallLv = 0;
                playerData.decorations.TheaterLv = 0;
                playerData.decorations.MainCastleExp = 0;
            }

            int dimension = GetDimension();
            // After that reset WallLv is 0, so this only needs a positive dimension and the debug
            // flag; nine buildings go to level 1, TheaterLv stays 0, castle experience becomes 9
            // and the league allows 6 knights.
            if (dimension > 0 && PersistentSingleton<SDGameManager>.Instance.DEBUG_KEEP_SIX_KNIGHT && playerData.decorations.WallLv <= 0)
            {
                playerData.decorations.WallLv = 1;
                playerData.decorations.GardenLv = 1;
                playerData.decorations.CongressHallLv = 1;
                playerData.decorations.KnightResidenceLv = 1;
                playerData.decorations.KnightRestaurantLv = 1;
                playerData.decorations.AltarLv = 1;
                playerData.decorations.StableLv = 1;
                playerData.decorations.UtilityRoomLv = 1;
                playerData.decorations.MageHallLv = 1;
                // 公会
                playerData.league.maxKnightNum = 6;
                playerData.decorations.MainCastleExp = 9;
            }
        }
    }

    //-------------圣物------------
    public void setupRelics()
    {
        // Relic keys are zero-based while ids start at 10001: a list of 2 with elfStoreStoneNum 4
        // adds "Relic2" with id 10003 and "Relic3" with id 10004.
        if (playerData.relics != null && playerData.relics.Count < SDConstants.elfStoreStoneNum)
        {
            for (int i = playerData.relics.Count; i < SDConstants.elfStoreStoneNum; ++i)
            {
                GDERelicData relicData = new GDERelicData("Relic" + i);
                relicData.id = 10001 + i;
                relicData.isOwned = false;
                playerData.relics.Add(relicData);
            }
            playerData.Set_relics();
        }
    }

    //------------产金儿------------
    public void setupJobs()
    {
        // Creates six jobs keyed "Jobs1" to "Jobs6", which is the key the index-based accessors
        // below build from index + 1.
        if (playerData.jobs != null && playerData.jobs.Count == 0)
        {
            for (int i = 0; i < 6; ++i)
            {
                GDEJobsData jobsData = new GDEJobsData("Jobs" + (i + 1));
                jobsData.jobUnlockLv = 0;
                jobsData.goldAddStartTime = string.Empty;
                jobsData.n_goldCurrNum = "0";
                playerData.jobs.Add(jobsData);
            }
            playerData.Set_jobs();
        }
    }

    /// <summary>
    /// Linear search by key; index 0 finds "Jobs1", and an index without a job returns 0.
    /// </summary>
    public int getJobsUnlockLv(int index)
    {
        int lv = 0;
        foreach (GDEJobsData jobs in playerData.jobs)
        {
            if (jobs.Key == "Jobs" + (index + 1))
            {
                lv = jobs.jobUnlockLv;
                break;
            }
        }
        return lv;
    }

    /// <summary>
    /// 0为产金儿, 1为锻造
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Number getJobsCurrGoldNum(int index)
    {
        // The saved amount is stored as text and parsed into a Number; a missing job gives
        // Number.Zero.
        Number num = Number.Zero;
        foreach (GDEJobsData jobs in playerData.jobs)
        {
            if (jobs.Key == "Jobs" + (index + 1))
            {
                num = new Number(jobs.n_goldCurrNum);
                break;
            }
        }
        return num;
    }

    /// <summary>
    /// Empty when the job is missing or its start time was never set.
    /// </summary>
    public string getJobsStartTime(int index)
    {
        string time = string.Empty;
        foreach (GDEJobsData jobs in playerData.jobs)
        {
            if (jobs.Key == "Jobs" + (index + 1))
            {
                time = jobs.goldAddStartTime;
                break;
            }
        }
        return time;
    }

    /// <summary>
    /// Does nothing when no job matches the index.
    /// </summary>
    public void addJobsUnlockLv(int index)
    {
        foreach (GDEJobsData jobs in playerData.jobs)
        {
            if (jobs.Key == "Jobs" + (index + 1))
            {
                jobs.jobUnlockLv++;
                break;
            }
        }
    }

    /// <summary>
    /// Negative values are stored as "0"; the return value is 0 in every case.
    /// </summary>
    public int setJobsCurrGoldNum(int index, Number val)
    {
        int num = 0;
        foreach (GDEJobsData jobs in playerData.jobs)
        {
            if (jobs.Key == "Jobs" + (index + 1))
            {
                if (val < 0)
                {
                    jobs.n_goldCurrNum = "0";
                }
                else
                {
                    jobs.n_goldCurrNum = val.ConvertNumberToString(val);
                }
                break;
            }
        }
        return num;
    }
    /// <summary>
    /// Returns an empty string in every case; only the stored time changes.
    /// </summary>
    public string setJobsStartTime(int index, string time)
    {
        string timeStr = string.Empty;
        foreach (GDEJobsData jobs in playerData.jobs)
        {
            if (jobs.Key == "Jobs" + (index + 1))
            {
                jobs.goldAddStartTime = time;
                break;
            }
        }
        return timeStr;
    }
    //---------------test materials--------------
    public void testMaterials()
    {
        // Grants 1000 of each material id from 10001 to 10019, only when the material list is
        // empty.
        if (playerData.materials != null && playerData.materials.Count == 0)
        {
            for (int i = 10001; i < 10020; ++i)
            {
                addMaterial(i, 1000);
            }
        }
    }
    /// <summary>
    /// Adds 500 of ids 10071 to 10077 with true and 10078 to 10092 with false, only when the potion
    /// list is empty.
    /// </summary>
    public void testPotions()
    {
        if (playerData.potions != null && playerData.potions.Count == 0)
        {
            //hpUp 血瓶
            for (int i = 10071; i < 10078; ++i)
            {
                addPotion(i, true, 500);
            }
            //mpUp 药水
            for (int i = 10078; i < 10093; ++i)
            {
                addPotion(i, false, 500);
            }
        }
    }

    public void ResetDatas()
    {
        // Clearing PlayerPrefs also clears the one-time flags, so the flagged steps in SetupDatas
        // run again; the records already held in the fields are not replaced here.
        PlayerPrefs.DeleteAll();
        GDEDataManager.ClearSaved();
    }

    // CSV操作
    public List<Dictionary<string, string>> ReadFromCSV(string filename)
    {
        // Known table names are parsed on the first call and then served from their cache field,
        // so every caller shares one list; any other name is loaded and parsed again on every
        // call.
        if (filename == "achievement")
        {
            if (achievementTable == null) achievementTable = ReadDataFromCSV("achievement");
            return achievementTable;
        }
        else if (filename == "armor")
        {
            if (armorTable == null) armorTable = ReadDataFromCSV("armor");
            return armorTable;
        }
        else if (filename == "decoration")
        {
            if (decorationTable == null) decorationTable = ReadDataFromCSV("decoration");
            return decorationTable;
        }
        else if (filename == "enemy")
        {
            if (enemyTable == null) enemyTable = ReadDataFromCSV("enemy");
            return enemyTable;
        }
        else if (filename == "femaleHeadOffset")
        {
            if (femaleHeadOffsetTable == null) femaleHeadOffsetTable = ReadDataFromCSV("femaleHeadOffset");
            return femaleHeadOffsetTable;
        }
        else if (filename == "femaleNames")
        {
            if (femaleNamesTable == null) femaleNamesTable = ReadDataFromCSV("femaleNames");
            return femaleNamesTable;
        }
        else if (filename == "forgeLvUp")
        {
            if (forgeLvUpTable == null) forgeLvUpTable = ReadDataFromCSV("forgeLvUp");
            return forgeLvUpTable;
        }
        else if (filename == "forgeMaterial")
        {
            if (forgeMaterialTable == null) forgeMaterialTable = ReadDataFromCSV("forgeMaterial");
            return forgeMaterialTable;
        }
        else if (filename == "handheld")
        {
            if (handheldTable == null) handheldTable = ReadDataFromCSV("handheld");
            return handheldTable;
        }
        else if (filename == "maleHeadOffset")
        {
            if (maleHeadOffsetTable == null) maleHeadOffsetTable = ReadDataFromCSV("maleHeadOffset");
            return maleHeadOffsetTable;
        }
        else if (filename == "maleNames")
        {
            if (maleNamesTable == null) maleNamesTable = ReadDataFromCSV("maleNames");
            return maleNamesTable;
        }
        else if (filename == "material")
        {
            if (materialTable == null) materialTable = ReadDataFromCSV("material");
            return materialTable;
        }
        else if (filename == "knightLvUp")
        {
            if (knightLvUpTable == null) knightLvUpTable = ReadDataFromCSV("knightLvUp");
            return knightLvUpTable;
        }
        else if (filename == "potion")
        {
            if (potionTable == null) potionTable = ReadDataFromCSV("potion");
            return potionTable;
        }
        else if (filename == "relic")
        {
            if (relicTable == null) relicTable = ReadDataFromCSV("relic");
            return relicTable;
        }
        else if (filename == "stone")
        {
            if (stoneTable == null) stoneTable = ReadDataFromCSV("stone");
            return stoneTable;
        }
        else if (filename == "target")
        {
            if (targetTable == null) targetTable = ReadDataFromCSV("target");
            return targetTable;
        }
        else if (filename == "mainTarget")
        {
            if (mainTargetTable == null) mainTargetTable = ReadDataFromCSV("mainTarget");
            return mainTargetTable;
        }
        return ReadDataFromCSV(filename);
    }

    public List<Dictionary<string, string>> ReadDataFromCSV(string filename)
    {
        List<Dictionary<string, string>> dictList;
        // The table must exist as a TextAsset under Resources/Data, because a missing asset makes
        // the as-cast yield null and reading text then throws.
        TextAsset textAsset = Resources.Load("Data/" + filename) as TextAsset;
        // Splits the text into rows of fields on commas; the next step turns the rows into one
        // dictionary per row, which callers index by column name such as "id".
        List<string[]> lists = LocalizationReader.ReadCSV(textAsset.text, ',');
        dictList = ROHelper.ConvertCsvListToDictWithAttributes(lists);
        return dictList;
    }
}
