/*
 * Shows one tier of a top-up rebate and pays it out once. initCharge uses chargeIndex to pick the
 * required amount, coins, potion and extra-reward text from parallel ten-entry tables. It enables
 * the button only when currNum reaches the requirement and the tier's entry in
 * settingData.chargeGotState is still 0. getRewardBtnTapped checks every capacity the tier's
 * rewards need before granting anything. It then grants coins, the potion and the tier's extras
 * (equipment suits, upgrade stones, a second potion or a random hero), sets the got-state to 1 and
 * calls initCharge again so the panel redraws as claimed. Hero rewards run as a coroutine on this
 * component and use the RTRebatePanel found among its parents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTSingleCharge : MonoBehaviour
{
	/// <summary>
	/// Index i in every table below belongs to the same tier, so all tables must stay ten entries
	/// long and in step. A chargeIndex outside 0 to 9 throws IndexOutOfRangeException.
	/// </summary>
	public void initCharge()
	{
		int[] array = new int[]
		{
			6,
			28,
			50,
			100,
			300,
			500,
			1000,
			2000,
			3000,
			5000
		};
		// Coin rewards in units of 10000. Entry 3 is 20, so rewardCoinNum becomes 200000, and
		// getCoinText shows the same 200000.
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
		// Potion ID for the base potion reward, paired by index with the count table that follows;
		// tier 3 gives potion 10092 x3.
		int[] array3 = new int[]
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
		int[] array4 = new int[]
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
		// Extra-reward text. Each non-empty entry starts with a comma because getPotionText here
		// adds none. The text must match what getRewardBtnTapped grants for the same index; for
		// example entry 4 says x2, and the handler calls getSuit(5) twice.
		string[] array5 = new string[]
		{
			string.Empty,
			"," + string.Format(SDGameManager.T("C5_RebateConsume33"), 3),
			"," + SDGameManager.T("SIGNUP_RANDOM_3_STAR_KNIGHT"),
			"," + this.getPotionText(10069, 10),
			"," + string.Format(SDGameManager.T("C5_RebateConsume33"), 5) + " x2",
			"," + SDGameManager.T("SIGNUP_RANDOM_4_STAR_KNIGHT"),
			"," + string.Format(SDGameManager.T("C5_RebateConsume22"), 3, 50) + "," + string.Format(SDGameManager.T("C5_RebateConsume33"), 7),
			"," + string.Format(SDGameManager.T("C5_RebateConsume22"), 3, 100) + "," + string.Format(SDGameManager.T("C5_RebateConsume33"), 9),
			"," + string.Format(SDGameManager.T("C5_RebateConsume22"), 4, 100) + "," + SDGameManager.T("SIGNUP_RANDOM_5_STAR_KNIGHT"),
			"," + string.Format(SDGameManager.T("C5_RebateConsume22"), 4, 200) + "," + string.Format(SDGameManager.T("C5_RebateConsume33"), 10)
		};
		this.reqNum = array[this.chargeIndex];
		this.titleText.text = string.Format(SDGameManager.T("C5_ChargeRebate4"), this.reqNum);
		this.rewardCoinNum = array2[this.chargeIndex] * 10000;
		this.rewardPotionID = array3[this.chargeIndex];
		this.rewardPotionNum = array4[this.chargeIndex];
		// Tier 0 reads "① x10000," then the potion name with "x3", then an empty extra.
		this.rewardText.text = string.Concat(new string[]
		{
			this.getCoinText(array2[this.chargeIndex]),
			this.getPotionText(this.rewardPotionID, this.rewardPotionNum),
			array5[this.chargeIndex]
		});
		this.getText.text = SDGameManager.T("GotRewards");
		// Both conditions are required: reaching the amount alone would let an already claimed
		// tier be paid again. btnBgSps needs at least two sprites.
		if (this.currNum >= this.reqNum && PersistentSingleton<SDDataManager>.Instance.settingData.chargeGotState[this.chargeIndex] == 0)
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
		// This is checked on its own, so a claimed tier shows the claimed label whatever currNum
		// is.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.chargeGotState[this.chargeIndex] == 1)
		{
			this.getText.text = SDGameManager.T("C5_Got");
		}
	}

	/// <summary>
	/// Multiplies by 10000 to match rewardCoinNum; num 5 shows "x50000,". The trailing comma
	/// separates the coin text from the potion text.
	/// </summary>
	public string getCoinText(int num)
	{
		Number a = new Number(num) * 10000f;
		return "<color=#FFFFFF>①</color> x" + a.ToString() + ",";
	}

	public string getPotionText(int id, int num)
	{
		string str = SDGameManager.T("POTION_NAME_" + id);
		return str + " x" + num;
	}

	/// <summary>
	/// True only when none of the three checks for unequipped handheld, armor and stone items
	/// reports the limit reached for num items. getSuit adds one of each kind, so num is the number
	/// of suits.
	/// </summary>
	public bool canGetSuitReward(int num)
	{
		return !PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(num) && !PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(num) && !PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(num);
	}

	/// <summary>
	/// All checks come before any grant, and each one returns early with a popup, so a refused
	/// claim changes nothing and the got-state stays 0.
	/// </summary>
	public void getRewardBtnTapped()
	{
		// Tiers 1, 6, 7 and 9 grant one suit each.
		if ((this.chargeIndex == 1 || this.chargeIndex == 6 || this.chargeIndex == 7 || this.chargeIndex == 9) && !this.canGetSuitReward(1))
		{
			string text = SDGameManager.T("Inventory_Full_Buy");
			SLPopoutController.CreatePopoutMessage(text, 901, null);
			return;
		}
		// Tier 4 grants two suits, so it needs room for two.
		if (this.chargeIndex == 4 && !this.canGetSuitReward(2))
		{
			string text2 = SDGameManager.T("Inventory_Full_Buy");
			SLPopoutController.CreatePopoutMessage(text2, 901, null);
			return;
		}
		// Every tier grants a potion. Tier 3 also adds a second potion reward, so it runs a
		// further check with argument 2.
		if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false) || (this.chargeIndex == 3 && PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(2)))
		{
			string text3 = SDGameManager.T("Inventory_Full_Buy");
			SLPopoutController.CreatePopoutMessage(text3, 901, null);
			return;
		}
		// Tiers 2, 5 and 8 recruit a hero, which needs a free roster slot.
		if ((this.chargeIndex == 2 || this.chargeIndex == 5 || this.chargeIndex == 8) && !PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
		{
			string text4 = SDGameManager.T("GuildFull");
			SLPopoutController.CreatePopoutMessage(text4, 901, null);
			return;
		}
		// Coins and the base potion go to every tier; the index checks below add the tier's
		// extras.
		this.getCoin(new Number(this.rewardCoinNum));
		this.getPotion(this.rewardPotionID, false, this.rewardPotionNum);
		if (this.chargeIndex == 1)
		{
			this.getSuit(3);
		}
		if (this.chargeIndex == 2)
		{
			this.getKnight(3);
		}
		if (this.chargeIndex == 3)
		{
			// Unlike the base potion, this one is added with canUseInGame set to true.
			this.getPotion(10069, true, 10);
		}
		if (this.chargeIndex == 4)
		{
			this.getSuit(5);
			this.getSuit(5);
		}
		if (this.chargeIndex == 5)
		{
			this.getKnight(4);
		}
		if (this.chargeIndex == 6)
		{
			this.getStarUpStone(3, 50);
			this.getSuit(7);
		}
		if (this.chargeIndex == 7)
		{
			this.getStarUpStone(3, 100);
			this.getSuit(9);
		}
		if (this.chargeIndex == 8)
		{
			this.getStarUpStone(4, 100);
			this.getKnight(5);
		}
		if (this.chargeIndex == 9)
		{
			this.getStarUpStone(4, 200);
			this.getSuit(10);
		}
		// The tier is marked claimed after the grants. A hero from getKnight is still pending in
		// its coroutine at this point, because the coroutine first waits about 1.4 seconds.
		// initCharge then disables the button and shows the claimed label.
		PersistentSingleton<SDDataManager>.Instance.settingData.chargeGotState[this.chargeIndex] = 1;
		this.initCharge();
	}

	/// <summary>
	/// Upgrade stones are the material with ID 10020 plus level, so level 3 adds to material 10023.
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
	/// Each part is picked at random on every call, so the two calls for tier 4 can give different
	/// items. A popup names each item after all three are added.
	/// </summary>
	public void getSuit(int level)
	{
		int equipGoodId = this.getEquipGoodId("handheld", level);
		int equipGoodId2 = this.getEquipGoodId("armor", level);
		int equipGoodId3 = this.getEquipGoodId("stone", level);
		PersistentSingleton<SDDataManager>.Instance.addHandheld(equipGoodId, level, 0, this.getEquipType("handheld", equipGoodId), 1);
		PersistentSingleton<SDDataManager>.Instance.addArmor(equipGoodId2, level, 0, this.getEquipType("armor", equipGoodId2), 1);
		PersistentSingleton<SDDataManager>.Instance.addStone(equipGoodId3, level, 0, this.getEquipType("stone", equipGoodId3), 1);
		string text = SDGameManager.T("YouGetRewards") + " " + this.getEquipNameById("handheld", equipGoodId);
		SLPopoutController.CreatePopoutMessage(text, 901, null);
		string text2 = SDGameManager.T("YouGetRewards") + " " + this.getEquipNameById("armor", equipGoodId2);
		SLPopoutController.CreatePopoutMessage(text2, 901, null);
		string text3 = SDGameManager.T("YouGetRewards") + " " + this.getEquipNameById("stone", equipGoodId3);
		SLPopoutController.CreatePopoutMessage(text3, 901, null);
	}

	public void getElfStone(int num)
	{
		string text = SDGameManager.T("ElfStone") + " +" + num;
		SLPopoutController.CreatePopoutMessage(text, 901, null);
		PersistentSingleton<SDDataManager>.Instance.addElfStoneNum(new Number(num));
	}

	/// <summary>
	/// Rolls a rarity through getRandomRarityByProb with all the weight on its last argument. It
	/// keeps the rows of that rarity and of the given level, except id 9999, and picks one
	/// uniformly, because integer Random.Range excludes its upper bound. The table must hold at
	/// least one such row, or indexing list2 throws. An id that cannot be parsed gives 0.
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
	/// Scans every row without stopping, so the last row with the ID wins. Returns 0 when no row
	/// matches or when fileName is none of the three tables.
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
	/// Returns the translated name of the first matching row, or an empty string when no row
	/// matches.
	/// </summary>
	public string getEquipNameById(string filename, int itemId)
	{
		string result = string.Empty;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(filename);
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == itemId.ToString())
			{
				result = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				break;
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
	/// Finds the RTRebatePanel once and caches it; one must exist among this object's parents. The
	/// coroutine stops if this GameObject is deactivated before it finishes.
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
	/// Shows the reveal animation for 1.1 seconds, fades it out and waits 0.3 seconds. It then
	/// opens the hero panel, fills it through getRandomRareKnight and calls getRareKnigts on it.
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
	/// Picks a random unlocked career, or any of careers 0 to 8 when the debug flag is set; the
	/// career list must not be empty. The hero ID puts the career in the hundred-thousands and a
	/// value from the rarity's band of 20000 below it, so career 2 at rarity 4 gives 200000 plus
	/// 60000 to 79999. The ID, random exp and rarity as level are written to RTHeroInfo, which is
	/// then initialised.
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
	/// Each level has its own exp band, lower bound included and upper bound excluded, so level 3
	/// gives 325 to 674. The cap of 10000 is above every band and never changes a bound. A level
	/// outside 1 to 5 gives 0.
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
	/// Tier from 0 to 9; it indexes every table in initCharge and settingData.chargeGotState.
	/// </summary>
	public int chargeIndex;

	/// <summary>
	/// Progress toward this tier, set from outside before initCharge runs and compared with reqNum.
	/// </summary>
	public int currNum;

	public int reqNum;

	public int rewardCoinNum;

	public int rewardPotionNum;

	public int rewardPotionID;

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
	/// Set by getKnight on the first hero reward and null until then.
	/// </summary>
	protected RTRebatePanel signUpPanel;
}
