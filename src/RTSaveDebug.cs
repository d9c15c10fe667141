/*
 * Debug component that reloads or saves game data and shows the save count with coin and gem
 * totals in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTSaveDebug : MonoBehaviour {
    public int   saveTimes;
    public Text  text;

    void Start () {
        
    }

    public void load()
    {
        GameDataEditor.GDEDataManager.Init("gde_data", false);
        refreshText();
    }

    public void save()
    {
        // Counts only saves made through this component; load never resets it.
        saveTimes += 1;
        GameDataEditor.GDEDataManager.Save();
        refreshText();
    }

    public void saveTen()
    {
        for(var i = 0 ; i < 10 ; i++)
        {
            save();
        }
    }

    public void refreshText()
    {
        text.text = "SaveTime:" + saveTimes + " 金币" + SDDataManager.Instance.GetCoin() + " 钻石" + SDDataManager.Instance.GetGem();
    }
}
