/*
 * Manages the list of knights chosen to be used up in training. It stores their hashcodes in
 * knightHashcodeArr and draws them into a fixed set of six RTSingleTrainItem slots. Every change
 * to the list ends with initKnightItems, and most changes also call
 * trainPanel.refreshTrainNumAndExp so the counts and experience stay current. Several actions
 * first require trainPanel.traiKnightHashcode to be non-zero. consumeAllKnights fires every listed
 * hero through SDDataManager, some after their equipment ids and levels are collected, and then
 * empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 星尘 竞技场训练营页面管理类
/// </summary>
public class RTTrainPageController : MonoBehaviour {

    public RTTrainPanel trainPanel;
    public RTSingleTrainItem[]  items;
    public ScrollRect scrollRect;
    public int itemsCount;
    /// <summary>
    /// Holds the hashcodes of the knights to consume, in slot order. Index i is drawn into
    /// items[i].
    /// </summary>
    public List<int> knightHashcodeArr;
    /// <summary>
    /// ItemsInit sizes the scroll content to twice this value, which is 360 with the default.
    /// </summary>
    public int singleKnightHeight = 180;
    public Transform heroesSelectPanel;


    // Use this for initialization
    void Start () {
	
	}


    public void ItemsInit()
    {
        itemsCount = 0;
        knightHashcodeArr = new List<int>();
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x,(singleKnightHeight*2));
        scrollRect.content.localPosition = Vector3.zero;
        initKnightItems();
    }

    /// <summary>
    /// 加骑士
    /// </summary>
    public void addTrainKnight(int heroHashcode)
    {
        // No duplicate check is made here, so a hashcode already in the list is added again.
        knightHashcodeArr.Add(heroHashcode);
        initKnightItems();
    }


    /// <summary>
    /// 删除骑士
    /// </summary>
    public void removeTrainKnight(int heroHashcode)
    {
        // Removes only the first matching entry. A hashcode that is not in the list leaves the
        // list unchanged, but the slots and totals are still redrawn.
        for(int i=0;i<knightHashcodeArr.Count;i++)
        {
            if(knightHashcodeArr[i] == heroHashcode)
            {
                knightHashcodeArr.Remove(knightHashcodeArr[i]);
                break;
            }
        }
        initKnightItems();
        trainPanel.refreshTrainNumAndExp();
    }

    public void initKnightItems()
    {
        
        int count = 0;
        for(int i=0;i<knightHashcodeArr.Count;i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].InitKnight(knightHashcodeArr[i]);
            count++;
        }
        // Slots from the knight count up to index 5 are reset to empty. For example, 2 knights
        // leave slots 2–5 empty, so items needs at least six entries.
        for(int i=count; i< 6; i++)
        {
            items[i].initEmpty();
        }
    }

    /// <summary>
    /// 添加
    /// </summary>
    public void addTrainKnightBtnTapped()
    {
        // A value of 0 means no knight has been chosen to train, so the selection panel is opened
        // only after one has been.
        if(trainPanel.traiKnightHashcode != 0)
        {
            showHeroesSelectPanel();
        }
        else
        {
            string messageText = SDGameManager.T("SelectTrainKnight");
            SLPopoutController.CreatePopoutMessage(messageText,901,null);
        }

    }

    /// <summary>
    /// 显示卡牌选择面板
    /// </summary>
    public void showHeroesSelectPanel()
    {
        // These SDGameManager fields are set before the panel opens, so the shared selection
        // screen is in train-consume mode when trainKnightsInit runs.
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
        PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.TrainConsume;
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
        SDHeroesSelect trainSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();
        trainSelect.resetScollViewPosition();
        trainSelect.trainKnightsInit(knightHashcodeArr,trainPanel.traiKnightHashcode);
    }

    /// <summary>
    /// 检测空战船中是否有要消耗的骑士
    /// </summary>
    public bool checkConsumedKnightsInBattle()
    {
        bool inBattle = false;
        GameDataEditor.GDEHeroData heroData;
        // Stops at the first knight found in battle; an empty list returns false.
        for(var m=0; m<knightHashcodeArr.Count;m++)
        {
            heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(knightHashcodeArr[m]);
            if(heroData.state == (int)SDConstants.KnightState.InBattle)
            {
                inBattle = true;
                break;
            }
        }

        return inBattle;
    }

    /// <summary>
    /// 消耗骑士
    /// </summary>
    public void consumeAllKnights()
    {
        for(var n=0; n<knightHashcodeArr.Count; n++)
        {
            //消耗骑士的情况下，如果骑士装备可容纳的话，将骑士装备添加到背包
            //添加背包前 检测背包装备使用情况
            if(PersistentSingleton<SDDataManager>.Instance.checkFireHeroEquipsUnequipedUpToMaxNum(knightHashcodeArr[n]))
            {
                checkEquipsToAddBeforeFiredKnight(knightHashcodeArr[n]);
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.fireHeroOwned(knightHashcodeArr[n]);
            }
        }

        // The list is cleared only after every hero has been handled, and then the empty slots and
        // totals are redrawn.
        knightHashcodeArr.Clear();
        //refresh items left
        initKnightItems();
        trainPanel.refreshTrainNumAndExp();
    }

    /// <summary>
    /// 被消耗骑士，装备处理
    /// </summary>
    public void checkEquipsToAddBeforeFiredKnight(int hashcode)
    {
        GameDataEditor.GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(hashcode);
        // An empty slot gives an id of 0 and a level of 0. These values are read before
        // fireHeroOwned, so checkEquipsToDiscard gets the hero's equipment as it was before
        // firing.
        int armor = heroData.equipedArmor != null ? heroData.equipedArmor.equipId : 0;
        int handHeld1 = heroData.equipedMasterHand != null ? heroData.equipedMasterHand.equipId : 0;
        int handHeld2 = heroData.equipedSlaveHand != null ? heroData.equipedSlaveHand.equipId : 0;
        int stone1 = heroData.equipedStone1 != null ? heroData.equipedStone1.equipId : 0;
        int stone2 = heroData.equipedStone2 != null ? heroData.equipedStone2.equipId : 0;
        int armorLevel = heroData.equipedArmor != null ? heroData.equipedArmor.equipUpLv : 0;
        int handHeld1Level = heroData.equipedMasterHand != null ? heroData.equipedMasterHand.equipUpLv : 0;
        int handHeld2Level = heroData.equipedSlaveHand != null ? heroData.equipedSlaveHand.equipUpLv : 0;
        int stone1Level = heroData.equipedStone1 != null ? heroData.equipedStone1.equipUpLv : 0;
        int stone2Level = heroData.equipedStone2 != null ? heroData.equipedStone2.equipUpLv : 0;

        PersistentSingleton<SDDataManager>.Instance.fireHeroOwned(hashcode);
        PersistentSingleton<SDDataManager>.Instance.checkEquipsToDiscard(
            armor,armorLevel,
            handHeld1,handHeld1Level,
            handHeld2,handHeld2Level,
            stone1,stone1Level,
            stone2,stone2Level);  
    }


    /// <summary>
    /// 最低星级骑士
    /// </summary>
    public void addLowRarityKnights()
    {
        if(trainPanel.traiKnightHashcode != 0)
        {
            // GetLevelHeroOwnedIdle is asked for level 1 here. addLowRarityKnights3 follows the
            // same steps with level 3 and its own message key.
            List<GameDataEditor.GDEHeroData> heroesData = PersistentSingleton<SDDataManager>.Instance.GetLevelHeroOwnedIdle(1);
            int knightNumCount = 0;
            if(heroesData != null && heroesData.Count != 0)
            {
                // The list is replaced only when at least one hero is returned. For a null or
                // empty result, the existing picks stay in place.
                knightHashcodeArr.Clear();
                foreach(GameDataEditor.GDEHeroData heroData in heroesData)
                {
                    // The first six returned heroes, not counting the knight being trained, are
                    // taken. For example, eight heroes that include the trained knight give the
                    // first six others.
                    if(knightNumCount < 6 && heroData.hashCode != trainPanel.traiKnightHashcode)
                    {
                        knightNumCount ++;
                        knightHashcodeArr.Add(heroData.hashCode);
                        
                    }
                }       
            }
            
            initKnightItems();
            trainPanel.refreshTrainNumAndExp();
            // The message also appears when every returned hero was the trained knight. In that
            // case the list has already been cleared.
            if (knightNumCount == 0)
            {
                string messageText = SDGameManager.T("NoRank1Knights");
                SLPopoutController.CreatePopoutMessage(messageText,901,null);
            }
        }
        else
        {
            string messageText = SDGameManager.T("SelectTrainKnight");
            SLPopoutController.CreatePopoutMessage(messageText,901,null);
        }
    }

    /// <summary>
    /// 三星级骑士
    /// </summary>
    public void addLowRarityKnights3()
    {
        if(trainPanel.traiKnightHashcode != 0)
        {
            // Same as addLowRarityKnights, but it asks for level 3 and reports with its own
            // message key.
            List<GameDataEditor.GDEHeroData> heroesData = PersistentSingleton<SDDataManager>.Instance.GetLevelHeroOwnedIdle(3);
            int knightNumCount = 0;
            if(heroesData != null && heroesData.Count != 0)
            {
                knightHashcodeArr.Clear();
                foreach(GameDataEditor.GDEHeroData heroData in heroesData)
                {
                    if(knightNumCount < 6 && heroData.hashCode != trainPanel.traiKnightHashcode)
                    {
                        knightNumCount ++;
                        knightHashcodeArr.Add(heroData.hashCode);
                        
                    }
                }       
            }
            
            initKnightItems();
            trainPanel.refreshTrainNumAndExp();
            if (knightNumCount == 0)
            {
                string messageText = SDGameManager.T("NoRank3Knights");
                SLPopoutController.CreatePopoutMessage(messageText,901,null);
            }
        }
        else
        {
            string messageText = SDGameManager.T("SelectTrainKnight");
            SLPopoutController.CreatePopoutMessage(messageText,901,null);
        }
    }

    /// <summary>
    /// 获取所有经验值
    /// </summary>
    public Number getAllTraiExp(int currentLv)
    {
        // Sums itemTrainExp from items[0] up to the knight count. The currentLv argument is not
        // read.
        Number totalExp = Number.Zero;
        for(int i=0;i<knightHashcodeArr.Count;i++)
        {
            totalExp = totalExp + items[i].itemTrainExp;
        }

        return totalExp;
    }

    /// <summary>
    /// 获取当前训练骑士总数
    /// </summary>
    public int getAllTraiNum()
    {
        // The count equals the number of filled slots, because initKnightItems fills exactly this
        // many.
        int num = knightHashcodeArr.Count;
        return num;
    }


}
