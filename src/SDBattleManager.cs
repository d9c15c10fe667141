/*
 * Runs a turn-based battle between hero and enemy units. BattleInit collects the tagged units into
 * lists, sorts them by speed and hands them to the action bar. NextActionUnit rotates the front
 * unit of allUnits to the back and then either plays an automatic turn or waits for the player.
 * Update turns a mouse click into a skill target or a potion target through a 2D raycast, and
 * HandleAction starts the skill when the chosen target's tag matches the skill's.
 * currentActionUnit, currentActionPanel, currentSkill, targetUnit and targetUnitTag are shared
 * state that must all be set before HandleAction runs, and NextBattle then records progress and
 * advances the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using DG.Tweening;
using UnityEngine.EventSystems;

public class SDBattleManager : MonoBehaviour
{
    //SDBattleUnit
    public SDBattleUnit currentActionUnit;
    /// <summary>
    /// Set by a click in Update, by chooseRandomHeroToAttack or by chooseAutoBattleTarget;
    /// HandleAction compares targetUnitTag with the skill's TargetTag before anything happens.
    /// </summary>
    public SDBattleUnit targetUnit;
    //string
	public string currentActionUnitTag;
    public string targetUnitTag;

    /// <summary>
    /// The current unit's _apController; its _currentSkill is the skill that gets targeted and
    /// started.
    /// </summary>
    public SDActionPanelController currentActionPanel;
    public SDBasicSkillController currentSkill;
    public SDActionBarManager actionBarManager;
    
    //list
    public List<SDBattleUnit> allUnits; 
	/// <summary>
	/// The all* lists keep dead units so that highlighting and revive can reach them, while the
	/// remaining* lists are what the win and lose checks read.
	/// </summary>
	public List<SDBattleUnit> allHeroUnits;
    public List<SDBattleUnit> allEnermyUnits;
	public List<SDBattleUnit> remainingHeroUnits;
    public List<SDBattleUnit> remainingEnermyUnits;
    
    //bool
    public bool isWaitingPlayerAction;
    //Unity
    private Ray targetChooseRay;
    private RaycastHit targetHit;
    public Transform actionPanelPos, actionPanelHidePos;
    public LayerMask mask;
    public SDGameController gameManager;
    public SDGameUIController gameUIController;
    /// <summary>
    /// After each click this is set to half a second, and Update does nothing until it runs out, so
    /// one press cannot select twice.
    /// </summary>
    public float countDownTime;
    //UnityEngin potion
    public Transform potionButton;
    public Transform cancelButton;
    public Transform potionPanel;
    /// <summary>
    /// Tag that a clicked potion target must carry, or AUTO_TARGET_TAG to apply the potion without
    /// a click.
    /// </summary>
    public string potionTarget;
    public string potionFuncionName;
    /// <summary>
    /// Filled when a valid potion target is clicked; functions such as addHP act on it, while
    /// damageAll and poisonAll ignore it.
    /// </summary>
    public SDBattleUnit potionTargetUnit;
    public RTPotionFunctions f;
    /// <summary>
    /// Extra arguments forwarded by startUsePotion to the potion functions; both start as
    /// Number("1").
    /// </summary>
    public Number param1 = new Number("1");
    public Number param2 = new Number("1");
    public Transform skillDetailPanel;
    public Transform freeCoin;
    public Transform coinImg;
    public Transform goldTarget;
    public Transform skilCastCenterPos;
    public RTAchieveLead achieveLead;
    /*BATTLE*/
    private float WAIT_FOR_NEXT_UNIT_TIME = 0.1f;


	void Awake () 
    {   
        // The action bar is looked up among child objects, so it has to be in this object's
        // hierarchy.
        actionBarManager = this.GetComponentInChildren<SDActionBarManager>();
        // showFreeCoin schedules itself again every time it runs, so the offer comes back every
        // 120 seconds for as long as this object lives.
        Invoke("showFreeCoin", 120f);
    }
    void Update ()
    {
        if (countDownTime > 0)
        {
            // While the debounce timer is running, all input handling for this frame is skipped.
            countDownTime -= Time.deltaTime;
            return;
        }
        //isWaitingPlayerAction根据NextActionUnit赋值
        if (isWaitingPlayerAction)
        {
            //自动战斗State
            if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle)
            {
                // Auto battle was switched on during a manual wait. Clearing the flag first makes
                // this run only once, and the turn is then played the same way as NextActionUnit's
                // automatic path.
                isWaitingPlayerAction = false;
                currentActionPanel.hideActionPanel();
                potionButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(false);
                currentActionPanel.chooseASkillFromSkillGroup();
                chooseAutoBattleTarget();
                HandleAction();
            }
            else
            {
                // Potion mode takes priority over normal targeting and, unlike normal targeting,
                // is not blocked by isGamePaused.
                if (PersistentSingleton<SDGameManager>.Instance.isUsingPotion)//使用药水
                {
                    // No target is needed here; startUsePotion clears isUsingPotion at its end, so
                    // this fires once and not on every frame.
                    if (potionTarget == SDConstants.AUTO_TARGET_TAG)
                    {
                        startUsePotion(potionFuncionName);
                        cancelButton.gameObject.SetActive(false);    
                    }
                    else
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            countDownTime = 0.5f;
                            targetChooseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                            // Casts from the camera ray's x/y origin with a zero direction, so it
                            // tests the point under the cursor against colliders on the mask
                            // layers.
                            RaycastHit2D targetHit = MMDebug.RayCast(new Vector2(targetChooseRay.origin.x, targetChooseRay.origin.y), Vector2.zero, 10, mask, Color.blue, true);
                            if (targetHit)
                            {
                                GameObject tPotionTarget = targetHit.transform.gameObject;
                                // The clicked object must carry the potion's target tag and be
                                // highlighted by showPotionTarget; a click on the wrong side only
                                // plays a jump.
                                if (tPotionTarget.tag == potionTarget)//药水目标是否相符
                                {
                                    // The collider may sit on a child object, so the unit is
                                    // looked up in the parents.
                                    if (tPotionTarget.GetComponentInParent<SDBattleUnit>().isOptionTarget)
                                    {
                                        potionTargetUnit = tPotionTarget.GetComponentInParent<SDBattleUnit>();
                                        startUsePotion(potionFuncionName);
                                        cancelButton.gameObject.SetActive(false);
                                        // Removes the target highlights once the potion has been
                                        // used.
                                        hideOptionalTarget();
                                    }
                                }
                                else if( tPotionTarget.tag == SDConstants.ENERMY_TAG || tPotionTarget.tag == SDConstants.HERO_TAG ) {
                                    playJumpAnim(tPotionTarget);
                                }
                            }
                        }
                    }
                }
                else if (!PersistentSingleton<SDGameManager>.Instance.isGamePaused )
                {
                    // Normal targeting, only while the game is not paused (for example while the
                    // potion panel is open).
                    if (Input.GetMouseButtonDown(0))//正常选择目标
                    {
                        countDownTime = 0.5f;
                        targetChooseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit2D targetHit = MMDebug.RayCast(new Vector2(targetChooseRay.origin.x, targetChooseRay.origin.y), Vector2.zero, 10, mask, Color.blue, true);
                        if (targetHit)
                        {
                            GameObject targetChoose = targetHit.transform.gameObject;
                            if (targetChoose.tag == SDConstants.ENERMY_TAG || targetChoose.tag == SDConstants.HERO_TAG )
                            {
                                // Only units highlighted by showKnightSkillTarget can be chosen;
                                // other hero or enemy clicks are ignored.
                                if (targetChoose.GetComponentInParent<SDBattleUnit>().isOptionTarget)
                                {
                                    // The skill is read from the panel at click time, so whatever
                                    // skill the player picked last is the one that runs.
                                    currentSkill = currentActionPanel._currentSkill;
                                    targetUnit = targetChoose.GetComponentInParent<SDBattleUnit>();
                                    targetUnitTag = targetChoose.tag;
                                    Debug.Log("目标为："+ targetUnitTag + " name:"+targetUnit.name);
                                    playJumpAnim(targetChoose);
                                    HandleAction();
                                }
                            }

                        }
                    }
                }
            }
        }
        
	}
    /// <summary>
    /// Jumps only for a living unit that is neither highlighted nor the acting unit, as feedback
    /// for a click that selects nothing.
    /// </summary>
    public void playJumpAnim( GameObject obj ) {
        SDBattleUnit unit = obj.GetComponentInParent<SDBattleUnit>(); 
        if( unit != null && !unit.isDead && !unit.isOptionTarget && currentActionUnit != unit ) {
            StartCoroutine( IEJumpAnim( unit.unit_character_model._currentCharacterModel ) );
        }    
    }
    /// <summary>
    /// Plays the jump once, then after 0.6s switches back to the looping idle animation.
    /// </summary>
    public IEnumerator IEJumpAnim( CharacterModel model  ) {
        model.changeModelAnim( SDConstants.AnimName_JUMP, false );
        yield return new WaitForSeconds( 0.6f );
        model.changeModelAnim( SDConstants.AnimName_IDLE, true );
    }

    /// <summary>
    /// A negative index hides the panel; otherwise the panel is reset to full scale, faded in and
    /// filled with the acting unit's skill, so currentActionUnit must already be set.
    /// </summary>
    public void showSkillDetail( int skillIndex ,int mpConsume) {
        if( skillIndex >= 0) {
            skillDetailPanel.localScale = new Vector3(1, 1, 1);  
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn( skillDetailPanel );
            SDSkillDetailController skillDetailController = skillDetailPanel.GetComponent<SDSkillDetailController>();
            skillDetailController.addSkill( 0, skillIndex, string.Empty, mpConsume, currentActionUnit._heroController, currentActionUnit.getUnitID() );
        }
        else {
            hideSkillDetail();
        }
    }
    public void hideSkillDetail() {
        // Fades out only when the panel is active, so calling this while it is hidden does
        // nothing.
        if( skillDetailPanel.gameObject.activeSelf ) {
            PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut( skillDetailPanel );
        }
    }
    /// <summary>
    /// Rebuilds every list from the scene on each call, which is why reviveAllKnights can call it
    /// again after recreating the heroes.
    /// </summary>
    public void BattleInit()
    {
        //Initialize the list logic
        PersistentSingleton<SDGameManager>.Instance.isGaming = true; 

        isWaitingPlayerAction = false;
        allUnits = new List<SDBattleUnit>();
		allHeroUnits = new List<SDBattleUnit>();
        allEnermyUnits = new List<SDBattleUnit>();

        remainingHeroUnits = new List<SDBattleUnit>();
        remainingEnermyUnits = new List<SDBattleUnit>();

        // FindGameObjectsWithTag returns active objects only, so inactive units are left out of
        // the battle.
        GameObject[] tHeroUnits = GameObject.FindGameObjectsWithTag(SDConstants.HERO_TAG);
        GameObject[] tEnermyUnits = GameObject.FindGameObjectsWithTag(SDConstants.ENERMY_TAG);
        foreach (GameObject hero in tHeroUnits ) {
            // Hero tags may sit on a child object, so the unit is taken from the parents; dead
            // heroes go into allHeroUnits but not into remainingHeroUnits.
            SDBattleUnit unit = hero.GetComponentInParent<SDBattleUnit>();
            unit._battleManager = this;
			allHeroUnits.Add(unit);
            if (unit.isDead == false)
            {
                remainingHeroUnits.Add(unit);
            }
            allUnits.Add(unit);
        }
        foreach ( GameObject enermy in tEnermyUnits )
        {
            // Enemies count only when the tagged object itself carries SDBattleUnit, and each one
            // found is added to the remaining list without a death check.
            if (enermy.GetComponent<SDBattleUnit>() != null)
            {
                SDBattleUnit unit = enermy.GetComponent<SDBattleUnit>() ;
                unit._battleManager = this;
                allEnermyUnits.Add(unit);
                remainingEnermyUnits.Add(unit);
                allUnits.Add(unit);
            }
        }
        // Sorting happens before ActionInit, so the action bar receives the speed-ordered list.
        ListUnitActionOrder();
        //Initialize the ActionBarManager Logic
        actionBarManager.ActionInit(allUnits);
        //Initialize the Unit relative logic
        gameManager.checkHeroesStatus();
    }
    public void showNextActionUnit() {
        StartCoroutine( IEShowNextActionUnit() );
    }
    public IEnumerator IEShowNextActionUnit() {
        // Waits two base delays (0.2s) before the next unit's turn begins.
        yield return new WaitForSeconds(WAIT_FOR_NEXT_UNIT_TIME * 2f);
        NextActionUnit();
    }
    public IEnumerator IEStartActionBar(int currentActionLevel) {
        yield return new WaitForSeconds(WAIT_FOR_NEXT_UNIT_TIME);
        // The level is compared after the wait; if currentLevel changed meanwhile (a request for
        // level 5 while level 6 is now running), the stale request does not start the bar.
        if( currentActionLevel == PersistentSingleton<SDGameManager>.Instance.currentLevel) {
            Debug.Log("startActionBar " + currentActionLevel);
            actionBarManager.refreshAllUnitStates();
            actionBarManager.startAction();
        }
    }
    public void startActionBar( int currentActionLevel ) {
        StartCoroutine( IEStartActionBar( currentActionLevel ) );
    }
    /// <summary>
    /// Returns true and triggers BattleFail when no hero remains or when every remaining hero is
    /// dead; for example, two remaining heroes that are both isDead count as a loss.
    /// </summary>
    public bool checkGameLose()
    {
        bool isGameLost = false;
        if (remainingHeroUnits.Count == 0)
        {
            PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            isGameLost = true;
            //Show Game Lost Dialog
            BattleFail();
        }
        else
        {
            // A loss is assumed until the loop finds one living hero.
            isGameLost = true;
            foreach (SDBattleUnit hero in remainingHeroUnits)
            {
                if (hero.isDead == false)
                {
                    isGameLost = false;
                    break;
                }
            }
            
            if (isGameLost)
            {
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
                //Show Game Lost Dialog
                BattleFail();
            }
        }
        return isGameLost;
    }
    public bool checkBattleSuccess() {
        bool isBattleSuccess = false;
        // Only the count of the list is checked here; isDead is not looked at.
        if (remainingEnermyUnits.Count == 0)
        {
            isBattleSuccess = true;
        }
        return isBattleSuccess;
    }
    /// <summary>
    /// On every tenth level (10, 20, 30, ...) the game pauses and shows the bonus layer instead of
    /// going on; level 31, for example, goes straight to NextBattle.
    /// </summary>
    public void BattleSuccess() {
        //Game Success
        if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 == 0) {
            PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            gameManager.showBonusLayer();
        }
        else {
            //Game Process
            NextBattle();
        }
    }
	public void NextActionUnit()
	{ 
		// Nothing happens when either side has no units left, so the battle stops rotating turns.
		if (remainingEnermyUnits.Count == 0 )
		{
		    return;//Just return
		}
		if (remainingHeroUnits.Count == 0)
		{
		    return;//Just return
		}
        if (currentActionUnit != null) {
            // Hides the previous unit's turn marker before the next unit is picked.
            currentActionUnit.actionSign.gameObject.SetActive( false );
        }
        // Round-robin: with [A,B,C] the acting unit becomes A and the list becomes [B,C,A], so the
        // speed order repeats each round.
        currentActionUnit = allUnits[0];

        allUnits.Remove (allUnits [0]);
        allUnits.Add (currentActionUnit);

        if (currentActionUnit.isDead)
        {
            // A dead unit has already been moved to the back; the recursion goes straight on to
            // the next unit.
            NextActionUnit();
            return;
        }
        // A sleeping unit still has its states and regeneration ticked but takes no action, and no
        // panel is shown for it.
        if( currentActionUnit._currentSleepState == SDConstants.SleepType.Sleep ) {
            currentActionUnit.checkStates();
            currentActionUnit.checkHpRegenStates();
            currentActionUnit.checkMpRegenStates();
            return;
        }
		currentActionUnit.actionSign.gameObject.SetActive (true);
        currentActionPanel = currentActionUnit._apController;

        checkCurrentUnitTag();
        currentActionUnit.checkStates();
        currentActionUnit.checkHpRegenStates();
        currentActionUnit.checkMpRegenStates();
        // Checked again because the state and regeneration ticks just above may have changed
        // isDead.
        if (currentActionUnit.isDead) {
            return;
        }
        // Heroes either act automatically or wait for input; enemies always act at once.
        if (currentActionUnitTag == SDConstants.HERO_TAG)
		{
            if( PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle ) {
                currentActionPanel.chooseASkillFromSkillGroup();
                chooseAutoBattleTarget();
                HandleAction();
            }
            else {
			    currentActionPanel.showActionPanel();
                potionButton.gameObject.SetActive(true);
                cancelButton.gameObject.SetActive(false);
                isWaitingPlayerAction = true;
            }
        }
        else
        {
			// An enemy's panel is shown so that its _currentSkill is in place for
			// chooseRandomHeroToAttack.
			currentActionPanel.showActionPanel();
            chooseRandomHeroToAttack();
            HandleAction();
        }
	}
    /// <summary>
    /// Picks a random remaining hero (Random.Range with ints excludes the upper bound), but the
    /// first hero in Taunt state overrides the pick. With three heroes and a roll of 2, a taunting
    /// hero at index 0 still becomes the target.
    /// </summary>
    public void chooseRandomHeroToAttack()
    {
        currentSkill = currentActionPanel._currentSkill;
        int randomTargetIndex = Random.Range(0, remainingHeroUnits.Count);
        targetUnit = remainingHeroUnits[randomTargetIndex];
        foreach (SDBattleUnit hero in remainingHeroUnits)
        {
            if (hero._currentTauntState == SDConstants.TauntType.Taunt) {
                targetUnit = hero;
                break;
            }
        }
        targetUnitTag = SDConstants.HERO_TAG;
    }

    /// <summary>
    /// For hero-targeted skills the skill's own _autoBattleTarget is used when it is set, otherwise
    /// a random remaining hero; any other skill hits the first remaining enemy.
    /// </summary>
    public void chooseAutoBattleTarget()
    {
        currentSkill = currentActionPanel._currentSkill;
        if (currentSkill.TargetTag == SDConstants.HERO_TAG)
        {
            targetUnitTag = SDConstants.HERO_TAG;
            // SDBattleUnit is a Unity component, so this test is false for both null and destroyed
            // objects.
            if( currentSkill._autoBattleTarget ) {
                targetUnit = currentSkill._autoBattleTarget;
            }
            else {
                int randomTargetIndex = Random.Range(0, remainingHeroUnits.Count);
                targetUnit = remainingHeroUnits[randomTargetIndex];
            }
        }
        else
        {
            // The tag is set to match the branch so that HandleAction's tag check passes for the
            // chosen skill.
            targetUnitTag = SDConstants.ENERMY_TAG;
            targetUnit = remainingEnermyUnits[0];
        }

    }
    public void checkCurrentUnitTag()
    {
        // Any character type other than Hero is treated as an enemy.
        if (currentActionUnit._battleUnitType == SDConstants.CharacterType.Hero)
        {
            currentActionUnitTag = SDConstants.HERO_TAG;
        }
        else
        {
            currentActionUnitTag = SDConstants.ENERMY_TAG;
        }
    }
    /// <summary>
    /// Normal mode logs analytics and achievements, advances the stored max level, may end the run
    /// at hundred-level milestones, and otherwise moves on to the next level; Hut and Mountain
    /// modes stop at level 100.
    /// </summary>
    public void NextBattle() {
        if( PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Normal ) {
            Debug.Log("Battle success!");
            //add Analytics event
            Umeng.GA.StartLevel( string.Empty + PersistentSingleton<SDGameManager>.Instance.currentLevel );
            Umeng.Analytics.Event("level" + PersistentSingleton<SDGameManager>.Instance.currentLevel, string.Empty + PersistentSingleton<SDGameManager>.Instance.currentLevel );
            achieveLead.submitAchievement( PersistentSingleton<SDGameManager>.Instance.currentLevel );
            achieveLead.reportScore( PersistentSingleton<SDGameManager>.Instance.currentLevel );
            // The max level is raised only beyond the stored value. A new tenth level stores the
            // level plus one (20 stores 21), while other levels store themselves (23 stores 23).
            if ( PersistentSingleton<SDGameManager>.Instance.currentLevel > PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() ) {
                if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 == 0) {
                    //第10关之后解锁下个角色
                    PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel+1);
                }
                else {
                    PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel);
                }
            }
            PersistentSingleton<SDDataManager>.Instance.SetNewBestLevel( PersistentSingleton<SDGameManager>.Instance.currentLevel );
            // At each hundredth level the run can end: currentLevel is moved one past the
            // milestone and GameSuccess is called instead of loading the next level.
            if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 100 == 0) {
                if( PersistentSingleton<SDGameManager>.Instance.currentLevel == 100) {
                    // The first clear of level 100, tracked in PlayerPrefs, always ends the run;
                    // later clears end it only while GetDimension() is below 1.
                    if( PlayerPrefs.GetInt("firstTimePass100", 0) == 0 ) {
                        Debug.Log("Pass 100th level");
                        PlayerPrefs.SetInt("firstTimePass100", 1);
                        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel+1);
                        PersistentSingleton<SDGameManager>.Instance.currentLevel += 1;
                        GameSuccess();
                        return;
                    }
                    else {
                        if( PersistentSingleton<SDDataManager>.Instance.GetDimension() < 1 ) {
                            PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel+1);
                            PersistentSingleton<SDGameManager>.Instance.currentLevel += 1;
                            GameSuccess();
                            return;
                        }
                    }}
                else if( PersistentSingleton<SDGameManager>.Instance.currentLevel == ( SDConstants.chapterMaxNum * 100 ) ) { 
                    if( PlayerPrefs.GetInt("firstTimePass500", 0) == 0 ) {
                        Debug.Log("Pass 1000th level");
                        PlayerPrefs.SetInt("firstTimePass500", 1);
                        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel+1);
                        PersistentSingleton<SDGameManager>.Instance.currentLevel += 1;
                        GameSuccess();
                        return;
                    }
                    else {
                        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel+1);
                        PersistentSingleton<SDGameManager>.Instance.currentLevel += 1;
                        GameSuccess();
                        return;
                    }
                }
                else {
                    int lvl = PersistentSingleton<SDGameManager>.Instance.currentLevel;
                    if( lvl >= 500 && PlayerPrefs.GetInt("firstTimePass500", 0) == 0 ) {
                        Debug.Log("Pass 1000th level");
                        PlayerPrefs.SetInt("firstTimePass500", 1);
                    }
                    // Integer division gives the hundreds digit, so level 300 ends the run while
                    // GetDimension() is below 3.
                    if( PersistentSingleton<SDDataManager>.Instance.GetDimension() <  ( lvl / 100 ) ) {
                        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel+1);
                        PersistentSingleton<SDGameManager>.Instance.currentLevel += 1;
                        GameSuccess();
                        return;
                    }
                }
            }
            // Regular path: every remaining hero's skills are marked unused before the next level
            // is set up.
            PersistentSingleton<SDGameManager>.Instance.currentLevel++;
            //reset the UnitSkillState
            foreach (SDBattleUnit hero in remainingHeroUnits) {
                foreach (SDBasicSkillController skill in hero._apController.skillGroups) {
                    skill.setUnused();
                }
            }
            // The level animation starts first, then setCurrentLevel loads the enemies for the new
            // level.
            gameManager.playNextLevelAnim();
        //find the next enermyList
            gameManager.setCurrentLevel();
        }
        else if( PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut || PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain ) {
            // These modes end with GameSuccess from level 100 on, and the stored max level is
            // capped at 100.
            if( PersistentSingleton<SDGameManager>.Instance.currentLevel >= 100 ) {
                PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(100);
                PersistentSingleton<SDGameManager>.Instance.currentLevel += 1;
                GameSuccess();
                return;
            }
            if ( PersistentSingleton<SDGameManager>.Instance.currentLevel > PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() ) {
                PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel);
            }
            PersistentSingleton<SDGameManager>.Instance.currentLevel++;
            //reset the UnitSkillState
            foreach (SDBattleUnit hero in remainingHeroUnits) {
                foreach (SDBasicSkillController skill in hero._apController.skillGroups) {
                    skill.setUnused();
                }
            }
            gameManager.playNextLevelAnim();
            gameManager.setCurrentLevel();
        }
    }
    /// <summary>
    /// Revives by rebuilding the team: the heroes are destroyed, recreated, fed back through
    /// BattleInit, and the game is unpaused after about 1.5 seconds.
    /// </summary>
    public void reviveAllKnights() {
        StartCoroutine(IEReviveAllKnights());
    }
    public IEnumerator IEReviveAllKnights() {
        gameUIController.refreshSpeedBtn();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive(skilCastCenterPos.position);
        for( int i = 0; i < allHeroUnits.Count; i++ ) {
            // Destroy takes effect only at the end of the frame, so the wait below keeps the old
            // heroes from being found again.
            Destroy( allHeroUnits[i].gameObject );
        }
        yield return new WaitForSeconds( 0.5f );
        gameManager.setupHeroes();
        yield return new WaitForSeconds( 0.5f );
        // Must come after setupHeroes, because BattleInit finds heroes by their tag.
        BattleInit();
        yield return new WaitForSeconds( 1f );
        yield return new WaitForSeconds( 0.5f );
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        PersistentSingleton<SDGameManager>.Instance.isGameFinished = false;
    }
    /// <summary>
    /// Once isGameFinished is set, further success or fail calls do nothing here.
    /// </summary>
    public void GameSuccess() {
        if (!PersistentSingleton<SDGameManager>.Instance.isGameFinished)
        {
            gameManager.gameSuccess();
        }
    }
    public void BattleFail()
    {
        if (!PersistentSingleton<SDGameManager>.Instance.isGameFinished)
        {
            gameManager.gameFail();
        }
    }
	public void HandleAction()
    {
        // Starts the skill only when the target's side matches the skill's target tag; a mismatch
        // does nothing and leaves the turn open. Highlights are cleared before the skill runs.
        if (targetUnitTag == currentSkill.TargetTag)
		{
		    //set OptionalTarget false
            hideOptionalTarget();
            currentSkill.StartSkill(currentActionUnit, targetUnit);
        }
    }
    /// <summary>
    /// Exchange sort by descending speed. Speeds [3,7,5] become [7,3,5] when i=0 and j=1, then
    /// [7,5,3] when i=1 and j=2; equal speeds are never swapped with each other.
    /// </summary>
    public void ListUnitActionOrder()
    {
        for (int i = 0; i < allUnits.Count; ++i)
        {
            for (int j = i + 1; j < allUnits.Count; ++j)
            {
                int unitISpeed = allUnits[i].getUnitSpeed();
                int unitJSpeed = allUnits[j].getUnitSpeed();
                if (unitJSpeed > unitISpeed)
                {
                    swapTwoUnit(i, j);
                }
            }
        }
    }
    public void swapTwoUnit(int i ,int j)
    {
        SDBattleUnit temp;
        temp = allUnits[i];
        allUnits[i] = allUnits[j];
        allUnits[j] = temp;
    }
    //Potions
    public void potionBtnTapped()  
    {
        // The panel opens only during a manual hero turn and not while a potion is already in use.
        // Pausing blocks the normal click targeting in Update while the panel is open.
        if (isWaitingPlayerAction)
        {
            if (PersistentSingleton<SDGameManager>.Instance.isUsingPotion)
            {
                return;
            }
            potionPanel.localScale = new Vector3(0.75f, 0.75f, 1);
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(potionPanel);
            PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            RTPotionPanel panel = potionPanel.GetComponent<RTPotionPanel>();
            panel.initPotionPanel();
        }
        // In auto battle a hint popup is shown, whether or not the panel opened.
        if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle)
        {
            string message = SDGameManager.T("AutoBattlePotionHint");
            SLPopoutController.CreatePopoutMessage(message, 901, null);
            

        }
    }
    /// <summary>
    /// Maps potionFuncionName to an RTPotionFunctions call; an unknown name calls nothing, and
    /// isUsingPotion is cleared in every case.
    /// </summary>
    public void startUsePotion(string functionName)
    {
        if (functionName == "addHP")//healSingle
        {
            f.addHp(currentActionUnit, potionTargetUnit, param1);
        }
        else if (functionName == "addMP")//recoverMp
        {
            f.addMp(currentActionUnit, potionTargetUnit, param1);
        }
        else if (functionName == "hpRegenPerTurn")
        {
            f.hpRegenPerTurn(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "mpRegenPerTurn")//recoverMpSmall
        {
            f.mpRegenPerTurn(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "addHpAndMp")
        {
            f.addHpAndMp(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "revive")
        {
            //Before the heal we should check the hero state
            if (potionTargetUnit.isDead)
            {
                f.revive(currentActionUnit, potionTargetUnit, param1, param2);
            }
            else
            {
                f.addHpAndMp(currentActionUnit, potionTargetUnit, param1, param2);
            }
        }
        else if (functionName == "poison")//poison
        {
            f.poison(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "damage")
        {
            f.damage(currentActionUnit, potionTargetUnit, param1);
        }
        else if (functionName == "damageAll")
        {
            f.damageAll(currentActionUnit, param1);
        }
        else if (functionName == "poisonAll")
        {
            f.poisonAll(currentActionUnit, param1, param2);
        }
        else if (functionName == "addStr")//addStr
        {
            f.addStr(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "addDef")//addDef
        {
            f.addDef(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "blind")//blind
        {
            f.blind(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "killSelfPoisonAll")
        {
            f.killSelfPoisonAll(currentActionUnit, param1, param2);
        }
        else if( functionName == "damageSelf" ) {
            f.DamageSelfAndRandomEnemy( currentActionUnit, param1 , param2 );
        }
        else if( functionName == "addHPPercentage" ) {
            f.hpRegenPercentage( currentActionUnit, potionTargetUnit, param1 , param2 );
        }
        // Clearing the flag returns Update to normal targeting.
        PersistentSingleton<SDGameManager>.Instance.isUsingPotion = false;
    }
    //Animation
    public void showKnightSkillTarget( bool showDieTarget = false ) {
        // Highlights the side the current skill targets. Dead heroes are offered only when
        // showDieTarget is true, and dead enemies never are; any other tag leaves every flag as it
        // is.
        if (currentActionPanel._currentSkill.TargetTag == SDConstants.HERO_TAG)//show all the hero as choosed
        {
            for( int i = 0; i < allHeroUnits.Count; i++ ) {
                if( allHeroUnits[i].isDead && !showDieTarget ) {
                    allHeroUnits[i].isOptionTarget = false;
                }
                else {
                    allHeroUnits[i].isOptionTarget = true;
                }
                allHeroUnits[i].setOptionSignState();
            }
            for( int i = 0; i < allEnermyUnits.Count; i++ ) {
                allEnermyUnits[i].isOptionTarget = false;
                allEnermyUnits[i].setOptionSignState();
            }
        }
        else if (currentActionPanel._currentSkill.TargetTag == SDConstants.ENERMY_TAG)
        {
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                allHeroUnits[i].isOptionTarget = false;
                allHeroUnits[i].setOptionSignState();
            }
            for( int i = 0; i < allEnermyUnits.Count; i++ ) {
                if( allEnermyUnits[i].isDead ) {
                    allEnermyUnits[i].isOptionTarget = false;
                }
                else {
                    allEnermyUnits[i].isOptionTarget = true;
                }
                allEnermyUnits[i].setOptionSignState();
            }
        }
    }
    /// <summary>
    /// Refreshes the hero signs without changing their isOptionTarget, so flags set earlier by the
    /// caller are kept; the enemies are cleared.
    /// </summary>
    public void showKnightSkillTargetSelf() {
        if (currentActionPanel._currentSkill.TargetTag == SDConstants.HERO_TAG)//show all the hero as choosed
        {
            for( int i = 0; i < allHeroUnits.Count; i++ ) {
                allHeroUnits[i].setOptionSignState();
            }
            for( int i = 0; i < allEnermyUnits.Count; i++ ) {
                allEnermyUnits[i].isOptionTarget = false;
                allEnermyUnits[i].setOptionSignState();
            }
        }
    }
    public void showPotionTarget( bool showDieTarget = false ) {
        // Same highlighting as for skills, keyed by potionTarget; potions that choose their own
        // target highlight nothing.
        if (potionTarget == SDConstants.AUTO_TARGET_TAG)
        {
            return;
        }
        else if (potionTarget == SDConstants.HERO_TAG)//show all the hero as choosed
        {
            for( int i = 0; i < allHeroUnits.Count; i++ ) {
                if( allHeroUnits[i].isDead && !showDieTarget ) {
                    allHeroUnits[i].isOptionTarget = false;
                }
                else {
                    allHeroUnits[i].isOptionTarget = true;
                }
                allHeroUnits[i].setOptionSignState();
            }
            for( int i = 0; i < allEnermyUnits.Count; i++ ) {
                allEnermyUnits[i].isOptionTarget = false;
                allEnermyUnits[i].setOptionSignState();
            }
        }
        else if (potionTarget == SDConstants.ENERMY_TAG)
        {
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                allHeroUnits[i].isOptionTarget = false;
                allHeroUnits[i].setOptionSignState();
            }
            for( int i = 0; i < allEnermyUnits.Count; i++ ) {
                if( allEnermyUnits[i].isDead ) {
                    allEnermyUnits[i].isOptionTarget = false;
                }
                else {
                    allEnermyUnits[i].isOptionTarget = true;
                }
                allEnermyUnits[i].setOptionSignState();
            }
        }
    }
    public void hideOptionalTarget() {
        // Clears the highlight on every unit, dead ones included.
        for (int i = 0; i < allUnits.Count; i++) {
            allUnits[i].isOptionTarget = false;
            allUnits[i].setOptionSignState();
        }
    }

    // free coin
    public void showFreeCoin() {
        // The coin is offered at most five times. It slides from x 700 to -700 over 30 seconds,
        // and SetUpdate(true) lets the tween ignore Time.timeScale. The next check is scheduled
        // even after the limit is reached.
        if( PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes < 5 ) {//限制次数
            freeCoin.gameObject.SetActive(true);
            freeCoin.localPosition = new Vector3(700, freeCoin.localPosition.y, 0);
            freeCoin.DOLocalMove(new Vector3(-700, freeCoin.localPosition.y, 0 ), 30 ).SetUpdate(true);
        }
        Invoke("showFreeCoin", 120f);
    }
    /// <summary>
    /// Takes a random remaining enemy's gold rate times goldRatio times the game's goldRate, then
    /// multiplies by ratio; with no enemies left the result is zero.
    /// </summary>
    public Number getRandomEnemyCoin( int ratio ) {
        Number coin = Number.Zero;
        if( remainingEnermyUnits.Count != 0 ) {
            int enemyIndex = Random.Range(0, remainingEnermyUnits.Count);
            Number rate = remainingEnermyUnits[enemyIndex].getUnitGoldRate() * (float)SDConstants.goldRatio * PersistentSingleton<SDGameManager>.Instance.goldRate;
            coin = rate;
        }
        return coin * (float)ratio;
    }
    public void showFreeCoinAnim() {
        StartCoroutine( IEShowFreeCoinAnim() );
    }
    public void hideFreeCoin() {
        freeCoin.gameObject.SetActive( false );
    }
    /// <summary>
    /// Fades the coin image in at the button, flies it to goldTarget over 0.5s, then fades and
    /// enlarges it over 0.2s. Only after that, about 0.9s in, is the coin amount computed and
    /// awarded, and the claim counted toward the limit of five.
    /// </summary>
    public IEnumerator IEShowFreeCoinAnim() {
        CanvasGroup group = coinImg.GetComponent<CanvasGroup>();
        group.alpha = 0;
        group.DOFade(1, 0.2f);
        coinImg.position = freeCoin.position;
        freeCoin.gameObject.SetActive(false);
        // The hidden button is sent off to the left edge so it does not reappear in its old spot.
        freeCoin.DOLocalMove(new Vector3(-700, freeCoin.localPosition.y, 0 ), 0.2f );
        yield return new WaitForSeconds(0.2f);
        coinImg.DOMove(goldTarget.position, 0.5f);
        yield return new WaitForSeconds(0.5f);
        group.DOFade(0, 0.2f);
        coinImg.DOScale( new Vector3( 1.3f, 1.3f, 1 ), 0.2f );
        yield return new WaitForSeconds(0.2f);
        Number coin = getRandomEnemyCoin( 1 );
        PersistentSingleton<SDDataManager>.Instance.AddCoin( coin );
        PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes ++;
    }
}
