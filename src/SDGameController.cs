/*
 * Runs one battle scene. On start it registers pooled effect prefabs, places the player's heroes
 * and shows the level-start banner and background. After a delay it spawns the level's enemies and
 * hands control to the battle manager. Enemy lineups are drawn as a weighted pool from the "enemy"
 * CSV, and every tenth level spawns a single boss instead. The current level, game type, starting
 * gold and several gameplay flags live on the shared SDGameManager, which this controller reads
 * and writes; result, revive, bonus and event panels are opened from here, and closing the bonus
 * or event panel moves the battle manager on to its next battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Colorful;

/// <summary>
/// this script is to used to control the gameplay logic
/// </summary>
public class SDGameController : MonoBehaviour
{
    //singleton pattern
    public static SDGameController Instance;
    /// <summary>
    /// Supplies the remaining hero and enemy lists read by checkHeroesStatus, and receives the
    /// BattleInit and NextBattle calls from the level and panel flows.
    /// </summary>
    public SDBattleManager _battleManager;

    //Official ui position
    public Transform[] HeroPositions, HeroEmptyEffect, EnemyPositions, EnemyPosBgEffect;

    //Prefab references
    public Transform heroPrefab, enemyPrefab, bossPrefab;
    /// <summary>
    /// Spawned heroes and enemies are parented here; setCurrentLevel destroys every child of
    /// enemyParent before it spawns a new lineup.
    /// </summary>
    public Transform heroParent, enemyParent;
    public Text levelText;
    public Transform introPanel, gameSuccessLayer, gameSuccessHutLayer, gameFailLayer, gameFailHutLayer, gameReviveLayer,
            gameBonusLayer, gameEventLayer;
    /// Enemy/boss hp bar
    public LevelBarManager _levelBarManager;
    public CameraShake _cameraShake;
    public Image whiteEffectImage;
    public FastVignette fastVignette;
    //Level start anim var
    public Animation levelStartAnim;
    public Text levelStarttext;
    public Transform nextLevelLayer;
    public Image imgBlack;
    public Image backgroundImg;
    /// <summary>
    /// Indexed by setupBackgroundImg: entries 0 to 9 cycle with the level, 10 is used for Hut and
    /// 11 for Mountain, so the array needs twelve entries when those modes run.
    /// </summary>
    public Sprite[] backgroundSps;
    /// <summary>
    /// Indexed in step with backgroundSps; showParticle turns every entry off and then turns only
    /// the chosen one back on.
    /// </summary>
    public Transform[] backgroundParticles;
    public Transform autoBattleHint, badgeHint;

    private void Awake()
    {
        // Static access point for other scripts; the most recently awoken controller replaces any
        // earlier one.
        Instance = this;//Load Instance

        // The first-run key is stored before the panel opens, so the intro panel appears at most
        // once per saved profile.
        if (PlayerPrefs.GetInt("Intro_Help", 0) == 0) //Not played before
        {
            PlayerPrefs.SetInt("Intro_Help", 1);
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(introPanel);
        }
        //New music
        PersistentSingleton<SDGameManager>.Instance.audioManager.
                    ChangeMusicTo("musicGameScene" + Random.Range(1, 4));
    }

    //Put prefab effect in gameobject pool 
    public void registerGameObjectPoolEffects()
    {
        #region Set Effects
        //Normal
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectNormalAttack, 5);
        // Each registration pairs an SLEffectManager prefab with a preload count: hit and status
        // effects get 5 copies, skill effects get 3.
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLightning, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectCriticalAttack, 5);
        //Buffs
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectHeal, 5);
        //Debuffs
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectSleep, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBlind, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectPoison, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBurn, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectHurt, 5);
        //Skills
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectStorm, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBless, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectPurify, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectAOEArrow, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectFireArrow, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBlock, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectShield, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectHide, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectRevive, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectProtect, 3);

        // The Local variants are registered separately from the full skill effects, with 3 copies
        // each.
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalHeal, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalAddMp, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalBlock, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalShield, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalHide, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalTaunt, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalBless, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalLightning, 3);

        #endregion
    }


    //Setup hero and create points
    public void setupHeroes()
    {
        //Set up with default hero ids
        List<int> heroIdList = PersistentSingleton<SDDataManager>.Instance.GetHeroTeam();

        // The slot counter advances only when a hero is placed, so empty team entries (id 0) leave
        // no gaps. A team of [0, 7, 0, 9] puts hero 7 in slot 0 and hero 9 in slot 1, and
        // HeroPositions needs at least as many entries as there are nonzero ids.
        int currHeroPosition = 0;
        for (int i = 0; i < heroIdList.Count; i++)
        {
            if (heroIdList[i] != 0)
            {  //Hero position
                // The new hero is parented and its scale reset to one, so its layout comes from
                // heroParent and the chosen slot rather than from the prefab.
                Transform tempHero = (Transform)Object.Instantiate(heroPrefab);
                tempHero.parent = heroParent;
                tempHero.localScale = Vector3.one;
                tempHero.name = "HERO" + heroIdList[i];
                tempHero.localPosition = HeroPositions[currHeroPosition++].localPosition;

                //Add the controller part
                SDBattleUnit _SDBattleUnit = tempHero.GetComponent<SDBattleUnit>();
                // initHeroController must run before getUnitLEVEL below, because the level is read
                // from the unit that was just initialised with this id.
                _SDBattleUnit.initHeroController(heroIdList[i]);

                // Only a unit level of exactly 5 lights the background, and every other value
                // hides it, so the prefab's default state does not matter.
                if (_SDBattleUnit.getUnitLEVEL() == 5)
                { // Hint for hero of level 5
                    _SDBattleUnit.lightBg.gameObject.SetActive(true);
                }
                else
                {
                    _SDBattleUnit.lightBg.gameObject.SetActive(false);
                }
            }
        }
    }

    //Check if show enemy hp bar or show enemy attri
    public void checkHeroesStatus()
    {

        //Check if show enemy attri
        PersistentSingleton<SDGameManager>.Instance.showEnemyState = false;
        // Each global flag is cleared first and set again only if a remaining hero carries the
        // matching ability. A flag therefore drops once the last such hero leaves
        // remainingHeroUnits.
        foreach (SDBattleUnit heroUnit in _battleManager.remainingHeroUnits)
        {
            if (heroUnit.showEnemyBlood)
            {
                PersistentSingleton<SDGameManager>.Instance.showEnemyState = true;
                break;
            }
        }

        //Check if show enemy hp bar
        foreach (SDBattleUnit enemyunit in _battleManager.remainingEnermyUnits)
        {
            // Enemies without an hp controller are skipped. This loop runs after showEnemyState
            // has been recomputed above.
            if (enemyunit._hpController != null)
            { //show hp status
                enemyunit._hpController.checkIfShowHpStatus();
            }
        }

        //Check if open all bonus
        PersistentSingleton<SDGameManager>.Instance.openAllBonus = false;
        foreach (SDBattleUnit heroUnit in _battleManager.remainingHeroUnits)
        {
            if (heroUnit.openAllBonus)
            {
                PersistentSingleton<SDGameManager>.Instance.openAllBonus = true;
                break;
            }
        }

        //Check if alway good event
        PersistentSingleton<SDGameManager>.Instance.alwaysGoodEvent = false;
        foreach (SDBattleUnit heroUnit in _battleManager.remainingHeroUnits)
        {
            if (heroUnit.alwaysGoodEvent)
            {
                PersistentSingleton<SDGameManager>.Instance.alwaysGoodEvent = true;
                break;
            }
        }
    }


    //Set Level text
    public void setCurrentLevel()
    {
        // For level 7 this builds "7" followed by the translated floor suffix; Hut and Mountain
        // modes then prefix their translated area name and a space.
        levelText.text = PersistentSingleton<SDGameManager>.Instance.currentLevel + SDGameManager.T("F");
        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut)
        {
            levelText.text = SDGameManager.T("SMALL_HOUSE") + " " + levelText.text;
        }
        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain)
        {
            levelText.text = SDGameManager.T("MOUNTAIN_BACK") + " " + levelText.text;
        }

        // The steps run in this order: level bar animation, removal of the old enemies, spawning
        // of the new lineup, then battle start after a one-second delay in IEBattleStart.
        _levelBarManager.setUpLevelAnim();

        //Clear ememies
        foreach (Transform enemy in enemyParent)
        {
            // Destroy is deferred to the end of the frame, so the old enemies still sit under
            // enemyParent while setupEnemies adds the new ones in this same call.
            Destroy(enemy.gameObject);
        }
        //Setup new enemies
        setupEnemies(PersistentSingleton<SDGameManager>.Instance.currentLevel);

        //Battle Start
        StartCoroutine(IEBattleStart());

    }

    //Start battle
    public IEnumerator IEBattleStart()
    {
        // The one-second wait outlasts the 0.2 s enemy born delay, so the spawned enemies are
        // visible before BattleInit runs.
        yield return new WaitForSeconds(1f);
        _battleManager.BattleInit();
        //Check skip rules
        checkAutoBattleHint();
        checkBadgeHint();
    }

    public void checkAutoBattleHint()
    {
        // The hint shows while the stored flag is 0 and the player has passed level 5 or higher.
        // This method never writes the flag, so by itself it does not stop the hint from
        // reappearing each battle.
        if (PlayerPrefs.GetInt("autoBattleHint", 0) == 0 && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 5)
        {
            autoBattleHint.gameObject.SetActive(true);
        }
        else
        {
            autoBattleHint.gameObject.SetActive(false);
        }
    }

    public void checkBadgeHint()
    {
        // One-time hint: on level 50 with the flag unset, it stores the flag and then shows. Later
        // calls, including a replay of level 50, keep it hidden.
        if (PlayerPrefs.GetInt("badgeHint", 0) == 0 && PersistentSingleton<SDGameManager>.Instance.currentLevel == 50)
        {
            PlayerPrefs.SetInt("badgeHint", 1);
            badgeHint.gameObject.SetActive(true);
        }
        else
        {
            badgeHint.gameObject.SetActive(false);
        }
    }

    //Setup enemies
    public void setupEnemies(int currLevel)
    {
        // Every tenth level (10, 20, 100, 110 and so on) goes to setupBoss, so the branch below
        // only sees levels whose last digit is 1 to 9.
        if (currLevel % 10 == 0)
        {
            setupBoss(currLevel);
        }
        else
        {

        int worldNum = currLevel / 100;
        // Levels wrap per hundred before they are matched against the CSV ranges, so level 123 is
        // matched as 23.
        currLevel = currLevel % 100;

        //Init enemy pool
        List<int> enemyIdPool = new List<int>();
        List<Dictionary<string, string>> enemyTxt = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("enemy");
        for (int j = 0; j < enemyTxt.Count; j++)
        {  //Check if enemy id match level
            Dictionary<string, string> enemyDict = enemyTxt[j];
            int minAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["minAppearLevel"]);
            int maxAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["maxAppearLevel"]);
            // Only non-boss rows whose minAppearLevel to maxAppearLevel range covers the wrapped
            // level enter the pool; both ends of the range are inclusive.
            if (currLevel >= minAppearLevel && currLevel <= maxAppearLevel && (enemyDict["class"] != "BOSS"))
            {  //Id match
                int enemyId = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["id"]);
                int weight = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["appearWeight"]);
                // Each id is added appearWeight times, so its pick chance is its weight over the
                // pool size: weights 3 and 1 give 75% and 25%. A weight of 0 or less adds nothing.
                for (int j2 = 0; j2 < weight; j2++)
                {  //Add corresponding weight
                    enemyIdPool.Add(enemyId);
                }
            }
        }

        //Set up every level with 1 to 5 enemies
        int randomEnemyNum = 0; //Default 0 
        // The count depends on the last digit. Digits 1 and 2 give one enemy, 3 to 5 give 2 to 4,
        // and 6 to 9 give 3 to 6, because Random.Range with ints excludes its upper bound. Level
        // 123 ends in 3, so it gets 2 to 4 enemies.
        if (currLevel % 10 <= 2)
        { //Level 1, 2
            randomEnemyNum = 1;
        }
        else if (currLevel % 10 <= 5)
        {   //Level 3,4,5
            randomEnemyNum = Random.Range(2, 5); //2-4
        }
        else if (currLevel % 10 <= 9)
        {   //Level 6,7,8,9
            randomEnemyNum = Random.Range(3, 7); //3-6
        }

        // Reseeding changes Unity's global random state, which every other caller of Random
        // shares.
        Random.InitState((int)System.DateTime.Now.Ticks + 1); // 每次随机数不一样
        // Slots beyond randomEnemyNum stay 0 without touching the pool. Slots within the count
        // pick any pool index, so the pool must be non-empty for these levels. Only five slots
        // exist, so a count of 6 still fills at most five.
        int enemyId1 = randomEnemyNum < 1 ? 0 : enemyIdPool[Random.Range(0, enemyIdPool.Count)];
        Random.InitState((int)System.DateTime.Now.Ticks + 2);
        int enemyId2 = randomEnemyNum < 2 ? 0 : enemyIdPool[Random.Range(0, enemyIdPool.Count)];
        Random.InitState((int)System.DateTime.Now.Ticks + 3);
        int enemyId3 = randomEnemyNum < 3 ? 0 : enemyIdPool[Random.Range(0, enemyIdPool.Count)];
        Random.InitState((int)System.DateTime.Now.Ticks + 4);
        int enemyId4 = randomEnemyNum < 4 ? 0 : enemyIdPool[Random.Range(0, enemyIdPool.Count)];
        Random.InitState((int)System.DateTime.Now.Ticks + 5);
        int enemyId5 = randomEnemyNum < 5 ? 0 : enemyIdPool[Random.Range(0, enemyIdPool.Count)];

        setupEnemyBgEffect();
        // Id 0 marks an empty slot; each nonzero pick goes to the enemy position with the same
        // index, 0 to 4.
        if (enemyId1 != 0)
        {
            addEnemy(enemyId1, 0);
        }
        if (enemyId2 != 0)
        {
            addEnemy(enemyId2, 1);
        }
        if (enemyId3 != 0)
        {
            addEnemy(enemyId3, 2);
        }
       
        if (enemyId4 != 0)
        {
            addEnemy(enemyId4, 3);
        }
       
        if (enemyId5 != 0)
        {
            addEnemy(enemyId5, 4);
        }
        }
    }

    //Setup enemy background light
    public void setupEnemyBgEffect()
    {
    }

    public void setupBoss(int currLevel)
    {
        int worldNum = currLevel / 100; // 第几世界
        currLevel = currLevel % 100; // 设置boss(除了1w层)都处在 1-100 之间 
        // Boss levels also wrap per hundred, but a multiple of 100 becomes 100 rather than 0 so it
        // can match a CSV range: level 200 is matched as 100 and level 150 as 50.
        if (currLevel == 0)
        {
            currLevel = 100;
        }

        //Init enemy pool
        List<int> enemyIdPool = new List<int>();
        List<Dictionary<string, string>> enemyTxt = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("enemy");
        for (int j = 0; j < enemyTxt.Count; j++)
        {  //Check if enemy id match level
            Dictionary<string, string> enemyDict = enemyTxt[j];
            int minAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["minAppearLevel"]);
            int maxAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["maxAppearLevel"]);
            // This mirrors the normal pool but keeps only BOSS rows, with the same inclusive range
            // test and the same appearWeight duplication.
            if ((enemyDict["class"] == "BOSS") && currLevel >= minAppearLevel && currLevel <= maxAppearLevel)
            {  //Id match
                int enemyId = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["id"]);
                int weight = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyDict["appearWeight"]);
                for (int j2 = 0; j2 < weight; j2++)
                {  //Add corresponding weight
                    enemyIdPool.Add(enemyId);
                }
            }
        }

        setupEnemyBgEffect();
        // This is a single weighted pick. It needs at least one BOSS row with positive weight
        // whose range covers the wrapped level.
        int enemyId1 = enemyIdPool[Random.Range(0, enemyIdPool.Count)];

        // The boss only ever takes slot 0 and uses the boss prefab instead of the enemy prefab.
        addEnemy(enemyId1, 0, true); //Add Boss
                                     //BGM
        PersistentSingleton<SDGameManager>.Instance.audioManager.playBossCominEffect();
    }

    //Add enemy
    public void addEnemy(int enemyId, int index, bool isBoss = false)
    {
        //Set Bg effect active
        EnemyPosBgEffect[index].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);

        Transform tempEnemy;
        if (isBoss)
        {
            tempEnemy = (Transform)Object.Instantiate(bossPrefab);
        }
        else
        {
            tempEnemy = (Transform)Object.Instantiate(enemyPrefab);
        }

        // The enemy spawns at zero scale and inactive, so it stays hidden until
        // IEShowEnemyBornAnim restores its scale and activates it 0.2 s later.
        tempEnemy.localScale = Vector3.zero;
        tempEnemy.gameObject.SetActive(false);
        tempEnemy.parent = enemyParent;
        // The name encodes the id and the slot: enemy 12 at slot 3 becomes "ENEMY12POS3".
        tempEnemy.name = "ENEMY" + enemyId + "POS" + index;
        tempEnemy.localPosition = EnemyPositions[index].localPosition;

        //Add the controller part
        SDBattleUnit _SDBattleUnit = tempEnemy.GetComponent<SDBattleUnit>();
        // initEnemyController runs while the object is still inactive.
        _SDBattleUnit.initEnemyController(enemyId);

        StartCoroutine(IEShowEnemyBornAnim(tempEnemy));
    }

    public IEnumerator IEShowEnemyBornAnim(Transform s)
    {
        yield return new WaitForSeconds(0.2f);
        s.localScale = Vector3.one;
        s.gameObject.SetActive(true);
    }

    /// Game Success
    public void gameSuccess()
    {
        // The finished flag is set in every mode. Only Endless, Hut and Mountain open a result
        // panel here; any other game type shows nothing.
        PersistentSingleton<SDGameManager>.Instance.isGameFinished = true;

        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Endless)
        {
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameSuccessLayer);
            SDGameSuccess _gameSuccessLayer = gameSuccessLayer.gameObject.GetComponent<SDGameSuccess>();
            // The amount passed is the coin balance minus gameStartGoldNum, which is the gold
            // earned this run: 1500 coins now against 1200 at the start passes 300.
            _gameSuccessLayer.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() -
                PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);
        }
        else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut ||
                 PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain)
        {
            // Hut and Mountain share one result layer and the same gold-earned amount.
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameSuccessHutLayer);
            SDGameSuccess _gameSuccessLayer = gameSuccessHutLayer.gameObject.GetComponent<SDGameSuccess>();
            _gameSuccessLayer.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() -
                PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);
        }

    }

    /// Game failed
    public void gameFail()
    {
        //Set game finished
        PersistentSingleton<SDGameManager>.Instance.isGameFinished = true;

        //Check revive (Only work in adventure)
        bool isCanRevive = true;
        //Check revive times
        if (PlayerPrefs.GetInt("tut_start_game", 0) == 1 &&
                        PersistentSingleton<SDGameManager>.Instance.currentLevel > 5 &&
                        PersistentSingleton<SDGameManager>.Instance.canRevive &&
                        isCanRevive != false &&
                        PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Endless)
        {
            // A revive is offered only in Endless mode, and only when the start tutorial flag
            // equals 1, the current level is above 5 and canRevive is still true.
            // playLevelStartAnim sets canRevive back to true at each level.
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameReviveLayer);
            gameReviveLayer.GetComponent<RTGameRevive>().initGameRevive();
        }
        else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Endless)
        {
            // Endless mode without a revive shows the fail layer, which reuses SDGameSuccess with
            // the same gold-earned amount.
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameFailLayer);
            SDGameSuccess _gameSuccessLayer = gameFailLayer.gameObject.GetComponent<SDGameSuccess>();
            _gameSuccessLayer.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() -
                PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);

        }
        else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut ||
                 PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain)
        {
            // Hut and Mountain failures use their own shared fail layer and pass the same
            // difference.
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameFailHutLayer);
            SDGameSuccess _gameSuccessLayer = gameFailHutLayer.gameObject.GetComponent<SDGameSuccess>();
            _gameSuccessLayer.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() -
                PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);
        }
    }

    //Reset revive times on a new day
    public void checkLastReviveTime()
    {
        // Days are compared as yyyyMMdd strings. When they differ, the revive counter is zeroed
        // and today's key is stored, so the reset happens at most once per day.
        string lastReviveTime = PlayerPrefs.GetString("lastReviveTime", "19700101");
        string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        if (lastReviveTime != currTime)
        {
            PlayerPrefs.SetInt("reviveTimes", 0);
            PlayerPrefs.SetString("lastReviveTime", currTime);
        }
    }

    public void showBonusLayer()
    {
        StartCoroutine(IEShowBonusLayer());
    }

    public IEnumerator IEShowBonusLayer()
    {
        // After a one-second delay the layer is scaled to 0.75 and its bonuses are built.
        // InitAllBonus runs before the fade-in, so the panel appears already filled.
        yield return new WaitForSeconds(1f);
        gameBonusLayer.localScale = new Vector3(0.75f, 0.75f, 1f);
        SDBonus bonus = gameBonusLayer.GetComponent<SDBonus>();
        bonus.InitAllBonus();

        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameBonusLayer);
    }

    /// <summary>
    /// Maps a bonus keyword to its type. "gem" yields Potion, and any unknown or null string falls
    /// back to Gold.
    /// </summary>
    public SDConstants.BonusType getBonusType(string s)
    {
        if (s == "gold")
        {
            return SDConstants.BonusType.Gold;
        }
        else if (s == "armor")
        {
            return SDConstants.BonusType.Armor;
        }
        else if (s == "handheld")
        {
            return SDConstants.BonusType.Handheld;
        }
        else if (s == "gem")
        {
            return SDConstants.BonusType.Potion;
        }
        else if (s == "stone")
        {
            return SDConstants.BonusType.Stone;
        }
        return SDConstants.BonusType.Gold;
    }

    public void hideBonusLayer()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(gameBonusLayer);
        // The game is unpaused before NextBattle is called, so the next battle starts while the
        // game is running.
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        _battleManager.NextBattle();
    }

    public void showEventLayer()
    {
        SDRandomEvent randomEvent = gameEventLayer.GetComponent<SDRandomEvent>();
        // The event content is built before the layer becomes visible.
        randomEvent.InitEvent();
        gameEventLayer.gameObject.SetActive(true);
    }

    public void hideEventLayer()
    {
        gameEventLayer.gameObject.SetActive(false);
        // Hiding the event layer goes straight on to the next battle; unlike hideBonusLayer, it
        // does not touch isGamePaused.
        _battleManager.NextBattle();
    }

    public void showWhiteFadeOutEffect()
    {
        StartCoroutine(IEShowWhiteFadeOutEffect());
    }


    public IEnumerator IEShowWhiteFadeOutEffect()
    {
        // The colour resets to opaque white on each call, because the previous run's fade left
        // alpha at 0.
        whiteEffectImage.color = Color.white;
        whiteEffectImage.gameObject.SetActive(true);
        whiteEffectImage.DOFade(0, 0.5f);
        // The wait equals the tween length, so the image is disabled once it is fully transparent.
        yield return new WaitForSeconds(0.5f);
        whiteEffectImage.gameObject.SetActive(false);
    }

    public void playLevelStartAnim()
    {
        int currLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        // Each level resets two things before the banner shows: the game is unpaused and revive is
        // allowed again.
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        PersistentSingleton<SDGameManager>.Instance.canRevive = true;
        // Levels below 10 get a leading zero: level 7 reads "07" plus the floor suffix, while
        // level 12 reads "12". The Hut and Mountain prefixes below follow the same rule as in
        // setCurrentLevel.
        levelStarttext.text = (currLevel < 10 ? "0" : "") + currLevel + SDGameManager.T("F");

        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut)
        {
            levelStarttext.text = SDGameManager.T("SMALL_HOUSE") + " " + levelStarttext.text;
        }
        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain)
        {
            levelStarttext.text = SDGameManager.T("MOUNTAIN_BACK") + " " + levelStarttext.text;
        }

        ShowStartAnimation();
        setupBackgroundImg();
    }

    public void ShowStartAnimation()
    {
        levelStartAnim.gameObject.SetActive(true);

    }

    public void playNextLevelAnim()
    {
        setupBackgroundImg();

        // The background is switched first, then the overlay is made opaque black, so the change
        // is hidden behind it as the fade begins.
        nextLevelLayer.gameObject.SetActive(true);
        imgBlack.gameObject.SetActive(true);
        imgBlack.color = Color.black;
        StartCoroutine(IEPlayNextLevelAnim());
    }
    public void setupBackgroundImg()
    {
        int currLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        // Ten levels share one background, and the set cycles every hundred levels: levels 1 to 10
        // give 0, 11 to 20 give 1, 91 to 100 give 9, and 101 gives 0 again. Hut and Mountain
        // override this with 10 and 11.
        int backgroundIndex = ((currLevel - 1) / 10) % 10;
        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut)
        {
            backgroundIndex = 10;
        }
        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain)
        {
            backgroundIndex = 11;
        }
        backgroundImg.sprite = backgroundSps[backgroundIndex];
        showParticle(backgroundIndex);

    }

    public void showParticle(int index)
    {
        foreach (Transform tf in backgroundParticles)
        {
            tf.gameObject.SetActive(false);
        }
        // The index must fall within backgroundParticles. Every other entry was just disabled, so
        // one particle set plays at a time.
        backgroundParticles[index].gameObject.SetActive(true);
        backgroundParticles[index].GetComponent<ParticleSystem>().Play();
    }

    public IEnumerator IEPlayNextLevelAnim()
    {
        // The black overlay starts opaque, as set in playNextLevelAnim, then steps to 0.7, 0.5 and
        // 0, taking 0.3 s for each step. The layer is hidden as the last fade starts, not after it
        // ends.
        float animTime = 0.3f;
        imgBlack.DOFade(0.7f, animTime);
        yield return new WaitForSeconds(animTime);
        imgBlack.DOFade(0.5f, animTime);
        yield return new WaitForSeconds(animTime);
        imgBlack.DOFade(0, animTime);
        nextLevelLayer.gameObject.SetActive(false);
    }



    void Start()
    {
        // The order matters: effect pools and heroes exist before the banner shows. IEStartGame
        // then waits three seconds before setCurrentLevel spawns enemies, and with IEBattleStart's
        // one second, BattleInit runs about four seconds after Start.
        registerGameObjectPoolEffects();
        setupHeroes();
        playLevelStartAnim();

        StartCoroutine(IEStartGame());
    }

    public IEnumerator IEStartGame()
    {
        yield return new WaitForSeconds(3f);
        setCurrentLevel();
    }

    public void showSkillCameraEffect()
    {
        // A skill turns on the vignette and shakes the camera. hideSkillCameraEffect only turns
        // the vignette off and leaves the shake to CameraShake.
        fastVignette.enabled = true;
        _cameraShake.shake();
    }

    public void hideSkillCameraEffect()
    {
        fastVignette.enabled = false;
    }

}
