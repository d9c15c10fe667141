/*
 * Fills one hire-list slot from the employer record that SDDataManager holds at employerIndex.
 * updateEmployer reads the record and copies its id and level into fields. If the record is marked
 * hired, it blanks the slot. Otherwise it calls setHero to build stats on the child SDHero, then
 * fills in the name, level, career icon, rarity frame and fight power. setHero reads the
 * employerID field, so updateEmployer must set it first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RTSingleHireItem : MonoBehaviour {
	public int employerIndex;
	public CharacterModelController employerImg;
	public Button employerBtn;
	public Text employerNameText;
	public Text employerLvText;

	public int employerID;
	public int employerLv;

	public SDSingleItem singleEmployer;
	public Text employerEmptyText;

	public Image frameImg;
	public Text levelText;

	public SDHero _hero;

	void Awake () {
		// The child SDHero is found once here; setHero, the name text and the fight power in
		// updateEmployer all read from it.
		_hero = GetComponentInChildren<SDHero> ();

	}

	public void updateEmployer(){
		GameDataEditor.GDEEmployerData e =  PersistentSingleton<SDDataManager>.Instance.getEmployer(employerIndex);

		employerID = e.employerId;
		employerLv = e.employerLv;

		int career = PersistentSingleton<SDDataManager> .Instance.getHeroCareerById(employerID);
		// A hired slot shows only the empty text, disables the button, clears every label and sets
		// itemId to 0.
		if (e.isHired) {
			employerBtn.enabled = false;
			employerEmptyText.gameObject.SetActive(true);
			employerLvText.text = string.Empty;
			singleEmployer.careerImg.sprite = Resources.Load<Sprite>("Sprites/empty");
			employerImg.setEmptyCharacterModel();
			employerNameText.text = string.Empty;
			singleEmployer .fightForceText.text = string.Empty;
			singleEmployer .itemId = 0;
		} else {
			// setHero must run before _hero.Name and its stats are read further down, or they
			// would still describe the previous employer.
			setHero ();
			employerBtn.gameObject.SetActive(true);
			employerEmptyText.gameObject.SetActive(false);
			employerBtn.enabled = true;

			// The career id is cast straight to an animation type and then used as an index into
			// careerIconSps.
			SDConstants.CharacterAnimType animType = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(employerID);
			employerImg.initCharacterModelById(employerID, animType,SDConstants.KNIGHTS_BIG_MODLE_RATIO,true);
			// employerLv - 1 indexes the rarity frames, so employerLv 1 uses frame 0 and a level
			// of 0 would index -1.
			singleEmployer .frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBattleFrameSps[employerLv-1];
			singleEmployer.careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)animType];

			PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(singleEmployer.careerImg,employerID,1f);


			// The shown level comes from experience through getLevelByExp; employerLv is only used
			// for rarity here.
			employerLvText.text = string.Empty+PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(e.n_employerExp));
			singleEmployer .itemId = employerID;
			singleEmployer .itemExp = new Number(e.n_employerExp);
			singleEmployer .itemLevel = employerLv;
			employerNameText.text = SDGameManager.T (_hero.Name);

			Number fightPower = PersistentSingleton<SDDataManager>.Instance.getKnightPower(_hero.HP,_hero.STR,_hero.MGDamage,_hero.MP,PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(e.n_employerExp)));
			singleEmployer .fightForceText.text = string.Empty+fightPower;
		}
	}

	public void setHero(){
		GameDataEditor.GDEEmployerData e =  PersistentSingleton<SDDataManager>.Instance.getEmployer(employerIndex);

		int knightId = employerID;
		Number exp = new Number(e.n_employerExp);
		int life = PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(knightId);	

		SDDataManager.ROHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(knightId ,0);
		int lv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp);

			// Career, the level derived from experience and the base stats from GetHeroDataByID go
			// into initHeroData, and relic effects are added afterwards.
			_hero.initHeroData((SDConstants.CareerType)life, lv, heroData.starNum, heroData.hp, heroData.str,  heroData.def,
				heroData.speed, heroData.cri,heroData.criDmg, heroData.dodge,heroData.dmgReduction,heroData.dmgReflection,
				heroData.goldRate,heroData.mgDamage,heroData.mgRate, heroData.mp,heroData.hpRegenPerTurn, heroData.heroid, heroData.name);				
		_hero.addRelicEffect ();
	}
}
