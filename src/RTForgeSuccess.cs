/*
 * Shows the result panel after a forge and records the new item. initForgeSuccessPanel dispatches
 * on forgeType to a forgeA* method. Each forgeA* method picks a random row from a CSV table at
 * forgeLevel, fills the UI through the matching init*Panel method and adds the item to
 * SDDataManager. The init*Panel methods also serve on their own to show an existing item, and they
 * leave forgeItemId, forgeItemType and nextUpgradeId set for the later upgradeBtnTapped, which
 * swaps the item for its upgrade and refills the panel. Repeat forging and closing are routed back
 * to forgeMaterial and UIEffectManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RTForgeSuccess : MonoBehaviour 
{
	/// <summary>
	/// Picks the forgeA* branch in initForgeSuccessPanel and the replacement branch in
	/// upgradeBtnTapped; each init*Panel call overwrites it.
	/// </summary>
	public SDConstants.ForgeType forgeType;
	/// <summary>
	/// Forged rows must match this level, and it is also the level stored for every item added
	/// here, upgrades included.
	/// </summary>
	public int forgeLevel;
	/// <summary>
	/// Set by the init*Panel methods from the chosen row's id and parsed type; upgradeBtnTapped
	/// sells forgeItemId, so the order of sell and refill there matters.
	/// </summary>
	public int forgeItemId,forgeItemType;
	public Text forgeNameText;
	public Text forgeTypeText;
	public Image forgeImg;
	public Text forgeHp,forgeAtk,forgeMp,forgeMgDamage,levelText;
	public Image frameImg;
	public Text forgeDesText;
	public Text upgradePriceText;
	public Button repeatForgeBtn;
	public Text repeatForgeText;
	public Transform statusPanel;
	public RTForgeMaterial forgeMaterial;
	public Transform upgradeBtn;
	/// <summary>
	/// Read from the shown row's nextUpgradeId column; 0 means the row has no upgrade and the
	/// upgrade button is hidden.
	/// </summary>
	public int nextUpgradeId;
	/// <summary>
	/// Optional; when set, an upgrade also redraws this item view with the new id.
	/// </summary>
	public SDSingleEquipItem singleEquipItem;
	public Text suitCareerText;

	void Start () 
	{
	
	}

	public void initForgeSuccessPanel()
	{
		// Cleared first because the potion branch never writes it, so text from an earlier item
		// would otherwise remain.
		suitCareerText.text=string.Empty;
		statusPanel.gameObject.SetActive(true);
		if (forgeType==SDConstants.ForgeType.Handheld) 
		{
			forgeAHandheld();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 1);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("handheldAll", 1);
		}
		else if (forgeType==SDConstants.ForgeType.Armor) 
		{
			forgeAArmor();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 1);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("armorAll", 1);
		}
		else if (forgeType==SDConstants.ForgeType.Stone) 
		{
			forgeAStone();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 1);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("stoneAll", 1);
		}
		else if (forgeType==SDConstants.ForgeType.Potion) 
		{
			// Potions have no hp, attack or mana values, so the stat panel is hidden before the
			// potion is filled in.
			statusPanel.gameObject.SetActive(false);
			forgeAPotion();
			PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgePotion", 1);
			PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("potionAll", 1);
		}
		// Runs after the forge so the button reflects the materials that are left; the false
		// arguments are passed to both forgeMaterial checks unchanged.
		showRepeatForgeBtn(forgeMaterial.checkMaterialEnough(false),forgeMaterial.checkRepeatForgeNum(false));
	}

	public void showRepeatForgeBtn(bool state,int num)
	{
		// The count is appended to the translated prefix with no separator.
		repeatForgeText.text=SDGameManager.T("YouCanForge")+num;
		repeatForgeBtn.gameObject.SetActive(state);
	}

	/// <summary>
	/// Turns the row's secondary stat columns into a description. A missing key throws, since the
	/// dictionary indexer is used directly.
	/// </summary>
	public void setStatus(Dictionary<string, string> s)
	{
		int cri=PersistentSingleton<SDDataManager>.Instance.getInteger(s["cri"].ToString());
		int criDamage=PersistentSingleton<SDDataManager>.Instance.getInteger(s["criDamage"].ToString());
		int dodge=PersistentSingleton<SDDataManager>.Instance.getInteger(s["dodge"].ToString());
		int dmgReduction=PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReduction"].ToString());
		int dmgReflection=PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReflection"].ToString());
		int goldRate=PersistentSingleton<SDDataManager>.Instance.getInteger(s["goldRate"].ToString());
		int mgRate=PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgRate"].ToString());
		Number hpRegenPerTurn=new Number(s["hpRegenPerTurn"].ToString());
		forgeDesText.text=PersistentSingleton<SDDataManager>.Instance.GetEquipDes(cri,criDamage,dodge,dmgReduction,dmgReflection,mgRate,hpRegenPerTurn);
		// An item with no secondary stats gets an empty description, so a generic translated text
		// is shown in its place.
		if (forgeDesText.text==string.Empty) 
		{
			forgeDesText.text=SDGameManager.T("EquipDesText");
		}
	}

	/// <summary>
	/// The rarity is rolled once, and then a row is chosen uniformly among rows with that level and
	/// rarity. The table must hold at least one such row, because the pick indexes the filtered
	/// list.
	/// </summary>
	public void forgeAHandheld()
	{
		List<Dictionary<string,string>> handheld=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		List<Dictionary<string,string>> tempHandheld=new List<Dictionary<string, string>>();
		int rarity=PersistentSingleton<SDDataManager>.Instance.getForgeEquipRarityByProb();
		foreach (Dictionary<string,string> h in handheld) 
		{
			// Rows whose id parses to 9999 are never candidates for a forged handheld.
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(h["level"])==forgeLevel 
				&& PersistentSingleton<SDDataManager>.Instance.getInteger(h["rarity"])==rarity
				&& PersistentSingleton<SDDataManager>.Instance.getInteger(h["id"])!=9999) 
			{
				tempHandheld.Add(h);
			}
		}
		// Random.Range with int arguments excludes the upper bound, so with 4 candidates the index
		// is 0 to 3.
		int random=Random.Range(0,tempHandheld.Count);
		Dictionary<string,string> s=tempHandheld[random];
		int equipId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"]);
		// Must run before addHandheld: it sets forgeItemType from the chosen row, and that value
		// is what gets stored and counted.
		initHandheldPanel(equipId);
		PersistentSingleton<SDDataManager>.Instance.addHandheld(equipId,forgeLevel,0,forgeItemType,1);
		PersistentSingleton<SDDataManager>.Instance.addTargetForgeWeaponNum((SDConstants.HandheldType)forgeItemType, forgeLevel, 1);
		suitCareerText.text=PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText(forgeItemType);
	}

	/// <summary>
	/// Scans the handheld table for the row with this id, then stops at the first match. With no
	/// match nothing changes, including forgeItemId and nextUpgradeId.
	/// </summary>
	public void initHandheldPanel(int equipId)
	{
		forgeType=SDConstants.ForgeType.Handheld;
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string,string>> handheld=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i=0; i<handheld.Count; i++) 
		{
			Dictionary<string,string> s=handheld[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"])==equipId) 
			{
				forgeItemId=equipId;
				forgeItemType=(int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(s["type"]);
				forgeImg.sprite=Resources.Load<Sprite>("Sprites/EquipImage/"+s["image"]);
				forgeNameText.text=PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(s["name"]);
				int rarity=PersistentSingleton<SDDataManager>.Instance.getInteger(s["rarity"]);
				// Rarity is 1-based here: rarity 1 uses frame sprite index 0, rarity 3 uses index
				// 2.
				frameImg.sprite=PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				levelText.text="LV."+s["level"];
				// Prepending string.Empty turns the parsed integer into text.
				forgeHp.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["hp"]);
				forgeAtk.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["str"]);
				forgeMp.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["mp"]);
				forgeMgDamage.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgDamage"]);
				setStatus(s);
				nextUpgradeId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["nextUpgradeId"]);
				if (nextUpgradeId!=0) 
				{
					// Rarity is passed along so the button can price the upgrade; rows with no
					// upgrade hide it instead.
					refreshUpgradeBtnState(true,rarity);
				}
				else 
				{
					refreshUpgradeBtnState(false);
				}
				suitCareerText.text=PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText(forgeItemType);
				break;
			}
		}
	}

	/// <summary>
	/// Works like forgeAHandheld on the armor table, but with no excluded id and no weapon forge
	/// counter. A row with the rolled rarity must exist at forgeLevel.
	/// </summary>
	public void forgeAArmor()
	{
		List<Dictionary<string,string>> armor=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		List<Dictionary<string,string>> tempArmor=new List<Dictionary<string, string>>();
		int rarity=PersistentSingleton<SDDataManager>.Instance.getForgeEquipRarityByProb();
		foreach (Dictionary<string,string> a in armor) 
		{
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(a["level"])==forgeLevel 
				&& PersistentSingleton<SDDataManager>.Instance.getInteger(a["rarity"])==rarity) 
			{
				tempArmor.Add(a);
			}
		}
		int random=Random.Range(0,tempArmor.Count);
		Dictionary<string,string> s=tempArmor[random];
		int equipId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"]);
		// Sets forgeItemType from the row before addArmor stores it.
		initArmorPanel(equipId);
		PersistentSingleton<SDDataManager>.Instance.addArmor(equipId,forgeLevel,0,forgeItemType,1);
		suitCareerText.text=PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText(forgeItemType);
	}

	/// <summary>
	/// Fills the panel from the armor row with this id, using the same columns and upgrade rules as
	/// initHandheldPanel, but with armor type parsing and suit text.
	/// </summary>
	public void initArmorPanel(int equipId)
	{
		forgeType=SDConstants.ForgeType.Armor;
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string,string>> armor=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (int i=0; i<armor.Count; i++) 
		{
			Dictionary<string,string> s=armor[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"])==equipId) 
			{
				forgeItemId=equipId;
				forgeItemType=(int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(s["type"]);
				forgeImg.sprite=Resources.Load<Sprite>("Sprites/EquipImage/"+s["image"]);
				forgeNameText.text=PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(s["name"]);
				int rarity=PersistentSingleton<SDDataManager>.Instance.getInteger(s["rarity"]);
				frameImg.sprite=PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				levelText.text="LV."+s["level"];
				forgeHp.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["hp"]);
				forgeAtk.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["str"]);
				forgeMp.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["mp"]);
				forgeMgDamage.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgDamage"]);
				setStatus(s);
				nextUpgradeId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["nextUpgradeId"]);
				if (nextUpgradeId!=0) 
				{
					refreshUpgradeBtnState(true,rarity);
				}
				else 
				{
					refreshUpgradeBtnState(false);
				}
				suitCareerText.text=PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText(forgeItemType);
				break;
			}
		}
	}

	/// <summary>
	/// Same pattern on the stone table: roll a rarity, filter by level and rarity, pick one row
	/// uniformly, show it and then store it.
	/// </summary>
	public void forgeAStone()
	{
		List<Dictionary<string,string>> stone=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		List<Dictionary<string,string>> tempStone=new List<Dictionary<string, string>>();
		int rarity=PersistentSingleton<SDDataManager>.Instance.getForgeEquipRarityByProb();
		foreach (Dictionary<string,string> st in stone) 
		{
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(st["level"])==forgeLevel 
				&& PersistentSingleton<SDDataManager>.Instance.getInteger(st["rarity"])==rarity) 
			{
				tempStone.Add(st);
			}
		}
		int random=Random.Range(0,tempStone.Count);
		Dictionary<string,string> s=tempStone[random];
		int equipId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"]);
		// Must precede addStone so that forgeItemType holds this row's stone type.
		initStonePanel(equipId);
		PersistentSingleton<SDDataManager>.Instance.addStone(equipId,forgeLevel,0,forgeItemType,1);
		suitCareerText.text=PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText(forgeItemType);
	}

	/// <summary>
	/// Stone version of the lookup in initHandheldPanel; stops at the first matching id.
	/// </summary>
	public void initStonePanel(int equipId)
	{
		forgeType=SDConstants.ForgeType.Stone;
		statusPanel.gameObject.SetActive(true);
		List<Dictionary<string,string>> Stone=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (int i=0; i<Stone.Count; i++) 
		{
			Dictionary<string,string> s=Stone[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"])==equipId) 
			{
				forgeItemId=equipId;
				forgeItemType=(int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(s["type"]);
				forgeImg.sprite=Resources.Load<Sprite>("Sprites/EquipImage/"+s["image"]);
				forgeNameText.text=PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(s["name"]);
				int rarity=PersistentSingleton<SDDataManager>.Instance.getInteger(s["rarity"]);
				frameImg.sprite=PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				levelText.text="LV."+s["level"];
				forgeHp.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["hp"]);
				forgeAtk.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["str"]);
				forgeMp.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["mp"]);
				forgeMgDamage.text=string.Empty+PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgDamage"]);
				setStatus(s);
				nextUpgradeId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["nextUpgradeId"]);
				if (nextUpgradeId!=0) 
				{
					refreshUpgradeBtnState(true,rarity);
				}
				else 
				{
					refreshUpgradeBtnState(false);
				}
				suitCareerText.text=PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText(forgeItemType);
				break;
			}
		}
	}

	/// <summary>
	/// Unlike the equipment methods, no rarity is rolled: any row at forgeLevel that passes
	/// showPermanetPotion can be chosen, and its own rarity only picks the frame. It fills the
	/// panel inline instead of calling initPotionPanel, so forgeType and suitCareerText are left to
	/// initForgeSuccessPanel.
	/// </summary>
	public void forgeAPotion()
	{
		List<Dictionary<string,string>> potion=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		List<Dictionary<string,string>> tempPotion=new List<Dictionary<string, string>>();
		foreach (Dictionary<string,string> p in potion) 
		{
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(p["level"])==forgeLevel 
				&& PersistentSingleton<SDDataManager>.Instance.showPermanetPotion(p["id"])) 
			{
				tempPotion.Add(p);
			}
		}
		int random=Random.Range(0,tempPotion.Count);
		Dictionary<string,string> s=tempPotion[random];
		int equipId=PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"]);
		forgeImg.sprite=Resources.Load<Sprite>("Sprites/PotionImage/"+s["image"]);
		// Potion names come from a translation key built from the id, for example id 5 gives
		// POTION_NAME_5.
		forgeNameText.text=SDGameManager.T("POTION_NAME_"+equipId);
		int rarity=PersistentSingleton<SDDataManager>.Instance.getInteger(s["rarity"]);
		frameImg.sprite=PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
		levelText.text="LV."+s["level"];
		forgeDesText.text=PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(s["des"]),s["special"],false);
		bool canUseInGame;
		// Only a column value of exactly 1 marks the potion as usable in game; any other number is
		// stored as false.
		if (PersistentSingleton<SDDataManager>.Instance.getInteger(s["canUseInGame"])==1) 
		{
			canUseInGame=true;
		}
		else 
		{
			canUseInGame=false;
		}
		PersistentSingleton<SDDataManager>.Instance.addPotion(equipId,canUseInGame,1);
		// Potions never offer an upgrade.
		refreshUpgradeBtnState(false);
	}

	/// <summary>
	/// Shows an existing potion by id and, unlike forgeAPotion, sets forgeType, clears the suit
	/// text and hides the stat panel itself.
	/// </summary>
	public void initPotionPanel(int equipId)
	{
		forgeType=SDConstants.ForgeType.Potion;
		suitCareerText.text=string.Empty;
		statusPanel.gameObject.SetActive(false);
		List<Dictionary<string,string>> Potion=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		for (int i=0; i<Potion.Count; i++) 
		{
			Dictionary<string,string> s=Potion[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"])==equipId) 
			{
				forgeImg.sprite=Resources.Load<Sprite>("Sprites/PotionImage/"+s["image"]);
				forgeNameText.text=SDGameManager.T("POTION_NAME_"+equipId);
				int rarity=PersistentSingleton<SDDataManager>.Instance.getInteger(s["rarity"]);
				frameImg.sprite=PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarity-1];
				levelText.text="LV."+s["level"];
				forgeDesText.text=PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(s["des"]),s["special"],false);
				refreshUpgradeBtnState(false);
				break;
			}
		}
	}

	/// <summary>
	/// Shows a material by id. It changes neither forgeType nor the stat panel, so those keep
	/// whatever an earlier call left in them.
	/// </summary>
	public void initMaterialPanel(int equipId)
	{
		List<Dictionary<string,string>> material=PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i=0; i<material.Count; i++) 
		{
			Dictionary<string,string> s=material[i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(s["id"])==equipId) 
			{
				// The sprite path is the id appended to a fixed prefix: id 10070 loads
				// Sprites/Material_assets/material10070.
				forgeImg.sprite=Resources.Load<Sprite>("Sprites/Material_assets/material"+equipId);
				forgeNameText.text=SDGameManager.T(s["name"]);
				forgeDesText.text=SDGameManager.T("MaterialDesText");
				// Ids 10068 to 10072 inclusive replace the generic description with one built by
				// SDDataManager.
				if (equipId>=10068 && equipId<=10072) 
				{
					forgeDesText.text=PersistentSingleton<SDDataManager>.Instance.getFiveRareKnightStoneDes(equipId);
				}
				refreshUpgradeBtnState(false);
				break;
			}
		}
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	public void repeatForgeBtnTapped()
	{
		// Hides this panel before handing control back to the material panel's produce handler.
		gameObject.SetActive(false);
		forgeMaterial.produceBtnTapped();
	}

	/// <summary>
	/// itemRarity defaults to 1 for callers that only hide the button; it is read only when the
	/// button is shown.
	/// </summary>
	public void refreshUpgradeBtnState(bool state,int itemRarity=1)
	{
		upgradeBtn.gameObject.SetActive(state);
		if (state)
		{
			// The ads button is set up before its gold price is refreshed for the rarity.
			upgradeBtn.GetComponent<RTCommonAdsBtn>().initAdsBtn();
			upgradeBtn.GetComponent<RTCommonAdsBtn>().refreshGoldUpgradePrice(itemRarity);
		}
	}

	/// <summary>
	/// Random.Range(0,100) gives 0 to 99, so 70 of the 100 values succeed. On success the branch
	/// for the current forgeType swaps the item. Each branch sells the old id while forgeItemId
	/// still holds it, adds nextUpgradeId at forgeLevel, and then calls the init panel that
	/// overwrites forgeItemId, forgeItemType and nextUpgradeId with the new row's values.
	/// </summary>
	public void upgradeBtnTapped()
	{
		if (Random.Range(0,100)<70)
		{
			string str=SDGameManager.T("UpgradeSuccess");
			// The success popup is created before the item swap. The failure path only shows its
			// own popup and leaves the item unchanged.
			SLPopoutController.CreatePopoutAlert(string.Empty,str,901,true,SLPopoutController.PopoutWindowAlertType.ConfrimMessage,null,string.Empty);
			if (forgeType==SDConstants.ForgeType.Handheld)
			{
				if (singleEquipItem!=null)
				{
					// The item view's id is set before it is rebuilt with the upgraded id.
					singleEquipItem.itemId=nextUpgradeId;
					singleEquipItem.InitHandheld(nextUpgradeId,true);
				}
				PersistentSingleton<SDDataManager>.Instance.sellHandheld(forgeItemId,0,1);
				PersistentSingleton<SDDataManager>.Instance.addHandheld(nextUpgradeId,forgeLevel,0,forgeItemType,1);
				initHandheldPanel(nextUpgradeId);
			}
			else if (forgeType==SDConstants.ForgeType.Armor)
			{
				if (singleEquipItem!=null)
				{
					singleEquipItem.itemId=nextUpgradeId;
					singleEquipItem.InitArmor(nextUpgradeId,true);
				}
				PersistentSingleton<SDDataManager>.Instance.sellArmor(forgeItemId,0,1);
				PersistentSingleton<SDDataManager>.Instance.addArmor(nextUpgradeId,forgeLevel,0,forgeItemType,1);
				initArmorPanel(nextUpgradeId);
			}
			else if (forgeType==SDConstants.ForgeType.Stone)
			{
				if (singleEquipItem!=null)
				{
					singleEquipItem.itemId=nextUpgradeId;
					singleEquipItem.InitStone(nextUpgradeId,true);
				}
				PersistentSingleton<SDDataManager>.Instance.sellStone(forgeItemId,0,1);
				PersistentSingleton<SDDataManager>.Instance.addStone(nextUpgradeId,forgeLevel,0,forgeItemType,1);
				initStonePanel(nextUpgradeId);
			}
		}
		else
		{
			string str=SDGameManager.T("Upgrade_Equip_Fail_Retry");
			SLPopoutController.CreatePopoutAlert(string.Empty,str,901,true,SLPopoutController.PopoutWindowAlertType.ConfrimMessage,null,string.Empty);
		}
	}
}
