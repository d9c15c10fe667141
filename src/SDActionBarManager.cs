using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The action bar: the heads of the living units in the order they act, the next one first, and
/// the start of each turn. The battle manager keeps the order: fastest first, then each unit that
/// acted goes to the back.
/// </summary>
public class SDActionBarManager : MonoBehaviour
{
	public Image[] unitHeadImgs;

	private SDBattleManager _battleManager;
	private List<SDBattleUnit> actionUnits = new List<SDBattleUnit>();

	void Awake()
	{
		_battleManager = GetComponentInParent<SDBattleManager>();
	}

	/// <summary>
	/// A battle starts: the bar shows its units and the first one acts.
	/// </summary>
	public void ActionInit(List<SDBattleUnit> units)
	{
		actionUnits = units;
		refreshAllUnitStates();
		startAction();
	}

	public void refreshAllUnitStates()
	{
		int slot = 0;
		foreach (SDBattleUnit unit in actionUnits)
		{
			if (unit == null || unit.isDead || slot >= unitHeadImgs.Length)
			{
				continue;
			}
			unitHeadImgs[slot].sprite = unit.spHeadImage;
			unitHeadImgs[slot].gameObject.SetActive(true);
			slot++;
		}
		for (; slot < unitHeadImgs.Length; slot++)
		{
			unitHeadImgs[slot].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The next unit's turn. A unit that does nothing with it (one asleep, or killed by its own
	/// states) passes it on; while both sides still stand the bar goes on.
	/// </summary>
	public void startAction()
	{
		_battleManager.NextActionUnit();
		if (_battleManager.remainingHeroUnits.Count == 0 || _battleManager.remainingEnermyUnits.Count == 0)
		{
			return;
		}
		bool isActing = _battleManager.isWaitingPlayerAction ||
			(_battleManager.currentSkill != null && _battleManager.currentSkill.isProcessing);
		if (!isActing)
		{
			_battleManager.startActionBar(PersistentSingleton<SDGameManager>.Instance.currentLevel);
		}
	}
}
