/*
 * Rolls and grants the rewards of one summon. initSummonStone picks six ids: a material, two
 * potions and an equipment piece from each of three tables. The equipment picks also store the
 * chosen row's level in the rand_level fields. The loop then shows each id in drops and adds it to
 * the player's inventory through SDDataManager, reading those levels for the equipment. The helper
 * methods read CSV tables through SDDataManager.ReadFromCSV.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 星尘 召唤产出结果
/// </summary>
public class RTSummonResult : MonoBehaviour {

	public RTSingleDrop[] drops;
	public Text numText;

	/// <summary>
	/// These hold the level of the last handheld, armor and stone row picked by getEquipGoodId.
	/// They are read when that equipment is added, and they keep 1 until a pick sets them.
	/// </summary>
	private int 	rand_level3 = 1;
	private int 	rand_level4 = 1;
	private int 	rand_level5 = 1;

	/// <summary>
	/// 召唤奖励(概率有修改)
	/// </summary>
	public void initSummonStone()
	{

		System.DateTime currentTime = DateTime.Now;
        int millseconds = currentTime.Millisecond;

        // The material id and its count below both come from SDDataManager.Rand seeded with the
        // current millisecond.
        int skin1 = SDDataManager.Rand(10068,10073,millseconds ,1);

		//材料数量
		int materialNum = SDDataManager.Rand(1,4,millseconds,1);
		numText.text = "X"+materialNum;

		//ML石
		int stone = getRandomPermanentStoneId();
		
		//史诗普攻药水
		int potion = getPotionGoodId();

		//十字镐
		int useTool = getEquipGoodId("handheld");
		int skin2 = getEquipGoodId("armor");
		int tower1 = getEquipGoodId("stone");

		// The list order fixes which drop slot gets which reward. Slot 0 gets the material, 1 and
		// 2 get potions, 3 gets a handheld, 4 armor and 5 a stone. drops may hold at most six
		// entries.
		List<int> idList = new List<int>{skin1,stone,potion,useTool,skin2,tower1};
        // The three getEquipGoodId calls above must run before this loop, because the add calls
        // below read the rand_level fields that those calls set.
        for(int i=0;i<drops.Length;i++)
        {
			drops[i].itemId = idList[i];

            if(i==0)//材料
            {
				drops[i].InitDropMaterial();
                // This is the only reward granted in a quantity other than one; it uses
                // materialNum, which is also shown in numText.
                PersistentSingleton<SDDataManager>.Instance.addMaterial(drops[i].itemId,materialNum);
			}
			else if(i == 1)//ML石
			{
				drops[i].InitDropPotion();
                // Slot 1 holds the id from getRandomPermanentStoneId. It is added as a potion with
                // the flag false, while slot 2 passes true.
                PersistentSingleton<SDDataManager>.Instance.addPotion(drops[i].itemId,false,1);
			}
			else if(i == 2)//史诗普攻道具
			{
				drops[i].InitDropPotion();
                PersistentSingleton<SDDataManager>.Instance.addPotion(drops[i].itemId,true,1);
			}
			else if(i == 3)//镐子
			{
				drops[i].InitDropHandheld();
            	//0-unike 1-normal 
            	PersistentSingleton<SDDataManager>.Instance.addHandheld(drops[i].itemId,rand_level3,0,getEquipType("handheld",drops[i].itemId),1);
			}
			else if(i == 4)//盔甲
			{
				drops[i].InitDropArmor();
            	//0-unike 1-normal 
            	PersistentSingleton<SDDataManager>.Instance.addArmor(drops[i].itemId,rand_level4,0,getEquipType("armor",drops[i].itemId),1);
			}
			else//塔
			{
				drops[i].InitDropStone();
            	//0-unike 1-normal 
            	PersistentSingleton<SDDataManager>.Instance.addStone(drops[i].itemId,rand_level5,0,getEquipType("stone",drops[i].itemId),1);
			}
        }

	}


	
	/// <summary>
	/// Builds a weighted pool over ids 10078 to 10089, with weights 5, 3, 1 repeating, for 36
	/// entries in all. For example, 10078 comes up with chance 5/36 and 10080 with 1/36.
	/// </summary>
	public int getRandomPermanentStoneId()
	{
		int retId = 0;
		List<int> list = new List<int>();
		List<int> num = new List<int>{5,3,1,5,3,
                             		  1,5,3,1,5,
                             		  3,1};
		for(int i = 0;i <12;i++)
        {
            for(int j = 0;j < num[i];j++)
            {
                list.Add(10078 + i);
            }
        }
		retId = list[UnityEngine.Random.Range(0,list.Count)];
		return retId;
	}


	/// <summary>
	/// 获取抽奖ID
	/// </summary>
	public int getPotionGoodId()
	{
        int potionId = 0;

        List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();

		for(int i=0;i<fileList.Count;i++)
		{
			Dictionary<string,string> potion = fileList[i];
			// Rows need a parsed rarity of 3 or more and a parsed id below 10077. Text that cannot
			// be parsed counts as 0 through getInteger, which fails the rarity test.
			if(getInteger(potion["rarity"]) >= 3 && getInteger(potion["id"]) < 10077)
			{
				list.Add(potion);
                // Rarity-3 rows are added twice, which doubles their odds. For example, one
                // rarity-3 row and one rarity-4 row give a pool of three, with chances of 2/3 and
                // 1/3.
                if(getInteger(potion["rarity"]) == 3)//史诗的策划要加倍
                {
                    list.Add(potion);
                }
			}
		}
        // The pick is uniform over the pool, so the duplicated entries are what tilt the odds.
        int localRandom = UnityEngine.Random.Range(0,list.Count);
		potionId = PersistentSingleton<SDDataManager>.Instance.getInteger(list[localRandom]["id"]);
        return potionId;

	}


	/// <summary>
	/// 获取抽奖ID
	/// </summary>
	public int getEquipGoodId(string fileName)
	{
		int equipId = 0;
        List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();

        //史诗
        int rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.0f,0.0f,0.5f,0.3f,0.1f);
        //获取官方可获取装备ID
        for(int i=0;i<fileList.Count;i++)
        {
            Dictionary<string,string> Equpment = fileList[i];
            // Only the rarity and the excluded id "9999" filter rows here; unlike the store's
            // version, no forge-level window applies.
            if(Equpment["rarity"] == rarity.ToString() && Equpment["id"] != "9999")
            {
                list.Add(Equpment);
            }
        }
        int localRandom = UnityEngine.Random.Range(0,list.Count);
        equipId = getInteger(list[localRandom]["id"]);

		// As a side effect, the picked row's "level" is written into the field for this table. Any
		// other file name leaves all three fields as they were.
		if(fileName == "handheld")
		{
			rand_level3 = getInteger(list[localRandom]["level"]);
		}
		if(fileName == "armor")
		{
			rand_level4 = getInteger(list[localRandom]["level"]);
		}
		if(fileName == "stone")
		{
			rand_level5 = getInteger(list[localRandom]["level"]);
		}
		return equipId;
	}


	/// <summary>
	/// Scans every row without stopping, so if several rows share the id, the last one sets the
	/// type. The method returns 0 when no row matches or the file name is none of the three.
	/// </summary>
	public int getEquipType(string fileName,int id)
	{
		int type = 0;
		List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		for(int i=0;i<fileList.Count;i++)
        {
            Dictionary<string,string> Equpment = fileList[i];
            if(Equpment["id"] == id.ToString())
            {
                if(fileName == "armor")
				{
                	type = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(Equpment["type"]);
            	}
				else if(fileName == "handheld")
				{
					type = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(Equpment["type"]);
				}
				else if(fileName == "stone")
				{
					type = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(Equpment["type"]);
				}

            }
        }
		return type;
	}

	public string getImageName(string fileName,int id)
	{
		string imageName = string.Empty;
		List<Dictionary<string,string>> fileList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		for(int i=0;i<fileList.Count;i++)
        {
            Dictionary<string,string> Equpment = fileList[i];
            // Stops at the first row whose parsed id matches, and returns an empty string when
            // none does.
            if(PersistentSingleton<SDDataManager>.Instance.getInteger(Equpment["id"]) == id)
            {
                imageName = Equpment["image"];
				break;
			}
		}
		return imageName;
	}

	/// <summary>
	/// Returns 0 for null, empty or non-numeric text, and also for a number outside the int range,
	/// because TryParse fails on those.
	/// </summary>
	public int getInteger(string s)
    {
		int r = 0;
		if(s != null && s != string.Empty)
		{
			int n;
			bool isNumer = int.TryParse(s, out n);
			if(isNumer)
			{
				r = int.Parse(s);
			}
		}
        return r;
    }


	/// <summary>
    /// 关闭按钮
    /// </summary>
    public  void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }
}
