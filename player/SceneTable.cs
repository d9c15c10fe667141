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
		Add("Logo", typeof(RTLogoScene), typeof(RTAndroidBackController));
		Add("begin", typeof(RTOpenScene));
		Add("Open", typeof(RTStartScene));
		Add("new", typeof(optaptap), typeof(tapGoOn), typeof(jianbunengdong), typeof(bajian), typeof(jianChuXian), "jian", "tex", "pic");
		Add("HomeScene", typeof(SDHomeScene), typeof(RTHomeUIController), typeof(RTTutsController), typeof(RTSaveDataPerMin),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel),
			typeof(RTSaveManager), typeof(RTRedeem));
		Add("GameScene");
		// The level list of a chapter: SDLevelSelect's levelNum rows.
		Slots(typeof(SDLevelSelect), "levelItems", 10);
		// The two sprites of a pair of tab buttons or of a button (selected or open, and not).
		Slots(typeof(RTSaveManager), "btSprites", 2);
		Slots(typeof(RTInvitePanel), "btSprites", 2);
		Slots(typeof(RTSingleInvite), "btnBgSps", 2);
		Slots(typeof(RTRewardWeekly), "bgSps", 2);
		// The invite panel's reward tiers, for 1, 2 and 3 invites.
		Slots(typeof(RTInvitePanel), "invites", 3);
		// The hire hall's knights and the store's goods that an ad refreshes.
		Slots(typeof(RTHirePanel), "hireItems", SDConstants.maxHireNumPerTime);
		Slots(typeof(RTStorePanel), "storeItems", SDConstants.storeItemsNum);
		Add("customAd", typeof(CustomAd));
		Add("customAd_template", typeof(CustomAdTemplate));
		Add("NativeAdDemo", typeof(NativeAdDemo));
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
