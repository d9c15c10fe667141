/*
 * Shows the results of forging ten items at once, rolls those ten items, adds them to the player's
 * data, and lets the player sell the lowest-rarity results in one step. initForgeTenSuccessPanel
 * picks one of four forge routines from forgeType. Each routine builds a weighted pool from a CSV
 * table and fills the ten item slots from it. It also sums the sell price of every rarity-1 result
 * into allRarity1Price. quickSellRarity1Items later reads that same total and the slots'
 * itemRarity and itemId, so it only gives correct results after a forge has run on this instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTForgeTenSuccess : MonoBehaviour
{
	/// <summary>
	/// forgeType chooses both the forge routine and the matching quick-sell routine. forgeLevel
	/// keeps only the table rows whose "level" column equals it and is also passed on when
	/// handhelds and armor are added.
	/// </summary>
	public SDConstants.ForgeType forgeType;
	public int forgeLevel;

	/// <summary>
	/// Needs at least ten slots, because each forge and each quick sell indexes 0 through 9
	/// directly.
	/// </summary>
	public SDSingleEquipItem[] items;

	public RTForgeSuccess forgeSuccess;

	/// <summary>
	/// Overwritten on each of the ten picks, so after a handheld, armor or stone forge it holds the
	/// tenth item's type. The potion forge leaves it unchanged.
	/// </summary>
	public int forgeItemType;

	public Transform quickSellBtn;
	public Text quickSellPrice;

	/// <summary>
	/// Reset to zero at the start of every forge routine and shown in quickSellPrice. Quick sell
	/// pays out this stored total, not a value recounted from the slots.
	/// </summary>
	private Number allRarity1Price;

	void Start ()
	{
	}

	/// <summary>
	/// Call after forgeType and forgeLevel are set. Every branch adds 10 to an achievement counter
	/// ("forgeEquip" for handheld, armor and stone, "forgePotion" for potions) and to a per-type
	/// total. If forgeType matches no branch, nothing is forged, but the sell button is still
	/// shown.
	/// </summary>
	public void initForgeTenSuccessPanel ()
	{
		if (forgeType == SDConstants.ForgeType.Handheld) {
			forgeTenHandheld ();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 10);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("handheldAll", 10);
		} else if (forgeType == SDConstants.ForgeType.Armor) {
			forgeTenArmor ();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 10);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("armorAll", 10);
		} else if (forgeType == SDConstants.ForgeType.Stone) {
			forgeTenStone ();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 10);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("stoneAll", 10);
		} else if (forgeType == SDConstants.ForgeType.Potion) {
			forgeTenPotion ();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgePotion", 10);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("potionAll", 10);
		}
		// Made visible again for every new batch. quickSellRarity1Items hides it after one use, so
		// the same total can't be paid out twice through this button.
		quickSellBtn.gameObject.SetActive (true);
	}

	public void forgeTenHandheld() {
		List<Dictionary<string,string>> handheldData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		// The pool is weighted by adding the same row several times. A rarity-1 row goes in five
		// times, rarity 2 and 3 twice, and rarity 4 and 5 once.
		List<Dictionary<string,string>> suppIndex = new List<Dictionary<string,string> >();

		foreach(Dictionary<string,string> dict in handheldData) {
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(dict["level"]) == forgeLevel) {
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["rarity"]);
				// Example: at a level with exactly one row of each rarity, the pool has 5+2+2+1+1
				// = 11 entries. Each draw then gives the rarity-1 row with chance 5/11 and the
				// rarity-5 row with chance 1/11.
				if(rarity == 1) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 2) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 3) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 4) {
					suppIndex.Add(dict);
				} else if(rarity == 5) {
					// Only in the handheld table is a rarity-5 row with id 9999 left out of the
					// pool. The armor and stone routines keep every rarity-5 row.
					if (PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]) != 9999) {
						suppIndex.Add(dict);
					}
				}
			}
		}
		allRarity1Price = Number.Zero;
		for(int i=0;i<10;i++) {
			items[i].gameObject.SetActive(true);
			// Unity's integer Random.Range excludes its upper bound, so index stays within the
			// pool. Each of the ten draws is independent, so the same row can come out more than
			// once.
			int index = Random.Range(0,suppIndex.Count);
			Dictionary<string,string> dict = suppIndex[index];
			int id = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]);
			forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dict["type"]);

			// The slot must be initialised before the rarity check, because itemRarity and
			// sellPrice are read from the slot after InitHandheld.
			items[i].InitHandheld(id, true);
			if(items[i].itemRarity == 1) {
				allRarity1Price += items[i].sellPrice;
			}
			// Each pick is added to the player's data right away, one unit at a time, so quick
			// sell has to take the items back out afterwards.
			PersistentSingleton<SDDataManager>.Instance.addHandheld(id, forgeLevel, 0, forgeItemType,1);
			//为每日任务添加锻造X级武器的锻造数目
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeWeaponNum((SDConstants.HandheldType)forgeItemType, forgeLevel, 1);
		}

		quickSellPrice.text = "" + allRarity1Price;
	}

	public void forgeTenArmor() {
		List<Dictionary<string,string>> handheldData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		List<Dictionary<string,string>> suppIndex = new List<Dictionary<string,string> >();
		
		foreach(Dictionary<string,string> dict in handheldData) {
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(dict["level"]) == forgeLevel) {
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["rarity"]);
				if(rarity == 1) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 2) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 3) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 4) {
					suppIndex.Add(dict);
				} else if(rarity == 5) {
					suppIndex.Add(dict);
				}
			}
		}
		allRarity1Price = Number.Zero;
		for(int i=0;i<10;i++) {
			items[i].gameObject.SetActive(true);
			int index = Random.Range(0,suppIndex.Count);
			Dictionary<string,string> dict = suppIndex[index];
			int id = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]);
			forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dict["type"]);
			items[i].InitArmor(id, true);
			if(items[i].itemRarity == 1) {
				allRarity1Price += items[i].sellPrice;
			}
			PersistentSingleton<SDDataManager>.Instance.addArmor(id, forgeLevel, 0, forgeItemType, 1);
		}

		quickSellPrice.text = "" + allRarity1Price;
	}

	public void forgeTenStone() {
		List<Dictionary<string,string>> handheldData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		List<Dictionary<string,string>> suppIndex = new List<Dictionary<string,string> >();
		
		foreach(Dictionary<string,string> dict in handheldData) {
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(dict["level"]) == forgeLevel) {
				int rarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["rarity"]);
				if(rarity == 1) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 2) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 3) {
					suppIndex.Add(dict);
					suppIndex.Add(dict);
				} else if(rarity == 4) {
					suppIndex.Add(dict);
				} else if(rarity == 5) {
					suppIndex.Add(dict);
				}
			}
		}
		allRarity1Price = Number.Zero;
		for(int i=0;i<10;i++) {
			items[i].gameObject.SetActive(true);
			int index = Random.Range(0,suppIndex.Count);
			Dictionary<string,string> dict = suppIndex[index];
			int id = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]);
			forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dict["type"]);
			items[i].InitStone(id, true);
			if(items[i].itemRarity == 1) {
				allRarity1Price += items[i].sellPrice;
			}
			PersistentSingleton<SDDataManager>.Instance.addStone(id, forgeLevel, 0, forgeItemType, 1);
		}

		quickSellPrice.text = "" + allRarity1Price;
	}

	public void forgeTenPotion() {
		// The potion pool has no rarity weighting. Every row at forgeLevel for which
		// showPermanetPotion returns true goes in exactly once.
		List<Dictionary<string,string>> handheldData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		List<Dictionary<string,string>> suppIndex = new List<Dictionary<string,string> >();
		
		foreach(Dictionary<string,string> dict in handheldData) {
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(dict["level"]) == forgeLevel) {
				if(PersistentSingleton<SDDataManager>.Instance.showPermanetPotion(dict["id"])) {
				suppIndex.Add(dict);
				}
			}
		}
		allRarity1Price = Number.Zero;
		for(int i=0;i<10;i++) {
			items[i].gameObject.SetActive(true);
			int index = Random.Range(0,suppIndex.Count);
			Dictionary<string,string> dict = suppIndex[index];
			int id = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["id"]);
			// Only a "canUseInGame" value of exactly 1 counts as true. Any other number gives
			// false.
			bool canUseInCombat = PersistentSingleton<SDDataManager>.Instance.getInteger(dict["canUseInGame"])==1?true:false;

			items[i].InitPotion(id, true);
			if(items[i].itemRarity == 1) {
				allRarity1Price += items[i].sellPrice;
			}
			PersistentSingleton<SDDataManager>.Instance.addPotion(id,canUseInCombat,1);
		}

		quickSellPrice.text = "" + allRarity1Price;
	}

	/// <summary>
	/// Dispatches on the same forgeType the forge used. Changing forgeType between forging and
	/// selling would send the slots to the wrong sell routine.
	/// </summary>
	public void quickSellRarity1Items() {
		if (forgeType == SDConstants.ForgeType.Handheld) {
			quickSellRarity1Handheld();
		} else if (forgeType == SDConstants.ForgeType.Armor) {
			quickSellRarity1Armor();
		} else if (forgeType == SDConstants.ForgeType.Stone) {
			quickSellRarity1Stone();
		} else if (forgeType == SDConstants.ForgeType.Potion) {
			quickSellRarity1Potion();
		}
		quickSellBtn.gameObject.SetActive(false);
	}

	public void quickSellRarity1Handheld() {
		for (int i = 0; i < 10; i++) {
			// Hides and removes each rarity-1 slot one unit at a time. The coins come afterwards
			// as a single AddCoin of the stored total.
			if(items[i].itemRarity == 1) {
				items[i].gameObject.SetActive(false);
				PersistentSingleton<SDDataManager>.Instance.sellHandheld(items[i].itemId, 0, 1);
			}
		}
		PersistentSingleton<SDDataManager>.Instance.AddCoin(allRarity1Price);
		string text = SDGameManager.T("GetCoins")+" "+allRarity1Price;
		SLPopoutController.CreatePopoutMessage(text,901,null);
	}

	public void quickSellRarity1Armor() {
		for (int i = 0; i < 10; i++) {
			if(items[i].itemRarity == 1) {
				items[i].gameObject.SetActive(false);
				PersistentSingleton<SDDataManager>.Instance.sellArmor(items[i].itemId, 0, 1);
			}
		}
		PersistentSingleton<SDDataManager>.Instance.AddCoin(allRarity1Price);
		string text = SDGameManager.T("GetCoins")+" "+allRarity1Price;
		SLPopoutController.CreatePopoutMessage(text,901,null);
	}

	public void quickSellRarity1Stone() {
		for (int i = 0; i < 10; i++) {
			if(items[i].itemRarity == 1) {
				items[i].gameObject.SetActive(false);
				PersistentSingleton<SDDataManager>.Instance.sellStone(items[i].itemId, 0, 1);
			}
		}
		PersistentSingleton<SDDataManager>.Instance.AddCoin(allRarity1Price);
		string text = SDGameManager.T("GetCoins")+" "+allRarity1Price;
		SLPopoutController.CreatePopoutMessage(text,901,null);
	}

	public void quickSellRarity1Potion() {
		for (int i = 0; i < 10; i++) {
			if(items[i].itemRarity == 1) {
				items[i].gameObject.SetActive(false);
				// Potions are taken back with consumePotion rather than a sell call. The payout
				// still comes from allRarity1Price.
				PersistentSingleton<SDDataManager>.Instance.consumePotion(items[i].itemId,1);
			}
		}
		PersistentSingleton<SDDataManager>.Instance.AddCoin(allRarity1Price);
		string text = SDGameManager.T("GetCoins")+" "+allRarity1Price;
		SLPopoutController.CreatePopoutMessage(text,901,null);
	}

	public void closeBtnTapped()
	{		
		// Closes with a fade-out animation on this panel's transform instead of deactivating it
		// directly.
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
	}	
}
