/*
 * Drives one council NPC's quest button. It finds the NPC's target row in the "target" CSV, fills
 * in the translated texts and rewards, and compares current progress with the required amount. It
 * then shows a red or green marker based on the NPC state. initNPCState must run after npc is
 * assigned, and it calls checkNPCState first so the text and reward fields are filled before any
 * dialog uses them. Tapping opens either the accept dialog or the completion dialog; the
 * completion dialog pays rewards, consumes items, idles the NPC and asks the congress panel to
 * redraw every NPC.
 */
using System;
using System.Collections.Generic;
using SleekRender;
using UnityEngine;
using UnityEngine.UI;

using GameDataEditor;

using DG.Tweening;

public class RTCongressNPC : MonoBehaviour {

	public int npcId;
	public Image npcImg;
	public Image reddotImg;
	public Image greendotImg;
	public Button npcBtn;

	public RTHomeUIController uiController;

	public SLDialogsManager dialogsManager;

	public GDENpcData npc;

	/// <summary>
	/// Set only by initNPCState, from the state the NPC data holds; it chooses between the accept
	/// dialog and the completion dialog.
	/// </summary>
	public bool isMissionDone;

	public int targetBonusGoldNum;
	public int targetBonusGemNum;

	/// <summary>
	/// targetMission holds the raw comma-separated mission cell: the kind at index 0, an id at
	/// index 1 and a required amount at index 2, as the getters below read it.
	/// </summary>
	public string targetType;
	public string targetMission;
	public string targetDes;
	public string targetDialog;
	public string targetDialogComplete;

	public RTCongressPanel congressPanel;

	public bool canBeCancel;
	public bool isMainMission;

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// States 0 and 2 hide both markers and disable the button. State 1 shows a restarting red
	/// marker and state 3 shows a restarting green one, and both enable the button. Any other state
	/// leaves the markers and the button as they were.
	/// </summary>
	public void initNPCState()
	{
		checkNPCState ();
		isMissionDone = false;
		if(npc.state == 0 || npc.state == 2)
		{
			reddotImg.gameObject.SetActive (false);
			greendotImg.gameObject.SetActive (false);

			npcBtn.enabled = false;

		}
		else if(npc.state == 1)
		{
			reddotImg.gameObject.SetActive (true);
			DOTweenAnimation theImg = reddotImg.transform.GetComponent<DOTweenAnimation>();
			if(theImg != null)
			{
				theImg.DORestart ();
			}
			greendotImg.gameObject.SetActive (false);

			npcBtn.enabled = true;

		}

		else if(npc.state == 3)
		{
			reddotImg.gameObject.SetActive (false);
			greendotImg.gameObject.SetActive (true);

			DOTweenAnimation theImg = greendotImg.transform.GetComponent<DOTweenAnimation>();
			if(theImg != null)
			{
				theImg.DORestart ();
			}
			npcBtn.enabled = true;
			isMissionDone = true;
		}

	}

	public void checkNPCState()
	{
		int curVal = 0;
		int reqVal = 0;

		// Looks up the target row whose id equals npc.targetId and stops at the first match. If no
		// row matches, the earlier field values and a progress of zero are kept.
		int coinMtp = PersistentSingleton<SDDataManager>.Instance.getDoubleCoinRatio();

		List<Dictionary<string, string>> targetDataLib = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("target");
		for(int i = 0 ; i < targetDataLib.Count ; ++ i)
		{
			Dictionary<string, string> targetData = targetDataLib [i];
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["id"]) == npc.targetId)
			{
				// Gold is multiplied by the double-coin ratio but gems are not; for example,
				// rewardGold 50 with ratio 2 gives 100.
				targetBonusGoldNum = PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["rewardGold"])*coinMtp;
				targetBonusGemNum = PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["rewardDiamond"]);

				targetType = targetData["type"];
				targetMission = targetData["mission"];
				string[] missionArr = targetData ["mission"].Split (',');

				targetDes = SDGameManager.T (targetData ["description"]);

				int reqId = getTagetReqId ();
				int reqNum = getTagetReqNum ();
				// The name and amount fill the {0} and {1} placeholders in the description and in
				// both dialogs. For kinds that getTagetReqName does not handle, the name is empty.
				string nameStr = getTagetReqName (reqId, missionArr [0]);
				targetDes = targetDes.Replace ("{0}", nameStr);
				targetDes = targetDes.Replace ("{1}", reqNum.ToString());

				targetDialog = SDGameManager.T (targetData ["dialog"]);
				targetDialog =  targetDialog.Replace("{0}",nameStr);
				targetDialog =  targetDialog.Replace("{1}",reqNum.ToString());

				targetDialogComplete = SDGameManager.T (targetData ["dialog_complete"]);
				targetDialogComplete =  targetDialogComplete.Replace("{0}",nameStr);
				targetDialogComplete =  targetDialogComplete.Replace("{1}",reqNum.ToString());
				
				canBeCancel = PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["canBeCancel"])==1;
				isMainMission = PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["isMainMission"])==1;

				// "items" targets measure a stock or a level chosen by the mission kind. Any other
				// type reads stored target progress keyed by npcId. An unlisted item kind leaves
				// the progress at zero.
				if(targetData["type"] == "items")
				{
					reqVal = PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[2]);

					int itemId = 0;

					if(missionArr[0] == "material")
					{
						curVal = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[1]));
					}
					else if(missionArr[0] == "potion")
					{
						curVal = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[1]));
					}
					else if(missionArr[0] == "castleLv")
					{
						curVal = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();

					}
					else if(missionArr[0] == "passLv")
					{
						curVal = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
					}
					else if(missionArr[0] == "upgradeWood")
					{
						curVal = PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();
					}

				}
				else
				{
					curVal = PersistentSingleton<SDDataManager>.Instance.getTargetProgressNum(npcId);
				}
				break;
			}
		}

		// Only dispatched (2) or completed (3) NPCs are re-evaluated, and the stored state is
		// written, not npc.state. Reaching the amount marks the NPC MissionDone. Falling back
		// below it demotes a stored MissionDone to MissionDispatched.
		if(npc.state == 2 || npc.state == 3)
		{
			reqVal = getTagetReqNum();
			if(curVal >= reqVal)
			{
				PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.MissionDone);
			}
			else
			{
				if(PersistentSingleton<SDDataManager>.Instance.getNpcState(npcId) == SDConstants.NPCState.MissionDone)
				{
					PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.MissionDispatched);
				}
			}

		}



	}



	public int getTagetReqId()
	{
		string[] missionArr = targetMission.Split (',');
		return PersistentSingleton<SDDataManager>.Instance.getInteger (missionArr [1]);
	}

	/// <summary>
	/// Returns an empty string for any kind not handled here. A kind containing "hire" drops its
	/// first four characters and translates the rest. "forge" and "killBoss" kinds show the id as
	/// text.
	/// </summary>
	public string getTagetReqName(int id,string type)
	{
		string n = string.Empty;

		if(type == "potion")
		{
			n = PersistentSingleton<SDDataManager>.Instance.getPotionNameById (id);
		}
		else if(type == "material")
		{
			n = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById (id);

		}
		else if(type.Contains("hire"))
		{
			n = SDGameManager.T(type.Substring(4));
		}
		else if(type.Contains("forge"))
		{
			n = id+string.Empty;
		}
		else if(type == "killBoss")
		{
			n = id+string.Empty;
		}

		return n;
	}

	public int getTagetReqNum()
	{
		string[] missionArr = targetMission.Split (',');
		return PersistentSingleton<SDDataManager>.Instance.getInteger (missionArr [2]);
	}

	/// <summary>
	/// Both dialogs are blocked until the guide target is finished, and a translated popup is shown
	/// instead.
	/// </summary>
	public void npcBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget () == false)
		{
			string str = SDGameManager.T ("FINISH_INTRO_TARGET_FIRST");
			
			SLPopoutController.CreatePopoutMessage (str, 901, null);
			return;
		}

		if (isMissionDone == false)
		{
			showDialog();
		}
		else
		{
			showDialogComplete ();
		}

	}

	public void showDialog()
	{
		uiController.ShowDialogLayer ();
		
		List<SLSceneDialog_Dialog> diaList = dialogsManager.createADialog(targetDialog,false);
		
		// The confirmation popup appears only after the dialog sequence ends. Confirming stores
		// MissionDispatched, mirrors it as state 2 on the local data, registers the target and
		// then redraws this NPC. Cancelling only hides the dialog layer.
		uiController.dialogLayer.ShowDialogs (diaList, "dialogs", null, null, (SLDialogManager dia)=>{

				SLPopoutController.CreatePopoutAlert (string.Empty, SDGameManager.T ("AcceptQuest") + targetDes+"?", 901, true, 
			                                      SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, 
			                                      (c, d)=>
			                                        {
														if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
														{
															uiController.HideDialogLayer();
															PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.MissionDispatched);
															// The local copy must be set before initNPCState
															// runs, because initNPCState reads npc.state to
															// choose the markers.
															npc.state = 2;
															addTarget();

															initNPCState();
														}
														else if(d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
														{
															uiController.HideDialogLayer();
														}

													},"con");




			});
	}

	public void showDialogComplete()
	{
		uiController.ShowDialogLayer ();
		
		List<SLSceneDialog_Dialog> diaList = dialogsManager.createADialog(targetDialogComplete,false);
		
		uiController.dialogLayer.ShowDialogs (diaList, "dialogs_complete", null, null, (SLDialogManager dia)=>{

				// The prompt joins the translated "CompleteQuest" text, the description and the
				// reward amounts, gems first and then gold.
				string str = SDGameManager.T ("CompleteQuest") + targetDes+"?"+SDGameManager.T ("GotRewards")+":"+"②"+targetBonusGemNum+"①"+targetBonusGoldNum;
			
				SLPopoutController.CreatePopoutAlert (string.Empty, str, 901, true, 
					SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, 
					(c, d)=>
					{
						if(d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
						{

							// On confirm, the rewards are paid and the NPC is set back to Idle.
							// Its entry is removed from the target list, and the council
							// completion count and the "finishTarget" achievement each go up by
							// one.
							PersistentSingleton<SDDataManager>.Instance.AddCoin(new Number(string.Empty+targetBonusGoldNum));
							PersistentSingleton<SDDataManager>.Instance.ChangeGem(targetBonusGemNum);

							PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId,SDConstants.NPCState.Idle);
							PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(npcId);
							PersistentSingleton<SDDataManager>.Instance.addTargetCoucilTargetCompleteNum();

							uiController.HideDialogLayer();

							PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("finishTarget",1);

							// Required items are taken from the inventory only after the rewards
							// are paid, and only for material or potion missions.
							checkIfConsumeItem();

							if(isMainMission == true)
							{
								// A main mission moves the shared progress counter forward by one,
								// starting from the default 12001.
								// RTCongressPanel.checkMainMission reads this counter to pick the
								// next main target.
								int missionNum = PlayerPrefs.GetInt("mainMissionProgress",12001);
								PlayerPrefs.SetInt("mainMissionProgress",missionNum+1);
								Debug.Log("mainMissionProgress:"+PlayerPrefs.GetInt("mainMissionProgress",12001));
							}

							// The panel redraws all NPC slots, which also refreshes this one from
							// its new Idle state.
							congressPanel.updateNpcs();
						}
						else if(d == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
						{
							uiController.HideDialogLayer();
						}

					},"con");
		});
	}

	/// <summary>
	/// Uses the mission's id and amount fields, so a material mission such as id 3 with amount 10
	/// consumes 10 of material 3.
	/// </summary>
	public void checkIfConsumeItem()
	{
		if(targetType == "items")
		{
			string[] missionArr = targetMission.Split (',');
			
			if(missionArr[0] == "material")
			{
				PersistentSingleton<SDDataManager>.Instance.consumeMaterial(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[1]),PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[2]));
			}
			else if(missionArr[0] == "potion")
			{
				PersistentSingleton<SDDataManager>.Instance.consumePotion(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[1]),PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[2]));
			}

		}
	}

	/// <summary>
	/// Registers the target with its mission kind, the id field and the CSV type under this npcId.
	/// Only the first row with a matching id is used.
	/// </summary>
	public void addTarget()
	{
		List<Dictionary<string, string>> targetDataLib = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("target");
		for(int i = 0 ; i < targetDataLib.Count ; ++ i)
		{
			Dictionary<string, string> targetData = targetDataLib [i];
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["id"]) == npc.targetId)
			{
				string type = targetData["type"];
				string mission = targetData["mission"];
				
				string[] missionArr = mission.Split (',');

				PersistentSingleton<SDDataManager>.Instance.addToTargetList(npc.targetId,missionArr [0],PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr [1]), type, npcId);

			
				break;
			}
		}
	}

}
