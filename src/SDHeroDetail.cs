/*
 * Shows one owned hero's detail panel and runs the actions offered on it. InitHeroDetailPanel
 * takes a hero hashcode, loads the saved hero record and its static data, and fills the child
 * hero, armor, hand and stone components from CSV tables. It then sums their stats into the
 * inherited stat members, applies relic percentages and writes the results to the UI. setHero must
 * run before the stone setters and InitHeroBasicProperties, because it sets canEquipTwoStones and
 * the stone references they read. The fire, remove, equip and auto-equip handlers change saved
 * data through the data manager, then refresh whichever list panel matches the game manager's
 * knightSelectType.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using SDPayment;

/// <summary>
/// The stat members read and written here (HP, STR, DEF, Name and the rest) come from
/// SDBasicProperty. After InitHeroBasicProperties they hold the hero's totals: base stats plus
/// equipment, scaled by relic percentages.
/// </summary>
public class SDHeroDetail : SDBasicProperty
{
	/// <summary>
	/// Re-initialised on every InitHeroDetailPanel call from the hashcode, the career cast to an
	/// animation type, and the large-model ratio constant.
	/// </summary>
	public CharacterModelController heroHeadImg;

	public Text heroCareerText;
	public Image heroCareerIconImg;
	public Text heroName;
	/// <summary>
	/// Optional: InitHeroDetailPanel writes the level text only when this is assigned.
	/// </summary>
	public Text heroLevel;
    /// <summary>
    /// Optional: setHero sets the frame sprite only when this is assigned. heroStatusImg below has
    /// no such check.
    /// </summary>
    public Image heroFrameImg;
    public Image heroStatusImg;
	public Text heroHp;
	public Text heroAtk;
	public Text heroMgDamage;
	public Text heroMp;
	public Text heroStatus;

	public Image armorImg;
	public Image masterHandImg;
	public Image slaveHandImg;
	public Image stone1Img;
	public Image stone2Img;

	/// <summary>
	/// Shown only when canEquipTwoStones is true. Otherwise the second stone slot cannot be opened.
	/// </summary>
	public Transform stone2Button; 

	public int heroId;
	public int heroHashcode;
	/// <summary>
	/// Holds 0 to 4 from the saved hero state. 0 hides the remove button, and 1 to 4 pick which
	/// team removeFromTeamBtnTapped removes the hero from. getStatustext maps the same values to
	/// labels.
	/// </summary>
	public int heroState;//0 idle
	/// <summary>
	/// Set at the end of setHero. The equip selection panel and the auto-equip queries use it to
	/// filter items by career.
	/// </summary>
	public SDConstants.CareerType careerType;

	/// <summary>
	/// Cached in Awake, except the stones, which setHero looks up because how many it takes depends
	/// on the hero.
	/// </summary>
	public SDHero _hero;
	public SDArmor _armor;
	public SDMasterHand _masterHand;
	public SDSlaveHand _slaveHand;
	public SDStone _stone1;
	public SDStone _stone2;

	/// <summary>
	/// Copied from the hero's static data in setHero. It gates the second stone button, the second
	/// stone's load, its stat sum and its auto-equip.
	/// </summary>
	public bool canEquipTwoStones;

	/// <summary>
	/// Each panel reference below is null-checked before use, so any of them may be left
	/// unassigned.
	/// </summary>
	public SDHeroSelect heroSelect;
	public SDHeroesSelect heroesSelect;

	public RTDispatchPanel heroDispatch;
	public RTHirePanel heroHire;
	public RTKnightManagePanel knightManagePanel;

	/// <summary>
	/// Must carry an SDEquipSelect component. Every show...DetailPanel method fetches it with
	/// GetComponent and configures it.
	/// </summary>
	public Transform equipSelectPanel;

	public Sprite[] spSpecialSkillIcons;
	public Image specialSkillIcon;
	public Text specialSkillDes;
	public Text fightForce;
	public Text currentStatus;
	public Button removeFromTeamBtn;
	public Text removeFromTeamText;

	public SDSkillPanelController skillPanelController;
	/// <summary>
	/// Replaced with a new list by addSkillByCareerType, then handed to skillPanelController at the
	/// end of InitHeroDetailPanel.
	/// </summary>
	public List<string> skills;

	/// <summary>
	/// Resources path of the placeholder sprite shown in an empty equipment slot.
	/// </summary>
	const string addImagePath = "Sprites/add";

    /// <summary>
    /// Its hashcode is set before CheckRedDot on each panel init, and autoEquipBtnTapped hides it
    /// first.
    /// </summary>
    public RTRedDotAutoEquip redDotController;

	/// <summary>
	/// Caches the child hero, armor and hand components once. Stones are left to setHero, which
	/// runs per hero.
	/// </summary>
	void Awake()
	{
		_hero					= GetComponentInChildren<SDHero> ();
		_armor 					= GetComponentInChildren<SDArmor>();
		_masterHand				= GetComponentInChildren<SDMasterHand>();
		_slaveHand				= GetComponentInChildren<SDSlaveHand>();

	}

	void Start()
	{
	}

	/// <summary>
	/// Entry point that rebuilds the whole panel for one hero. autoEquipBtnTapped also calls it to
	/// redraw after equipping.
	/// </summary>
	public void InitHeroDetailPanel(int hashcode)
	{
		int heroid 						= PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(hashcode);
		GameDataEditor.GDEHeroData gdeHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode (hashcode);
		// Reset here. setHero then builds a new skill list in addSkillByCareerType, which replaces
		// this one.
		skills							= new List<string> ();
		heroId 							= heroid;
		heroHashcode 					= hashcode;
		SDConstants.CharacterAnimType catype 				= (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroid);
        heroHeadImg.initCharacterModel(hashcode, catype, SDConstants.KNIGHTS_BIG_MODLE_RATIO);

		// Must come first, because it sets canEquipTwoStones, _stone1, _stone2 and careerType,
		// which the calls below depend on.
		setHero (heroHashcode);
		setArmor (heroHashcode);
		setMasterHand (heroHashcode);
		setSlaveHand (heroHashcode);
		// The first stone slot is always loaded. The second is loaded only when the hero allows
		// two stones, and its button is hidden otherwise.
		setStone (heroHashcode,false);
		if (canEquipTwoStones) {
			stone2Button.gameObject.SetActive (true);
			setStone (heroHashcode,true);
		} else {
			stone2Button.gameObject.SetActive (false);
		}
		// Runs after every slot is loaded, so the sums include each equipment component's current
		// data.
		InitHeroBasicProperties ();
		// Reads the summed and relic-scaled values that InitHeroBasicProperties just wrote.
		setStatus ();
		// The fight force comes straight from the data manager by hashcode, not from the sums
		// computed above.
		Number heroForce = PersistentSingleton<SDDataManager> .Instance.getHeroWithEquipFightForce(hashcode);
		fightForce.text = string.Empty + heroForce;

		if (heroLevel) {
			heroLevel.text = "Lv." + PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(gdeHeroData.n_exp));
		}

		// The status label and the remove button both follow the saved state. The button call also
		// records heroState.
		currentStatus.text = getStatustext (gdeHeroData.state);



		setRemoveFromTeamBtnStatus (gdeHeroData.state);

		skillPanelController.initSkillPanel (skills, this, heroid);
        // The hashcode has to be set before CheckRedDot so the check concerns this hero.
        redDotController.hashcode = hashcode;
        redDotController.CheckRedDot();
	}

	/// <summary>
	/// Shows the remove button for any state except 0, and stores the state for the remove handler.
	/// Example: state 2 shows the button, and a later tap calls removeHeroFromDispatchTeam.
	/// </summary>
	public void setRemoveFromTeamBtnStatus(int state)
	{
		removeFromTeamBtn.gameObject.SetActive (true);
		if (state == 0) {
			removeFromTeamBtn.gameObject.SetActive (false);
		}
		heroState = state;
	}

	public void setStatus()
	{
		// Prefixing string.Empty turns each stat value into text through its ToString.
		heroHp.text 		= string.Empty + HP;
		heroAtk.text 		= string.Empty + STR;
		heroMp.text 		= string.Empty + MP;
		heroMgDamage.text	= string.Empty + MGDamage;
		heroName.text	    = string.Empty + Name;

		heroStatus.text 	= string.Empty;

		// Only the secondary stats are passed here: crit, crit damage, dodge, damage reduction,
		// damage reflection, magic rate and regen per turn. DEF, SPEED and GoldRate are not shown
		// in this text.
		heroStatus.text = PersistentSingleton<SDDataManager>.Instance.GetEquipDes (CRI, CRIDmg, DODGE, DmgReduction, DmgReflection, MGRate, HPRegenPerTurn);
	}
		
	/// <summary>
	/// Loads the saved hero record and its static data, and sets the career label and icon, the
	/// frame and the status sprites. It decides the stone slots, initialises _hero with base stats
	/// plus potion additions, and builds the skill list.
	/// </summary>
	public void setHero(int heroHashcode)
	{
        GameDataEditor.GDEHeroData gdeHeroData   	= PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode (heroHashcode);
        int heroId = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode (heroHashcode);
		int heroCareer = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById (heroId);

		// The static data is looked up with the star upgrade count, so values such as starNum and
		// canEquipTwoStones follow upgrades.
		SDDataManager.ROHeroData roHeroData	= PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID (heroId, gdeHeroData.starNumUpgradeTimes);
		heroCareerText.text			= string.Empty + PersistentSingleton<SDDataManager>.Instance.getCareerStr (heroCareer);
		// The career number is used directly as an index into the icon array.
		heroCareerIconImg.sprite	= PersistentSingleton<SLEffectManager>.Instance.careerIconSps [heroCareer];
        PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(heroCareerIconImg, heroId, 1.0f);

		canEquipTwoStones			= roHeroData.canEquipTwoStones;

		// With two stones allowed, the first two SDStone children in hierarchy order become slot 1
		// and slot 2. Otherwise only the first is taken and _stone2 keeps whatever it held, which
		// later code reads only when canEquipTwoStones is true.
		if (canEquipTwoStones) {
			SDStone[] stones 		= GetComponentsInChildren<SDStone>();
			if (stones != null) {
				_stone1 				= stones[0];
			}
			if (stones.Length != 1) {
				_stone2 				= stones[1];
			}
		} else {
			_stone1					= GetComponentInChildren<SDStone>();
		}

        if (heroFrameImg) {
            // Frames are indexed from zero by star count. A 1-star hero uses index 0 and a 3-star
            // hero uses index 2.
            heroFrameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.heroDetailFrameSps[roHeroData.starNum-1];
        }

        // The status sprite array is indexed by the saved state, the same 0 to 4 values
        // getStatustext handles.
        heroStatusImg.sprite = PersistentSingleton<SLEffectManager>.Instance.heroStatusSps[gdeHeroData.state];



        int level = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(gdeHeroData.n_exp));

        // Only HP, STR, magic damage and MP get the saved potion additions. Example: static hp 100
        // plus hp potion 15 gives 115. All other stats come unchanged from the static data.
        _hero.initHeroData(
            (SDConstants.CareerType)heroCareer, 
            level, 
            roHeroData.starNum, 
            roHeroData.hp + new Number(gdeHeroData.n_hpPotionAdd), 
            roHeroData.str + new Number(gdeHeroData.n_strPotionAdd), 
            roHeroData.def, 
            roHeroData.speed, 
            roHeroData.cri, 
            roHeroData.criDmg, 
            roHeroData.dodge, 
            roHeroData.dmgReduction, 
            roHeroData.dmgReflection, 
            roHeroData.goldRate, 
            roHeroData.mgDamage + new Number(gdeHeroData.n_mgDamagePotionAdd), 
            roHeroData.mgRate, 
            roHeroData.mp + new Number(gdeHeroData.n_mpPotionAdd),
            roHeroData.hpRegenPerTurn,
            roHeroData.heroid, 
            roHeroData.name 
        );

		// The hero's star count is what fills the skill method's level parameter.
		addSkillByCareerType (heroCareer, roHeroData.starNum);

		print ("name is " + name);

		addSkillByCareerType (heroCareer, roHeroData.starNum);

        careerType = (SDConstants.CareerType)heroCareer;


	}
		
	/// <summary>
	/// An empty slot (no record, or equip id 0) shows the placeholder and clears _armor. Otherwise
	/// it scans the armor table for the row whose id matches and loads that row into _armor. If no
	/// row matches, neither the sprite nor _armor changes.
	/// </summary>
	public void setArmor(int heroHashcode)
	{
        GameDataEditor.GDEEquipmentData gdeEquipmentData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipArmor (heroHashcode);
		if (gdeEquipmentData == null || gdeEquipmentData.equipId == 0) {
			armorImg.sprite 		= Resources.Load<Sprite>(addImagePath);
            _armor.initDataEmpty();
			return;
		}

        int armorId = gdeEquipmentData.equipId;

		// Each row is a dictionary keyed by column header, read in full on every call.
		List<Dictionary<string,string>> armorList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("armor");

		for (int i = 0; i < armorList.Count; i++) {
			Dictionary<string, string> armorDic = armorList [i];

			// This is a string comparison. Equip id 12 matches a cell "12" but not "012" or " 12".
			if (armorDic ["id"] == armorId.ToString()) {
                armorImg.sprite 	= Resources.Load<Sprite>("Sprites/EquipImage/" + armorDic ["image"]);

                // The level comes from the saved equipment. Whole-number columns go through
                // getInteger, so blank or non-numeric cells become 0. The other columns are built
                // from the raw cell text.
                int 	lv			= gdeEquipmentData.equipLv;
				Number 	hp 			= new Number(armorDic["hp"]);
				Number  str 		= new Number(armorDic["str"]);
				int 	def 		= getInteger (armorDic ["def"]);
				int 	speed 		= getInteger (armorDic ["speed"]);
				int 	cri 		= getInteger (armorDic ["cri"]);
				int 	criDmg 		= getInteger (armorDic ["criDamage"]);
				int 	dodge 		= getInteger (armorDic ["dodge"]);
				int 	dmgRed 		= getInteger (armorDic ["dmgReduction"]);
				int 	dmgReflec 	= getInteger (armorDic ["dmgReflection"]);
				Number 	goldRate 	= new Number(armorDic["goldRate"]);
				Number  mgDmg 		= new Number(armorDic["mgDamage"]);
				int 	mgRate 		= getInteger (armorDic ["mgRate"]);
				Number  mp 			= new Number(armorDic["mp"]);
				Number  hpRegen 	= new Number(armorDic["hpRegenPerTurn"]);
				int 	id 			= getInteger (armorDic ["id"]);
				string 	name 		= PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation( armorDic ["name"]);

				_armor.initData (lv, hp, str, def, speed, 
				                 cri, criDmg, dodge, dmgRed, dmgReflec, 
				                 goldRate, mgDmg, mgRate, mp, hpRegen,
				                 id, name);
				// Only the first matching row is used.
				break;
			}
		}
		
	}

	/// <summary>
	/// Same flow as setArmor, but it reads the saved master-hand slot and the handheld table, and
	/// fills _masterHand. The id passed is the saved one, which equals the matched row's id.
	/// </summary>
	public void setMasterHand(int heroHashcode)
	{
        GameDataEditor.GDEEquipmentData gdeEquipmentData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipMasterHand (heroHashcode);

        if (gdeEquipmentData == null || gdeEquipmentData.equipId == 0) {
			masterHandImg.sprite 		= Resources.Load<Sprite>(addImagePath);
            _masterHand.initDataEmpty();
			return;
		}

        int handheldId = gdeEquipmentData.equipId;
		List<Dictionary<string,string>> handheldList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("handheld");
		for (int i = 0; i < handheldList.Count; i++) {
			Dictionary<string, string> handheldDic = handheldList [i];

			if (handheldDic ["id"] == handheldId.ToString()) {
                int 	lv			= gdeEquipmentData.equipLv;
				Number 	hp 			= new Number(handheldDic["hp"]);
				Number  str 		= new Number(handheldDic["str"]);
				int 	def 		= getInteger (handheldDic ["def"]);
				int 	speed 		= getInteger (handheldDic ["speed"]);
				int 	cri 		= getInteger (handheldDic ["cri"]);
				int 	criDmg 		= getInteger (handheldDic ["criDamage"]);
				int 	dodge 		= getInteger (handheldDic ["dodge"]);
				int 	dmgRed 		= getInteger (handheldDic ["dmgReduction"]);
				int 	dmgReflec 	= getInteger (handheldDic ["dmgReflection"]);
				Number 	goldRate 	= new Number(handheldDic["goldRate"]);
				Number  mgDmg 		= new Number(handheldDic["mgDamage"]);
				int 	mgRate 		= getInteger (handheldDic ["mgRate"]);
				Number  mp 			= new Number(handheldDic["mp"]);
				Number  hpRegen 	= new Number(handheldDic["hpRegenPerTurn"]);
				string 	name 		= PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation( handheldDic ["name"]);
				masterHandImg.sprite 		= Resources.Load<Sprite>("Sprites/EquipImage/" + handheldDic ["image"]);

				_masterHand.initData (lv, hp, str, def, speed, 
				                      cri, criDmg, dodge, dmgRed, dmgReflec, 
				                      goldRate, mgDmg, mgRate, mp, hpRegen,
				                      handheldId, name);
				break;
			}
		}
		
	}

	/// <summary>
	/// Identical to setMasterHand except that it reads the saved slave-hand slot and fills
	/// _slaveHand and its image. Both hands share the handheld table.
	/// </summary>
	public void setSlaveHand(int heroHashcode)
	{
        GameDataEditor.GDEEquipmentData gdeEquipmentData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipSlaveHand (heroHashcode);

        if (gdeEquipmentData == null || gdeEquipmentData.equipId == 0) {
			slaveHandImg.sprite 		= Resources.Load<Sprite>(addImagePath);
            _slaveHand.initDataEmpty();
			return;
		}
        
        int handheldId = gdeEquipmentData.equipId;
		List<Dictionary<string,string>> handheldList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("handheld");
		for (int i = 0; i < handheldList.Count; i++) {
			Dictionary<string, string> handheldDic = handheldList [i];

			if (handheldDic ["id"] == handheldId.ToString()) {
                int lv = gdeEquipmentData.equipLv;
				Number 	hp 			= new Number(handheldDic["hp"]);
				Number  str 		= new Number(handheldDic["str"]);
				int 	def 		= getInteger (handheldDic ["def"]);
				int 	speed 		= getInteger (handheldDic ["speed"]);
				int 	cri 		= getInteger (handheldDic ["cri"]);
				int 	criDmg 		= getInteger (handheldDic ["criDamage"]);
				int 	dodge 		= getInteger (handheldDic ["dodge"]);
				int 	dmgRed 		= getInteger (handheldDic ["dmgReduction"]);
				int 	dmgReflec 	= getInteger (handheldDic ["dmgReflection"]);
				Number 	goldRate 	= new Number(handheldDic["goldRate"]);
				Number  mgDmg 		= new Number(handheldDic["mgDamage"]);
				int 	mgRate 		= getInteger (handheldDic ["mgRate"]);
				Number  mp 			= new Number(handheldDic["mp"]);
				Number  hpRegen 	= new Number(handheldDic["hpRegenPerTurn"]);
				string 	name 		= PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation( handheldDic ["name"]);
				slaveHandImg.sprite	= Resources.Load<Sprite>("Sprites/EquipImage/" + handheldDic ["image"]);

				_slaveHand.initData (lv, hp, str, def, speed, 
				                     cri, criDmg, dodge, dmgRed, dmgReflec, 
				                     goldRate, mgDmg, mgRate, mp, hpRegen,
				                     handheldId, name);
				break;
			}
		}
    }

	/// <summary>
	/// isSecondStone picks the saved slot, the image and the component (_stone1 or _stone2). It is
	/// true only when InitHeroDetailPanel has found canEquipTwoStones set.
	/// </summary>
	public void setStone(int heroHashcode, bool isSecondStone)
	{
        GameDataEditor.GDEEquipmentData gdeEquipmentData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipStone (heroHashcode, isSecondStone);

        if (gdeEquipmentData == null || gdeEquipmentData.equipId == 0) {
			if (!isSecondStone) {
				stone1Img.sprite 	= Resources.Load<Sprite>(addImagePath);
                _stone1.initDataEmpty();
			} else {
				stone2Img.sprite 	= Resources.Load<Sprite>(addImagePath);
                _stone2.initDataEmpty();
			}
			return;
		}
        
        int stoneId = gdeEquipmentData.equipId;
		List<Dictionary<string,string>> stoneList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("stone");
		for (int i = 0; i < stoneList.Count; i++) {
			Dictionary<string, string> stoneDic = stoneList [i];

			if (stoneDic ["id"] == stoneId.ToString()) {
				int 	lv			= gdeEquipmentData.equipLv;
				Number 	hp 			= new Number(stoneDic["hp"]);
				Number  str 		= new Number(stoneDic["str"]);
				int 	def 		= getInteger (stoneDic ["def"]);
				int 	speed 		= getInteger (stoneDic ["speed"]);
				int 	cri 		= getInteger (stoneDic ["cri"]);
				int 	criDmg 		= getInteger (stoneDic ["criDamage"]);
				int 	dodge 		= getInteger (stoneDic ["dodge"]);
				int 	dmgRed 		= getInteger (stoneDic ["dmgReduction"]);
				int 	dmgReflec 	= getInteger (stoneDic ["dmgReflection"]);
				Number 	goldRate 	= new Number(stoneDic["goldRate"]);
				Number  mgDmg 		= new Number(stoneDic["mgDamage"]);
				int 	mgRate 		= getInteger (stoneDic ["mgRate"]);
				Number  mp 			= new Number(stoneDic["mp"]);
				Number  hpRegen 	= new Number(stoneDic["hpRegenPerTurn"]);
				string 	name 		= PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation( stoneDic ["name"]);
				// LEVEL, HP, STR and MP are assigned directly from the row, and initData then
				// receives the same values along with the rest.
				if (isSecondStone) {
					_stone2.LEVEL = gdeEquipmentData.equipLv;
					_stone2.HP = new Number(stoneDic ["hp"]);
					_stone2.STR = new Number(stoneDic ["str"]);
					_stone2.MP = new Number(stoneDic ["mp"]);
					stone2Img.sprite 	= Resources.Load<Sprite>("Sprites/EquipImage/" + stoneDic ["image"]);
					_stone2.initData (lv, hp, str, def, speed, 
					                      cri, criDmg, dodge, dmgRed, dmgReflec, 
					                      goldRate, mgDmg, mgRate, mp, hpRegen,
					                      stoneId, name);
				} else {
					_stone1.LEVEL = gdeEquipmentData.equipLv;
					_stone1.HP = new Number(stoneDic ["hp"]);
					_stone1.STR = new Number(stoneDic ["str"]);
					_stone1.MP = new Number(stoneDic ["mp"]);
					stone1Img.sprite 	= Resources.Load<Sprite>("Sprites/EquipImage/" + stoneDic ["image"]);
					_stone1.initData (lv, hp, str, def, speed, 
					                      cri, criDmg, dodge, dmgRed, dmgReflec, 
					                      goldRate, mgDmg, mgRate, mp, hpRegen,
					                      stoneId, name);
				}
				break;
			}
		}
		
	}

    /// <summary>
    /// Rebuilds the totals from scratch: it copies _hero's stats, adds armor, master hand, slave
    /// hand and first stone, adds the second stone only when allowed, then applies relic
    /// percentages. Example: hero HP 100, armor 20, stone 5 gives 125, and a 10 percent relic makes
    /// it 125 times 1.1.
    /// </summary>
    public void InitHeroBasicProperties()
    {
        if (_hero) {
            // Starting from _hero's values rather than adding to the current ones keeps repeated
            // calls from stacking earlier totals. ID and Name come only from the hero.
            HP = _hero.HP;
            STR = _hero.STR;
            DEF = _hero.DEF;
            SPEED = _hero.SPEED;
            CRI = _hero.CRI;
            CRIDmg = _hero.CRIDmg;
            DODGE = _hero.DODGE;
            DmgReduction = _hero.DmgReduction;
            DmgReflection = _hero.DmgReflection;
            GoldRate = _hero.GoldRate;
            MGDamage = _hero.MGDamage;
            MGRate = _hero.MGRate;
            MP = _hero.MP;
            HPRegenPerTurn = _hero.HPRegenPerTurn;
            ID = _hero.ID;
            Name = _hero.Name;
        }
        
        //this is for armor additional properties
        if (_armor) {
            HP += _armor.HP;
            STR += _armor.STR;
            DEF += _armor.DEF;
            SPEED += _armor.SPEED;
            CRI += _armor.CRI;
            CRIDmg += _armor.CRIDmg;
            DODGE += _armor.DODGE;
            DmgReduction += _armor.DmgReduction;
            DmgReflection += _armor.DmgReflection;
            GoldRate += _armor.GoldRate;
            MGDamage += _armor.MGDamage;
            MGRate += _armor.MGRate;
            MP += _armor.MP;
            HPRegenPerTurn += _armor.HPRegenPerTurn;
        }
        
        if (_masterHand) {
            HP += _masterHand.HP;
            STR += _masterHand.STR;
            DEF += _masterHand.DEF;
            SPEED += _masterHand.SPEED;
            CRI += _masterHand.CRI;
            CRIDmg += _masterHand.CRIDmg;
            DODGE += _masterHand.DODGE;
            DmgReduction += _masterHand.DmgReduction;
            DmgReflection += _masterHand.DmgReflection;
            GoldRate += _masterHand.GoldRate;
            MGDamage += _masterHand.MGDamage;
            MGRate += _masterHand.MGRate;
            MP += _masterHand.MP;
            HPRegenPerTurn += _masterHand.HPRegenPerTurn;
        }
        
        if (_slaveHand) {
            HP += _slaveHand.HP;
            STR += _slaveHand.STR;
            DEF += _slaveHand.DEF;
            SPEED += _slaveHand.SPEED;
            CRI += _slaveHand.CRI;
            CRIDmg += _slaveHand.CRIDmg;
            DODGE += _slaveHand.DODGE;
            DmgReduction += _slaveHand.DmgReduction;
            DmgReflection += _slaveHand.DmgReflection;
            GoldRate += _slaveHand.GoldRate;
            MGDamage += _slaveHand.MGDamage;
            MGRate += _slaveHand.MGRate;
            MP += _slaveHand.MP;
            HPRegenPerTurn += _slaveHand.HPRegenPerTurn;
        }
        
        //this is for stone additional properties
        if (_stone1) {
            HP += _stone1.HP;
            STR += _stone1.STR;
            DEF += _stone1.DEF;
            SPEED += _stone1.SPEED;
            CRI += _stone1.CRI;
            CRIDmg += _stone1.CRIDmg;
            DODGE += _stone1.DODGE;
            DmgReduction += _stone1.DmgReduction;
            DmgReflection += _stone1.DmgReflection;
            GoldRate += _stone1.GoldRate;
            MGDamage += _stone1.MGDamage;
            MGRate += _stone1.MGRate;
            MP += _stone1.MP;
            HPRegenPerTurn += _stone1.HPRegenPerTurn;
        }

        if (canEquipTwoStones) {
            if (_stone2) {
                HP += _stone2.HP;
                STR += _stone2.STR;
                DEF += _stone2.DEF;
                SPEED += _stone2.SPEED;
                CRI += _stone2.CRI;
                CRIDmg += _stone2.CRIDmg;
                DODGE += _stone2.DODGE;
                DmgReduction += _stone2.DmgReduction;
                DmgReflection += _stone2.DmgReflection;
                GoldRate += _stone2.GoldRate;
                MGDamage += _stone2.MGDamage;
                MGRate += _stone2.MGRate;
                MP += _stone2.MP;
                HPRegenPerTurn += _stone2.HPRegenPerTurn;
            }
        }
        
        //this is for relic additional properties
        addRelicEffect();
	}

    /// <summary>
    /// Multiplies HP, STR, MP and magic damage by one plus each integer percentage from the data
    /// manager. Dividing by 100f gives a fractional factor: 15 gives 1.15, and 0 leaves the value
    /// unchanged. Each call compounds on the current values, so it relies on
    /// InitHeroBasicProperties resetting them first.
    /// </summary>
    public void addRelicEffect()
    {
        int hpPerc = PersistentSingleton<SDDataManager>.Instance.getHpPerc();
        int strPerc = PersistentSingleton<SDDataManager>.Instance.getStrPerc();
        int mpPerc = PersistentSingleton<SDDataManager>.Instance.getMpPerc();
        int mgDmgPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();

        HP = HP * (1 + hpPerc / 100f);
        STR = STR * (1 + strPerc / 100f);
        MP = MP * (1 + mpPerc / 100f);
        MGDamage = MGDamage * (1 + mgDmgPerc / 100f);
    }

	/// <summary>
	/// Fades the panel out, then refreshes the list behind it for the current mode:
	/// knightsInit(false) in All mode and initDispatchPanel in Dispatch mode. Other modes get no
	/// refresh here.
	/// </summary>
	public void closeBtnTapped()
	{
			PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.All) {
            if (knightManagePanel) {
                knightManagePanel.knightsInit(false);
            }
        }

        if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Dispatch) {
            if (heroDispatch) {
                heroDispatch.initDispatchPanel ();
            }
        }

	}

	public void fireBtnTapped()
	{
        // When _hero.LEVEL is 4 or more, a confirmation prompt comes before anything else, and
        // cancelling it does nothing.
        if (_hero.LEVEL >= 4) {
            string des = SDGameManager.T("FIRE_HIGH_RARITY_KNIGHT");

            SLPopoutController.CreatePopoutAlert(string.Empty, des, 901,
                true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (controller, actionType) =>
                    {
                        if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                        {
                            // When the data manager's check for this hero returns true, a second
                            // prompt shows the Inventor_Full_Fire text. Confirming it fires
                            // through checkEquipsToAddBeforeFiredKnight, and cancelling does
                            // nothing. When the check is false, the hero is fired directly.
                            if (PersistentSingleton<SDDataManager>.Instance.checkFireHeroEquipsUnequipedUpToMaxNum(heroHashcode))
                            {
                                string msg = SDGameManager.T("Inventor_Full_Fire");

                                SLPopoutController.CreatePopoutAlert(string.Empty, msg, 901,
                                    true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (con, act) =>
                                        {
                                            if (act == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                                            {
                                                checkEquipsToAddBeforeFiredKnight();
                                            }

                                        }, "con");
                            }
                            else
                            {
                                fireHero();

                            }
                        }
                    
                    }, "con");
        } else {
            // The same check and prompt as in the confirmed branch above, without the first
            // confirmation.
            if (PersistentSingleton<SDDataManager>.Instance.checkFireHeroEquipsUnequipedUpToMaxNum(heroHashcode))
            {
                string msg = SDGameManager.T("Inventor_Full_Fire");

                SLPopoutController.CreatePopoutAlert(string.Empty, msg, 901,
                    true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (con, act) =>
                        {
                            if (act == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                            {
                                checkEquipsToAddBeforeFiredKnight();
                            }
                        }, "con");
            }
            else
            {
                fireHero();
            }
        }
		
	}

    /// <summary>
    /// Records each equipped item's id and upgrade level from the hero record before fireHero runs,
    /// so the values come from the record as it was before firing. An empty slot gives id 0 and
    /// upgrade level 0. After firing, all five pairs go to checkEquipsToDiscard.
    /// </summary>
    public void checkEquipsToAddBeforeFiredKnight()
    {
        GameDataEditor.GDEHeroData gdeHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);

        int armorId = gdeHeroData.equipedArmor != null ? gdeHeroData.equipedArmor.equipId : 0;
        int masterHandId = gdeHeroData.equipedMasterHand != null ? gdeHeroData.equipedMasterHand.equipId : 0;
        int slaveHandId = gdeHeroData.equipedSlaveHand != null ? gdeHeroData.equipedSlaveHand.equipId : 0;
        int stone1Id = gdeHeroData.equipedStone1 != null ? gdeHeroData.equipedStone1.equipId : 0;
        int stone2Id =gdeHeroData.equipedStone2 != null ? gdeHeroData.equipedStone2.equipId : 0;

        int armorUpLv = gdeHeroData.equipedArmor != null ? gdeHeroData.equipedArmor.equipUpLv : 0;
        int masterHandUpLv = gdeHeroData.equipedMasterHand != null ? gdeHeroData.equipedMasterHand.equipUpLv : 0;
        int slaveHandUpLv = gdeHeroData.equipedSlaveHand != null ? gdeHeroData.equipedSlaveHand.equipUpLv : 0;
        int stone1UpLv = gdeHeroData.equipedStone1 != null ? gdeHeroData.equipedStone1.equipUpLv : 0;
        int stone2UpLv = gdeHeroData.equipedStone2 != null ? gdeHeroData.equipedStone2.equipUpLv : 0;

        fireHero();

        PersistentSingleton<SDDataManager>.Instance.checkEquipsToDiscard(armorId, armorUpLv, 
            masterHandId, masterHandUpLv,
            slaveHandId, slaveHandUpLv,
            stone1Id, stone1UpLv,
            stone2Id, stone2UpLv);

    }

	/// <summary>
	/// Fires the hero in saved data, then refreshes lists by mode. In None, Train, StarUp and
	/// UsePotion, an active heroesSelect is re-initialised. In TrainConsume it is closed instead.
	/// None also refreshes an active heroSelect.
	/// </summary>
	public void fireHero()
	{
		PersistentSingleton<SDDataManager>.Instance.fireHeroOwned (heroHashcode);		
		if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.None || 
			PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Train ||
			PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.TrainConsume ||
			PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.StarUp ||
			PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.UsePotion
		)
		{
			if (PersistentSingleton<SDGameManager>.Instance.knightSelectType != SDConstants.KnightSelectType.TrainConsume) {
				if (heroesSelect && heroesSelect.gameObject.activeSelf) {
					heroesSelect.heroesInit ();
				}
			}

			if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.TrainConsume) {
				if (heroesSelect && heroesSelect.gameObject.activeSelf) {
					heroesSelect.closeBtnTapped ();
				}
			}

            if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.None) {
                if (heroSelect && heroSelect.gameObject.activeSelf) {                    
					heroSelect.HeroPanelInit ();
                }
            }
            
		}

		// Dispatch and All modes get their own refresh, and All passes true here instead of the
		// false used on close.
		if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Dispatch) {
			if (heroDispatch) {
				heroDispatch.initDispatchPanel ();
			}
		}

        if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.All) {
            if (knightManagePanel) {
                knightManagePanel.knightsInit(true);
            }
        }

        // Closing also runs closeBtnTapped's own mode-based refresh after the ones above.
        closeBtnTapped ();
	}

	/// <summary>
	/// Removes the hero from the team matching heroState (1 battle, 2 dispatch, 3 mission, 4
	/// employee). Other states change no data, but the None-mode and Dispatch-mode lists are still
	/// refreshed.
	/// </summary>
	public void removeFromTeamBtnTapped(bool ifCloseDetailPanel = true)
	{
        if (heroState == 1) {
            PersistentSingleton<SDDataManager>.Instance.removeHeroFromBattleTeam(heroHashcode);
        } else if (heroState == 2) {
            PersistentSingleton<SDDataManager>.Instance.removeHeroFromDispatchTeam(heroHashcode);
        } else if (heroState == 3) {
            PersistentSingleton<SDDataManager>.Instance.removeHeroFromMissionTeam(heroHashcode);
        } else if (heroState == 4) {
			PersistentSingleton<SDDataManager>.Instance.removeHeroFromEmployeeTeam(heroHashcode);
		}

        if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.None) {
            if (heroSelect) {
				heroSelect.HeroPanelInit();
            }
        }

        if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Dispatch) {
            if (heroDispatch) {
                heroDispatch.initDispatchPanel ();
            }
        }

		// With false the panel stays open and is reset to show idle: the button is hidden,
		// heroState becomes 0, and the status text and sprite use state 0. The saved state is not
		// re-read here.
		if (ifCloseDetailPanel) {
			closeBtnTapped ();
		} else {
			setRemoveFromTeamBtnStatus (0);
			currentStatus.text = getStatustext (0);
            heroStatusImg.sprite = PersistentSingleton<SLEffectManager>.Instance.heroStatusSps[0];

		}
    }

	/// <summary>
	/// These button handlers only forward to the matching show method.
	/// </summary>
	public void armorBtnTapped()
	{
		showArmorDetailPanel ();
	}

	public void masterHandBtnTapped()
	{
		showMasterHandheldDetailPanel ();
	}

	public void slaveHandBtnTapped()
	{
		showSlaveHandheldDetailPanel ();
	}

	public void stone1BtnTapped()
	{
		showStone1DetailPanel ();
	}

	public void stone2BtnTapped()
	{
		showStone2DetailPanel ();
	}
		
	/// <summary>
	/// Fades in the shared equipment selection panel and sets its slot type, hero and career before
	/// InitEquipSelectPanel, so the list is built for this slot. isMasterHand and isSecondStone are
	/// not touched here and keep their last values.
	/// </summary>
	public void showArmorDetailPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(equipSelectPanel);

		SDEquipSelect equipSelect = equipSelectPanel.GetComponent<SDEquipSelect>();
		equipSelect._type 		= SDConstants.EquipType.Armor;
		equipSelect.heroHashcode = heroHashcode;
		equipSelect.careerType 	= careerType;
        equipSelect.InitEquipSelectPanel();
	}

	public void showMasterHandheldDetailPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(equipSelectPanel);

		SDEquipSelect equipSelect = equipSelectPanel.GetComponent<SDEquipSelect>();
		equipSelect._type 		= SDConstants.EquipType.Handheld;
		// Both hand slots use the Handheld type, so isMasterHand is what tells the selector which
		// hand is being filled.
		equipSelect.isMasterHand = true;
		equipSelect.heroHashcode = heroHashcode;
		equipSelect.careerType 	= careerType;
        equipSelect.InitEquipSelectPanel();
	}

	public void showSlaveHandheldDetailPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(equipSelectPanel);

		SDEquipSelect equipSelect = equipSelectPanel.GetComponent<SDEquipSelect>();
		equipSelect._type 		= SDConstants.EquipType.Handheld;
		equipSelect.isMasterHand = false;
		equipSelect.heroHashcode = heroHashcode;
		equipSelect.careerType 	= careerType;
        equipSelect.InitEquipSelectPanel();
	}

	public void showStone1DetailPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(equipSelectPanel);

		SDEquipSelect equipSelect = equipSelectPanel.GetComponent<SDEquipSelect>();
		equipSelect._type 		= SDConstants.EquipType.Stone;
		// Both stone slots use the Stone type. isSecondStone false targets the first slot, and the
		// next method sets true for the second.
		equipSelect.isSecondStone	= false;
		equipSelect.heroHashcode = heroHashcode;
		equipSelect.careerType 	= careerType;
        equipSelect.InitEquipSelectPanel();
	}

	public void showStone2DetailPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(equipSelectPanel);

		SDEquipSelect equipSelect = equipSelectPanel.GetComponent<SDEquipSelect>();
		equipSelect._type 		= SDConstants.EquipType.Stone;
		equipSelect.isSecondStone	= true;
		equipSelect.heroHashcode = heroHashcode;
		equipSelect.careerType 	= careerType;
        equipSelect.InitEquipSelectPanel();
	}


	/// <summary>
	/// States 0 and 1 return text translated through SDGameManager.T. States 2 to 4 return fixed
	/// literal strings that are not translated. Any other value returns an empty string.
	/// </summary>
	public string getStatustext(int state)
	{
		string statusText = string.Empty;
		if (state == 0) {
            statusText = SDGameManager.T("Idle");
		} else if (state == 1) {
            statusText = SDGameManager.T("Selected");
		} else if (state == 2) {
			statusText = "派遣中";
		} else if (state == 3) {
			statusText = "任务中";
		} else if (state == 4) {
			statusText = "招募中";
		}

		return statusText;
	}

	/// <summary>
	/// Parses a CSV cell as an int, with 0 as the fallback. "15" gives 15. Null, "", "1.5" or "abc"
	/// give 0, and a value beyond int range also gives 0 because TryParse fails.
	/// </summary>
	public int getInteger(string s)
	{
		int i = 0;
		if ((s != null) && s != string.Empty) {
			int tmpOutput;
			if (int.TryParse(s, out tmpOutput )) {
				i = int.Parse (s);
			}
		}
		return i;
	}

	/// <summary>
	/// For each empty slot, equips the first unequipped item of the hero's career from the data
	/// manager's list, along with that item's fight force. Empty slots are judged from the hero
	/// record read once at the start. Afterwards the panel is rebuilt and the None-mode or All-mode
	/// list refreshed.
	/// </summary>
	public void autoEquipBtnTapped()
	{
        redDotController.hideRedDot();

        GameDataEditor.GDEHeroData gdeHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode (heroHashcode);

        if (gdeHeroData.equipedArmor == null || gdeHeroData.equipedArmor.equipId == 0) {
			
			List<GameDataEditor.GDEArmorData> armorsByCareerType = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmorsByCareerType(careerType, true);

			if (armorsByCareerType != null && armorsByCareerType.Count > 0) {
                GameDataEditor.GDEArmorData gdeArmorData = armorsByCareerType[0];

                // Despite its name, this holds the armor's fight force from getArmorFightForce for
                // its id and upgrade level, and it is passed on to equipArmor.
                int maxForceIndex = PersistentSingleton<SDDataManager>.Instance.getArmorFightForce(gdeArmorData.id, gdeArmorData.upLv);

                PersistentSingleton<SDDataManager>.Instance.equipArmor(heroHashcode, gdeArmorData.id, gdeArmorData.lv, gdeArmorData.upLv, gdeArmorData.armorType, maxForceIndex);
			}
		}

        if (gdeHeroData.equipedMasterHand == null || gdeHeroData.equipedMasterHand.equipId == 0) {
			List<GameDataEditor.GDEHandheldData> handheldsByCareerType = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheldsByCareerType(careerType, true);
			if (handheldsByCareerType != null && handheldsByCareerType.Count > 0) {
				GameDataEditor.GDEHandheldData gdeHandheldData = handheldsByCareerType[0];

                int maxForceId = PersistentSingleton<SDDataManager>.Instance.getHandheldFightForce(gdeHandheldData.id, gdeHandheldData.upLv);

				// The final argument is true for the master hand here and false in the slave-hand
				// call below. The two otherwise take the same arguments.
				PersistentSingleton<SDDataManager>.Instance.equipHandheld(heroHashcode, gdeHandheldData.id, gdeHandheldData.lv, gdeHandheldData.upLv, gdeHandheldData.handheldType, maxForceId, true);
			}
		}
        
        // The handheld list is queried again for the slave hand, after the master-hand equip above
        // may have run.
        if (gdeHeroData.equipedSlaveHand == null || gdeHeroData.equipedSlaveHand.equipId == 0) {
            List<GameDataEditor.GDEHandheldData> handheldsByCareerType = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheldsByCareerType(careerType, true);
            if (handheldsByCareerType != null && handheldsByCareerType.Count > 0) {
                GameDataEditor.GDEHandheldData gdeHandheldData = handheldsByCareerType[0];

                int maxForceId = PersistentSingleton<SDDataManager>.Instance.getHandheldFightForce(gdeHandheldData.id, gdeHandheldData.upLv);

                PersistentSingleton<SDDataManager>.Instance.equipHandheld(heroHashcode, gdeHandheldData.id, gdeHandheldData.lv, gdeHandheldData.upLv, gdeHandheldData.handheldType, maxForceId, false);
            }
        }

        if (gdeHeroData.equipedStone1 == null || gdeHeroData.equipedStone1.equipId == 0) {

            List<GameDataEditor.GDEStoneData> stonesByCareerType = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStonesByCareerType(careerType, true);
            if (stonesByCareerType != null && stonesByCareerType.Count > 0) {
                GameDataEditor.GDEStoneData gdeStoneData = stonesByCareerType[0];

                int maxForceId = PersistentSingleton<SDDataManager>.Instance.getStoneFightForce(gdeStoneData.id, gdeStoneData.upLv);

                // The final argument is false for the first stone here and true in the
                // second-stone branch below.
                PersistentSingleton<SDDataManager>.Instance.equipStone(heroHashcode, gdeStoneData.id, gdeStoneData.lv, gdeStoneData.upLv, gdeStoneData.stoneType, maxForceId, false);
            }
		}

        // Uses the canEquipTwoStones value set by the last setHero, the same flag that controls
        // the second stone button.
        if (canEquipTwoStones) {
            if (gdeHeroData.equipedStone2 == null || gdeHeroData.equipedStone2.equipId == 0) {
                
                List<GameDataEditor.GDEStoneData> stonesByCareerType = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStonesByCareerType(careerType, true);
                if (stonesByCareerType != null && stonesByCareerType.Count > 0) {
                    GameDataEditor.GDEStoneData gdeStoneData = stonesByCareerType[0];

                    int maxForceId = PersistentSingleton<SDDataManager>.Instance.getStoneFightForce(gdeStoneData.id, gdeStoneData.upLv);

                    PersistentSingleton<SDDataManager>.Instance.equipStone(heroHashcode, gdeStoneData.id, gdeStoneData.lv, gdeStoneData.upLv, gdeStoneData.stoneType, maxForceId, true);
                }
            }
        }
        
        // Rebuilds the panel from saved data so the newly equipped items, stats and fight force
        // are shown.
        InitHeroDetailPanel(heroHashcode);

		if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.None) {
			if (heroSelect) {
				heroSelect.HeroPanelInit();
			}
		}

		if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.All) {
			if (knightManagePanel) {
				knightManagePanel.knightsInit(false);
			}
		}
	}


	/// <summary>
	/// Builds a new skill list for the career: one base skill always, a second once level reaches
	/// SKILL2_UNLOCK_REQ_STARNUM, and a third once it reaches SKILL3_UNLOCK_REQ_STARNUM. Example: a
	/// Mage meeting only the second threshold gets Fireball and Storm. A career not listed leaves
	/// the list empty.
	/// </summary>
	public void addSkillByCareerType(int careerType, int level)
	{
		skills = new List<string> ();

		SDConstants.CareerType ct = (SDConstants.CareerType)careerType;
		if (ct == SDConstants.CareerType.Warrior) {
			skills.Add ("Taunt");
			// The two threshold checks are independent of each other, so each extra skill depends
			// only on its own constant.
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Block");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("Slash");
			}
		} else if (ct == SDConstants.CareerType.Mage) {
			skills.Add ("Fireball");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Storm");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("EnergyBlast");
			}
		} else if (ct == SDConstants.CareerType.Priest) {
			skills.Add ("Heal");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Purify");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("GroupHeal");
			}
		} else if (ct == SDConstants.CareerType.Archer) {
			skills.Add ("AOEArrow");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Shoot");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("FireArrow");
			}
		} else if (ct == SDConstants.CareerType.Paladin) {
			skills.Add ("Bless");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Shield");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("Punish");
			}
		} else if (ct == SDConstants.CareerType.Thief) {
			skills.Add ("Sneak");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Hide");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("Poison");
			}
		} else if (ct == SDConstants.CareerType.Tramp) {
			skills.Add ("Drunk");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Duel");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("Bullshit");
			}
		} else if (ct == SDConstants.CareerType.Elf) {
			skills.Add ("Protect");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Cure");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("Sleep");
			}
		} else if (ct == SDConstants.CareerType.Angel) {
			skills.Add ("HeavenSword");
			if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM) {
				skills.Add ("Immortality");
			}
			if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM) {
				skills.Add ("Revive");
			}
		}
	}
}
