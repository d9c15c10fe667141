/*
 * Drives the target dot. With pending targets, it shows their count and the first target's
 * description. If any target is done, it then swaps to the completed sprite and clears the count.
 * Each target's row in the target CSV holds a comma-separated mission of kind, id and required
 * number, which the getTageReq helpers split apart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTRedDotTarget : RTBasicRedDotController {

    public Text targetNumText;

    public Text firstTargetNameText;

    public Image redotImg;

    public Sprite[] redDotSprites;

	public override void CheckRedDot()
	{
		Debug.Log("Robin CheckRedDot:Target");
		hideRedDot();
		List<GameDataEditor.GDETargetData> targetsToShow = SDDataManager.Instance.getTargets();
		if(targetsToShow.Count == 0){
			hideRedDot();
		}else{
			// Sprite 1 marks pending targets and sprite 0 a finished one, so redDotSprites needs
			// at least two entries.
			redotImg.sprite = redDotSprites[1];
			showRedDot();
			targetNumText.text = targetsToShow.Count+"";
			List<Dictionary<string, string>> dictList;
			dictList = SDDataManager.Instance.ReadFromCSV("target");
			for (int j = 0; j < dictList.Count; j++)
			{
				Dictionary<string, string> item = dictList[j];
				// Only the first listed target is described; the loop stops at its row.
				if(SDDataManager.Instance.getInteger(item["id"]) == targetsToShow[0].id){
					string description = SDGameManager.T(item["description"]);
					string targetMission = item["mission"];
					string[] mission = item["mission"].Split(',');
					int reqId = getTagetReqId(targetMission);
					int reqNum = getTagetReqNum(targetMission);
					string reqName = getTagetReqName(reqId, mission[0]);
					// The {0} placeholder takes the required item's name and {1} the required
					// count.
					description = description.Replace("{0}", reqName);
					description = description.Replace("{1}", reqNum.ToString());
					firstTargetNameText.text = description;
					break;
				}
			}
			for (int i = 0; i < targetsToShow.Count; i++)
			{
				GameDataEditor.GDETargetData target = targetsToShow[i];

				// One finished target is enough to switch to the done sprite and drop the count.
				if(checkTargetDone(target.id, target.NPCID)){
					redotImg.sprite = redDotSprites[0];
					targetNumText.text = string.Empty;
					break;
				}
			}
		}
	}

	public bool checkTargetDone(int id, int npcId){
		bool targetDone = false;
		int numToCompare = 0;
		int reqNum = 0;
		string mission = string.Empty;
		List<Dictionary<string, string>> dictList;
        dictList = SDDataManager.Instance.ReadFromCSV("target");
        for (int j = 0; j < dictList.Count; j++)
        {
            Dictionary<string, string> item = dictList[j];
			if(SDDataManager.Instance.getInteger(item["id"]) == id){
				mission = item["mission"];
				// For items rows, the mission names what to measure: a mission like material,3,10
				// compares the held count of material 3 against 10. Unlisted kinds leave the
				// progress at 0.
				if(item["type"] == "items"){
					string[] requireInfo = item["mission"].Split(',');
					reqNum = SDDataManager.Instance.getInteger(requireInfo[2]);
					if(requireInfo[0] == "material"){
						numToCompare = SDDataManager.Instance.getMaterialNum(SDDataManager.Instance.getInteger(requireInfo[1]));
					}else	if(requireInfo[0] == "potion"){
						numToCompare = SDDataManager.Instance.getPotionNum(SDDataManager.Instance.getInteger(requireInfo[1]));
					}else	if(requireInfo[0] == "castleLv"){
						numToCompare = SDDataManager.Instance.getMainCastleLevel();
					}else	if(requireInfo[0] == "passLv"){
						numToCompare = SDDataManager.Instance.GetMaxPassLevel();
					}else	if(requireInfo[0] == "upgradeWood"){
						numToCompare = SDDataManager.Instance.getWoodMineLv();
					}else	if(requireInfo[0] == "unlockJobs"){
						numToCompare = PlayerPrefs.GetInt("JobsLockState", 0);
					}else	if(requireInfo[0] == "unlockForge"){
						numToCompare = PlayerPrefs.GetInt("ForgeLockState", 0);
					}else	if(requireInfo[0] == "exchangeMaterial"){
						numToCompare = PlayerPrefs.GetInt("ExchangeMaterialState", 0);
					}
				}else{
					// Any other row type measures progress per NPC through getTargetProgressNum.
					numToCompare = SDDataManager.Instance.getTargetProgressNum(npcId);
				}
				break;
			}
		}
		// The required number is read again from the matched mission's third field before
		// comparing; progress equal to it already counts as done.
		reqNum = getTagetReqNum(mission);
		if(numToCompare>=reqNum){
			targetDone = true;

		}else{
			targetDone = false;
		}

		return targetDone;
	}


	public int getTagetReqId(string targetMission){
		string[] requireInfo = targetMission.Split(',');
		return SDDataManager.Instance.getInteger(requireInfo[1]);
	}

	public string getTagetReqName(int id, string type){
		string name = string.Empty;
		if(type == "potion"){
			name = SDDataManager.Instance.getPotionNameById(id);
		}else if(type=="material"){
			name = SDDataManager.Instance.getMaterialNameById(id);
		}else if(type.Contains("hire")){
			name = SDGameManager.T(type.Substring(4, type.Length-4));
		}else if(type.Contains("forge")){
			name = id+"";
		}else if(type=="killBoss"){
			name = id+"";
		}
		return name;
	}

	public int getTagetReqNum(string targetMission){
		string[] requireInfo = targetMission.Split(',');
		return SDDataManager.Instance.getInteger(requireInfo[2]);
	}
}
