/*
 * Runs a shop whose goods are regenerated at most once per calendar day, plus a paid reroll.
 * initStorePanel calls showGoods, which compares a saved yyyyMMdd string in PlayerPrefs with
 * today's date and, if they differ, saves the new date and calls refreshGoods. refreshGoods sets
 * the shared goodsType field for each slot and then calls chooseAGoodToSell. That method picks an
 * id from the matching CSV table and stores it through SDDataManager.setGood. updateGoods reads
 * the stored goods back with getGood and draws them into storeItems, so what is shown always comes
 * from saved data, not from local state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 星尘 商店面板管理类
/// </summary>
public class RTStorePanel : MonoBehaviour {

    /// <summary>
    /// 商店商品类型
    /// </summary>
    public SDConstants.ForgeType goodsType;

    /// <summary>
    /// 商品page index数组
    /// </summary>
    public SDSingleEquipItem[] storeItems;
    public int nextRefreshTime;
    public Text cdTimeText;
    public RTStoreItemDetail storeItemDetail;
    public RTBasicRedDotController redDotController;
    public SLPlayerInfoController playerInfoController;
    /// <summary>
    /// Shown or hidden only by refeshRandomEquipBtnState.
    /// </summary>
    public Transform getRandomEquipBtn;



    // Use this for initialization
    void Start () {
				
	}

    /// <summary>
    /// 初始化商店商品面板
    /// </summary>
    public void initStorePanel()
	{
        // The steps run in order so that showGoods can regenerate and save a new day's goods
        // before updateGoods draws the slots. When a refresh happens, refreshGoods has already
        // called updateGoods, so the slots are drawn twice.
        redDotController.hideRedDot();

        showGoods();
        updateGoods();
        refeshRandomEquipBtnState();

        string nextRefreshTime;
        // The label shows the next day's date followed by " 00:00", because the goods only change
        // when the yyyyMMdd date string changes. This local shadows the nextRefreshTime field,
        // which is not written here.
        nextRefreshTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().AddDays(1).ToString("yyyy-MM-dd") + " 00:00";
        cdTimeText.text = nextRefreshTime;
    }


    /// <summary>
    /// 随机商店商品 -- 刷新商品按钮
    /// </summary>
    public void refeshRandomEquipBtnState()
    {
        // The button is active only when checkLastGetEquipTime is true and at least one of these
        // three checks returns false. If all three return true, or the date check fails, it falls
        // through to the SetActive(false) at the end.
        bool uneqipedArmorMax = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false);
        bool uneqipedHandheldMax = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false);
        bool uneqipedStoneMax = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(false);

        if(checkLastGetEquipTime())
        {
            //history armor/handheld/stone num <max
            if(!uneqipedArmorMax || !uneqipedHandheldMax || !uneqipedStoneMax)
            {
                getRandomEquipBtn.gameObject.SetActive(true);
                return;
            }
        }

        getRandomEquipBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 检查上次 是否在当天获取过装备
    /// </summary>
    /// <returns></returns>
    public bool checkLastGetEquipTime()
    {
        bool random = false;
        // If the key has never been saved, the default "19700101" is used, so the method returns
        // true unless today's date happens to format to that same string.
        string lastTime = PlayerPrefs.GetString("randomGoodsRefreshTime", "19700101");
        string currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        // This is a plain string comparison, so any difference counts as a new day, including a
        // clock that has been set backwards.
        if(lastTime != currentTime)
        {
            random = true;
        }

        return random;
    }


    /// <summary>
    /// 修改后：一天刷新一次
    /// </summary>
    public void showGoods()
    {
        // This uses the same pattern as checkLastGetEquipTime but with its own key. That key is
        // written only by saveCurrentRefreshTime, which caps automatic refreshes at one per date
        // string.
        string lastTime = PlayerPrefs.GetString("goodsRefreshTime", "19700101");
        string currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        if(lastTime != currentTime)
        {
            //refresh time is update
            saveCurrentRefreshTime();
            // The date is saved before the goods are rebuilt, so a second call on the same day
            // finds matching strings and keeps the stored goods.
            refreshGoods();
        }
    }


    /// <summary>
    /// 保存当前刷新时间
    /// </summary>
    public void saveCurrentRefreshTime()
    {
        // The format must stay "yyyyMMdd", because showGoods compares against a string in exactly
        // this format.
        string currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        PlayerPrefs.SetString("goodsRefreshTime", currentTime);
    }

	/// <summary>
	/// 花费免费商品数量创建商店商品
	/// </summary>
	public void refreshGoods()
	{
		Debug.Log("refreshGoods");
		int time = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));

        int goodType;
        int randInt;
		// This sets the slot layout. Slots 0–3 get a random type from 0, 1 or 2; slots 4–7 get
		// type 3; slots 8–11 get type 4; every later slot up to storeItemsNum gets type 5.
		for(int i=0; i < SDConstants.storeItemsNum; i++)
		{
            randInt = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
            // UnityEngine.Random is global, so each slot reseeds it with randInt*10+i. Because i
            // differs per slot, slots refreshed within the same second get different seeds. The
            // type draw below and every random draw inside chooseAGoodToSell for that slot follow
            // from this seed.
            UnityEngine.Random.InitState(randInt*10+i);
            if(i < 4)
            {
                // The integer overload of Random.Range excludes the upper bound, so only 0, 1 or 2
                // can come out.
                goodType = UnityEngine.Random.Range(0,3);
            }
            else if(i > 3 && i < 8)
            {
                goodType = 3;
            }
            else if(i > 7 && i < 12)
            {
                goodType = 4;
            }
            else
            {
                goodType = 5;
            }
            // chooseAGoodToSell takes no type argument and reads this field, so the field must be
            // set before that call.
            goodsType = (SDConstants.ForgeType)goodType;

            chooseAGoodToSell(i);


		}

        // The stored goods are redrawn once all slots have been written.
        updateGoods();
    }

    /// <summary>
    /// 选择一个商品插入商店列表
    /// </summary>
    public void chooseAGoodToSell(int goodIndex)
    {
        // If goodsType matches none of the branches, the id stays 0, and setGood still stores 0
        // with that type for this slot.
        int goodId = 0;
        if(goodsType == SDConstants.ForgeType.Handheld)
        {
            goodId = getEquipGoodId("handheld");
        }
        else if(goodsType == SDConstants.ForgeType.Armor)
        {
            goodId = getEquipGoodId("armor");
        }
        else if(goodsType == SDConstants.ForgeType.Stone)
        {
            goodId = getEquipGoodId("stone");
        }
        else if(goodsType == SDConstants.ForgeType.Potion)
        {
            goodId = getPotionGoodId();
        }
        else if(goodsType == SDConstants.ForgeType.Material)
        {
            goodId = getMaterialId();
        }
        else if(goodsType == SDConstants.ForgeType.Gem)
        {
            // Gem goods do not read any table; they always use id 20.
            goodId = 20;
        }

        //goto SDDataManager set goodIds
        PersistentSingleton<SDDataManager>.Instance.setGood(goodIndex,goodId,(int)goodsType,false);
    }

    /// <summary>
    /// 获取装备商品ID
    /// </summary>
    public int getEquipGoodId(string fileName)
	{
		int equipId = 0;

		//get random equip from list
		List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();

		// A rarity is drawn once from getRandomRarityByProb with these five values. Only rows
		// whose "rarity" column equals it as text are kept.
		int rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.0f,0.7f,0.21f,0.06f,0.03f);
		int myForgeLv = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();
		// This sets a level window of one below to two above the forge level, clamped to the range
		// 1–10. For example, level 5 gives 4–7, level 1 gives 1–3 and level 9 gives 8–10.
		int minForgeLv = myForgeLv-1 >= 1 ? myForgeLv -1 : 1;
        int maxForgeLv = myForgeLv+2 <= 10 ? myForgeLv + 2 : 10;
		for(int i=0;i<fileList.Count;i++)
		{
			Dictionary<string,string> Equpment = fileList[i];
			// A row is kept only if three checks pass: its rarity matches, its parsed "level" lies
			// in the window, and its id is not "9999".
			if(Equpment["rarity"] == rarity.ToString() && checkMeetForgeLevel(PersistentSingleton<SDDataManager>.Instance.getInteger(Equpment["level"]), minForgeLv, maxForgeLv) && Equpment["id"] != "9999")
			{
				list.Add(Equpment);
			}
		}


		// One kept row is taken uniformly at random. The draw uses the global Random state that
		// refreshGoods seeded for this slot.
		equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(list[UnityEngine.Random.Range(0,list.Count)]["id"]);

		//prepare save to index
		return equipId;
	}


    /// <summary>
    /// 检查等级是否在范围内
    /// </summary>
    public bool checkMeetForgeLevel(int lv, int minLv, int maxLv)
    {
        bool meet = false;
        // Both ends are inclusive, so lv 7 with a window of 4–7 counts as a match.
        if(lv >= minLv && lv <= maxLv)
        {
            meet = true;
        }

        return meet;
    }


    /// <summary>
    /// 获取药水商品ID
    /// </summary>
    public int getPotionGoodId()
	{
        int potionId = 0;

        List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();

        // Potions use their own five values for the rarity draw.
        int rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.0f,0.0f,0.11f,0.06f,0.04f);
		for(int i=0;i<fileList.Count;i++)
		{
			Dictionary<string,string> potion = fileList[i];
			// Besides the rarity match, a row is kept only if its id is not "99999" and
			// showPermanetPotion returns true for it.
			if(potion["rarity"] == rarity.ToString() && potion["id"] != "99999" && PersistentSingleton<SDDataManager>.Instance.showPermanetPotion(potion["id"]))
			{
				list.Add(potion);
			}
		}
		potionId = PersistentSingleton<SDDataManager>.Instance.getInteger(list[UnityEngine.Random.Range(0,list.Count)]["id"]);

		return potionId;

	}

    /// <summary>
    /// 获取材料商品ID
    /// </summary>
    public int getMaterialId()
    {
        int materialId = 0;

        List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();

        // Materials draw their rarity with their own five values and are then filtered by
        // checkMaterialCanSell.
        int rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.55f,0.24f,0.11f,0.06f,0.04f);
        for(int i=0;i<fileList.Count;i++)
        {
            Dictionary<string,string> material = fileList[i];
            if(material["rarity"] == rarity.ToString() && checkMaterialCanSell(material["id"]))
            {
                list.Add(material);
            }
        }
        materialId = PersistentSingleton<SDDataManager>.Instance.getInteger(list[UnityEngine.Random.Range(0,list.Count)]["id"]);
        return materialId;
    }


    public bool checkMaterialCanSell(string id)
    {
        int idInt = PersistentSingleton<SDDataManager>.Instance.getInteger(id);
        // Only ids from 10001 to 10035 and from 10048 to 10067, both inclusive, can be sold. For
        // example, 10040 returns false.
        if((idInt >= 10001 && idInt <= 10035 ) || (idInt >= 10048 && idInt <= 10067))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// UI表现  update 出售根据 good data
    /// </summary>
    public void updateGoods()
    {
		// storeItems must have at least storeItemsNum entries, one view for each saved good.
		for(int i=0;i < SDConstants.storeItemsNum;i++)
		{
			GameDataEditor.GDEGoodData data = PersistentSingleton<SDDataManager>.Instance.getGood(i);
            storeItems[i].itemIndex = i;
            // The index and sold flag are set on every slot, even one whose type matches none of
            // the branches below. Such a slot gets no Init call and keeps its previous content.
            storeItems[i].isSold = data.isSold;
            

            if(data.goodType == (int)SDConstants.ForgeType.Handheld)
            {
                storeItems[i].InitHandheld(data.id,false);
            }
            else if(data.goodType == (int)SDConstants.ForgeType.Armor)
            {
                storeItems[i].InitArmor(data.id,false);
            }
            else if(data.goodType == (int)SDConstants.ForgeType.Stone)
            {
                storeItems[i].InitStone(data.id,false);
            }
            else if(data.goodType == (int)SDConstants.ForgeType.Potion)
            {
                storeItems[i].InitPotion(data.id,false);
            }
            else if(data.goodType == (int)SDConstants.ForgeType.Material)
            {
                storeItems[i].InitMaterial(data.id,false);
            }
            else if(data.goodType == (int)SDConstants.ForgeType.Gem)
            {
                // Unlike the other types, InitGem takes only the id.
                storeItems[i].InitGem(data.id);
            }
        }

		
    }


    /// <summary>
    /// 关闭按钮
    /// </summary>
    public  void closeBtnTapped()
    {
        // The panel is only faded out here; its goods and saved dates stay as they are.
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }


    public void refreshGoodsSuccess()
    {
        // Does the same as a paid refresh but takes no gems. It also stamps today as the last
        // refresh date.
        saveCurrentRefreshTime();
        refreshGoods();
    }

    /// <summary>
    /// 宝石 刷新商店按钮
    /// </summary>
    public void refreshByGemBtnTapped()
    {
        // Costs 10 gems, and a balance of exactly 10 is enough.
        if(PersistentSingleton<SDDataManager>.Instance.GetGem() >= 10)
        {
            // Gems are taken before the refresh, and the saved date is then overwritten with
            // today.
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-10);
            saveCurrentRefreshTime();
            refreshGoods();
        }
        else
        {
            string popoutMessage = SDGameManager.T("DiamondNotEnough");
            // When the player is short of gems, the purchase store flow on playerInfoController is
            // started alongside the popout message.
            playerInfoController.inPurchaseStoreBtnTapped();
            SLPopoutController.CreatePopoutMessage(popoutMessage,901,null);
        }

    }


}
