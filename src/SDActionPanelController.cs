/*
 * Builds and drives a battle's skill button panel. initActionPanel creates one icon for each skill
 * name at the matching slot, gathers the skill controllers found under the panel, and looks up the
 * parent battle manager, which the show, hide and refresh methods then use. showActionPanel moves
 * the panel on screen and refreshes the current skill. Only on a hero turn does it fade the panel
 * in and preselect the default skill. On an enemy turn the refresh picks a skill automatically.
 * hideActionPanel fades the panel out, and a coroutine moves it to the hide position once the fade
 * time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SDActionPanelController : MonoBehaviour {
	public Transform activeSign;
	public SDBasicSkillController _currentSkill;
	public SDBasicSkillController _defalutSkill;
	public SDBasicSkillController[] skillGroups;
	private Transform actionPanel;
	public SDBattleManager _battleManager;
	public Transform[] skillPos;
	public Transform[] allSkillsPrefab;
	/// <summary>
	/// Fade duration in seconds, and also the delay before IEHideActionPanel moves the panel off
	/// screen.
	/// </summary>
	private float showAndHideTime=0.01f;

	void Awake () {
		this.actionPanel = this.transform;
	}
	
//----技能节点初始化
	public void initActionPanel(List<string> skills,int heroId){
		// Skills are placed by position, so skills[i] goes to skillPos[i]. skillPos needs at least
		// as many entries as there are skills.
		for (int i = 0; i < skills.Count; i++) {
			this.addSkill (skills[i], skillPos [i],heroId);
		}
		// Collected after the icons are added, so the new controllers are included, in hierarchy
		// order.
		this.skillGroups = this.actionPanel.GetComponentsInChildren<SDBasicSkillController> ();
		this._battleManager = this.GetComponentInParent<SDBattleManager> ();
	}
	
//----技能面板2d动画设置 showActionPanel方法只给玩家回合用    hideActionPanel方法玩家怪物都调用 取消技能显示的协程结束回合 hideEnemyPanel隐藏开超协程调用
	public void showActionPanel(){
		this.actionPanel.position = this._battleManager.actionPanelPos.position;
		// The panel starts transparent and non-interactive. On an enemy turn it stays that way,
		// although it still sits at actionPanelPos.
		this.actionPanel.GetComponent<CanvasGroup> ().alpha = 0;
		this.actionPanel.GetComponent<CanvasGroup>().interactable = false;
		this.refreshSKillsState ();
		if (this._battleManager.currentActionUnitTag == SDConstants.HERO_TAG) {
			this.actionPanel.GetComponent<CanvasGroup> ().DOFade (1, this.showAndHideTime);
			this.actionPanel.GetComponent<CanvasGroup>().interactable = true;
			// Tapping the default skill preselects it, just as a player tap would.
			this._defalutSkill.BtnTapped ();
		}
	}
	public void hideActionPanel(){
		if (this.actionPanel == null) {
			return;

		}
		this._battleManager.hideSkillDetail ();
		// Both branches fade to zero and start the hide coroutine. The manual branch first forces
		// alpha to 1 so the fade always starts from full opacity.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle) {
			this.actionPanel.GetComponent<CanvasGroup> ().interactable = false;
			this.actionPanel.GetComponent<CanvasGroup> ().DOFade (0, this.showAndHideTime);
			this.StartCoroutine (this.IEHideActionPanel ());
		} else {
			this.actionPanel.GetComponent<CanvasGroup> ().alpha = 1;
			this.actionPanel.GetComponent<CanvasGroup> ().interactable = false;
			this.actionPanel.GetComponent<CanvasGroup> ().DOFade (0, this.showAndHideTime);
			this.StartCoroutine (this.IEHideActionPanel ());
		}
	}

	public void hideEnemyActionPanel(){
		
		this.actionPanel.GetComponent<CanvasGroup> ().alpha = 0;
		this.actionPanel.GetComponent<CanvasGroup>().interactable = false;
		this.actionPanel.position = this._battleManager.actionPanelHidePos.position;
	}

	public IEnumerator IEHideActionPanel(){
		// Waiting for the fade to finish before moving the panel keeps the fade visible in place.
		yield return new WaitForSeconds (this.showAndHideTime);
		this.actionPanel.position = this._battleManager.actionPanelHidePos.position;
	}


//---刷新技能状态到选项技能列表里
	public void refreshSKillsState(){
		this.activeSign.gameObject.SetActive (false);
		// On an enemy turn the chosen skill is also stored as the default, so the assignment below
		// keeps it. On a hero turn the current skill resets to the stored default.
		if (this._battleManager.currentActionUnitTag == SDConstants.ENERMY_TAG) {
			if (this.skillGroups != null) {
				this.chooseASkillFromSkillGroup ();
			}
			this._defalutSkill = this._currentSkill;
		}
		this._currentSkill = this._defalutSkill;
		this._battleManager.showKnightSkillTarget (false);
		// Calls refreshBtnState on every component of the panel and its children.
		this.BroadcastMessage ("refreshBtnState");
	}

	public void DeactiveAllBtn(){
		this.BroadcastMessage ("DeactiveBtn");
	}

//---怪物技能列表的取技能方法
	public void chooseASkillFromSkillGroup(){
		// The first skill is the fallback and is never tested. For example, with skills [A, B, C],
		// if B fails and C is available and meets its auto-release condition, C is chosen. If none
		// qualify, A is used.
		this._currentSkill = this.skillGroups [0];
		for (int i=1; i<this.skillGroups.Length; i++) {
			SDBasicSkillController item = this.skillGroups [i];
			if (item.isSkillAvailable () && item.isSkillMeetConditionToAutoRelease ()) {
				this._currentSkill = item;
				break;
			}
		}
	}
	
	
	public void addSkill(string skill,Transform trans,int heroId){
		// Unrecognised names keep index 0 and so get the first prefab. For example, "Slash" maps
		// to 2, which selects allSkillsPrefab[2].
		int index = 0;
		if (skill == "Taunt") {
			index = 0;
		} else if (skill == "Block") {
			index = 1;
		} else if (skill == "Slash") {
			index = 2;
		} else if (skill == "Fireball") {
			index = 3;
		} else if (skill == "Storm") {
			index = 4;
		} else if (skill == "EnergyBlast") {
			index = 5;
		} else if (skill == "Heal") {
			index = 6;
		} else if (skill == "Purify") {
			index = 7;
		} else if (skill == "GroupHeal") {
			index = 8;
		} else if (skill == "AOEArrow") {
			index = 9;
		} else if (skill == "Shoot") {
			index = 10;
		} else if (skill == "FireArrow") {
			index = 11;
		} else if (skill == "Bless") {
			index = 12;
		} else if (skill == "Shield") {
			index = 13;
		} else if (skill == "Punish") {
			index = 14;
		} else if (skill == "Sneak") {
			index = 15;
		} else if (skill == "Hide") {
			index = 16;
		} else if (skill == "Poison") {
			index = 17;
		} else if (skill == "Drunk") {
			index = 18;
		} else if (skill == "Duel") {
			index = 19;
		} else if (skill == "Bullshit") {
			index = 20;
		} else if (skill == "Protect") {
			index = 21;
		} else if (skill == "Cure") {
			index = 22;
		} else if (skill == "Sleep") {
			index = 23;
		} else if (skill == "HeavenSword") {
			index = 24;
		} else if (skill == "Immortality") {
			index = 25;
		} else if (skill == "Revive") {
			index = 26;
		}

		Transform skillIcon= Instantiate (allSkillsPrefab [index]) as Transform;
		skillIcon.parent = this.actionPanel;
		skillIcon.localScale = Vector3.one;
		skillIcon.localPosition = trans.localPosition;
		SDBasicSkillController skillController = skillIcon.GetComponent<SDBasicSkillController> ();
		// Hero ids from 10000001 to 10000005 inclusive flag the icon as a rare knight before
		// initIcon runs.
		if (heroId >= 10000001 && heroId <= 10000005) {
			skillController.isRareKnight = true;
		}
		skillController.initIcon ();
	}
}
