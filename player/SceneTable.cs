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
		Engine.SceneFields.Clear();
		Add("Logo", typeof(RTLogoScene), typeof(RTAndroidBackController), typeof(SDGameManager));
		Add("begin", typeof(RTOpenScene));
		Add("Open", typeof(RTStartScene));
		Add("new", typeof(optaptap), typeof(tapGoOn), typeof(jianbunengdong), typeof(bajian), typeof(jianChuXian), "jian", "tex", "pic");
		Add("HomeScene", typeof(SDHomeScene), typeof(RTHomeUIController), typeof(RTTutsController), typeof(RTSaveDataPerMin),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel));
		Add("GameScene", typeof(SDGameController), typeof(SDBattleManager), typeof(SDGameUIController), typeof(RTPotionFunctions),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel));
		Battle();
		// The field's two challenges, told apart by their tag.
		Field(typeof(RTFieldPanel), "hutPanel", c => House(c, "hutPanel", "HUT"));
		Field(typeof(RTFieldPanel), "moutainPanel", c => House(c, "moutainPanel", "MOUNTAIN"));
		// The level list of a chapter: SDLevelSelect's levelNum rows.
		Slots(typeof(SDLevelSelect), "levelItems", 10);
		// A level row's backgrounds: locked, open, and the one holding the best level.
		Slots(typeof(RTSingleLevelItem), "bgSprites", 3);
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
		Field(typeof(RTPotionPanel), "potionDetail", c => Engine.Placeholder("potionDetail", c.transform).AddComponent<RTPotionDetail>());
		Field(typeof(RTPotionPanel), "pageController", c => Engine.Placeholder("pageController", c.transform).AddComponent<RTPageController>());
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
	static void Slots(Type type, string field, int count)
	{
		Engine.SceneSlots[new KeyValuePair<Type, string>(type, field)] = count;
	}

	static void Add(string name, params object[] roots)
	{
		Engine.Scenes.Add(new KeyValuePair<string, object[]>(name, roots));
	}
}
