// Stand-in for the Prime31 Google In-App Billing plugin (Android): a store where nobody pays. Nothing is owned unless a
// test's own call made it so (GoogleIAB.GrantOwnedForTest); a purchase never completes. Each call is recorded, and the
// answers come through GoogleIABManager's events, raised inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId { get; private set; }

	internal GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }

	internal GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}

public static class GoogleIAB
{
	// Google Play billing response codes, with the plugin's "message (response: code:description)" error text.
	const int UserCanceled = 1;
	const int ItemAlreadyOwned = 7;
	const int ItemNotOwned = 8;

	static readonly List<string> owned = new List<string>();

	/// <summary>
	/// FOR TESTS ONLY: makes the product owned, as if it had been bought earlier. Only a test's own call may use it;
	/// nothing in the stubs, the host or the game calls it.
	/// </summary>
	public static void GrantOwnedForTest(string productId)
	{
		if (!owned.Contains(productId))
		{
			owned.Add(productId);
		}
	}

	/// <summary>Sets billing up with the app's public key: billingSupportedEvent.</summary>
	public static void init(string publicKey)
	{
		Player.Record("GoogleIAB init");
		GoogleIABManager.RaiseBillingSupported();
	}

	/// <summary>Answers queryInventorySucceededEvent with every owned product and the requested skus.</summary>
	public static void queryInventory(string[] skus)
	{
		Player.Record("GoogleIAB queryInventory(" + string.Join(" ", skus) + "): owned " + owned.Count);
		List<GooglePurchase> purchases = owned.ConvertAll(id => new GooglePurchase(id));
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			skuInfos.Add(new GoogleSkuInfo(sku));
		}
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
	}

	/// <summary>
	/// Always purchaseFailedEvent: an owned product with "Item Already Owned" (7); any other with "User Canceled" (1), since
	/// nobody pays here.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		if (owned.Contains(sku))
		{
			Fail(sku, Error("Unable to buy item", ItemAlreadyOwned, "Item Already Owned"), ItemAlreadyOwned);
		}
		else
		{
			Fail(sku, Error("User canceled.", UserCanceled, "User Canceled"), UserCanceled);
		}
	}

	/// <summary>Consumes an owned product (it is then no longer owned): consumePurchaseSucceededEvent; else consumePurchaseFailedEvent.</summary>
	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku))
		{
			Player.Record("GoogleIAB consumeProduct(" + sku + "): consumed");
			GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase(sku));
		}
		else
		{
			string error = Error("Error consuming sku " + sku, ItemNotOwned, "Item not owned");
			Player.Record("GoogleIAB consumeProduct(" + sku + "): " + error);
			GoogleIABManager.RaiseConsumePurchaseFailed(error);
		}
	}

	static void Fail(string sku, string error, int response)
	{
		Player.Record("GoogleIAB purchaseProduct(" + sku + "): " + error);
		GoogleIABManager.RaisePurchaseFailed(error, response);
	}

	static string Error(string message, int response, string description)
	{
		return message + " (response: " + response + ":" + description + ")";
	}

	internal static void Reset()
	{
		owned.Clear();
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

	internal static void Reset()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}
