/*
 * Derives hero stats, reads subscription and VIP flags, and handles timed rewards, the double-coin
 * window and a rare-knight badge for this partial data manager. Hero stats come from Rand, which
 * seeds Unity's generator from a hero id plus a per-stat key, so an id always rebuilds the same
 * hero without saving its stats. Subscription, reward and double-coin state are PlayerPrefs keys
 * holding 0/1 flags or date strings. These are read back and compared against getMyCurrTime.
 * CompareTime checks the local clock against a fetched server time and warns when they drift
 * apart.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System;
using System.Text;
using GameDataEditor;
using System.Globalization;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using GameAnalyticsSDK;
using CTNum=CodeStage.AntiCheat.ObscuredTypes.ObscuredString;
using CTInt=CodeStage.AntiCheat.ObscuredTypes.ObscuredInt;
using CTFloat=CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat;
using CTLong=CodeStage.AntiCheat.ObscuredTypes.ObscuredLong;
using CTBool=CodeStage.AntiCheat.ObscuredTypes.ObscuredBool;
using CTObscure=CodeStage.AntiCheat.ObscuredTypes.ObscuredDebug;
using LeanCloud;
using LeanCloud.Realtime;
using LeanCloud.Storage;


public partial class SDDataManager : PersistentSingleton<SDDataManager>
{
    #region 我的宠物和装备

    /// <summary>
    /// Returns a repeatable int in [a, b), where b is excluded as in Random.Range for ints. For
    /// example, Rand(12, 15, id, 1) yields 12, 13 or 14, and always the same one for that id.
    /// Different keys pick independent-looking values for the same id.
    /// </summary>
    public static int Rand(int a, int b, int id, int key = 0)
    {
        // Saves the global generator state before reseeding and puts it back afterwards. Without
        // this, every stat roll would reset Unity's shared random sequence for all other code.
        var savedState = UnityEngine.Random.state;
        UnityEngine.Random.InitState(id + key);
        var result = UnityEngine.Random.Range(a, b);
        UnityEngine.Random.state = savedState;
        return result;
    }

    /// <summary>
    /// Float overload with the same seeding and state restore. Here Random.Range includes both
    /// ends, so the result lies in [a, b].
    /// </summary>
    public static float Rand(float a, float b, int id, int key)
    {
        var savedState = UnityEngine.Random.state;
        UnityEngine.Random.InitState(id + key);
        var result = UnityEngine.Random.Range(a, b);
        UnityEngine.Random.state = savedState;
        return result;
    }

    /// <summary>
    /// Reads the stored upgrade count of an owned hero found by its hashcode. This is the value
    /// GetHeroDataByID adds to the base star number.
    /// </summary>
    public int getStarNumUpgradeTimes(int hashcode)
    {
        int star=0;
        GDEHeroData data = GetHeroOwnedByHashcode(hashcode);
        star=data.starNumUpgradeTimes;
        return star;
    }
    /// <summary>
    /// Builds a hero's stats from its id alone. Ids 10000001 to 10000005 get fixed named heroes at
    /// level 1. Every other id gets a career-based stat block, then a set of random bonus rolls and
    /// a name from the CSV lists. All rolls go through Rand keyed by the id, so repeated calls
    /// return identical stats.
    /// </summary>
    public ROHeroData GetHeroDataByID(int id, int starNumUpgradeTimes)
    {
        // The name tables are loaded lazily on first use and then kept in the shared fields for
        // later calls.
        if(maleNamesDatas == null)
        {
            maleNamesDatas = ReadFromCSV("maleNames");
        }
         if(femaleNamesDatas == null)
        {
            femaleNamesDatas = ReadFromCSV("femaleNames");
        }
        // Tier comes from digits of the id. For non-negative ids, id % 100000 is 0..99999, so the
        // tier is 1..5, which matches the five entries of each glevel table. For example, id
        // 1234567 gives 34567 / 20000 = 1, so the tier is 2.
        int type = getHeroCareerById(id);
        int level = (id % 100000) / 20000 + 1;
        // Each fixed hero returns straight from its branch. It never reaches the heroid and gender
        // assignments at the end, so heroid stays 0 and isMale stays false for these five.
        if (id == 10000001)//圣剑
        {
            type = 0;
            level = 1;
           
            ROHeroData warrior = new ROHeroData();
            // Gold rate is looked up by tier, so level 1 gives 1 and level 5 gives 240.
            int[] glevel = new int[] { 1, 10, 36, 66, 240 };
            // Stars are the tier plus upgrades. canEquipTwoStones needs starNum > 3, so a level-1
            // hero needs at least 3 upgrades.
            warrior.starNum = level + starNumUpgradeTimes;
            warrior.def = 0;
            // At level 1 this is 100 + Rand(12, 15), so hp is 112, 113 or 114.
            warrior.hp = new Number("" + (100 + Rand(level * 12, level * 15, id, 1)));
            warrior.str = new Number("" + Rand(level * 10, level * 20 + 10, id, 2));
            warrior.speed = 200  + Rand(level, level * 2 + 1, id, 3);
            warrior.cri = 3 + Rand(level, level * 2, id, 4);
            warrior.criDmg = 30 + Rand(level * 2, level * 3, id, 5);
            warrior.dodge = 0;
            warrior.dmgReduction = Rand((level*20)-1, level * 22, id, 6);
            warrior.dmgReflection = 0;
            warrior.goldRate = new Number("" + glevel[level - 1]);
            warrior.mgDamage = Number.Zero;
            warrior.mgRate = 0;
            warrior.mp = new Number("" + (3 + Rand(level * 2, level * 3, id, 7)));
            warrior.hpRegenPerTurn = Number.Zero;
            warrior.name = "Brave Keith";
            warrior.canEquipTwoStones = warrior.starNum > 3 ? true : false;
            return warrior;
        }
        else if (id == 10000002) //牧师
        {
            type = 5;
            level = 1;
            ROHeroData priest = new ROHeroData();
            int[] glevel = new int[] { 1, 10, 36, 66, 240 };
          
            priest.starNum = level + starNumUpgradeTimes;
            priest.hp = new Number("" + (75 + Rand(level * 5, level * 8, id, 1)));
            // Float arguments select the float overload. Range(3f, 4f) is then truncated, so
            // strength is 25 + 3 except on an exact 4.0 draw.
            priest.str = new Number("" + (25 + (int)Rand(level * 3f, level * 4f, id, 2)));
            priest.speed = 260 + Rand(level, level * 2 + 1, id, 3);
            priest.cri = 2 + Rand(level * 5, level * 7, id, 4);
            priest.criDmg = 30 + Rand(level * 10, level * 12, id, 5);
            priest.dodge = 14 + Rand(level, level * 2, id, 6);
            priest.dmgReduction = 0;
            priest.dmgReflection = 0;
            priest.goldRate = new Number("" + glevel[level - 1]);
            priest.mgDamage = Number.Zero;
            priest.mgRate = 0;
            priest.mp = new Number("" + (6 + Rand(level * 3, level * 4, id, 7)));
            priest.hpRegenPerTurn = Number.Zero;
            priest.name = "Vampire Tagore";
            priest.canEquipTwoStones = priest.starNum > 3 ? true : false;
            return priest;
        }
        else if (id == 10000003)//骑士
        {
            type = 4;
            level = 1;
            ROHeroData warrior = new ROHeroData();
            int[] glevel = new int[] { 1, 10, 36, 66, 240 };
           
            warrior.starNum = level + starNumUpgradeTimes;
            warrior.hp = new Number("" + (75 + Rand(level * 8, level * 10, id, 1)));
            // The mixed int/float bounds use the float overload with range 2..4.5, and the sum is
            // truncated. Strength is therefore 22, 23 or 24.
            warrior.str = new Number("" + (int)(20 + Rand(level * 2, level * 3.5f+1, id, 2)));
            warrior.speed = 300 + Rand(level, level * 2 + 1, id, 3);
             warrior.cri = 0;
            warrior.criDmg = 100;
            warrior.dodge = 2;
            warrior.dmgReduction = 0;
            // With level 1 the range is [20, 21), so reflection is always exactly 20.
            warrior.dmgReflection =Rand(level * 20, level * 20 + 1, id, 4);
            warrior.goldRate = new Number("" + glevel[level - 1]);
            warrior.mgDamage = Number.Zero;
            warrior.mgRate = 0;
            warrior.mp = new Number("" + Rand(level, level * 2 + 5, id, 5));
            warrior.hpRegenPerTurn = new Number("" + Rand(level * 2, level * 4 + 1, id, 6));
            warrior.name = "Knight Guru";
            warrior.canEquipTwoStones = warrior.starNum > 3 ? true : false;
            return warrior;
        }
        else if (id == 10000004) //弓箭手
        {
            type = 3;
            level = 1;
            ROHeroData warrior = new ROHeroData();
            int[] glevel = new int[] { 1, 10, 36, 66, 240 };
           
            warrior.starNum = level + starNumUpgradeTimes;
            warrior.hp = new Number("" + (25 + Rand(level * 6, level * 8, id, 1)));
            warrior.str = new Number("" + (20 + Rand(level * 4, level * 8 + 1, id, 2)));
            warrior.speed = 290 + Rand(level, level * 2 + 1, id, 3);
            warrior.cri = 10 + Rand(level*2, level * 3, id, 4);
            warrior.criDmg = 198 + Rand(level * 3, level * 5, id, 5);
            warrior.dodge = 0;
            warrior.dmgReduction = 0;
            warrior.dmgReflection = 0;
            warrior.goldRate = new Number("" + glevel[level - 1]);
            warrior.mgDamage = Number.Zero;
            warrior.mgRate = 0;
            warrior.mp = new Number("" + (6+Rand(level , level * 2, id, 6)));
            warrior.hpRegenPerTurn = Number.Zero;
            warrior.name = "Aya The Ranger";
            warrior.canEquipTwoStones = warrior.starNum > 3 ? true : false;
            return warrior;
        }
        else if (id == 10000005)
        {
            type = 1;
            level = 1;
            ROHeroData warrior = new ROHeroData();
            int[] glevel = new int[] { 1, 10, 36, 66, 240 };
           
            warrior.starNum = level + starNumUpgradeTimes;
            // The mage's hp has no random part: 75 + 5 = 80.
            warrior.hp = new Number("" + (75+level*5));
            warrior.str = new Number("" + Rand(level*15,level*25+1, id, 1));
            // The extra +10 makes this speed 291 or 292 at level 1.
            warrior.speed = 280 + Rand(level, level * 2 + 1, id, 2)+10;
            warrior.cri = 0;
            warrior.criDmg = 100;
            warrior.dodge = 0;
            warrior.dmgReduction = 0;
            warrior.dmgReflection = 0;
            warrior.goldRate = new Number("" + glevel[level - 1]);
            // Only this fixed hero sets a non-zero mgRate (180) here. The career blocks below all
            // leave it at 0.
            warrior.mgDamage = new Number("" + (40+Rand(level*6,level*10, id, 3)));
            warrior.mgRate = 180;
            warrior.mp = new Number("" + (1 + Rand(level * 4, level * 5, id, 4)));
            warrior.hpRegenPerTurn = Number.Zero;
            warrior.name = "Mage Beca";
            warrior.canEquipTwoStones = warrior.starNum > 3 ? true : false;
            return warrior;
        }
        else
        {
            // def is set only in the Brave Keith branch and here. The other fixed heroes keep the
            // ROHeroData default of 1.
            ROHeroData returnData =new ROHeroData();
            returnData.starNum=level+ starNumUpgradeTimes;
            returnData.def = 0;
            // Draws 51..99 mean male, so 49 of the 100 possible values give a male hero.
            if(Rand(0,100,id, 11)>50)
            {
                returnData.isMale=true;
            }
            else
            {
                returnData.isMale=false;
            }


            // Each career type 0..8 fills its own stat block. A type outside that range leaves
            // every stat at the ROHeroData defaults, and only the shared rolls below apply.
            if (type == 0)
            {
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
                returnData.hp = new Number("" + (7 + Rand(level * 6, level * 8, id, 1)));
                 returnData.str = new Number(""+ Rand(level,level*2+1, id, 2));
                returnData.speed = 100+Rand(level,level*2+1, id, 3);
                returnData.cri =  3+Rand(level,level*2, id, 4);
                returnData.criDmg=30+ Rand(level*2,level*3, id, 5);
				returnData.dodge=0;
                returnData.dmgReduction=Rand(level - 1, level * 3, id, 6);
                   returnData.dmgReflection= 0;
                returnData.goldRate = new Number("" + glevel[level - 1]);
					returnData.mgDamage= Number.Zero;
					returnData.mgRate= 0;
				returnData.mp= new Number(""+(3 + Rand(level, level * 2, id, 7)));
                returnData.hpRegenPerTurn = Number.Zero;
            }
            if (type == 1)
            {
                // This table differs from the other careers at levels 2 and 3, giving 12 and 40
                // instead of 10 and 36.
                int[] glevel = new int[] { 1, 12, 40, 70, 240 };
                returnData.hp = new Number("" + (5 + level * 5));
                returnData.str = new Number(""+Rand(level,level*2+1, id, 1));
                returnData.speed =100+ Rand(level, level * 2+1, id, 2)+10;
                returnData.cri = 0;
                returnData.criDmg = 100;
				returnData.dodge=0;
                returnData.dmgReduction = 0;
				returnData.dmgReflection = 0;
                returnData.goldRate = new Number("" + glevel[level - 1]) ;
				returnData.mgDamage= new Number("" + (1 + Rand(level * 4, level * 6, id, 3)));
                returnData.mgRate = 0;
				returnData.mp= new Number("" + (1 + Rand(level * 4, level * 6, id, 4)));
                returnData.hpRegenPerTurn = Number.Zero;
            }
            if (type == 2)
            {
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
                returnData.hp = new Number("" + (5 + Rand(level * 4,level *6, id, 1)));
                returnData.str = new Number("" + Rand(level,level*2+1, id, 2));
                returnData.speed = 150 + Rand(level * 10, level * 15, id, 3);
                returnData.cri = 0;
                returnData.criDmg = 100;
				returnData.dodge=0;
                returnData.dmgReduction = 0;
				returnData.dmgReflection= 0;
                returnData.goldRate = new Number("" + glevel[level - 1]);
                returnData.mgDamage = new Number("" + (5 + Rand(level, level * 2 + 1, id, 4)));
                returnData.mgRate = 0;
				returnData.mp= new Number("" + (6 + Rand(level * 4, level * 5+1, id, 5)));
                returnData.hpRegenPerTurn = Number.Zero;
            }
            if (type == 3)
            {
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
                returnData.hp = new Number("" + (5 + Rand(level*4,level*6, id, 1)));
                returnData.str = new Number(""+(1+Rand(level*2,level*5+1, id, 2)));
                returnData.speed = 130+Rand(level,level*2+1, id, 3);
                returnData.cri = 2+Rand(level,level*2, id, 4);
                returnData.criDmg = 20 + Rand(level * 3, level * 5, id, 5);
				returnData.dodge=0;
                returnData.dmgReduction = 0;
				returnData.dmgReflection= 0;
                returnData.goldRate = new Number("" + glevel[level - 1]);
				returnData.mgDamage= Number.Zero;
					returnData.mgRate= 0;
					returnData.mp= new Number("" + (3 + Rand(level , level * 2, id, 6)));
                returnData.hpRegenPerTurn = Number.Zero;
            }
            if (type == 4)
            {         
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
                returnData.hp = new Number("" + (7 + Rand(level * 6,level * 8, id, 1)));
                returnData.str = new Number("" + (2 + Rand(level, level * 2+1, id, 2)));
                returnData.speed = 100 + Rand(level, level * 2 + 1, id, 3);
                returnData.cri = 0;
                returnData.criDmg = 100;
				returnData.dodge=0;
                returnData.dmgReduction= 0;
					returnData.dmgReflection = Rand( level, level * 2 + 1, id, 4);
                returnData.goldRate = new Number("" + glevel[level - 1]) ;
					returnData.mgDamage= Number.Zero;
					returnData.mgRate= 0;
					returnData.mp = new Number("" + Rand(level, level * 2 + 1, id, 5));
                returnData.hpRegenPerTurn = new Number(""+Rand(level, level * 2 + 1, id, 6));
            }
            if (type == 5)
            {
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
                returnData.hp = new Number("" + (5 + Rand(level * 3, level * 5, id, 1)));
                returnData.str = new Number("" + (1 + (int)Rand(level * 1.5f, level * 2, id, 2)));
                returnData.speed = 120+Rand(level,level*2+1, id, 3);
                returnData.cri = 2+Rand(level * 3, level * 4, id, 4);
                returnData.criDmg = 20 + Rand(level * 10, level * 12, id, 5);
                returnData.dodge = 3 + Rand(level, level * 2, id, 6);
                returnData.dmgReduction = 0;
				returnData.dmgReflection = 0;
                returnData.goldRate = new Number("" + glevel[level - 1]) ;
					returnData.mgDamage= Number.Zero;
					returnData.mgRate= 0;
					returnData.mp= new Number("" + (3 + Rand(level * 3, level * 4, id, 7)));
                returnData.hpRegenPerTurn = Number.Zero;
            }
            if (type == 6)
            {
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
                returnData.hp = new Number("" + (5 + Rand(level*8, level * 12, id, 1)));
                returnData.str = new Number("" + Rand(level,level*2+1, id, 3));
                returnData.speed = 100 + Rand(level, level * 2+1, id, 3);
                // Level-1 heroes of this career always get 0 crit. From level 2 upward the roll
                // range is [level, 2*level+3).
                returnData.cri = level > 1 ? Rand(level, level*2+3, id, 4) :0;
                returnData.criDmg = 30 + Rand(level * 2, level * 3, id, 5);
                returnData.dodge = 0;
                returnData.dmgReduction =0;
                    returnData.dmgReflection= 0;
                returnData.goldRate = new Number("" + glevel[level - 1]);
					returnData.mgDamage= Number.Zero;
					returnData.mgRate= 0;
					returnData.mp= new Number("" + (1+Rand(level * 2, level * 3, id, 6)));
                returnData.hpRegenPerTurn = Number.Zero;
            }   
            if (type == 7)
            {
                int[] glevel = new int[] { 1, 10, 36, 66,240 };
                returnData.hp = new Number("" + (40 + Rand(level * 8, level * 12, id, 1)));
				returnData.str= new Number(""+(10+Rand(level,level*2+1, id, 2)));;
                returnData.speed = 100 + Rand(level, level * 2 + 1, id, 3);
                    returnData.cri = 5 + Rand(level, level * 2, id, 4);
                returnData.criDmg = 30 + Rand(level * 2, level * 3, id, 5);
				returnData.dodge= 0;
                returnData.dmgReduction = Rand(level - 1, level * 3, id, 6);
                  returnData.dmgReflection = Rand(level - 1, level * 3, id, 7);
                  returnData.goldRate = new Number("" + glevel[level - 1]);
					returnData.mgDamage = new Number("" + Rand(level*2,level*3+5, id, 8));
                returnData.mgRate= 0;
				returnData.mp= new Number("" + (8+Rand(level * 2, level * 3, id, 9)));
                returnData.hpRegenPerTurn = Number.Zero;
            }
            if (type == 8)
            {
                int[] glevel = new int[] { 1, 10, 36, 66, 240 };
			 returnData.hp= new Number("" + (20 + Rand(level * 8, level * 12, id, 1)));
				 returnData.str = new Number("" + (15 + Rand(level, level * 2+1, id, 2)));;
                returnData.speed = 100 + Rand(level, level * 2 + 1, id, 3);
                   returnData.cri = 1 + Rand(level, level * 2, id, 4);
                returnData.criDmg = 30 + Rand(level * 2, level * 3, id, 5);
                returnData.dodge = 0;
				returnData.dmgReduction = 0;
                    returnData.dmgReflection = 0;
                returnData.goldRate = new Number("" + glevel[level - 1]) ;
					returnData.mgDamage = new Number("" + (10 + Rand(level * 5, level * 6+1, id, 6)));
                returnData.mgRate = 0;
					returnData.mp= new Number("" + (3+Rand(level * 3, level * 5, id, 7)));
                returnData.hpRegenPerTurn =  new Number("" + (1 + Rand(level, level * 2, id, 8)));
            }
            // Only career heroes from this branch record their id in heroid.
            returnData.heroid = id;
            if(returnData.isMale)
            {
                // The name row is chosen by Rand with key 0 and the upper bound Count-1, which is
                // excluded by the int Range. The row's "names" column becomes the hero's name.
                returnData.name=maleNamesDatas[Rand(0, maleNamesDatas.Count-1, id,0)]["names"];
            }
            else
            {
                returnData.name=femaleNamesDatas[Rand(0, femaleNamesDatas.Count-1, id,0)]["names"];
            }
            
            returnData.canEquipTwoStones = returnData.starNum > 3 ? true : false;
            // Key 11 is the same draw used for gender. A value above 80 is also above 50, so this
            // dodge bonus can only land on male heroes.
            if(returnData.dodge<3 && Rand(0,100, id, 11)>80)
            {
                returnData.dodge += 1 + Rand(level, level * 2, id, 81);
            }
            if (returnData.dmgReduction < 3 && Rand(0, 100, id, 12) > 80)
            {
                returnData.dmgReduction +=  Rand(level - 1, level * 2, id, 82);
            }
            if (returnData.dmgReflection < 3 && Rand(0, 100, id, 13) > 80)
            {
                returnData.dmgReflection +=  Rand(level - 1, level * 3, id, 83);
            }
			// Key 13 repeats the draw used for the reflection bonus. For a hero whose reflection
			// and mgDamage are both below their limits, the two bonuses apply together or not at
			// all.
			if (returnData.mgDamage<new Number("5") &&  Rand(0, 100, id, 13)>80)
            {
                returnData.mgDamage += new Number("" + (3 + Rand(level * 5, level * 6+1, id, 84)));
            }
			if ((returnData.mp<new Number("10")) && Rand(0, 100, id, 14)>80)
            {
                returnData.mp +=new Number("" + (3 + Rand(level * 2, level * 3+1, id, 85)));
            }
			if (returnData.hpRegenPerTurn < new Number("4") && Rand(0, 100, id, 15) > 90)
            {
                returnData.hpRegenPerTurn += new Number(""+ (1 + Rand(level, level * 2, id, 86)));
            }
			// Each extra roll uses its own key in the 16..19 range to decide the bonus and a key
			// in 87..90 for the amount. That keeps each bonus independent of the others while
			// staying fixed per id.
			if (Rand(0, 100, id, 16)>50)
            {
                returnData.str +=new Number("" + Rand(level , level*2, id, 87));
            }
			if (Rand(0, 100, id, 17)>99)
            {
                returnData.str += new Number("" + Rand(level * 2, level * 3, id, 88));
            }
			if (Rand(0, 100, id, 18)>50)
            {
                returnData.hp +=new Number("" + Rand(level * 3, level * 4, id, 89));
            }
			if (Rand(0, 100, id, 19)>99)
            {
                returnData.hp += new Number("" + Rand(level * 3, level * 5, id, 90));
            }
			return returnData;
        }

    }
    #endregion  我的宠物和装备
    /// <summary>
    /// 获取是否已订阅
    /// </summary>
    /// <returns></returns>
    public bool GetSubscibeState()
    {
        // Any stored value other than 1, including a missing key, reads as not subscribed.
        return PlayerPrefs.GetInt("isSubscibe", 0) == 1 ? true : false;
    }

    /// <summary>
    /// Same 0/1 convention as the subscription flag, under its own key.
    /// </summary>
    public bool GetVIPMonthCardState()
    {
        return PlayerPrefs.GetInt("VIPMonthCard", 0) == 1 ? true : false;
    }

    /// <summary>
    /// 记录订阅购买时间（30天后恢复非订阅状态）
    /// </summary>
    public void saveSubscribeBuyTime()
    {
        string timeSaveKey = "SubscribeBuyTime";
        // Only the calendar day is kept. The later 30-day check therefore counts from midnight of
        // the purchase day.
        string timeSaveStr =GetRealTime().ToString("yyyyMMdd");
        PlayerPrefs.SetString(timeSaveKey, timeSaveStr);
    }
    /// <summary>
    /// 订阅服务到期重置
    /// </summary>
    public void resumeSubscirbe()
    {
        // A missing key yields the 1970 default. That gives a day count far above 30, so a player
        // with no saved purchase is unsubscribed on the first check.
        string timeStampS = PlayerPrefs.GetString("SubscribeBuyTime", "19700101");
        DateTime prevSubTime = GetRealTime();
        if (timeStampS.Length > 0)
        {
            // If parsing fails, the out value becomes default(DateTime) rather than keeping the
            // current time. That also produces a very large day count.
            DateTime.TryParseExact(timeStampS, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out prevSubTime);
        }
        // Abs makes a clock moved back more than 30 days count the same as one moved forward. The
        // int cast truncates, so 30.9 days does not expire but 31 full days does.
        if (Mathf.Abs((int)GetRealTime().Subtract(prevSubTime).TotalDays) > 30)
        {
            SetSubscibeState(false);
        }
    }

    /// <summary>
    /// 获取真实时间
    /// </summary>
    /// <returns></returns>
    public DateTime GetRealTime()
    {
        return getMyCurrTime();
    }
    /// <summary>
    /// 设置订阅状态
    /// </summary>
    /// <returns></returns>
    public void SetSubscibeState(bool isSub)
    {
        // Besides the flag, this switches the speed-3 setting and sets the game manager's gold
        // multiplier to 2, or 1 when unsubscribed. Callers need no separate calls for those.
        if (isSub)
        {
            PlayerPrefs.SetInt("isSubscibe", 1);
            PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = true;
            PersistentSingleton<SDGameManager>.Instance.goldRate = 2;
        }
        else
        {
            PlayerPrefs.SetInt("isSubscibe", 0);
            PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = false;
            PersistentSingleton<SDGameManager>.Instance.goldRate = 1;
        }
    }
    /// <summary>
    /// Only stores the flag. Unlike SetSubscibeState, it changes no speed or gold settings.
    /// </summary>
    public void SetVIPMonthCardState(bool isSub)
    {
        if (isSub)
        {
            PlayerPrefs.SetInt("VIPMonthCard", 1);
        }
        else
        {
            PlayerPrefs.SetInt("VIPMonthCard", 0);
        }
    }
    /// <summary>
    /// 订阅奖励：保存每周全属性奖励时间
    /// </summary>
    /// <returns>每周全属性奖励时间</returns>
    public void SaveSubscribedWeeklyRewardTime()
    {
        // Stores just the date, so the day count in GetDaysSinceLastWeeklyReward is measured from
        // that day's midnight.
        string timeSaveKey = "lastSubscribedWeeklyRewardTime";
        string timeSaveStr =getMyCurrTime().ToString("yyyyMMdd");
        PlayerPrefs.SetString(timeSaveKey, timeSaveStr);
    }
    /// <summary>
    /// 订阅奖励：计算已恢复状态到现在的天数
    /// </summary>
    /// <returns>订阅服务已经恢复的天数</returns>
    public int GetDaysSinceLastWeeklyReward()
    {
        // Missing key falls back to 1970, so a first-time player gets a very large day count.
        string timeStampS = PlayerPrefs.GetString("lastSubscribedWeeklyRewardTime", "19700101");
        DateTime prevSubTime = getMyCurrTime();
        if (timeStampS.Length > 0)
        {
            DateTime.TryParseExact(timeStampS, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out prevSubTime);
        }
        // There is no Abs here, so a clock set before the saved date gives a negative result. A
        // date saved yesterday gives 1 for the whole of today, since truncating 1.x days yields 1.
        return (int)(getMyCurrTime().Subtract(prevSubTime).TotalDays);
    }
    /// <summary>
    /// Same day count as the weekly reward, but read from the check-time key written by
    /// SaveSubscribedCheckTime. The sign is dropped with Abs.
    /// </summary>
    public int GetDaysSinceLastSubStateCheck()
    {
        string timeStampS = PlayerPrefs.GetString("lastSubscribedWeeklyCheckTime", "19700101");
        DateTime prevSubTime = getMyCurrTime();
        if (timeStampS.Length > 0)
        {
            DateTime.TryParseExact(timeStampS, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out prevSubTime);
        }
        return Mathf.Abs((int)(getMyCurrTime().Subtract(prevSubTime).TotalDays));
    }
    /// <summary>
    /// Writes today's date to the key read by GetDaysSinceLastSubStateCheck, which resets its count
    /// to 0.
    /// </summary>
    public void SaveSubscribedCheckTime()
    {
        string timeSaveKey = "lastSubscribedWeeklyCheckTime";
        string timeSaveStr = getMyCurrTime().ToString("yyyyMMdd");
        PlayerPrefs.SetString(timeSaveKey, timeSaveStr);
    }


    /// <summary>
    /// 订阅奖励：保存每天金币和宝石奖励信息
    /// </summary>
    /// <returns>每天宝石和金币时间</returns>
    public void SaveSubscribedDailyRewardTime()
    {
        // Stores today's date as a string. GetDaysSinceLastDailyReward compares against it
        // textually.
        string timeSaveKey = "lastSubscribedDailyRewardTime";
        string timeSaveStr =getMyCurrTime().ToString("yyyyMMdd");
        PlayerPrefs.SetString(timeSaveKey, timeSaveStr);
    }
    /// <summary>
    /// 订阅奖励：计算已恢复到现在每天金币和宝石奖励的天数
    /// </summary>
    /// <returns>订阅恢复时间</returns>
    public bool GetDaysSinceLastDailyReward()
    {
        // Returns a bool rather than a day count. It reports true once per calendar date by
        // comparing "yyyyMMdd" strings.
        string timeStampS = PlayerPrefs.GetString("lastSubscribedDailyRewardTime", "19700101");
        string todayTimeStampS =getMyCurrTime().ToString("yyyyMMdd");
        // Any different date, earlier or later, counts as a new day. Setting the clock back
        // therefore also returns true.
        if (todayTimeStampS != timeStampS)
        {
            DateTime prevSubTime = DateTime.Now;
            if (timeStampS.Length > 0)
            {
                DateTime.TryParseExact(timeStampS, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out prevSubTime);
            }
            // Saving here means the call itself consumes the reward. A second call on the same
            // date returns false, so callers must grant the reward on the first true.
            SaveSubscribedDailyRewardTime();
            return true;
        }
        return false;
    }
    /// <summary>
    /// 更新订阅时间
    /// </summary>
    public void SetupTimeSubscribedMonthlyReward()
    {
        // Stores whatever ROHelper.MyTime returns as an int, under a key separate from the
        // date-string keys above.
        string timeSaveKey = "lastSubTimeSaveStr";
        int timenow = ROHelper.MyTime();
        PlayerPrefs.SetInt(timeSaveKey, timenow);
    }
   
    /// <summary>
    /// Maps an ad reward type to a PlayerPrefs-style key name. Any type not listed, including
    /// FLOOR, yields the FLOOR key.
    /// </summary>
    public string GetLedouAdsUnitByType(SDConstants.AdsRewardType type)
    {
        string LedouKey = "LEDOU_AD_UNIT_FLOOR";
        if (type == SDConstants.AdsRewardType.FLOOR)
        {
            LedouKey = "LEDOU_AD_UNIT_FLOOR";
        }
        else if (type == SDConstants.AdsRewardType.DOUBLECOIN)
        {
            LedouKey = "LEDOU_AD_UNIT_DOUBLECOIN";
        }
        else if (type == SDConstants.AdsRewardType.COIN500)
        {
            LedouKey = "LEDOU_AD_UNIT_COIN500";
        }
        else if (type == SDConstants.AdsRewardType.Gem5)
        {
            LedouKey = "LEDOU_AD_UNIT_GEM5";
        }
        else if (type == SDConstants.AdsRewardType.Gem10)
        {
            LedouKey = "LEDOU_AD_UNIT_GEM10";
        }
        else if (type == SDConstants.AdsRewardType.KnightsRefresh)
        {
            LedouKey = "LEDOU_AD_UNIT_KNIGHTSREFRESH";
        }
        else if (type == SDConstants.AdsRewardType.GoodsRefresh)
        {
            LedouKey = "LEDOU_AD_UNIT_GOODSREFRESH";
        }
        else if (type == SDConstants.AdsRewardType.RandomEquip)
        {
            LedouKey = "LEDOU_AD_UNIT_RANDOMEQUIP";
        }
        else if (type == SDConstants.AdsRewardType.FreeCoin)
        {
            LedouKey = "LEDOU_AD_UNIT_FREECOIN";
        }
        else if (type == SDConstants.AdsRewardType.UpgadeEquip)
        {
            LedouKey = "LEDOU_AD_UNIT_UPGRADEEQUIP";
        }
        return LedouKey;
    }


    //用于对比游戏进入时间和服务器时间，防止玩家修改手机时间作弊
    //游戏开启的相对时间，游戏允许加速，此数值不再使用
    public DateTime GetDeviceStartTime()
    {
        // Returns the current device time on every call rather than a time captured at startup.
        return DateTime.Now;
    }
    public void CompareGameTime()
    {
        // Runs the check as a coroutine on this MonoBehaviour, so it stops if this object is
        // destroyed or disabled.
        StartCoroutine(CompareTime());
    }
    public IEnumerator CompareTime()
    {
        // timeURL is read from a field of this manager. The using block disposes the request after
        // the check.
        using (WWW www = new WWW(timeURL))
        {

            while (!www.isDone)
            {
                yield return www;
            }
            // The response must hold at least 19 characters, the length of "yyyy-MM-dd HH:mm:ss".
            // Shorter or empty replies skip the check silently.
            if (www.text.Length > 18)
            {
                string timeStr = www.text.Substring(0, 19);
                // ParseExact throws on any other layout, which ends the coroutine without an
                // alert. Both times are compared as written, with no time-zone conversion.
                DateTime ntpTime = DateTime.ParseExact(timeStr, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                DateTime now = getMyCurrTime();
                TimeSpan diff = now.Subtract(ntpTime);
                Debug.Log("Robin nettime:" + ntpTime.ToString() + " compare:" + diff.TotalSeconds);
                // The tolerance is 600 seconds either way. A local clock 11 minutes ahead or
                // behind triggers the localized warning popup, while 9 minutes does not.
                if (diff.TotalSeconds >= 600 || diff.TotalSeconds <= -600)
                {
                    string des = SDGameManager.T("检测到本地时间异常，可能会对游戏造成问题。");
                    SLPopoutController.CreatePopoutAlert("", des, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage);
                }
            }
        }
    }
    

    /// <summary>
    /// 添加稀有骑士标记
    /// </summary>
    /// <param name="iconImg"></param>
    /// <param name="heroId"></param>
    /// <param name="scale"></param>
    public void addRareKnightTag(Image iconImg, int heroId, float scale = 1f)
    {
        // Adds a "RareTag" image child to the icon once and reuses it on later calls. The sprite
        // depends on whether the hero id is one of the five fixed heroes.
        GameObject rareTag;
        Image rareTagImg;
        // The tag is created only when missing, sized 40 wide by 33×scale high and placed 8.5
        // units above the icon's centre without catching raycasts.
        if (iconImg.transform.Find("RareTag") == null)
        {
            rareTag = new GameObject();
            rareTag.name = "RareTag";
            rareTagImg = rareTag.AddComponent<Image>();
            rareTagImg.preserveAspect = true;
            rareTagImg.raycastTarget = false;
            rareTag.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 33 * scale);
            rareTag.transform.SetParent(iconImg.transform);
            rareTag.transform.localPosition = new Vector3(0, 8.5f, 0);
            rareTag.transform.localScale = Vector3.one;
        }
        Image img = iconImg.transform.Find("RareTag").GetComponent<Image>();
        // For ids 10000001 to 10000005, the sprite index follows the current I2 language: 2 for
        // English, 1 for Simplified Chinese, 3 for Traditional Chinese. Other languages leave the
        // sprite as it was.
        if (img != null && heroId>= 10000001 && heroId <= 10000005)
        {
            img.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 33 * scale);
            if (LocalizationManager.CurrentLanguage == "English")
            {
                img.sprite = PersistentSingleton<SLEffectManager>.Instance.careerRareTagSps[2];
            }
            else if (LocalizationManager.CurrentLanguage == "Chinese (Simplified)")
            {
                img.sprite = PersistentSingleton<SLEffectManager>.Instance.careerRareTagSps[1];
            }
            else if (LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
            {
                img.sprite = PersistentSingleton<SLEffectManager>.Instance.careerRareTagSps[3];
            }
        }
        else if (img != null)
        {
            // Non-fixed heroes get sprite 0. Their size is set only at creation, so a later call
            // with a different scale does not resize an existing tag.
            img.sprite = PersistentSingleton<SLEffectManager>.Instance.careerRareTagSps[0];
        }
    }


    #region local time solution


    /// <summary>
    /// 获取当前本地时间
    /// 用此函数来替代DateTime.Now
    /// </summary>
    /// <returns></returns>
    public DateTime getMyCurrTime()
    {
        // The single local-clock source used by the reward, subscription and double-coin checks
        // above.
        return System.DateTime.Now;
    }

    #endregion


    /// <summary>
    /// 钻石双倍挑战车特殊赔率case
    /// </summary>
    /// <returns></returns>
    public int  getDoubleCoinRatio()
    {
        // Returns the coin multiplier: 2 while a double-coin window is open, otherwise 1.
        if (PlayerPrefs.GetInt("doubleCoinState", 0) == 1)
        {
            // The window lasts 86400 seconds, which is 24 hours, except on the ADSONLY channel,
            // where it is 600 seconds.
            int time_limit=86400;
            if(PersistentSingleton<SDGameManager>.Instance.channelType==SDConstants.ChannelType.ADSONLY)
            {               
                time_limit=600;     //10分钟
            }
                
                // Start time is stored to the second. A missing key parses as 1970, so an active
                // flag without a start time expires at once. A malformed string makes ParseExact
                // throw.
                string timeStampS = PlayerPrefs.GetString("doubleCoinStartTime", "19700101000000");
            DateTime t1 = System.DateTime.ParseExact(timeStampS, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
            DateTime currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();

            double ratio = currentTime.Subtract(t1).TotalSeconds;
            // For example, on ADSONLY, 540 elapsed seconds returns 2, while 600 returns 1. Expiry
            // also clears the flag, so later calls return 1 without parsing.
            if ((int)ratio >= time_limit)
            {
                PlayerPrefs.SetInt("doubleCoinState", 0);
                return 1;
            }
            else
            {
                return 2;
            }
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Plain container for generated hero stats. Any field a branch of GetHeroDataByID does not
    /// assign keeps the default shown here.
    /// </summary>
    public class ROHeroData
    {
        /// <summary>
        /// Stays 0 for the five fixed heroes and is set to the id only for career-generated heroes.
        /// </summary>
        public int heroid;
        public bool canEquipTwoStones;
        public bool isMale;
        public int starNum = 1;
        public Number hp = new Number("1");
        public Number str = new Number("1");
        /// <summary>
        /// Left at 1 for fixed heroes other than Brave Keith, because only that branch and the
        /// career branch set it to 0.
        /// </summary>
        public int def = 1;
        public int speed = 1;
        public int cri = 1;
        public int criDmg = 1;
        public int dodge = 1;
        public int dmgReduction = 1;
        public int dmgReflection = 1;
        public Number goldRate = new Number("1");
        public Number mgDamage = new Number("1");
        public int mgRate = 1;
        public Number mp = new Number("1");
        public Number hpRegenPerTurn = new Number("1");
        /// <summary>
        /// Remains the name only if no branch sets one. Every path through GetHeroDataByID assigns
        /// a name.
        /// </summary>
        public string name = "NoMan";
    }

}
