/*
 * Receives string callbacks from the iOS purchase layer and turns them into game state and panel
 * updates. Products parses a price list into productsDict, which GetPrice reads through the
 * itemsID array, and then asks purchasePanel to refresh its prices. The restore callbacks hide
 * purchasePanel's loading panel and set the subscription and VIP month card flags in
 * SDDataManager. PaySuccess routes a completed purchase by product id to a handler on
 * purchasePanelOfficial. When that panel is absent, it writes the double coin state straight to
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 接收IOS支付Native层用于测试的监听回调类
/// </summary>
public class ShopListener : MonoBehaviour
{
    public RTPurchasePanel purchasePanel;
    public RTPurchasePanel purchasePanelOfficial;

    /// <summary>
    /// IOS端购买项目字符串由(id:price)组成,
    /// </summary>
    public Dictionary<string ,string> productsDict;
    /// <summary>
    /// Maps the index passed to GetPrice to a product id key in productsDict.
    /// </summary>
    public string[] itemsID;

    public void Awake()
    {
    }

    public void Transaction(string id)
    {
		Debug.Log ("Pelnolix Complete Transaction:" + id);
    }
	public void Products(string str)
	{
		Debug.Log ("Pelnolix get Products:" + str);
		productsDict = new Dictionary<string, string> ();
		if (str != string.Empty)
		{
            // The last character is dropped before splitting, so the string is expected to end
            // with one extra separator. The rest alternates id and price; for example, "a,1,b,2,"
            // gives a→1 and b→2.
            str = str.Substring(0, str.Length - 1);
            string[] s = str.Split (',');
			for (int i = 0; i < s.Length; i+=2) 
			{
				// An odd count of fields or a repeated id makes this line throw.
				productsDict.Add (s [i], s [1 + i]);
			}

		}
        // Prices are refreshed even when the string was empty, in which case the map is left
        // empty.
        purchasePanel.refreshPrices();
	}
    public string GetPrice(int id_index)
    {
		string price=string.Empty;
        if (productsDict!=null)
        {
            // A missing id leaves price null, so both a missing and an empty price return null.
            // id_index must be a valid index into itemsID.
            productsDict.TryGetValue(itemsID[id_index],out price);
            if (price!=string.Empty)
            {
                return price;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
       
    }
	/// <summary>
	/// Ios端购买完成回调恢复成功
	/// </summary>
	/// <param name="products"></param>
    public void restoreTransactionCompleted(string products)
    {
		Debug.Log("Pelnolix restoreTransactionCompleted:" + products);
    }
    /// <summary>
    /// IOS端购买恢复失败回调
    /// </summary>
    /// <param name="products"></param>
    public void RestoreFailed(string products)
    {
		Debug.Log("Pelnolix RestoreFailed" + products);
        //隐藏loading面板
        HideLoading(string.Empty);
        //提示恢复失败
		string popStr = string.Format (SDGameManager.T ("OP_FAIL"), 20);
		SLPopoutController.CreatePopoutMessage (popStr, 901,null);
		//购买失败则关闭订阅状态
		if (!PersistentSingleton<SDDataManager>.Instance.GetVIPMonthCardState ()) {
			PersistentSingleton<SDDataManager>.Instance.SetSubscibeState (false);
		}
		// The home scene's subscription display and the prices are updated after the flags change.
		purchasePanel.homeScene.refreshUserSubscribeState ();
        purchasePanel.refreshPrices();
    }
    /// <summary>
    /// IOS端购买恢复成功回调
    /// </summary>
    /// <param name="products"></param>
    public void RestoreSuccess(string products)
    {
		Debug.Log("Pelnolix RestoreSuccess" + products);
		HideLoading(string.Empty);
		//购买成功则开启订阅状态
		PersistentSingleton<SDDataManager>.Instance.SetSubscibeState(true);
		//IOS端无法恢复小月卡
		PersistentSingleton<SDDataManager>.Instance.SetVIPMonthCardState(false);
		// purchasePanel shows the restore result after the flags are set.
		purchasePanel.resumeSuccess ();
    }
    /// <summary>
    /// IOS恢复购买失败和成功都隐藏Loading界面
    /// </summary>
    /// <param name="products"></param>
    public void HideLoading(string products)
    {
		Debug.Log("Pelnolix HideLoading.");
        // Both restore callbacks call this with an empty string, and the argument is not used.
        if (purchasePanel.loadingPanel != null)
        {
            purchasePanel.loadingPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// IOS端内购项目购买结束回调
    /// </summary>
    /// <param name="id"></param>
    public void PaySuccess(string id)
    {
		Debug.Log ("Pelnolix Complete Transaction:" + id);
        //Gem50
        if (id == SDConstants.product_1)
        {
            purchasePanelOfficial.buyGem50Success();
        }
        //Gem300
        else if (id == SDConstants.product_2)
        {
            purchasePanelOfficial.buyGem300Success();
        }
        //Gem800
        else if (id == SDConstants.product_3)
        {
            purchasePanelOfficial.buyGem800Success();
        }
        //Novice Pack（普通礼包）
        else if (id == SDConstants.product_4)
        {
            purchasePanelOfficial.purchaseNoviceGiftSuccess();
        }
        //VIP
        else if (id == SDConstants.product_7)
        {
            purchasePanelOfficial.purchaseVipSuccess();
        }
        else if (id == SDConstants.product_4
        || id == SDConstants.product_5
        || id == SDConstants.product_6)
        {
            purchasePanelOfficial.purchaseNoviceGiftSuccess();
        }
        else if (id == SDConstants.product_8 || id == SDConstants.product_9)
        {
        }
        else if (id == SDConstants.product_10)
        {
            //buydouble 双倍游戏内金币
            if (purchasePanelOfficial != null)
            {
                purchasePanelOfficial.buyDoubleCoinSuccess();
            }
            else
            {
                Debug.Log("Pelnolix purchasePanelOfficial is null");
                string popStr = string.Format(SDGameManager.T("PurchaseSuccess"), 20);
                SLPopoutController.CreatePopoutMessage(popStr, 901, null);
                // The double coin start time uses the same yyyyMMddHHmmss format as the other
                // saved times, alongside a state flag of 1.
                string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
            PlayerPrefs.SetString("doubleCoinStartTime", currTime);
            PlayerPrefs.SetInt("doubleCoinState", 1);
            }
        }
    }
    /// <summary>
    /// IOS端内购项目购买失败回调
    /// </summary>
    /// <param name="id"></param>
    public void PayFail(string id)
    {
        Debug.Log("Pelnolix PayFail :" + id);
    }
}
