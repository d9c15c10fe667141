using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle team's seats beside the level choice, one SDSingleItem per seat in team order. An
/// empty seat opens the hero list (SDHeroesSelect, KnightSelectType.Battle) to fill it; a filled
/// seat opens the hero's detail, where currentHeroTeamIndex names the seat for the equipment
/// lists.
/// </summary>
public class SDHeroSelect : MonoBehaviour
{
	public SDSingleItem[] heroes;

	public Transform heroesSelectPanel;

	public Transform heroDetailPanel;

	void Start()
	{
	}

	/// <summary>
	/// Seats past the unlocked number (getCurrKnightBattleNum) are hidden.
	/// </summary>
	public void HeroPanelInit()
	{
		List<int> hashcodes = PersistentSingleton<SDDataManager>.Instance.GetHeroTeam();
		int seatNum = PersistentSingleton<SDDataManager>.Instance.getCurrKnightBattleNum();
		for (int i = 0; i < heroes.Length; i++)
		{
			heroes[i].gameObject.SetActive(i < seatNum);
			if (hashcodes[i] != 0)
			{
				heroes[i].knightPanel.gameObject.SetActive(true);
				heroes[i].emptyPanel.gameObject.SetActive(false);
				heroes[i].InitKnight(PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(hashcodes[i]));
			}
			else
			{
				heroes[i].knightPanel.gameObject.SetActive(false);
				heroes[i].emptyPanel.gameObject.SetActive(true);
			}
		}
	}

	public void seatBtnTapped(int index)
	{
		int hashcode = PersistentSingleton<SDDataManager>.Instance.GetHeroHashcodeByTeamIndex(index);
		if (hashcode == 0)
		{
			PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
			PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.Battle;
			heroesSelectPanel.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
			SDHeroesSelect heroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();
			heroesSelect.index = index;
			heroesSelect.heroesInit();
			heroesSelect.resetScollViewPosition();
		}
		else
		{
			PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.None;
			PersistentSingleton<SDGameManager>.Instance.currentHeroTeamIndex = index;
			heroDetailPanel.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroDetailPanel);
			heroDetailPanel.GetComponent<SDHeroDetail>().InitHeroDetailPanel(hashcode);
		}
	}

	public void autoChooseBtnTapped()
	{
		PersistentSingleton<SDDataManager>.Instance.autoChooseKnightToBattle();
		HeroPanelInit();
	}
}
