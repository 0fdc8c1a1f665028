// Stand-in for the outside service Prime31 IAP (store billing): products are answered, a purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId;
		public string title;
		public string price;
		public string currencyCode;
	}

	public class GooglePurchase
	{
		public string productId;
		public string orderId;
		public string originalJson;
		public string signature;
	}

	public static class IAP
	{
		/// <summary>
		/// Set only by a test's own call: nothing in the game or the host makes a purchase succeed.
		/// </summary>
		public static bool testPurchaseSucceeds;

		public static void init(string androidPublicKey)
		{
		}

		/// <summary>
		/// Answers each Android sku with a product (no store here, so no real title or price).
		/// </summary>
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			List<IAPProduct> products = new List<IAPProduct>();
			for (int i = 0; i < androidSkus.Length; i++)
			{
				IAPProduct product = new IAPProduct();
				product.productId = androidSkus[i];
				product.title = androidSkus[i];
				product.price = "0.00";
				product.currencyCode = "USD";
				products.Add(product);
			}
			completionHandler(products);
		}

		/// <summary>
		/// No store here: the purchase fails unpaid, unless a test set testPurchaseSucceeds.
		/// </summary>
		public static void purchaseConsumableProduct(string productId, Action<bool, string, GooglePurchase> completionHandler)
		{
			if (!testPurchaseSucceeds)
			{
				completionHandler(false, "store unavailable: purchase of " + productId + " not paid", null);
				return;
			}
			GooglePurchase purchase = new GooglePurchase();
			purchase.productId = productId;
			purchase.orderId = "test-order";
			purchase.originalJson = string.Empty;
			purchase.signature = string.Empty;
			completionHandler(true, null, purchase);
		}
	}
}
