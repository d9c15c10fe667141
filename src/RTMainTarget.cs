/*
 * Shows and completes the player's current main quest, which is the row of the "mainTarget" CSV
 * whose id equals playerData.mainTargetID. Start and Update re-run initMainTarget every half
 * second of unscaled time. That hides the widget until the "tut_deco" PlayerPrefs flag is set or
 * once the ID passes 395, and otherwise has initTarget read the row, measure progress and fill the
 * texts, sprites and reward labels. The mission column is a comma list read as kind, id and
 * required count; getTagetReqId, getTagetReqNum and checkIfConsumeItem re-split targetMission, so
 * initTarget must have set it first. TargetStateBtnTapped either pays the reward and advances the
 * ID, or opens the panel chosen by sceneIndex.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class RTMainTarget : MonoBehaviour
{
	public Text targetContent;

	public Text targetProgress;

	public Text targetGoldNum;

	public Text targetGemNum;

	public Text targetState;

	public int targetId;

	public int targetCurrentNum;

	public int targetReqNum;

	public int targetBonusGoldNum;

	public int targetBonusGemNum;

	public bool isMissionDone;

	public string targetType;

	public string targetMission;

	public string targetDes;

	public Sprite[] btnBgSps;

	public Sprite[] hintBgSps;

	public Transform doneAnim;

	public Image targetHintImg;

	public Image targetStateBtnImg;

	public Transform targetDetailPanel;

	public Text targetDetailContent;

	public Transform rewardGemPanel;

	public string targetDialogComplete;

	public RTHomeUIController uiController;

	public SLDialogsManager dialogsManager;

	public Transform[] scenes;

	public int sceneIndex;

	/// <summary>
	/// Countdown in seconds to the next refresh, reset to 0.5 each time it drops below zero.
	/// </summary>
	private float refreshTime;

	/// <summary>
	/// Highest mainTargetID that is displayed; any larger ID hides the widget.
	/// </summary>
	private int MaxTargetNum = 395;

	public Text debug_input_text;

	private void Start()
	{
		this.refreshTime = 0.5f;
		this.initMainTarget(false);
	}

	private void Update()
	{
		// Unscaled time keeps the polling running even when Time.timeScale is 0.
		this.refreshTime -= Time.unscaledDeltaTime;
		if (this.refreshTime < 0f)
		{
			this.refreshTime = 0.5f;
			this.initMainTarget(false);
		}
	}

	public void initMainTarget(bool addNewTarget = false)
	{
		this.targetId = PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID;
		// IDs of zero or below are repaired to 1 in both the field and the saved player data, so
		// the first quest is used.
		if (this.targetId <= 0)
		{
			this.targetId = 1;
			PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID = 1;
		}
		// Hidden until "tut_deco" is nonzero and after the last quest, e.g. ID 396 hides it; while
		// hidden, initTarget is skipped and the fields keep their earlier values.
		if (this.targetId > this.MaxTargetNum || PlayerPrefs.GetInt("tut_deco", 0) == 0)
		{
			base.transform.gameObject.SetActive(false);
		}
		else
		{
			base.transform.gameObject.SetActive(true);
			this.initTarget(addNewTarget);
		}
	}

	/// <summary>
	/// Scans the CSV linearly for the row matching targetId; if no row matches, the fields keep the
	/// values from the previous call and only the required count and texts are refreshed from them.
	/// </summary>
	public void initTarget(bool addNewTarget = false)
	{
		// A pending refresh flag in player data forces the saved target record to be rebuilt
		// below, and is cleared so this happens once.
		if (PersistentSingleton<SDDataManager>.Instance.playerData.refreshMainTarget)
		{
			addNewTarget = true;
			PersistentSingleton<SDDataManager>.Instance.playerData.refreshMainTarget = false;
		}
		this.isMissionDone = false;
		List<Dictionary<string, string>> rows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("mainTarget");
		// The ratio multiplies gold only; e.g. rewardGold 200 with ratio 2 gives 400, while the
		// gem reward is unscaled.
		int doubleCoinRatio = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();
		for (int i = 0; i < rows.Count; i++)
		{
			Dictionary<string, string> row = rows[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]) == this.targetId)
			{
				this.targetBonusGoldNum = PersistentSingleton<SDDataManager>.Instance.getInteger(row["rewardGold"]) * doubleCoinRatio;
				this.targetBonusGemNum = PersistentSingleton<SDDataManager>.Instance.getInteger(row["rewardDiamond"]);
				this.targetType = row["type"];
				this.sceneIndex = PersistentSingleton<SDDataManager>.Instance.getInteger(row["scene"]);
				this.targetMission = row["mission"];
				// missionParts[0] selects how progress is measured and how the name is shown, [1]
				// is an id or threshold, [2] the required amount.
				string[] missionParts = row["mission"].Split(new char[]
				{
					','
				});
				this.targetDes = SDGameManager.T(row["description"]);
				// Both helpers read targetMission, so they depend on the assignment just above.
				int tagetReqId = this.getTagetReqId();
				int tagetReqNum = this.getTagetReqNum();
				string tagetReqName = this.getTagetReqName(tagetReqId, missionParts[0]);
				// In the description, {0} becomes the requirement's name and {1} the required
				// count.
				this.targetDes = this.targetDes.Replace("{0}", tagetReqName);
				this.targetDes = this.targetDes.Replace("{1}", tagetReqNum.ToString());
				// Completion text is kept only when longer than one character; otherwise it is
				// emptied and showDialogComplete shows nothing.
				if (row["dialog_complete"] != null && row["dialog_complete"].Length > 1)
				{
					this.targetDialogComplete = SDGameManager.T(row["dialog_complete"]);
					this.targetDialogComplete = this.targetDialogComplete.Replace("{0}", tagetReqName);
					this.targetDialogComplete = this.targetDialogComplete.Replace("{1}", tagetReqNum.ToString());
				}
				else
				{
					this.targetDialogComplete = string.Empty;
				}
				// Items targets read progress live from inventory or game state per mission kind;
				// a kind not listed leaves targetCurrentNum at its previous value.
				if (row["type"] == "items")
				{
					this.targetReqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[2]);
					if (missionParts[0] == "material")
					{
						this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]));
					}
					else if (missionParts[0] == "potion")
					{
						this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]));
					}
					else if (missionParts[0] == "castleLv")
					{
						this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
					}
					else if (missionParts[0] == "passLv")
					{
						this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
					}
					else if (missionParts[0] == "upgradeWood")
					{
						this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();
					}
					else if (missionParts[0] == "unlockJobs")
					{
						// The unlock kinds read PlayerPrefs state values that default to 0.
						this.targetCurrentNum = PlayerPrefs.GetInt("JobsLockState", 0);
					}
					else if (missionParts[0] == "unlockForge")
					{
						this.targetCurrentNum = PlayerPrefs.GetInt("ForgeLockState", 0);
					}
					else if (missionParts[0] == "exchangeMaterial")
					{
						this.targetCurrentNum = PlayerPrefs.GetInt("ExchangeMaterialState", 0);
					}
					else if (missionParts[0] == "ownKnightPower")
					{
						// For the knight kinds missionParts[1] is a threshold, and progress is how
						// many owned heroes meet it.
						this.targetCurrentNum = this.getKnightPowerOverXNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]));
					}
					else if (missionParts[0] == "ownKnightLevel")
					{
						this.targetCurrentNum = this.getKnightLevelOverXNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]));
					}
					else if (missionParts[0] == "ownKnightStarNum")
					{
						this.targetCurrentNum = this.getKnightStarNumOverXNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]));
					}
				}
				else
				{
					// Other types use the progress counter kept with the saved main target record.
					this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMainTargetProgressNum();
				}
				// A saved record id of 0 means no record yet; rebuilding resets its counter to 0,
				// so non-items progress is read again afterwards.
				if (PersistentSingleton<SDDataManager>.Instance.playerData.mainTarget.id == 0 || addNewTarget)
				{
					this.addNewMainTarget(this.targetId, missionParts[0], PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]), this.targetType);
					if (row["type"] != "items")
					{
						this.targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMainTargetProgressNum();
					}
				}
				break;
			}
		}
		// Recomputed after the loop from targetMission, for the matched row or the previous one.
		this.targetReqNum = this.getTagetReqNum();
		// Reaching the requirement counts as done, e.g. 5 of 5.
		if (this.targetCurrentNum >= this.targetReqNum)
		{
			this.isMissionDone = true;
		}
		else
		{
			this.isMissionDone = false;
		}
		this.targetContent.text = this.targetDes;
		// Descriptions of 20 or more characters become the first 17 plus "..." (20 characters);
		// the detail panel shows the full text.
		if (this.targetDes.Length >= 20)
		{
			this.targetContent.text = this.targetDes.Substring(0, 17) + "...";
		}
		this.targetDetailContent.text = string.Concat(new object[]
		{
			SDGameManager.T("QuestsTitle"),
			" ",
			this.targetId,
			":",
			this.targetDes
		});
		// Progress is clamped to the requirement, so 7 of 5 displays as 5/5.
		this.targetProgress.text = string.Concat(new object[]
		{
			SDGameManager.T("Completeness"),
			(this.targetCurrentNum <= this.targetReqNum) ? this.targetCurrentNum : this.targetReqNum,
			"/",
			this.targetReqNum
		});
		this.targetGoldNum.text = "X" + new Number(this.targetBonusGoldNum);
		this.targetGemNum.text = "X" + this.targetBonusGemNum;
		// The gem row appears only for a positive gem reward.
		this.rewardGemPanel.gameObject.SetActive(this.targetBonusGemNum > 0);
		// Index 1 of btnBgSps and hintBgSps is the completed look and index 0 the pending look, so
		// each needs at least two sprites.
		if (this.isMissionDone)
		{
			this.targetState.text = SDGameManager.T("GotRewards");
			this.targetStateBtnImg.sprite = this.btnBgSps[1];
			this.targetHintImg.sprite = this.hintBgSps[1];
			this.doneAnim.gameObject.SetActive(true);
		}
		else
		{
			this.targetState.text = SDGameManager.T("NEWTARGET_GO");
			this.targetStateBtnImg.sprite = this.btnBgSps[0];
			this.targetHintImg.sprite = this.hintBgSps[0];
			this.doneAnim.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Counts owned heroes whose fight force is at least power, comparing as Number values.
	/// </summary>
	public int getKnightPowerOverXNum(int power)
	{
		int count = 0;
		foreach (GDEHeroData hero in PersistentSingleton<SDDataManager>.Instance.playerData.heroesOwned)
		{
			if (PersistentSingleton<SDDataManager>.Instance.getFightForceByHashcode(hero.hashCode) >= new Number(power))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// A hero's level is derived from its experience through getLevelByExp.
	/// </summary>
	public int getKnightLevelOverXNum(int level)
	{
		int count = 0;
		foreach (GDEHeroData hero in PersistentSingleton<SDDataManager>.Instance.playerData.heroesOwned)
		{
			if (PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(hero.n_exp)) >= level)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Stars are taken as lv plus starNumUpgradeTimes; e.g. lv 3 with 2 upgrades meets a threshold
	/// of 5.
	/// </summary>
	public int getKnightStarNumOverXNum(int stars)
	{
		int count = 0;
		foreach (GDEHeroData hero in PersistentSingleton<SDDataManager>.Instance.playerData.heroesOwned)
		{
			if (hero.lv + hero.starNumUpgradeTimes >= stars)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Overwrites the saved main target record in place: targetType receives the mission kind,
	/// targetId the mission's id field and missionType the CSV type; the counter and NPCID reset to
	/// 0.
	/// </summary>
	public void addNewMainTarget(int id, string targetType, int targetId, string missionType)
	{
		GDETargetData mainTarget = PersistentSingleton<SDDataManager>.Instance.playerData.mainTarget;
		mainTarget.id = id;
		mainTarget.targetNum = 0;
		mainTarget.targetID = targetId;
		mainTarget.targetType = targetType;
		mainTarget.missionType = missionType;
		mainTarget.NPCID = 0;
	}

	/// <summary>
	/// Second comma field of targetMission, the requirement's id.
	/// </summary>
	public int getTagetReqId()
	{
		string[] missionParts = this.targetMission.Split(new char[]
		{
			','
		});
		return PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]);
	}

	/// <summary>
	/// Potions and materials are looked up by id; kinds containing "hire" translate the text after
	/// the first four characters, e.g. "hireX" gives T("X"); forge, killBoss and knight kinds show
	/// the id as text; any other kind gives an empty string.
	/// </summary>
	public string getTagetReqName(int id, string type)
	{
		string result = string.Empty;
		if (type == "potion")
		{
			result = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(id);
		}
		else if (type == "material")
		{
			result = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(id);
		}
		else if (type.Contains("hire"))
		{
			result = SDGameManager.T(type.Substring(4));
		}
		else if (type.Contains("forge"))
		{
			result = id + string.Empty;
		}
		else if (type == "killBoss")
		{
			result = id + string.Empty;
		}
		else if (type == "ownKnightPower" || type == "ownKnightLevel" || type == "ownKnightStarNum")
		{
			result = id + string.Empty;
		}
		return result;
	}

	/// <summary>
	/// Third comma field of targetMission, the required count.
	/// </summary>
	public int getTagetReqNum()
	{
		string[] missionParts = this.targetMission.Split(new char[]
		{
			','
		});
		return PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[2]);
	}

	/// <summary>
	/// Claiming a material or potion target removes the required count from inventory; other item
	/// kinds are only checked, not consumed.
	/// </summary>
	public void checkIfConsumeItem()
	{
		if (this.targetType == "items")
		{
			string[] missionParts = this.targetMission.Split(new char[]
			{
				','
			});
			if (missionParts[0] == "material")
			{
				PersistentSingleton<SDDataManager>.Instance.consumeMaterial(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]), PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[2]));
			}
			else if (missionParts[0] == "potion")
			{
				PersistentSingleton<SDDataManager>.Instance.consumePotion(PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[1]), PersistentSingleton<SDDataManager>.Instance.getInteger(missionParts[2]));
			}
		}
	}

	/// <summary>
	/// Completion order matters: showDialogComplete runs before initMainTarget(true), which
	/// overwrites targetDialogComplete and rebuilds the saved record for the next ID.
	/// </summary>
	public void TargetStateBtnTapped()
	{
		if (this.isMissionDone)
		{
			PersistentSingleton<SDDataManager>.Instance.AddCoin(this.targetBonusGoldNum);
			PersistentSingleton<SDDataManager>.Instance.ChangeGem(this.targetBonusGemNum);
			this.checkIfConsumeItem();
			PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID = PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID + 1;
			this.mainTargetCloseBtnTapped();
			this.showDialogComplete();
			this.initMainTarget(true);
		}
		else
		{
			this.mainTargetCloseBtnTapped();
			// Out-of-range indexes only close the detail panel; valid ones fade the scene in and
			// initialise its panel.
			if (this.sceneIndex >= 0 && this.sceneIndex < this.scenes.Length)
			{
				PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(this.scenes[this.sceneIndex]);
				if (this.sceneIndex == 0)
				{
					RTHirePanel hirePanel = this.scenes[this.sceneIndex].GetComponent<RTHirePanel>();
					hirePanel.initHirePanel();
				}
				else if (this.sceneIndex == 1)
				{
					RTTrainPanel trainPanel = this.scenes[this.sceneIndex].GetComponent<RTTrainPanel>();
					trainPanel.initTrainPanel();
				}
				else if (this.sceneIndex == 2)
				{
					SDLevelSelect levelSelect = this.scenes[this.sceneIndex].GetComponent<SDLevelSelect>();
					levelSelect.initLevelSelect();
					levelSelect.resetScollViewPosition(0.1f);
				}
				else if (this.sceneIndex == 3)
				{
					RTForgePanel forgePanel = this.scenes[this.sceneIndex].GetComponent<RTForgePanel>();
					forgePanel.initForgePanel();
					forgePanel.forgeHandheldBtnTapped();
				}
				else if (this.sceneIndex == 4)
				{
					RTDecorationPanel decorationPanel = this.scenes[this.sceneIndex].GetComponent<RTDecorationPanel>();
					decorationPanel.initDecoration();
				}
				else if (this.sceneIndex == 5)
				{
					RTTargetPanel targetPanel = this.scenes[this.sceneIndex].GetComponent<RTTargetPanel>();
					targetPanel.initTargetPanel();
				}
			}
		}
	}

	/// <summary>
	/// Refreshes at once rather than waiting for the next half-second tick.
	/// </summary>
	public void mainTargetBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(this.targetDetailPanel);
		this.initMainTarget(false);
	}

	public void mainTargetCloseBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.targetDetailPanel);
	}

	/// <summary>
	/// Pays the reward and advances without checking isMissionDone or consuming items.
	/// </summary>
	public void DEBUG_FinishTargetBtnTapped()
	{
		PersistentSingleton<SDDataManager>.Instance.AddCoin(this.targetBonusGoldNum);
		PersistentSingleton<SDDataManager>.Instance.ChangeGem(this.targetBonusGemNum);
		PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID = PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID + 1;
		this.showDialogComplete();
		this.initMainTarget(true);
		this.mainTargetCloseBtnTapped();
	}

	public void DEBUG_GotoXTarget()
	{
		// The input must be an integer; int.Parse throws FormatException otherwise.
		PersistentSingleton<SDDataManager>.Instance.playerData.mainTargetID = int.Parse(this.debug_input_text.text);
		this.initMainTarget(true);
		this.mainTargetCloseBtnTapped();
	}

	/// <summary>
	/// Shows the completion text as dialogs and hides the dialog layer once they finish.
	/// </summary>
	public void showDialogComplete()
	{
		if (this.targetDialogComplete != null && this.targetDialogComplete.Length > 1)
		{
			this.uiController.ShowDialogLayer();
			List<SLSceneDialog_Dialog> dialogs = this.dialogsManager.createADialog(this.targetDialogComplete, true);
			this.uiController.dialogLayer.ShowDialogs(dialogs, "dialogs_complete", null, null, delegate(SLDialogManager dia)
			{
				this.uiController.HideDialogLayer();
			});
		}
	}
}
