/*
 * Shows one relic. initRelic scans the relic CSV rows for the one whose index column equals this
 * component's index as text, loads the sprite named by that index, and fills the name, maxLv and
 * valPerLv. The level label uses currentLv, which must be set before the call. Tapping hands this
 * relic to the nearest SDRelicUpgrade among its parents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDRelic : MonoBehaviour {

    public int index;
    public int currentLv;
    public int maxLv;
    public int valPerLv;

    public Image relicImg;
    public Text relicName;
    public Text relicLv;

    // Use this for initialization
    void Start () {
		
	}
	
	 public void initRelic(){

        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("relic");

        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, string> dic = list[i]; 
        
           // Every row is visited; if several rows match, the last one sets the values.
           if(dic["index"] == index.ToString()){
               
                relicImg.sprite = Resources.Load<Sprite>("Sprites/RelicImage/relic_" + index);
                relicName.text = dic["name"];

                maxLv = PersistentSingleton<SDDataManager>.Instance.getInteger(dic["maxLevel"]);
                valPerLv = PersistentSingleton<SDDataManager>.Instance.getInteger(dic["valPerLevel"]);
                relicLv.text = SDGameManager.T("LV.") + currentLv;
               
            }
        }
    }

    public void btnTapped(){
      
        SDRelicUpgrade rootUpgrade = GetComponentInParent<SDRelicUpgrade>();
        rootUpgrade.showRelicUpgradePanel(this);

    }

}
