/*
 * Shows a reborn summary widget that hides itself when the stored reborn count is zero, and
 * otherwise fills in the elf stone count and the reborn count. On its first display it starts a
 * delayed one-time tutorial, or later a one-time share prompt. Start registers with the
 * notification center under the name of the stone refresh method. Both button handlers reset a
 * panel's scale, fade it in, then initialize it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTRebornInfo : MonoBehaviour {

    public Text elfStoneNumText;
    public Text rebornTimesText;

    public Transform rebornInfoPanel;
    public Transform rebornStorePanel;

    public SLPopoutIntro popoutIntro;
    public SLTutsManager tutsManager;
    public RTSharePanel sharePanel;
    // Use this for initialization  
    void Start() {
        NotificationCenter.DefaultCenter.AddObserver(this, "ElfStoneNumberChanged");
    }

    public void initRebornInfoPanel() {
        int rebornTimes = PersistentSingleton<SDDataManager>.Instance.GetDimension();

        if (rebornTimes == 0) {
            gameObject.SetActive(false);
        } else {
            gameObject.SetActive(true);
            ElfStoneNumberChanged();

            rebornTimesText.text = SDGameManager.T("RebornTimes") + rebornTimes;

            // Each flag is saved before its prompt runs, so a prompt shows once across sessions.
            // Only one branch runs per call, so the share panel can first appear only on a later
            // call.
            if (PlayerPrefs.GetInt("FirstTimeShowRelicStore", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstTimeShowRelicStore", 1);
                StartCoroutine(IEShowRelicStoreTut());
            } else if (PlayerPrefs.GetInt("FirstTimeShowShare", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstTimeShowShare", 1);
                sharePanel.showSharePanel();
            }
        }
    }

    public IEnumerator IEShowRelicStoreTut() {
        // The tutorial waits two seconds after the panel opens.
        yield return new WaitForSeconds(2f);
        popoutIntro.StartTut(tutsManager.tut_relic_store);
    }

    public void ElfStoneNumberChanged() {
        // The null check lets this refresh run even when no stone text is assigned.
        if (elfStoneNumText != null) {
            elfStoneNumText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getElfStoneNum();
        }
    }

    public void rebornInfoBtntapped() {
        rebornInfoPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rebornInfoPanel);
        RTElfInfoPanel rep = rebornInfoPanel.GetComponent<RTElfInfoPanel>();
        rep.initElfInfoPanel();
    }


    public void rebornStorebtnTapped() {
        rebornStorePanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rebornStorePanel);
        RTElfStorePanel rep = rebornStorePanel.GetComponent<RTElfStorePanel>();
        rep.initElfStorePanel();
    }
}
