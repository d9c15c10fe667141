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
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSettingPanel));
		Add("GameScene");
		// The level list of a chapter: SDLevelSelect's levelNum rows.
		Slots(typeof(SDLevelSelect), "levelItems", 10);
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
