/*
 * Drives the star-up screen for one owned hero. A hero is picked from a separate selection panel,
 * and chooseKnightToTrain loads it, with readHeroData filling two SDHero snapshots: one at the
 * current star count and one at the next. Those snapshots feed the stat comparison, the next-star
 * skills and the badge material needed for the upgrade. startTrainBtnTapped then checks the stored
 * badge counts, spends them, raises the hero's star upgrade count, shows a before/after popup and
 * reloads the hero. traiKnightHashcode, itemLevel and the badge fields are shared state written on
 * load and read when training starts, so a hero must be loaded first.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTStarUpPanel : MonoBehaviour 
{
    /// <summary>
    /// Hashcode of the hero being upgraded. Zero means no hero is chosen, and startTrainBtnTapped
    /// answers that with a "select a hero" popup.
    /// </summary>
    public int traiKnightHashcode;

    public Transform emptyKnightPanel;
    public Transform trainKnightPanel;

    public CharacterModelController itemImg;

    public Image frameImg;
    public Image careerImg;

    public Text levelText;
    public Text nameText;

    public Text hintText;

    /// <summary>
    /// Current star count of the loaded hero, used for the five-star limit and for the level cap
    /// shown and checked.
    /// </summary>
    public int itemLevel = 0;

    public Image blockImg;

    /// <summary>
    /// Stat snapshots at the current and the next star count. They are created in Start and
    /// refilled by readHeroData on every load.
    /// </summary>
    private SDHero originTrainHero;
    private SDHero afterTrainHero;

    /// <summary>
    /// Fight force before and after the upgrade count is raised, shown as the last row of the
    /// training popup.
    /// </summary>
    private Number originPower = Number.Zero;
    private Number afterTrainPower = Number.Zero;

    public Transform fire1;
    public Transform fire2;

    public Transform heroesSelectPanel;
    public Transform knightStarUpPanel;

    public SDSkillPanelController skillPanelController;

    /// <summary>
    /// Skill names for the next star count, rebuilt on each load by addSkillByCareerType and handed
    /// to the skill panel.
    /// </summary>
    public List<string> skills;

    const string emptyImagePath = "Sprites/empty";

    public Text newSkill2;
    public Text newSkill3;

    /// <summary>
    /// The snapshots must exist before readHeroData runs, since it only calls initHeroData on them.
    /// </summary>
    void Start()
    {
        originTrainHero = new SDHero();
        afterTrainHero = new SDHero();
    }

    /// <summary>
    /// Returns the panel to its empty state. Clearing traiKnightHashcode makes a start attempt ask
    /// for a hero until one is loaded again.
    /// </summary>
    public void initStarUpPanel()
    {
        blockImg.gameObject.SetActive(false);

        traiKnightHashcode = 0;

        trainKnightPanel.gameObject.SetActive(false);
        emptyKnightPanel.gameObject.SetActive(true);
        knightStarUpPanel.gameObject.SetActive(false);

        hintText.gameObject.SetActive(true);

        fire1.gameObject.SetActive(true);
        fire2.gameObject.SetActive(true);
    }

    public Text hp1;
    public Text hp2;

    public Text mp1;
    public Text mp2;

    public Text atk1;
    public Text atk2;

    public Text mgDmg1;
    public Text mgDmg2;

    /// <summary>
    /// Badge material for the next upgrade, filled by setupBadgeByCurrStarNum and compared in
    /// startTrainBtnTapped.
    /// </summary>
    public int badgeId;
    public Image badgeImg;
    public Text badgeName;
    public int badgeReqNum;
    public Text badgeReqNumText;
    public int badgeOwnNum;
    public Text badgeOwnNumText;

    /// <summary>
    /// Picks the badge id and count needed to go past starNum. For example, starNum 3 gives id
    /// 10023 with 150 required, while starNum 1 or any value outside 2 to 4 keeps the default of
    /// 20.
    /// </summary>
    public void setupBadgeByCurrStarNum(int starNum)
    {
        badgeId = 10020 + starNum;

        badgeReqNum = 20;
        if (starNum == 2)
            badgeReqNum = 80;
        if (starNum == 3)
            badgeReqNum = 150;
        if (starNum == 4)
            badgeReqNum = 300;

        // Linear search of the material sheet by id. If no row matches, the image and texts stay
        // as they were and badgeOwnNum keeps its previous value, which is what startTrainBtnTapped
        // compares.
        var materialSheet = PersistentSingleton<SDDataManager>.Instance.
                                  ReadFromCSV("material");

        for (int i = 0; i < materialSheet.Count; i++)
        {
            var sheetContent = materialSheet[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(sheetContent["id"]) == badgeId)
            {
                badgeImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material"+badgeId);
                badgeOwnNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(badgeId);
                badgeReqNumText.text = "X"+badgeReqNum;
                // The owned count goes into a localized template, coloured by the int overload of
                // getTextColor with the required count as its first argument.
                badgeOwnNumText.text =             
                    string.Format(SDGameManager.T("MaterialNumOwned"),
                            getTextColor(badgeReqNum,badgeOwnNum));
                
                badgeName.text = SDGameManager.T(sheetContent["name"]);

                break;
            }
        }
    }


    /// <summary>
    /// Copies HP, MP, strength and magic damage from both snapshots into paired labels. Both
    /// snapshots must already be filled by readHeroData.
    /// </summary>
    public void setupPropChange()
    {
        hp1.text = string.Empty + originTrainHero.HP;
        hp2.text = string.Empty + afterTrainHero.HP;

        mp1.text = string.Empty + originTrainHero.MP;
        mp2.text = string.Empty + afterTrainHero.MP;

        atk1.text = string.Empty +  originTrainHero.STR;
        atk2.text = string.Empty +  afterTrainHero.STR;

        mgDmg1.text = string.Empty +  originTrainHero.MGDamage;
        mgDmg2.text = string.Empty +  afterTrainHero.MGDamage;
    }

    /// <summary>
    /// Loads a hero by hashcode and fills every part of the panel from its current star data. From
    /// five stars upward only the name, level and frame are refreshed. Below that, the next-star
    /// skills, badge cost and stat comparison are set up too.
    /// </summary>
    public void chooseKnightToTrain(int heroHashcode)
    {
        skills = new List<string>();


        trainKnightPanel.gameObject.SetActive(true);
        emptyKnightPanel.gameObject.SetActive(false);


        GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.
                                GetHeroOwnedByHashcode(heroHashcode);
        int heroId = PersistentSingleton<SDDataManager>.Instance.
                                                getHeroIdByHashCode(heroHashcode);

        SDDataManager.ROHeroData starData = PersistentSingleton<SDDataManager>.Instance.
                                GetHeroDataByID(heroId,heroData.starNumUpgradeTimes);

        // The order matters: the current-star call also stores originPower, and both snapshots
        // must be filled before afterTrainHero is used by the skill panel and setupPropChange.
        readHeroData(heroHashcode);
        readHeroData(heroHashcode, false);

        traiKnightHashcode = heroData.hashCode;

        itemLevel = starData.starNum;

        SDConstants.CharacterAnimType cType = (SDConstants.CharacterAnimType)
            PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroData.id);

        itemImg.initCharacterModel(heroHashcode, cType , SDConstants.KNIGHTS_BIG_MODLE_RATIO);


        levelText.gameObject.SetActive(true );

        // The frame sprite is indexed by starNum minus one, so star counts start at 1.
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBigFrameSps[starData.starNum-1];
        careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)cType];
        PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(careerImg,heroData.id,1);
        // Shows the level derived from experience against the cap for the current star count.
        levelText.text =SDGameManager.T("LV.") + 
                        PersistentSingleton<SDDataManager>.Instance.
                        getLevelByExp(new Number(heroData.n_exp)) +
                        "/<color=#DC9B3FFF>" + PersistentSingleton<SDDataManager>.
                        Instance.getMaxLvByRarity(itemLevel)+"</color>";


        if(nameText)
        {
            nameText.text = 
                 SDGameManager.T(starData.name);
        }

        // Five stars is the top. No next-star skills or badge cost are loaded, and the hint stays
        // visible instead of the star-up panel.
        if(starData.starNum >= 5)
        {
            knightStarUpPanel.gameObject.SetActive(false);
            hintText.gameObject.SetActive(true);
        }
        else
        {
            // Builds the skills for one star above the current count. For example, a Mage at 2
            // stars gets level 3: Fireball, Storm and EnergyBlast.
            addSkillByCareerType(PersistentSingleton<SDDataManager>.Instance.
                                 getHeroCareerById(heroId), starData.starNum +1);
            knightStarUpPanel.gameObject.SetActive(true);
             
            skillPanelController.initSkillPanel(skills,afterTrainHero,heroId);
            // newSkill2 marks the step from 1 to 2 stars and newSkill3 the step from 2 to 3. From
            // 3 stars upward neither label is shown.
            if(starData.starNum  == 1)
            {
                newSkill2.gameObject.SetActive(true);
                newSkill3.gameObject.SetActive(false);
            }
            else if (starData.starNum  == 2)
            {
                newSkill2.gameObject.SetActive(false);
                newSkill3.gameObject.SetActive(true);
            }
            else
            {
                newSkill2.gameObject.SetActive(false);
                newSkill3.gameObject.SetActive(false);
            }

            hintText.gameObject.SetActive(false);

            setupBadgeByCurrStarNum(starData.starNum);

            setupPropChange();
        }

    }

    // 初始化英雄信息
    public void readHeroData(int heroHashcode,bool isOrigin = true)
    {
        // Stats are the star-table values for the hero's upgrade count, or that count plus one
        // when isOrigin is false, plus the hero's potion bonuses. For example, a table HP of 500
        // with a 40 HP potion bonus gives 540.
        GDEHeroData heroData = PersistentSingleton<SDDataManager>.
            Instance.GetHeroOwnedByHashcode(heroHashcode);
        int heroId = PersistentSingleton<SDDataManager>.Instance.
           getHeroIdByHashCode(heroHashcode);
        int careerType = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroId);
        var currStarDetailStatus = PersistentSingleton<SDDataManager>.Instance.
            GetHeroDataByID(heroId,heroData.starNumUpgradeTimes);

        if(!isOrigin)
        {
             currStarDetailStatus = PersistentSingleton<SDDataManager>.Instance.
                 GetHeroDataByID(heroId,heroData.starNumUpgradeTimes+1);
        }

        Number HP = currStarDetailStatus.hp + new Number(heroData.n_hpPotionAdd);
        Number STR = currStarDetailStatus.str + new Number(heroData.n_strPotionAdd);
        Number mgDamage = currStarDetailStatus.mgDamage + new Number(heroData.n_mgDamagePotionAdd);
        Number MP = currStarDetailStatus.mp + new Number(heroData.n_mpPotionAdd);

        // The level comes only from experience, so both snapshots share the same level.
        int lv = PersistentSingleton<SDDataManager>.Instance
            .getLevelByExp(new Number(heroData.n_exp));

        if(isOrigin)
        {
            // Only career, level, star, HP, strength, magic damage, MP and id are passed, with
            // every other stat zero. addRelicEffect is applied after the init.
            originTrainHero.initHeroData(
                        (SDConstants.CareerType)careerType,
                         lv,
                         currStarDetailStatus.starNum,
                         HP, STR,0,0,0,0,0,0,0,Number.Zero, mgDamage,0,MP,
                         Number.Zero,heroId,string.Empty);
            originTrainHero.addRelicEffect();

            // Fight force is read only for the current-star snapshot. The after value is read in
            // startTrainBtnTapped once the upgrade count has risen.
            originPower =  PersistentSingleton<SDDataManager>.Instance
                .getFightForceByHashcode(heroHashcode);
        }
        else
        {
            afterTrainHero.initHeroData(
                (SDConstants.CareerType)careerType,
                lv,
                currStarDetailStatus.starNum,
                HP, STR,0,0,0,0,0,0,0,Number.Zero, mgDamage,0,MP,
                Number.Zero,heroId,string.Empty);
            afterTrainHero.addRelicEffect();
        }
    }


    /// <summary>
    /// True when the level derived from exp is at or above the cap for the current star count
    /// itemLevel.
    /// </summary>
    public bool checkIfKnightUpToMaxLv(Number exp,int lv)
    {
        if(PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp) >= 
           PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Clears the panel, puts the shared selection flags into star-up mode, and opens the hero list
    /// with its scroll position reset before it is repopulated.
    /// </summary>
    public void chooseKnightToTrainBtnTapped()
    {
        initStarUpPanel();



        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
        PersistentSingleton<SDGameManager>.Instance.knightSelectType = 
                                                SDConstants.KnightSelectType.StarUp;
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);

        SDHeroesSelect heroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();

        heroesSelect.resetScollViewPosition();
        heroesSelect.heroesInit();
    }
    /// <summary>
    /// Hides the panel and clears the selection flag. traiKnightHashcode and the badge fields are
    /// left as they are.
    /// </summary>
    public void closeBtnTapped()
    {
        emptyKnightPanel.gameObject.SetActive(false);
        fire1.gameObject.SetActive(false);
        fire2.gameObject.SetActive(false);

        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = false;

        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    /// <summary>
    /// Checks run in order: hero chosen, below five stars, then enough badges. Material is spent
    /// only after all three pass.
    /// </summary>
    public void startTrainBtnTapped()
    {
        if(traiKnightHashcode != 0)
        {
            if(itemLevel >= 5)
            {
                string msg = SDGameManager.T("MAXLevel");

                SLPopoutController.CreatePopoutMessage(msg,901,null);
                return;
            }

            if(badgeReqNum <= badgeOwnNum)
            {
                // 扣除徽章材料
                PersistentSingleton<SDDataManager>.Instance.consumeMaterial(badgeId,badgeReqNum);

                GDEHeroData originData = PersistentSingleton<SDDataManager>.Instance.
                    GetHeroOwnedByHashcode(traiKnightHashcode);

                // The analytics event is sent before the count is raised, so it carries the
                // pre-upgrade value.
                Umeng.Analytics.Event("StarUp", string.Empty + (itemLevel + originData.starNumUpgradeTimes));

                // Raising the upgrade count is what moves the hero to the next star. Fight force
                // is read right after, so it reflects the new star.
                originData.starNumUpgradeTimes ++;
                afterTrainPower = PersistentSingleton<SDDataManager>.Instance
                .getFightForceByHashcode(traiKnightHashcode);
                // startTrain must run before chooseKnightToTrain, because the reload overwrites
                // both snapshots and originPower with post-upgrade values.
                startTrain();


                chooseKnightToTrain(traiKnightHashcode);
            }
            else
            {
                string msg = SDGameManager.T("ResourcesNotEnough");

                SLPopoutController.CreatePopoutMessage(msg,901,null);

            }
        }
        else
        {
            string msg = SDGameManager.T("SelectTrainKnight");

            SLPopoutController.CreatePopoutMessage(msg,901,null);
        }

    }

   

    /// <summary>
    /// Builds the popup columns in the order HP, MP, strength, magic damage, power. The left column
    /// holds the old values and the right the new ones, each green when it rose.
    /// </summary>
    public void startTrain()
    {
        blockImg.gameObject.SetActive(true);

        // The differences only decide colouring. For example, HP going from 540 to 600 gives 60,
        // which is above zero, so 600 is shown green.
        Number hpNum = afterTrainHero.HP - originTrainHero.HP;
        Number strNum = afterTrainHero.STR - originTrainHero.STR;
        Number mpNum = afterTrainHero.MP - originTrainHero.MP;
        Number mgDmgNum = afterTrainHero.MGDamage - originTrainHero.MGDamage;

        string oriNumRes = 
            originTrainHero.HP +  "\n" +
            originTrainHero.MP+ "\n" +
            originTrainHero.STR + "\n" +
            originTrainHero.MGDamage + "\n" +
            originPower;
        

        // Power passes a fixed 1 as its difference, so the new fight force is always shown green.
        string numRes = 
            getTextColor(hpNum,afterTrainHero.HP) + "\n" +
            getTextColor(mpNum,afterTrainHero.MP) + "\n" +
            getTextColor(strNum,afterTrainHero.STR) + "\n" +
            getTextColor(mgDmgNum,afterTrainHero.MGDamage) + "\n" +
            getTextColor(new Number("1"),afterTrainPower);

        SLPopoutController.CreateTrainLvUpPopoutAlert(
                string.Empty, oriNumRes, numRes, 901,true,
                SLPopoutController.PopoutWindowAlertType.ConfrimMessage,null,"Windows/PopoutTrainConfirmCon");

        blockImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Wraps num in a green rich-text colour tag when addNum is positive. Zero or a negative addNum
    /// gives the plain number.
    /// </summary>
    public string getTextColor(Number addNum,Number num)
    {
        string str = string.Empty;
        if(addNum > 0) 
        {
                str = "<color=#68C26CFF>" + num + 
                        "</color>";
        }
        else
        {
            str = string.Empty + num;
        }

        return str;
    }

    /// <summary>
    /// Same rule for ints, converting num to Number before formatting.
    /// </summary>
    public string getTextColor(int addNum,int num)
    {
        string str = string.Empty;
        if(addNum > 0) 
        {
                str = "<color=#68C26CFF>" + new
                  Number(num)+
                  "</color>";
        }
        else
        {
            str = string.Empty + new Number(num);
        }

        return str;
    }

    /// <summary>
    /// Uses the badgeId set by the most recent setupBadgeByCurrStarNum call.
    /// </summary>
    public void createBadgeMaterialDropHint()
    {
        createMaterialDropHint(badgeId);
    }

    /// <summary>
    /// Finds the material row by id and formats its minLV into a localized drop hint. If no row
    /// matches, the hint shows 0.
    /// </summary>
    public void createMaterialDropHint(int id)
    {
        string msg = SDGameManager.T(string.Empty);
        int minLv = 0;

        var materialSheet = PersistentSingleton<SDDataManager>.Instance.
                                  ReadFromCSV("material");
        for (int i = 0; i < materialSheet.Count; i++)
        {
            var sheetContent = materialSheet[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(sheetContent["id"]) == id)
            {
                minLv = PersistentSingleton<SDDataManager>.Instance.getInteger(sheetContent["minLV"]);
                break;
            }
        }

        msg = string.Format(SDGameManager.T("BADGE_DROP_HINT"),minLv);
        SLPopoutController.CreatePopoutMessage(msg,901,null);
    }

    /// <summary>
    /// Replaces skills with the career's list for the given star level. The first skill is always
    /// added, the second from level 2 and the third from level 3, so levels above 3 give the same
    /// three. A career outside the nine listed leaves the list empty.
    /// </summary>
    public void addSkillByCareerType(int careerType,int level)
    {
         skills = new List<string>();

         SDConstants.CareerType cType = (SDConstants.CareerType)careerType;
        if(cType == SDConstants.CareerType.Warrior)
        {
            skills.Add("Taunt");
            if(level >= 2)
                skills.Add("Block");
            if(level >= 3)
                skills.Add("Slash");
        }
        else if(cType == SDConstants.CareerType.Mage)
        {
            skills.Add("Fireball");
            if(level >= 2)
                skills.Add("Storm");
            if(level >= 3)
                skills.Add("EnergyBlast");
        }
        else if(cType == SDConstants.CareerType.Priest)
        {
            skills.Add("Heal");
            if(level >= 2)
                skills.Add("Purify");
            if(level >= 3)
                skills.Add("GroupHeal");
        }
        else if(cType == SDConstants.CareerType.Archer)
        {
            skills.Add("AOEArrow");
            if(level >= 2)
                skills.Add("Shoot");
            if(level >= 3)
                skills.Add("FireArrow");
        }
        else if(cType == SDConstants.CareerType.Paladin)
        {
            skills.Add("Bless");
            if(level >= 2)
                skills.Add("Shield");
            if(level >= 3)
                skills.Add("Punish");
        }
        else if(cType == SDConstants.CareerType.Thief)
        {
            skills.Add("Sneak");
            if(level >= 2)
                skills.Add("Hide");
            if(level >= 3)
                skills.Add("Poison");
        }
        else if(cType == SDConstants.CareerType.Tramp)
        {
            skills.Add("Drunk");
            if(level >= 2)
                skills.Add("Duel");
            if(level >= 3)
                skills.Add("Bullshit");
        }
        else if(cType == SDConstants.CareerType.Elf)
        {
            skills.Add("Protect");
            if(level >= 2)
                skills.Add("Cure");
            if(level >= 3)
                skills.Add("Sleep");
        }
        else if(cType == SDConstants.CareerType.Angel)
        {
            skills.Add("HeavenSword");
            if(level >= 2)
                skills.Add("Immortality");
            if(level >= 3)
                skills.Add("Revive");
        }
    }

}
