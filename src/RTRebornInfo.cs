/*
 * Shows rebirth status: the relic stone count and, once the player has reborn at least once, the
 * rebirth count and the relic store entry. On the first such visit it schedules the relic store
 * tutorial, and on a later visit it opens the share panel once. The info and store buttons fade in
 * their panels and then initialize them through their own components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RTRebornInfo : MonoBehaviour
{
    public Text elfStoneNumText;
    public Text rebornTimesText;
    public Transform rebornInfoPanel;
    public Transform rebornStorePanel;
    public SLPopoutIntro popoutIntro;
    public SLTutsManager tutsManager;
    public RTSharePanel sharePanel;
    public Transform elfStoneStore;
	// Use this for initialization
	void Start () 
    {
        // Registers for the ElfStoneNumberChanged notification, whose name matches the refresh
        // method below.
        NotificationCenter.DefaultCenter.AddObserver(this, "ElfStoneNumberChanged");
	}

    public void initRebornInfoPanel() 
    {
        int reborn = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        // With no rebirths the store stays hidden and rebornTimesText is left as it was.
        if (reborn == 0)
        {
            ElfStoneNumberChanged();
            elfStoneStore.gameObject.SetActive(false);
        }
        else
        {
            elfStoneStore.gameObject.SetActive(true);
            ElfStoneNumberChanged();
            rebornTimesText.text = SDGameManager.T("RebornTimes") + reborn;
            // Each flag is set before its prompt is shown, so each prompt appears at most once.
            // Because of the else-if, the share panel can only come on a visit after the one that
            // triggered the tutorial.
            if (PersistentSingleton<SDDataManager>.Instance.settingData.FirstTimeShowRelicStore == 0)
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.FirstTimeShowRelicStore = 1;
                StartCoroutine(IEShowRelicStoreTut());
            }
            else if (PersistentSingleton<SDDataManager>.Instance.settingData.FirstTimeShowShare == 0)
            {
                PersistentSingleton<SDDataManager>.Instance.settingData.FirstTimeShowShare = 1;
                sharePanel.showSharePanel();
            }
        }
    }

    public IEnumerator IEShowRelicStoreTut() 
    {
        // The tutorial starts two seconds after the panel is set up.
        yield return new WaitForSeconds(2.0f);
        popoutIntro.StartTut(tutsManager.tut_relic_store);
    }

    public void ElfStoneNumberChanged()
    {
        if (elfStoneNumText != null)
        {
            elfStoneNumText.text = string.Empty + PersistentSingleton<SDDataManager>.Instance.getElfStoneNum();
        }
    }

    public void rebornInfoBtntapped() 
    {
        rebornInfoPanel.localScale = Vector3.one;

        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rebornInfoPanel);
        RTElfInfoPanel panel = rebornInfoPanel.GetComponent<RTElfInfoPanel>();
        panel.initElfInfoPanel();
    }

    public void rebornStorebtnTapped()
    {
        rebornStorePanel.localScale = Vector3.one;     

        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rebornStorePanel);
        RTElfStorePanel panel = rebornStorePanel.GetComponent<RTElfStorePanel>();
        panel.initElfStorePanel();
    }
}
