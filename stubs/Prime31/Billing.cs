// Stand-in for Prime31's in-app billing (IAP, IAPProduct, GoogleIABManager), not the store: billing
// is supported, product data lists the products asked for, and every purchase fails (unpaid)
// unless a test itself sets purchasesSucceed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
	public string productId;
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
}

public static class IAP
{
	public static bool purchasesSucceed;

	public static void init(string androidPublicKey)
	{
		GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	// The Android store answers with the second list, its product ids.
	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		List<IAPProduct> products = new List<IAPProduct>();
		foreach (string sku in androidSkus)
			products.Add(new IAPProduct { productId = sku });
		completionHandler(products);
	}

	public static void purchaseConsumableProduct(string productId, Action<bool> completionHandler)
	{
		Debug.Log("purchase " + productId + (purchasesSucceed ? " paid" : " not paid"));
		completionHandler(purchasesSucceed);
	}
}
