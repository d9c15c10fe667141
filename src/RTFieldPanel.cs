/*
 * Routes taps on map buildings. Each handler either fades in a sub-panel and then initializes it,
 * or shows a popout naming the level the player must pass. The hut and mountain gates read
 * GetNewBestLevel, while popWillOpenMsg reads GetMaxPassLevel.
 */
using UnityEngine;
using DG.Tweening;
using GameDataEditor;
using UnityEngine.UI;

public class RTFieldPanel : MonoBehaviour {

    public ScrollRect scrollRect;
    public RTStarUpPanel rTStarUpPanel;
    public RTHousePanel hutPanel;
    public RTHousePanel moutainPanel;
    public RTBasicRedDotController redDotController;

    // Use this for initialization
    void Start() {
    }

    public void resetScollViewPosition() {
        // The content goes to a fixed offset of (500, 500, 0) rather than the origin.
        scrollRect.content.localPosition = new Vector3(500, 500, 0);
    }


    public void altarBtnTapped() {
        // The fade-in starts before init, so the panel loads its data while becoming visible. The
        // red dot is hidden as soon as the altar is opened.
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rTStarUpPanel.transform);
        rTStarUpPanel.initStarUpPanel();
        redDotController.hideRedDot();
    }

    public void GoldMineBtnTapped() {
        popWillOpenMsg();
    }

    public void MountainBtnTapped() {
        // Needs a best level of 350. At 349 the popout shows the pass-level message with 350, and
        // the panel is not opened.
        if (PersistentSingleton<SDDataManager>.Instance.GetNewBestLevel() < 350) {
            string msg = string.Format(SDGameManager.T("PassLevelMsg"), 350);
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(moutainPanel.transform);
        moutainPanel.initHouse();
    }

    public void TreasureHouseBtnTapped() {
        popWillOpenMsg();
    }

    public void PortBtnTapped() {
        popWillOpenMsg();
    }

    public void smallHouseBtnTapped() {
        // Same gate as the mountain, but at 150.
        if (PersistentSingleton<SDDataManager>.Instance.GetNewBestLevel() < 150) {
            string msg = string.Format(SDGameManager.T("PassLevelMsg"), 150);
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(hutPanel.transform);
        hutPanel.initHouse();
    }

    public void popWillOpenMsg() {

        int bestLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        // Defaults to the pass-level message for 500. Only at 500 or more is it swapped for the
        // coming-soon text; the gold mine, treasure house and port handlers open nothing either
        // way.
        string msg = string.Format(SDGameManager.T("PassLevelMsg"), 500);
        if (bestLv >= 500) {
            msg = SDGameManager.T("MSG_WILL_OPEN_SOON");
        }

        SLPopoutController.CreatePopoutMessage(msg, 901, null);
    }

    public void closeBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }
}
