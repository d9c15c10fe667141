/*
 * Runs a staged first-run tutorial whose progress is kept in the persisted settingData flags
 * (tut_hire, tut_start_game, tut_deco, tut_altar, tut_house, tut_reborn, tut_ending). Start calls
 * checkTutDialoge, which picks the first stage still at 0 and starts it. Most stages follow one
 * pattern: show the dialog layer, play a dialog set, then in the completion callback hide the
 * layer, wait TIME seconds and hand a step sequence to popoutIntro. The later parts are public and
 * are not called within this class. Each stage sets its flag to 1 at a set point, so a restart
 * resumes at the first stage still at 0. refreshTransformsShowState decides which interface groups
 * are visible for the current stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RTTutsController : MonoBehaviour {

	public RTHomeUIController uiController;
	public SLPopoutIntro popoutIntro;
	public SLTutsManager tutsManager;
	public SLDialogsManager dialogsManager;
	public Transform levelContent;
	public SDReactiveDoor reactiveDoor;
	public RTBasicRedDotController targetRedDot;
	public SDHomeScene homeScene;
    public RTMainTarget mainTarget;

    public Transform[] transformsHideHire;
    public Transform[] transformsHideDeco;
    public Transform[] transformsHideTarget;
    public Transform[] transformsHideAll;
    public CanvasGroup[] leagueHideCg;

    public RTStorePanel storePanel;
    public ScrollRect scrollRectHome;
    public ScrollRect scrollRectField;
    public RTStarUpPanel starUpPanel;

    /// <summary>
    /// Guard that only the showDiaDecoPart3 callback sets, and nothing here clears it, so the
    /// target grant runs at most once per instance of this component.
    /// </summary>
    private bool isProccessingNewTarget = false;

    /// <summary>
    /// Delay in seconds between hiding the dialog layer and starting the next step sequence, shared
    /// by most stages.
    /// </summary>
    public float TIME = .1f;

    void Start()
    {
        checkTutDialoge();
    }

    /// <summary>
    /// First sets every transformsHideAll entry to showAll, then activates each group whose flag is
    /// true; a false flag never deactivates a group. Deco sets the league alpha to 0.3 and target
    /// then sets it to 1, so when both are true, 1 wins. Example: (false,true,false) turns hideAll
    /// off, deco on and the league to 0.3.
    /// </summary>
    public void refreshTransformsShowState(bool stateHire, bool stateDeco, bool stateTarget, bool showAll=false)
    {

        foreach (Transform trans in transformsHideAll)
        {
            trans.gameObject.SetActive(showAll);
        }

        if(stateHire)
        {
            foreach (Transform trans in transformsHideHire)
            {
                trans.gameObject.SetActive(true);
            }
        }
        if (stateDeco)
        {
            foreach (Transform trans in transformsHideDeco)
            {
                trans.gameObject.SetActive(true);
            }
            foreach (CanvasGroup cg in leagueHideCg)
            {
                cg.alpha = 0.3f;
            }
        }

        if (stateTarget)
        {
            foreach (Transform trans in transformsHideTarget)
            {
                trans.gameObject.SetActive(true);
            }
            foreach (CanvasGroup cg in leagueHideCg)
            {
                cg.alpha = 1f;
            }
        }
    }

    /// <summary>
    /// Records the current version as the player's version and raises both new-version flags; here
    /// it is only reached on the very first hire stage.
    /// </summary>
    public void checkVersion()
    {
        PersistentSingleton<SDDataManager>.Instance.settingData.PlayerVersion = PersistentSingleton<SDDataManager>.Instance.getCurrVersion();
        PersistentSingleton<SDDataManager>.Instance.settingData.shanjiNewVersion = true;
        PersistentSingleton<SDDataManager>.Instance.settingData.allNewVersion = true;
    }

    /// <summary>
    /// The first four branches are an else-if chain, so at most one of hire, start game, deco or
    /// house runs per call. The reborn and ending checks are separate ifs, but they need dimensions
    /// 0 and 9, so only one can hold.
    /// </summary>
    public void checkTutDialoge()
    {


        // tut_hire at 0 marks a fresh player: it turns on the activity and push flags, shows only
        // the hire group and disables the Android back button.
        if (PersistentSingleton<SDDataManager>.Instance.settingData.tut_hire == 0)
        {
            PersistentSingleton<SDDataManager>.Instance.settingData.show7DaysActivity = true;
            PersistentSingleton<SDDataManager>.Instance.settingData.show7Days0524 = true;
            checkVersion();

            refreshTransformsShowState(true,false,false);
            PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = true;
            showDiaHirePart1();
            PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
        }
        else if(PersistentSingleton<SDDataManager>.Instance.settingData.tut_start_game == 0)
        {
			refreshTransformsShowState(true,false,false);
			showDiaStartGame();
			PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
		}
        else if (PersistentSingleton<SDDataManager>.Instance.settingData.tut_deco == 0)
        {
            refreshTransformsShowState(false,true,false);
            showDiaDecoPart1();
            PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
            
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetNewBestLevel() >= 50 && PersistentSingleton<SDDataManager>.Instance.settingData.tut_house == 0)
        {
			// If showPopoutHome is set, nothing starts; tut_house stays 0 until house part 2, so
			// the stage is tried again on the next Start.
			if(!PersistentSingleton<SDGameManager>.Instance.showPopoutHome)
			{
				StartCoroutine(IEShowTutHousePart1());
			}
        }
		else
		{
            if(PersistentSingleton<SDDataManager>.Instance.GetDimension() == 0 && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 100 && PersistentSingleton<SDDataManager>.Instance.settingData.tut_reborn == 0)
            {
                // tut_reborn is only set in showDiaRebornPart2, so this dialog comes back on every
                // check until that method runs.
                showDiaRebornPart1();
            }
            if (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 9 && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 500 && PersistentSingleton<SDDataManager>.Instance.settingData.tut_ending == 0)
            {
                // The flag is set before the dialog plays, so the ending shows only once even if
                // it is not finished.
                PersistentSingleton<SDDataManager>.Instance.settingData.tut_ending = 1;
                showDiaEnding();
            }
		}
    }
    #region === tutHousePart
	public IEnumerator IEShowTutHousePart1()
	{
		// The wait matches the 0.7 s tween, so the scroll has finished before the sequence starts.
		scrollRectHome.content.DOLocalMove (new Vector3 (1030, 0, 0), 0.7f);
		yield return new WaitForSeconds (0.7f);
		popoutIntro.StartTut(tutsManager.tut_house_part1);
	}

	public void showTutHousePart2()
	{
		StartCoroutine (IEShowTutHousePart2());
	}

	public IEnumerator IEShowTutHousePart2()
	{
		// Moves only x to -200 and keeps the current y of the field content.
		scrollRectField.content.DOLocalMove (new Vector3 (-200,scrollRectField.content.localPosition.y,0), 0.5f);
		yield return new WaitForSeconds (0.5f);
		popoutIntro.StartTut(tutsManager.tut_house_part2);
		// Set after part 2 starts, so leaving during part 1 makes the whole house stage run again.
		PersistentSingleton<SDDataManager>.Instance.settingData.tut_house = 1;
	}

	public void showTutHousePart3()
	{
		popoutIntro.StartTut(tutsManager.tut_house_part3);
	}

	public void hutTutEnd()
	{
		// Lowers EnterTimeHUT by one on each call, with no lower bound here.
		PersistentSingleton<SDDataManager>.Instance.settingData.EnterTimeHUT --;
	}
    #endregion

    #region === tutEnter congress
    public void showDiaRebornFirstTimeEnterCongress()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_rebornEnterCongress, "dialogs_rebornEnterCongress", null, null, (dia) =>
        {
            uiController.HideDialogLayer();

        });
    }
    #endregion

    #region === tutHut
    public void showDiaHut()
	{
		uiController.ShowDialogLayer ();
		uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hut,"dialogs_hut", null, null, (dia) => {
			uiController.HideDialogLayer();
			// After the hut dialog it starts the same house part 3 sequence as showTutHousePart3.
			popoutIntro.StartTut(tutsManager.tut_house_part3);
		});
	}
    #endregion

    #region === tutMountain
    public void showDiaMountain()
	{
		uiController.ShowDialogLayer ();
		uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_mountain,"dialogs_mountain", null, null, (dia) => {
			uiController.HideDialogLayer();
		});
	}
    #endregion
    public void showDiaEnding()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_9reborn_ending, "dialogs_9reborn_ending", null, null, (dia) =>
        {
            uiController.HideDialogLayer();

        });
    }

    #region === hirePart
    public void showDiaHirePart1()
    {
        uiController.ShowDialogLayer();

        // storePanel is optional; when present its goods are refreshed before the hire dialog.
        if (storePanel != null)
        {
            storePanel.refreshGoods();
        }
        // The SHANJI channel gets a different dialog set; both continue into the same hire part 1
        // sequence.
        if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI)
        {
            uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part1_2, "dialogs_hire_part1_2", null, null, (dia) =>
            {
                StartCoroutine(IEShowTutHirePart1());
            });
        }
        else {
            uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part1, "dialogs_hire_part1", null, null, (dia) =>
            {
                StartCoroutine(IEShowTutHirePart1());
            });
        }
    }

    /// <summary>
    /// Hides the dialog layer first and waits TIME, so the layer is gone before the guided step
    /// begins.
    /// </summary>
    public IEnumerator IEShowTutHirePart1()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_hire_part1);
    }
    public void showDiaHirePart2()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part2, "dialogs_hire_part2", null, null, (dia) =>
        {
            StartCoroutine(IEShowTutHirePart2());
        });
    }

    public IEnumerator IEShowTutHirePart2()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_hire_part2);
    }
    public void showDiaHirePart3()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part3, "dialogs_hire_part3", null, null, (dia) =>
        {
            StartCoroutine(IEShowTutHirePart3());
        });
    }

    public IEnumerator IEShowTutHirePart3()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_hire_part3);
    }
    #endregion

    #region === StartGame
    public void showDiaStartGame()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_game_start, "dialogs_game_start", null, null, (dia) =>
        {
            StartCoroutine(IEShowTutStartGame());
        });
    }

    public IEnumerator IEShowTutStartGame()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        // The flag is raised when the sequence starts, not when it ends, so leaving mid-sequence
        // does not repeat this stage.
        PersistentSingleton<SDDataManager>.Instance.settingData.tut_start_game = 1;
        popoutIntro.StartTut(tutsManager.tut_start_game);
    }

    /// <summary>
    /// Points the third event (index 2) of the start-game sequence at the first child of the tenth
    /// RTSingleLevelItem found under levelContent, in hierarchy order. This needs at least ten
    /// items and three events, or indexing throws.
    /// </summary>
    public void findLevel1Btn()
    {
        RTSingleLevelItem[] items = levelContent.gameObject.GetComponentsInChildren<RTSingleLevelItem>();
        tutsManager.tut_start_game.events[2].positionTransform = items[9].transform.GetChild(0);
    }
    #endregion

    #region === decoPart
    public void showDiaDecoPart1()
    {
        // The altar runs before deco: while tut_altar is 0 the altar sequence plays in place of
        // the deco dialog.
        if (PersistentSingleton<SDDataManager>.Instance.settingData.tut_altar == 0)
        {
            StartCoroutine(IEShowTutAltarPart1());
        }
        else if (PersistentSingleton<SDDataManager>.Instance.settingData.tut_deco == 0)
        {
            uiController.ShowDialogLayer();
            uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_deco_part1, "dialogs_deco_part1", null, null, (dia) =>
            {
                StartCoroutine(IEShowTutDecoPart1());
            });
        }
    }

	public void showAltarTutPart3()
	{
		// Altar part 3 only starts while tut_deco is still 0.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.tut_deco == 0)
		{
			popoutIntro.StartTut(tutsManager.tut_altar_part3);
		}
	}

	public IEnumerator IEShowTutAltarPart1()
    {
        // Scrolls the home content to (400, 350) and waits the same 0.5 s before starting the
        // altar steps.
        scrollRectHome.content.DOLocalMove (new Vector3 (400, 350, 0),0.5f);
        yield return new WaitForSeconds(0.5f);

        popoutIntro.StartTut(tutsManager.tut_altar_part1);
    }

	public void sendPlayerAltarMaterial()
	{
        // Keyed on the first owned hero, which must exist. Level 1 gives 20 of 10021 and sets the
        // badge to star 1; level 2 gives 80 of 10022 and star 2. Any other level gives nothing but
        // still finishes the altar stage.
        if (PersistentSingleton<SDDataManager>.Instance.GetHeroOwned()[0].lv == 1)
        {
            PersistentSingleton<SDDataManager>.Instance.addMaterial(10021, 20);
            starUpPanel.setupBadgeByCurrStarNum(1);
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetHeroOwned()[0].lv == 2) {
            PersistentSingleton<SDDataManager>.Instance.addMaterial(10022, 80);
            starUpPanel.setupBadgeByCurrStarNum(2);
        }
        
		// With tut_altar at 1, the next showDiaDecoPart1 goes to the deco dialog.
		PersistentSingleton<SDDataManager>.Instance.settingData.tut_altar = 1;
		StartCoroutine (IEShowTutAlatrPart2());
	}

	public IEnumerator IEShowTutAlatrPart2()
	{
		yield return new WaitForSeconds (0.5f);

		popoutIntro.StartTut (tutsManager.tut_altar_part2);
	}
    public IEnumerator IEShowTutDecoPart1()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_deco_part1);
    }

    public void showDiaDecoPart2()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_deco_part2, "dialogs_deco_part2", null, null, (dia) =>
        {
            StartCoroutine(IEShowTutDecoPart2());
        });
    }

    public IEnumerator IEShowTutDecoPart2()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_deco_part2);
    }

    public void showDiaDecoPart3()
    {
        // tut_deco is set before the dialog is shown, so quitting during it still skips the deco
        // stage on the next start.
        PersistentSingleton<SDDataManager>.Instance.settingData.tut_deco = 1;

        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_deco_part3, "dialogs_deco_part3", null, null, (dia) =>
        {
            // Stops the target grant from running twice if the callback fires again.
            if(isProccessingNewTarget)
            {
                return;
            }
            isProccessingNewTarget = true;

                uiController.HideDialogLayer();
                // Hides the hideAll group, shows the target group and brings the league back to
                // full alpha.
                refreshTransformsShowState(false,false,true);
                addNewPlayerTagets();
                targetRedDot.CheckRedDot();
                homeScene.checkGuideActiveSignState();
                // Targets are added and the red dot is checked before the target sequence starts,
                // so the new targets already exist when the steps point at them.
                StartCoroutine(IEShowTargetTut());

        });
    }

    public IEnumerator IEShowTargetTut()
    {
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_target);
    }
    #endregion

    #region === targetTut
    public void showDiaTarget()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_target, "dialogs_target", null, null, (dia) =>
        {
            // showAll reveals the hideAll group; groups turned on earlier stay on, because false
            // flags never hide.
            refreshTransformsShowState(false, false, false, true);
            uiController.HideDialogLayer();
			PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
        });
    }
    #endregion

    #region === rebornTut
    public void showDiaRebornPart1()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_pass100_part1, "dialogs_pass100_part1", null, null, (dia) =>
        {
            // Activates the door before the reborn steps start.
            reactiveDoor.isDoorActive = true;
            reactiveDoor.refreshDoorState();
            StartCoroutine(IEShowTutReborn());
        });
    }

    public IEnumerator IEShowTutReborn()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);

        popoutIntro.StartTut(tutsManager.tut_reborn);
    }

    public void showDiaRebornPart2()
    {
        PersistentSingleton<SDDataManager>.Instance.settingData.tut_reborn = 1;

        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_pass100_part2, "dialogs_pass100_part2", null, null, (dia) =>
        {
            uiController.HideDialogLayer();
        });
    }
    #endregion
    /// <summary>
    /// Shows and initialises the main target when one is assigned, then adds five targets that pair
    /// NPC ids 3 to 7 with target ids 11001 to 11005 in order.
    /// </summary>
    public void addNewPlayerTagets()
    {
        if (mainTarget != null)
        {
            mainTarget.gameObject.SetActive(true);
            mainTarget.initMainTarget(false);
        }

        addTarget(3, 11001);
        addTarget(4, 11002);
        addTarget(5, 11003);
        addTarget(6, 11004);
        addTarget(7, 11005);
    }
    public void addTarget(int npcId, int targetId)
    {
        // Reads the whole "target" table on each call, so one grant reads it five times.
        List<Dictionary<string, string>> existTargets = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        for (int i = 0; i < existTargets.Count; i++)
        {
            Dictionary<string, string> dic = existTargets[i];
            // Uses the first row whose id matches; if no row matches, nothing is added.
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(dic["id"]) == targetId)
            {
                string targetType = dic["type"];
                string mission = dic["mission"];
                // The mission must have at least two comma-separated parts: the first is passed as
                // text and the second as an integer. Example: "a,5" gives "a" and 5.
                string[] temp = mission.Split(',');
                PersistentSingleton<SDDataManager>.Instance.addToTargetList(targetId, temp[0], PersistentSingleton<SDDataManager>.Instance.getInteger(temp[1]), targetType, npcId);
                break;
            }
        }
    }
}
