/*
 * Static wrapper around the Prime31 IAP plugin for three gem products. Initialize runs once: it
 * reads a bundled text resource, passes it through Utils.xorString, hands the result to IAP.init
 * and then requests product data, whose returned list is cached for GetProduct. PurchaseGems buys
 * a consumable, credits the gems and reports the sale to analytics on success, and calls
 * onComplete either way.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Prime31;

public class NinjAwesomeIAP {

	public static string BAG_OF_GEMS_PRODUCTID = "ninjawesome.bagofgems";
    public static string BARREL_OF_GEMS_PRODUCTID = "ninjawesome.barrelofgems";
    public static string TREASURE_OF_GEMS_PRODUCTID = "ninjawesome.treasureofgems";

	static List<Prime31.IAPProduct> ninjaProducts;

	static Action<List<IAPProduct>> _onReceivedProductsEvent;

    public static bool initialized { get; protected set; }

	public static void Initialize() {
        if (initialized) {
            return;
        }
        // The flag is set before any setup work, so a second call returns even if the first one
        // threw.
        initialized = true;

        TextAsset jsonDataText = (Resources.Load("gdata") as TextAsset);
        IAP.init(Utils.xorString(Encoding.UTF8.GetString(jsonDataText.bytes), "ninjawsome"));
        RequestProductData();
	}

	public static void RequestProductData() {
        string[] nonConsumableSkus = {
            BAG_OF_GEMS_PRODUCTID,
            BARREL_OF_GEMS_PRODUCTID,
            TREASURE_OF_GEMS_PRODUCTID
        };

        // collect all the skus for easy use below
        var allSkus = new string[nonConsumableSkus.Length];
        nonConsumableSkus.CopyTo(allSkus, 0);

        var validSkus = new string[]
                {
				BAG_OF_GEMS_PRODUCTID,
				BARREL_OF_GEMS_PRODUCTID,
				TREASURE_OF_GEMS_PRODUCTID
                };
        // The product list arrives through a callback, and until it runs GetProduct returns null
        // for every id.
        IAP.requestProductData(validSkus, allSkus, delegate( List<IAPProduct> productList )
        {
            ninjaProducts = productList;
        });
	}

	public static Prime31.IAPProduct GetProduct(string productID)
	{
		if (ninjaProducts != null) {
			for (int i = 0; i < ninjaProducts.Count; i++) {
				if (productID == ninjaProducts [i].productId) {
					return ninjaProducts [i];
				}
			}
		}

		// Also reached when the id is not in the cached list.
		return null;
	}

	public static void PurchaseGems(string productID, int amount, Action onComplete) {
		IAP.purchaseConsumableProduct(productID, delegate(bool didSucceed, string error, Prime31.GooglePurchase googlePurchase )
		{
			if(didSucceed) {
				PlayerStats.PlayerGemsIncrement(amount);

				Prime31.IAPProduct prod =  GetProduct(productID);
				AnalyticsManager.GemsPurchased(prod.price, productID, prod.currencyCode,googlePurchase.originalJson,googlePurchase.signature,googlePurchase.orderId);
			}

			if(!didSucceed) {
				Debug.Log( "purchase error: " + error );
			}

			// Runs on both success and failure.
			if (onComplete != null) {
				onComplete.Invoke();
			}
		});
	}
}
