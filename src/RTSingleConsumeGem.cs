/*
 * Shows one tier of a gem-spending rebate and pays it out once. initConsume uses consumeIndex to
 * pick the required amount, coins, potion, spirit stones and extra text from parallel ten-entry
 * tables. It enables the button only when currNum reaches the requirement and
 * settingData.consumeGotState for the tier is still 0. getRewardBtnTapped first needs
 * RTTimeManager's flag and room for potions. It then grants coins, a potion, spirit stones and,
 * for tiers 6 to 9, upgrade stones, marks the tier claimed and calls initConsume to redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleConsumeGem : MonoBehaviour
{
	/// <summary>
	/// All tables below are indexed by consumeIndex and must stay ten entries long; an index
	/// outside 0 to 9 throws.
	/// </summary>
	public void initConsume()
	{
		int[] array = new int[]
		{
			100,
			500,
			1000,
			3000,
			5000,
			10000,
			20000,
			30000,
			40000,
			50000
		};
		// Coin rewards in units of 10000; entry 5 gives 1000000.
		int[] array2 = new int[]
		{
			1,
			5,
			10,
			20,
			30,
			100,
			200,
			300,
			300,
			300
		};
		// Spirit stone counts, granted through getElfStone.
		int[] array3 = new int[]
		{
			50,
			300,
			1000,
			2000,
			5000,
			10000,
			20000,
			20000,
			30000,
			30000
		};
		int[] array4 = new int[]
		{
			10090,
			10090,
			10090,
			10092,
			10092,
			10092,
			10092,
			10092,
			10092,
			10092
		};
		int[] array5 = new int[]
		{
			3,
			15,
			30,
			3,
			10,
			15,
			30,
			50,
			50,
			50
		};
		// Only tiers 6 to 9 list extras, matching the upgrade-stone grants in getRewardBtnTapped.
		string[] array6 = new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			"," + string.Format(SDGameManager.T("C5_RebateConsume2"), 3, 50),
			"," + string.Format(SDGameManager.T("C5_RebateConsume2"), 3, 100),
			"," + string.Format(SDGameManager.T("C5_RebateConsume2"), 4, 100),
			"," + string.Format(SDGameManager.T("C5_RebateConsume2"), 4, 200)
		};
		this.reqNum = array[this.consumeIndex];
		this.titleText.text = string.Format(SDGameManager.T("C5_RebateConsume11"), this.reqNum);
		this.rewardCoinNum = array2[this.consumeIndex] * 10000;
		this.rewardPotionID = array4[this.consumeIndex];
		this.rewardPotionNum = array5[this.consumeIndex];
		this.rewardElfStoneNum = array3[this.consumeIndex];
		// Tier 0 reads "① x10000," then "x3," after the potion name, then "x50" after the spirit
		// stone name, then an empty extra.
		this.rewardText.text = string.Concat(new string[]
		{
			this.getCoinText(array2[this.consumeIndex]),
			this.getPotionText(this.rewardPotionID, this.rewardPotionNum),
			this.getElfStoneText(this.rewardElfStoneNum),
			array6[this.consumeIndex]
		});
		this.getText.text = SDGameManager.T("GotRewards");
		// The claim state is checked as well, so a tier that is still above the requirement cannot
		// be paid twice.
		if (this.currNum >= this.reqNum && PersistentSingleton<SDDataManager>.Instance.settingData.consumeGotState[this.consumeIndex] == 0)
		{
			this.isRewardCanGet = true;
			this.rewardBtn.enabled = true;
			this.btnImg.sprite = this.btnBgSps[0];
		}
		else
		{
			this.isRewardCanGet = false;
			this.rewardBtn.enabled = false;
			this.btnImg.sprite = this.btnBgSps[1];
		}
		// A claimed tier always shows the claimed label.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.consumeGotState[this.consumeIndex] == 1)
		{
			this.getText.text = SDGameManager.T("C5_Got");
		}
	}

	public string getCoinText(int num)
	{
		Number a = new Number(num) * 10000f;
		return "<color=#FFFFFF>①</color> x" + a.ToString() + ",";
	}

	/// <summary>
	/// Ends with a comma because the spirit stone text follows it here.
	/// </summary>
	public string getPotionText(int id, int num)
	{
		string str = SDGameManager.T("POTION_NAME_" + id);
		return str + " x" + num + ",";
	}

	public string getElfStoneText(int num)
	{
		return SDGameManager.T("ElfStone") + " x" + num;
	}

	public bool canGetSuitReward(int num)
	{
		return !PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(num) && !PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(num) && !PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(num);
	}

	/// <summary>
	/// Each check returns before anything is granted, so a refused claim leaves the got-state at 0.
	/// </summary>
	public void getRewardBtnTapped()
	{
		// While RTTimeManager.flag is false, popMsg is called and nothing is granted.
		if (!PersistentSingleton<RTTimeManager>.Instance.flag)
		{
			PersistentSingleton<RTTimeManager>.Instance.popMsg();
			return;
		}
		// Every tier grants a potion, so potion room is the only capacity check here.
		if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false))
		{
			string text = SDGameManager.T("Inventory_Full_Buy");
			SLPopoutController.CreatePopoutMessage(text, 901, null);
			return;
		}
		this.getCoin(new Number(this.rewardCoinNum));
		this.getPotion(this.rewardPotionID, false, this.rewardPotionNum);
		this.getElfStone(this.rewardElfStoneNum);
		// Tiers 6 to 9 add upgrade stones on top of the base rewards.
		if (this.consumeIndex == 6)
		{
			this.getStarUpStone(3, 50);
		}
		if (this.consumeIndex == 7)
		{
			this.getStarUpStone(3, 100);
		}
		if (this.consumeIndex == 8)
		{
			this.getStarUpStone(4, 100);
		}
		if (this.consumeIndex == 9)
		{
			this.getStarUpStone(4, 200);
		}
		// Marking the tier claimed and then redrawing disables the button for later taps.
		PersistentSingleton<SDDataManager>.Instance.settingData.consumeGotState[this.consumeIndex] = 1;
		this.initConsume();
	}

	/// <summary>
	/// Adds material 10020 plus level, so level 4 adds to material 10024.
	/// </summary>
	public void getStarUpStone(int level, int num)
	{
		PersistentSingleton<SDDataManager>.Instance.addMaterial(10020 + level, num);
		string text = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(10020 + level) + "+" + num;
		SLPopoutController.CreatePopoutMessage(text, 901, null);
	}

	public void getCoin(Number num)
	{
		string text = SDGameManager.T("YouGetRewards") + "<color=#FFFFFF>①</color>" + num;
		SLPopoutController.CreatePopoutMessage(text, 901, null);
		PersistentSingleton<SDDataManager>.Instance.AddCoin(num);
	}

	public void getPotion(int id, bool canUseInGame, int num)
	{
		string text = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(id) + "+" + num;
		SLPopoutController.CreatePopoutMessage(text, 901, null);
		PersistentSingleton<SDDataManager>.Instance.addPotion(id, canUseInGame, num);
	}

	/// <summary>
	/// Unlike the top-up panel's version, this adds the three random items without popups.
	/// </summary>
	public void getSuit(int level)
	{
		int equipGoodId = this.getEquipGoodId("handheld", level);
		int equipGoodId2 = this.getEquipGoodId("armor", level);
		int equipGoodId3 = this.getEquipGoodId("stone", level);
		PersistentSingleton<SDDataManager>.Instance.addHandheld(equipGoodId, level, 0, this.getEquipType("handheld", equipGoodId), 1);
		PersistentSingleton<SDDataManager>.Instance.addArmor(equipGoodId2, level, 0, this.getEquipType("armor", equipGoodId2), 1);
		PersistentSingleton<SDDataManager>.Instance.addStone(equipGoodId3, level, 0, this.getEquipType("stone", equipGoodId3), 1);
	}

	public void getElfStone(int num)
	{
		string text = SDGameManager.T("ElfStone") + "+" + num;
		SLPopoutController.CreatePopoutMessage(text, 901, null);
		PersistentSingleton<SDDataManager>.Instance.addElfStoneNum(new Number(num));
	}

	/// <summary>
	/// Picks a uniform random row of the rolled rarity and the given level, skipping id 9999. At
	/// least one such row must exist, or indexing list2 throws.
	/// </summary>
	public int getEquipGoodId(string fileName, int level)
	{
		int result = 0;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		List<Dictionary<string, string>> list2 = new List<Dictionary<string, string>>();
		int randomRarityByProb = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0f, 0f, 0f, 1f);
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> item = list[i];
			if (item["rarity"] == randomRarityByProb.ToString() && item["level"] == level.ToString() && item["id"] != "9999")
			{
				list2.Add(item);
			}
		}
		int index = UnityEngine.Random.Range(0, list2.Count);
		result = this.getInteger(list2[index]["id"]);
		return result;
	}

	/// <summary>
	/// The last matching row wins; returns 0 when no row matches or the table name is unknown.
	/// </summary>
	public int getEquipType(string fileName, int id)
	{
		int result = 0;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == id.ToString())
			{
				if (fileName == "armor")
				{
					result = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dictionary["type"]);
				}
				else if (fileName == "handheld")
				{
					result = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dictionary["type"]);
				}
				else if (fileName == "stone")
				{
					result = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dictionary["type"]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns 0 for null, empty, non-numeric or out-of-range text.
	/// </summary>
	public int getInteger(string s)
	{
		int result = 0;
		int num;
		if (s != null && s != string.Empty && int.TryParse(s, out num))
		{
			result = int.Parse(s);
		}
		return result;
	}

	/// <summary>
	/// Caches the parent RTRebatePanel on first use; one must exist among the parents.
	/// </summary>
	public void getKnight(int starNum)
	{
		if (this.signUpPanel == null)
		{
			this.signUpPanel = base.GetComponentInParent<RTRebatePanel>();
		}
		base.StartCoroutine(this.IEGetStarKnight(starNum));
	}

	/// <summary>
	/// The hero panel opens only after about 1.4 seconds of reveal animation.
	/// </summary>
	public IEnumerator IEGetStarKnight(int starNum)
	{
		this.signUpPanel.getKnightAnim.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(this.signUpPanel.getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
		yield return new WaitForSeconds(1.1f);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.signUpPanel.getKnightAnim);
		yield return new WaitForSeconds(0.3f);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(this.signUpPanel.rareHeroInfoPanel);
		this.getRandomRareKnight(starNum);
		RTHeroInfo info = this.signUpPanel.rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		info.initHeroInfoPanel();
		info.getRareKnigts();
		yield break;
	}

	/// <summary>
	/// Hero ID is the career times 100000 plus a random value in [20000 × (rarity − 1), 20000 ×
	/// rarity). The list of unlocked careers must not be empty.
	/// </summary>
	public void getRandomRareKnight(int rarity)
	{
		int num = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
		List<int> list = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
		{
			list = new List<int>();
			for (int i = 0; i < 9; i++)
			{
				list.Add(i);
			}
		}
		int count = list.Count;
		int num2 = list[UnityEngine.Random.Range(0, count)];
		List<Dictionary<string, string>> list2 = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight" + num2);
		int num3 = rarity;
		int num4 = num2 * 100000 + UnityEngine.Random.Range(20000 * (num3 - 1), 20000 * num3);
		Number randomExpByLevel = this.getRandomExpByLevel(num3);
		RTHeroInfo component = this.signUpPanel.rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		component.currentSelectHeroId = num4;
		component.currentSelectHeroExp = randomExpByLevel;
		component.currentSelectHeroLv = num3;
		component.initHeroInfoPanel();
	}

	/// <summary>
	/// The upper bound is excluded; level 5 gives 1750 to 2474, and any level outside 1 to 5 gives
	/// 0.
	/// </summary>
	public Number getRandomExpByLevel(int lv)
	{
		Number result = Number.Zero;
		int num = 0;
		int mainCastleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		int num2 = 10000;
		if (lv == 1)
		{
			num = UnityEngine.Random.Range(0, Mathf.Min(100, num2));
		}
		else if (lv == 2)
		{
			num = UnityEngine.Random.Range(100, Mathf.Min(325, num2));
		}
		else if (lv == 3)
		{
			num = UnityEngine.Random.Range(325, Mathf.Min(675, num2));
		}
		else if (lv == 4)
		{
			num = UnityEngine.Random.Range(675, Mathf.Min(1750, num2));
		}
		else if (lv == 5)
		{
			num = UnityEngine.Random.Range(1750, Mathf.Min(2475, num2));
		}
		result = new Number(string.Empty + num);
		return result;
	}

	/// <summary>
	/// Tier from 0 to 9; it indexes the tables and settingData.consumeGotState.
	/// </summary>
	public int consumeIndex;

	/// <summary>
	/// Amount reached so far, set from outside before initConsume runs.
	/// </summary>
	public int currNum;

	public int reqNum;

	public int rewardCoinNum;

	public int rewardPotionNum;

	public int rewardPotionID;

	/// <summary>
	/// Taken from the spirit stone table by initConsume.
	/// </summary>
	public int rewardElfStoneNum;

	public Text titleText;

	public Text rewardText;

	public Text getText;

	public Button rewardBtn;

	public Image btnImg;

	/// <summary>
	/// Index 0 is the claimable background and index 1 the disabled one.
	/// </summary>
	public Sprite[] btnBgSps;

	public bool isRewardCanGet;

	/// <summary>
	/// Null until getKnight first runs.
	/// </summary>
	protected RTRebatePanel signUpPanel;
}
