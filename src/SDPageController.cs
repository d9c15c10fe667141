/*
 * Fills a fixed pool of item slots in a scrolling grid, three slots to a row, with either heroes
 * or unequipped gear. ItemsInit zeroes itemsCount and picks a listing from the item type and, for
 * heroes, from the game manager's knight selection mode. Each listing reads its data from the data
 * manager, activates and initializes slots, hides unused ones and sets the content height to a row
 * height times a row count. Owning screens read itemsCount afterward to decide on an empty state.
 * Gear listings leave out the piece the current team hero already wears and show one page chosen
 * by pageIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SDPageController : MonoBehaviour
{

    //items
    public SDSingleItem[] items;

    //装备选择界面
    public SDEquipSelect equipSelect;

    //hero type
    public SDConstants.CareerType careerType;

    //page index
    public int pageIndex;

    //Is second stone select
    public bool isSecondStone;

    /// <summary>
    /// Picks which hand's equipped piece showHandheldsUnequiped leaves out: the master hand when
    /// true, otherwise the slave hand.
    /// </summary>
    public bool isMasterHand;

    /// <summary>
    /// Number of entries found by the last listing; the battle, dispatch, mission and recruit
    /// listings only add to it, so they need it zeroed first.
    /// </summary>
    public int itemsCount;

    public ScrollRect scrollRect;

    /// <summary>
    /// Row heights in UI units; every listing multiplies one of these by its row count to size the
    /// scroll content.
    /// </summary>
    private int singleKnightHeight = 250;
    private int singleEquipHeight = 250;

    void Start()
    {
    }

    //重载 items init
    public void ItemsInit(SDConstants.ItemsType type)
    {
        // Must be reset here because several hero listings increment this count instead of
        // assigning it.
        itemsCount = 0;

        if (type == SDConstants.ItemsType.Hero)
        {
            // Any selection mode not matched below leaves the slots untouched and itemsCount at 0.
            if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Battle)
            {
                showHeroesOwnedToBattle();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Dispatch)
            {
                showHeroesOwnedToDispatch();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Mission)
            {
                showHeroesOwnedToMission();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Recruit)
            {
                showHeroesOwnedToRecruit();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.All)
            {
                showHeroesOwned();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.UsePotion)
            {
                showHeroesToUsePotion();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.Train)
            {
                showHeroesOwnedToTrain();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.knightSelectType == SDConstants.KnightSelectType.StarUp)
            {
                // StarUp reuses the training listing, so both modes show the same unfiltered list
                // of owned heroes.
                showHeroesOwnedToTrain();
            }
        } else if (type == SDConstants.ItemsType.Armor)
        {
            showArmorsUnequiped();
        }
        else if (type == SDConstants.ItemsType.Sword || type == SDConstants.ItemsType.Shield)
        {
            // Swords and shields share one handheld listing; isMasterHand, not the type, decides
            // which equipped piece is excluded.
            showHandheldsUnequiped();
        }
        else if (type == SDConstants.ItemsType.Stone)
        {
            showStonesUnequiped();
        }
    }

    /// <summary>
    /// Packs the remaining heroes into consecutive slots from 0, so heroes that are skipped leave
    /// no gaps.
    /// </summary>
    public void TrainItemsInit( List<int> arrs, int trainKnightHashcode)
    {
        itemsCount = 0;

        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();

        int pageNum = 0;

        for (int i = 0; i < heroOwned.Count; i++)
        {
            // Skipped heroes neither take a slot nor count toward itemsCount.
            if (heroOwned[i].hashCode == trainKnightHashcode || checkKnightInTrainTeam(heroOwned[i].hashCode, arrs))
                continue;

            itemsCount++;

            items[pageNum].gameObject.SetActive(true);
            items[pageNum].InitBattleHero(heroOwned[i]);
            
            pageNum++;
        }

        // Rows are pageNum / 3 + 1 with integer division. For example, 7 heroes give 2 + 1 = 3
        // rows (750 units), 6 heroes also give 3 rows, and 0 heroes still give one row of 250.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum/3 + 1));

        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            // Slots from pageNum up to the per-page count are hidden so entries from an earlier
            // listing do not remain on screen.
            items[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Linear scan that returns true at the first match; an empty or non-matching list gives false.
    /// </summary>
    public bool checkKnightInTrainTeam(int hashcode, List<int> arrs)
    {
        bool checkExit = false;

        for (int i=0; i< arrs.Count; i++)
        {
            if (arrs[i] == hashcode)
            {
                checkExit = true;
                break;
            }
        }

        return checkExit;
    }

    /// <summary>
    /// Shows one slot per unit of hire capacity. Owned heroes fill the first slots with their
    /// knight panel, and the remaining capacity shows the empty panel, so the grid also displays
    /// free roster space.
    /// </summary>
    public void showHeroesOwned()
    {
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();
        int pageNum = 0;
        itemsCount = heroOwned.Count;

        // The loop below runs to this capacity, so it must not exceed the number of slots in
        // items.
        int maxNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum();

        for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            // The parent of every third slot acts as a row container; all rows are switched on
            // here and the surplus rows are switched off after filling.
            if (i % 3 == 0)
            {
                items[i].transform.parent.gameObject.SetActive(true);
            }
        }

        // Iterates over capacity rather than over heroes; itemsCount stays the number of owned
        // heroes.
        for (int i = 0; i < maxNum; i++)
        {
            if (i < itemsCount)
            {
                items[pageNum].gameObject.SetActive(true);
                items[pageNum].knightPanel.gameObject.SetActive(true);
                items[pageNum].emptyPanel.gameObject.SetActive(false);
                items[pageNum].InitKnight(heroOwned[i]);
            }
            else
            {
                items[pageNum].gameObject.SetActive(true);
                items[pageNum].knightPanel.gameObject.SetActive(false);
                items[pageNum].emptyPanel.gameObject.SetActive(true);
            }

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));


        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {

            // Only rows whose first slot index is at or past pageNum are hidden. For example, with
            // pageNum 5 the row starting at 3 stays visible and rows from 6 on are hidden.
            if (i % 3 == 0)
            {
                items[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    //侦探兵任务
    public void showHeroesOwnedToTrain()
    {
        // Places hero i directly in slot i, with no filtering and no capacity slots.
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();

        itemsCount = heroOwned.Count;

        for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            // Only the first roundTableHeroesNumPerPage heroes get a slot, but the height below is
            // still sized from the full itemsCount.
            if (i < itemsCount)
            {
                items[i].gameObject.SetActive(true);
                items[i].InitSelectKnight(heroOwned[i]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (itemsCount / 3 + 1));

    }

    //使用药水时显示猎人
    public void showHeroesToUsePotion()
    {
        // Lists every owned hero with the selection initializer; the items array must hold at
        // least one slot per owned hero for this loop.
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();
        int pageNum = 0;
        itemsCount = heroOwned.Count;

        for (int i = 0; i < heroOwned.Count; i++)
        {
            items[pageNum].gameObject.SetActive(true);
            items[pageNum].InitSelectKnight(heroOwned[i]);

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));

        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    //按等级显示猎人
    public void showHeroesOwnedByLevel()
    {
        // Same capacity layout as showHeroesOwned, but the data manager supplies the heroes
        // ordered by level.
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByLevel();

        int pageNum = 0;
        itemsCount = heroOwned.Count;

        int maxNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum();

        for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            if (i % 3 == 0)
            {
                items[i].transform.parent.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < maxNum; i++)
        {
            if (i < itemsCount)
            {
                items[pageNum].gameObject.SetActive(true);
                items[pageNum].knightPanel.gameObject.SetActive(true);
                items[pageNum].emptyPanel.gameObject.SetActive(false);
                items[pageNum].InitKnight(heroOwned[i]);
            }
            else
            {
                items[pageNum].gameObject.SetActive(true);
                items[pageNum].knightPanel.gameObject.SetActive(false);
                items[pageNum].emptyPanel.gameObject.SetActive(true);
            }

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));


        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {

            if (i % 3 == 0)
            {
                items[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    //按战力显示猎人
    public void showHeroesOwnedByFightForce()
    {
        // Same capacity layout again, with heroes in the data manager's fight-force order.
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByFightForce();

        int pageNum = 0;
        itemsCount = heroOwned.Count;

        int maxNum = PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum();

        for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            if (i % 3 == 0)
            {
                items[i].transform.parent.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < maxNum; i++)
        {
            if (i < itemsCount)
            {
                items[pageNum].gameObject.SetActive(true);
                items[pageNum].knightPanel.gameObject.SetActive(true);
                items[pageNum].emptyPanel.gameObject.SetActive(false);
                items[pageNum].InitKnight(heroOwned[i]);
            }
            else
            {

                items[pageNum].gameObject.SetActive(true);
                items[pageNum].knightPanel.gameObject.SetActive(false);
                items[pageNum].emptyPanel.gameObject.SetActive(true);
            }

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));


        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {

            if (i % 3 == 0)
            {
                items[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }


 
    //显示可战斗的猎人
    public void showHeroesOwnedToBattle()
    {
        // Heroes in state 1 are skipped and the rest are packed into consecutive slots; itemsCount
        // grows per hero shown, so it depends on the reset in ItemsInit.
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();
        int pageNum = 0;
        for (int i = 0; i < heroOwned.Count; i++)
        {
            if (heroOwned[i].state == 1)
                continue;

            itemsCount++;

            items[pageNum].gameObject.SetActive(true);
            items[pageNum].InitBattleHero(heroOwned[i]);
      
            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));

        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    //分享时展示猎人
    public void showHeroesToShare()
    {
        // Fills the first maxKnightBattleNum slots from the team list, which must have at least
        // that many entries. Unlike the other listings, it leaves itemsCount, slot activation and
        // content height unchanged.
        List<int> hashCodes = PersistentSingleton<SDDataManager>.Instance.GetHeroTeam();

        for (int i = 0; i < SDConstants.maxKnightBattleNum; i++)
        {
            // A hash code of 0 marks an empty team position and shows the empty panel; any other
            // code is looked up among owned heroes.
            if (hashCodes[i] != 0)
            {
                GameDataEditor.GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(hashCodes[i]);
                items[i].knightPanel.gameObject.SetActive(true);
                items[i].emptyPanel.gameObject.SetActive(false);
                items[i].InitKnight(heroData);
            }
            else
            {
                items[i].knightPanel.gameObject.SetActive(false);
                items[i].emptyPanel.gameObject.SetActive(true);
            }

        }
    }

    //按出战状态显示猎人
    public void showHeroesOwnedToDispatch()
    {
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();
        int pageNum = 0;
        for (int i = 0; i < heroOwned.Count; i++)
        {
            // Heroes in state 2 are left out; the mission and recruit listings below differ only
            // in excluding states 3 and 4.
            if (heroOwned[i].state == 2)
                continue;

            itemsCount++;

            items[pageNum].gameObject.SetActive(true);
            items[pageNum].InitHero(heroOwned[i]);

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));

        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    //遠征任務
    public void showHeroesOwnedToMission()
    {
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();
        int pageNum = 0;
        for (int i = 0; i < heroOwned.Count; i++)
        {
            // Excludes state 3; otherwise this is the same packing as the dispatch listing.
            if (heroOwned[i].state == 3)
                continue;

            itemsCount++;

            items[pageNum].gameObject.SetActive(true);
            items[pageNum].InitHero(heroOwned[i]);

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));

        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    //按招募任务状态显示的猎人
    public void showHeroesOwnedToRecruit()
    {
        List<GameDataEditor.GDEHeroData> heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwned();
        int pageNum = 0;
        for (int i = 0; i < heroOwned.Count; i++)
        {
            // Excludes state 4; otherwise this is the same packing as the dispatch listing.
            if (heroOwned[i].state == 4)
                continue;

            itemsCount++;

            items[pageNum].gameObject.SetActive(true);
            items[pageNum].InitHero(heroOwned[i]);

            pageNum++;
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * (pageNum / 3 + 1));

        //close other
        for (int i = pageNum; i < SDConstants.roundTableHeroesNumPerPage; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    //展示并装备的武器
    //展示Armor
    public void showArmorsUnequiped()
    {
        // The candidate list, fetched by careerType, before the piece the current hero wears is
        // removed.
        List<GameDataEditor.GDEArmorData> armors = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmorsByCareerType(careerType, true);

        // Finds the hero in the current team slot so that the armor it already wears can be
        // excluded.
        int knightHashCode = PersistentSingleton<SDDataManager>.Instance.GetHeroHashcodeByTeamIndex(PersistentSingleton<SDGameManager>.Instance.currentHeroTeamIndex);
        GameDataEditor.GDEEquipmentData equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipArmor(knightHashCode);

        // An equipId of 0 means nothing is equipped, so nothing is removed.
        if (equipData != null && equipData.equipId != 0)
        {
            foreach (GameDataEditor.GDEArmorData poItem in armors)
            {
                // Matches on id and level together, and only the first matching entry is dropped.
                if (poItem.id == equipData.equipId && poItem.lv == equipData.equipLv)
                {
                    armors.Remove(poItem);
                    // The break must directly follow Remove, because continuing a foreach over a
                    // list that has just changed throws InvalidOperationException.
                    break;
                }
            }
        }

        // The count is taken after removal, so an equipped piece that is the only candidate yields
        // 0 and the empty panel.
        itemsCount = armors.Count;

        if (itemsCount <= 0)
        {
            equipSelect.refeshEmptyEquipPanel(true);
        }
        else
        {
            equipSelect.refeshEmptyEquipPanel(false);
        }

        for (int i = 0; i < SDConstants.equipNumPerPage; i++)
        {
            // Maps slot i on the current page to list position pageIndex * equipNumPerPage + i;
            // for example, page 2 starts at 2 * equipNumPerPage. Positions past the list end hide
            // the slot.
            int num = (pageIndex) * SDConstants.equipNumPerPage + i;
            if (num < armors.Count)
            {
                items[i].gameObject.SetActive(true);
                // Level and stack count are set on the slot before InitArmor, which receives only
                // the id and upgrade level.
                items[i].itemLevel = armors[num].lv;
                items[i].itemNum = armors[num].num;
                items[i].InitArmor(armors[num].id, armors[num].upLv);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        // Height counts rows for the whole list, not just the current page: armors.Count / 3 + 1
        // rows of 250.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleEquipHeight * (armors.Count / 3 + 1));

    }

    //展示Sword and others
    public void showHandheldsUnequiped()
    {
        List<GameDataEditor.GDEHandheldData> swords = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheldsByCareerType(careerType, true);
        int knightHashCode = PersistentSingleton<SDDataManager>.Instance.GetHeroHashcodeByTeamIndex(PersistentSingleton<SDGameManager>.Instance.currentHeroTeamIndex);

        GameDataEditor.GDEEquipmentData equipData;
        // The hand chosen here decides which equipped handheld is compared against the list.
        if (isMasterHand)
        {
            equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipMasterHand(knightHashCode);
        }
        else
        {
            equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipSlaveHand(knightHashCode);
        }

        if (equipData != null && equipData.equipId != 0)
        {
            foreach (GameDataEditor.GDEHandheldData poItem in swords)
            {
                if (poItem.id == equipData.equipId && poItem.lv == equipData.equipLv)
                {
                    // Same rule as for armor: only the first id-and-level match is removed, and
                    // the break is needed after modifying the list.
                    swords.Remove(poItem);
                    break;
                }
            }
        }

        itemsCount = swords.Count;

        if (itemsCount <= 0)
        {
            equipSelect.refeshEmptyEquipPanel(true);
        }
        else
        {
            equipSelect.refeshEmptyEquipPanel(false);
        }

        for (int i = 0; i < SDConstants.equipNumPerPage; i++)
        {
            // Same page-to-position mapping as the armor listing.
            int num = (pageIndex) * SDConstants.equipNumPerPage + i;
            if (num < swords.Count)
            {
                items[i].gameObject.SetActive(true);
                items[i].itemLevel = swords[num].lv;
                items[i].itemNum = swords[num].num;
                items[i].InitSword(swords[num].id, swords[num].upLv);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleEquipHeight * (swords.Count / 3 + 1));

    }

    //展示并装备的Stones
    //展示Stone
    public void showStonesUnequiped()
    {
        List<GameDataEditor.GDEStoneData> stones = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStonesByCareerType(careerType, true);
        int knightHashCode = PersistentSingleton<SDDataManager>.Instance.GetHeroHashcodeByTeamIndex(PersistentSingleton<SDGameManager>.Instance.currentHeroTeamIndex);
        // isSecondStone selects which of the hero's stone slots is compared against the list.
        GameDataEditor.GDEEquipmentData equipData = PersistentSingleton<SDDataManager>.Instance.GetHeroEquipStone(knightHashCode,isSecondStone);
        if (equipData != null && equipData.equipId != 0)
        {
            foreach (GameDataEditor.GDEStoneData stone in stones)
            {
                if (stone.id == equipData.equipId && stone.lv == equipData.equipLv)
                {
                    // Removes only the first stone with matching id and level; breaking out keeps
                    // the foreach from continuing over the changed list.
                    stones.Remove(stone);
                    break;
                }
            }
        }

        itemsCount = stones.Count;

        if (itemsCount <= 0)
        {
            equipSelect.refeshEmptyEquipPanel(true);
        }
        else
        {
            equipSelect.refeshEmptyEquipPanel(false);
        }

        for (int i = 0; i < SDConstants.equipNumPerPage; i++)
        {
            int num = (pageIndex) * SDConstants.equipNumPerPage + i;
            if (num < stones.Count)
            {
                items[i].gameObject.SetActive(true);
                items[i].itemLevel = stones[num].lv;
                items[i].itemNum = stones[num].num;
                items[i].InitStone(stones[num].id, stones[num].upLv);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        // Like the other gear listings, the height covers all stones, not only the page shown.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleEquipHeight * (stones.Count / 3 + 1));
    }

}
