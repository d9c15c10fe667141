/*
 * Plays battles end to end by driving the game with Play scripts of scene loads, taps, touches and
 * waits, then reading state from the data and game singletons and from the battle manager found in
 * the scene. AtHome starts a new save, sets the start-tutorial flag, loads HomeScene and hires and
 * seats knights through Team, so it must run before StartFloors. StartFloors taps into a level row
 * and stops at the first player turn. Until is the shared polling loop: it waits in half-second
 * steps, optionally touching the first unit offered as a target, and fails the test if its
 * condition never holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests
{
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	static SDGameManager Game { get { return PersistentSingleton<SDGameManager>.Instance; } }

	/// <summary>
	/// Searched for on each access, so it is null until GameScene has loaded; the waits below check
	/// for that before reading it.
	/// </summary>
	static SDBattleManager Battle { get { return Object.FindObjectOfType<SDBattleManager>(); } }

	// Knights hired as RTHeroInfo.hireBtnTapped records them, seated by the level choice's auto
	// choose.
	static void Team(params int[] ids)
	{
		foreach (int id in ids)
		{
			Data.setHeroOwned(id, 1, Number.Zero, Data.getKnightUniqHashcode("hire" + id), "Knight" + id, Number.Zero);
		}
		// Runs once after all hires, so the auto choice sees the whole roster.
		Data.autoChooseKnightToBattle();
	}

	// A new game at home with these knights; one past the start tutorial has all six seats and
	// may revive.
	static void AtHome(bool pastTutorial, params int[] ids)
	{
		Play.NewGame();
		// Set after NewGame and before the home scene loads, so the scene starts in the chosen
		// tutorial state.
		PlayerPrefs.SetInt("tut_start_game", pastTutorial ? 1 : 0);
		// The half-second wait lets the scene start before knights are hired into it.
		Play.Run("scene HomeScene", "wait 0.5");
		Team(ids);
	}

	// Starts the level choice's row (the tenth holds 1-10F) and runs till the player's turn.
	static void StartFloors(int row = 10)
	{
		Play.Run("tap SDHomeScene.GameStartBtnTapped", "tap RTSingleLevelItem#" + row + ".levelBtnTapped");
		// Touching is off so the battle is left untouched at the first player turn for the test to
		// act on.
		Until(() => Battle != null && Battle.isWaitingPlayerAction, false);
	}

	static SDBattleUnit[] Units(SDConstants.CharacterType type)
	{
		// Dead units are left out, so the counts and indexes the tests use cover living units
		// only.
		return Object.FindObjectsOfType<SDBattleUnit>().Where(u => u._battleUnitType == type && !u.isDead).ToArray();
	}

	// Lets the battle run till done; on the player's turn, touches the first unit marked as a target.
	static void Until(Func<bool> done, bool touch = true)
	{
		// At most 400 passes of 0.5 s, about 200 s, before giving up.
		for (int i = 0; i < 400 && !done(); i++)
		{
			// A target is touched only on the player's turn and only when touching is on; the
			// touch is sent at the unit's world x and y.
			SDBattleUnit target = touch && Battle != null && Battle.isWaitingPlayerAction
				? Object.FindObjectsOfType<SDBattleUnit>().FirstOrDefault(u => u.isOptionTarget) : null;
			if (target != null) Play.Run("touch " + target.transform.position.x + " " + target.transform.position.y);
			Play.Run("wait 0.5");
		}
		// The condition is checked again, so a timeout fails the test instead of passing silently.
		Assert.True(done());
	}

	[Fact]
	public void LevelChoiceRefusesALockedFloorAndAnEmptyTeamThenStartsTheBattle()
	{
		Play.NewGameAtHome();
		Play.Run("tap SDHomeScene.GameStartBtnTapped", "tap SDLevelSelect.chapterSelectBtnTapped", "tap RTSingleChapter.chapterBtnTapped");
		// Row 9 lies past the first row and is still locked on a new save, so its popout carries
		// PassLevelFirst.
		Assert.Contains("PassLevelFirst", Play.Run("tap RTSingleLevelItem#9.levelBtnTapped", "show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped", "wait 1");
		// Row 10 is open but no knight is seated yet, so the start is refused with Select1Knight.
		Assert.Contains("Select1Knight", Play.Run("tap RTSingleLevelItem#10.levelBtnTapped", "show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped", "wait 1");
		// Hiring and seating knight 5 lets the same tap load GameScene.
		Team(5);
		Play.Run("tap RTSingleLevelItem#10.levelBtnTapped", "wait 5");
		Assert.Equal("GameScene", Play.Scene);
		Assert.Equal(SDConstants.GameType.Normal, Game.gameType);
		Assert.Single(Units(SDConstants.CharacterType.Hero));
		Assert.Single(Units(SDConstants.CharacterType.Enemy));
		Assert.True(Battle.isWaitingPlayerAction);
		Play.NoErrors();
	}

	[Fact]
	public void TouchedEnemiesFallAndEachFloorWonStoresTheFloorAndTheirGold()
	{
		AtHome(false, 5);
		StartFloors();
		SDBattleUnit enemy = Units(SDConstants.CharacterType.Enemy)[0];
		Number hp = enemy._hpController.CurrentHp;
		// Touches at the enemy's x with y 0; the two-second wait lets the attack land before the
		// HP is compared.
		Play.Run("touch " + enemy.transform.position.x + " 0", "wait 2");
		Assert.True(enemy._hpController.CurrentHp < hp);
		// Touching on, the loop keeps attacking until floor 3 is reached, that is floors 1 and 2
		// won.
		Until(() => Game.currentLevel == 3);
		Assert.Equal(2, Data.GetMaxPassLevel());
		Assert.Equal(2, Data.GetNewBestLevel());
		// A new save holds 1000 coins, so more than that shows the enemies' gold was stored.
		Assert.True(Data.GetCoin() > 1000);
		Play.NoErrors();
	}

	[Fact]
	public void SkillsChosenOnTheActionPanelDamageHealAndAddStates()
	{
		AtHome(false, 100001);
		StartFloors();
		SDBattleUnit mage = Units(SDConstants.CharacterType.Hero)[0], enemy = Units(SDConstants.CharacterType.Enemy)[0];
		// Positive x touches the enemy side; the fireball is then cast on the enemy there.
		Play.Run("tap RTFireball.BtnTapped", "touch 1 0", "wait 2");
		// The fireball costs 3 MP, taken from the mage's full MP.
		Assert.Equal(mage._mpController.CurrentMp, mage.getUnitMP() - 3);
		// The enemy is either killed or has lost at least the mage's magic damage.
		Assert.True(enemy.isDead || enemy._hpController.CurrentHp <= enemy._hpController.MaxHp - mage.getUnitMGDamage());

		// Each part starts a new save, so the next knight fights alone on floor 1.
		AtHome(false, 200001);
		StartFloors();
		SDBattleUnit priest = Units(SDConstants.CharacterType.Hero)[0];
		// Enemies are left to hit the priest until it is hurt, then the next line waits for the
		// player's turn without acting.
		Until(() => priest._hpController.CurrentHp < priest._hpController.MaxHp);
		Until(() => Battle.isWaitingPlayerAction, false);
		Number hurt = priest._hpController.CurrentHp;
		// Negative x touches the hero side, so the heal lands on the priest itself.
		Play.Run("tap RTHeal.BtnTapped", "touch -1 0", "wait 2");
		Assert.True(priest._hpController.CurrentHp > hurt);

		AtHome(false, 5);
		StartFloors();
		Play.Run("tap RTTaunt.BtnTapped", "touch -1 0", "wait 1.5");
		Assert.Equal(SDConstants.TauntType.Taunt, Units(SDConstants.CharacterType.Hero)[0]._currentTauntState);
		Play.NoErrors();
	}

	[Fact]
	public void AutoBattleAndTheSpeedModeFollowTheSettings()
	{
		AtHome(true, 5, 6, 7);
		StartFloors();
		// Speed first, then auto battle; tapping both again later switches both back.
		Play.Run("tap SDGameUIController.speedBtnTapped", "tap SDGameUIController.autoBattleBtnTapped");
		Assert.True(Data.settingData.isAutoBattle);
		Assert.Equal(2f, Time.timeScale);
		// No touching, since auto battle chooses the actions.
		Until(() => Game.currentLevel == 2, false);
		Play.Run("tap SDGameUIController.speedBtnTapped", "tap SDGameUIController.autoBattleBtnTapped");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Data.settingData.isAutoBattle);
		Play.NoErrors();
	}

	[Fact]
	public void APotionHealsTheKnightTouchedAndACancelledOneIsGivenBack()
	{
		AtHome(false, 5);
		Data.addPotion(10001, true, 2);
		StartFloors();
		SDBattleUnit knight = Units(SDConstants.CharacterType.Hero)[0];
		Until(() => knight._hpController.CurrentHp < knight._hpController.MaxHp);
		Until(() => Battle.isWaitingPlayerAction, false);
		// Opening the bag, picking the potion and pressing use takes one potion at once, before
		// any target is touched.
		Play.Run("tap SDBattleManager.potionBtnTapped", "tap RTSingleBagItem.itemBtnTapped", "tap RTPotionDetail.useBtnTapped");
		Assert.Equal(1, Data.getPotionNum(10001));
		// Cancelling before a target is touched gives the potion back and ends the potion mode.
		Play.Run("tap RTPotionDetail.cancelUseBtnTapped");
		Assert.Equal(2, Data.getPotionNum(10001));
		Assert.False(Game.isUsingPotion);
		// This time the hero side is touched, so the potion is spent on the knight and heals it to
		// full.
		Play.Run("tap SDBattleManager.potionBtnTapped", "tap RTSingleBagItem.itemBtnTapped", "tap RTPotionDetail.useBtnTapped", "touch -1 0", "wait 2");
		Assert.Equal(knight._hpController.MaxHp, knight._hpController.CurrentHp);
		Assert.Equal(1, Data.getPotionNum(10001));
		Play.NoErrors();
	}

	[Fact]
	public void TheBossOfTheTenthFloorLeavesChestsAndTheChestChosenGivesItsReward()
	{
		AtHome(true, 80001, 180001, 280001, 80002, 380001);
		StartFloors();
		Play.Run("tap SDGameUIController.speedBtnTapped", "tap SDGameUIController.autoBattleBtnTapped");
		// Auto battle at double speed runs the floors; the game being paused also ends the wait in
		// case floor 10 is already over.
		Until(() => Game.currentLevel == 10 && Battle.isWaitingPlayerAction || Game.isGamePaused, false);
		// Auto battle off, so the boss is fought by touching targets until the chest panel pauses
		// the game.
		Play.Run("tap SDGameUIController.autoBattleBtnTapped");
		Until(() => Game.isGamePaused);
		Play.Run("wait 1.5");
		// The chest panel and the balances are read before a chest is chosen, so the reward can be
		// measured.
		SDBonus bonus = Object.FindObjectOfType<SDBonus>();
		Number coins = Data.GetCoin();
		int potions = Data.getPotions().Sum(p => p.num);
		Play.Run("tap SDBonus.bonus2BtnTapped", "wait 3");
		// A gold chest must add bonus2Id coins and a potion chest one potion; any other reward
		// type passes unchecked.
		Assert.True(bonus.bonus2Type == SDConstants.BonusType.Gold ? Data.GetCoin() == coins + bonus.bonus2Id
			: bonus.bonus2Type != SDConstants.BonusType.Potion || Data.getPotions().Sum(p => p.num) == potions + 1);
		// Beating the boss moves the run to floor 11 and records 11 as passed.
		Assert.Equal(11, Game.currentLevel);
		Assert.Equal(11, Data.GetMaxPassLevel());
		Play.NoErrors();
	}

	[Fact]
	public void ALossShowsTheRunsGoldWhichAnAdDoublesAndHomeGoesBack()
	{
		AtHome(false, 100001);
		StartFloors();
		Until(() => Game.isGameFinished);
		Play.Run("wait 1");
		// The run's gold is the coins gained since the run began; the panel must show this amount.
		Number gold = Data.GetCoin() - Game.gameStartGoldNum;
		Assert.Contains("goldText: \"" + gold + "\"", Play.Run("show"));
		Play.Run("tap RTAdsController.watchAdsForDoublebattleCoin", "wait 1");
		// The ad doubles the run's gold: the start balance plus twice the gain.
		Assert.Equal(Game.gameStartGoldNum + gold * 2, Data.GetCoin());
		Play.Run("tap SDGameFail.homeBtnTapped", "wait 1");
		Assert.Equal("HomeScene", Play.Scene);
		Play.NoErrors();
	}

	[Fact]
	public void ReplayStartsTheRunAgainFromItsFirstFloorAndItsLossEndsOnThePanel()
	{
		AtHome(false, 100001);
		StartFloors();
		Until(() => Game.isGameFinished);
		// Replay loads a fresh run; the five-second wait covers the scene load.
		Play.Run("wait 1", "tap SDGameFail.replayBtnTapped", "wait 5");
		Assert.Equal(1, Game.currentLevel);
		Assert.Single(Units(SDConstants.CharacterType.Hero));
		Until(() => Game.isGameFinished);
		Play.Run("wait 1");
		// The replayed run's loss also ends on the SDGameFail panel.
		Assert.Contains("SDGameFail", Play.Run("show"));
		Play.NoErrors();
	}

	[Fact]
	public void AFallPastTheFifthFloorOffersARevivalByAdThatBringsTheTeamBack()
	{
		AtHome(true, 5);
		// Floor 11 counted as passed, so row 9 can be started.
		Data.SetMaxPassLevel(11);
		StartFloors(9);
		Until(() => Game.isGameFinished);
		Play.Run("wait 1");
		// The fall there brings up the revive panel instead of the loss panel.
		Assert.Contains("RTGameRevive", Play.Run("show"));
		Play.Run("tap RTAdsController.watchAdsForRevive", "wait 3");
		// Single also proves the revived team is the one knight, back at full HP.
		SDBattleUnit knight = Units(SDConstants.CharacterType.Hero).Single();
		Assert.Equal(knight._hpController.MaxHp, knight._hpController.CurrentHp);
		Assert.False(Game.isGameFinished);
		Until(() => Battle.isWaitingPlayerAction, false);
		Play.NoErrors();
	}

	[Fact]
	public void TheHutRefusesAPlayerBelowFloor150AndAWeakTeamThenAdmitsThreeTimesADay()
	{
		AtHome(false, 5);
		Play.Run("tap SDHomeScene.fieldBtnTappped");
		// Below best floor 150 the hut refuses entry with PassLevelMsg.
		Assert.Contains("PassLevelMsg", Play.Run("tap RTFieldPanel.smallHouseBtnTapped", "show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped", "wait 1");
		// The floor rule now holds, so the next refusal, LackPower, comes from the team's
		// strength.
		Data.SetNewBestLevel(150);
		Play.Run("tap RTFieldPanel.smallHouseBtnTapped", "wait 1");
		Assert.Contains("LackPower", Play.Run("tap RTHousePanel.enterBtnTapped", "show"));
		Play.Run("tap SLPopoutController.confirmBtnTapped", "wait 1");
		int knight = Data.GetHeroTeam()[0];
		// A large permanent strength bonus on the first team knight makes the team strong enough
		// to enter.
		Data.addHeroPermanentStr(knight, new Number(2000000));
		for (int day = 0; day < 3; day++)
		{
			// Each pass enters the hut, clears its floor 1, then leaves by the settings panel's
			// back-home button.
			Play.Run("tap SDHomeScene.fieldBtnTappped", "tap RTFieldPanel.smallHouseBtnTapped", "tap RTHousePanel.enterBtnTapped", "wait 5");
			Assert.Equal("GameScene", Play.Scene);
			Assert.Equal(SDConstants.GameType.Hut, Game.gameType);
			Until(() => Game.currentLevel == 2);
			Play.Run("tap SLPlayerInfoController.settingBtnTapped", "tap RTSettingPanel.backHomeBtnTapped", "tap SLPopoutController.confirmBtnTapped", "wait 1");
			Assert.Equal("HomeScene", Play.Scene);
		}
		// Three runs each passing floor 1 leave both records at 1.
		Assert.Equal(1, Data.playerData.maxHutPassLevel);
		Assert.Equal(1, Data.playerData.maxPassLevel);
		Play.Run("tap SDHomeScene.fieldBtnTappped", "tap RTFieldPanel.smallHouseBtnTapped");
		// A fourth entry the same day is refused with ChallengeFinish.
		Assert.Contains("ChallengeFinish", Play.Run("tap RTHousePanel.enterBtnTapped", "show"));
		Play.NoErrors();
	}
}
