using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill: a button on a unit's action panel, or one a potion starts. StartSkill takes the
/// performer's turn; the skill's coroutine plays it out and ends with IEWaitForEnd or
/// IEWaitForShortEnd, which end the skill and start the next unit's turn. The timings, the MP cost,
/// the target side and the icon are set on each skill's prefab.
/// </summary>
public class SDBasicSkillController : MonoBehaviour
{
	// The side the skill is aimed at: SDConstants.HERO_TAG or SDConstants.ENERMY_TAG.
	public string TargetTag = string.Empty;
	// The skill's code for the skill detail panel; below 0 it shows none.
	public int skillIndex = -1;
	// Whether dead heroes may be chosen, as for a revive.
	public bool showDieTarget;
	public int ConsumeMpPerTime;

	public float castLastTime = 0.5f;
	public float effectLastTime = 0.5f;
	public float skillLastTime = 0.3f;
	public float moveTowardAndBackTime = 0.2f;
	public float hitTime = 0.1f;
	public float bulletLastTime = 0.4f;
	public Transform bullet;

	public bool isProcessing;
	// Used in this battle; a new battle sets it back.
	public bool isUsed;
	public bool isCausedCriDmg;
	public bool isRareKnight;

	public SDActionPanelController _apController;
	// The target auto battle takes, when the skill's condition chose one.
	public SDBattleUnit _autoBattleTarget;

	private int actionLevel;

	private float WAIT_FOR_END_TIME = 0.5f;
	private float WAIT_FOR_SHORT_END_TIME = 0.2f;

	void Start()
	{
		// A skill button sits on its unit's action panel; a potion's skill has none.
		_apController = GetComponentInParent<SDActionPanelController>();
	}

	/// <summary>
	/// The performer's turn is taken: nothing waits for the player any more, and its action panel
	/// and the potion buttons go away.
	/// </summary>
	public virtual void StartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		SDBattleManager battleManager = performer._battleManager;
		actionLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
		battleManager.isWaitingPlayerAction = false;
		battleManager.potionButton.gameObject.SetActive(false);
		battleManager.cancelButton.gameObject.SetActive(false);
		performer._apController.hideActionPanel();
	}

	public virtual void EndSkill()
	{
		isProcessing = false;
	}

	public virtual bool isSkillMeetConditionToAutoRelease()
	{
		return true;
	}

	/// <summary>
	/// The unit has the MP the skill costs.
	/// </summary>
	public virtual bool isSkillAvailable()
	{
		SDBattleUnit unit = GetComponentInParent<SDBattleUnit>();
		return unit._mpController.CurrentMp >= ConsumeMpPerTime;
	}

	public IEnumerator IEWaitForEnd(SDBattleUnit performer)
	{
		yield return new WaitForSeconds(WAIT_FOR_END_TIME);
		endTurn(performer);
	}

	public IEnumerator IEWaitForShortEnd(SDBattleUnit performer)
	{
		yield return new WaitForSeconds(WAIT_FOR_SHORT_END_TIME);
		endTurn(performer);
	}

	// The battle manager drops the start if the battle moved on to another level meanwhile.
	void endTurn(SDBattleUnit performer)
	{
		EndSkill();
		performer._battleManager.startActionBar(actionLevel);
	}

	/// <summary>
	/// True with probability p, from 0 to 1.
	/// </summary>
	public bool ifMeetProbability(float p)
	{
		return Random.value < p;
	}

	public void setUnused()
	{
		isUsed = false;
	}

	/// <summary>
	/// The five rare knights have their own skill icons, the name ending in "_2".
	/// </summary>
	public void initIcon()
	{
		if (isRareKnight)
		{
			Image icon = GetComponent<Image>();
			string newName = icon.sprite.name.Substring(0, 10) + "_2";
			icon.sprite = Resources.Load<Sprite>("Sprites/RTSkillIcon_assets/" + newName);
		}
	}

	/// <summary>
	/// The action panel asks each button for its state as it shows: a skill the unit cannot pay
	/// for cannot be pressed.
	/// </summary>
	public void refreshBtnState()
	{
		// An enemy's skills may have no button.
		Button btn = GetComponent<Button>();
		if (btn != null)
		{
			btn.interactable = isSkillAvailable();
		}
	}

	/// <summary>
	/// The player chose this skill: it becomes the current one, its targets are marked and its
	/// detail shows.
	/// </summary>
	public void BtnTapped()
	{
		if (!isSkillAvailable())
		{
			return;
		}
		_apController._currentSkill = this;
		_apController.activeSign.gameObject.SetActive(true);
		_apController.activeSign.position = transform.position;
		_apController._battleManager.showKnightSkillTarget(showDieTarget);
		_apController._battleManager.showSkillDetail(skillIndex, ConsumeMpPerTime);
	}
}
