// Stand-in for Unity IAP (UnityEngine.Purchasing). Billing answers unpaid: initialization succeeds
// with the configured products, but a purchase fails (PurchasingUnavailable). Only a test may set
// StandardPurchasingModule.TestPurchasesSucceed, which makes a purchase reach ProcessPurchase with
// a Google Play style receipt. Results are given at once, inside the call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

	public enum FakeStoreUIMode { Default, StandardUser }
	public enum ProductType { Consumable }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public class StandardPurchasingModule : IPurchasingModule
	{
		/// <summary>
		/// TEST ONLY. False (the default): every purchase fails. A test sets it to true to make
		/// InitiatePurchase hand the product, with a receipt, to ProcessPurchase. Nothing else sets it.
		/// </summary>
		public static bool TestPurchasesSucceed;

		/// <summary>The ids of the products whose pending purchase was confirmed, in order.</summary>
		public static readonly List<string> ConfirmedPurchases = new List<string>();

		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }

		public FakeStoreUIMode useFakeStoreUIMode { get; set; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }
		internal ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		internal ProductMetadata(string localizedPriceString) { this.localizedPriceString = localizedPriceString; }
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get; }
		public string receipt { get; internal set; }
		internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata("120"); availableToPurchase = true; }
	}

	public class ProductCollection
	{
		public Product[] all { get; }
		internal ProductCollection(Product[] all) { this.all = all; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	/// <summary>The receipt a purchase carries: Payload holds the store's own receipt as JSON text.</summary>
	public class UnifiedReceipt
	{
		public string Payload;
	}

	/// <summary>The store receipt inside Payload: json is the order, signature its signature.</summary>
	public class UnityChannelPurchaseReceipt
	{
		public string json;
		public string signature;
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var controller = new StoreController(listener, builder.products.Select(d => new Product(d)).ToArray());
			listener.OnInitialized(controller, controller);
		}

		sealed class StoreController : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			static int orderNumber;
			public ProductCollection products { get; }

			internal StoreController(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection(all); }

			public void InitiatePurchase(string productId)
			{
				Product product = products.all.FirstOrDefault(p => p.definition.id == productId);
				if (product == null) { listener.OnPurchaseFailed(null, PurchaseFailureReason.Unknown); return; }
				if (!StandardPurchasingModule.TestPurchasesSucceed) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable); return; }
				product.receipt = TestReceipt(product);
				if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) ConfirmPendingPurchase(product);
			}

			public void ConfirmPendingPurchase(Product product) { StandardPurchasingModule.ConfirmedPurchases.Add(product.definition.id); }

			static string TestReceipt(Product product)
			{
				string orderId = "TEST.ORDER." + (++orderNumber);
				string order = JsonSerializer.Serialize(new Dictionary<string, string>
				{
					{ "orderId", orderId },
					{ "packageName", Application.identifier },
					{ "productId", product.definition.id },
					{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() },
					{ "purchaseState", "0" },
				});
				string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", order }, { "signature", "TEST-SIGNATURE" } });
				return JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "TransactionID", orderId }, { "Payload", payload } });
			}
		}
	}
}
