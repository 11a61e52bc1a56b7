// Stand-in for Unity IAP (UnityEngine.Purchasing), written from the game's callers. It answers UNPAID: a purchase fails
// with PaymentDeclined and a restore restores nothing, unless a test's own call sets StandardPurchasingModule.TestPays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Unity IAP also has a Subscription type; this stub knows only Consumable and NonConsumable.
	/// </summary>
	public enum ProductType { Consumable, NonConsumable }
	/// <summary>
	/// Unity IAP also has Pending, which keeps a transaction open until it is confirmed; here
	/// Complete is the only value, and InitiatePurchase ignores what ProcessPurchase returns.
	/// </summary>
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	/// <summary>
	/// Unity IAP has more reasons, such as UserCancelled and ProductUnavailable; in this stub every
	/// failed purchase reports PaymentDeclined.
	/// </summary>
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IGooglePlayStoreExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		public decimal localizedPrice { get; }
		public string isoCurrencyCode { get; }
		public ProductMetadata(string priceString, decimal price, string currencyCode)
		{
			localizedPriceString = priceString; localizedPrice = price; isoCurrencyCode = currencyCode;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get; }
		/// <summary>Set when a (test-paid) purchase goes through.</summary>
		public string transactionID { get; internal set; }
		internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; availableToPurchase = true; }
	}

	public class ProductCollection
	{
		public Product[] all { get; }
		internal ProductCollection(Product[] all) { this.all = all; }
		/// <summary>The product with this id, or null.</summary>
		public Product WithID(string id) => Array.Find(all, p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class StandardPurchasingModule
	{
		/// <summary>Test switch: true makes InitiatePurchase pay (ProcessPurchase is called). Default false: every buy fails.</summary>
		public static bool TestPays;

		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() => instance;
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Answers at once through listener.OnInitialized with the configured products, all available at $0.99.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var products = builder.products.ConvertAll(d => new Product(d, new ProductMetadata("$0.99", 0.99m, "USD")));
			Debug.Log("[UnityPurchasing] Initialize: " + products.Count + " products");
			var store = new Store(listener, new ProductCollection(products.ToArray()));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
		{
			readonly IStoreListener listener;
			int transactions;
			public ProductCollection products { get; }
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

			public void InitiatePurchase(Product product)
			{
				Debug.Log("[UnityPurchasing] InitiatePurchase: " + product.definition.id + (StandardPurchasingModule.TestPays ? " (test pays)" : " (unpaid)"));
				if (!StandardPurchasingModule.TestPays)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.transactionID = "TEST." + (++transactions);
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				Debug.Log("[UnityPurchasing] RestoreTransactions: nothing to restore");
				callback(true);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Default
{
	public interface IWindowsIAP { }
}
