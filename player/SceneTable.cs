// The scene table: each scene the game loads, with the root objects it holds (a component's type,
// or the name of a blank object the scene's code finds by name), read off the code. The first row
// is the first scene. The scenes' other content is not here; the engine stand-in fills it in with
// placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.SceneSlots.Clear();
		Engine.SceneEvents.Clear();
		Engine.SceneShown.Clear();
		Add("Logo", typeof(RTLogoScene), typeof(RTAndroidBackController));
		Add("begin", typeof(RTOpenScene));
		Add("Open", typeof(RTStartScene));
		Add("new", typeof(optaptap), typeof(tapGoOn), typeof(jianbunengdong), typeof(bajian), typeof(jianChuXian), "jian", "tex", "pic");
		Add("HomeScene", typeof(SDHomeScene), typeof(RTHomeUIController), typeof(RTTutsController), typeof(RTSaveDataPerMin),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel), typeof(RTSummonPanel),
			// RTSummonPanel, the gem summon, stands on the screen: nothing in the built code opens it.
			// The panels that more than one component points at: the forge and its layers, the bag, the store.
			Panel("forgePanel", typeof(RTForgePanel)), Panel("forgeMaterialLayer", typeof(RTForgeMaterial)),
			Panel("forgeSuccessLayer", typeof(RTForgeSuccess)), Panel("forgeTenSuccessLayer", typeof(RTForgeTenSuccess)),
			Panel("bagPanel", typeof(RTBagPanel)), Panel("storePanel", typeof(RTStorePanel)));
		// The store's goods (storeItemsNum), the six things a gem summon gives, the summon logo per language.
		Slots(typeof(RTStorePanel), "storeItems", 14);
		Shown(typeof(RTStorePanel), "storeItems");
		Slots(typeof(RTSummonResult), "drops", 6);
		Shown(typeof(RTSummonResult), "drops");
		Slots(typeof(RTSummonPanel), "logoSps", 3);
		// The knight list of a knight picker, and the bag's group of slots to buy (its button and
		// background show and hide, the group stays).
		Shown(typeof(SDHeroesSelect), "pageController");
		Shown(typeof(RTBagPanel), "unlockGroup");
		// The forge result's upgrade button, paid by ticket, gem or gold, then upgrades the item.
		Event(typeof(RTCommonAdsBtn), "onSuccessEvent", typeof(RTForgeSuccess), "upgradeBtnTapped");
		Add("GameScene");
		// The level list of a chapter: SDLevelSelect's levelNum rows.
		Slots(typeof(SDLevelSelect), "levelItems", 10);
		// The ten results of a forge of ten.
		Slots(typeof(RTForgeTenSuccess), "items", 10);
		// A page of the knight lists: roundTableHeroesNumPerPage rows.
		Slots(typeof(SDPageController), "items", 33);
		// A knight's rank: five stars, each with its animation, and the off and on star sprites.
		Slots(typeof(RTKnightStar), "stars", 5);
		Slots(typeof(RTKnightStar), "starsAnim", 5);
		Slots(typeof(RTKnightStar), "starSps", 2);
		// A knight's three skill slots, and the icons of the 27 skills by code.
		Slots(typeof(SDSkillPanelController), "skillImgs", 3);
		Slots(typeof(SDSkillPanelController), "skillNames", 3);
		Slots(typeof(SDSkillPanelController), "skillIds", 3);
		Slots(typeof(SDSkillPanelController), "allSkillsSprites", 27);
		Add("customAd", typeof(CustomAd));
		Add("customAd_template", typeof(CustomAdTemplate));
		Add("NativeAdDemo", typeof(NativeAdDemo));
	}

	// A fixed set of rows that a scene holds in a component's array field, which the code indexes.
	static void Slots(Type type, string field, int count)
	{
		Engine.SceneSlots[new KeyValuePair<Type, string>(type, field)] = count;
	}

	// A named panel of a scene, hidden until the game shows it, holding these components.
	static Engine.Panel Panel(string name, params Type[] types)
	{
		return new Engine.Panel(name, types);
	}

	// A part of a component that the scene shows with it.
	static void Shown(Type type, string field)
	{
		Engine.SceneShown.Add(new KeyValuePair<Type, string>(type, field));
	}

	// A listener the scene wires to a component's UnityEvent: the method of the nearest target above it.
	static void Event(Type type, string field, Type target, string method)
	{
		Engine.SceneEvents[new KeyValuePair<Type, string>(type, field)] = new KeyValuePair<Type, string>(target, method);
	}

	static void Add(string name, params object[] roots)
	{
		Engine.Scenes.Add(new KeyValuePair<string, object[]>(name, roots));
	}
}
