// Stand-in for the Unity IAP library (UnityEngine.Purchasing): a store that takes the products it is
// set up with and answers unpaid, so every purchase ends in OnPurchaseFailed. Only the tests may
// switch it to paid (UnityPurchasing.paid), and then a purchase is handed to ProcessPurchase. Not
// Unity's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelledPayment, PaymentDeclined, Unknown }

	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		/// <summary>
		/// Always true here; in Unity IAP it is false for a product the store did not return.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();

		public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule first) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Whether the store takes payment: only the tests set it.
		internal static bool paid;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener };
			foreach (ProductDefinition d in builder.products) store.products.list.Add(new Product { definition = d });
			// OnInitialized comes inside this call and OnInitializeFailed never does; Unity IAP
			// answers later, once the store replies.
			listener.OnInitialized(store, store);
		}

		sealed class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;

			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product)
			{
				Debug.Log("Purchase of " + product.definition.id + (paid ? ": paid" : ": not paid"));
				if (!paid)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelledPayment);
					return;
				}
				product.transactionID = System.Guid.NewGuid().ToString("N");
				// The returned result is ignored, unlike Unity IAP, which holds a Pending purchase
				// open until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	class Marker { }
}
