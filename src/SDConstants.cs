/*
 * Holds game-wide settings as public static fields and nested enums on one MonoBehaviour class, so
 * other scripts read them as SDConstants.Name without needing an instance in a scene. None of the
 * fields is const or readonly, so any script can overwrite a value at runtime, and every later
 * reader sees the change for the rest of the session. The enums fix the integer codes for item,
 * class, status, building, reward and ad kinds. Several enums reuse the same member names with
 * different numbers, so a value does not keep its meaning when its number is cast from one enum to
 * another. Store product ids are grouped per sales channel as plain strings.
 */
using UnityEngine;

public class SDConstants : MonoBehaviour
{
    //游戏基础数据
    public static int storeItemsNum = 14;//商店物品数量-暂停
    public static int maxKnightBattleNum = 6;//最大出战骑士数量
    public static int npcsNum = 8;//NPC个数-暂停
    public static int maxHireNumPerTime = 9;//一次雇佣最大个数-招募大厅每人一次最大雇佣数量=9，暂停
    /// <summary>
    /// Page sizes differ by screen: 33 heroes per round-table page and 60 equipment entries per bag
    /// page. bagMaxNumPerPage is a separate cap of 100, so changing one size leaves the others
    /// untouched.
    /// </summary>
    public static int roundTableHeroesNumPerPage = 33;//圆桌每页最大个数
    public static int equipNumPerPage = 60;//背包每页最大个数
    public static int bagMaxNumPerPage = 100;
    public static int elfStoreStoneNum = 50;//精灵存储魔晶最大数量
    /// <summary>
    /// The starting bag slot count and the number of slots added per unlock are set apart from
    /// materialItemsStartNum, which starts at 100 rather than 12.
    /// </summary>
    public static int bagItemsStartNum = 12;//背包初始格子数量
    public static int materialItemsStartNum = 100;
    public static int bagItemUnlockedNumPerTime = 4;
    public static int castleUpgradePricePerLevel = 20;//城堡升级所需的出售元素
    /// <summary>
    /// hire4_5StarKnightGem and hire5StarKnightGem are separate fields that both hold 200 gems, so
    /// changing one price does not carry over to the other. The 3-star hire is priced in coin
    /// instead.
    /// </summary>
    public static int hire4_5StarKnightGem = 200;//雇佣4,5星骑士的钻石花费
    public static int hire5StarKnightGem = 200;//雇佣5星骑士的价格
    public static int hire3StarKnightCoin = 10000;
    public static int materialTypeNum = 100;
    public static float READ_CSV_TIME = 0.1f;//读表时间间隔0.1s
    public static int chapterMaxNum = 20;
    public static string consumeGemEndTime = "20190430000000";

    /// <summary>
    /// The field named ENERMY_TAG holds the string "ENEMY", and AUTO_TARGET_TAG holds "NONE". If
    /// these values are used as GameObject tags with Unity's tag checks, each one must also exist
    /// in the project's tag list.
    /// </summary>
    public static string HERO_TAG = "HERO";
    public static string ENERMY_TAG = "ENEMY";
    public static string AUTO_TARGET_TAG = "NONE";
    //技能解锁要求
    public static int SKILL2_UNLOCK_REQ_STARNUM = 3;//骑士技能2解锁条件
    public static int SKILL3_UNLOCK_REQ_STARNUM = 5;//骑士技能3解锁条件

    //骑士动画名称
    public static string AnimName_IDLE = "idle";
    public static string AnimName_DIE = "die";
    public static string AnimName_HURT = "hurt";
    public static string AnimName_WALK = "walk";
    public static string AnimName_JUMP = "jump";
    public static string AnimName_ATTACK = "attack01";
    public static string AnimName_ATTACK_ENEMY = "attack";
    public static string AnimName_CAST = "cast";
    //骑士动画周期
    public static float AnimTime_ATTACK = 0.38f;//攻击动画时间10帧
    public static float AnimTime_CAST = 0.5f;//施法动画时间15帧

    public static int goldRatio = 1;

    //骑士职业颜色
    public static Color32 color_orange = new Color32(255,166,0,255);
    public static Color32 color_blue_dark = new Color32(6,142,255,255);
    public static Color32 color_green = new Color32(24,243,0,255);
    public static Color32 color_blue_light = new Color32(5,234,247,255);
    public static Color32 color_red = new Color32(231,0,0,255);
    //骑士售价比例
    public static int sellPriceRatio = 50;
    public static int knightsRefreshSeconds = 600;//刷新圆桌骑士的时间间隔:10分钟
    /// <summary>
    /// The big model scale of 0.6 is 1.5 times the normal scale of 0.4.
    /// </summary>
    public static float KNIGHTS_MODLE_RATIO = 0.4f;//骑士模型缩放比例
    public static float KNIGHTS_BIG_MODLE_RATIO = 0.6f;//骑士模型缩放比例-big

    //任务数量
    public static int trainMissionNum = 5;
    public static int mainMissionNum = 12;//12次主线任务
    public static int missionRefreshDuration = 30;

    //Channel
    public enum ChannelType
    {
        IOS = 0,
        OFFICIAL = 1,
        TAPTAP = 2,
        GP = 3,
        ADSONLY = 4,
        SHANJI = 5,
    }
    //Gp Version
    public static string product_1 = "com.elrivik.infiniteknights.gem50";//50gem -6元
    public static string product_2 = "com.elrivik.infiniteknights.gem300";//300gem -30元
    public static string product_3 = "com.elrivik.infiniteknights.gem800";//800gem -68元
    public static string product_4 = "com.elrivik.infiniteknights.gift1";//新手礼包-6元
    public static string product_5 = "com.elrivik.infiniteknights.gift2";
    public static string product_6 = "com.elrivik.infiniteknights.gift3";
    public static string product_7 = "com.elrivik.infiniteknights.gift4";
    public static string product_8 = "com.elrivik.infiniteknights.gift5";
    public static string product_9 = "com.elrivik.infiniteknights.gift6";
    public static string product_10 = "com.elrivik.infiniteknights.doublecoin";//双倍金币-6元
    public static string product_11 = "com.elrivik.infiniteknights.fond";//报名基金-60元
    public static string product_12 = "com.elrivik.infiniteknights.summon";//招募大礼包-30元
    public static string product_13 = "com.elrivik.infiniteknights.giftdaily";//每日神秘礼包-6元
    public static string product_14 = "com.elrivik.infiniteknights.gem68";//68gem
    public static string product_15 = "com.elrivik.infiniteknights.gem98";//98gem
    public static string product_16 = "com.elrivik.infiniteknights.gem328";//328gem
    public static string product_17 = "com.elrivik.infiniteknights.gem648";//648gem
    public static string product_18 = "com.elrivik.infiniteknights.star5";//5星骑士礼包-6元
    //Gp adsonly
    public static string product_gp_1 = "com.elrivik.infiniteknights.gem50";//50gem -6元
    public static string product_gp_2 = "com.elrivik.infiniteknights.gem300";//300gem -30元
    public static string product_gp_3 = "com.elrivik.infiniteknights.gem800";//800gem -68元
    public static string product_gp_4 = "com.elrivik.infiniteknights.gift";//新手礼包-6元
    public static string product_gp_5 = "com.elrivik.infiniteknights.doublecoin";//双倍金币-6元
    public static string product_gp_6 = "com.elrivik.infiniteknights.fond";//报名基金-60元
    public static string product_gp_7 = "com.elrivik.infiniteknights.summon";//招募大礼包-30元
    public static string product_gp_8 = "com.elrivik.infiniteknights.giftdaily";//每日神秘礼包-6元
    public static string product_gp_9 = "com.elrivik.infiniteknights.gem68";//68gem
    public static string product_gp_10 = "com.elrivik.infiniteknights.gem98";//98gem
    public static string product_gp_11 = "com.elrivik.infiniteknights.gem328";//328gem
    public static string product_gp_12 = "com.elrivik.infiniteknights.gem648";//648gem
    public static string product_gp_13 = "com.elrivik.infiniteknights.star5";//5星骑士礼包-6元
    public static string product_gp_14 = "com.elrivik.infiniteknights.monthcard";//月卡
    //IOS ZY
    public static string product_ios_1 = "knights.gem50";//50gem -6元
    public static string product_ios_2 = "knights.gem300";//300gem -30元
    public static string product_ios_3 = "knights.gem800";//800gem -68元
    public static string product_ios_4 = "knights.gift";//新手礼包-6元
    public static string product_ios_5 = "knights.subscribe";//月卡-30元
    public static string product_ios_6 = "knights.package1";//成长基金-30元
    public static string product_ios_7 = "knights.package2";//60743元礼包-60元
    public static string product_ios_8 = "knights.package3";//309173元礼包-30元
    public static string product_ios_9 = "knights.doublegold";//双倍金币-6元
    public static string product_ios_10 = "knights.monthcard";//月卡
    public static string product_ios_11 = "knights.fond";//报名基金-60元
    public static string product_ios_12 = "knights.summon";//招募大礼包-30元
    public static string product_ios_13 = "knights.giftdaily";//每日神秘礼包-6元
    public static string product_ios_14 = "knights.gem68";//68gem
    public static string product_ios_15 = "knights.gem98";//98gem
    public static string product_ios_16 = "knights.gem328";//328gem
    public static string product_ios_17 = "knights.gem648";//648gem
    public static string product_ios_18 = "knights.star5";//5星骑士礼包-6元

    /// <summary>
    /// This enum lists the reward given after an ad. Every member has an explicit number, so
    /// reordering the lines changes no value, but a new member needs its own unused number.
    /// </summary>
    public enum AdsRewardType{
        REVIVE = 0,
        DOUBLECOIN = 1,
        COIN500 = 2,
        Gem5 = 3,
        Gem10 = 4,
        Gem100 = 5,
        Gem500 = 6,
        Gem1000 = 7,
        KnightsRefresh = 8,
        GoodsRefresh = 9,
        RandomEquip = 10,
        FreeCoin = 11,
        UpgadeEquip = 12,
        FLOOR = 13
    }

    /// <summary>
    /// Sounds SLSoundManager.PlayButtonSound plays by number: OtherSubBtn is the reward reveal's,
    /// as 7 is where the other reveals pass the number.
    /// </summary>
    public static class ButtonClickSoundType
    {
        public const int OtherSubBtn = 7;
    }

    public static string CURR_VERSION_CODE = "20180913";

    public static int targetGemRatio = 10;//目标金币钻石转化比例
    public static int achieveGemRatio = 2;//额外收获转化比例
    public static string testZYAccount = "G:1000000000";

    /// <summary>
    /// Building kinds are numbered 0 to 9 in the order they are listed.
    /// </summary>
    public enum BuildingType
    {
        Wall = 0,//城墙
        Garden = 1,//院落
        CongressHall = 2,//议会大厅
        KnightResidence = 3,//骑士公馆
        KnightRestaurant = 4,//骑士餐厅
        Altar = 5,//祭坛
        Stable = 6,//马厩
        UtilityRoom = 7,//杂物室
        MageHall = 8,//魔法大厅
        Theater = 9//实战演练
    }
    //骑士类型
    public enum CareerType
    {
        Soldier = 0,//士兵
        Mage  = 1,//魔法师
        Priest  = 2,//牧师
        Archer  = 3,//弓箭手
        Paladin  = 4,//圣骑士
        Thief  = 5,//盗贼
        Tramp = 6,//流浪汉
        Elf = 7,//精灵
        Angel = 8,//天使
        NONE  = 9,//所有的限制都无效，成为通用任务替代品，圣杯和时间用,任务
        // Older names of career 0, whose skills are Taunt, Block and Slash.
        Warrior = Soldier,
        Knight = Soldier
    }
    //伤害类型
    public enum HpAddType
    {
        None,//无
        AddHp//恢复
    }
    public enum MpAddType
    {
        None,//无
        AddMp//恢复
    }
    //状态类型
    public enum SleepType
    {
        None,//无状态
        Sleep,//沉睡状态
        // Older names of None: awake.
        NoSleep = None,
        NormalSleepState = None
    }
    public enum RageType
    {
        None,//无状态
        Rage//激怒状态
    }
    public enum TauntType
    {
        None,//无状态
        Taunt//嘲讽状态
    }
    public enum BlindType
    {
        None,//无状态
        Blind//失明状态
    }
    public enum HealthType
    {
        Normal,//健康
        Poisoning//中毒
    }
    public enum HideType
    {
        None,//无状态
        Hide//隐身
    }
    /// <summary>
    /// The three defense levels take None = 0, Defense = 1 and SuperDefense = 2 in listed order.
    /// </summary>
    public enum DefenseType
    {
        None,//无状态
        Defense,//防御
        SuperDefense,//超级防御
        NonDefense = None
        
    }
    //职业动画类型
    public enum CharacterAnimType
    {
        Soldier = 0,//士兵
        Mage  = 1,//魔法师
        Priest  = 2,//牧师
        Archer  = 3,//弓箭手
        Paladin  = 4,//圣骑士
        Thief  = 5,//盗贼
        Tramp = 6,//流浪汉
        Elf = 7,//精灵
        Angel = 8,//天使
        Enemy = 9,//敌人
        Knight = Soldier
    }
    //物品类型
    public enum BagItemsType
    {
        Equip = 0,//装备
        Armor = 1,//护甲
        Handheld = 2,//手持武器
        Sword = 3,//剑
        Shield = 4,//盾
        Stone = 5,//魔晶石
        Prop = 6,//道具
        Material = 7//材料
    }
    //物品类型
    public enum EquipType
    {
        Armor = 0,//护甲
        Handheld = 1,//手持武器
        Stone = 2,//魔晶石

    }
    /// <summary>
    /// The hero card takes kind 0 here, so Armor, Sword, Shield and Stone each sit one higher than
    /// in StoreEquipType.
    /// </summary>
    public enum ItemsType{
        Hero = 0,//卡牌,骑士
        Armor = 1,//护甲
        Sword = 2,//剑
        Shield = 3,//盾
        Stone = 4,//魔晶石
    }
    //手持武器类型
    public enum HandheldType{
        Sword = 0,//剑
        Knife = 1,//匕首
        Wand = 2,//法杖
        Bow = 3,//弓
        Gun = 4,//枪
        Shield = 5,//盾
        MagicBall = 6,//魔球
        UnEquiped = 7//未装备
    }
    //护甲类型
    public enum ArmorType{
        LightArmor = 0,//轻甲
        HeavyArmor = 1,//重铠
        LeatherArmor = 2//皮甲
    }
    //魔晶石类型
    public enum StoneType{
        Stone1 = 0,
        Stone2 = 1,
        Stone3 = 2
    }
    //状态
    public enum StateType{
        Idle = 0,//待机
        Action = 1,//行动中
        Hurt = 2 ,//受伤
        Die = 3//死亡
    }
    //职业类型
    public enum HeroType{
        Mage = 0,//法师
        Soldier = 1,//战士
        Thief = 2,//盗贼
        Healer = 3,//神官
        Knight = 4//骑士
    }
    //矿类型
    public enum MineType
    {
        WoodMine = 0,
        StoneMine = 1,
        CopperMine = 2
    }
    public enum JobsType
    {
        JobsType1 = 0,
        JobsType2 = 1,
        JobsType3 = 2,
        JobsType4 = 3,
        JobsType5 = 4,
        JobsType6 = 5
    }
    //礼包类型
    public enum NovinceGiftType
    {
        NovinceGiftType1 = 0,
        NovinceGiftType2 = 1,
        NovinceGiftType3 = 2
    }
   
    public enum InterstitialAdsType
    {
        BackToHomeScene,//广告插屏类型
    }
    public enum BannerAdsType
    {
        BackToHomeScene,
    }
    /// <summary>
    /// These values say what a knight list is opened for, from 0 to 10. All = 4 sits in the middle
    /// of the list, not at its end.
    /// </summary>
    public enum KnightSelectType
    {
        Battle = 0,
        Dispatch = 1,
        Mission = 2,
        Recruit  = 3,
        All = 4,
        UsePotion = 5,
        Train =6,
        TrainConsume = 7,
        StarUp = 8,
        Wake = 9,
        Replace = 10,
        // Not opened for any of the above: the hero select panel.
        None = 11
    }

    /// <summary>
    /// A hero's GDE state: 1 while it is in the battle team.
    /// </summary>
    public enum KnightState
    {
        InBattle = 1
    }

    public enum KnightStatusType
    {
        Idle = 0,
        Battle = 1
    }

    public enum StoreEquipType
    {
        Armor = 0,//护甲
        Sword = 1,//剑
        Shield = 2,//盾
        Stone = 3,//魔晶石
    }

    /// <summary>
    /// UnlockItemType and ForgeType share the same numbers for Stone, Potion and Material, but swap
    /// Armor and Handheld. Here Handheld is 0 and Armor is 1, while ForgeType and BonusType give
    /// Armor 0 and Handheld 1.
    /// </summary>
    public enum UnlockItemType
    {
        Handheld = 0,
        Armor = 1,
        Stone = 2,
        Potion = 3,
        Material = 4
    }

    //遭遇战奖励类型
    public enum BonusType
    {
        Armor = 0,//护甲
        Handheld = 1,//剑
        Stone = 2,//魔晶石
        Gold = 3,//金币
        Potion = 4,//药水
        Gem = 5,//钻石
        SpeedX5 = 6//增加5倍速度
    }
    //出售类型
    public enum SignUpType
    {
        Gold = 0,//金币
        Gem = 1,//钻石
        Knight = 2,//骑士
        ElfStone = 3,//精灵魔晶
    }
    //锻造-物品类型
    public enum ForgeType
    {
        Armor = 0,//护甲
        Handheld = 1,//剑
        Stone = 2,//魔晶石
        Potion = 3,//药水
        Material = 4,//材料
        Gem = 5,//钻石
        WakeStone = 6//唤醒石
    }
    // NPC状态
    public enum NPCState
    {
        Idle,//闲置，解锁机会
        MissionCanDispatch,//任务等派遣
        MissionDispatched,//任务派遣中
        MissionDone//任务结束等领取
    } 
    //模型类型
    public enum CharacterModelType{
        CharacterModelType1 = 0,
        CharacterModelType2 = 1,
        CharacterModelType3 = 2,
        CharacterModelType4 = 3,
        CharacterModelType5 = 4,
        CharacterModelType6 = 5,
        CharacterModelType7 = 6,
        CharacterModelType8 = 7,
        CharacterModelType9 = 8,
        CharacterModelType10 = 9,
        CharacterModelType11 = 10,
        CharacterModelType12 = 11,
        CharacterModelType13 = 12,
        CharacterModelType14 = 13,
        CharacterModelType15 = 14,
        CharacterModelType16 = 15,
        CharacterModelType17 = 16,
        CharacterModelType18 = 17,
        CharacterModelType19 = 18,
        CharacterModelType20 = 19,
        CharacterModelType21 = 20,
        CharacterModelType22 = 21
    }

    public enum ShareType
    {
        ALL = 0,
        WeiBo = 1,
        WechatMoments = 2
    }
    //骑士模型类型
    public enum CharacterType{
        Hero = 0,
        Enemy = 1,
        hero = Hero
    }
    //征途品级类型
    public enum GameType{
        Normal = 0,
        Hut = 1,
        Mountain = 2,
        // Older name of Normal: the tower's endless floors.
        Endless = Normal
    }


}
