// The scene table: each scene the game loads, with the root objects it holds (a component's type,
// or the name of a blank object the scene's code finds by name), read off the code. The first row
// is the first scene. The scenes' other content is not here; the engine stand-in fills it in with
// placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public static class SceneTable
{
	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.SceneSlots.Clear();
		Engine.SceneSlotRows.Clear();
		Engine.SceneSlotsHidden.Clear();
		Engine.SceneSlotKinds.Clear();
		Engine.ScenePrefabs.Clear();
		Engine.SceneSameObjects.Clear();
		Engine.SceneParts.Clear();
		Engine.SceneSharedObjects.Clear();
		Engine.SceneValues.Clear();
		Engine.SceneEvents.Clear();
		wires.Clear();
		Add("Logo", typeof(RTLogoScene), typeof(RTAndroidBackController), typeof(SDGameManager));
		Add("begin", typeof(RTOpenScene));
		Add("Open", typeof(RTStartScene));
		Add("new", typeof(optaptap), typeof(tapGoOn), typeof(jianbunengdong), typeof(bajian), typeof(jianChuXian), "jian", "tex", "pic");
		Add("HomeScene", typeof(SDHomeScene), typeof(RTHomeUIController), typeof(RTTutsController), typeof(RTSaveDataPerMin),
			// The store stands before RTAdsInit, which hides the store's random-equipment button.
			Panel("storePanel", typeof(RTStorePanel)),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController), typeof(RTSaveManager),
			typeof(RTRedeem), typeof(RTMainTarget), typeof(SDReactiveDoor), typeof(RTDebugManager), typeof(RTHomeSkin),
			typeof(RTPushManager), typeof(RTSummonPanel),
			// RTSummonPanel, the gem summon, stands on the screen: nothing in the built code opens it.
			// The panels that more than one component points at: the forge and its layers, the bag, the
			// store (above), and the league's hire panel, knight list and buildings (the knight list
			// opens the hire panel and the buildings, each refreshes the knight list, the rewarded ad
			// re-rolls the hire panel's knights).
			Panel("forgePanel", typeof(RTForgePanel)), Panel("forgeMaterialLayer", typeof(RTForgeMaterial)),
			Panel("forgeSuccessLayer", typeof(RTForgeSuccess)), Panel("forgeTenSuccessLayer", typeof(RTForgeTenSuccess)),
			Panel("bagPanel", typeof(RTBagPanel)), Panel("hirePanel", typeof(RTHirePanel)),
			Panel("knightManagePanel", typeof(RTKnightManagePanel)), Panel("decorationPanel", typeof(RTDecorationPanel)),
			// The tutorial overlay with the tutorials' steps, last: what its steps point at is there.
			Panel("popoutIntro", typeof(SLPopoutIntro), typeof(SLTutsManager)));
		Add("GameScene", typeof(SDGameController), typeof(SDBattleManager), typeof(SDGameUIController), typeof(RTPotionFunctions),
			typeof(RTAdsInit), typeof(RTAdsController), typeof(SLPlayerInfoController));
		Battle();
		// The level list of a chapter: SDLevelSelect's levelNum rows.
		Slots(typeof(SDLevelSelect), "levelItems", 10);
		// The two sprites of a pair of tab buttons or of a button (selected or open, and not).
		Slots(typeof(RTSaveManager), "btSprites", 2);
		Slots(typeof(RTInvitePanel), "btSprites", 2);
		Slots(typeof(RTSingleInvite), "btnBgSps", 2);
		Slots(typeof(RTRewardWeekly), "bgSps", 2);
		// The invite panel's reward tiers, for 1, 2 and 3 invites.
		Slots(typeof(RTInvitePanel), "invites", 3);
		// The store's goods (storeItemsNum), the six things a gem summon gives, the summon logo per
		// language, and the ten results of a forge of ten.
		Slots(typeof(RTStorePanel), "storeItems", SDConstants.storeItemsNum);
		Slots(typeof(RTSummonResult), "drops", 6);
		Slots(typeof(RTSummonPanel), "logoSps", 3);
		Slots(typeof(RTForgeTenSuccess), "items", 10);
		// The bag's group of slots to buy (its button and background show and hide, the group stays).
		Part(typeof(RTBagPanel), "unlockGroup");
		// The forge result's upgrade button, paid by ticket, gem or gold, then upgrades the item.
		Event(typeof(RTCommonAdsBtn), "onSuccessEvent", typeof(RTForgeSuccess), "upgradeBtnTapped");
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
		// The buildings' upgrade effects, one over each building by SDConstants.BuildingType.
		Slots(typeof(RTDecorationPanel), "upgradeImgs", 10, 0, true);
		// The gold workplaces: one of each SDConstants.JobsType, each with the six backgrounds.
		Slots(typeof(RTJobsPanel), "jobs", 6);
		Value(typeof(RTJobsPanel), "jobs", (c, i) => ((RTSingleJob)c).jobsType = (SDConstants.JobsType)i);
		Slots(typeof(RTSingleJob), "bgSps", 6);
		// The mines are on the jobs screen (the home's dispatchPanel; the mines' tutorial is
		// "tut_jobs"): the wood, stone and copper mine, each open from the level passed at which
		// the data manager's speed for it starts (get*MineSpeed), and the exchange's rows: the five
		// materials of a type (material.csv).
		Value(typeof(SDHomeScene), "dispatchPanel", (c, i) => c.gameObject.AddComponent<RTDispatchPanel>());
		Mine("woodMission", SDConstants.MineType.WoodMine, 1);
		Mine("stoneMission", SDConstants.MineType.StoneMine, 5);
		Mine("copperMission", SDConstants.MineType.CopperMine, 10);
		Slots(typeof(RTDispatchExchange), "exchangeItems", 5);
		// The home screen's store is the one the player's info bar opens (its subscriber's weekly
		// reward, the panel a purchase or a restore reports to). A store's price texts stand in the
		// order of its products (50, 300 and 800 gems, then the subscription, whose text shows a
		// subscriber's state); its store listener is on the store bridge's object, which reports a
		// restore to it.
		Same(typeof(SLPlayerInfoController), "inPurchaseStorePanelGP", typeof(SDHomeScene), "inPurchaseStorePanelGP");
		Slots(typeof(RTPurchasePanel), "priceTexts", 4);
		Shared(typeof(RTPurchasePanel), "shopListener", "externalManager");
		// The double-coin offer: its button opens its store, a purchase panel whose buy button buys
		// the offer (RTPurchasePanel.buyDoubleCoinSuccess finds the offer above it).
		Value(typeof(RTDoubleCoinPanel), "doubleCoinStore", (c, i) => c.gameObject.AddComponent<RTPurchasePanel>());
		// The store a paid purchase reports to grants the double coin to the home screen's offer.
		Value(typeof(SDHomeScene), "doubleCoinGP", (c, i) =>
			c.transform.parent.GetComponent<SDHomeScene>().inPurchaseStorePanelGP.doubleCoinPanelGP = c.GetComponent<RTDoubleCoinPanel>());
		Value(typeof(RTDoubleCoinPanel), "buyBtn", (c, i) => c.transform.SetParent(c.transform.parent.GetComponent<RTDoubleCoinPanel>().doubleCoinStore, false));
		// The store's random-equipment button, which the ad that gives the equipment hides.
		Same(typeof(RTAdsInit), "equipBtn", typeof(RTStorePanel), "getRandomEquipBtn");
		// The equipment that ad gives shows in a detail of its own (not the store's), with an item of
		// its own, which RTAdsInit marks sold, and no buy button: it only shows what was given.
		Part(typeof(RTAdsInit), "bonusEquipDeatil", false);
		Value(typeof(RTAdsInit), "bonusEquipDeatil", (c, i) =>
		{
			var detail = (RTStoreItemDetail)c;
			detail.equipItem = Engine.Placeholder("bonusEquip", c.transform, false).AddComponent<SDSingleEquipItem>();
			detail.buyBtn.gameObject.SetActive(false);
			detail.buyGemBtn.gameObject.SetActive(false);
		});
		// Quests: the council's three NPCs, each with its id; a quest row's and the main quest's
		// button backgrounds and hints (in progress, done); the panels the main quest leads to
		// (hire, train, level select, forge, buildings, targets).
		Slots(typeof(RTCongressPanel), "congressNPCs", 3);
		Value(typeof(RTCongressPanel), "congressNPCs", (c, i) => ((RTCongressNPC)c).npcId = i);
		Prefab(typeof(RTTargetPanel), "singleTargetPrefab");
		Prefab(typeof(RTAchievementPanel), "singleAchievePrefab");
		Slots(typeof(RTSingleTarget), "btnBgSps", 2);
		Slots(typeof(RTMainTarget), "btnBgSps", 2);
		Slots(typeof(RTMainTarget), "hintBgSps", 2);
		Slots(typeof(RTMainTarget), "scenes", 6, 0, true);
		// The achievements' rows stand in their scroll view's content, where the sort finds them.
		Value(typeof(RTAchievementPanel), "scrollRect", (c, i) =>
			c.transform.parent.GetComponent<RTAchievementPanel>().achieveParent.SetParent(((UnityEngine.UI.ScrollRect)c).content, false));
		// The seven days of the sign-in, each cell's two backgrounds (plain, today's) and two
		// rewards (gold, gem); the home screen's badges that it checks on start: the sign-in's and
		// the forge's, which the sign-in and the forge panel check too, and the store's, the novice
		// gift's and the targets' (below).
		Slots(typeof(RTSignUpPanel), "signUpItems", 7);
		Slots(typeof(RTSignUpItem), "bgSprites", 2);
		Slots(typeof(RTSignUpItem), "contentSprites", 2);
		Slots(typeof(SDHomeScene), "reddotsController", typeof(RTRedDotSignUp), typeof(RTReddotForge),
			typeof(RTRedDotStore), typeof(RTRedDotNoviceGift), typeof(RTRedDotTarget));
		// The badge fields whose check a badge class does hold that class: the store's (the day's free
		// equipment), the in-app stores' (the novice gift; with the three gifts' pictures) and the
		// targets' are the home screen's badges above, which the target buttons, panels and tutorial
		// check too; the target badge's sprites (done, a number). The invite badges of the settings
		// and the account, the training's and each workplace's (which finds its workplace above it)
		// are their owner's own.
		Kind(typeof(RTStorePanel), "redDotController", typeof(RTRedDotStore));
		Kind(typeof(RTPurchasePanel), "redDotController", typeof(RTRedDotNoviceGift));
		Slots(typeof(RTPurchasePanel), "noviceGiftSps", 3);
		Kind(typeof(SLPlayerInfoController), "redDotTarget", typeof(RTRedDotTarget));
		Kind(typeof(RTCongressPanel), "targetRedDotController", typeof(RTRedDotTarget));
		Kind(typeof(RTTargetPanel), "redDotController", typeof(RTRedDotTarget));
		Kind(typeof(RTTutsController), "targetRedDot", typeof(RTRedDotTarget));
		Slots(typeof(RTRedDotTarget), "redDotSprites", 2);
		Part(typeof(RTSettingPanel), "inviteRedDot1");
		Kind(typeof(RTSettingPanel), "inviteRedDot1", typeof(RTReddotInvite));
		Part(typeof(RTSettingPanel), "inviteRedDot2");
		Kind(typeof(RTSettingPanel), "inviteRedDot2", typeof(RTReddotInvite));
		Part(typeof(RTSaveManager), "redDotController");
		Kind(typeof(RTSaveManager), "redDotController", typeof(RTReddotInvite));
		Kind(typeof(RTTrainPanel), "redDotController", typeof(RTReddotTrain));
		Part(typeof(RTSingleJob), "redDotController");
		Kind(typeof(RTSingleJob), "redDotController", typeof(RTRedDotSingleJob));
		// The elf stone store's relics (SDConstants.elfStoreStoneNum).
		Slots(typeof(RTElfStorePanel), "elfstoneItems", SDConstants.elfStoreStoneNum);
		// The ad SDK's demo menu: its buttons load the three demo scenes below, whose back buttons
		// load build index 0 (here the game's first scene). The code names no scene for it; its
		// row is named after its script, as NativeAdDemo's is.
		Add("MobGiAdDemo", typeof(MobGiAdDemoScript));
		// The settings panel (SLPlayerInfoController.settingBtnTapped opens settingPanelGP) with its
		// push switch (RTAndroidPush) and the links to the terms of use (RTLinkText type 0) and the
		// privacy policy (type 1); the intro it opens stands beside it, as it hides the panel, with
		// the button that closes it.
		Value(typeof(SLPlayerInfoController), "settingPanelGP", (c, i) =>
		{
			c.gameObject.AddComponent<RTSettingPanel>();
			c.gameObject.AddComponent<RTAndroidPush>();
			Link(c.transform, "termsOfUse", 0);
			Link(c.transform, "privacyPolicy", 1);
		});
		Value(typeof(RTSettingPanel), "introPanel", (c, i) =>
		{
			var close = new GameObject("introCloseBtn");
			close.transform.SetParent(c.transform, false);
			close.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(c.transform.parent.GetComponent<RTSettingPanel>().introCloseBtnTapped);
			c.transform.SetParent(c.transform.parent.parent, false);
			c.gameObject.SetActive(false);
		});
		// The tutorial's story dialogs (SLDialogsManager.dialogs_*): a line each, the dialog's name.
		Value(typeof(RTTutsController), "dialogsManager", (c, i) =>
		{
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.FieldType == typeof(List<SLSceneDialog_Dialog>))
					f.SetValue(c, new List<SLSceneDialog_Dialog> { new SLSceneDialog_Dialog { content = f.Name } });
		});
		// The dialog layer is one button: each tap on it shows the next line. An achievement's
		// reward is taken with its receive button.
		Value(typeof(RTHomeUIController), "dialogLayer", (c, i) => c.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(((SLDialogManager)c).nextDialogBtnTapped));
		Button(typeof(RTSingleAchieve), "achieveReceiveBtn", "achieveBtnTapped");
		Buttons();
		// The tutorials' guided steps, set on the home screen's overlay (a root of the scene, not one
		// made for a field elsewhere) as the scene is made; its pointer shows.
		Part(typeof(SLPopoutIntro), "pointer");
		Value(typeof(SLPopoutIntro), "pointer", (c, i) =>
		{
			if (c.transform.parent.parent == null) Tutorials(c.transform.parent.GetComponent<SLPopoutIntro>());
		});
		// findLevel1Btn finds the level rows in the level choice.
		Same(typeof(RTTutsController), "levelContent", typeof(SDHomeScene), "levelSelectPanel");
		Add("customAd", typeof(CustomAd));
		Add("customAd_template", typeof(CustomAdTemplate));
		Add("NativeAdDemo", typeof(NativeAdDemo));
		// The makers' test scripts: no scene is named for them either; each row is named after its
		// script, so a player can open it.
		Add("NumberTest", typeof(NumberTest));
		Add("MyCalculate", typeof(MyCalculate));
		Add("PelnolixMerge", typeof(PelnolixMerge));
		Add("RTSaveDebug", typeof(RTSaveDebug));
	}

	// The buttons that the code hides, shows or switches off, each wired to what its press calls (a
	// hire card's is the button its item is on).
	static void Buttons()
	{
		// The store's and the relic store's goods (a slot opens its detail; a gem bundle is bought
		// on it) and their details' buy buttons.
		Button(typeof(SDSingleEquipItem), "buyButton", "StoreItemDetailBtnTapped");
		Button(typeof(SDSingleEquipItem), "buyButton", "buyBtnTapped");
		Button(typeof(RTSingleElfStoneItem), "buyButton", "BtnTapped");
		Button(typeof(RTSingleElfStoneItem), "buyButton", "buyBtnTapped");
		Button(typeof(RTStoreItemDetail), "buyBtn", "buyBtnTapped");
		Button(typeof(RTStoreItemDetail), "buyGemBtn", "buyBtnTapped");
		Button(typeof(RTElfItemDetail), "buyBtn", "buyBtnTapped");
		// Rewards a tier or a day pays once.
		Button(typeof(RTSingleInvite), "rewardBtn", "getRewardBtnTapped");
		Button(typeof(RTSingleCharge), "rewardBtn", "getRewardBtnTapped");
		Button(typeof(RTSingleConsumeGem), "rewardBtn", "getRewardBtnTapped");
		Button(typeof(RTRewardWeekly), "GetRewardBtn", "getRewardBtnTapped");
		Button(typeof(RTRewardWeekly), "rewardBtn", "getRewardBtnTapped");
		Button(typeof(RTSingleAds), "watchAdsBtn", "btnTapped");
		// The home screen (its ad's and sign-in's buttons stand shown; the code hides them), the
		// league and the ads they offer.
		Part(typeof(SDHomeScene), "watchAdsBtn");
		Part(typeof(SDHomeScene), "signUpBtn");
		Button(typeof(SDHomeScene), "watchAdsBtn", typeof(RTAdsController), "watchAdsFor5Gem");
		Button(typeof(SDHomeScene), "leagueBtn", "LeagueBtnTapped");
		Button(typeof(SDHomeScene), "signUpBtn", "signUpBtnTappped");
		Button(typeof(RTLeague), "closeBtn", "closeBtnTapped");
		Button(typeof(RTStorePanel), "getRandomEquipBtn", typeof(RTAdsController), "watchAdsForRandomEquip");
		Button(typeof(RTDoubleCoinPanel), "doubleCoinBtn", "doubleCoinBtnTapped");
		Button(typeof(RTDoubleCoinPanel), "buyBtn", typeof(RTPurchasePanel), "buyDoubleCoin");
		Button(typeof(RTPurchasePanel), "noviceGift", "buyNoviceGift");
		Button(typeof(SDGameSuccess), "doubleCoinBtn", typeof(RTAdsController), "watchAdsForDoublebattleCoin");
		Button(typeof(RTAdsInit), "revivePanel", typeof(RTAdsController), "watchAdsForRevive");
		Button(typeof(RTCommonAdsBtn), "adsBtn", typeof(RTAdsController), "watchAdsForEquipUpgrade");
		Button(typeof(RTCommonAdsBtn), "adsTicketBtn", "adsTicketBtnTapped");
		Button(typeof(RTCommonAdsBtn), "gemBtn", "gemBtnTapped");
		Button(typeof(RTCongressNPC), "npcBtn", "npcBtnTapped");
		// The bag, the forge, the mines, the hire panel and training.
		Button(typeof(RTBagItemDetail), "useBtn", "useBtnTapped");
		Button(typeof(RTBagItemDetail), "sellAllBtn", "sellAllBtnTapped");
		Button(typeof(RTBagItemDetail), "summonBtn", "summonBtnTapped");
		Button(typeof(RTSingleBagGroup), "unlockBtn", "unlockBtnTapped");
		Button(typeof(RTForgeTenSuccess), "quickSellBtn", "quickSellRarity1Items");
		Button(typeof(RTDispatchMission), "upgradeBtn", "upgradeBtnTapped");
		Button(typeof(RTHirePanel), "freeRefreshBtn", "freeRefreshKnightsBtnTapped");
		Button(typeof(RTHirePanel), "adsRefreshBtn", typeof(RTAdsController), "watchAdsForKnightsRefresh");
		Button(typeof(RTSingleTrainItem), "addBtn", typeof(RTTrainPageController), "addTrainKnightBtnTapped");
		Button(typeof(RTSingleTrainItem), "removeBtn", "removeBtnTapped");
		// A battle's potion: its button, the chosen potion's use, and the cancel that a used potion
		// shows on the battle screen after its panel has closed.
		Button(typeof(SDBattleManager), "potionButton", "potionBtnTapped");
		Button(typeof(RTPotionDetail), "useBtn", "useBtnTapped");
		Same(typeof(RTPotionDetail), "cancelBtn", typeof(SDBattleManager), "cancelButton");
		Button(typeof(RTPotionDetail), "cancelBtn", "cancelUseBtnTapped");
		// The account: sign in and out, and the countdowns that guard the cloud save's upload and
		// download, a phone login's code and the invites, in the panels that show their buttons.
		Button(typeof(RTSaveManager), "loginBtn", "loginBtnTapped");
		Button(typeof(RTSaveManager), "accountBtn", "logoutBtnTapped");
		Button(typeof(RTSettingPanel), "backHomeBtn", "backHomeBtnTapped");
		Countdown(typeof(RTSaveManager), "uploadCD", "savePanel", typeof(RTSaveManager), "uploadBtnTapped", null);
		Countdown(typeof(RTSaveManager), "downloadCD", "savePanel", typeof(RTSaveManager), "downloladBtnTapped", "downloadData");
		Countdown(typeof(RTSaveManager), "getCodeCD", "loginPanel", typeof(RTSaveManager), "getCodeBtnTapped", "getCode");
		Countdown(typeof(RTSaveManager), "inviteBtn", "savePanel", typeof(RTSaveManager), "inviteBtnTapped", null);
		Countdown(typeof(RTSettingPanel), "uploadCD", null, typeof(RTSaveManager), "uploadBtnTapped", null);
		Countdown(typeof(RTSettingPanel), "downloadCD", null, typeof(RTSaveManager), "downloladBtnTapped", "downloadData");
	}

	// A countdown (RTCountDown) on the object of the button it guards, shown in the owner's panel of
	// that name (else in the owner), so that its Update runs while the panel shows. Its key in
	// PlayerPrefs (TAG, set in the editor) is invented where given: the code's default names the
	// upload, and the download's and the code's times are their own (the invites' is never read).
	static void Countdown(Type type, string field, string panel, Type target, string method, string tag)
	{
		Part(type, field);
		Value(type, field, (c, i) =>
		{
			var countdown = (RTCountDown)c;
			countdown.cdBtn = c.gameObject.AddComponent<UnityEngine.UI.Button>();
			if (tag != null) countdown.TAG = tag;
			if (panel != null) c.transform.SetParent((Transform)type.GetField(panel).GetValue(c.transform.parent.GetComponent(type)), false);
		});
		Button(type, field, target, method);
	}

	// GameScene's content the code reads: where the units stand, the prefabs SDGameController makes
	// them from, the end panels; and the level choice's chapters, the field's two challenges.
	static void Battle()
	{
		// Heroes face right from the left side, enemies (addEnemy's five places) face them.
		Slots(typeof(SDGameController), "HeroPositions", SDConstants.maxKnightBattleNum);
		Value(typeof(SDGameController), "HeroPositions", (c, i) => c.transform.localPosition = new Vector3(-1 - i, 0f, 0f));
		Slots(typeof(SDGameController), "EnemyPositions", 5);
		Value(typeof(SDGameController), "EnemyPositions", (c, i) => c.transform.localPosition = new Vector3(1 + i, 0f, 0f));
		Slots(typeof(SDGameController), "EnemyPosBgEffect", 5);
		// setupBackgroundImg: the tower's ten ten-floor blocks, then the Hut and the Mountain.
		Slots(typeof(SDGameController), "backgroundSps", 12);
		Slots(typeof(SDGameController), "backgroundParticles", 12);
		// The units stand under the battle manager, which their action panels find among their parents.
		foreach (string parent in new[] { "heroParent", "enemyParent" })
			Value(typeof(SDGameController), parent, (c, i) => c.transform.SetParent(Object.FindObjectOfType<SDBattleManager>()?.transform ?? c.transform.parent, false));
		Prefab(typeof(SDGameController), "heroPrefab");
		Value(typeof(SDGameController), "heroPrefab", (c, i) => Unit(c.gameObject, SDConstants.CharacterType.Hero, SDConstants.HERO_TAG, SDConstants.ENERMY_TAG));
		Prefab(typeof(SDGameController), "enemyPrefab");
		Value(typeof(SDGameController), "enemyPrefab", (c, i) => Unit(c.gameObject, SDConstants.CharacterType.Enemy, SDConstants.ENERMY_TAG, SDConstants.HERO_TAG));
		Prefab(typeof(SDGameController), "bossPrefab");
		Value(typeof(SDGameController), "bossPrefab", (c, i) => Unit(c.gameObject, SDConstants.CharacterType.Enemy, SDConstants.ENERMY_TAG, SDConstants.HERO_TAG,
			typeof(RTBossAOE), typeof(RTBossHeal), typeof(RTBossShield)));
		// A run ends on one panel per mode, won or lost: both show the run's gold with SDGameSuccess
		// and RTAdsInit doubles it through gameSuccess or gameSuccessHut alone; SDGameFail's home
		// and replay buttons are on it.
		foreach (string mode in new[] { "", "Hut" })
		{
			Value(typeof(SDGameController), "gameSuccess" + mode + "Layer", (c, i) => c.gameObject.AddComponent<SDGameSuccess>().gameObject.AddComponent<SDGameFail>());
			Same(typeof(SDGameController), "gameFail" + mode + "Layer", typeof(SDGameController), "gameSuccess" + mode + "Layer");
			Same(typeof(RTAdsInit), "gameSuccess" + mode, typeof(SDGameController), "gameSuccess" + mode + "Layer");
		}
		Same(typeof(RTAdsInit), "revivePanel", typeof(SDGameController), "gameReviveLayer");
		// A boss's chests: closed, open.
		Slots(typeof(SDBonus), "boxState", 2);
		// The potion panel shows its list and the chosen potion's detail.
		Part(typeof(RTPotionPanel), "potionDetail");
		Part(typeof(RTPotionPanel), "pageController");
		// The level choice's chapters, copied from their row.
		Prefab(typeof(RTChapterSelect), "chapterPrefab");
		// The field's two challenges, told apart by their tag.
		Part(typeof(RTFieldPanel), "hutPanel", false);
		Value(typeof(RTFieldPanel), "hutPanel", (c, i) => ((RTHousePanel)c).HOUSETAG = "HUT");
		Part(typeof(RTFieldPanel), "moutainPanel", false);
		Value(typeof(RTFieldPanel), "moutainPanel", (c, i) => ((RTHousePanel)c).HOUSETAG = "MOUNTAIN");
	}

	// The steps of each guided tutorial the code starts (SLTutsManager.tut_*): a step points at the
	// button its stage is about (the code's own field for it, else a child of that name on the
	// component it calls) and, tapped on the overlay, does what that button does; a part's last
	// step starts the next part. The overlay is the button the player taps. The panels the steps
	// point into hold their components from the start, as in the scene.
	static void Tutorials(SLPopoutIntro intro)
	{
		intro.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(intro.nextStepBtnTapped);
		SLTutsManager tuts = intro.GetComponent<SLTutsManager>();
		RTTutsController chain = Object.FindObjectOfType<RTTutsController>();
		SDHomeScene home = Object.FindObjectOfType<SDHomeScene>();
		SLPlayerInfoController playerInfo = Object.FindObjectOfType<SLPlayerInfoController>();
		SDReactiveDoor door = Object.FindObjectOfType<SDReactiveDoor>();
		RTLeague league = home.leaguePanel.GetComponent<RTLeague>();
		RTHirePanel hire = league.hirePanel.GetComponent<RTHirePanel>();
		RTSingleHireItem card = hire.hireItems[0];
		RTHeroInfo heroInfo = hire.employerDetailPanel.GetComponent<RTHeroInfo>();
		SDHeroSelect team = home.levelSelectPanel.GetComponent<SDLevelSelect>().heroSelect;
		RTDecorationPanel buildings = league.decorationPanel.GetComponent<RTDecorationPanel>();
		RTForgeMaterial forge = home.forgePanel.GetComponent<RTForgePanel>().forgeMaterialLayer.GetComponent<RTForgeMaterial>();
		RTDispatchMission mine = home.dispatchPanel.GetComponent<RTDispatchPanel>().woodMission;
		Steps(tuts, "tut_hire_part1", chain.showDiaHirePart2, Step(home.leagueBtn, home.LeagueBtnTapped));
		Steps(tuts, "tut_hire_part2", chain.showDiaHirePart3, Step(At(league, "hireBtn"), league.hireBtnTapped));
		Steps(tuts, "tut_hire_part3", null, Step(card.employerBtn, card.singleEmployer.itemBtnTapped), Step(heroInfo.hireButton, heroInfo.hireBtnTapped));
		// The level choice opens on its rows, and findLevel1Btn points the last step at 1-10F's.
		Steps(tuts, "tut_start_game", null, Step(At(home, "gameStartBtn"), home.GameStartBtnTapped, chain.findLevel1Btn),
			Step(At(team, "autoChooseBtn"), team.autoChooseBtnTapped),
			Step(null, () => tuts.tut_start_game.events[2].positionTransform.GetComponentInParent<RTSingleLevelItem>().levelBtnTapped()));
		Steps(tuts, "tut_deco_part1", chain.showDiaDecoPart2, Step(home.leagueBtn, home.LeagueBtnTapped), Step(At(league, "upgradeBtn"), league.upgradeBtnTapped));
		Steps(tuts, "tut_deco_part2", chain.showDiaDecoPart3, Step(At(buildings, "wallUpgradeBtn"), buildings.wallUpgradeBtnTapped));
		Steps(tuts, "tut_target", chain.showDiaTarget, Step(At(playerInfo, "targetBtn"), playerInfo.targetBtnTapped));
		Steps(tuts, "tut_reborn", chain.showDiaRebornPart2, Step(door.activeDoor, door.doorBtnTapped));
		Steps(tuts, "tut_forge", null, Step(At(forge, "produceBtn"), forge.produceBtnTapped));
		Steps(tuts, "tut_jobs", null, Step(At(mine, "unlockBtn"), mine.unlockBtnTapped));
		Steps(tuts, "tut_relic_store", null, Step(At(home.rebornInfo, "rebornStoreBtn"), home.rebornInfo.rebornStorebtnTapped));
	}

	// A tutorial's steps, each hinted with the tutorial's name and its number; the last starts next.
	static void Steps(SLTutsManager tuts, string name, UnityAction next, params SLTutorialEvent[] steps)
	{
		var tutorial = (SLTutorial)typeof(SLTutsManager).GetField(name).GetValue(tuts);
		for (int i = 0; i < steps.Length; i++) steps[i].content = name + " " + (i + 1);
		if (next != null) steps[steps.Length - 1].onTapped.AddListener(next);
		tutorial.events.AddRange(steps);
	}

	static SLTutorialEvent Step(Component at, params UnityAction[] tapped)
	{
		var step = new SLTutorialEvent { positionTransform = at != null ? at.transform : null };
		foreach (UnityAction a in tapped) step.onTapped.AddListener(a);
		return step;
	}

	// The button of that name on a component's object.
	static Transform At(Component on, string name)
	{
		return on.transform.Find(name);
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
	// skills are added from allSkillsPrefab; an enemy's are on its panel, which initActionPanel
	// searches while the enemy waits hidden). nameColors: a hero's name by its stars, white, blue,
	// purple, gold, red.
	static void Unit(GameObject go, SDConstants.CharacterType type, string tag, string foeTag, params Type[] ownSkills)
	{
		go.tag = tag;
		go.AddComponent<BoxCollider2D>();
		SDBattleUnit unit = go.AddComponent<SDBattleUnit>();
		unit._battleUnitType = type;
		unit._hpController = Engine.Placeholder("hp", go.transform).AddComponent<SDHpController>();
		unit._mpController = Engine.Placeholder("mp", go.transform).AddComponent<SDMpController>();
		unit.unit_character_model = Engine.Placeholder("model", go.transform).AddComponent<CharacterModelController>();
		unit.nameColors = new[] { Color.white, Color.blue, new Color(0.6f, 0.2f, 0.8f), new Color(1f, 0.8f, 0f), Color.red };
		SDActionPanelController panel = Engine.Placeholder("actionPanel", go.transform).AddComponent<SDActionPanelController>();
		panel.skillPos = Enumerable.Range(0, 3).Select(i => Engine.Placeholder("skillPos" + i, panel.transform, false).transform).ToArray();
		if (type == SDConstants.CharacterType.Hero)
		{
			panel._defalutSkill = Skill(typeof(SDAttack), foeTag, 0, Engine.Placeholder("SDAttack", panel.transform));
			panel.allSkillsPrefab = heroSkills.Select(s => Skill(s, onHeroes.Contains(s) ? tag : foeTag, SkillMp, Engine.Placeholder(s.Name, null)).transform).ToArray();
		}
		else
		{
			foreach (Type skill in new[] { typeof(SDAttack) }.Concat(ownSkills)) Skill(skill, foeTag, 0, panel.gameObject);
		}
	}

	static SDBasicSkillController Skill(Type type, string targetTag, int mp, GameObject on)
	{
		var skill = (SDBasicSkillController)on.AddComponent(type);
		skill.TargetTag = targetTag;
		skill.ConsumeMpPerTime = mp;
		skill.showDieTarget = type == typeof(RTRevive);
		return skill;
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

	// A fixed set of slots each holding a component of its own kind (badges of several kinds in an
	// array of badges).
	static void Slots(Type type, string field, params Type[] kinds)
	{
		Slots(type, field, kinds.Length);
		Engine.SceneSlotKinds[new KeyValuePair<Type, string>(type, field)] = kinds;
	}

	// A field holding a component of its own kind, made from the field's type (a badge with its own rule).
	static void Kind(Type type, string field, Type kind)
	{
		Engine.SceneSlotKinds[new KeyValuePair<Type, string>(type, field)] = new[] { kind };
	}

	// A field holding what another component's field holds (one panel, two owners).
	static void Same(Type type, string field, Type otherType, string otherField)
	{
		Engine.SceneSameObjects[new KeyValuePair<Type, string>(type, field)] = new KeyValuePair<Type, string>(otherType, otherField);
	}

	// A field holding a prefab the code instantiates (a list's row).
	static void Prefab(Type type, string field)
	{
		Engine.ScenePrefabs.Add(new KeyValuePair<Type, string>(type, field));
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

	// What the editor set on the object made for a field (or on each of its slots, by index): a
	// value of its component, or another component beside it.
	static void Value(Type type, string field, Action<Component, int> set)
	{
		Engine.SceneValues[new KeyValuePair<Type, string>(type, field)] = set;
	}

	static void Mine(string field, SDConstants.MineType type, int unlockedLevel)
	{
		Part(typeof(RTDispatchPanel), field);
		Value(typeof(RTDispatchPanel), field, (c, i) => { ((RTDispatchMission)c).mineType = type; ((RTDispatchMission)c).unlockedLevel = unlockedLevel; });
	}

	static void Link(Transform panel, string name, int type)
	{
		var link = new GameObject(name);
		link.transform.SetParent(panel, false);
		link.AddComponent<UnityEngine.UI.Text>();
		link.AddComponent<RTLinkText>().type = type;
	}

	// A named panel of a scene, hidden until the game shows it, holding these components.
	static Engine.Panel Panel(string name, params Type[] types)
	{
		return new Engine.Panel(name, types);
	}

	// A listener the scene wires to a component's UnityEvent: the method of the nearest target above it.
	static void Event(Type type, string field, Type target, string method)
	{
		Engine.SceneEvents[new KeyValuePair<Type, string>(type, field)] = new KeyValuePair<Type, string>(target, method);
	}

	// The buttons the scene wires to a component's methods: an owner's button (a field, or a path of
	// fields), whose press calls that method of the owner or of another component.
	struct Wire
	{
		public Type owner, target;
		public string field, method;
	}

	static readonly List<Wire> wires = new List<Wire>();

	static void Button(Type type, string field, string method)
	{
		Button(type, field, type, method);
	}

	static void Button(Type owner, string field, Type target, string method)
	{
		wires.Add(new Wire { owner = owner, field = field, target = target, method = method });
	}

	// The objects of the buttons the scene wires to that method of the component (null where it
	// wires none): the owners' at or above the component, else every owner's there is.
	public static List<GameObject> ButtonsFor(Component target, string method)
	{
		List<Wire> found = wires.Where(w => w.target.IsInstanceOfType(target) && w.method == method).ToList();
		if (found.Count == 0) return null;
		var buttons = new List<GameObject>();
		foreach (Wire w in found)
		{
			List<Component> owners = target.gameObject.GetComponentsInParent<Component>().Where(w.owner.IsInstanceOfType).ToList();
			foreach (Component owner in owners.Count > 0 ? owners : Owners(w.owner))
				if (ButtonOf(owner, w.field) is GameObject button) buttons.Add(button);
		}
		return buttons;
	}

	// The component and method a press on that button object calls, if the scene wires it: the
	// owner's, or the one of that type above the button, above its owner, or else the first there is.
	public static KeyValuePair<Component, string>? PressOf(GameObject button)
	{
		foreach (Wire w in wires)
			foreach (Component owner in Owners(w.owner))
			{
				if (ButtonOf(owner, w.field) != button) continue;
				Component target = w.owner == w.target ? owner
					: button.GetComponentsInParent<Component>().Concat(owner.gameObject.GetComponentsInParent<Component>()).FirstOrDefault(w.target.IsInstanceOfType)
					?? (Component)Object.FindObjectOfType(w.target);
				if (target != null) return new KeyValuePair<Component, string>(target, w.method);
			}
		return null;
	}

	static IEnumerable<Component> Owners(Type type)
	{
		return Engine.AllObjects().SelectMany(g => g.GetComponents<Component>()).Where(type.IsInstanceOfType);
	}

	static GameObject ButtonOf(Component owner, string path)
	{
		object value = owner;
		foreach (string field in path.Split('.'))
			value = value?.GetType().GetField(field)?.GetValue(value);
		return value is Component c && c != null ? c.gameObject : null;
	}

	static void Add(string name, params object[] roots)
	{
		Engine.Scenes.Add(new KeyValuePair<string, object[]>(name, roots));
	}
}
