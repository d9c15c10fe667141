/*
 * Runs the home-screen tutorial, with stage progress kept in the PlayerPrefs flags "tut_hire",
 * "tut_start_game", "tut_deco", "tut_reborn" and "tut_ending". Start calls checkTutDialoge, which
 * picks the first unfinished stage, sets which groups of home objects are visible and shows that
 * stage's dialog. Most showDia methods open the dialog layer and, when its dialogs end, run a
 * coroutine that hides the layer, waits TIME seconds and starts the matching popout tutorial.
 * Finishing the deco stage turns on the main target widget and seeds five NPC targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTTutsController : MonoBehaviour
{
	public RTHomeUIController uiController;

	public SLPopoutIntro popoutIntro;

	public SLTutsManager tutsManager;

	public SLDialogsManager dialogsManager;

	public Transform levelContent;

	public SDReactiveDoor reactiveDoor;

	public RTBasicRedDotController targetRedDot;

	public SDHomeScene homeScene;

	public RTMainTarget mainTarget;

	/// <summary>
	/// Delay in seconds between hiding the dialog layer and starting a popout tutorial.
	/// </summary>
	public float TIME = 0.1f;

	public Transform[] transformsHideHire;

	public Transform[] transformsHideDeco;

	public Transform[] transformsHideTarget;

	public Transform[] transformsHideAll;

	/// <summary>
	/// Dimmed to 0.3 during the deco stage and restored to 1 in the target stage.
	/// </summary>
	public CanvasGroup[] leagueHideCg;

	private void Start()
	{
		this.checkTutDialoge();
	}

	/// <summary>
	/// transformsHideAll is always set to showAll first; the other groups are only ever activated
	/// here, so groups shown in earlier stages stay visible. If both stateDeco and stateTarget are
	/// set, the league alpha ends at 1.
	/// </summary>
	public void refreshTransformsShowState(bool stateHire, bool stateDeco, bool stateTarget, bool showAll = false)
	{
		foreach (Transform hideAllItem in this.transformsHideAll)
		{
			hideAllItem.gameObject.SetActive(showAll);
		}
		if (stateHire)
		{
			foreach (Transform hireItem in this.transformsHideHire)
			{
				hireItem.gameObject.SetActive(true);
			}
		}
		if (stateDeco)
		{
			foreach (Transform decoItem in this.transformsHideDeco)
			{
				decoItem.gameObject.SetActive(true);
			}
			foreach (CanvasGroup leagueGroup in this.leagueHideCg)
			{
				leagueGroup.alpha = 0.3f;
			}
		}
		if (stateTarget)
		{
			foreach (Transform targetItem in this.transformsHideTarget)
			{
				targetItem.gameObject.SetActive(true);
			}
			foreach (CanvasGroup leagueGroup in this.leagueHideCg)
			{
				leagueGroup.alpha = 1f;
			}
		}
	}

	/// <summary>
	/// Stores the current version under "PlayerVersion"; within this class it runs only on the
	/// first hire stage.
	/// </summary>
	public void checkVersion()
	{
		PlayerPrefs.SetString("PlayerVersion", PersistentSingleton<SDDataManager>.Instance.getCurrVersion());
	}

	/// <summary>
	/// Stages are checked in order, and only the first whose flag is still 0 runs.
	/// </summary>
	public void checkTutDialoge()
	{
		if (PlayerPrefs.GetInt("tut_hire", 0) == 0)
		{
			this.checkVersion();
			this.refreshTransformsShowState(true, false, false, false);
			PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = true;
			this.showDiaHirePart1();
		}
		else if (PlayerPrefs.GetInt("tut_start_game", 0) == 0)
		{
			this.refreshTransformsShowState(true, false, false, false);
			this.showDiaStartGame();
		}
		else if (PlayerPrefs.GetInt("tut_deco", 0) == 0)
		{
			this.refreshTransformsShowState(false, true, false, false);
			this.showDiaDecoPart1();
		}
		else
		{
			// After the tutorial, two independent checks: reborn at dimension 0 with max pass
			// level 100 or more, ending at dimension 9 with 500 or more. The ending flag is set
			// before showing, so it plays once; the reborn flag is set only in showDiaRebornPart2,
			// so part 1 can show again on each Start until then.
			if (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 0 && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 100 && PlayerPrefs.GetInt("tut_reborn", 0) == 0)
			{
				this.showDiaRebornPart1();
			}
			if (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 9 && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 500 && PlayerPrefs.GetInt("tut_ending", 0) == 0)
			{
				PlayerPrefs.SetInt("tut_ending", 1);
				this.showDiaEnding();
			}
		}
	}

	/// <summary>
	/// The plain dialog methods just hide the dialog layer when their dialogs finish.
	/// </summary>
	public void showDiaRebornFirstTimeEnterCongress()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_rebornEnterCongress, "dialogs_rebornEnterCongress", null, null, delegate(SLDialogManager dia)
		{
			this.uiController.HideDialogLayer();
		});
	}

	public void showDiaHut()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_hut, "dialogs_hut", null, null, delegate(SLDialogManager dia)
		{
			this.uiController.HideDialogLayer();
		});
	}

	public void showDiaMountain()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_mountain, "dialogs_mountain", null, null, delegate(SLDialogManager dia)
		{
			this.uiController.HideDialogLayer();
		});
	}

	public void showDiaEnding()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_9reborn_ending, "dialogs_9reborn_ending", null, null, delegate(SLDialogManager dia)
		{
			this.uiController.HideDialogLayer();
		});
	}

	public void showDiaHirePart1()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_hire_part1, "dialogs_hire_part1", null, null, delegate(SLDialogManager dia)
		{
			base.StartCoroutine(this.IEShowTutHirePart1());
		});
	}

	/// <summary>
	/// Hides the dialog layer first, waits TIME seconds, then starts the popout tutorial.
	/// </summary>
	public IEnumerator IEShowTutHirePart1()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_hire_part1);
		yield break;
	}

	public void showDiaHirePart2()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_hire_part2, "dialogs_hire_part2", null, null, delegate(SLDialogManager dia)
		{
			base.StartCoroutine(this.IEShowTutHirePart2());
		});
	}

	public IEnumerator IEShowTutHirePart2()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_hire_part2);
		yield break;
	}

	public void showDiaHirePart3()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_hire_part3, "dialogs_hire_part3", null, null, delegate(SLDialogManager dia)
		{
			base.StartCoroutine(this.IEShowTutHirePart3());
		});
	}

	public IEnumerator IEShowTutHirePart3()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_hire_part3);
		yield break;
	}

	public void showDiaStartGame()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_game_start, "dialogs_game_start", null, null, delegate(SLDialogManager dia)
		{
			base.StartCoroutine(this.IEShowTutStartGame());
		});
	}

	public IEnumerator IEShowTutStartGame()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		// The flag is set after the delay and before the popout starts, so the stage counts as
		// done once it begins.
		PlayerPrefs.SetInt("tut_start_game", 1);
		this.popoutIntro.StartTut(this.tutsManager.tut_start_game);
		yield break;
	}

	/// <summary>
	/// Points event 2 of the start-game tutorial at the first child of the tenth RTSingleLevelItem
	/// found under levelContent; fewer than ten items throws IndexOutOfRangeException.
	/// </summary>
	public void findLevel1Btn()
	{
		RTSingleLevelItem[] levelItems = this.levelContent.gameObject.GetComponentsInChildren<RTSingleLevelItem>();
		this.tutsManager.tut_start_game.events[2].positionTransform = levelItems[9].transform.GetChild(0);
	}

	public void showDiaDecoPart1()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_deco_part1, "dialogs_deco_part1", null, null, delegate(SLDialogManager dia)
		{
			base.StartCoroutine(this.IEShowTutDecoPart1());
		});
	}

	public IEnumerator IEShowTutDecoPart1()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_deco_part1);
		yield break;
	}

	public void showDiaDecoPart2()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_deco_part2, "dialogs_deco_part2", null, null, delegate(SLDialogManager dia)
		{
			base.StartCoroutine(this.IEShowTutDecoPart2());
		});
	}

	public IEnumerator IEShowTutDecoPart2()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_deco_part2);
		yield break;
	}

	public void showDiaDecoPart3()
	{
		// The flag is set before the dialog so that initMainTarget, which stays hidden while
		// "tut_deco" is 0, can show the widget in the callback.
		PlayerPrefs.SetInt("tut_deco", 1);
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_deco_part3, "dialogs_deco_part3", null, null, delegate(SLDialogManager dia)
		{
			this.uiController.HideDialogLayer();
			// Shows the target group and returns the league groups to full opacity.
			this.refreshTransformsShowState(false, false, true, false);
			this.addNewPlayerTagets();
			this.targetRedDot.CheckRedDot();
			this.homeScene.checkGuideActiveSignState();
			base.StartCoroutine(this.IEShowTargetTut());
		});
	}

	/// <summary>
	/// No HideDialogLayer here, because the calling callback has already hidden it.
	/// </summary>
	public IEnumerator IEShowTargetTut()
	{
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_target);
		yield break;
	}

	public void showDiaTarget()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_target, "dialogs_target", null, null, delegate(SLDialogManager dia)
		{
			this.refreshTransformsShowState(false, false, false, true);
			this.uiController.HideDialogLayer();
		});
	}

	public void showDiaRebornPart1()
	{
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_pass100_part1, "dialogs_pass100_part1", null, null, delegate(SLDialogManager dia)
		{
			// The door is activated and redrawn before the reborn popout starts.
			this.reactiveDoor.isDoorActive = true;
			this.reactiveDoor.refreshDoorState();
			base.StartCoroutine(this.IEShowTutReborn());
		});
	}

	public IEnumerator IEShowTutReborn()
	{
		this.uiController.HideDialogLayer();
		yield return new WaitForSeconds(this.TIME);
		this.popoutIntro.StartTut(this.tutsManager.tut_reborn);
		yield break;
	}

	public void showDiaRebornPart2()
	{
		PlayerPrefs.SetInt("tut_reborn", 1);
		this.uiController.ShowDialogLayer();
		this.uiController.dialogLayer.ShowDialogs(this.dialogsManager.dialogs_pass100_part2, "dialogs_pass100_part2", null, null, delegate(SLDialogManager dia)
		{
			this.uiController.HideDialogLayer();
		});
	}

	/// <summary>
	/// Activates and refreshes the main target widget if assigned, then gives NPCs 3 to 7 the
	/// targets 11001 to 11005.
	/// </summary>
	public void addNewPlayerTagets()
	{
		if (this.mainTarget != null)
		{
			this.mainTarget.gameObject.SetActive(true);
			this.mainTarget.initMainTarget(false);
		}
		this.addTarget(3, 11001);
		this.addTarget(4, 11002);
		this.addTarget(5, 11003);
		this.addTarget(6, 11004);
		this.addTarget(7, 11005);
	}

	/// <summary>
	/// Looks up the row in the "target" CSV and registers its mission kind, id, type and npcId; an
	/// unknown targetId adds nothing.
	/// </summary>
	public void addTarget(int npcId, int targetId)
	{
		List<Dictionary<string, string>> rows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
		for (int i = 0; i < rows.Count; i++)
		{
			Dictionary<string, string> row = rows[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]) == targetId)
			{
				string type = row["type"];
				string mission = row["mission"];
				string[] missionParts = mission.Split(new char[]
				{
					','
				});
				PersistentSingleton<SDDataManager>.Instance.addToTargetList(targetId, missionParts[0], PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]), type, npcId);
				break;
			}
		}
	}
}
