/*
 * Runs one combatant in battle, hero or enemy, as a Unity component. It builds the unit's stats at
 * setup, sends stat reads and writes to the hero or enemy controller chosen by _battleUnitType,
 * counts down timed status effects on each checkStates call, and plays move, projectile and death
 * sequences. A hero is set up through initHeroController, which loads saved hero data, attaches
 * armor, two hand and one or two stone components, then lets the hero controller combine them. An
 * enemy is set up through initEnemyController, which reads its CSV row and scales hp, strength and
 * gold by the current level and game type. Each timed status pairs an enum state with a turn
 * counter, and its show and hide methods add or strip a marker character in actionUnitStatusText.
 * Death runs as a coroutine that updates _battleManager's remaining-unit lists, pays gold and
 * drops for enemies and asks the manager whether the battle is won or lost; revive undoes the hero
 * side of that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;
using GameDataEditor;

/// <summary>
/// Awake fills only one of _heroController and _enemyController, so every accessor below branches
/// on _battleUnitType before touching either.
/// </summary>
public class SDBattleUnit : MonoBehaviour
{
    /// <summary>
    /// The init methods set this to true for heroes and false for enemies;
    /// IEplayMoveTowardAnimation uses it to choose which side of the target the model stops on.
    /// </summary>
    public bool isFacingRight = true;
    /// <summary>
    /// Awake and every stat accessor read this field, and any value other than hero is handled as
    /// an enemy, so it must be set on the prefab before Awake runs.
    /// </summary>
    public SDConstants.CharacterType _battleUnitType; //战斗角色类型
    /// <summary>
    /// Awake finds this in the children, and both init methods end by filling it with the skill
    /// list.
    /// </summary>
    public SDActionPanelController _apController;
    public SDHeroController _heroController;
    public SDEnemyController _enemyController;
    /// <summary>
    /// This class does not assign the hp and mp controllers, but checkHealthState, the regen
    /// checks, revive and IEDie all call them, so they must be wired before battle turns begin.
    /// </summary>
    public SDHpController _hpController;
    public SDMpController _mpController;
    public SDGoldController _goldController;

    /// <summary>
    /// setOptionSignState copies this flag onto optionSign, so change the flag first and then call
    /// that method.
    /// </summary>
    public bool isOptionTarget; //是否可选择
    public bool isBoss; //是否是boss怪
    /// <summary>
    /// revive clears this flag; IEDie does not touch it.
    /// </summary>
    public bool isDead; //是否死亡
    /// <summary>
    /// Only initEnemy sets this, and IEDie passes it to addTargetkilledMonsterNum when the enemy
    /// dies.
    /// </summary>
    public int unityId; //id号，用于CSV表查询

    /// <summary>
    /// initHero sets this, and showName reads it to look up the hero id again, so initHero must run
    /// before showName.
    /// </summary>
    public int unityHashcode;//单位hashcode

    /// <summary>
    /// Equipment components are added to this object, and the move animations reposition it and
    /// fade its CanvasGroup, which must exist.
    /// </summary>
    public Transform unit_model; //单位模型控制器

    public CharacterModelController unit_character_model;

    //单位状态标识控制器
    public Text actionUnitStatusText;

    /// <summary>
    /// The effect objects this class toggles (shield, sleep, die, taunt) are null-checked before
    /// use, so a prefab may leave them unset. The one exception is checkSleepState, which reads
    /// unit_sleep's Text without a check.
    /// </summary>
    public Transform unit_shield;
    public Transform unit_sleep;
    public Transform unit_burn;
    public Transform unit_poison;
    public Transform unit_blind;
    public Transform unit_rage;
    public Transform unit_hide;

    public Transform unit_addHp;

    public Transform unit_addMp;

    public Transform unit_die;

    public Transform unit_taunt;

    public Transform actionSign;
    /// <summary>
    /// Only setOptionSignState toggles this, and that method accepts a null reference.
    /// </summary>
    public Transform optionSign;

    
    /// <summary>
    /// This class does not assign the manager; IEDie and revive edit its remainingHeroUnits and
    /// remainingEnermyUnits lists and call its win and loss checks.
    /// </summary>
    public SDBattleManager _battleManager;


    #region 角色状态动效显示相关变量
    //Ani
    private float moveDistance = 0.5f;
    /// <summary>
    /// Each move coroutine splits this in half: a 0.1 s fade out, a reposition, then a 0.1 s fade
    /// in, so one move takes 0.2 s in total.
    /// </summary>
    private float moveTime = 0.2f; //for all movements
    /// <summary>
    /// The projectile takes bulletTime * 0.5 to fade in, bulletTime to travel and bulletTime * 0.5
    /// to fade out, so the sequence lasts 0.4 s.
    /// </summary>
    private float bulletTime = 0.2f;
    /// <summary>
    /// The projectile starts 0.2 to the right of and 0.3 below startPos, and lands 0.3 below
    /// targetPos with no horizontal offset.
    /// </summary>
    private float bulletOffsetX = 0.2f;
    private float bulletOffsetY = 0.3f;

    /// <summary>
    /// IEDie waits this long after showing gold and drops, for enemies only.
    /// </summary>
    private float GOLD_ANIM_TIME = 1f;
    /// <summary>
    /// This is IEDie's first wait, between removing the unit from the battle lists and starting the
    /// die animation.
    /// </summary>
    private float DAMAGE_ANIM_TIME = 0.7f;
    /// <summary>
    /// Both init methods capture this from unit_model.localPosition at their end, and
    /// IEplayMoveBackAnimation restores it. Moving the model before init would capture the wrong
    /// spot.
    /// </summary>
    public Vector3 modelOriginLocalPos;
    //单位各种Buff数值
    //生命值状态
    public SDConstants.HealthType _currentHealthState = SDConstants.HealthType.Normal;
    /// <summary>
    /// This counts the turns of poison left. Each status below pairs an enum with a counter like
    /// this one, and its check method in checkStates lowers the counter by one, with zero or a
    /// negative value meaning inactive.
    /// </summary>
    public int healthStateLastTimes = 0;

    //失明状态
    public SDConstants.BlindType _currentBlindState = SDConstants.BlindType.None;
    public int blindStateLastTimes = 0;

    //狂暴状态
    public SDConstants.RageType _currentRageState = SDConstants.RageType.None;
    /// <summary>
    /// When this counter reaches zero, both STR and MGDamage are restored from originalSTR and
    /// originalMgDamage.
    /// </summary>
    public int rageStateLastTimes = 0;

    //嘲讽状态
    public SDConstants.TauntType _currentTauntState = SDConstants.TauntType.None;
    public int tauntStateLastTimes = 0;

    //防御状态
    public SDConstants.DefenseType _currentDefenseState = SDConstants.DefenseType.None;
    /// <summary>
    /// When this counter reaches zero, checkDefenseState writes originalDEF back to DEF, so
    /// whatever raises DEF must leave originalDEF at the value before the buff.
    /// </summary>
    public int defenseStateLastTimes = 0;

    //睡眠状态
    public SDConstants.SleepType _currentSleepState = SDConstants.SleepType.None;
    /// <summary>
    /// This count also appears as a remaining-turn label on unit_sleep, refreshed on every tick.
    /// </summary>
    public int sleepStateLastTimes = 0;

    //隐匿状态
    public SDConstants.HideType _currentHideState = SDConstants.HideType.None;
    /// <summary>
    /// When hide expires, hideHideState also clears isInvisibleToEnemy.
    /// </summary>
    public int hideStateLastTimes = 0;

    //生命提升状态
    public SDConstants.HpAddType _currentHpAddState = SDConstants.HpAddType.None;
    /// <summary>
    /// When this expires, HP regen goes back to originalHpRegen.
    /// </summary>
    public int hpAddStateLastTimes = 0;

    //魔法恢复状态
    public SDConstants.MpAddType _currentMpAddState = SDConstants.MpAddType.None;
    /// <summary>
    /// When this expires, MP regen is set to zero instead of to a saved value, and for enemies that
    /// reset has no effect.
    /// </summary>
    public int mpAddStateLastTimes = 0;

    /// <summary>
    /// originalSTR, originalMgDamage, originalHpRegen and originalDEF are captured once in
    /// initHeroController, after InitHeroBasicProperties. When rage, hp-add and defense expire,
    /// these values are written back over any buff.
    /// </summary>
    public Number originalSTR = Number.Zero;

    public Number originalMgDamage = Number.Zero;

    public bool immuneNegtiveEffect;            //免疫负面效果
    public bool showEnemyBlood = false;  //显示hp血条
    public bool openAllBonus = false;            //开启全部属性加成

    public Number originalHpRegen = Number.Zero;

    public bool alwaysGoodEvent = false;
    /// <summary>
    /// Cleared by hideHideState when the hide state ends; showHideState does not set it.
    /// </summary>
    public bool isInvisibleToEnemy;

    public Transform EffectPlayPos;

    public Sprite spHeadImage;
    /// <summary>
    /// Each init method creates this as a new list. For heroes addSkillByCareerType fills it;
    /// enemies hand the empty list to _apController.initActionPanel.
    /// </summary>
    public List<string> skills;
    public int originalDEF;
    /// <summary>
    /// Reset to 0 when blindness expires in checkBlindState.
    /// </summary>
    public int blindDegree;

    #endregion
    /// <summary>
    /// Runs before any init call, so _battleUnitType must already be set. It finds the action panel
    /// and gold controller in the children and fetches only the controller that matches the type.
    /// </summary>
    void Awake()
    {
        _apController = GetComponentInChildren<SDActionPanelController>();
        // Scales the action panel to 1.2 in x and y and leaves z at 1.
        _apController.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        _goldController = GetComponentInChildren<SDGoldController>();

        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            _heroController = GetComponentInChildren<SDHeroController>();
        }
        else
        {
            _enemyController = GetComponentInChildren<SDEnemyController>();
        }

    }




    /// <summary>
    /// The order of steps matters. initHero sets canEquipTwoStones, which decides whether a second
    /// stone is attached; all equipment must be attached before InitHeroBasicProperties; and the
    /// original* values are read after it, so they hold what it computed.
    /// </summary>
    public void initHeroController(int heroHashcode)
    {
        // The list must be new before initHero runs, because its addSkillByCareerType call appends
        // to it.
        skills = new List<string>();
        isFacingRight = true;

        initHero(heroHashcode);
        initArmor(heroHashcode);
        initMasterHand(heroHashcode);
        initSlaveHand(heroHashcode);
        initStone(heroHashcode, false);
        // A false flag leaves _stone2 without a component, so code reading the second stone must
        // handle its absence.
        if (_heroController.canEquipTwoStones)
        {
            initStone(heroHashcode, true);
        }
        _heroController.InitHeroBasicProperties();

        // These four captured values are what the expiry of rage, hp-add and defense later
        // restores.
        originalSTR = getUnitSTR();
        originalMgDamage = getUnitMGDamage();
        originalDEF = getUnitDEF();
        originalHpRegen = getUnitHPRegenPerTurn();

        // Passes the hero id read from the controller after basic properties have been set up.
        _apController.initActionPanel(skills, _heroController.ID);

        modelOriginLocalPos = unit_model.localPosition;
        // showName depends on the unityHashcode that initHero set above.
        showName();
        // LEVEL must lie between 1 and nameColors.Length, or the index goes out of range; level 1
        // uses nameColors[0].
        nameText.color = nameColors[_heroController.LEVEL - 1];
        showKnightStars();
    }
    public Text nameText;
    public Color[] nameColors;//白色 蓝 紫 金 红
    /// <summary>
    /// Shows the first LEVEL star images and hides the rest. With five images and LEVEL 3, stars 0
    /// to 2 show and 3 to 4 hide; a LEVEL at or above the array length shows them all.
    /// </summary>
    public void showKnightStars()
    {
        int lvl = _heroController.LEVEL;
        for (int i = 0; i < starImgs.Length; i++)
        {
            if (i < lvl)
            {
                starImgs[i].gameObject.SetActive(true);
            }
            else
            {
                starImgs[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// This damage is dealt on each tick while healthStateLastTimes is positive, and is set to zero
    /// when the poison counter runs out.
    /// </summary>
    public Number poisonDamagePerTurn = Number.Zero;
    public Transform shadowImg;
    public Transform statusPanel;

    public Transform lightBg;

    public Image[] starImgs;
    /// <summary>
    /// Unlike the hero path, no original* values are captured here, and the stats come from the
    /// enemy CSV row through initEnemy instead of from saved data.
    /// </summary>
    public void initEnemyController(int heroId)
    {
        skills = new List<string>();
        isFacingRight = false;

        initEnemy(heroId);
   
        _enemyController.InitEnemyBasicProperties();
        // heroId is the enemy's table id here and goes straight to the action panel with an empty
        // skill list.
        _apController.initActionPanel(skills, heroId);

        modelOriginLocalPos = unit_model.localPosition;

        // A final-boss model hides the ground shadow. This reads the model that initEnemy loads
        // through initCharacterModelById when it finds the matching row.
        if (unit_character_model._currentCharacterModel.isFinalBossModel) {
            shadowImg.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Loads saved hero data by hashcode and static data by id and star-upgrade count. It then
    /// builds an SDHero component on this object from the table stats plus the saved potion bonuses
    /// for hp, str, mgDamage and mp.
    /// </summary>
    public void initHero(int heroHashcode)
    {
        this.unityHashcode = heroHashcode;
        GDEHeroData gdeHero = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
        int heroid = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(heroHashcode);

        // A new SDHero component is added on each call, and the hero controller keeps a reference
        // to the latest one.
        SDHero hero = gameObject.AddComponent<SDHero>();
        _heroController._hero = hero;
        int careerType = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroid);
        // gdeHero.starNumUpgradeTimes selects the upgraded version of the static data, so the
        // stars and stone capacity reflect the saved upgrades.
        SDDataManager.ROHeroData roHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroid, gdeHero.starNumUpgradeTimes);
        // The same career integer is cast to CareerType for stats and to CharacterAnimType for the
        // model, so the two enums must keep the same numeric order.
        SDConstants.CharacterAnimType animType = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroid);
        //同步人物模型
        unit_character_model.initCharacterModel(heroHashcode, animType, 0.6f);

        // This must be set before initHeroController checks it to decide on a second stone.
        _heroController.canEquipTwoStones = roHeroData.canEquipTwoStones;

        // The level comes from accumulated experience, while the skill unlocks below use the star
        // count instead.
        int lvl = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(gdeHero.n_exp));

        _heroController._hero.initHeroData((SDConstants.CareerType)careerType, lvl, roHeroData.starNum,
            roHeroData.hp + new Number(gdeHero.n_hpPotionAdd),
            roHeroData.str + new Number(gdeHero.n_strPotionAdd),
              roHeroData.def, roHeroData.speed, roHeroData.cri, roHeroData.criDmg, roHeroData.dodge, roHeroData.dmgReduction, roHeroData.dmgReflection, roHeroData.goldRate,
            roHeroData.mgDamage + new Number(gdeHero.n_mgDamagePotionAdd),
            roHeroData.mgRate, roHeroData.mp + new Number(gdeHero.n_mpPotionAdd), roHeroData.hpRegenPerTurn, heroid, roHeroData.name);

        //add skill
        addSkillByCareerType(careerType, roHeroData.starNum);

        showEnemyBlood = true;
    }



    /// <summary>
    /// Attaches an SDBasicRelic to this object and gives it to the hero controller, set up with id
    /// 1, relic type 0, an empty name and every stat at zero.
    /// </summary>
    public void initRelic()
    {
        SDBasicRelic basicRelic = gameObject.AddComponent<SDBasicRelic>();
        _heroController._relic = basicRelic;

        List<GDERelicData> relics = PersistentSingleton<SDDataManager>.Instance.getRelicsOwned();

        int id = 1;
        Number hp = Number.Zero;
        Number str = Number.Zero;
        int def = 0;
        int speed = 0;
        int cri = 0;
        int criDmg = 0;
        int dodge = 0;
        int dmgReduction = 0;
        int dmgReflection = 0;
        Number goldRate = Number.Zero;
        Number mgDamage = Number.Zero;
        int mgRate = 0;
        Number mp = Number.Zero;
        Number hpRegenPerTurn = Number.Zero;
        int relicType = 0;
        string name = string.Empty;
        _heroController._relic.initData(id, hp, str, def, speed, cri, criDmg, dodge, dmgReduction,
        dmgReflection, goldRate, mgDamage, mgRate, mp, hpRegenPerTurn, relicType, name);
    }



    public void getRelicVal(int index)
    {
    }

    /// <summary>
    /// Always attaches an armor component to unit_model, even with nothing equipped; a null save
    /// entry or equipId 0 both mean empty. Otherwise it scans the armor table for the row whose
    /// parsed id equals equipId. If no row matches, neither initData nor initDataEmpty is called.
    /// </summary>
    public void initArmor(int heroHashcode)
    {
        GDEEquipmentData equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipArmor(heroHashcode);
        SDArmor armor = this.unit_model.gameObject.AddComponent<SDArmor>();
        _heroController._armor = armor;
        // The empty check runs after the component is attached and assigned, so the controller
        // never holds a null armor reference after this method.
        if (equipData == null || equipData.equipId == 0)//角色没有装备
        {
            _heroController._armor.initDataEmpty();
            return;
        }

        List<Dictionary<string, string>> mCVSList_Armor = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
        for (int i = 0; i < mCVSList_Armor.Count; i++)
        {
            Dictionary<string, string> csvData = mCVSList_Armor[i];
            // Compares the parsed cell value, so the id column may hold any text getInteger turns
            // into equipId.
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]) == equipData.equipId)
            {
                // The level comes from the save; every other stat comes from the table row.
                int equipLevel = equipData.equipLv;//获取等级

                Number equipHP = new Number(csvData["hp"]);
                Number equipSTR = new Number(csvData["str"]);
                int equipDEF = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["def"]);
                int equipSPEED = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["speed"]);
                int equipCRITICAL = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["cri"]);
                int equipCRITICAL_Damage = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["criDamage"]);
                int equipDODGE = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dodge"]);
                int equipDamageReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReduction"]);
                int equipDamageReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReflection"]);
                Number equipGoldRate = new Number(csvData["goldRate"]);
                Number equipMGDamage = new Number(csvData["mgDamage"]);//万分比
                int equipMGRate = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["mgRate"]);
                Number equipMP = new Number(csvData["mp"]);//万分比
                Number equipHPRegenPerTurn = new Number(csvData["hpRegenPerTurn"]);
                int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]);
                // The display name is translated through the data manager before it is stored.
                string equipName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(csvData["name"]);
                _heroController._armor.initData(equipLevel, equipHP, equipSTR, equipDEF, equipSPEED, equipCRITICAL, equipCRITICAL_Damage, equipDODGE, equipDamageReduction, equipDamageReflection,
                equipGoldRate, equipMGDamage, equipMGRate, equipMP, equipHPRegenPerTurn, equipId, equipName);

                _heroController._armor.armorType = PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(csvData["type"]);
                // The break stops at the first matching row, so if the table has duplicate ids,
                // the earliest row wins.
                break;
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as initArmor, but reads the handheld table and stores the parsed
    /// handheld type; initSlaveHand uses the same table.
    /// </summary>
    public void initMasterHand(int heroHashcode)
    {
        GDEEquipmentData equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipMasterHand(heroHashcode);
        SDMasterHand masterhand = this.unit_model.gameObject.AddComponent<SDMasterHand>();
        _heroController._masterHand = masterhand;
        if (equipData == null || equipData.equipId == 0)//角色没有装备
        {
            _heroController._masterHand.initDataEmpty();
            return;
        }

        List<Dictionary<string, string>> mCVSList_Armor = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");

        for (int i = 0; i < mCVSList_Armor.Count; i++)
        {
            Dictionary<string, string> csvData = mCVSList_Armor[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]) == equipData.equipId)
            {
                int equipLevel = equipData.equipLv;//获取等级

                Number equipHP = new Number(csvData["hp"]);
                Number equipSTR = new Number(csvData["str"]);
                int equipDEF = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["def"]);
                int equipSPEED = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["speed"]);
                int equipCRITICAL = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["cri"]);
                int equipCRITICAL_Damage = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["criDamage"]);
                int equipDODGE = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dodge"]);
                int equipDamageReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReduction"]);
                int equipDamageReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReflection"]);
                Number equipGoldRate = new Number(csvData["goldRate"]);
                Number equipMGDamage = new Number(csvData["mgDamage"]);//万分比
                int equipMGRate = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["mgRate"]);
                Number equipMP = new Number(csvData["mp"]);//万分比
                Number equipHPRegenPerTurn = new Number(csvData["hpRegenPerTurn"]);
                int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]);
                string equipName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(csvData["name"]);
                _heroController._masterHand.initData(equipLevel, equipHP, equipSTR, equipDEF, equipSPEED, equipCRITICAL, equipCRITICAL_Damage, equipDODGE, equipDamageReduction, equipDamageReflection,
                equipGoldRate, equipMGDamage, equipMGRate, equipMP, equipHPRegenPerTurn, equipId, equipName);

                _heroController._masterHand.handheldType = PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(csvData["type"]);
                break;
            }
        }
    }

    /// <summary>
    /// Differs from initMasterHand only in the save lookup and the controller slot it fills.
    /// </summary>
    public void initSlaveHand(int heroHashcode)
    {
        GDEEquipmentData equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipSlaveHand(heroHashcode);
        SDSlaveHand slavehand = this.unit_model.gameObject.AddComponent<SDSlaveHand>();
        _heroController._slaveHand = slavehand;
        if (equipData == null || equipData.equipId == 0)//角色没有装备
        {
            _heroController._slaveHand.initDataEmpty();
            return;
        }

        List<Dictionary<string, string>> mCVSList_Armor = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        for (int i = 0; i < mCVSList_Armor.Count; i++)
        {
            Dictionary<string, string> csvData = mCVSList_Armor[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]) == equipData.equipId)
            {
                int equipLevel = equipData.equipLv;//获取等级

                Number equipHP = new Number(csvData["hp"]);
                Number equipSTR = new Number(csvData["str"]);
                int equipDEF = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["def"]);
                int equipSPEED = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["speed"]);
                int equipCRITICAL = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["cri"]);
                int equipCRITICAL_Damage = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["criDamage"]);
                int equipDODGE = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dodge"]);
                int equipDamageReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReduction"]);
                int equipDamageReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReflection"]);
                Number equipGoldRate = new Number(csvData["goldRate"]);
                Number equipMGDamage = new Number(csvData["mgDamage"]);//万分比
                int equipMGRate = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["mgRate"]);
                Number equipMP = new Number(csvData["mp"]);//万分比
                Number equipHPRegenPerTurn = new Number(csvData["hpRegenPerTurn"]);
                int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]);
                string equipName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(csvData["name"]);
                _heroController._slaveHand.initData(equipLevel, equipHP, equipSTR, equipDEF, equipSPEED, equipCRITICAL, equipCRITICAL_Damage, equipDODGE, equipDamageReduction, equipDamageReflection,
                equipGoldRate, equipMGDamage, equipMGRate, equipMP, equipHPRegenPerTurn, equipId, equipName);

                _heroController._slaveHand.handheldType = PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(csvData["type"]);
                break;
            }
        }
    }

    /// <summary>
    /// isSecondStone picks both the save slot and the controller field (_stone2 or _stone1).
    /// Calling it with true still attaches a component, so initHeroController calls it that way
    /// only when canEquipTwoStones is set.
    /// </summary>
    public void initStone(int heroHashcode, bool isSecondStone)
    {
        GDEEquipmentData equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipStone(heroHashcode,isSecondStone);
        SDStone stone = this.unit_model.gameObject.AddComponent<SDStone>();
        if (isSecondStone)
        {
            _heroController._stone2 = stone;
        }
        else
        {

            _heroController._stone1 = stone;
        }
        if (equipData == null || equipData.equipId == 0)//角色没有装备
        {
            if (isSecondStone)
            {
                _heroController._stone2.initDataEmpty();
            }
            else
            {
                _heroController._stone1.initDataEmpty();
            }
            return;
        }

        List<Dictionary<string, string>> mCVSList_Armor = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
        for (int i = 0; i < mCVSList_Armor.Count; i++)
        {
            Dictionary<string, string> csvData = mCVSList_Armor[i];
            // Unlike the other slots, this compares the raw cell text with equipId.ToString(), so
            // the cell must be written exactly as that decimal text, for example 7 for id 7.
            if (csvData["id"] == equipData.equipId.ToString())
            {
                int equipLevel = equipData.equipLv;//获取等级

                Number equipHP = new Number(csvData["hp"]);
                Number equipSTR = new Number(csvData["str"]);
                int equipDEF = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["def"]);
                int equipSPEED = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["speed"]);
                int equipCRITICAL = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["cri"]);
                int equipCRITICAL_Damage = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["criDamage"]);
                int equipDODGE = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dodge"]);
                int equipDamageReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReduction"]);
                int equipDamageReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReflection"]);
                Number equipGoldRate = new Number(csvData["goldRate"]);
                Number equipMGDamage = new Number(csvData["mgDamage"]);//万分比
                int equipMGRate = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["mgRate"]);
                Number equipMP = new Number(csvData["mp"]);//万分比
                Number equipHPRegenPerTurn = new Number(csvData["hpRegenPerTurn"]);
                int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]);
                string equipName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(csvData["name"]);
                if (isSecondStone)
                {
                    _heroController._stone2.initData(equipLevel, equipHP, equipSTR, equipDEF, equipSPEED, equipCRITICAL, equipCRITICAL_Damage, equipDODGE, equipDamageReduction, equipDamageReflection,
                    equipGoldRate, equipMGDamage, equipMGRate, equipMP, equipHPRegenPerTurn, equipId, equipName);

                    _heroController._stone2.stoneType = PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(csvData["type"]);
                }
                else
                {
                    _heroController._stone1.initData(equipLevel, equipHP, equipSTR, equipDEF, equipSPEED, equipCRITICAL, equipCRITICAL_Damage, equipDODGE, equipDamageReduction, equipDamageReflection,
                    equipGoldRate, equipMGDamage, equipMGRate, equipMP, equipHPRegenPerTurn, equipId, equipName);

                    _heroController._stone1.stoneType = PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(csvData["type"]);

                }
                break;
            }
        }
    }


    /// <summary>
    /// Finds the enemy's table row by exact id text, then adjusts hp, str and goldRate in a fixed
    /// order: early-level multipliers, growth past level 20, a chapter multiplier, flat boss or
    /// normal bonuses, game-type multipliers, and finally halving gold with a floor of 1. The
    /// additive and multiplicative steps are interleaved, so reordering them changes every result.
    /// </summary>
    public void initEnemy(int heroId)
    {
        unityId = heroId;
        // The SDEnemy component is attached before the table scan, so it exists even when no row
        // matches the id.
        SDEnemy enemy = gameObject.AddComponent<SDEnemy>();
        _enemyController._enemy = enemy;
        List<Dictionary<string, string>> mCVSList_Skill = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("enemy");
        for (int i = 0; i < mCVSList_Skill.Count; i++)
        {
            Dictionary<string, string> csvData = mCVSList_Skill[i];
            if (csvData["id"] == heroId.ToString())
            {
                // The head sprite path is built from the id; for example, id 12 loads
                // Sprites/EnemyHeadImage/enemy12. Resources.Load returns null when no such sprite
                // exists.
                spHeadImage = Resources.Load<Sprite>("Sprites/EnemyHeadImage/enemy" + heroId);
                // Enemies always run at unit level 1; difficulty comes only from the stat scaling
                // below.
                int characterLevel = 1;
                Number hp = new Number(csvData["hp"]);
                Number str = new Number(csvData["str"]);
                int def = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["def"]);
                int speed = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["speed"]);
                int cri = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["cri"]);
                int criDamage = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["criDamage"]);
                int dodge = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dodge"]);
                int dmgReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReduction"]);
                int dmgReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["dmgReflection"]);
                Number goldRate = new Number(csvData["goldRate"]);
                Number mgDamage = new Number(csvData["mgDamage"]);//万分比
                int mgRate = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["mgRate"]);
                Number mp = new Number(csvData["mp"]);//万分比
                Number hpRegenPerTurn = new Number(csvData["hpRegenPerTurn"]);
                int id = PersistentSingleton<SDDataManager>.Instance.getInteger(csvData["id"]);
                string name = csvData["name"];

                // Only the exact text BOSS in the class column makes a boss.
                isBoss = csvData["class"] == "BOSS" ? true : false;

                // The current stage comes from the game manager. difficultyLevelIdx groups stages
                // by hundreds with integer division: levels 1 to 100 give 0, 101 to 200 give 1,
                // and so on.
                int level = PersistentSingleton<SDGameManager>.Instance.currentLevel;
                int difficultyLevelIdx = ((level - 1) / 100);

                bool extendMode = false;
                // Every hundredth level (100, 200, ...) uses the larger boss bonuses below. Level
                // 100 still has difficultyLevelIdx 0, so those bonuses add nothing there.
                if (level % 100 == 0)
                {
                    extendMode = true;
                }
                //add progression growth
                int diffcultyRate = 5;//难度系数

                //10级以前
                if (level <= 10)
                {
                    // Levels of 10 and below, zero and negatives included, double hp and multiply
                    // str by 1.4. Levels 11 to 20 use 2.5 and 3 instead, and levels above 20 skip
                    // both.
                    hp *= (2f);
                    str *= (1.4f);
                }
                //20级以前
                else if (level <= 20)
                {
                    
                        hp *= (2.5f);
                        str *= (3f);
                    
                }
                
                // Above level 20, hp first gains (level - 20) and str half of that, both built as
                // Number from the decimal text; for example, level 45 adds 25 hp and 12.5 str.
                if (level>20)//hp str
                {
                    hp += new Number(string.Empty + (level - 20));
                    str += new Number(string.Empty + (level - 20)) * 0.5f;
                    // goldRate rises by (level - 20) / 50 of itself, so level 45 raises it by half
                    // and level 70 doubles it.
                    goldRate += goldRate * (float)(level - 20) / 50f;
                    //基础增幅
                    hp += hp * (float)((level - 20) / diffcultyRate) /3f;
                    // Both growth terms, this one and the hp line above, use integer division
                    // before the cast, so they step every 5 levels. Level 24 gives 0 and no
                    // growth; level 25 gives 1, raising hp by a third of itself and str by a
                    // sixth; level 30 gives 2.
                    str += str * (float)((level - 20) / diffcultyRate) /6f;

                    //add chapter growth factor

                    int indexPerChapter = level % 100;
                    // The chapter multiplier depends on difficultyLevelIdx. Index 0 only scales hp
                    // by 1.2. Indexes 1 to 4 pick between two factor pairs by whether the position
                    // within the hundred is above 20, and indexes 5 to 9 by whether it is above
                    // 40. Index 10 and above get no chapter factor.
                    if (difficultyLevelIdx == 0)
                    {
                        hp *= 1.2f;
                    }
                    else if (difficultyLevelIdx == 1)
                    {
                        // indexPerChapter is level % 100, so an exact hundredth level gives 0 and
                        // takes the else pair. Level 200 has index 1 and position 0, so hp ×8 and
                        // str ×6; level 150 has position 50 and uses ×5 and ×4.
                        if (indexPerChapter > 20)
                        {
                            hp *= 5;
                            str *= 4f;
                        }
                        else
                        {
                            hp *= 8;
                            str *= 6f;
                        }
                    }
                    else if (difficultyLevelIdx == 2)
                    {
                        if (indexPerChapter > 20)
                        {
                            hp *= 24f;
                            str *= 16f;
                        }
                        else {
                            hp *= 10f;
                            str *= 6f;
                        }
                    }
                    else if (difficultyLevelIdx == 3)
                    {
                        if (indexPerChapter>20)
                        {
                            hp *= 40f;
                            str *= 30f;
                        }
                        else {
                            hp *= 30;
                            str *=26f;
                        }
                    }
                    else if (difficultyLevelIdx == 4)
                    {
                        if (indexPerChapter > 20)
                        {
                            hp *= 60f;
                            str *= 50f;
                        }
                        else
                        {
                            hp *= 50f;
                            str *= 46f;
                        }
                    }
                    else if (difficultyLevelIdx == 5)
                    {
                        // From index 5 the cut-off moves to 40: level 530 (position 30) takes ×70
                        // and ×56, and level 550 takes ×90 and ×60.
                        if (indexPerChapter > 40)
                        {
                            hp *= 90;
                            str *= 60f;
                        }
                        else
                        {
                            hp *= 70f;
                            str *= 56f;
                        }
                    }
                    else if (difficultyLevelIdx == 6)
                    {
                        if (indexPerChapter > 40)
                        {
                            hp *= 140f;
                            str *= 80f;
                        }
                        else
                        {
                            hp *= 90f;
                            str *= 56f;
                        }
                    }
                    else if (difficultyLevelIdx == 7)
                    {
                        if (indexPerChapter > 40)
                        {
                            hp *= 250f;
                            str *= 180f;
                        }
                        else
                        {
                            hp *=200f;
                            str *= 130f;
                        }
                    }
                    else if (difficultyLevelIdx == 8)
                    {
                        if (indexPerChapter > 40)
                        {
                            hp *= 300f;
                            str *= 250f;
                        }
                        else
                        {
                            hp *= 280f ;
                            str *= 180f;
                        }
                    }
                    else if (difficultyLevelIdx == 9)
                    {
                        if (indexPerChapter > 40)
                        {
                            hp *= 500f;
                            str *= 350f;
                        }
                        else
                        {
                            hp *= 350f;
                            str *= 220f;
                        }
                    }
                }
                // Bosses and normal enemies make the same model call but get different flat
                // bonuses scaled by difficultyLevelIdx. At level 250 (index 2), a normal enemy
                // gains 260 hp, 60 str and 140 gold rate, and a boss not on a hundredth level
                // gains 800 hp, 74 str and 400 gold rate.
                if (isBoss)
                {
                    unit_character_model.initCharacterModelById(heroId, SDConstants.CharacterAnimType.Enemy, 0.6f);
                    if (extendMode)
                    {
                        // Bosses on a hundredth level get the largest bonuses; level 300 (index 2)
                        // adds 4000 hp, 84 str and 4000 gold rate.
                        hp += new Number(string.Empty+(2000 * difficultyLevelIdx));
                        str += new Number(string.Empty + (42 * difficultyLevelIdx));
                        goldRate += new Number(string.Empty + (2000 * difficultyLevelIdx));
                    }
                    else
                    {
                        hp += new Number(string.Empty + (400 * difficultyLevelIdx));
                        str += new Number(string.Empty + (37 * difficultyLevelIdx));
                        goldRate += new Number(string.Empty + (200 * difficultyLevelIdx));
                    }
                }
                else
                {
                    unit_character_model.initCharacterModelById(heroId, SDConstants.CharacterAnimType.Enemy, 0.6f);

                    hp += new Number(string.Empty + (130* difficultyLevelIdx));
                    str += new Number(string.Empty + (30 * difficultyLevelIdx));
                    goldRate += new Number(string.Empty + (70 * difficultyLevelIdx));
                }

                // Hut mode stacks on top of all the steps above. Gold first rises by (150 + level
                // * 10 - 20) / 50 of itself, so level 1 adds 2.8 times the rate. Then hp is
                // multiplied by 100 and str by 80, then by a further band factor chosen by level.
                if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut)
                {
                    int tempLevel= 150 + level * 10;
                    goldRate += goldRate * (float)(tempLevel- 20) / 50f;
                    hp *= 100f;
                    str *= 80f;
                    // Bands are checked in ascending order with strict less-than, so level 10
                    // falls in the second band, 30 to 49 share one band, and levels 120 and above
                    // get no band factor.
                    if (level < 10)
                    {
                        hp *= 30f;
                        str *= 20f;
                    }
                    else if (level < 20)
                    {
                        hp *= 80f;
                        str *= 40f;
                    }
                    else if (level < 30)
                    {
                        hp *= 320f;
                        str *= 280;
                    }
                    else if (level < 50)
                    {
                        hp *= 490;
                        str *= 350f;
                    }
                    else if (level < 70)
                    {
                        hp *= 700f;
                        str *= 520;
                    }
                    else if (level <80)
                    {
                        hp *= 800;
                        str *=630;
                    }
                    else if (level < 120)
                    {
                        hp *= 1000;
                        str *= 860f;
                    }
                }

                // Mountain mode has the same structure as Hut with base 350, so level 1 adds 6.8
                // times the gold rate. The base multipliers are hp ×300 and str ×200, and the band
                // factors differ.
                if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain)
                {
                    int tempLevel = 350 + level * 10;
                    goldRate += goldRate * (float)(tempLevel - 20) / 50f;
                    hp *= 300f;
                    str *= 200f;
                    if (level < 10)
                    {
                        hp *= 30f;
                        str *= 20f;
                    }
                    else if (level < 20)
                    {
                        hp *= 80f;
                        str *= 40f;
                    }
                    else if (level < 30)
                    {
                        hp *= 220f;
                        str *= 180;
                    }
                    else if (level < 50)
                    {
                        hp *= 350;
                        str *= 490f;
                    }
                    else if (level < 70)
                    {
                        hp *= 560f;
                        str *= 520;
                    }
                    else if (level < 80)
                    {
                        hp *= 680;
                        str *= 530;
                    }
                    else if (level < 120)
                    {
                        hp *= 1000;
                        str *= 860f;
                    }
                }

                // Gold is halved with a floor of 1: a rate of 10 becomes 5, while 1.5 would halve
                // to 0.75 and is raised to 1.
                goldRate = goldRate * 0.5f > new Number("1") ? goldRate * 0.5f : new Number("1");
                    // Only hp, str and goldRate are scaled; every other stat is passed exactly as
                    // the table row holds it.
                    _enemyController._enemy.initData(characterLevel, hp, str, def, speed, cri, criDamage, dodge, dmgReduction, dmgReflection,
                goldRate, mgDamage, mgRate, mp, hpRegenPerTurn, id, name);


                // The raw dropItems text goes to the controller, which IEDie later asks to show
                // drops.
                _enemyController.dropItemStr = csvData["dropItems"];//设置掉落信息
                break;
            }
        }
    }
    public void setPoisonDamage(Number dmg)
    {
        this.poisonDamagePerTurn = dmg;
    }

    public Number getPoisonDamage()
    {
        return this.poisonDamagePerTurn;
    }

    /// <summary>
    /// All the accessors below follow this pattern: the hero type reads or writes _heroController,
    /// and any other type uses _enemyController, so Awake must have fetched the matching
    /// controller.
    /// </summary>
    public int getUnitLEVEL()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.LEVEL;
        }
        else
        {
            return _enemyController.LEVEL;
        }
    }

    public Number getUnitHP()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.HP;
        }
        else
        {
            return _enemyController.HP;
        }
    }

    public Number getUnitSTR()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.STR;
        }
        else
        {
            return _enemyController.STR;
        }
    }

    public void setUnitSTR(Number str)
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            _heroController.STR = str;
        }
        else
        {
            _enemyController.STR = str;
        }
    }

    public int getUnitDEF()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.DEF;
        }
        else
        {
            return _enemyController.DEF;
        }
    }

    public void setUnitDEF(int def)
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            _heroController.DEF = def;
        }
        else
        {
            _enemyController.DEF = def;
        }
    }

    public void setUnitHpRegen(Number hpRegen)
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            _heroController.HPRegenPerTurn = hpRegen;
        }
        else
        {
            _enemyController.HPRegenPerTurn = hpRegen;
        }
    }

    /// <summary>
    /// Enemies have no MP regen, so this call does nothing for them; likewise getUnitMPRegenPerTurn
    /// returns zero for enemies.
    /// </summary>
    public void setUnitMpRegen(Number mpRegen)
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            _heroController.MPRegenPerTurn = mpRegen;
        }
    }



    public int getUnitCRI()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.CRI;
        }
        else
        {
            return _enemyController.CRI;
        }
    }

    public int getUnitCRIDmg()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.CRIDmg;
        }
        else
        {
            return _enemyController.CRIDmg;
        }
    }

    public int getUnitDODGE()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.DODGE;
        }
        else
        {
            return _enemyController.DODGE;
        }
    }

    public int getUnitDmgReduction()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.DmgReduction;
        }
        else
        {
            return _enemyController.DmgReduction;
        }
    }

    public int getUnitDmgReflection()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.DmgReflection;
        }
        else
        {
            return _enemyController.DmgReflection;
        }
    }

    public Number getUnitGoldRate()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.GoldRate;
        }
        else
        {
            return _enemyController.GoldRate;
        }
    }

    public Number getUnitMGDamage()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.MGDamage;
        }
        else
        {
            return _enemyController.MGDamage;
        }
    }

    public void setUnitMGDamage(Number mgDamage)
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            _heroController.MGDamage = mgDamage;
        }
        else
        {
            _enemyController.MGDamage = mgDamage;
        }
    }

    public Number getUnitMP()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.MP;
        }
        else
        {
            return _enemyController.MP;
        }
    }

    public int getUnitMGRate()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.MGRate;
        }
        else
        {
            return _enemyController.MGRate;
        }
    }

    public Number getUnitHPRegenPerTurn()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.HPRegenPerTurn;
        }
        else
        {
            return _enemyController.HPRegenPerTurn;
        }
    }

    public Number getUnitMPRegenPerTurn()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.MPRegenPerTurn;
        }
        return Number.Zero;
    }

    public int getUnitID()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.ID;
        }
        else
        {
            return _enemyController.ID;
        }
    }

    public string getUnitName()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.Name;
        }
        else
        {
            return _enemyController.Name;
        }
    }

    public int getUnitSpeed()
    {
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            return _heroController.SPEED;
        }
        else
        {
            return _enemyController.SPEED;
        }
    }

    public bool getUnitIsFacingRight()
    {
        return this.isFacingRight;
    }

    /// <summary>
    /// Starts IEDie. The unit stays in the scene, and the coroutine takes about 0.9 s for a hero
    /// and 1.9 s for an enemy.
    /// </summary>
    public void playDieAnimation()
    {
        StartCoroutine(IEDie());
    }


    public void playMoveTowardAnimation(Vector3 targetPos)
    {
        StartCoroutine(IEplayMoveTowardAnimation(targetPos));
    }

    /// <summary>
    /// Fades the model's CanvasGroup out, jumps to 0.5 world units short of targetPos on the side
    /// the unit faces, and fades back in, so the unit appears to teleport. targetPos is a world
    /// position, while the move back uses a local one.
    /// </summary>
    public IEnumerator IEplayMoveTowardAnimation(Vector3 targetPos)
    {
        unit_model.GetComponent<CanvasGroup>().DOFade(0, moveTime * 0.5f);
        yield return new WaitForSeconds(moveTime * 0.5f);
        if (this.isFacingRight)
        {
            // Facing right means the model stops to the left of the target; facing left means it
            // stops to the right.
            unit_model.position = targetPos - new Vector3(moveDistance, 0, 0); ;
        }
        else
        {
            unit_model.position = targetPos + new Vector3(moveDistance, 0, 0);
        }
        unit_model.GetComponent<CanvasGroup>().DOFade(1f, moveTime * 0.5f);
        yield return new WaitForSeconds(moveTime * 0.5f);

    }

    public void playMoveBackAnimation()
    {
        StartCoroutine(IEplayMoveBackAnimation());
    }

    /// <summary>
    /// The return uses the local position captured at init, so it lands exactly there even if the
    /// parent has moved.
    /// </summary>
    public IEnumerator IEplayMoveBackAnimation()
    {
        unit_model.GetComponent<CanvasGroup>().DOFade(0f, moveTime* 0.5f);
        yield return new WaitForSeconds(moveTime * 0.5f);
        unit_model.localPosition = modelOriginLocalPos;
        unit_model.GetComponent<CanvasGroup>().DOFade(1f, moveTime * 0.5f);
        yield return new WaitForSeconds(moveTime * 0.5f);

    }

    public void playBulletCastAnimation(Transform bullet, Vector3 startPos, Vector3 targetPos)
    {
        StartCoroutine(IEplayBulletCastAnimation(bullet, startPos, targetPos));

    }

    /// <summary>
    /// The caller owns the bullet transform, which needs a CanvasGroup. It is left faded out at the
    /// target; it is not destroyed or moved back.
    /// </summary>
    public IEnumerator IEplayBulletCastAnimation(Transform bullet, Vector3 startPos, Vector3 targetPos)
    {
        bullet.position = startPos + new Vector3(bulletOffsetX, -bulletOffsetY, 0);
        // The slope angle from getRotationBetweenAAndB tilts the projectile toward the target
        // before it appears.
        bullet.localEulerAngles = new Vector3(0, 0, getRotationBetweenAAndB(startPos, targetPos));
        bullet.GetComponent<CanvasGroup>().DOFade(1, bulletTime * 0.5f);
        bullet.localScale = new Vector3(0.5f, 0.5f, 1);
        yield return new WaitForSeconds(bulletTime * 0.5f);
        // The move and the grow from half to full scale run together over bulletTime.
        bullet.DOMove(targetPos + new Vector3(0, -bulletOffsetY, 0), bulletTime);
        bullet.DOScale(Vector3.one, bulletTime);
        yield return new WaitForSeconds(bulletTime);
        bullet.GetComponent<CanvasGroup>().DOFade(0, bulletTime * 0.5f);
        yield return new WaitForSeconds(bulletTime * 0.5f);


    }


    /// <summary>
    /// Returns atan(dy/dx) in degrees, so results lie between -90 and 90. A target at dx 1, dy 1
    /// gives 45, and dx -1, dy -1 also gives 45. A zero dx with a non-zero dy divides to an
    /// infinity and gives ±90, and equal points give NaN.
    /// </summary>
    public float getRotationBetweenAAndB(Vector3 A, Vector3 B)
    {
        float dx = B.x - A.x;//两个物体X方向上面的距离
        float dy = B.y - A.y;//两个物体Y方向上面的距离

        float angle = Mathf.Rad2Deg * Mathf.Atan(dy / dx);//弧度转角度
        return angle;
    }

	/// <summary>
	/// Death runs in stages. First it updates the battle lists and hides the status display, then
	/// waits 0.7 s and plays the die animation. For enemies it shows gold and drops and waits 1 s,
	/// then fades the unit out. It then settles win or loss and records kills, and after 0.2 s it
	/// hides the hp bar.
	/// </summary>
	public IEnumerator IEDie()
    {
        bool showNextActonUnitFlag = false;
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            // Removal comes first so that checkBattleSuccess and checkGameLose see the unit as
            // gone.
            _battleManager.remainingHeroUnits.Remove(this);
            this.hideAllState();
            this.hideStatusAndShadow();

        }
        else
        {
            _battleManager.remainingEnermyUnits.Remove(this);
            // The tag is cleared as soon as the enemy dies, before any wait.
            this.gameObject.tag = "Untagged";
            // Victory is decided here, before any wait, but BattleSuccess is only called at the
            // end; hero deaths compute their flag later, after the animations.
            showNextActonUnitFlag = _battleManager.checkBattleSuccess();
            this.hideStatusAndShadow();
        }
        yield return new WaitForSeconds(DAMAGE_ANIM_TIME);

        Debug.Log(transform.name + "die.");
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
            unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_DIE, false);
            
        }
        else
        {
            // The model's flags are set before the die animation call, and a boss death also
            // shakes the camera and starts the white fade effect.
            unit_character_model._currentCharacterModel.isEnemy = true;
            if (isBoss)
            {
                unit_character_model._currentCharacterModel.isBoss = true;
                _battleManager.gameManager._cameraShake.shake();
                _battleManager.gameManager.showWhiteFadeOutEffect();
            }
            unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_DIE, false);
        }


        //showGold
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {
        }
        else
        {
       
            // goldRatio turns a percentage into a factor, so 20 gives 1.2. With a unit rate of 5,
            // getGoldPerc 20 and doubleCoin 2, the payout is 5 × 1.2 × 2 = 12 times
            // SDConstants.goldRatio and the game manager's goldRate.
            float goldRatio = 1f + PersistentSingleton<SDDataManager>.Instance.getGoldPerc() / 100f;
            int doubleCoin = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();
            Number goldNum = this.getUnitGoldRate() * SDConstants.goldRatio * PersistentSingleton<SDGameManager>.Instance.goldRate *goldRatio*doubleCoin;
            _goldController.showGold(goldNum);


            if (isBoss)
            {
                _enemyController.showDropItems();
            }
            else
            {
                _enemyController.showDropItem();
            }


            // Only enemies wait here, which gives the gold and drop display time before the fade
            // starts.
            yield return new WaitForSeconds(GOLD_ANIM_TIME);
        }

        if (_battleUnitType == SDConstants.CharacterType.hero)
        {

        }
        else
        {
            //death fade out
            this.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
        }
        if (_battleUnitType == SDConstants.CharacterType.hero)
        {         
            // Hero deaths check for defeat only now, after the 0.7 s wait. checkHeroesStatus runs
            // whether or not the game is lost.
            showNextActonUnitFlag = _battleManager.checkGameLose();
            _battleManager.gameManager.checkHeroesStatus();
            if (!showNextActonUnitFlag)
            {
                Debug.Log("hero die not lose");
            }
            else
            {
                Debug.Log("hero die game lose");
            }
           
        }
        else
        {
            // Every enemy counts toward the per-id kill tally; bosses also add to killBoss and the
            // per-level boss count, and the others add to killEnemy.
            PersistentSingleton<SDDataManager>.Instance.addTargetkilledMonsterNum(unityId);
            if (isBoss)
            {
                PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("killBoss", 1);
                PersistentSingleton<SDDataManager>.Instance.addTargetkilledBossNum(PersistentSingleton<SDGameManager>.Instance.currentLevel);
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("killEnemy", 1);
            }
            //统计击杀怪物


            if (!showNextActonUnitFlag)
            {
                Debug.Log("showNextActionUnit: enemy die not success" );
            }
            else
            {
                // Only the enemy whose removal made checkBattleSuccess true at the start of its
                // death calls BattleSuccess.
                _battleManager.BattleSuccess();
            }


        }

        yield return new WaitForSeconds(0.2f);

        // The hp bar is hidden last, and revive turns it back on.
        _hpController.gameObject.SetActive(false);

    }

    public void showDead()
    {
        if (unit_die)
        {
            unit_die.gameObject.SetActive(true);
        }
    }

    public void hideDead()
    {
        if (unit_die)
        {
            unit_die.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes IEDie for heroes. It shows the status display again, adds hp and mp only when they
    /// are non-zero, re-enables the hp bar, adds the unit back to remainingHeroUnits and returns
    /// the model to idle. The list add is unconditional, so calling this on a unit that is still in
    /// the list puts it there twice.
    /// </summary>
    public void revive(Number hpRecoverVal, Number mpRecoverVal)
    {
        this.hideDead();
        this.showStatusAndShadow();
        this.isDead = false;
        if (hpRecoverVal != Number.Zero)
        {
            _hpController.addHp(hpRecoverVal);
        }
        if (mpRecoverVal != Number.Zero)
        {
            _mpController.addMp(mpRecoverVal);
        }

        _hpController.gameObject.SetActive(true);
        _battleManager.remainingHeroUnits.Add(this);
        _battleManager.gameManager.checkHeroesStatus();
        unit_character_model._currentCharacterModel._isDead = false;
        // The model's dead flag is cleared and its replacement images are re-enabled before the
        // looping idle animation starts.
        unit_character_model._currentCharacterModel.setReplaceImgsState(true);
        unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
    }



    /// <summary>
    /// Status markers are single characters appended to actionUnitStatusText. Each show method
    /// checks Contains first, so repeated calls add a marker only once, and each hide method
    /// removes every occurrence with Replace.
    /// </summary>
    public void showShield()
    {
        if (unit_shield)
        {
            unit_shield.gameObject.SetActive(true);
        }

        if (!actionUnitStatusText.text.Contains("③"))
        {
            actionUnitStatusText.text += ("③");
        }
    }

    /// <summary>
    /// This also resets the defense state, but only checkDefenseState restores DEF.
    /// </summary>
    public void hideShield()
    {
        this._currentDefenseState = SDConstants.DefenseType.None;
        if (unit_shield)
        {
            unit_shield.gameObject.SetActive(false);
        }

        if (actionUnitStatusText.text.Contains("③"))
        {
            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("③", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }
    }

    /// <summary>
    /// A counter of 2 lasts two checkStates calls: 2 to 1 does nothing, and 1 to 0 removes the
    /// shield and writes originalDEF back.
    /// </summary>
    public void checkDefenseState()
    {
        if (this.defenseStateLastTimes > 0)
        {
            this.defenseStateLastTimes--;
            if (this.defenseStateLastTimes == 0)
            {
                this.hideShield();
                this.setUnitDEF(this.originalDEF);
            }

        }
    }

    //中毒
    public void showUnhealthState()
    {



        // Adds the poison marker only while the state is Poisoning, so set _currentHealthState
        // before calling.
        if (this._currentHealthState == SDConstants.HealthType.Poisoning && !actionUnitStatusText.text.Contains("⑤"))
        {
            actionUnitStatusText.text += "⑤";
        }


    }

    //失明
    public void showBlindState()
    {
        // Like poison, the blind marker appears only when _currentBlindState is already Blind.
        if (this._currentBlindState == SDConstants.BlindType.Blind && !actionUnitStatusText.text.Contains("ぁ"))
        {
            actionUnitStatusText.text += "ぁ";
        }
    }

    public void hideUnhealthState()
    {


        // The marker is removed only while the state is still Poisoning, and the state is reset to
        // Normal afterwards. If the state was changed elsewhere first, the marker stays in the
        // text.
        if (this._currentHealthState == SDConstants.HealthType.Poisoning && actionUnitStatusText.text.Contains("⑤"))
        {
            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("⑤", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }

        this._currentHealthState = SDConstants.HealthType.Normal;
    }

    public void hideBlindState()
    {
        // Same rule as hideUnhealthState: strip the marker while the state is still Blind, then
        // reset it to None.
        if (this._currentBlindState == SDConstants.BlindType.Blind && actionUnitStatusText.text.Contains("ぁ"))
        {

            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("ぁ", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }

        this._currentBlindState = SDConstants.BlindType.None;
    }

    public void checkHealthState()
    {
        // The damage is dealt before the decrement, so a counter of 3 applies poison on three
        // checks in a row and clears on the third. After that, the per-turn damage is set to zero.
        if (this.healthStateLastTimes > 0)
        {
            // The poison hurts once a turn while it lasts.
            _hpController.getExtraDamaged(getPoisonDamage(), true);
            this.healthStateLastTimes--;

            if (this.healthStateLastTimes == 0)
            {
                //当中毒失效
                this.hideUnhealthState();
                // Setting the damage to zero after expiry means a later poison must set a new
                // value through setPoisonDamage.
                this.setPoisonDamage(Number.Zero);

            }
        }
    }

    public void checkBlindState()
    {
        if (this.blindStateLastTimes > 0)
        {
            this.blindStateLastTimes--;

            if (this.blindStateLastTimes == 0)
            {
                //当失明失效
                this.hideBlindState();
                // Blindness expiring also returns blindDegree to 0 alongside the state.
                this.blindDegree = 0;


            }
        }
    }



    /// <summary>
    /// Adds HP regen on every call whenever the unit's rate is non-zero; checkStates does not call
    /// this.
    /// </summary>
    public void checkHpRegenStates()
    {
        Number hpRegenPerTurn = this.getUnitHPRegenPerTurn();
        if (hpRegenPerTurn != Number.Zero)
        {
            _hpController.addHp(hpRegenPerTurn);
        }
    }



    /// <summary>
    /// For enemies, getUnitMPRegenPerTurn returns zero, so this never adds MP to them.
    /// </summary>
    public void checkMpRegenStates()
    {
        Number mpRegenPerTurn = this.getUnitMPRegenPerTurn();
        if (mpRegenPerTurn != Number.Zero)
        {
            _mpController.addMp(mpRegenPerTurn);
        }
    }
    //showRageState

    public void showRageState()
    {
        // Unlike poison and blind, the rage, hp-add, mp-add and hide markers are added without
        // checking the enum state.
        if (!actionUnitStatusText.text.Contains("⑥"))
        {
            actionUnitStatusText.text += "⑥";
        }

    }

    /// <summary>
    /// Strips the marker whatever the state and resets rage; only checkRageState restores STR and
    /// MGDamage.
    /// </summary>
    public void hideRageState()
    {
        if (actionUnitStatusText.text.Contains("⑥"))
        {

            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("⑥", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }

        this._currentRageState = SDConstants.RageType.None;
    }

    public void showTauntState()
    {
        // Taunt shows a particle effect instead of a text marker, so the object needs a
        // ParticleSystem.
        if (unit_taunt)
        {
            unit_taunt.gameObject.SetActive(true);
            unit_taunt.GetComponent<ParticleSystem>().Play();
        }

    }

    public void hideTauntState()
    {
        if (unit_taunt)
        {
            unit_taunt.gameObject.SetActive(false);
        }

        this._currentTauntState = SDConstants.TauntType.None;
    }

    public void showHpAddState()
    {
        if (!actionUnitStatusText.text.Contains("⑧"))
        {
            actionUnitStatusText.text += "⑧";
        }

    }

    public void hideHpAddState()
    {
        if (actionUnitStatusText.text.Contains("⑧"))
        {

            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("⑧", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }

        this._currentHpAddState = SDConstants.HpAddType.None;
    }



    public void showMpAddState()
    {
        if (!actionUnitStatusText.text.Contains("⑨"))
        {
            actionUnitStatusText.text += "⑨";
        }

    }

    public void hideMpAddState()
    {
        if (actionUnitStatusText.text.Contains("⑨"))
        {

            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("⑨", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }

        this._currentMpAddState = SDConstants.MpAddType.None;
    }

    /// <summary>
    /// When rage reaches zero, both STR and MGDamage go back to their captured values in the same
    /// call.
    /// </summary>
    public void checkRageState()
    {
        if (this.rageStateLastTimes > 0)
        {
            this.rageStateLastTimes--;

            if (this.rageStateLastTimes == 0)
            {
                //当狂暴失效
                this.hideRageState();
                this.setUnitSTR(this.originalSTR);
                this.setUnitMGDamage(this.originalMgDamage);
            }
        }
    }

    public void checkTauntState()
    {
        if (this.tauntStateLastTimes > 0)
        {
            this.tauntStateLastTimes--;

            if (this.tauntStateLastTimes == 0)
            {
                //当嘲讽失效
                this.hideTauntState();

            }
        }
    }

    /// <summary>
    /// When this expires, originalHpRegen, captured at hero init, is written back as the regen
    /// rate.
    /// </summary>
    public void checkHpAddState()
    {
        if (this.hpAddStateLastTimes > 0)
        {
            this.hpAddStateLastTimes--;

            if (this.hpAddStateLastTimes == 0)
            {
                //当生命提升失效
                this.hideHpAddState();
                this.setUnitHpRegen(this.originalHpRegen);
            }
        }
    }

    public void checkMpAddState()
    {
        if (this.mpAddStateLastTimes > 0)
        {
            this.mpAddStateLastTimes--;

            if (this.mpAddStateLastTimes == 0)
            {
                //当魔法恢复失效
                this.hideMpAddState();
                // Expiry sets MP regen to zero, not to a saved rate.
                this.setUnitMpRegen(Number.Zero);
            }
        }
    }

    public void showHideState()
    {
        if (!actionUnitStatusText.text.Contains("⑦"))
        {
            actionUnitStatusText.text += "⑦";
        }

    }

    public void hideHideState()
    {
        if (actionUnitStatusText.text.Contains("⑦"))
        {

            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("⑦", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }

        this._currentHideState = SDConstants.HideType.None;

        // Leaving the hide state makes the unit a valid target again by clearing
        // isInvisibleToEnemy.
        this.isInvisibleToEnemy = false;
    }

    public void checkHideState()
    {
        if (this.hideStateLastTimes > 0)
        {
            this.hideStateLastTimes--;

            if (this.hideStateLastTimes == 0)
            {
                //当隐匿失效
                this.hideHideState();


            }
        }
    }


    //showSleepState
    public void showSleepState()
    {
        if (unit_sleep)
        {
            unit_sleep.gameObject.SetActive(true);
            Text timesLeftText = unit_sleep.GetComponentInChildren<Text>();
            // The remaining-turn label is translated text followed by the counter, so set
            // sleepStateLastTimes before calling.
            timesLeftText.text = SDGameManager.T("SleepTimesLeft") + this.sleepStateLastTimes.ToString();

        }

        if (!actionUnitStatusText.text.Contains("④"))
        {
            actionUnitStatusText.text += "④";
        }

    }

    public void hideSleepState()
    {
        if (unit_sleep)
        {
            unit_sleep.gameObject.SetActive(false);
        }

        if (actionUnitStatusText.text.Contains("④"))
        {
            string currentStateText = actionUnitStatusText.text;
            currentStateText = currentStateText.Replace("④", string.Empty);
            actionUnitStatusText.text = currentStateText;
        }
        this._currentSleepState = SDConstants.SleepType.None;
    }


    public void checkSleepState()
    {
        // Refreshes the label on each tick before checking expiry. unit_sleep must exist whenever
        // the counter is positive, because it is used here without a null check.
        if (this.sleepStateLastTimes > 0)
        {
            this.sleepStateLastTimes--;
            Text timesLeftText = unit_sleep.GetComponentInChildren<Text>();
            timesLeftText.text = SDGameManager.T("SleepTimesLeft") + this.sleepStateLastTimes.ToString();

            if (this.sleepStateLastTimes == 0)
            {
                //当睡眠失效
                this.hideSleepState();

            }
        }
    }

    /// <summary>
    /// One status tick per call, in this order: sleep, poison damage, defense, blind, rage, taunt,
    /// hp-add, hide and mp-add; regen is not included. Poison can deal its last damage in the same
    /// call in which other states expire.
    /// </summary>
    public void checkStates()
    {
        checkSleepState();
        checkHealthState();
        checkDefenseState();
		checkBlindState ();
        checkRageState();
        checkTauntState();
        checkHpAddState();
        checkHideState();
        checkMpAddState();
    }


    //净化生命值和魔法值
    public void PurifyStates()
    {
        // Zeroes each counter before hiding, so the next checkStates skips these states.
        // hideUnhealthState still sees Poisoning at that point, so it strips the marker.
        // poisonDamagePerTurn keeps its value.
        this.healthStateLastTimes = 0;
        this.hideUnhealthState();

        this.sleepStateLastTimes = 0;
        this.hideSleepState();
    }


    //增加职业技能
    public void addSkillByCareerType(int careerType, int level)
    {
        // The level parameter receives the star count from initHero. Each career gets its first
        // skill at once and its second and third at the SKILL2 and SKILL3 star thresholds, in list
        // order. A career outside these nine adds nothing, so the action panel gets no skills.
        SDConstants.CareerType ctype = (SDConstants.CareerType)careerType;
        if (ctype == SDConstants.CareerType.Knight)
        {
            skills.Add("Taunt");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Block");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Slash");
            }

        }
        else if (ctype == SDConstants.CareerType.Mage)
        {
            skills.Add("Fireball");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Storm");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("EnergyBlast");
            }
        }
        else if (ctype == SDConstants.CareerType.Priest)
        {
            skills.Add("Heal");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Purify");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("GroupHeal");
            }
        }
        else if (ctype == SDConstants.CareerType.Archer)
        {
            skills.Add("AOEArrow");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Shoot");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("FireArrow");
            }
        }
        else if (ctype == SDConstants.CareerType.Paladin)
        {
            skills.Add("Bless");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Shield");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Punish");
            }
        }
        else if (ctype == SDConstants.CareerType.Thief)
        {
            skills.Add("Sneak");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Hide");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Poison");
            }
        }
        else if (ctype == SDConstants.CareerType.Tramp)
        {
            skills.Add("Drunk");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Duel");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Bullshit");
            }
        }
        else if (ctype == SDConstants.CareerType.Elf)
        {
            skills.Add("Protect");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Cure");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Sleep");
            }
        }
        else if (ctype == SDConstants.CareerType.Angel)
        {
            skills.Add("HeavenSword");

            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Immortality");
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add("Revive");
            }
        }
    }

    /// <summary>
    /// Mirrors isOptionTarget onto the option marker and does nothing when that marker is missing.
    /// </summary>
    public void setOptionSignState()
    {
        if (optionSign != null && optionSign.gameObject != null)
        {
            optionSign.gameObject.SetActive(isOptionTarget);
        }
    }

    /// <summary>
    /// Called on hero death; it clears the markers and resets the states it covers but restores no
    /// stat.
    /// </summary>
    public void hideAllState()
    {
        hideDead();
        hideShield();
        hideUnhealthState();
        hideRageState();
        hideHpAddState();
        hideMpAddState();
        hideHideState();
        hideSleepState();
    }

    public void hideStatusAndShadow()
    {
        // Wipes every marker at once, including any a hide method did not cover.
        actionUnitStatusText.text = string.Empty;
        statusPanel.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
        // The status panel fades over 0.2 s, while the shadow waits 0.6 s and then fades over 0.3
        // s, so it stays visible through the start of the death.
        shadowImg.GetComponent<Image>().DOFade(0f, 0.3f).SetDelay(0.6f);

        if (lightBg!=null)
        {//主角光影效果
            lightBg.gameObject.SetActive(false);
        }
        if (unit_taunt !=null)
        {

            unit_taunt.gameObject.SetActive(false);
        }
        // Taunt is switched off immediately here, not through checkTauntState.
        this._currentTauntState = SDConstants.TauntType.None;

    }

    /// <summary>
    /// Reverses hideStatusAndShadow, fading the panel and shadow back in over 0.2 s.
    /// </summary>
    public void showStatusAndShadow()
    {
        this.statusPanel.gameObject.SetActive(true);
        statusPanel.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
        shadowImg.GetComponent<Image>().DOFade(1f, 0.2f);
        // The light background shows only at unit level 5 and is turned off at every other level.
        if (getUnitLEVEL() == 5)
        {//主角光影效果
            if (lightBg != null)
            {
                lightBg.gameObject.SetActive(true);

            }
        }else if(lightBg != null)
        {
            lightBg.gameObject.SetActive(false);
        }

    
    }


    /// <summary>
    /// Hero-only: looks up the hero id from unityHashcode and, for five specific ids, places the
    /// label at a height set for that id minus 50; the first listed id ends at y 10. Any other id
    /// keeps the label where it is. The text comes from _heroController.Name.
    /// </summary>
    public void showName()
    {
        if (nameText != null)
        {
            int k = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(unityHashcode);

            Debug.Log("show name:" + k + "&" + unityHashcode);


            float delta = 50f;
            if (k == 10000001)
            {
                nameText.transform.localPosition = new Vector3(0, 60f - delta, 0);
            }
            else if (k == 10000002)
            {
                nameText.transform.localPosition = new Vector3(0, 54f - delta, 0);
            }
            else if (k == 10000003)
            {
                nameText.transform.localPosition = new Vector3(0, 94.2f - delta, 0);
            }
            else if (k == 10000004)
            {
                nameText.transform.localPosition = new Vector3(0, 76.5f - delta, 0);
            }
            else if (k == 10000005)
            {
                nameText.transform.localPosition = new Vector3(0, 92.9f - delta, 0);
            }
            nameText.text = string.Empty + _heroController.Name;
        }

    }

    public void hideName()
    {
        if (nameText != null)
        {
            // Empties the label without moving it.
            nameText.text = string.Empty;
        }
    }
}
