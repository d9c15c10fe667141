/*
 * Runs a hiring panel whose set of employers is regenerated once per half-hour slot. The current
 * slot is stored in PlayerPrefs under "employersRefreshTime" as the hour stamp plus "00" or "30".
 * Opening the panel compares that slot with the clock, and Update then checks it every frame while
 * showing a countdown, so a new slot triggers refreshEmployers. That method draws each employer's
 * career, level, id and experience from a time-based seed, saves them through SDDataManager, and
 * pushes them to the hire item views. Buttons can also force a refresh, with or without paying
 * gems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class RTHireHalfHour : MonoBehaviour {
    public RTSingleHireItem[] hireItems;
    public Transform HireKnightPanel;
    public Text employersEmptyText;
    public Text cdTimeText;
    public Text mainCastleText;

    public Transform employerDetailPanel;
    public RTHeroInfo heroInfo;

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public int employeesCount = 0;



    /// <summary>
    /// Minute at which the current slot ends: 30 when the saved slot ends in "00", otherwise 0,
    /// which getTimeDiff reads as 60, the top of the next hour.
    /// </summary>
    public int nextRefreshTime = 0;

    public Transform knightInfoPanel;
    public Transform heroesSelectPanel;
    public Transform heroDetailPanel;

    /// <summary>
    /// Inspector weights for levels 1 to 5. getNewProb rescales the first maxLevel of them so that
    /// they sum to 1.
    /// </summary>
    public float hireKnightLv1Prob;
    public float hireKnightLv2Prob;
    public float hireKnightLv3Prob;
    public float hireKnightLv4Prob;
    public float hireKnightLv5Prob;
    /// <summary>
    /// Rebuilt on every call to getKnightRandomLevel as a weighted pool of levels to draw from.
    /// </summary>
    public List<int> knightLevelArr;

    public RTKnightManagePanel knightManagePanel;
    public RTLeague leaguePanel;

    public Transform selectEffect;

    public RTBasicRedDotController redDotController;
    public Text clickKnightHintText;
    public SLPlayerInfoController playerInfoController;

    void Start () {
    
    }

    public void initHirePanel() {
        redDotController.hideRedDot();
        // Set true here and cleared again in closeBtnTapped.
        PersistentSingleton<SDGameManager>.Instance.isHireKnignt = true;
        employerDetailPanel.gameObject.SetActive(false);
        clickKnightHintText.text = SDGameManager.T("clickKnightHintText");

        showHireProb();
        showEmployers ();

        // Recomputed after showEmployers so the countdown also follows the saved slot when no
        // refresh happened.
        nextRefreshTime = getNextRefreshTime();
        updateEmployersState();

        initMainCastleText();
    }
    
    public void initMainCastleText(){
        int mainCastleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        string hintText = string.Format(SDGameManager.T("KnightsLvHintText"),mainCastleLevel);
        mainCastleText.text = hintText;
    }

    public void showEmployers() {
        // The fallback stamp never matches a current slot, so a first run always refreshes.
        string refreshTimeString = PlayerPrefs.GetString("employersRefreshTime", "197001010000");
        string refreshTimeStringCurrent = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHH");
        string refreshTimeStringHour00 = refreshTimeStringCurrent + "00";
        string refreshTimeStringHour30 = refreshTimeStringCurrent + "30";

        //refresh last time
        if (refreshTimeString!=refreshTimeStringHour00&&refreshTimeString!=refreshTimeStringHour30) {
            saveCurrentRefreshTime ();
            refreshEmployers();
        }
        else {
            // Here the saved slot is in the current hour. Only a saved "00" can pass the test
            // below: minute 42 gives 42 - 0 = 42, which is at least 30, but a saved "30" allows at
            // most 59 - 30 = 29.
            int savedMinute =PersistentSingleton<SDDataManager>.Instance.getInteger( refreshTimeString.Substring(refreshTimeString.Length - 2,2));
            if(PersistentSingleton<SDDataManager>.Instance.getInteger( PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Minute.ToString())-savedMinute>=30){
                saveCurrentRefreshTime ();
                refreshEmployers();
            }
        }
    }

    /// <summary>
    /// Rounds the current time down to its half-hour slot. For example, minute 47 stores the hour
    /// stamp plus "30".
    /// </summary>
    public void saveCurrentRefreshTime() {
        string refreshTimeStringCurrent = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHH");
        string minute = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Minute.ToString();
        if(PersistentSingleton<SDDataManager>.Instance.getInteger(minute)>=30){
            refreshTimeStringCurrent +="30";
        }
        else{
            refreshTimeStringCurrent += "00";
        }

        PlayerPrefs.SetString ("employersRefreshTime", refreshTimeStringCurrent);
    }
    public int getNextRefreshTime() {
        int result = 0;
        string refreshTimeString = PlayerPrefs.GetString("employersRefreshTime", "197001010000");
        int savedMinute = PersistentSingleton<SDDataManager>.Instance.getInteger( refreshTimeString.Substring(refreshTimeString.Length - 2,2));
        if(savedMinute == 0){
            result = 30;
        }
        else{
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Builds an mm:ss countdown to the end of the slot. With the slot ending at 30, minute 12 and
    /// second 45, this gives 30-12-1 = 17 minutes and 60-45 = 15 seconds, shown as "17:15". At
    /// second 0 it shows whole minutes, so minute 12 gives "18:00".
    /// </summary>
    public string getTimeDiff() {
        string result = string.Empty;
        int myCurrMinute = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Minute.ToString());
        int myCurrSecond = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Second.ToString());
        int endRefreshTime = nextRefreshTime!=0?nextRefreshTime:60;
        if (myCurrSecond==0) {
            if ((endRefreshTime - myCurrMinute) < 10) {
                result = "0" + (endRefreshTime - myCurrMinute) + ":" + "00";
            }
            else {
                result = (endRefreshTime - myCurrMinute) + ":" + "00";
            }
        }
        else {
            if ((endRefreshTime - myCurrMinute-1) < 10) {
                result = result + "0" + (endRefreshTime - myCurrMinute-1);
            }
            else {
                result = result + "" + (endRefreshTime - myCurrMinute-1);
            }
            if ((60 - myCurrSecond) < 10) {
                result = result + ":0" + (60 - myCurrSecond);
            }
            else {
                result = result + ":" + (60 - myCurrSecond);
            }
        }
        // This runs every frame from Update. Once the current half-hour slot differs from the saved
        // one, saving the new slot makes them match again, so the refresh fires only once per boundary.
        string savedSlot = PlayerPrefs.GetString("employersRefreshTime", "197001010000");
        string currSlot = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHH") + (myCurrMinute>=30?"30":"00");
        if(savedSlot!=currSlot){
            saveCurrentRefreshTime();
            refreshEmployers();
        // A refresh also closes any open hero info view, so it does not keep showing an employer
        // that was just replaced.
        if(heroInfo.gameObject.activeSelf){
        heroInfo.closeBtnTapped();
        }
        }
        return result;
    }

    public void updateEmployersState() {
        // Moves the selection highlight far off-screen, because the employers it pointed at may
        // have changed.
        selectEffect.localPosition = new Vector3(-9999, 0, 0);
        // hireItems needs at least maxHireNumPerTime entries.
        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++) {
            hireItems[i].employerIndex = i;
            hireItems[i].updateEmployer();
        }
    }

    public void refreshEmployers() {
        // The seed is the current time read as a number, down to the second. Multiplying it by 10
        // and adding i below gives each employer index its own seed.
        int refreshTime = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
        List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
            // The debug flag replaces the unlocked list with careers 0 to 8.
            unlockedCareers = new List<int>();
            for (int i = 0; i < 9; i++) {
                unlockedCareers.Add(i);
            }
        }
        int unlockedCareersCount = unlockedCareers.Count;

        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++) {
            Random.InitState(refreshTime * 10 + i);

            // Needs at least one unlocked career. With an empty list the index would be 0 on an
            // empty list.
            int careerType = unlockedCareers[Random.Range(0, unlockedCareersCount)];

            int employerLevel = getKnightRandomLevel(PersistentSingleton<SDDataManager>.Instance.getMaxCareerLv(careerType));
            // The level is encoded in the id range. For career 2 at level 3, the id is 200000 plus
            // a value from 60000 to 79999, which gives 260000 to 279999.
            int employerId = 100000 * careerType + Random.Range(employerLevel * 20000, (employerLevel + 1) * 20000);
            Number employerExp = getRandomExpByLevel(employerLevel);
            PersistentSingleton<SDDataManager>.Instance.setEmployer(i, employerId, employerLevel, employerExp, false);
        }

        nextRefreshTime = getNextRefreshTime();
        updateEmployersState();
    }

    public Number getRandomExpByLevel(int lv){
        Number result = Number.Zero;
        int castleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        // Caps experience by castle level. Castle level 10 gives 11*10*5/2 = 275, so a level 1
        // employer draws from Random.Range(0, 275), which is 0 to 274.
        int max_exp = (castleLevel+1) * castleLevel * 5 / 2;
        if(lv == 1){
            result = new Number("" + Random.Range(0,Mathf.Min(300,max_exp)));
        }else if(lv == 2){
            result = new Number("" + Random.Range(50,Mathf.Min(500,max_exp)));
        }else if(lv == 3){
            result = new Number("" + Random.Range(300,Mathf.Min(1000,max_exp)));
        }else if(lv == 4){
            result = new Number("" + Random.Range(500,Mathf.Min(1500,max_exp)));
        }else if(lv == 5){
            result = new Number("" + Random.Range(1000,Mathf.Min(2400,max_exp)));
        }
        // Levels outside 1 to 5 get zero experience.
        return result;
    }

    /// <summary>
    /// Looks only at employer slots below index, so it reports whether id is already used by an
    /// earlier employer.
    /// </summary>
    public bool checkHeroIdInEmployersTeam(int index, int id) {
        bool result = false;
        for (int i = 0; i < index; i++) {
            if (PersistentSingleton<SDDataManager>.Instance.getEmployer(i).employerId == id) {
                result = true;
                break;
            }
        }
        return result;
    }

    public int getKnightRandomLevel(int maxLevel) {
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
            // The debug path draws uniformly from levels 1 to 5 and ignores maxLevel.
            return Random.Range(0, 5) + 1;
        }
        int result = 0;
        float prob1 = getNewProb(1, maxLevel);
        float prob2 = getNewProb(2, maxLevel);
        float prob3 = getNewProb(3, maxLevel);
        float prob4 = getNewProb(4, maxLevel);
        float prob5 = getNewProb(5, maxLevel);
        knightLevelArr = new List<int>(100);
        // Each loop runs while i < prob*100, so fractional counts round up. With weights 0.5, 0.3
        // and 0.2 and maxLevel 2, the levels get 0.625 and 0.375, which gives 63 ones and 38 twos,
        // or 101 entries.
        for (int i = 0; i < prob1 * 100; i++) {
            knightLevelArr.Add(1);
        }
        for (int i = 0; i < prob2 * 100; i++) {
            knightLevelArr.Add(2);
        }
        for (int i = 0; i < prob3 * 100; i++) {
            knightLevelArr.Add(3);
        }
        for (int i = 0; i < prob4 * 100; i++) {

            knightLevelArr.Add(4);
        }
        for (int i = 0; i < prob5 * 100; i++) {
            knightLevelArr.Add(5);
        }
        // maxLevel must be between 1 and 5. Otherwise every probability is 0 and the pool is
        // empty.
        result = knightLevelArr[Random.Range(0, knightLevelArr.Count)];
        return result;
    }

    public float getOldProb(int index) {
        if (index == 1) {
            return hireKnightLv1Prob;
        }
        else if (index == 2) {
            return hireKnightLv2Prob;
        }
        else if (index == 3) {
            return hireKnightLv3Prob;
        }
        else if (index == 4) {
            return hireKnightLv4Prob;
        }
        else if (index == 5) {
            return hireKnightLv5Prob;
        }
        // Indexes outside 1 to 5 fall back to the level 1 weight.
        return hireKnightLv1Prob;
    }

    public float getNewProb(int index, int maxLevel) {
        float result = 0;
        float oldProb = getOldProb(index);
        // Levels above the career's maximum can never be drawn. The remaining weights are divided
        // by their own sum. Because levels above maxLevel return 0 first, maxLevel 1 leaves only
        // level 1, at probability 1.
        if (index > maxLevel) {
            result = 0;
        }
        else {
            if (maxLevel == 1) {
                result = 1;
            }
            else if (maxLevel == 2) {
                result = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob);
            }
            else if (maxLevel == 3) {
                result = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob + hireKnightLv3Prob);
            }
            else if (maxLevel == 4) {
                result = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob + hireKnightLv3Prob + hireKnightLv4Prob);
            }
            else if (maxLevel == 5) {
                result = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob + hireKnightLv3Prob + hireKnightLv4Prob + hireKnightLv5Prob);
            }
        }
        return result;
    }

    public void showHireProb() {
    }

    /// <summary>
    /// The RTHeroInfo used here is the component on employerDetailPanel, not the heroInfo field.
    /// The fade-in runs only if the panel is hidden.
    /// </summary>
    public void showHeroDetail() {
        if (!employerDetailPanel.gameObject.activeSelf) {
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(employerDetailPanel);
        }
        RTHeroInfo heroInfo = employerDetailPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();
    }

    public void closeBtnTapped() {
        PersistentSingleton<SDGameManager>.Instance.isHireKnignt = false;
        // When the panel was opened from the knight manager, that list is rebuilt and the flag
        // cleared, so that the next open does not do it again.
        if (PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel) {
            knightManagePanel.knightsInit(true);
            PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
        }
        if (leaguePanel) {
            leaguePanel.showEmployers();
        }
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    void Update() {
        // Besides the display, getTimeDiff also performs the refresh when a half-hour boundary
        // passes.
        cdTimeText.text = getTimeDiff();
    }

    /// <summary>
    /// Forces a new set of employers at no cost and restarts the countdown from the current slot.
    /// </summary>
    public void refreshKnights() {
        saveCurrentRefreshTime();
        refreshEmployers();
    }

    public void refreshByGemBtnTapped() {
        // A forced refresh costs 10 gems. Without enough gems, it shows a message and opens the
        // store instead.
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= 10) {
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-10);
            saveCurrentRefreshTime();
            refreshEmployers();
        }
        else {
            string msg = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);//Diamond is not enough
            playerInfoController.inPurchaseStoreBtnTapped();
        }
    }

    public void knightInfoBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(knightInfoPanel);
        RTKnightHireInfo hireInfo = knightInfoPanel.GetComponent<RTKnightHireInfo>();
        hireInfo.InitKnightHireInfoPanel();
    }

    public void showHeroesSelectPanel(int index) {
        // The scale is reset to one before fading in, so the panel is visible at full size.
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
        SDHeroesSelect heroSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();
        // The index must be set before heroesInit, which runs next.
        heroSelect.index = index;
        heroSelect.heroesInit();
        heroSelect.resetScollViewPosition();
    }

}
