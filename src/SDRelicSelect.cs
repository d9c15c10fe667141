/*
 * Offers a choice of three relics. Picking one resets the run and records the chosen relic as
 * owned. Each pick button calls clearData first, then setRelicOwned with that button's stored
 * relic index, and finally hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDRelicSelect : MonoBehaviour
{

    public Image relicImg1;
    public Image relicImg2;
    public Image relicImg3;

    public Text relicText1;
    public Text relicText2;
    public Text relicText3;


    private int relicIndex1;
    private int relicIndex2;
    private int relicIndex3;
	
	void Start () {
		
	}
	
    //初始化选择遗物面板
    public void initRelicSelectPanel()
    {

    }

    //初始化具体遗物
    public void initRelic(int index, int relicIndex)
    {

    }

    //遗物1 btn TAPPED
    public void relic1BtnTapped()
    {
        clearData();

        PersistentSingleton<SDDataManager>.Instance.setRelicOwned(relicIndex1);

        closeBtnTapped();
    }

    public void relic2BtnTapped()
    {

        clearData();

        PersistentSingleton<SDDataManager>.Instance.setRelicOwned(relicIndex2);

        closeBtnTapped();
    }

    public void relic3BtnTapped()
    {

        clearData();

        PersistentSingleton<SDDataManager>.Instance.setRelicOwned(relicIndex3);

        closeBtnTapped();
    }

    public void clearData()
    {

        // The dimension advances by one per pick; for example, 2 becomes 3.
        PersistentSingleton<SDDataManager>.Instance.SetDimension(PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1);
        // Clears equipment, sets coins to zero and sets the max passed level back to 1.
        gameObject.SetActive(false);

        PersistentSingleton<SDDataManager>.Instance.clearEquipments();

        //2.清除金币
        PersistentSingleton<SDDataManager>.Instance.SetCoin(Number.Zero);

        //3.从第一关重新开始
        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(1);
    }

    //关闭遗物框
    public void closeBtnTapped()
    {
        gameObject.SetActive(false);
    }
}
