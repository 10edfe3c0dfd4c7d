/*
 * Handles Google Play in-app billing for the game. A buy or restore request arrives as a UI
 * notification, and each one triggers an inventory query whose result decides whether to buy,
 * consume or grant. Granting goes through PurchaseSuccessful, which writes unlocks, ad flags or
 * coins into the shared player progress and posts a message for the UI. The fields pID and
 * isRestore carry the current request from PurchaseItem or RestorePurchase to the asynchronous
 * billing callbacks, so only one request is tracked at a time. Billing callbacks are subscribed in
 * OnEnable and removed in OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class InAppManager : Singleton<InAppManager> {
	/// <summary>
	/// Non-consumable product ids, in both legacy and "new" variants, each followed by a comma so
	/// that a lookup of an id plus a comma finds an entry. Ids not found in the list are treated as
	/// consumable coin packs and get consumed.
	/// </summary>
	private const string NON_CONSU_PRODUCTS = "com.cmtescape.noadsnew,com.cmtescape.annakornanew,com.cmtescape.brukecavenew,com.cmtescape.lilyhooknew,com.cmtescape.combopacknew,com.cmtescape.noads,com.cmtescape.annakorna,com.cmtescape.brukecave,com.cmtescape.lilyhook,com.cmtescape.combopack,";
	
	private string lastLayer;
	/// <summary>
	/// Rebuilt on every event in SendAanalytics, so no keys from an earlier event carry over.
	/// </summary>
	private Dictionary<string, string> flurryDict = new Dictionary<string, string>();
	private Dictionary<string, object> unityDict = new Dictionary<string, object>();
	/// <summary>
	/// Product id of the latest buy request. It is read after the inventory query to start or grant
	/// the purchase, and by PurchaseFail for analytics.
	/// </summary>
	private string pID;
	/// <summary>
	/// Selects the restore branches of the inventory handler and suppresses success popups and
	/// analytics in PurchaseSuccessful. It is cleared when a restore finishes or the query fails.
	/// </summary>
	private bool isRestore;
	
	// Use this for initialization
	void Awake () {
		// Publishes this instance through the singleton accessor, then subscribes to the two UI
		// notifications that start a buy or a restore.
		Singleton<InAppManager>.Me = this;
		SingletonAuto<NotificationCentre>.Me.AddObserver(this, "PurchaseItem");
		SingletonAuto<NotificationCentre>.Me.AddObserver(this, "RestorePurchase");	
		isRestore = false;
		MyDebug.Log ("InAppManager::Awake => isRestore? " + isRestore);
	}
	
	void Start() {
		// Initialises billing with the key read from the loaded XML configuration.
		GoogleIAB.init(LoadXML.XmlInfo.GoogleIABKey);
	}
	
	void OnEnable() {		
		// Listen to all events
		GoogleIABManager.billingSupportedEvent += IABBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += IABBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += IABQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += IABQueryInventoryFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += IABPurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent += IABPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += IABPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += IABConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += IABConsumePurchaseFailed;
	}

	void OnDisable() {		
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= IABBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= IABBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent -= IABQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= IABQueryInventoryFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= IABPurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent -= IABPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= IABPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= IABConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= IABConsumePurchaseFailed;
	}
	
	public void RestorePurchase(ButtonEventArgs args) {
		// The flag is set before the query because the result arrives later in
		// IABQueryInventorySucceeded, which reads the flag to pick the restore branch.
		isRestore = true;
		SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "PopupOut", new ButtonEventArgs(this, "In-Apps", null)));
		GoogleIAB.queryInventory(Singleton<PGS>.Me.InAppIDS);
	}
	
	public void PurchaseItem(ButtonEventArgs args) {
		// args.Data holds the product id. The id is stored and restore mode is cleared, then owned
		// items are queried first so that a consumable still owned from an earlier purchase can be
		// consumed before buying again.
		string itemToPur = args.Data;
		MyDebug.Log ("InAppManager::PurchaseItem => " + itemToPur);
		this.pID = itemToPur;
		isRestore = false;
		GoogleIAB.queryInventory(Singleton<PGS>.Me.InAppIDS);
	}
	
	/// <summary>
	/// Applies the reward for one product id, with the legacy and "new" ids of a product sharing a
	/// case. A single unlock also sets PurchasedCombo when CheckAllPackage reports that all
	/// packages are owned, and the combo pack sets every unlock and turns ads off. An unknown id
	/// matches no case and changes no progress, but the dialog is still hidden and analytics are
	/// still sent.
	/// </summary>
	void PurchaseSuccessful (string data) {
		MyDebug.Log ("InAppManager::PurchaseSuccessful => Item: " + data);
		switch (data) {
			case "com.cmtescape.noads"://When user click No Ads
			case "com.cmtescape.noadsnew"://When user click No Ads
				if (!isRestore) {
					SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\nAds has been removed successfully"));
				}
				Singleton<PGS>.Me.PlayerProgress.IsShowAds = false;
				if (Singleton<GS>.Me.CheckAllPackage()) {
		 			Singleton<PGS>.Me.PlayerProgress.PurchasedCombo = true;
		 		}
				break;
			case "com.cmtescape.annakorna"://When user click Anna Korna
			case "com.cmtescape.annakornanew"://When user click Anna Korna
				if (!isRestore) {
					SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\nDesert Safari unlocked successfully"));
				}
		 		Singleton<PGS>.Me.PlayerProgress.AnnaPurchased = true;
				Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked = true;
				if (Singleton<GS>.Me.CheckAllPackage()) {
		 			Singleton<PGS>.Me.PlayerProgress.PurchasedCombo = true;
		 		}
				break;
			case "com.cmtescape.brukecave"://When user click Bruke Cave
			case "com.cmtescape.brukecavenew"://When user click Bruke Cave
				if (!isRestore) {
					SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\nJungle Run unlocked successfully"));
				}
		 		Singleton<PGS>.Me.PlayerProgress.BrukePurchased = true;
				Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked = true;
				if (Singleton<GS>.Me.CheckAllPackage()) {
		 			Singleton<PGS>.Me.PlayerProgress.PurchasedCombo = true;
		 		}
				break;
			case "com.cmtescape.lilyhook"://When user click Lily Hook
			case "com.cmtescape.lilyhooknew"://When user click Lily Hook
				if (!isRestore) {
					SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\nCity Escape unlocked successfully"));
				}
		 		Singleton<PGS>.Me.PlayerProgress.LilyPurchased = true;
				Singleton<PGS>.Me.PlayerProgress.LilyUnlocked = true;
		 		if (Singleton<GS>.Me.CheckAllPackage()) {
		 			Singleton<PGS>.Me.PlayerProgress.PurchasedCombo = true;
		 		}
				break;
			case "com.cmtescape.combopack"://When user click Combo Pack
			case "com.cmtescape.combopacknew"://When user click Combo Pack
				if (!isRestore) {
					SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\nAll enviornments unlocked successfully"));
				}
				Singleton<PGS>.Me.PlayerProgress.PurchasedCombo = true;
				Singleton<PGS>.Me.PlayerProgress.IsShowAds = false;
				Singleton<PGS>.Me.PlayerProgress.BrukePurchased = true;
				Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked = true;
				Singleton<PGS>.Me.PlayerProgress.AnnaPurchased = true;
				Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked = true;
				Singleton<PGS>.Me.PlayerProgress.LilyPurchased = true;
				Singleton<PGS>.Me.PlayerProgress.LilyUnlocked = true;
				break;
			// Coin packs add to the balance and show their popup even when isRestore is set; for
			// example, coinpack2 turns 500 coins into 10500.
			case "com.cmtescape.coinpack1":
				SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\n5000 Coins purchased successfully"));
				Singleton<PGS>.Me.PlayerProgress.Coins = Singleton<PGS>.Me.PlayerProgress.Coins + 5000;
				break;
			case "com.cmtescape.coinpack2":
				SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\n10000 Coins purchased successfully"));
				Singleton<PGS>.Me.PlayerProgress.Coins = Singleton<PGS>.Me.PlayerProgress.Coins + 10000;
				break;
			case "com.cmtescape.coinpack3":
				SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppPurchaseSuccess", "Congratulation!\n\n20000 Coins purchased successfully"));
				Singleton<PGS>.Me.PlayerProgress.Coins = Singleton<PGS>.Me.PlayerProgress.Coins + 20000;
				break;
		}
		
		// Only fresh purchases are recorded in analytics, so restored items are granted silently.
		if (!isRestore) {
			SendAanalytics(data, "Successfull");
		}		
		EtceteraAndroid.hideProgressDialog();
	}
	
	/// <summary>
	/// Shows the message through the InAppOtherMessage notification and logs the event against pID,
	/// the latest requested product. A null or empty analyticValue skips logging.
	/// </summary>
	void PurchaseFail (string message, string analyticValue) {
		SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppOtherMessage", message));
		if (!string.IsNullOrEmpty(analyticValue))
			SendAanalytics(pID, analyticValue);
	}
	
	/// <summary>
	/// Maps the id to a readable name and a USD price; an unlisted id keeps its raw id as the name
	/// and a price of 0.99. For example, coinpack2 with "Successfull" logs {"Successfull": "Coin
	/// Pack 2", "Coin Pack 2": "Successfull"} to Flurry and Unity Analytics, then records a 1.99
	/// USD transaction.
	/// </summary>
	private void SendAanalytics(string productID, string analyticValue) {
		string description = productID;
		float amount = 0.99f;
		switch (productID) {
			case "com.cmtescape.noads":
			case "com.cmtescape.noadsnew":
				description = "Remove Ads";
				amount = 2.99f;
				break;
			case "com.cmtescape.annakorna":
			case "com.cmtescape.annakornanew":
				description = "Anna Korna";
				amount = 0.99f;
				break;
			case "com.cmtescape.brukecave":
			case "com.cmtescape.brukecavenew":
				description = "Bruke Cave";
				amount = 0.99f;
				break;
			case "com.cmtescape.lilyhook":
			case "com.cmtescape.lilyhooknew":
				description = "Lily Hook";
				amount = 0.99f;
				break;
			case "com.cmtescape.combopack":
			case "com.cmtescape.combopacknew":
				description = "Combo Pack";
				amount = 0.99f;
				break;
			case "com.cmtescape.coinpack1":
				description = "Coin Pack 1";
				amount = 0.99f;
				break;
			case "com.cmtescape.coinpack2":
				description = "Coin Pack 2";
				amount = 1.99f;
				break;
			case "com.cmtescape.coinpack3":
				description = "Coin Pack 3";
				amount = 2.99f;
				break;
		}
		
		flurryDict = new Dictionary<string, string>();
		// The pair is stored in both directions, so analyticValue and description must differ,
		// since Dictionary.Add throws on a duplicate key.
		flurryDict.Add(analyticValue, description);
		flurryDict.Add(description, analyticValue);		
		Prime31.FlurryAnalytics.logEvent("Store", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add(analyticValue, description);
		unityDict.Add(description, analyticValue);
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
		// Only successful purchases become revenue transactions; failures are logged as custom
		// events alone.
		if (analyticValue.Equals("Successfull"))
			UnityEngine.Cloud.Analytics.UnityAnalytics.Transaction(productID, (decimal)amount, "USD");
	}
	
	#region IAB EVENTs
	void IABBillingSupported() {
		MyDebug.Log ("InAppManager::IABBillingSupported =>");
	}
	
	void IABBillingNotSupported(string error) {
		MyDebug.Log ("InAppManager::IABBillingNotSupported: " + error);
	}
	
	void IABQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		// Runs as a coroutine so that the purchase branch can wait after consuming items before it
		// buys.
		StartCoroutine(IABQueryInventorySucceeded1(purchases, skus));
	}
	
	IEnumerator IABQueryInventorySucceeded1(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {	
		bool isConsumption = false;
		EtceteraAndroid.hideProgressDialog();
		MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => purchases owned: " + purchases.Count + ", total item in store: " + skus.Count);
		// Null lists show an error popup and end the coroutine.
		if (purchases == null || skus == null) {
			SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppOtherMessage", "Sorry!\n\nNot able to retrive purchse list from Google, please try after some time."));
			yield break;
		}
		// There are four branches, chosen by owned count and mode. A purchase with nothing owned
		// buys pID at once. A purchase with owned items consumes the consumables, grants pID if it
		// is already an owned non-consumable, and otherwise buys it. A restore grants each owned
		// non-consumable, and a restore with nothing owned reports that.
		if (purchases.Count <= 0 && !isRestore) {
			//try to purchase item via item id...
			MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => Trying fresh purchase for" + pID);
			GoogleIAB.purchaseProduct(pID);
		}
		else if (purchases.Count > 0 && !isRestore) {
			for (int i = 0; i < purchases.Count; i++) {
				// The id plus a trailing comma is searched for in the list. A miss marks a
				// consumable, which is consumed so that it can be bought again.
				if (!NON_CONSU_PRODUCTS.Contains(purchases[i].productId + ",")) {//claim the non consumable product if available
					MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => Conusming consumable items: " + purchases[i].productId + " via in loop");
					isConsumption = true;
					GoogleIAB.consumeProduct(purchases[i].productId);
					continue;
				}
				else {
					// An owned non-consumable that matches the request is granted directly, and no
					// purchase starts.
					if (pID == purchases[i].productId ) {
						MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => non-consumable items: " + purchases[i].productId + " making sucessfull");
						this.PurchaseSuccessful(purchases[i].productId);
						yield break;
					}
				}
			}
			if (isConsumption) {
				// Consume requests were sent without waiting for their callbacks, so the
				// two-second pause gives them time before purchaseProduct runs.
				yield return new WaitForSeconds(2);
			}
			MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => trying after process of consuption:");
			GoogleIAB.purchaseProduct(pID);//try to purchase anyway after all process as valid user can have all consumation...
		}
		else if(isRestore && purchases.Count > 0) {
			for (int i = 0; i < purchases.Count; i++) {
				// Here both ends of the id are comma-bounded, so an id matches only a whole list
				// entry. Consumables found during a restore are consumed with no coin grant.
				if (!("," + NON_CONSU_PRODUCTS).Contains("," + purchases[i].productId + ",")) {//claim the non consumable product if available
					MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => Conusming consumable items: " + purchases[i].productId + " via in loop");
					GoogleIAB.consumeProduct(purchases[i].productId);
					continue;
				}
				else {
					MyDebug.Log ("InAppManager::IABQueryInventorySucceeded => restore non-consumable items: " + purchases[i].productId);
					PurchaseSuccessful(purchases[i].productId);
				}
			}
			// The popup appears once after the loop, and clearing isRestore returns later
			// callbacks to purchase mode.
			SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppOtherMessage", "Congratulation!\n\nAll your purchased items\nare available now"));
			isRestore = false;
		}
		else if (purchases.Count <= 0 && isRestore) {
			MyDebug.Log ("Nothing to Restore");
			SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "InAppOtherMessage", "Sorry!\n\nThere are nothing to Restore"));
			isRestore = false;
		}
		EtceteraAndroid.hideProgressDialog();
	}
	
	void IABQueryInventoryFailed(string error) {
		MyDebug.Log ("InAppManager::IABQueryInventoryFailed => ERROR: " + error);
		// Both modes log "Failed" against pID, and only the popup text differs. isRestore is then
		// cleared so the next result is handled as a purchase.
		if (!isRestore) {
			PurchaseFail("Sorry!\n\nPurchase has been failed!\nTry Again...", "Failed");
		}
		else {
			PurchaseFail("Sorry!\n\nRestore Failed, Try after some time...", "Failed");
		}
		EtceteraAndroid.hideProgressDialog();
		isRestore = false;
	}
	
	void IABPurchaseCompleteAwaitingVerification(string purchaseData, string signature) {		
		MyDebug.Log ("InAppManager::IABPurchaseCompleteAwaitingVerification => purchaseData: " + purchaseData + " --- signature: " + signature);
	}
	
	void IABPurchaseSucceeded(GooglePurchase purchase) {
		// The reward is applied first. Consumables are then consumed so that the same coin pack
		// can be bought again, while non-consumables stay owned for later restores.
		PurchaseSuccessful(purchase.productId);
		//in case of already purchase item do consume...
		if (!NON_CONSU_PRODUCTS.Contains(purchase.productId + ",")) { 
			MyDebug.Log ("InAppManager::IABPurchaseSucceeded => Conusming item after purchase" + purchase.productId);
			GoogleIAB.consumeProduct(purchase.productId);
		}
	}
	
	void IABPurchaseFailed(string error, int response) {
		MyDebug.Log ("InAppManager::IABPurchaseFailed => ERROR: " + error + " RESPONSE: " + response);
		// Shown and logged like a failed query, but isRestore is left unchanged.
		EtceteraAndroid.hideProgressDialog();
		PurchaseFail("Sorry!\n\nPurchase has been failed!\nTry Again...", "Failed");
	}
	
	void IABConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		MyDebug.Log ("InAppManager::IABConsumePurchaseSucceeded => " + purchase.productId);
	}
	
	void IABConsumePurchaseFailed(string error) {
		MyDebug.Log ("InAppManager::IABConsumePurchaseFailed => " + error);
	}
	#endregion
}
