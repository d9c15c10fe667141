/*
 * Keeps the coin and gem labels in step with SDDataManager, and opens the target, achievement,
 * settings and store panels from button taps. Start subscribes to two notifications that carry the
 * same names as the two refresh methods. It then calls both methods once, so the labels are filled
 * before any change is posted. Each tap handler logs an analytics event, restores the panel's
 * scale to one, starts its fade-in through UIEffectManager and then has the panel's own component
 * initialise its content.
 */
using UnityEngine;
using UnityEngine.UI;

public class SLPlayerInfoController : MonoBehaviour
{
    public Text coinText;
    public Text gemText;

    public Transform targetPanel;

    public Transform achievePanel;

    public Transform settingPanelIOS;
    public Transform settingPanelGP;
    public Transform settingPanelOfficial;
    public Transform settingPanelAdsOnly;

    public Transform inPurchaseStorePanelIOS;
    public Transform inPurchaseStorePanelGP;
    public Transform inPurchaseStorePanelOfficial;
    public Transform inPurchaseStorePanelAdsOnly;

    public RTBasicRedDotController redDotTarget;
    public RTBasicRedDotController redDotAchievement;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this as Component, "CoinsNumberChanged");
        NotificationCenter.DefaultCenter.AddObserver(this as Component, "GemsNumberChanged");

        CoinsNumberChanged();
        GemsNumberChanged();


        checkRedDotState();

    }

    public void checkRedDotState() {
    }

    public void CoinsNumberChanged()
    {
        // A null label is skipped, so the controller also works in scenes that lack one of the two
        // texts.
        if (coinText != null)
        {
            // Concatenating with an empty string turns the coin count into its text form.
            coinText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.GetCoin();
        }
    }

    public void GemsNumberChanged()
    {
        if (gemText != null)
        {

            // Unlike coins, the gem count is wrapped in Number first, so the label shows Number's
            // string form.
            gemText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.GetGem());
        }
    }

    public void achieveBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "Achieve");

        achievePanel.localScale = Vector3.one;

        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(achievePanel);

        // The panel must carry an RTAchievementPanel, otherwise rta is null and the next call
        // throws.
        var rta = achievePanel.GetComponent<RTAchievementPanel>();
        rta.initAchievePanel();
        rta.resetScollViewPosition();
    }

    public void targetBtnTapped()
    {        
        Umeng.Analytics.Event("ClickEvent", "Target");

        targetPanel.localScale = Vector3.one;

        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(targetPanel);

        var rta = targetPanel.GetComponent<RTTargetPanel>();
        rta.initTargetPanel();
        rta.resetScollViewPosition();
    }

    public void settingBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "Setting");

        // The settings and store taps also set the game's paused flag, and this class never clears
        // it.
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;

        settingPanelGP.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(settingPanelGP);

        var rt = settingPanelGP.GetComponent<RTSettingPanel>();
        rt.initSettingPanel();
    }

    public void inPurchaseStoreBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "InPurchaseStore");

        PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;

        inPurchaseStorePanelGP.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(inPurchaseStorePanelGP);

        // Only the GP store panel is opened here, and it is initialised after its fade-in has
        // started.
        var p = inPurchaseStorePanelGP.GetComponent<RTPurchasePanel>();
        p.initInPurchaseStore();

    }
}
