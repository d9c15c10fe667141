/*
 * A Unity UI component for one item slot in a store list or a forge result list. An Init method
 * (InitArmor, InitHandheld, InitStone, InitPotion, InitMaterial or InitGem) must run first: it
 * sets type, looks up the item's row in a CSV table by id, fills the image, name, level and frame,
 * and derives the coin, gem and sell prices. The tap handlers then use that state. BtnTapped opens
 * the forge success detail, StoreItemDetailBtnTapped opens the store detail, and buyBtnTapped
 * charges coins or gems through SDDataManager, grants the item and refreshes the store. Parent
 * panels are looked up with GetComponentInParent on first use and cached in fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SDSingleEquipItem : MonoBehaviour
{
	
		/// <summary>
		/// Slot index in the store's goods list. Set by the caller, not by any Init method, and
		/// passed to setGoodSold when a purchase succeeds.
		/// </summary>
		public int itemIndex;

		public Image itemImg;

		public Text levelText;

		public Text itemName;

		public Text buyPriceText;

		public Button buyButton;

		public Image frameImg;

		/// <summary>
		/// Set by each Init method. It picks the branch taken in BtnTapped,
		/// StoreItemDetailBtnTapped, buyBtnTapped and checkBagUpToMaxNum.
		/// </summary>
		public SDConstants.ForgeType type;

		public int itemId;

		public int itemHashcode;

		public int itemRarity;

		public int itemLevel;

		public int itemType;

		/// <summary>
		/// The buyPrice-gold column divided by SDConstants.sellPriceRatio, raised to at least 1.
		/// </summary>
		public Number sellPrice;

		/// <summary>
		/// Coin price. For materials it is ten times the table value, because a purchase grants ten
		/// units. For gems it is fixed by InitGem.
		/// </summary>
		public Number buyPrice;

		/// <summary>
		/// Gem price, charged only on the buyBtnTapped branch for types other than Potion, Material
		/// and Gem.
		/// </summary>
		public int buyGemPrice;

		/// <summary>
		/// Only InitPotion and InitMaterial assign this. buyBtnTapped passes it to addPotion.
		/// </summary>
		public bool canUseInGame;

		/// <summary>
		/// Must be set before calling an Init method, which reads it to choose between the Sold
		/// label with a disabled button and the price label.
		/// </summary>
		public bool isSold;

		/// <summary>
		/// Filled from the parent hierarchy on the first BtnTapped if it was not assigned in the
		/// inspector.
		/// </summary>
		public RTForgeTenSuccess forgeTenSuccess;

		
			public RTForgeMaterial forgeMaterial;

			/// <summary>
			/// Filled lazily the same way by the store and purchase handlers.
			/// </summary>
			public RTStorePanel storePanel;
	
		/// <summary>
		/// May be null. When set, a purchase that fails for lack of gems also calls
		/// inPurchaseStoreBtnTapped on it.
		/// </summary>
		public SLPlayerInfoController playerInfoController;
	
		private void Start()
	{
	}
	
		
			/// <summary>
			/// Shows the forge success panel for this item. It resets the panel's scale to one,
			/// copies the forge level, fades the panel in, hides the repeat-forge button, then
			/// fills the panel for the item's type. The Material branch does not hand this item to
			/// the panel. A Gem item gets the panel shown but no init call.
			/// </summary>
			public void BtnTapped()
	{
		if (this.forgeTenSuccess == null)
		{
			// GetComponentInParent searches this GameObject and its ancestors, so this slot must
			// sit under an RTForgeTenSuccess.
			this.forgeTenSuccess = base.GetComponentInParent<RTForgeTenSuccess>();
		}
		// The scale is set before the fade-in call so the faded panel has its full size.
		this.forgeTenSuccess.forgeSuccess.transform.localScale = Vector3.one;
		this.forgeTenSuccess.forgeSuccess.forgeLevel = this.forgeTenSuccess.forgeLevel;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(this.forgeTenSuccess.forgeSuccess.transform);
		this.forgeTenSuccess.forgeSuccess.showRepeatForgeBtn(false, 0);
		if (this.type == SDConstants.ForgeType.Handheld)
		{
			this.forgeTenSuccess.forgeSuccess.singleEquipItem = this;
			this.forgeTenSuccess.forgeSuccess.initHandheldPanel(this.itemId);
		}
		else if (this.type == SDConstants.ForgeType.Armor)
		{
			this.forgeTenSuccess.forgeSuccess.singleEquipItem = this;
			this.forgeTenSuccess.forgeSuccess.initArmorPanel(this.itemId);
		}
		else if (this.type == SDConstants.ForgeType.Stone)
		{
			this.forgeTenSuccess.forgeSuccess.singleEquipItem = this;
			this.forgeTenSuccess.forgeSuccess.initStonePanel(this.itemId);
		}
		else if (this.type == SDConstants.ForgeType.Potion)
		{
			this.forgeTenSuccess.forgeSuccess.singleEquipItem = this;
			this.forgeTenSuccess.forgeSuccess.initPotionPanel(this.itemId);
		}
		else if (this.type == SDConstants.ForgeType.Material)
		{
			this.forgeTenSuccess.forgeSuccess.initMaterialPanel(this.itemId);
		}
	}
	
		/// <summary>
		/// Gem slots return before any lookup, so they have no detail view. For other types the
		/// detail's equipItem is assigned before initStoreItemDetail runs.
		/// </summary>
		public void StoreItemDetailBtnTapped()
	{
		if (this.type == SDConstants.ForgeType.Gem)
		{
			return;
		}
		if (this.storePanel == null)
		{
			this.storePanel = base.GetComponentInParent<RTStorePanel>();
		}
		this.storePanel.storeItemDetail.transform.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(this.storePanel.storeItemDetail.transform);
		this.storePanel.storeItemDetail.equipItem = this;
		this.storePanel.storeItemDetail.initStoreItemDetail();
	}
	
		/// <summary>
		/// Potions, materials and gems cost coins (buyPrice). Every other type takes the final
		/// branch and costs gems (buyGemPrice). Each successful path follows the same order:
		/// charge, mark the slot sold, grant the item, show a popup, refresh the goods with
		/// updateGoods, then addTargetBuyNum.
		/// </summary>
		public void buyBtnTapped()
	{
		if (this.type == SDConstants.ForgeType.Potion)
		{
			if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= this.buyPrice)
			{
				// The bag-full check runs only after the coin check passes, so a player short of
				// coins sees the coin message even when the bag is also full.
				if (this.checkBagUpToMaxNum(false))
				{
					string text = SDGameManager.T("Inventory_Full_Buy");
					SLPopoutController.CreatePopoutMessage(text, 901, null);
				}
				else
				{
					PersistentSingleton<SDDataManager>.Instance.SubCoin(this.buyPrice);
					PersistentSingleton<SDDataManager>.Instance.setGoodSold(this.itemIndex);
					// Adds a single potion carrying the flag read in InitPotion.
					PersistentSingleton<SDDataManager>.Instance.addPotion(this.itemId, this.canUseInGame, 1);
					string text2 = SDGameManager.T("PurchaseSuccess");
					SLPopoutController.CreatePopoutMessage(text2, 901, null);
					if (this.storePanel == null)
					{
						this.storePanel = base.GetComponentInParent<RTStorePanel>();
					}
					this.storePanel.updateGoods();
					PersistentSingleton<SDDataManager>.Instance.addTargetBuyNum();
				}
			}
			else
			{
				string text3 = SDGameManager.T("CoinsNotEnough");
				SLPopoutController.CreatePopoutMessage(text3, 901, null);
			}
		}
		else if (this.type == SDConstants.ForgeType.Material)
		{
			// Materials skip the bag check; checkBagUpToMaxNum also returns false for Material.
			if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= this.buyPrice)
			{
				PersistentSingleton<SDDataManager>.Instance.SubCoin(this.buyPrice);
				PersistentSingleton<SDDataManager>.Instance.setGoodSold(this.itemIndex);
				// Ten units are granted, matching InitMaterial's tenfold buyPrice. For example, a
				// column value of 50 gives a price of 500 coins for 10 units.
				PersistentSingleton<SDDataManager>.Instance.addMaterial(this.itemId, 10);
				string text4 = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage(text4, 901, null);
				if (this.storePanel == null)
				{
					this.storePanel = base.GetComponentInParent<RTStorePanel>();
				}
				this.storePanel.updateGoods();
				PersistentSingleton<SDDataManager>.Instance.addTargetBuyNum();
			}
			else
			{
				string text5 = SDGameManager.T("CoinsNotEnough");
				SLPopoutController.CreatePopoutMessage(text5, 901, null);
			}
		}
		else if (this.type == SDConstants.ForgeType.Gem)
		{
			// buyPrice here is the 200000 coins set by InitGem, and the purchase grants 5 gems.
			if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= this.buyPrice)
			{
				PersistentSingleton<SDDataManager>.Instance.SubCoin(this.buyPrice);
				PersistentSingleton<SDDataManager>.Instance.setGoodSold(this.itemIndex);
				PersistentSingleton<SDDataManager>.Instance.ChangeGem(5);
				string text6 = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage(text6, 901, null);
				if (this.storePanel == null)
				{
					this.storePanel = base.GetComponentInParent<RTStorePanel>();
				}
				this.storePanel.updateGoods();
				PersistentSingleton<SDDataManager>.Instance.addTargetBuyNum();
			}
			else
			{
				string text7 = SDGameManager.T("CoinsNotEnough");
				SLPopoutController.CreatePopoutMessage(text7, 901, null);
			}
		}
		else if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= this.buyGemPrice)
		{
			if (this.checkBagUpToMaxNum(false))
			{
				string text8 = SDGameManager.T("Inventory_Full_Buy");
				SLPopoutController.CreatePopoutMessage(text8, 901, null);
			}
			else
			{
				// Gems are deducted by passing the negated price to ChangeGem.
				PersistentSingleton<SDDataManager>.Instance.ChangeGem(-this.buyGemPrice);
				PersistentSingleton<SDDataManager>.Instance.setGoodSold(this.itemIndex);
				if (this.type == SDConstants.ForgeType.Handheld)
				{
					// Grants one copy at the level read from the table, with the type index parsed
					// by the Init method.
					PersistentSingleton<SDDataManager>.Instance.addHandheld(this.itemId, this.itemLevel, 0, this.itemType, 1);
				}
				else if (this.type == SDConstants.ForgeType.Armor)
				{
					PersistentSingleton<SDDataManager>.Instance.addArmor(this.itemId, this.itemLevel, 0, this.itemType, 1);
				}
				else if (this.type == SDConstants.ForgeType.Stone)
				{
					PersistentSingleton<SDDataManager>.Instance.addStone(this.itemId, this.itemLevel, 0, this.itemType, 1);
				}
				string text9 = SDGameManager.T("PurchaseSuccess");
				SLPopoutController.CreatePopoutMessage(text9, 901, null);
				if (this.storePanel == null)
				{
					this.storePanel = base.GetComponentInParent<RTStorePanel>();
				}
				this.storePanel.updateGoods();
				PersistentSingleton<SDDataManager>.Instance.addTargetBuyNum();
			}
		}
		else
		{
			string text10 = SDGameManager.T("DiamondNotEnough");
			// The popup is still shown whether or not a controller is attached.
			if (this.playerInfoController != null)
			{
				this.playerInfoController.inPurchaseStoreBtnTapped();
			}
			SLPopoutController.CreatePopoutMessage(text10, 901, null);
		}
	}
	
		/// <summary>
		/// Delegates to SDDataManager's capacity check for the item's type. Material, Gem and any
		/// unlisted type return false, so they never block a purchase. isTen is forwarded
		/// unchanged, and the call in buyBtnTapped passes false.
		/// </summary>
		public bool checkBagUpToMaxNum(bool isTen = false)
	{
		bool result = false;
		if (this.type == SDConstants.ForgeType.Handheld)
		{
			result = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(isTen);
		}
		else if (this.type == SDConstants.ForgeType.Armor)
		{
			result = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(isTen);
		}
		else if (this.type == SDConstants.ForgeType.Stone)
		{
			result = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(isTen);
		}
		else if (this.type == SDConstants.ForgeType.Potion)
		{
			result = PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(isTen);
		}
		else if (this.type == SDConstants.ForgeType.Material)
		{
			result = false;
		}
		return result;
	}
	
		/// <summary>
		/// Scans the armor table linearly and stops at the first row whose id matches. If no row
		/// matches, only type changes and the rest of the slot keeps its previous values.
		/// </summary>
		public void InitArmor(int id, bool isForgeItem = false)
	{
		this.type = SDConstants.ForgeType.Armor;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			// This is a string comparison, so the id column must hold the plain decimal form: a
			// cell of "07" would not match 7.
			if (dictionary["id"] == id.ToString())
			{
				this.itemId = id;
				this.itemType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(dictionary["type"]);
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				if (this.itemName)
				{
					this.itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				}
				this.itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
				this.itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				if (isForgeItem)
				{
					// Rarity is 1-based, so rarity 1 selects element 0 of equipFrameSps.
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[this.itemRarity - 1];
				}
				else
				{
					// Store slots use background 0 for equipment and background 1 for potions and
					// materials.
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[0];
				}
				this.buyPrice = new Number(dictionary["buyPrice-gold"]);
				// Converts gold to gems at 10000 to 1. A quotient of 0 or less becomes 1; for
				// example, a price of 0 costs 1 gem. Otherwise the quotient goes to
				// ConvertNumberToInt; for example, 35000 gold passes 3.5.
				this.buyGemPrice = ((this.buyPrice / 10000f <= 0) ? 1 : this.buyPrice.ConvertNumberToInt(this.buyPrice / 10000f));
				if (this.buyPriceText != null)
				{
					if (this.isSold)
					{
						// Disabling the Button component stops the sold slot from reacting to
						// clicks.
						this.buyButton.enabled = false;
						this.buyPriceText.text = SDGameManager.T("Sold");
					}
					else
					{
						// Equipment shows its gem price, because buyBtnTapped charges gems for it.
						this.buyPriceText.text = string.Empty + this.buyGemPrice;
						this.buyButton.enabled = true;
					}
				}
				// The sell price is computed from the raw column, so it does not depend on
				// buyPrice.
				this.sellPrice = new Number(dictionary["buyPrice-gold"]) / (float)SDConstants.sellPriceRatio;
				// Any quotient below 1, including a zero price, is raised to 1.
				if (this.sellPrice < new Number(1))
				{
					this.sellPrice = new Number(1);
				}
				break;
			}
		}
	}
	
		/// <summary>
		/// Same steps as InitArmor, but reads the handheld table and parses the type with
		/// getHandheldTypeByString.
		/// </summary>
		public void InitHandheld(int id, bool isForgeItem = false)
	{
		this.type = SDConstants.ForgeType.Handheld;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == id.ToString())
			{
				this.itemId = id;
				this.itemType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(dictionary["type"]);
				this.itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				if (this.itemName)
				{
					this.itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				}
				this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
				this.itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				if (isForgeItem)
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[this.itemRarity - 1];
				}
				else
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[0];
				}
				this.buyPrice = new Number(dictionary["buyPrice-gold"]);
				this.buyGemPrice = ((this.buyPrice / 10000f <= 0) ? 1 : this.buyPrice.ConvertNumberToInt(this.buyPrice / 10000f));
				if (this.buyPriceText != null)
				{
					if (this.isSold)
					{
						this.buyButton.enabled = false;
						this.buyPriceText.text = SDGameManager.T("Sold");
					}
					else
					{
						this.buyPriceText.text = string.Empty + this.buyGemPrice;
						this.buyButton.enabled = true;
					}
				}
				this.sellPrice = new Number(dictionary["buyPrice-gold"]) / (float)SDConstants.sellPriceRatio;
				if (this.sellPrice < new Number(1))
				{
					this.sellPrice = new Number(1);
				}
				break;
			}
		}
	}
	
		/// <summary>
		/// Same steps as InitArmor, but reads the stone table and parses the type with
		/// getStoneTypeByString.
		/// </summary>
		public void InitStone(int id, bool isForgeItem = false)
	{
		this.type = SDConstants.ForgeType.Stone;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == id.ToString())
			{
				this.itemId = id;
				this.itemType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(dictionary["type"]);
				this.itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + dictionary["image"]);
				if (this.itemName)
				{
					this.itemName.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(dictionary["name"]);
				}
				this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
				this.itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				if (isForgeItem)
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[this.itemRarity - 1];
				}
				else
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[0];
				}
				this.buyPrice = new Number(dictionary["buyPrice-gold"]);
				this.buyGemPrice = ((this.buyPrice / 10000f <= 0) ? 1 : this.buyPrice.ConvertNumberToInt(this.buyPrice / 10000f));
				if (this.buyPriceText != null)
				{
					if (this.isSold)
					{
						this.buyButton.enabled = false;
						this.buyPriceText.text = SDGameManager.T("Sold");
					}
					else
					{
						this.buyPriceText.text = string.Empty + this.buyGemPrice;
						this.buyButton.enabled = true;
					}
				}
				this.sellPrice = new Number(dictionary["buyPrice-gold"]) / (float)SDConstants.sellPriceRatio;
				if (this.sellPrice < new Number(1))
				{
					this.sellPrice = new Number(1);
				}
				break;
			}
		}
	}
	
		/// <summary>
		/// Differs from the equipment versions in four ways: the sprite comes from the potion image
		/// folder, the name is the translation of "POTION_NAME_" plus the id, the label shows the
		/// coin price, and canUseInGame is read. buyGemPrice is still computed, but buyBtnTapped
		/// charges potions in coins.
		/// </summary>
		public void InitPotion(int id, bool isForgeItem = false)
	{
		this.type = SDConstants.ForgeType.Potion;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == id.ToString())
			{
				this.itemId = id;
				this.itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dictionary["image"]);
				if (this.itemName)
				{
					this.itemName.text = SDGameManager.T("POTION_NAME_" + id);
				}
				this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
				this.itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				if (isForgeItem)
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[this.itemRarity - 1];
				}
				else
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[1];
				}
				this.buyPrice = new Number(dictionary["buyPrice-gold"]);
				this.buyGemPrice = ((this.buyPrice / 10000f <= 0) ? 1 : this.buyPrice.ConvertNumberToInt(this.buyPrice / 10000f));
				if (this.buyPriceText != null)
				{
					if (this.isSold)
					{
						this.buyButton.enabled = false;
						this.buyPriceText.text = SDGameManager.T("Sold");
					}
					else
					{
						// Shows buyPrice in coins, since potions are bought with coins.
						this.buyPriceText.text = string.Empty + this.buyPrice;
						this.buyButton.enabled = true;
					}
				}
				this.sellPrice = new Number(dictionary["buyPrice-gold"]) / (float)SDConstants.sellPriceRatio;
				if (this.sellPrice < new Number(1))
				{
					this.sellPrice = new Number(1);
				}
				// True only when the column parses to exactly 1. Any other value gives false.
				this.canUseInGame = (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["canUseInGame"]) == 1);
				break;
			}
		}
	}
	
		/// <summary>
		/// The sprite path is built from the id instead of an image column. The name is the
		/// translation of the name column as a key, and the gem price is read directly from the
		/// buyPrice-diamond column rather than derived.
		/// </summary>
		public void InitMaterial(int id, bool isForgeItem = false)
	{
		this.type = SDConstants.ForgeType.Material;
		List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, string> dictionary = list[i];
			if (dictionary["id"] == id.ToString())
			{
				this.itemId = id;
				this.itemLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["level"]);
				this.itemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + id);
				if (this.itemName)
				{
					this.itemName.text = SDGameManager.T(dictionary["name"]);
				}
				this.levelText.text = SDGameManager.T("LV.") + this.itemLevel;
				this.itemRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["rarity"]);
				if (isForgeItem)
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[this.itemRarity - 1];
				}
				else
				{
					this.frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.storeItemBgSps[1];
				}
				// Scaled by ten to price the ten-unit bundle granted in buyBtnTapped. Column value
				// 30 gives 300 coins.
				this.buyPrice = new Number(dictionary["buyPrice-gold"]) * 10f;
				this.buyGemPrice = PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["buyPrice-diamond"]);
				if (this.buyPriceText != null)
				{
					if (this.isSold)
					{
						this.buyButton.enabled = false;
						this.buyPriceText.text = SDGameManager.T("Sold");
					}
					else
					{
						this.buyPriceText.text = string.Empty + this.buyPrice;
						this.buyButton.enabled = true;
					}
				}
				// Uses the per-unit column, not the tenfold buyPrice, so selling is priced per
				// single unit.
				this.sellPrice = new Number(dictionary["buyPrice-gold"]) / (float)SDConstants.sellPriceRatio;
				if (this.sellPrice < new Number(1))
				{
					this.sellPrice = new Number(1);
				}
				this.canUseInGame = (PersistentSingleton<SDDataManager>.Instance.getInteger(dictionary["canUseInGame"]) == 1);
				break;
			}
		}
	}
	
		/// <summary>
		/// Reads no table and sets no itemId. The slot is priced at a fixed 200000 coins, and
		/// buyBtnTapped exchanges that for 5 gems. Unlike the other Init methods, this one writes
		/// buyPriceText without checking it for null, so that label must be assigned on gem slots.
		/// </summary>
		public void InitGem(int id)
	{
		this.type = SDConstants.ForgeType.Gem;
		this.buyPrice = new Number("200000");
		if (this.isSold)
		{
			this.buyButton.enabled = false;
			this.buyPriceText.text = SDGameManager.T("Sold");
		}
		else
		{
			this.buyPriceText.text = string.Empty + this.buyPrice;
			this.buyButton.enabled = true;
		}
	}
}
