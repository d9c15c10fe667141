/*
 * Drives council quests, the target list, the main quest and achievements by tapping through the
 * home screen, then checks coins, gems, materials, targets and NPC states in the shared data
 * manager. Each test starts a new game at home, so amounts are measured from a new player's 1000
 * coins and 0 gems. Offer seeds NPC 0 before the council is opened, so that NPC offers the chosen
 * quest. Commands in a batch run in order, and a "show" at the end returns the screen text the
 * assertions search.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The council's quests, the target list, the main quest and the achievements.
public class QuestTests
{
	/// <summary>
	/// Looked up on every use rather than kept in a field.
	/// </summary>
	static SDDataManager Data { get { return PersistentSingleton<SDDataManager>.Instance; } }

	// NPC 0 offers that quest, and the council's refresh is not due.
	static void Offer(int targetId)
	{
		Data.setNpcState(0, SDConstants.NPCState.MissionCanDispatch);
		Data.setNpcTargetId(0, targetId);
		// The stamp is the current time to the second, in yyyyMMddHHmmss form, so it reads as just
		// now.
		PlayerPrefs.SetString("missionRefreshTime", DateTime.Now.ToString("yyyyMMddHHmmss"));
	}

	[Fact]
	public void ACouncilQuestIsAcceptedFromItsNpcAndPaidWhenItsItemsAreBrought()
	{
		Play.NewGameAtHome();
		Offer(12026);
		// NPC#1 is the council's first NPC, the one seeded as NPC 0; the dialog's next button
		// brings up the accept popout.
		string screen = Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.congressBtnTapped", "tap RTCongressNPC#1.npcBtnTapped",
			"tap SLDialogManager.nextDialogBtnTapped", "show");
		Assert.Contains("contentText: \"AcceptQuestBring 10 Rough Wood.?\"", screen);
		Play.Run("tap SLPopoutController.confirmBtnTapped");
		// Confirming makes the quest the only target and marks the NPC as dispatched.
		Assert.Equal(12026, Assert.Single(Data.getTargets()).id);
		Assert.Equal(SDConstants.NPCState.MissionDispatched, Data.getNpcState(0));

		// 12 of material 10001 are added, so the hand-in can be traced: 10 are taken and 2 remain.
		Data.addMaterial(10001, 12);
		// Closing and reopening the council lets the NPC's dialog check the items again, and it
		// now shows the thanks.
		screen = Play.Run("tap RTCongressPanel.closeBtnTapped", "tap RTLeague.congressBtnTapped", "tap RTCongressNPC#1.npcBtnTapped",
			"tap SLDialogManager.nextDialogBtnTapped", "show");
		Assert.Contains("dialogText: \"Thank you! You did it.\"", screen);
		Play.Run("tap SLPopoutController.confirmBtnTapped");
		// The quest pays 300 coins and 2 gems, so 1000 + 300 = 1300, and the NPC goes back to
		// idle.
		Assert.True(Data.GetCoin() == 1300);
		Assert.Equal(2, Data.GetGem());
		Assert.Equal(2, Data.getMaterialNum(10001));
		Assert.Empty(Data.getTargets());
		Assert.Equal(SDConstants.NPCState.Idle, Data.getNpcState(0));
		Play.NoErrors();
	}

	[Fact]
	public void TheTargetListPaysADoneQuestAndTakesItsItemsThenTheRefreshGivesTheNpcANewOne()
	{
		Play.NewGameAtHome();
		Offer(12027);
		Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.congressBtnTapped", "tap RTCongressNPC#1.npcBtnTapped",
			"tap SLDialogManager.nextDialogBtnTapped", "tap SLPopoutController.confirmBtnTapped");
		// Once accepted, the quest shows under the CurrentQuests state rather than as ready to
		// claim.
		Assert.Contains("targetState: \"CurrentQuests\"", Play.Run("tap RTCongressPanel.targetBtnTapped", "show"));

		Data.addMaterial(10006, 10);
		// This time the target list is opened from the info bar, and the half second lets it fill
		// before it shows 10/10 and GotRewards.
		string screen = Play.Run("tap RTTargetPanel.closeBtnTapped", "tap SLPlayerInfoController.targetBtnTapped", "wait 0.5", "show");
		Assert.Contains("targetProgress: \"Completeness10/10\"", screen);
		Assert.Contains("targetState: \"GotRewards\"", screen);
		// It pays the same 300 coins and 2 gems as the NPC hand-in, takes all 10 items and counts
		// one finishTarget.
		Play.Run("tap RTSingleTarget.TargetStateBtnTapped", "tap SLPopoutController.confirmBtnTapped");
		Assert.True(Data.GetCoin() == 1300);
		Assert.Equal(2, Data.GetGem());
		Assert.Equal(0, Data.getMaterialNum(10006));
		Assert.Empty(Data.getTargets());
		Assert.Equal(1, Data.getAchievementDataByType("finishTarget"));
		Assert.Equal(SDConstants.NPCState.Idle, Data.getNpcState(0));

		// A tapped refresh puts NPC 0 back to offering, even with the stamp that Offer wrote.
		Play.Run("tap RTTargetPanel.closeBtnTapped", "tap RTCongressPanel.refreshBtnTapped");
		Assert.Equal(SDConstants.NPCState.MissionCanDispatch, Data.getNpcState(0));
		Play.NoErrors();
	}

	[Fact]
	public void WhileAGuideQuestIsOpenTheNpcsWaitAndItCannotBeAbandonedButACouncilQuestCan()
	{
		Play.NewGameAtHome();
		Offer(12026);
		// Guide quest 11001 blocks the NPCs and can't be abandoned; raising the best floor to 3
		// below completes it.
		Data.addToTargetList(11001, "passLv", 0, "items", 3);
		string screen = Play.Run("tap SDHomeScene.LeagueBtnTapped", "tap RTLeague.congressBtnTapped", "tap RTCongressNPC#1.npcBtnTapped", "show");
		Assert.Contains("contentText: \"FINISH_INTRO_TARGET_FIRST\"", screen);
		screen = Play.Run("tap RTCongressPanel.targetBtnTapped", "tap RTSingleTarget.TargetStateBtnTapped", "show");
		Assert.Contains("contentText: \"QUEST_CANNOT_CANCEL\"", screen);
		Assert.Single(Data.getTargets());

		Data.SetMaxPassLevel(3);
		// One batch claims the finished guide quest and then accepts the council quest from the
		// NPC that had been waiting; the batch leaves 1200 coins.
		Play.Run("wait 2.5", "tap RTTargetPanel.closeBtnTapped", "tap RTCongressPanel.targetBtnTapped", "tap RTSingleTarget.TargetStateBtnTapped", "tap SLPopoutController.confirmBtnTapped",
			"tap RTTargetPanel.closeBtnTapped", "tap RTCongressNPC#1.npcBtnTapped", "tap SLDialogManager.nextDialogBtnTapped", "tap SLPopoutController.confirmBtnTapped");
		Assert.True(Data.GetCoin() == 1200);
		Assert.Equal(12026, Assert.Single(Data.getTargets()).id);
		screen = Play.Run("tap RTCongressPanel.targetBtnTapped", "tap RTSingleTarget.TargetStateBtnTapped", "show");
		Assert.Contains("AbandonQuestBring 10 Rough Wood.", screen);
		// Abandoning removes the quest with no pay and no charge: coins stay at 1200 and NPC 0
		// goes idle.
		Play.Run("tap SLPopoutController.confirmBtnTapped");
		Assert.Empty(Data.getTargets());
		Assert.True(Data.GetCoin() == 1200);
		Assert.Equal(SDConstants.NPCState.Idle, Data.getNpcState(0));
		Play.NoErrors();
	}

	[Fact]
	public void TheMainQuestLeadsToItsPanelThenPaysAndMovesToTheNext()
	{
		Play.NewGameAtHome();
		// Marks the decoration stage done, then reloads home so the main target is built with that
		// flag set.
		PlayerPrefs.SetInt("tut_deco", 1);
		Play.Run("scene HomeScene", "wait 0.5");
		string screen = Play.Run("tap RTMainTarget.mainTargetBtnTapped", "show");
		Assert.Contains("targetDetailContent: \"QuestsTitle 1:Reach floor 5.\"", screen);
		Assert.Contains("targetState: \"NEWTARGET_GO\"", screen);
		// Floor 5 isn't reached, so the state button leads to level select instead of paying, and
		// the id stays 1.
		Play.Run("tap RTMainTarget.TargetStateBtnTapped", "wait 0.5");
		Assert.NotNull(Object.FindObjectOfType<SDLevelSelect>());
		Assert.Equal(1, Data.playerData.mainTargetID);

		// Floor 5 completes it. The tap pays 200 coins and 5 gems (1000 to 1200, 0 to 5) and moves
		// both the id and the loaded quest to 2.
		Data.SetMaxPassLevel(5);
		screen = Play.Run("wait 0.5", "tap RTMainTarget.TargetStateBtnTapped", "wait 0.5", "show");
		Assert.True(Data.GetCoin() == 1200);
		Assert.Equal(5, Data.GetGem());
		Assert.Equal(2, Data.playerData.mainTargetID);
		Assert.Equal(2, Data.playerData.mainTarget.id);
		Assert.Contains("dialogText: \"Well done!\"", screen);
		Assert.Contains("targetDetailContent: \"QuestsTitle 2:Hire 2 Knight.\"", screen);
		Play.NoErrors();
	}

	[Fact]
	public void AMainQuestThatCountsStartsFromNothingAfterTheOneBeforeIsPaid()
	{
		Play.NewGameAtHome();
		PlayerPrefs.SetInt("tut_deco", 1);
		// Jumps to main quest 6 and flags the main target for reload, so the home loaded next
		// builds it from id 6.
		Data.playerData.mainTargetID = 6;
		Data.playerData.refreshMainTarget = true;
		Play.Run("scene HomeScene", "wait 0.5");
		// 30 kills complete quest 6. After the pay the id is 7, and the count toward 7 starts at 0
		// instead of carrying the 30.
		for (int i = 0; i < 30; i++) Data.addTargetkilledMonsterNum(1);
		Play.Run("wait 1", "tap RTMainTarget.TargetStateBtnTapped");
		Assert.Equal(7, Data.playerData.mainTargetID);
		// The boss of floor 10 is not beaten: a second tap pays nothing and leads to the floors.
		int gems = Data.GetGem();
		Play.Run("tap RTMainTarget.TargetStateBtnTapped", "wait 0.5");
		Assert.Equal(7, Data.playerData.mainTargetID);
		Assert.Equal(gems, Data.GetGem());
		Assert.Equal(0, Data.getMainTargetProgressNum());
		Play.NoErrors();
	}

	[Fact]
	public void AFinishedAchievementPaysItsRewardAndShowsAsReceivedAndAnUnfinishedOneCannotBeTaken()
	{
		Play.NewGameAtHome();
		Data.SetMaxPassLevel(50);
		Play.Run("tap SLPlayerInfoController.achieveBtnTapped", "wait 0.5");
		RTSingleAchieve unfinished = Array.Find(Object.FindObjectsOfType<RTSingleAchieve>(), a => a.id == 1);
		// Row 1 is unfinished at floor 50, so its button is reported as not pressable and no coins
		// come; the #n index is the row's 1-based place in the FindObjectsOfType array.
		Assert.Contains("can't be pressed", Play.Run("tap RTSingleAchieve#" + (Array.IndexOf(Object.FindObjectsOfType<RTSingleAchieve>(), unfinished) + 1) + ".achieveBtnTapped"));
		Assert.True(Data.GetCoin() == 1000);
		RTSingleAchieve row = Array.Find(Object.FindObjectsOfType<RTSingleAchieve>(), a => a.id == 4);
		Assert.True(row.isAchieveFinished);
		// A finished achievement is sorted to the top of its list.
		Assert.Equal(0, row.transform.GetSiblingIndex());
		string screen = Play.Run("tap RTSingleAchieve#" + (Array.IndexOf(Object.FindObjectsOfType<RTSingleAchieve>(), row) + 1) + ".achieveBtnTapped", "show");
		// Achievement 4 pays 1000 coins and 20 gems, is saved as received, and its receive button
		// is hidden.
		Assert.True(Data.GetCoin() == 2000);
		Assert.Equal(20, Data.GetGem());
		Assert.True(Data.getAchievements().Find(a => a.id == 4).isRewardReceived);
		Assert.Contains("contentText: \"YouGetRewards 1000Coins,20Diamonds\"", screen);
		Assert.False(row.achieveReceiveBtn.gameObject.activeSelf);
		Play.NoErrors();
	}
}
