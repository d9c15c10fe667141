// The scene table: each scene the game loads, with the root objects it holds (a component's type,
// or the name of a blank object the scene's code finds by name), read off the code. The first row
// is the first scene. The scenes' other content is not here; the engine stand-in fills it in with
// placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SceneTable
{
	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.SceneSlots.Clear();
		Engine.SceneSlotRows.Clear();
		Engine.SceneSlotsHidden.Clear();
		Engine.SceneParts.Clear();
		Engine.SceneSharedObjects.Clear();
		Engine.SceneFields.Clear();
		Add("Logo", typeof(RTLogoScene), typeof(RTAndroidBackController), typeof(SDGameManager));
		Add("begin", typeof(RTOpenScene));
		Add("Open", typeof(RTStartScene));
		Add("new", typeof(optaptap), typeof(tapGoOn), typeof(jianbunengdong), typeof(bajian), typeof(jianChuXian), "jian", "tex", "pic");
		Add("HomeScene", typeof(SDHomeScene), typeof(RTHomeUIController), typeof(RTTutsController), typeof(RTSaveDataPerMin),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel),
			typeof(RTSaveManager), typeof(RTRedeem));
		Add("GameScene", typeof(SDGameController), typeof(SDBattleManager), typeof(SDGameUIController), typeof(RTPotionFunctions),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel));
		Battle();
		// The field's two challenges, told apart by their tag.
		Field(typeof(RTFieldPanel), "hutPanel", c => House(c, "hutPanel", "HUT"));
		Field(typeof(RTFieldPanel), "moutainPanel", c => House(c, "moutainPanel", "MOUNTAIN"));
		// The level list of a chapter: SDLevelSelect's levelNum rows.
		Slots(typeof(SDLevelSelect), "levelItems", 10);
		// The two sprites of a pair of tab buttons or of a button (selected or open, and not).
		Slots(typeof(RTSaveManager), "btSprites", 2);
		Slots(typeof(RTInvitePanel), "btSprites", 2);
		Slots(typeof(RTSingleInvite), "btnBgSps", 2);
		Slots(typeof(RTRewardWeekly), "bgSps", 2);
		// The invite panel's reward tiers, for 1, 2 and 3 invites.
		Slots(typeof(RTInvitePanel), "invites", 3);
		// The store's goods that an ad refreshes.
		Slots(typeof(RTStorePanel), "storeItems", SDConstants.storeItemsNum);
		// The knights' screens: the hire cards (SDConstants.maxHireNumPerTime), a hero or equipment
		// list's slots in rows of three (equipNumPerPage, the larger of it and
		// roundTableHeroesNumPerPage), the battle team's seats (maxKnightBattleNum), the six
		// fodder slots of training, a knight's five stars and their two sprites (empty, lit).
		Slots(typeof(RTHirePanel), "hireItems", SDConstants.maxHireNumPerTime);
		Slots(typeof(SDPageController), "items", 60, 3, true);
		Slots(typeof(SDHeroSelect), "heroes", 6);
		Slots(typeof(RTTrainPageController), "items", 6);
		Slots(typeof(RTKnightStar), "stars", 5);
		Slots(typeof(RTKnightStar), "starsAnim", 5);
		Slots(typeof(RTKnightStar), "starSps", 2);
		// A knight's skill row: up to three skills (addSkillByCareerType), 27 skill icons by code.
		Slots(typeof(SDSkillPanelController), "skillImgs", 3);
		Slots(typeof(SDSkillPanelController), "skillIds", 3);
		Slots(typeof(SDSkillPanelController), "skillNames", 3);
		Slots(typeof(SDSkillPanelController), "allSkillsSprites", 27);
		// A level row's three backgrounds (open, locked, the current one).
		Slots(typeof(RTSingleLevelItem), "bgSprites", 3);
		// Lists shown inside their panels, each panel with its own.
		Part(typeof(RTKnightManagePanel), "pageController");
		Part(typeof(SDHeroesSelect), "pageController");
		Part(typeof(SDEquipSelect), "pageController");
		Part(typeof(RTTrainPanel), "pageController");
		Part(typeof(SDLevelSelect), "heroSelect");
		// The altar's star-up panel opens from the field (RTFieldPanel.altarBtnTapped).
		Part(typeof(RTFieldPanel), "rTStarUpPanel", false);
		// A knight's detail holds the two stone slots it binds by child order (SDHeroDetail.setHero).
		Part(typeof(SDHeroDetail), "_stone1");
		Part(typeof(SDHeroDetail), "_stone2");
		// The red dots of these screens, each its own (not one shared by every field of that type).
		Part(typeof(SDHomeScene), "fieldRedDotController");
		Part(typeof(RTLeague), "redDotController");
		Part(typeof(RTLeague), "redDotAchieve");
		Part(typeof(RTLeague), "redDotCongress");
		Part(typeof(RTHirePanel), "redDotController");
		Part(typeof(RTTrainPanel), "redDotController");
		Part(typeof(RTFieldPanel), "redDotController");
		Part(typeof(SDHeroDetail), "redDotController");
		// A hire card's item is on its button (RTHirePanel.autoHireBtnTapped reads it there).
		Shared(typeof(RTSingleHireItem), "singleEmployer", "employerBtn");
		Add("customAd", typeof(CustomAd));
		Add("customAd_template", typeof(CustomAdTemplate));
		Add("NativeAdDemo", typeof(NativeAdDemo));
	}

	// GameScene's content the code reads: where the units stand, the prefabs SDGameController makes
	// them from, the end panels, and the layer a touch picks a unit on.
	static void Battle()
	{
		// Heroes face right from the left side, enemies (addEnemy's five places) face them.
		Field(typeof(SDGameController), "HeroPositions", c => Row(c, "HeroPosition", SDConstants.maxKnightBattleNum, -1f));
		Field(typeof(SDGameController), "EnemyPositions", c => Row(c, "EnemyPosition", 5, 1f));
		Slots(typeof(SDGameController), "EnemyPosBgEffect", 5);
		// setupBackgroundImg: the tower's ten ten-floor blocks, then the Hut and the Mountain.
		Slots(typeof(SDGameController), "backgroundSps", 12);
		Slots(typeof(SDGameController), "backgroundParticles", 12);
		// The units stand under the battle manager, which their action panels find among their parents.
		foreach (string parent in new[] { "heroParent", "enemyParent" })
			Field(typeof(SDGameController), parent, c => Object.FindObjectOfType<SDBattleManager>() is SDBattleManager m ? Engine.Placeholder(parent, m.transform).transform : null);
		Field(typeof(SDGameController), "heroPrefab", c => Unit("hero", SDConstants.CharacterType.Hero, SDConstants.HERO_TAG, SDConstants.ENERMY_TAG));
		Field(typeof(SDGameController), "enemyPrefab", c => Unit("enemy", SDConstants.CharacterType.Enemy, SDConstants.ENERMY_TAG, SDConstants.HERO_TAG));
		Field(typeof(SDGameController), "bossPrefab", c => Unit("boss", SDConstants.CharacterType.Enemy, SDConstants.ENERMY_TAG, SDConstants.HERO_TAG,
			typeof(RTBossAOE), typeof(RTBossHeal), typeof(RTBossShield)));
		// A run ends on one panel per mode, won or lost: both show the run's gold with SDGameSuccess
		// and RTAdsInit doubles it through gameSuccess or gameSuccessHut alone; SDGameFail's home
		// and replay buttons are on it.
		foreach (string layer in new[] { "gameSuccessLayer", "gameSuccessHutLayer" })
			Field(typeof(SDGameController), layer, c => Engine.Placeholder(layer, c.transform, false).AddComponent<SDGameSuccess>().gameObject.AddComponent<SDGameFail>().transform);
		Field(typeof(SDGameController), "gameFailLayer", c => ((SDGameController)c).gameSuccessLayer);
		Field(typeof(SDGameController), "gameFailHutLayer", c => ((SDGameController)c).gameSuccessHutLayer);
		Field(typeof(RTAdsInit), "gameSuccess", c => Layer("gameSuccessLayer")?.GetComponent<SDGameSuccess>());
		Field(typeof(RTAdsInit), "gameSuccessHut", c => Layer("gameSuccessHutLayer")?.GetComponent<SDGameSuccess>());
		Field(typeof(RTAdsInit), "revivePanel", c => Layer("gameReviveLayer")?.GetComponent<RTGameRevive>());
		// A boss's chests: closed, open.
		Slots(typeof(SDBonus), "boxState", 2);
		// The potion panel shows its list and the chosen potion's detail.
		Part(typeof(RTPotionPanel), "potionDetail");
		Part(typeof(RTPotionPanel), "pageController");
		// The units are on the Default layer.
		Field(typeof(SDBattleManager), "mask", c => (LayerMask)LayerMask.GetMask("Default"));
	}

	static RTHousePanel House(Component owner, string name, string tag)
	{
		RTHousePanel house = Engine.Placeholder(name, owner.transform, false).AddComponent<RTHousePanel>();
		house.HOUSETAG = tag;
		return house;
	}

	static Transform Layer(string name)
	{
		SDGameController controller = Object.FindObjectOfType<SDGameController>();
		return controller == null ? null : (Transform)typeof(SDGameController).GetField(name).GetValue(controller);
	}

	// n places in a row along x, step apart.
	static Transform[] Row(Component owner, string name, int n, float step)
	{
		var row = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			row[i] = Engine.Placeholder(name + i, owner.transform, false).transform;
			row[i].localPosition = new Vector3(step * (i + 1), 0f, 0f);
		}
		return row;
	}

	// The skills SDActionPanelController.addSkill finds by index, in its order: each aimed at the
	// heroes or the enemies as the skill's code uses its target.
	static readonly Type[] heroSkills = { typeof(RTTaunt), typeof(RTBlock), typeof(RTSlash), typeof(RTFireball), typeof(RTStorm),
		typeof(RTEnergyBlast), typeof(RTHeal), typeof(RTPurify), typeof(RTGroupHeal), typeof(RTAOEArrow), typeof(RTShoot),
		typeof(RTFireArrow), typeof(RTBless), typeof(RTShield), typeof(RTPunish), typeof(RTSneak), typeof(RTHide), typeof(RTPoison),
		typeof(RTDrunk), typeof(RTDuel), typeof(RTBullshit), typeof(RTProtect), typeof(RTCure), typeof(RTSleep),
		typeof(RTHeavenSword), typeof(RTImmortality), typeof(RTRevive) };
	static readonly Type[] onHeroes = { typeof(RTTaunt), typeof(RTBlock), typeof(RTHeal), typeof(RTPurify), typeof(RTGroupHeal),
		typeof(RTBless), typeof(RTShield), typeof(RTHide), typeof(RTDrunk), typeof(RTProtect), typeof(RTCure),
		typeof(RTImmortality), typeof(RTRevive) };
	const int SkillMp = 3;

	// A battle unit's prefab: SDBattleUnit with the collider a touch hits, its bars, its model and
	// its action panel, whose default skill is a plain attack on the other side (a hero's other
	// skills are added from allSkillsPrefab; an enemy's are on its panel). nameColors: a hero's
	// name by its stars, white, blue, purple, gold, red.
	static Transform Unit(string name, SDConstants.CharacterType type, string tag, string foeTag, params Type[] ownSkills)
	{
		GameObject go = Engine.Placeholder(name, null);
		go.tag = tag;
		go.AddComponent<BoxCollider2D>();
		SDBattleUnit unit = go.AddComponent<SDBattleUnit>();
		unit._battleUnitType = type;
		unit._hpController = Engine.Placeholder("hp", go.transform).AddComponent<SDHpController>();
		unit._mpController = Engine.Placeholder("mp", go.transform).AddComponent<SDMpController>();
		unit.unit_character_model = Engine.Placeholder("model", go.transform).AddComponent<CharacterModelController>();
		unit.nameColors = new[] { Color.white, Color.blue, new Color(0.6f, 0.2f, 0.8f), new Color(1f, 0.8f, 0f), Color.red };
		SDActionPanelController panel = Engine.Placeholder("actionPanel", go.transform).AddComponent<SDActionPanelController>();
		if (type == SDConstants.CharacterType.Hero)
		{
			panel._defalutSkill = Skill(typeof(SDAttack), foeTag, 0, panel.transform);
			panel.allSkillsPrefab = heroSkills.Select(s => Skill(s, onHeroes.Contains(s) ? tag : foeTag, SkillMp, null).transform).ToArray();
		}
		else
		{
			// An enemy's panel is never shown: its skills are on the panel, which initActionPanel
			// searches while the enemy waits hidden.
			foreach (Type skill in new[] { typeof(SDAttack) }.Concat(ownSkills)) Skill(skill, foeTag, 0, panel.transform, panel.gameObject);
		}
		panel.skillPos = Row(panel, "skillPos", 3, 1f);
		return go.transform;
	}

	static SDBasicSkillController Skill(Type type, string targetTag, int mp, Transform parent, GameObject on = null)
	{
		var skill = (SDBasicSkillController)(on ?? Engine.Placeholder(type.Name, parent)).AddComponent(type);
		skill.TargetTag = targetTag;
		skill.ConsumeMpPerTime = mp;
		skill.showDieTarget = type == typeof(RTRevive);
		return skill;
	}

	// What a scene holds in a component's field, read off the code.
	static void Field(Type type, string field, Func<Component, object> value)
	{
		Engine.SceneFields[new KeyValuePair<Type, string>(type, field)] = value;
	}

	// A fixed set of rows that a scene holds in a component's array field, which the code indexes.
	// perRow: the slots stand in rows of that many, each row their parent; hidden: they start
	// hidden, as the code shows the ones it fills.
	static void Slots(Type type, string field, int count, int perRow = 0, bool hidden = false)
	{
		var key = new KeyValuePair<Type, string>(type, field);
		Engine.SceneSlots[key] = count;
		if (perRow > 0) Engine.SceneSlotRows[key] = perRow;
		if (hidden) Engine.SceneSlotsHidden.Add(key);
	}

	// A field whose object is its owner's own: a shown part (a list in its panel), or with
	// shown false a panel it opens.
	static void Part(Type type, string field, bool shown = true)
	{
		Engine.SceneParts[new KeyValuePair<Type, string>(type, field)] = shown;
	}

	// A field whose component is on the object of another field of the same owner.
	static void Shared(Type type, string field, string holder)
	{
		Engine.SceneSharedObjects[new KeyValuePair<Type, string>(type, field)] = holder;
	}

	static void Add(string name, params object[] roots)
	{
		Engine.Scenes.Add(new KeyValuePair<string, object[]>(name, roots));
	}
}
