/*
 * Works on the shared playerData store to list gear that no hero is wearing, reset the player's
 * progress while keeping the strongest heroes, create a new hero record, and read or update
 * hiring, employer, NPC, shop and decoration state. The three GetAllUnequip methods copy an
 * inventory list, take away what each owned hero has equipped, and can rank the rest by a score
 * built from CSV stats. resetPlayerData and clearKnights drive the reset: coins, hero experience
 * and buildings are cleared, heroesOwned is rebuilt from the top entries of
 * GetHeroOwnedByFightForce, and the team becomes six empty slots. Slot-keyed records are found by
 * building keys such as "Employer1" from a zero-based index plus one.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SDDataManager : PersistentSingleton<SDDataManager> {

    /// <summary>
    /// Writes the hashcode into one of three copper team slots. Index 0, 1 or 2 picks the slot; any
    /// other index leaves the team unchanged.
    /// </summary>
    public void addHeroToCopperTeam(int index, int hashcode)
    {
        if (index == 0)
        {
            copperTeam.knight1Hashcode = hashcode;
        }
        else if (index == 1)
        {
            copperTeam.knight2Hashcode = hashcode;
        }
        else if (index == 2)
        {
            copperTeam.knight3Hashcode = hashcode;
        }
    }



    public void removeHeroFromMissionTeam(int hashcode)
    {}

    /// <summary>
    /// Linear search over the team list. clearKnights fills every slot with 0, so after it a query
    /// for 0 returns true.
    /// </summary>
    public bool checkHeroInTeam(int heroHashcode) 
    {
        foreach (int h in playerData.heroesTeam)
        {
            if (h == heroHashcode)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Returns the live list rather than a copy, so any caller that edits it changes playerData
    /// directly.
    /// </summary>
    public List<GameDataEditor.GDEArmorData> GetAllArmors()
    {
        return playerData.armors;
    }

    /// <summary>
    /// Works on new objects built from playerData.armors, so the num decrements and removals below
    /// never reach the stored inventory. With listOrder true, the free armors are reordered by a
    /// score read from the armor CSV, highest first. With false, no CSV is read and the stored
    /// order is kept.
    /// </summary>
    public List<GameDataEditor.GDEArmorData> GetAllUnequipArmors(bool listOrder=false)
    {
        List<GameDataEditor.GDEArmorData> armors = new List<GameDataEditor.GDEArmorData>();
        for (int i = 0; i < playerData.armors.Count; i++)
        {
            // Each copy gets the key "armorTmp" plus the source index, and only the fields used
            // for matching, scoring and display here.
            GameDataEditor.GDEArmorData a = new GameDataEditor.GDEArmorData("armorTmp" + playerData.armors[i].index);
            a.id = playerData.armors[i].id;
            a.lv = playerData.armors[i].lv;
            a.upLv = playerData.armors[i].upLv;
            a.armorType = playerData.armors[i].armorType;
            a.num = playerData.armors[i].num;

            armors.Add(a);
        }

        // remove equiped
        
        foreach (GameDataEditor.GDEHeroData hero in playerData.heroesOwned)
        {
            // An equipId of 0 marks an empty slot. The clear methods below write this same value
            // when they strip gear.
            if (hero.equipedArmor != null && hero.equipedArmor.equipId != 0)
            {
                foreach (GameDataEditor.GDEArmorData ar in armors)
                {
                    // A match needs id, lv and upLv to be equal, so the same armor at another
                    // level stays free. Only the first matching stack is reduced.
                    if (ar.id == hero.equipedArmor.equipId && ar.lv == hero.equipedArmor.equipLv && ar.upLv == hero.equipedArmor.equipUpLv)
                    {
                        // A stack loses one unit per wearer, and a stack of 1 is dropped. Example:
                        // a stack with num 3 worn by two heroes ends with num 1. A stack with num
                        // 2 worn by two heroes is removed on the second match.
                        if (ar.num > 1)
                        {
                            ar.num -= 1;
                        }
                        else
                        {
                            armors.Remove(ar);
                        }
                        // Leaving the inner loop right after Remove keeps the enumerator over
                        // armors from moving on after the list has changed.
                        break;
                    }
                }
                         
            }
        }

        // sort by fight force
        if (listOrder)
        {
            List<GameDataEditor.GDEArmorData> tmp = new List<GameDataEditor.GDEArmorData>();

            // fctmp holds each item's score and itmp its original position. Both are swapped
            // together, so itmp ends as the ranked order of the indices.
            int[] fctmp = new int[armors.Count];
            int[] itmp = new int[armors.Count];
            for (int i = 0; i < armors.Count; i++)
            {
                itmp[i] = i;
            }

            // Each CSV row is a dictionary keyed by column name. A row without id, hp, str or mp
            // makes the indexer below throw KeyNotFoundException.
            List<Dictionary<string,string>> dics = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");


            for (int b = 0; b < armors.Count; b++)
            {
                GameDataEditor.GDEArmorData headerArmorData = armors[b];

                // An armor with no row of the same id keeps score 0, so it sorts after every item
                // with a positive score.
                foreach (Dictionary<string,string> dict in dics)
                {
                    if (dict["id"] == headerArmorData.id.ToString())
                    {               
                        // The score is (upLv + lv) times the sum of the base hp, str and mp.
                        // Example: lv 2 and upLv 1 with hp 10, str 5, mp 0 give 3 * 15 = 45.
                        fctmp[b] = (headerArmorData.upLv + headerArmorData.lv) * (getInteger(dict["hp"]) + getInteger(dict["str"]) + getInteger(dict["mp"]));
                        break;
                    }
                }
            }


            // selection sort
            for (int i = 0; i < armors.Count; i++)
            {
                // Each pass compares position i with every later position and swaps when the later
                // score is larger, so position i ends with the largest remaining score. Example:
                // scores [10, 30, 20] become [30, 10, 20] and then [30, 20, 10], with itmp [1, 2,
                // 0].
                for (int j = i + 1; j < armors.Count; j++)
                {
                    if (fctmp[i] < fctmp[j])
                    {
                        int fctmpSwap = fctmp[i];
                        fctmp[i] = fctmp[j];
                        fctmp[j] = fctmpSwap;

                        int itmpSwap = itmp[i];
                        itmp[i] = itmp[j];
                        itmp[j] = itmpSwap;
                    }
                        
                  }
             }

            // exchange by index
            for (int i = 0; i < armors.Count; i++)
            {
                // itmp[i] indexes the unsorted armors list, so the output holds the same copied
                // objects in ranked order.
                tmp.Add(armors[itmp[i]]);
            }

            return tmp;
        }
        else
        {
            return armors;
        }
    }


    /// <summary>
    /// Follows the armor method step by step, without armorType. Each hero has two stone slots, and
    /// each slot is taken away in its own pass.
    /// </summary>
    public List<GameDataEditor.GDEStoneData> GetAllUnequipStones(bool listOrder=false)
    {
        List<GameDataEditor.GDEStoneData> stones = new List<GameDataEditor.GDEStoneData>();
        for (int i = 0; i < playerData.stones.Count; i++)
        {
            GameDataEditor.GDEStoneData a = new GameDataEditor.GDEStoneData("stoneTmp" + playerData.stones[i].index);
            a.id = playerData.stones[i].id;
            a.lv = playerData.stones[i].lv;
            a.upLv = playerData.stones[i].upLv;
            a.num = playerData.stones[i].num;

            stones.Add(a);
        }

        // remove equiped

        foreach (GameDataEditor.GDEHeroData hero in playerData.heroesOwned)
        {
            // The second stone slot is taken away for all heroes before the first slot. Both
            // passes reduce the same copied list. Example: a stack with num 2, worn in stone2 by
            // one hero and in stone1 by another, is gone after the second pass.
            if (hero.equipedStone2 != null && hero.equipedStone2.equipId != 0)
            {
                foreach (GameDataEditor.GDEStoneData st in stones)
                {
                    if (st.id == hero.equipedStone2.equipId && st.lv == hero.equipedStone2.equipLv && st.upLv == hero.equipedStone2.equipUpLv)
                    {
                        if (st.num > 1)
                        {
                            st.num -= 1;
                        }
                        else
                        {
                            stones.Remove(st);
                        }
                        break;
                    }
                }

            }
        }

        foreach (GameDataEditor.GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.equipedStone1 != null && hero.equipedStone1.equipId != 0)
            {
                foreach (GameDataEditor.GDEStoneData st in stones)
                {
                    if (st.id == hero.equipedStone1.equipId && st.lv == hero.equipedStone1.equipLv && st.upLv == hero.equipedStone1.equipUpLv)
                    {
                        if (st.num > 1)
                        {
                            st.num -= 1;
                        }
                        else
                        {
                            stones.Remove(st);
                        }
                        break;
                    }
                }

            }
        }

        // sort by fight force
        if (listOrder)
        {
            List<GameDataEditor.GDEStoneData> tmp = new List<GameDataEditor.GDEStoneData>();

            int[] fctmp = new int[stones.Count];
            int[] itmp = new int[stones.Count];
            for (int i = 0; i < stones.Count; i++)
            {
                itmp[i] = i;
            }

            // Stones are scored from the stone CSV. The column names are the same as for armor.
            List<Dictionary<string, string>> dics = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
     

            for (int b = 0; b < stones.Count; b++)
            {
                GameDataEditor.GDEStoneData headerStoneData = stones[b];

                foreach (Dictionary<string, string> dict in dics)
                {
                    if (dict["id"] == headerStoneData.id.ToString())
                    {
                        // Same score formula as armor: (lv + upLv) times (hp + str + mp).
                        fctmp[b] = (headerStoneData.lv + headerStoneData.upLv) * (getInteger(dict["hp"]) + getInteger(dict["str"]) + getInteger(dict["mp"]));
                        break;
                    }
                }
            }

            // selection sort
            for (int i = 0; i < stones.Count; i++)
            {
                for (int j = i + 1; j < stones.Count; j++)
                {
                    // Gives descending order by score, as in the armor sort. itmp follows each
                    // swap.
                    if (fctmp[i] < fctmp[j])
                    {
                        int fctmpSwap = fctmp[i];
                        fctmp[i] = fctmp[j];
                        fctmp[j] = fctmpSwap;

                        int itmpSwap = itmp[i];
                        itmp[i] = itmp[j];
                        itmp[j] = itmpSwap;
                    }
                }
            }

            // Rebuilds the output in ranked order from the copied stones.
            for (int i = 0; i < stones.Count; i++)
            {
                tmp.Add(stones[itmp[i]]);
            }

        return tmp;
        }
        else
        {
            return stones;
        }
    }

    /// <summary>
    /// Both hands of every hero are checked in one loop over heroes, master hand first.
    /// handheldType is copied so that callers keep it.
    /// </summary>
    public List<GameDataEditor.GDEHandheldData> GetAllUnequipHandheld(bool listOrder = false)
    {
        List<GameDataEditor.GDEHandheldData> handhelds = new List<GameDataEditor.GDEHandheldData>();
        for (int i = 0; i < playerData.handhelds.Count; i++)
        {
            GameDataEditor.GDEHandheldData a = new GameDataEditor.GDEHandheldData("handheldTmp" + playerData.handhelds[i].index);
            a.id = playerData.handhelds[i].id;
            a.lv = playerData.handhelds[i].lv;
            a.upLv = playerData.handhelds[i].upLv;
            a.num = playerData.handhelds[i].num;
            a.handheldType = playerData.handhelds[i].handheldType;

            handhelds.Add(a);
        }

        // remove equiped

        foreach (GameDataEditor.GDEHeroData hero in playerData.heroesOwned)
        {
            if (hero.equipedMasterHand != null && hero.equipedMasterHand.equipId != 0)
            {
                foreach (GameDataEditor.GDEHandheldData handheld in handhelds)
                {
                    if (handheld.id == hero.equipedMasterHand.equipId && handheld.lv == hero.equipedMasterHand.equipLv && handheld.upLv == hero.equipedMasterHand.equipUpLv)
                    {
                        if (handheld.num > 1)
                        {
                            handheld.num -= 1;
                        }
                        else
                        {
                            handhelds.Remove(handheld);
                        }
                        break;
                    }
                }

            }

            // A hero holding the same handheld in both hands takes two units from one stack, one
            // unit per hand.
            if (hero.equipedSlaveHand != null && hero.equipedSlaveHand.equipId != 0)
            {
                foreach (GameDataEditor.GDEHandheldData handheld in handhelds)
                {
                    if (handheld.id == hero.equipedSlaveHand.equipId && handheld.lv == hero.equipedSlaveHand.equipLv && handheld.upLv == hero.equipedSlaveHand.equipUpLv)
                    {
                        if (handheld.num > 1)
                        {
                            handheld.num -= 1;
                        }
                        else
                        {
                            handhelds.Remove(handheld);
                        }
                        break;
                    }
                }

            }

        }


        // sort by fight force
        if (listOrder)
        {
            List<GameDataEditor.GDEHandheldData> tmp = new List<GameDataEditor.GDEHandheldData>();

            int[] fctmp = new int[handhelds.Count];
            int[] itmp = new int[handhelds.Count];
            for (int i = 0; i < handhelds.Count; i++)
            {
                itmp[i] = i;
            }

            // Handhelds are scored from the handheld CSV, using the same formula as armor and
            // stones.
            List<Dictionary<string, string>> dics = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");


            for (int b = 0; b < handhelds.Count; b++)
            {
                GameDataEditor.GDEHandheldData headerHandheldData = handhelds[b];

                foreach (Dictionary<string, string> dict in dics)
                {
                    if (dict["id"] == headerHandheldData.id.ToString())
                    {
                        fctmp[b] = (headerHandheldData.upLv + headerHandheldData.lv) * (getInteger(dict["hp"]) + getInteger(dict["str"]) + getInteger(dict["mp"]));
                        break;
                    }
                }
            }


            // selection sort
            for (int i = 0; i < handhelds.Count; i++)
            {
                for (int j = i + 1; j < handhelds.Count; j++)
                {
                    if (fctmp[i] < fctmp[j])
                    {
                        int fctmpSwap = fctmp[i];
                        fctmp[i] = fctmp[j];
                        fctmp[j] = fctmpSwap;

                        int itmpSwap = itmp[i];
                        itmp[i] = itmp[j];
                        itmp[j] = itmpSwap;
                    }

                }
            }

            // itmp now lists the original positions from highest to lowest score.
            for (int i = 0; i < handhelds.Count; i++)
            {
                tmp.Add(handhelds[itmp[i]]);
            }

        return tmp;
        }
        else
        {
            return handhelds;
        }
    }

    /// <summary>
    /// Live list, not a copy.
    /// </summary>
    public List<GameDataEditor.GDEHandheldData> GetAllHandHelds()
    {
        return playerData.handhelds;
    }

    public List<GameDataEditor.GDEStoneData> GetAllStones()
    {
        return playerData.stones;
    }

    /// <summary>
    /// Counts free stacks, not units: a free stack with num 5 adds 1. Passing false skips the CSV
    /// reads and the sorting.
    /// </summary>
    public int getEquipNumUnequiped()
    {
        int c = 0;
        c += GetAllUnequipArmors(false).Count;
        c += GetAllUnequipHandheld(false).Count;
        c += GetAllUnequipStones(false).Count;
        return c;
    }


    /// <summary>
    /// Returns at most three relics that are not owned, the first ones in playerData.relics order.
    /// The list holds the stored relic objects themselves.
    /// </summary>
    public List<GameDataEditor.GDERelicData> getRelicsNotOwned()
    {
        List<GameDataEditor.GDERelicData> relics = new List<GameDataEditor.GDERelicData>();

        int limitCount = 3;

        for (int i = 0; i < playerData.relics.Count; i++)
        {
            GameDataEditor.GDERelicData t = playerData.relics[i];

            if (!t.isOwned)
            {
                relics.Add(t);
                // limitCount counts down from 3, and the loop stops once three relics are
                // collected.
                limitCount--;

                if (limitCount <= 0)
                {
                    break;
                }

            }
        }

        return relics;
    }

    /// <summary>
    /// Every owned relic, in stored order.
    /// </summary>
    public List<GameDataEditor.GDERelicData> getRelicsOwned()
    {
        List<GameDataEditor.GDERelicData> relics = new List<GameDataEditor.GDERelicData>();

        for (int i = 0; i < playerData.relics.Count; i++)
        {
            GameDataEditor.GDERelicData t = playerData.relics[i];
            if (t.isOwned)
            {
                relics.Add(t);
            }
        }

        return relics;
    }

    /// <summary>
    /// Marks every relic with that id, not only the first. An unknown id changes nothing.
    /// </summary>
    public void setRelicOwned(int id)
    {
        foreach (GameDataEditor.GDERelicData t in playerData.relics)
        {
            if (t.id == id)
            {
                t.isOwned = true;
            }
        }
    }

    /// <summary>
    /// Coins are set to zero before CoinsNumberChanged is posted, so listeners read the new value.
    /// Hero experience and buildings are reset next. The PlayerPrefs flag RefreshEmployersOnce is
    /// set to 1 last.
    /// </summary>
    public void resetPlayerData()
    {
        SDDataManager.Instance.SetCoin(Number.Zero);
        NotificationCenter.DefaultCenter.PostNotification(this, "CoinsNumberChanged");
        resetKnightsToLevel1();

        clearBuildings();

        PlayerPrefs.SetInt("RefreshEmployersOnce", 1);
    }

    /// <summary>
    /// Experience is stored as a string. "1" is written for every owned hero, and the list is
    /// passed to Set_heroesOwned once after the loop.
    /// </summary>
    public void resetKnightsToLevel1()
    {
        for (int i = 0; i < playerData.heroesOwned.Count; i++)
        {
            GameDataEditor.GDEHeroData t = playerData.heroesOwned[i];
            t.n_exp = "1";
        }
        playerData.Set_heroesOwned();
    }

    /// <summary>
    /// Keeps the heroes ranked first to third by fight force, or first to sixth when
    /// DEBUG_KEEP_SIX_KNIGHT is set, and empties the team. All ranks are read before the clear
    /// call, because that call shrinks heroesOwned.
    /// </summary>
    public void clearKnights()
    {
        int h1Id = getHeroOwnedByPower(1);
        int h2Id = getHeroOwnedByPower(2);
        int h3Id = getHeroOwnedByPower(3);

        int h1StarNum = getHeroStarNumUpgradeTimesByPower(1);
        int h2StarNum = getHeroStarNumUpgradeTimesByPower(2);
        int h3StarNum = getHeroStarNumUpgradeTimesByPower(3);

        string h1PotionAdd = getHeroPotionAddStrByPower(1);
        string h2PotionAdd = getHeroPotionAddStrByPower(2);
        string h3PotionAdd = getHeroPotionAddStrByPower(3);


        // Ranks 4 to 6 are used only by the six-hero branch. A rank beyond the number of owned
        // heroes yields id 0.
        int h4Id = getHeroOwnedByPower(4);
        int h5Id = getHeroOwnedByPower(5);
        int h6Id = getHeroOwnedByPower(6);

        int h4StarNum = getHeroStarNumUpgradeTimesByPower(4);
        int h5StarNum = getHeroStarNumUpgradeTimesByPower(5);
        int h6StarNum = getHeroStarNumUpgradeTimesByPower(6);

        string h4PotionAdd = getHeroPotionAddStrByPower(4);
        string h5PotionAdd = getHeroPotionAddStrByPower(5);
        string h6PotionAdd = getHeroPotionAddStrByPower(6);


        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_KEEP_SIX_KNIGHT)
        {
            clearKnightsOwnedKeepSix(h1Id, h2Id, h3Id, h4Id, h5Id, h6Id);
        }
        else
        {
            clearKnightsOwnedKeepThree(h1Id, h2Id, h3Id);
        }

        // The team is rebuilt with exactly six entries, each 0 for an empty slot.
        playerData.heroesTeam.Clear();
        for (int i = 0; i < 6; i++)
        {
            playerData.heroesTeam.Add(0);
        }
        playerData.Set_heroesTeam();
    }

    /// <summary>
    /// Heroes are kept by id, so every owned hero that shares a kept id stays. Example: if two
    /// heroes have id 5 and one of them ranks first, both are kept.
    /// </summary>
    public void clearKnightsOwnedKeepThree(int h1Id, int h2Id, int h3Id)
    {
        int h1 = h1Id;
        int h2 = h2Id;
        int h3 = h3Id;


        List<GameDataEditor.GDEHeroData> keptHeroes = new List<GameDataEditor.GDEHeroData>();
        for (int i = 0; i < playerData.heroesOwned.Count; i++)
        {
            GameDataEditor.GDEHeroData h = playerData.heroesOwned[i];
            int id = h.id;

            // A hero that is not kept and has a nonzero id gets every listed field zeroed and
            // every equipment slot emptied. It is not added to keptHeroes, so it drops out when
            // the list is rebuilt.
            if (id != h1 && id != h2 && id != h3 && id != 0)
            {
                h.id = 0;
                h.index = 0;
                h.n_exp = "0";
                h.lv = 0;
                h.name = string.Empty;
                h.n_fightForce = "0";
                h.state = 0;
                h.hashCode = 0;
                h.n_hpPotionAdd = "0";
                h.n_mpPotionAdd = "0";
                h.n_defPotionAdd = "0";
                h.n_strPotionAdd = "0";
                h.n_mgDamagePotionAdd = "0";
                h.starNumUpgradeTimes = 0;
                if (h.equipedArmor != null)
                {
                    h.equipedArmor.equipId = 0;
                }
                if (h.equipedMasterHand != null)
                {
                    h.equipedMasterHand.equipId = 0;
                }
                if (h.equipedSlaveHand != null)
                {
                    h.equipedSlaveHand.equipId = 0;
                }
                if (h.equipedStone1 != null)
                {
                    h.equipedStone1.equipId = 0;
                }
                if (h.equipedStone2 != null)
                {
                    h.equipedStone2.equipId = 0;
                }
                playerData.Set_heroesOwned();
            }
            else
            {
                // A hero with id 0 is neither reset nor kept, so it is dropped unchanged. Kept
                // heroes return to exp "1" and lose all equipment, so their gear shows up again in
                // the GetAllUnequip lists.
                if (id != 0)
                {
                    h.n_exp = "1";
                    if (h.equipedArmor != null)
                    {
                        h.equipedArmor.equipId = 0;
                    }
                    if (h.equipedMasterHand != null)
                    {
                        h.equipedMasterHand.equipId = 0;
                    }
                    if (h.equipedSlaveHand != null)
                    {
                        h.equipedSlaveHand.equipId = 0;
                    }
                    if (h.equipedStone1 != null)
                    {
                        h.equipedStone1.equipId = 0;
                    }
                    if (h.equipedStone2 != null)
                    {
                        h.equipedStone2.equipId = 0;
                    }
                    playerData.Set_heroesOwned();
                    keptHeroes.Add(h);
                }
            }
        }

        // heroesOwned is rebuilt only after the loop, so the indexed loop never sees the list
        // shrink. Kept heroes stay in their original list order, not in rank order.
        playerData.heroesOwned.Clear();
        foreach (GameDataEditor.GDEHeroData h in keptHeroes)
        {
            playerData.heroesOwned.Add(h);
        }
        playerData.Set_heroesOwned();
    }

    /// <summary>
    /// Six-id form, used when DEBUG_KEEP_SIX_KNIGHT is set. A kept id of 0, which comes from having
    /// fewer than six heroes, keeps nothing, because heroes with id 0 never reach keptHeroes.
    /// </summary>
    public void clearKnightsOwnedKeepSix(int h1Id, int h2Id, int h3Id, int h4Id, int h5Id, int h6Id)
    {
        int h1 = h1Id;
        int h2 = h2Id;
        int h3 = h3Id;

        int h4 = h4Id;
        int h5 = h5Id;
        int h6 = h6Id;


        List<GameDataEditor.GDEHeroData> keptHeroes = new List<GameDataEditor.GDEHeroData>();
        for (int i = 0; i < playerData.heroesOwned.Count; i++)
        {
            GameDataEditor.GDEHeroData h = playerData.heroesOwned[i];
            int id = h.id;

            // A hero is wiped only when its id differs from all six kept ids and is nonzero.
            if (id != h1 && id != h2 && id != h3 && id != h4 && id != h5 && id != h6 && id != 0)
            {
                h.id = 0;
                h.index = 0;
                h.n_exp = "0";
                h.lv = 0;
                h.name = string.Empty;
                h.n_fightForce = "0";
                h.state = 0;
                h.hashCode = 0;
                h.starNumUpgradeTimes = 0;
                if (h.equipedArmor != null)
                {
                    h.equipedArmor.equipId = 0;
                }
                if (h.equipedMasterHand != null)
                {
                    h.equipedMasterHand.equipId = 0;
                }
                if (h.equipedSlaveHand != null)
                {
                    h.equipedSlaveHand.equipId = 0;
                }
                if (h.equipedStone1 != null)
                {
                    h.equipedStone1.equipId = 0;
                }
                if (h.equipedStone2 != null)
                {
                    h.equipedStone2.equipId = 0;
                }
                playerData.Set_heroesOwned();
            }
            else
            {
                // Kept heroes return to exp "1" and have every slot emptied, as in the three-hero
                // form.
                if (id != 0)
                {
                    h.n_exp = "1";
                    if (h.equipedArmor != null)
                    {
                        h.equipedArmor.equipId = 0;
                    }
                    if (h.equipedMasterHand != null)
                    {
                        h.equipedMasterHand.equipId = 0;
                    }
                    if (h.equipedSlaveHand != null)
                    {
                        h.equipedSlaveHand.equipId = 0;
                    }
                    if (h.equipedStone1 != null)
                    {
                        h.equipedStone1.equipId = 0;
                    }
                    if (h.equipedStone2 != null)
                    {
                        h.equipedStone2.equipId = 0;
                    }
                    playerData.Set_heroesOwned();
                    keptHeroes.Add(h);
                }
            }
        }

        playerData.heroesOwned.Clear();
        foreach (GameDataEditor.GDEHeroData h in keptHeroes)
        {
            playerData.heroesOwned.Add(h);
        }
        playerData.Set_heroesOwned();
    }

    /// <summary>
    /// Hashes the given string. If any owned hero already has that hashCode, the result is one
    /// more. Example: a hash of 1200 that an owned hero already holds returns 1201.
    /// </summary>
    public int getKnightUniqHashcode(string uniqueHashStr)
    {
        int hashid = uniqueHashStr.GetHashCode();

        bool sameHash = false;
        foreach (GameDataEditor.GDEHeroData h in playerData.heroesOwned)
        {
            if (h.hashCode == hashid)
            {
                sameHash = true;
                break;
            }
        }

        if(sameHash)
        {
            Debug.Log("=====Hashcode exist!=====");
            hashid += 1;
        }


        return hashid;
    }

    public void addHeroReborn(int currentSelectHeroId, int starNumUpgradeTimes, string potoinAdd)
    {
        // Adds an SDBasicProperty component to this GameObject on first use and caches it in
        // _hero. It serves as a scratch object to compute stats, and it is created even when the
        // id check below returns early.
        if (_hero == null)
        {
            gameObject.AddComponent<SDBasicProperty>();
            _hero = GetComponent<SDBasicProperty>();
        }

        // An id of 0 or less creates no hero record.
        if (currentSelectHeroId <= 0) {

            return;
        }

        int heroId = currentSelectHeroId;

        int careerValue    = getHeroCareerById(heroId);

        // use current time and index to make unique hashcode.
        string uniqueHashStr = getMyCurrTime().ToString() + currentSelectHeroId.ToString();
        // Two heroes of the same id created at the same getMyCurrTime value give the same string,
        // and only the check in getKnightUniqHashcode tells them apart.
        int hashcode = getKnightUniqHashcode(uniqueHashStr);


        SDDataManager.ROHeroData hero;

        // Base stats come from GetHeroDataByID. The level is the one that zero experience maps to.
        hero = SDDataManager.Instance.GetHeroDataByID(heroId, 0);

        int lvHero = SDDataManager.Instance.getLevelByExp(Number.Zero);

        // The stats go into the scratch component first, so that addRelicEffect applies relic
        // bonuses before the fight force is computed from the adjusted HP, STR, MGDamage and MP.
        _hero.initHeroData((SDConstants.CareerType)careerValue, lvHero, hero.starNum,hero.hp, hero.str, hero.def, hero.speed,
                                hero.cri, hero.criDmg, hero.dodge, hero.dmgReduction, hero.dmgReflection,
                                hero.goldRate, hero.mgDamage, hero.mgRate, hero.mp, hero.hpRegenPerTurn, hero.heroid, hero.name);

        _hero.addRelicEffect();

        Number fightForce = getKnightPower(_hero.HP, _hero.STR, _hero.MGDamage, _hero.MP, lvHero);

        // The new record starts with zero experience, the computed level and fight force, the
        // generated hashcode, and the star upgrade count and potion string passed in.
        SDDataManager.Instance.setHeroRebornOwned(heroId, _hero.LEVEL, Number.Zero, hashcode, potoinAdd, _hero.Name, fightForce, starNumUpgradeTimes);

    }

    /// <summary>
    /// order is 1-based, so 1 picks the strongest hero, and it must be at least 1. The method
    /// returns 0 when fewer than order heroes are owned.
    /// </summary>
    public int getHeroOwnedByPower(int order)
    {
        int heroid = 0;
        List<GameDataEditor.GDEHeroData> ownedKnightsByFightForce = GetHeroOwnedByFightForce();
        if (ownedKnightsByFightForce != null && ownedKnightsByFightForce.Count >= order)
        {
            heroid = ownedKnightsByFightForce[order - 1].id;
        }
        return heroid;
    }

    /// <summary>
    /// Joins five potion fields in the order hp|str|def|mp|mgDamage. A missing rank gives five
    /// zeros in the same format.
    /// </summary>
    public string getHeroPotionAddStrByPower(int order)
    {
        string potionAdd = "0|0|0|0|0";
        List<GameDataEditor.GDEHeroData> ownedKnightsByFightForce = GetHeroOwnedByFightForce();
        if (ownedKnightsByFightForce != null && ownedKnightsByFightForce.Count >= order)
        {
            potionAdd = ownedKnightsByFightForce[order - 1].n_hpPotionAdd + "|" + ownedKnightsByFightForce[order - 1].n_strPotionAdd + "|" + ownedKnightsByFightForce[order - 1].n_defPotionAdd + "|" + ownedKnightsByFightForce[order - 1].n_mpPotionAdd + "|" + ownedKnightsByFightForce[order - 1].n_mgDamagePotionAdd;
        }
        return potionAdd;
    }

    /// <summary>
    /// Returns starNumUpgradeTimes of the hero at that rank, or 0 if no hero holds it.
    /// </summary>
    public int getHeroStarNumUpgradeTimesByPower(int order)
    {
        int times = 0;
        List<GameDataEditor.GDEHeroData> ownedKnightsByFightForce = GetHeroOwnedByFightForce();
        if (ownedKnightsByFightForce != null && ownedKnightsByFightForce.Count >= order)
        {
            times = ownedKnightsByFightForce[order - 1].starNumUpgradeTimes;
        }
        return times;
    }


    /// <summary>
    /// Resets dispatch, decorations, forge, targets, NPCs and jobs through playerData. It also sets
    /// the league limits and every career unlock level to 0, which makes getUnlockedCareers return
    /// an empty list. maxKnightNum is not changed here.
    /// </summary>
    public void clearBuildings()
    {
        playerData.Reset_dispatch();

        playerData.league.maxDispatchNum = 0;
        playerData.league.maxKnightHireLevel = 0;
        playerData.league.unlockLvAngel = 0;
        playerData.league.unlockLvArcher = 0;
        playerData.league.unlockLvElf = 0;
        playerData.league.unlockLvMage = 0;
        playerData.league.unlockLvPaladin = 0;
        playerData.league.unlockLvPriest = 0;
        playerData.league.unlockLvSoldier = 0;
        playerData.league.unlockLvThief = 0;
        playerData.league.unlockLvTramp = 0;

        playerData.Reset_decorations();
        playerData.Reset_forge();
        playerData.Reset_targets();
        playerData.Reset_npcs();
        playerData.Reset_jobs();

        // Runs after the resets so they do not overwrite it. With DEBUG_KEEP_SIX_KNIGHT, all nine
        // decorations are set to level 1, maxKnightNum to 6 and MainCastleExp to 9.
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_KEEP_SIX_KNIGHT)
        {
            playerData.decorations.WallLv = 1;
            playerData.decorations.GardenLv = 1;
            playerData.decorations.CongressHallLv = 1;
            playerData.decorations.KnightResidenceLv = 1;

            playerData.decorations.KnightRestaurantLv = 1;
            playerData.decorations.AltarLv = 1;
            playerData.decorations.StableLv = 1;
            playerData.decorations.UtilityRoomLv = 1;
            playerData.decorations.MageHallLv = 1;

            playerData.league.maxKnightNum = 6;
            playerData.decorations.MainCastleExp = 9;
        }
    }

    /// <summary>
    /// Each clear method empties a list and then calls its matching Set_ method.
    /// </summary>
    public void clearMaterials()
    {
        playerData.materials.Clear();
        playerData.Set_materials();
    }

    public void clearPotions()
    {
        playerData.potions.Clear();
        playerData.Set_potions();
    }

    /// <summary>
    /// The GetAllUnequip methods build from these three lists, so they return empty lists
    /// afterwards.
    /// </summary>
    public void clearEquipments()
    {
        playerData.armors.Clear();
        playerData.Set_armors();
        playerData.handhelds.Clear();
        playerData.Set_handhelds();
        playerData.stones.Clear();
        playerData.Set_stones();
    }

    /// <summary>
    /// True when no slot holds a nonzero hashcode, and also when the team list is empty.
    /// </summary>
    public bool checkIFHeroTeamEmpty()
    {
        List<int> team = PersistentSingleton<SDDataManager>.Instance.GetHeroTeam();

        bool flag = true;

        foreach (int ht in team)
        {
            if (ht != 0)
            {
                flag = false;
                break;
            }
        }

        return flag;
    }


    public GameDataEditor.GDEEmployeeTeamData getEmployeeTeam()
    {
        return playerData.employeeTeam;
    }

    /// <summary>
    /// Slot index 0 to 2. For any other index no slot changes, but the hero's state is still set
    /// below.
    /// </summary>
    public void addToEmployeeTeam(int index, int hashcode)
    {
        if (index == 0)
        {
            playerData.employeeTeam.employee1Hashcode = hashcode;
        }
        else if (index == 1)
        {
            playerData.employeeTeam.employee2Hashcode = hashcode;
        }
        else if (index == 2)
        {
            playerData.employeeTeam.employee3Hashcode = hashcode;
        }

        // State 4 is written to the first owned hero with that hashcode. If none matches, the slot
        // is still written.
        foreach (GameDataEditor.GDEHeroData t in playerData.heroesOwned)
        {
            if (t.hashCode == hashcode)
            {
                t.state = 4;
                break;
            }
        }
    }

    /// <summary>
    /// Returns 0 when no owned hero has that hashcode.
    /// </summary>
    public int getHeroIdByHashCode(int hashCode)
    {
        
        foreach (GameDataEditor.GDEHeroData t in playerData.heroesOwned)
        {
            if (t.hashCode == hashCode)
            {
                return t.id;
            }
        }




        return 0;
    }

    /// <summary>
    /// Fight force including equipment, computed by getHeroWithEquipFightForce.
    /// </summary>
    public Number getFightForceByHashcode(int hashCode)
    {
        Number force = Number.Zero;

        force = getHeroWithEquipFightForce(hashCode);
        

        return force;
    }


    /// <summary>
    /// The hire count is the size of heroesOwned.
    /// </summary>
    public int getCurrentHireNum()
    {
        return playerData.heroesOwned.Count;
    }

    public void setMaxKnightHireNum(int num)
    {
        playerData.league.maxKnightNum = num;
    }

    /// <summary>
    /// Adds num to the limit. A negative num lowers it.
    /// </summary>
    public void changeMaxKnightHireNum(int num)
    {
        playerData.league.maxKnightNum += num;
    }

    public int getMaxKnightHireNum()
    {
        return playerData.league.maxKnightNum;
    }

    public int getMaxKnightLevel()
    {
        return playerData.league.maxKnightHireLevel;
    }

    /// <summary>
    /// Indices follow the career order shared with getMaxCareerLv and getCareerStr: 0 Soldier to 8
    /// Angel. A career counts as unlocked when its level is nonzero.
    /// </summary>
    public List<int> getUnlockedCareers()
    {
        List<int> t = new List<int>();

        if (playerData.league.unlockLvSoldier != 0)
        {
            t.Add(0);
        }
        if (playerData.league.unlockLvMage != 0)
        {
            t.Add(1);
        }
        if (playerData.league.unlockLvPriest != 0)
        {
            t.Add(2);
        }
        if (playerData.league.unlockLvArcher != 0)
        {
            t.Add(3);
        }
        if (playerData.league.unlockLvPaladin != 0)
        {
            t.Add(4);
        }
        if (playerData.league.unlockLvThief != 0)
        {
            t.Add(5);
        }
        if (playerData.league.unlockLvTramp != 0)
        {
            t.Add(6);
        }
        if (playerData.league.unlockLvElf != 0)
        {
            t.Add(7);
        }
        if (playerData.league.unlockLvAngel != 0)
        {
            t.Add(8);
        }

        return t;
    }

    /// <summary>
    /// Returns the unlock level for the career index. An index outside 0 to 8 returns 0, the same
    /// value a locked career has.
    /// </summary>
    public int getMaxCareerLv(int careerIndex)
    {
        if (careerIndex == 0)
        {
            return playerData.league.unlockLvSoldier;
        }
        else if (careerIndex == 1)
        {
            return playerData.league.unlockLvMage;
        }
        else if (careerIndex == 2)
        {
            return playerData.league.unlockLvPriest;
        }
        else if (careerIndex == 3)
        {
            return playerData.league.unlockLvArcher;
        }
        else if (careerIndex == 4)
        {
            return playerData.league.unlockLvPaladin;
        }
        else if (careerIndex == 5)
        {
            return playerData.league.unlockLvThief;
        }
        else if (careerIndex == 6)
        {
            return playerData.league.unlockLvTramp;
        }
        else if (careerIndex == 7)
        {
            return playerData.league.unlockLvElf;
        }
        else if (careerIndex == 8)
        {
            return playerData.league.unlockLvAngel;
        }
        return 0;
    }

    /// <summary>
    /// The string goes through SDGameManager.T. An index outside 0 to 8 gives an empty string.
    /// </summary>
    public string getCareerStr(int careerIndex)
    {
        string careerStr = string.Empty;
        if (careerIndex == 0)
        {
            careerStr = SDGameManager.T("Soldier");
        }
        if (careerIndex == 1)
        {
            careerStr = SDGameManager.T("Mage");
        }
        if (careerIndex == 2)
        {
            careerStr = SDGameManager.T("Priest");
        }
        if (careerIndex == 3)
        {
            careerStr = SDGameManager.T("Archer");
        }
        if (careerIndex == 4)
        {
            careerStr = SDGameManager.T("Paladin");
        }
        if (careerIndex == 5)
        {
            careerStr = SDGameManager.T("Theft");
        }
        if (careerIndex == 6)
        {
            careerStr = SDGameManager.T("Vagrant");
        }
        if (careerIndex == 7)
        {
            careerStr = SDGameManager.T("Elf");
        }
        if (careerIndex == 8)
        {
            careerStr = SDGameManager.T("Angel");
        }
        return careerStr;
    }

    /// <summary>
    /// Employers are matched by the key "Employer" plus index + 1, so index 0 finds "Employer1". If
    /// no key matches, nothing changes. Experience is stored as a string through
    /// ConvertNumberToString.
    /// </summary>
    public void setEmployer(int employerIndex, int id, int lv, Number exp, bool isHired)
    {
        foreach (GameDataEditor.GDEEmployerData e in playerData.employers)
        {
            if (e.Key == "Employer" + (employerIndex + 1))
            {
                e.employerId = id;
                e.employerLv = lv;
                e.n_employerExp = exp.ConvertNumberToString(exp);
                e.isHired = isHired;
                break;
            }
        }
    }

    /// <summary>
    /// Same key rule as setEmployer. Only the hired flag changes.
    /// </summary>
    public void setEmployerHired(int employerIndex)
    {
        foreach (GameDataEditor.GDEEmployerData e in playerData.employers)
        {
            if (e.Key == "Employer" + (employerIndex + 1))
            {
                e.isHired = true;
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when no employer has that key.
    /// </summary>
    public GameDataEditor.GDEEmployerData getEmployer(int employerIndex)
    {
        foreach (GameDataEditor.GDEEmployerData e in playerData.employers)
        {
            if (e.Key == "Employer" + (employerIndex + 1))
            {
                return e;
            }
        }
        return null;
    }

    /// <summary>
    /// NPC keys are "NPC" plus index + 1, and the state is stored as its int value.
    /// </summary>
    public void setNpcState(int npcIndex, SDConstants.NPCState state)
    {
        foreach (GameDataEditor.GDENpcData e in playerData.npcs)
        {
            if (e.Key == "NPC" + (npcIndex + 1))
            {
                e.state = (int)state;
                break;
            }
        }
    }

    public List<GameDataEditor.GDENpcData> getNpcs()
    {
        return playerData.npcs;
    }

    /// <summary>
    /// Returns Idle when no NPC matches the key.
    /// </summary>
    public SDConstants.NPCState getNpcState(int npcIndex)
    {
        SDConstants.NPCState state = SDConstants.NPCState.Idle;
        foreach (GameDataEditor.GDENpcData e in playerData.npcs)
        {
            if (e.Key == "NPC" + (npcIndex + 1))
            {
                state = (SDConstants.NPCState)e.state;
                break;
            }
        }
        return state;
    }

    /// <summary>
    /// Same key rule. An unknown index changes nothing.
    /// </summary>
    public void setNpcTargetId (int npcIndex, int targetId)
    {
        foreach (GameDataEditor.GDENpcData e in playerData.npcs)
        {
            if (e.Key == "NPC" + (npcIndex + 1))
            {
                e.targetId = targetId;
                break;
            }
        }
    }

    /// <summary>
    /// Shop goods are matched by the key "Good" plus index + 1. If none matches, nothing changes.
    /// </summary>
    public void setGood(int goodIndex, int id, int type, bool isSold)
    {
        foreach (GameDataEditor.GDEGoodData e in playerData.goods)
        {
            if (e.Key == "Good" + (goodIndex + 1))
            {
                e.id = id;
                e.goodType = type;
                e.isSold = isSold;
                break;
            }
        }
    }

    public void setGoodSold(int goodIndex)
    {
        foreach (GameDataEditor.GDEGoodData e in playerData.goods)
        {
            if (e.Key == "Good" + (goodIndex + 1))
            {
                e.isSold = true;
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when no good has that key.
    /// </summary>
    public GameDataEditor.GDEGoodData getGood(int goodIndex)
    {
        foreach (GameDataEditor.GDEGoodData e in playerData.goods)
        {
            if (e.Key == "Good" + (goodIndex + 1))
            {
                return e;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns false as soon as any employer is not hired. It returns true only when every employer
    /// is hired or there are no employers.
    /// </summary>
    public bool checkIfEmployersIsEmpty()
    {
        bool e = true;
        foreach (GameDataEditor.GDEEmployerData g in playerData.employers)
        {
            if (!g.isHired)
            {
                e = false;
                break;
            }
        }

        return e;
    }

    /// <summary>
    /// True while the limit exceeds the owned count. Example: a limit of 6 with 6 heroes owned
    /// gives 0, so false. A limit below the count gives a negative number, also false.
    /// </summary>
    public bool checkIfCanHireKnight()
    {
        if (getMaxKnightHireNum() - getCurrentHireNum() > 0) {
            return true;
        } else {
            return false;
        }
    }

    public int getDecoWallLv()
    {
        return playerData.decorations.WallLv;
    }

    /// <summary>
    /// The level rises first, then the new level is added as castle experience. Example: WallLv 3
    /// becomes 4 and adds 4.
    /// </summary>
    public void upgradeDecoWallLv()
    {
        playerData.decorations.WallLv += 1;
        addMainCastleExp(playerData.decorations.WallLv);
    }

    public int getDecoGardenLv()
    {
        return playerData.decorations.GardenLv;
    }

    /// <summary>
    /// Same pattern as the wall: the castle gains experience equal to the new garden level.
    /// </summary>
    public void upgradeDecoGardenLv()
    {
        playerData.decorations.GardenLv += 1; 
        addMainCastleExp(playerData.decorations.GardenLv);
    }

    public int getDecoCongressHallLv()
    {
        return playerData.decorations.CongressHallLv;
    }

    /// <summary>
    /// Same pattern: the castle gains experience equal to the new congress hall level.
    /// </summary>
    public void upgradeDecoCongressHallLv()
    {
        playerData.decorations.CongressHallLv += 1;
        addMainCastleExp(playerData.decorations.CongressHallLv);
    }

    public int getDecoKnightResidenceLv()
    {
        return playerData.decorations.KnightResidenceLv;
    }

}
