/*
 * Manages the council panel's NPC slots. From time to time it gives idle NPCs a random eligible
 * target from the "target" CSV, and it upgrades dispatched item quests to done once the inventory
 * covers them. It then pushes each NPC's data into its RTCongressNPC view. The refresh time is
 * kept in PlayerPrefs as a yyyyMMddHHmmss string and is rewritten whenever refreshNpcs runs from
 * the timer or the refresh button. Only the first NPC_INUSE_COUNT entries of the stored NPC list
 * and of congressNPCs are used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SleekRender;
using UnityEngine;
using UnityEngine.UI;

using GameDataEditor;

public class RTCongressPanel : MonoBehaviour 
{
	public RTCongressNPC[] congressNPCs;
	public Transform targetPanel;

	public RTBasicRedDotController redDotController;
	public RTBasicRedDotController targetRedDotController;
	public RTTutsController tutsController;
	
	/// <summary>
	/// Number of NPC slots that refreshNpcs and updateNpcs loop over; both lists are indexed
	/// directly up to this count.
	/// </summary>
	private int NPC_INUSE_COUNT = 3;


	// Use this for initialization
	void Start () 
	{
	}

	public void initCongressPanel()
	{
		showNPCs ();
	}

	public void checkFirstTimeReborn()
	{
		// Shows the reborn tutorial dialog only once, in dimension 1, guarded by a PlayerPrefs
		// flag.
		if(PersistentSingleton<SDDataManager>.Instance.GetDimension() == 1 &&  PlayerPrefs.GetInt("tut_reborn_enter_congress",0) == 0)
		{
			PlayerPrefs.SetInt("tut_reborn_enter_congress",1);
			showDia();
		}
	}


	public void showDia()
	{
		tutsController.showDiaRebornFirstTimeEnterCongress ();
	}

	public void showNPCs()
	{
		string refreshTimeStr;
		
		DateTime now = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();
		refreshTimeStr = now.ToString("yyyyMMddHHmmss");
		// The default timestamp lies far in the past, so the first call finds the elapsed time
		// above SDConstants.missionRefreshDuration and refreshes.
		string lastTimeStr = PlayerPrefs.GetString ("missionRefreshTime","19700101000000");
		DateTime lastTime = DateTime.ParseExact (lastTimeStr, "yyyyMMddHHmmss",CultureInfo.CurrentCulture);
		
		TimeSpan ts = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime () - lastTime;

		if (ts.TotalSeconds >= SDConstants.missionRefreshDuration) 
		{
			refreshNpcs ();
			PlayerPrefs.SetString ("missionRefreshTime",refreshTimeStr);
		}
		
		updateNpcs ();
	}

	public void checkMainMission()
	{
		int dim = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		// Only in dimension 0, and only while progress is below 12001 plus
		// SDConstants.mainMissionNum. An idle first NPC (state 0) is then handed the target whose
		// id equals the progress counter.
		if(dim == 0)
		{
			int mainMissionProgress = PlayerPrefs.GetInt("mainMissionProgress",12001);
			Debug.Log("mainMissionProgress:"+PlayerPrefs.GetInt("mainMissionProgress",12001));
			if(mainMissionProgress < 12001 + SDConstants.mainMissionNum)
			{
				List<GDENpcData> npcDatas = PersistentSingleton<SDDataManager>.Instance.getNpcs ();
				GDENpcData npcData = npcDatas [0];
				
				if(npcData.state == 0)
				{

					int missionIndex = mainMissionProgress;
					PersistentSingleton<SDDataManager>.Instance.setNpcState(0,SDConstants.NPCState.MissionCanDispatch);
					PersistentSingleton<SDDataManager>.Instance.setNpcTargetId(0,missionIndex);
				}
			}
		}
	}

	public void refreshBtnTapped()
	{
		
		
		string refreshTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
		refreshNpcs ();
		PlayerPrefs.SetString ("missionRefreshTime",refreshTimeStr);
		updateNpcs ();
	}
	
	/// <summary>
	/// Only idle NPCs (state 0) get a new random target and become MissionCanDispatch; NPCs holding
	/// a mission keep it.
	/// </summary>
	public void refreshNpcs()
	{
		List<GDENpcData> npcDatas = PersistentSingleton<SDDataManager>.Instance.getNpcs ();
		List<Dictionary<string, string>> allTargets = getTargetsData ();
				
		for(int i = 0 ; i < NPC_INUSE_COUNT ; ++ i)
		{
			GDENpcData npcData = npcDatas [i];

			if(npcData.state == 0)
			{
				int time = PersistentSingleton<SDDataManager>.Instance.getInteger(DateTime.Now.ToString("MMddHHmmss"));
				// The seed mixes the current time with the slot index, so each slot in the same
				// refresh draws from a different seed.
				UnityEngine.Random.InitState(time*10+i);

				int targetIndex = UnityEngine.Random.Range (0, allTargets.Count);
				Dictionary<string, string> targetData = allTargets [targetIndex];

				int targetId = PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["id"]);
				PersistentSingleton<SDDataManager>.Instance.setNpcState(i,SDConstants.NPCState.MissionCanDispatch);
				PersistentSingleton<SDDataManager>.Instance.setNpcTargetId(i,targetId);
			}
		}
	}
	
	public List<Dictionary<string, string>> getTargetsData()
	{
		List<Dictionary<string, string>> rt = new List<Dictionary<string, string>>();
		List<Dictionary<string, string>> targetDataLib = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("target");

		int castleLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel ();
		int passLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel ();

		// Pass level is capped at 500 for the range test, so a pass level of 730 matches rows
		// whose requireMaxCondition is at least 500.
		if (passLv > 500) 
		{
			passLv = 500;
		}

		foreach(Dictionary<string, string> targetData in targetDataLib )
		{
			// A row qualifies when its id is past the main-mission block and both the castle level
			// and the pass level fall inside its min/max columns.
			if( getInteger(targetData["id"]) >= 12001 + SDConstants.mainMissionNum
			   && getInteger(targetData["castleLevelMin"]) <= castleLv 
			   && getInteger(targetData["castleLevelMax"]) >= castleLv
			   && getInteger(targetData["requireMinCondition"]) <= passLv
			   && getInteger(targetData["requireMaxCondition"]) >= passLv)
			{
				// Rows with repeatAppear 0 are offered only while their "noRepeatMissionShowed"
				// flag is still 0.
				if(getInteger(targetData["repeatAppear"]) == 0)
				{
					if(PlayerPrefs.GetInt("noRepeatMissionShowed"+targetData["id"],0) == 0)
					{
						rt.Add(targetData);
					}
				}
				else
				{
					rt.Add(targetData);
				}
			}
		}


		
		// With no eligible row, one random row after the training and main-mission rows is used,
		// so refreshNpcs always has a list entry to pick from.
		if(rt.Count == 0)
		{
			rt.Add(targetDataLib[UnityEngine.Random.Range(SDConstants.trainMissionNum+SDConstants.mainMissionNum,targetDataLib.Count)]);
		}

		return rt;

	}
	
	public void updateNpcs()
	{
		List<GDENpcData> npcDatas = PersistentSingleton<SDDataManager>.Instance.getNpcs ();
		for(int i = 0 ; i < NPC_INUSE_COUNT ; ++ i)
		{
			GDENpcData npcData = npcDatas [i];

			// For dispatched item quests, only material and potion counts are rechecked. The local
			// state becomes 3 when the stock reaches the required amount and 2 otherwise, before
			// the view reads it.
			if(npcData.state == 2)
			{
				List<Dictionary<string, string>> targetDataLib = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("target");
				for(int j = 0 ; j < targetDataLib.Count ; ++ j)
				{
					Dictionary<string, string> targetData = targetDataLib [j];
					if(PersistentSingleton<SDDataManager>.Instance.getInteger(targetData["id"]) == npcData.targetId)
					{
						if(targetData["type"] == "items")
						{
							string[] missionArr = targetData["mission"].Split (',');
							
							int reqAmount = PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[2]);
							
							int itemAmount = 0;
							
							if(missionArr[0] == "material")
							{
								itemAmount = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[1]));
							}
							else if(missionArr[0] == "potion")
							{
								itemAmount = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArr[1]));
							}
							
							if(itemAmount >= reqAmount)
							{
								npcData.state = 3;
							}
							else
							{
								npcData.state = 2;
							}
						}
						break;
					}
					
				}
				
				
			}
			
			RTCongressNPC theNPC = congressNPCs[i];
			theNPC.npc = npcData;
			theNPC.initNPCState();
			

			
		}
	}
	
	

	

	public void targetBtnTapped()
	{
		PersistentSingleton< UIEffectManager >.Instance.showAnimFadeIn (targetPanel.transform);
		RTTargetPanel targetPanelController = targetPanel.GetComponent<RTTargetPanel> ();
		targetPanelController.initTargetPanel ();
	}
	
	
	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);
		// After the panel is hidden, the target red dot is re-evaluated.
		targetRedDotController.CheckRedDot ();
	}

	/// <summary>
	/// Returns 0 for null, empty or unparsable text; for example, "15" gives 15 and "abc" gives 0.
	/// </summary>
	public int getInteger(string s)
	{
		int rt = 0;
		int outNum;
		if (s != null && s != string.Empty && int.TryParse(s, out outNum))
		{
			rt = int.Parse(s);
		}
		
		return rt;
	}


}
