using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Google Play purchases through Unity IAP, for the Google Play store panel (RTPurchasePanel). A
/// paid purchase is granted by the matching *Success handler of the panel SDGameManager holds
/// (inPurchaseStorePanelGP, handed there by SDHomeScene); a purchase that fails or is cancelled
/// grants nothing and the player is told. The payment switches are RTIPAManager's.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
	private IStoreController storeController;

	void Start()
	{
		if (storeController == null)
		{
			InitializePurchasing();
		}
	}

	public void InitializePurchasing()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(SDConstants.product_gp_1, ProductType.Consumable);
		builder.AddProduct(SDConstants.product_gp_2, ProductType.Consumable);
		builder.AddProduct(SDConstants.product_gp_3, ProductType.Consumable);
		builder.AddProduct(SDConstants.product_gp_4, ProductType.Consumable);
		builder.AddProduct(SDConstants.product_gp_5, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProductID(string productId)
	{
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_SKIP_ADS_AND_PAY)
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("该版本无法使用"), 901);
			return;
		}
		if (!PersistentSingleton<SDGameManager>.Instance.DEBUG_ENBLE_PAY)
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("该版本暂时无法使用"), 901);
			return;
		}
		// A store not set up yet (this object has not started) is set up first.
		if (storeController == null)
		{
			InitializePurchasing();
		}
		Product product = (storeController != null) ? storeController.products.WithID(productId) : null;
		if (product != null && product.availableToPurchase)
		{
			Debug.Log("Purchaser BuyProductID:" + productId);
			storeController.InitiatePurchase(product);
		}
		else
		{
			Debug.Log("Purchaser BuyProductID not available:" + productId);
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("OP_FAIL"), 901);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Purchaser OnInitializeFailed:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		string id = args.purchasedProduct.definition.id;
		Debug.Log("Purchaser ProcessPurchase:" + id);
		RTPurchasePanel purchasePanel = PersistentSingleton<SDGameManager>.Instance.inPurchaseStorePanelGP;
		if (id == SDConstants.product_gp_1)
		{
			purchasePanel.buyGem50Success();
		}
		else if (id == SDConstants.product_gp_2)
		{
			purchasePanel.buyGem300Success();
		}
		else if (id == SDConstants.product_gp_3)
		{
			purchasePanel.buyGem800Success();
		}
		else if (id == SDConstants.product_gp_4)
		{
			purchasePanel.purchaseNoviceGiftSuccess();
		}
		else if (id == SDConstants.product_gp_5)
		{
			purchasePanel.buyDoubleCoinSuccess();
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("Purchaser OnPurchaseFailed:" + product.definition.id + "," + failureReason);
		SLPopoutController.CreatePopoutMessage(SDGameManager.T("OP_FAIL"), 901);
	}
}
