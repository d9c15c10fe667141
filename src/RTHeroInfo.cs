/*
 * Fills a hero detail panel for one selected hero and handles hiring that hero for gold and gems.
 * The caller sets currentSelectHeroId, currentSelectHeroLv and currentSelectHeroExp, then calls
 * initHeroInfoPanel. That method runs setHero to load the hero's data into the child SDHero, price
 * it and build its skill list. It then fills the labels from that SDHero and copies its stats into
 * the inherited SDBasicProperty fields. The status text and power read those copied fields.
 * hireBtnTapped and getRareKnigts both record the hero as owned using the selection fields and the
 * power. hireBtnTapped also charges the player and updates tutorial and daily counters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTHeroInfo : SDBasicProperty
{
	public CharacterModelController heroHeadImage;
	public Text heroCareerText;
	public Image heroCareerIconImg;
	public Text heroName;
	public Text heroLevel;
	public Image frameImg;

	public Text heroHp;
	public Text heroAtk;
	public Text heroMgDamage;
	public Transform mgDamageTrans;
	public Text heroMp;
	public Text heroDes;

	public Button hireButton;
	public Text heroHireText;

	/// <summary>
	/// currentSelectHeroLv acts as the hero's star or rarity tier. It chooses the frame sprite
	/// (value minus one, so it must be at least 1), sets the star display, and at 3 or more adds to
	/// the rarity-3 hire counter.
	/// </summary>
	public int currentSelectHeroId;
	public int currentSelectHeroLv;
	public int currentSelectHeroHashCode;

	public Number currentSelectHeroExp=Number.Zero;
	public Number fightForceVal = Number.Zero;

	public List<string> skills;
	public SDSkillPanelController skillPanelController;
	public RTHirePanel rtHirePanel;

	public Sprite[] spSpecialSkillIcons;
	public Image specialSkillIcon;
	public Text specialSkillDes;
	public Text fightForce;
	public Text heroStatus;

	public SDHero _hero;

	/// <summary>
	/// buyprice_gold is set by setHero through getBuyPriceGold. buyprice_gem is forced to 0 by
	/// initHeroInfoPanel, so the gem check in hireBtnTapped passes whenever the gem count is at
	/// least 0.
	/// </summary>
	public Number buyprice_gold = Number.Zero;
	public int buyprice_gem;
	public Text goldText;
	public Text gemText;

	public SLPlayerInfoController playerInfoController;

	public RTKnightStar knightStars;

	/// <summary>
	/// Caches the SDHero on a child object. initHeroInfoPanel looks it up again if this is still
	/// null.
	/// </summary>
	void Awake() {
		_hero = this.GetComponentInChildren<SDHero>();
	}
	public void initHeroInfoPanel() {
		if (_hero == null) {
			_hero = this.GetComponentInChildren<SDHero>();
		}
		// skills must be a fresh list before setHero, because addSkillByCareerType only appends.
		// Without the reset, reopening the panel would pile up duplicate skills.
		skills = new List<string>();
		int heroId = currentSelectHeroId;
		Number exp = currentSelectHeroExp;
		int heroType = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroId);
		setHero();


		// The career id read from the data manager is reused as the animation type and as the
		// index into careerIconSps.
		SDConstants.CharacterAnimType characterAnim = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroId);
		heroHeadImage.initCharacterModelById(heroId, characterAnim, 0.8f, true);
		
		heroHp.text = "" + _hero.HP;
		heroAtk.text = "" + _hero.STR;
		heroMp.text = "" + _hero.MP;
		Number mgDamage = _hero.MGDamage;
		if (mgDamage != Number.Zero) {
			mgDamageTrans.gameObject.SetActive(true);
			heroMgDamage.text = "" + mgDamage;
		} else {
			mgDamageTrans.gameObject.SetActive(true);
			heroMgDamage.text = "" + mgDamage;
		}
		
		heroName.text = "" + SDGameManager.T(_hero.Name);

		int level = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp);
		heroLevel.text = "LV."+level;
		// rarityBigFrameSps is indexed by tier minus one, so tier 1 uses element 0.
		frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBigFrameSps[currentSelectHeroLv-1];

		if (knightStars != null) {
			knightStars.initStarByStarNum(currentSelectHeroLv);
		}
		Number rate = _hero.GoldRate;
		buyprice_gem = 0;
		goldText.text = buyprice_gold + "";
		gemText.text = buyprice_gem + "";

		heroCareerText.text = "" + PersistentSingleton<SDDataManager>.Instance.getCareerStr(heroType);
		heroCareerIconImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[heroType];
		PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(heroCareerIconImg, heroId, 1f);

		// Must run before setStatus and getKnightPower, which read the inherited CRI, HP, STR and
		// related fields rather than _hero's.
		InitHeroBasicProperties();

		setStatus();
		fightForceVal = PersistentSingleton<SDDataManager>.Instance.getKnightPower(HP,STR,MGDamage,MP,PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp));
		fightForce.text = "" + fightForceVal;

		skillPanelController.initSkillPanel(skills,_hero,heroId);
	}

	/// <summary>
	/// Levels up to 5 use lv*20, so level 3 costs 60. Levels 6 to 24 use the weighted stat sum
	/// times rate plus lv*50. Level 25 and above add lv*100 instead. Example: hp 100, mp 20, atk
	/// 10, mgDamage 0, rate 2, lv 10 gives (100+30+25+0)*2+500 = 810.
	/// </summary>
	public Number getBuyPriceGold(Number hp,Number mp,Number atk,Number mgDamage, int rate,int lv, int star) {
		Number retVal = new Number("10");
		if (lv <= 5) {
			retVal = new Number("" + lv * 20);
		} else if (lv >= 25) {
			retVal = (hp + mp * 1.5f + atk * 2.5f + mgDamage) * rate + lv * 100;
		} else {
			retVal = (hp + mp * 1.5f + atk * 2.5f + mgDamage) * rate + lv * 50;
		}

		// A flat amount is added by star count, and a star count of 1 or anything unlisted adds
		// nothing. With the example above, star 3 gives 810+40000 = 40810.
		if (star == 2) {
			retVal = retVal + 10000;
		} else if (star == 3) {
			retVal = retVal + 40000;
		} else if (star == 4) {
			retVal = retVal + 100000;
		} else if (star == 5) {
			retVal = retVal + 1000000;
		}

		return retVal;
	}

	/// <summary>
	/// Copies _hero's stats onto this panel's inherited fields. If no SDHero was found, the fields
	/// keep their previous values.
	/// </summary>
	public void InitHeroBasicProperties()
	{
		if (_hero){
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

	}

	/// <summary>
	/// Looks up the hero's data by id and initialises _hero with the level derived from exp. It
	/// then computes the gold price from _hero's stats before addRelicEffect runs, so the price
	/// uses the stats as they were before that call.
	/// </summary>
	public void setHero() {
		int heroId = currentSelectHeroId;
		Number exp = currentSelectHeroExp;
		int heroType = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(heroId);
		SDDataManager.ROHeroData ro = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroId,0);

		int level = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp);
		_hero.initHeroData((SDConstants.CareerType)heroType,level,ro.starNum,ro.hp,ro.str,ro.def,ro.speed,ro.cri,ro.criDmg,ro.dodge,ro.dmgReduction,ro.dmgReflection,ro.goldRate,ro.mgDamage,ro.mgRate,ro.mp,ro.hpRegenPerTurn,ro.heroid,ro.name);

		int lv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp);
		int star = ro.starNum;
		// GoldRate is converted to an int here, which is the form getBuyPriceGold multiplies by.
		buyprice_gold = getBuyPriceGold( _hero.HP,  _hero.MP,  _hero.STR,  _hero.MGDamage, _hero.GoldRate.ConvertNumberToInt( _hero.GoldRate), lv, star);

		//add equip relic effect
		_hero.addRelicEffect();

		// The hero's starNum is what the skill method receives as its "level" threshold value.
		addSkillByCareerType(heroType,ro.starNum);
	}

	/// <summary>
	/// flag is cleared first and set true only after a hire succeeds. A caller can read it to tell
	/// whether this tap hired the hero.
	/// </summary>
	public void hireBtnTapped() {
		flag = false;
		// While PlayerPrefs "tut_hire" is 0, the coin and gem check is skipped. The guild-capacity
		// check still applies.
		if(PlayerPrefs.GetInt("tut_hire",0)==0 || (PersistentSingleton<SDDataManager>.Instance.GetCoin()>=buyprice_gold && PersistentSingleton<SDDataManager>.Instance.GetGem()>=buyprice_gem)) {
			if(PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight()) {
				// In that first-hire case, a player who is short of coins is not charged. A player
				// who has enough coins pays as usual.
				if(PlayerPrefs.GetInt("tut_hire",0)==0&&PersistentSingleton<SDDataManager>.Instance.GetCoin()<buyprice_gold) {
					PersistentSingleton<SDDataManager>.Instance.AddCoin(0);
				}
				else PersistentSingleton<SDDataManager>.Instance.SubCoin(buyprice_gold);
				
				PersistentSingleton<SDDataManager>.Instance.ChangeGem(-buyprice_gem);
				//产生唯一的hashcode
				string myTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString() + currentSelectHeroId.ToString();
				{
					// The hashcode is derived from the current time string followed by the hero
					// id, and setHeroOwned stores it with the hero.
					int uniqueHashcode = PersistentSingleton<SDDataManager>.Instance.getKnightUniqHashcode(myTime);

					//普通英雄招募
					PersistentSingleton<SDDataManager>.Instance.setEmployerHired(PersistentSingleton<SDGameManager>.Instance.currentEmployerIndex);
					PersistentSingleton<SDDataManager>.Instance.setHeroOwned(currentSelectHeroId, currentSelectHeroLv, currentSelectHeroExp, uniqueHashcode, _hero.Name, fightForceVal, 0);
					// The panel is hidden before rtHirePanel refreshes, so the refreshed list no
					// longer shows this panel for the hired employer.
					closeBtnTapped();

					rtHirePanel.updateEmployersState();
					
					{
						string texts=SDGameManager.T("YouGot")+" "+SDGameManager.T(_hero.Name);
						SLPopoutController.CreatePopoutMessage(texts,901,null);
						
						flag = true;
						
						//增加雇佣每日任务所需字段
						PersistentSingleton<SDDataManager>.Instance.addTargetHireNum();
						PersistentSingleton<SDDataManager>.Instance.addCareerHireNum(PersistentSingleton<SDDataManager>.Instance.getCareerHireType((SDConstants.CareerType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(currentSelectHeroId)));
						if(currentSelectHeroLv>=3)PersistentSingleton<SDDataManager>.Instance.addRarity3HireNum();
						//成就
						PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("ownKnight", 1);
						
						//英雄招募完成
						if(PlayerPrefs.GetInt("tut_hire",0)==0) PlayerPrefs.SetInt("tut_hire",1);
					}
				}
			} 
			else {
				string str = SDGameManager.T("GuildFull");
				// The upgrade hint is added only while getMaxKnightHireNum is below 33.
				if(PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum() < 33)
					str+=SDGameManager.T("UpgradeMainCastleHint");
				SLPopoutController.CreatePopoutMessage(str,901,null);
			}
		}
		else {
			//消息提示
			string str = "";
			// Coins are checked first. The store opens only when coins are enough, which means
			// gems were the shortfall.
			if(PersistentSingleton<SDDataManager>.Instance.GetCoin()<buyprice_gold) {
				str = SDGameManager.T("CoinsNotEnough");
			}
			else {
				str = SDGameManager.T("DiamondNotEnough");
				playerInfoController.inPurchaseStoreBtnTapped();
			}
			SLPopoutController.CreatePopoutMessage(str,901,null);
		}

	}

	/// <summary>
	/// Records the selected hero as owned and updates the hire counters, without charging, marking
	/// an employer or closing the panel. Power comes from the inherited stat fields, so
	/// InitHeroBasicProperties must have run for this hero first.
	/// </summary>
	public void getRareKnigts() {
		//产生唯一的hashcode
		string myTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString() + currentSelectHeroId.ToString();
		{
			int uniqueHashcode = PersistentSingleton<SDDataManager>.Instance.getKnightUniqHashcode(myTime);			
			
			//普通英雄招募
			
			Number fightForce = PersistentSingleton<SDDataManager>.Instance.getKnightPower(HP,STR,MGDamage,MP,PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp));
			PersistentSingleton<SDDataManager>.Instance.setHeroOwned(currentSelectHeroId, currentSelectHeroLv, currentSelectHeroExp, uniqueHashcode, _hero.Name, fightForce, 0);

			
			//增加雇佣每日任务所需字段
			PersistentSingleton<SDDataManager>.Instance.addTargetHireNum();
			PersistentSingleton<SDDataManager>.Instance.addCareerHireNum(PersistentSingleton<SDDataManager>.Instance.getCareerHireType((SDConstants.CareerType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(currentSelectHeroId)));
			if(currentSelectHeroLv>=3)PersistentSingleton<SDDataManager>.Instance.addRarity3HireNum();
			//成就
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("ownKnight", 1);
		}
	}

	/// <summary>
	/// Clears the text, then appends the description that GetEquipDes builds from the inherited
	/// secondary stats.
	/// </summary>
	public void setStatus() {
		heroStatus.text="";
		heroStatus.text += PersistentSingleton<SDDataManager>.Instance.GetEquipDes(CRI,CRIDmg,DODGE,DmgReduction,DmgReflection,MGRate,HPRegenPerTurn);
	}
	
	public void closeBtnTapped()
	{
		this.gameObject.SetActive(false);
	}

	public bool flag;

	/// <summary>
	/// Each listed career always gets its first skill. It gets the second and third once level
	/// reaches SKILL2_UNLOCK_REQ_STARNUM and SKILL3_UNLOCK_REQ_STARNUM. Careers not listed add no
	/// skills.
	/// </summary>
	public void addSkillByCareerType(int careerType,int level) {
		SDConstants.CareerType career = (SDConstants.CareerType)careerType;
		if(career == SDConstants.CareerType.Warrior) {
			skills.Add("Taunt");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Block");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("Slash");
		}
		else if(career == SDConstants.CareerType.Mage) {
			skills.Add("Fireball");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Storm");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("EnergyBlast");
		}
		else if(career == SDConstants.CareerType.Priest) {
			skills.Add("Heal");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Purify");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("GroupHeal");
		}
		else if(career == SDConstants.CareerType.Archer) {
			skills.Add("AOEArrow");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Shoot");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("FireArrow");
		}
		else if(career == SDConstants.CareerType.Paladin) {
			skills.Add("Bless");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Shield");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("Punish");
		}
		else if(career == SDConstants.CareerType.Thief) {
			skills.Add("Sneak");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Hide");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("Poison");
		}
		else if(career == SDConstants.CareerType.Tramp) {
			skills.Add("Drunk");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Duel");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("Bullshit");
		}
		else if(career == SDConstants.CareerType.Elf) {
			skills.Add("Protect");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Cure");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("Sleep");
		}
		else if(career == SDConstants.CareerType.Angel) {
			skills.Add("HeavenSword");
			if(level>=SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
				skills.Add("Immortality");
			if(level>=SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
				skills.Add("Revive");
		}
	}

}
