/*
 * Starts a purchase by passing a product id to an onPay method on the current Android activity,
 * but only when two flags on the SDGameManager singleton allow it. The activity is fetched lazily
 * through UnityPlayer and kept in m_ANObj for later purchases.
 */
using LeanCloud;
using LeanCloud.Storage;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Purchasing;

public class RTIPAManager : MonoBehaviour
{
    private AndroidJavaObject m_ANObj;

    public void BuyProductID(string productId)
    {
        // The skip flag is checked first, so it blocks payment even when pay is enabled. Both
        // blocked paths show a popout with code 901 and return.
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_SKIP_ADS_AND_PAY)
        {
            string msg = SDGameManager.T("该版本无法使用");
            SLPopoutController.CreatePopoutMessage(msg, 901);
            return;
        }

        if (!PersistentSingleton<SDGameManager>.Instance.DEBUG_ENBLE_PAY)
        {
            string msg = SDGameManager.T("该版本暂时无法使用");
            SLPopoutController.CreatePopoutMessage(msg, 901);
            return;
        }

        if (InitIPA())
        {
            m_ANObj.Call("onPay", productId);
            Debug.Log("Nora BuyProductID processing:" + productId);
        }
    }

    private bool InitIPA()
    {
        // A failed fetch leaves m_ANObj null, so the next call tries again. A false result makes
        // BuyProductID stop after logging.
        if (m_ANObj == null)
        {
            try
            {
                Debug.Log("Nora Init IPA......");
                AndroidJavaClass mAndroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_ANObj = mAndroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch
            {
                Debug.Log("Nora Init IPA Fail");
                return false;
            }
        }

        if (m_ANObj == null)
        {
            Debug.Log("Nora Init IPA Not Found");
            return false;
        }
        return true;
    }
}
