/*
 * Checks the store's purchase and restore notifications against Google billing, which here refuses
 * every purchase and reports as owned only the products a test grants. StartGame boots to the
 * dummy scene, attaches an observer for the two answer notifications and clears the records. Post
 * sends a request with the product id as button data and waits for the answer. Each test then
 * compares the observer's calls, the billing and analytics records, and Unlocked's summary of the
 * progress.
 */
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>The store's "PurchaseItem" and "RestorePurchase", answered by Google billing, which nobody pays here.</summary>
	public class InAppTests : TestGame
	{
		/// <summary>Observes the answers as the main menu does.</summary>
		class Store : MonoBehaviour
		{
			/// <summary>
			/// Each answer is prefixed with "success" or "other", so one list shows which
			/// notification carried which message.
			/// </summary>
			public readonly List<string> Calls = new List<string>();
			void InAppPurchaseSuccess(string message) { Calls.Add("success " + message); }
			void InAppOtherMessage(string message) { Calls.Add("other " + message); }
		}

		Store store;

		void StartGame()
		{
			Start();
			RunTo("DummyScene");
			store = new GameObject("Store").AddComponent<Store>();
			NotificationCentre.Me.AddObserver(store, "InAppPurchaseSuccess");
			NotificationCentre.Me.AddObserver(store, "InAppOtherMessage");
			// Cleared so that the assertions see only records made by the request under test.
			Player.Records.Clear();
		}

		void Post(string name, string data)
		{
			// The store itself is the sender and the product id travels as the button data. The
			// 150 frames let the billing answers arrive.
			NotificationCentre.Me.PostNotification(new Notification(store, name, new ButtonEventArgs(store, data, null)));
			Player.Frames(150);
		}

		/// <summary>What the progress has unlocked.</summary>
		static string Unlocked()
		{
			// Builds a summary such as "noads anna 500". It adds "noads" when ads are off, a
			// character name only when that character is both purchased and unlocked, and "combo"
			// for the pack, then ends with the coin count. A fresh progress gives just "500".
			PlayerPreferance p = PGS.Me.PlayerProgress;
			return (p.IsShowAds ? "" : "noads ") + (p.AnnaPurchased && p.AnnaUnlocked ? "anna " : "") + (p.BrukePurchased && p.BrukeUnlocked ? "bruke " : "")
				+ (p.LilyPurchased && p.LilyUnlocked ? "lily " : "") + (p.PurchasedCombo ? "combo " : "") + p.Coins;
		}

		/// <summary>The "Store" event to Flurry and to Unity Analytics.</summary>
		static void AssertStoreEvent(string value, string description)
		{
			// Both records must hold the pair in both directions, as in "Bruke Cave=Failed,
			// Failed=Bruke Cave".
			foreach (string sdk in new[] { "Flurry event Store {", "UnityAnalytics event Store {" })
				Assert.Contains(Player.Records, r => r.StartsWith(sdk) && r.Contains(value + "=" + description) && r.Contains(description + "=" + value));
		}

		/// <summary>
		/// Each row holds the product id, the text that follows "Congratulation!", the sale as a
		/// name plus a four-character price, and the expected Unlocked summary. The combo pack
		/// unlocks every item.
		/// </summary>
		public static TheoryData<string, string, string, string> NonConsumables = new TheoryData<string, string, string, string>
		{
			{ "com.cmtescape.noadsnew", "Ads has been removed", "Remove Ads 2.99", "noads 500" },
			{ "com.cmtescape.annakornanew", "Desert Safari unlocked", "Anna Korna 0.99", "anna 500" },
			{ "com.cmtescape.brukecavenew", "Jungle Run unlocked", "Bruke Cave 0.99", "bruke 500" },
			{ "com.cmtescape.lilyhooknew", "City Escape unlocked", "Lily Hook 0.99", "lily 500" },
			{ "com.cmtescape.combopacknew", "All enviornments unlocked", "Combo Pack 0.99", "noads anna bruke lily combo 500" },
		};

		[Theory]
		[InlineData("com.cmtescape.noadsnew", "Remove Ads")]
		[InlineData("com.cmtescape.coinpack2", "Coin Pack 2")]
		public void PurchaseIsRefusedUnpaid(string id, string description)
		{
			StartGame();
			Post("PurchaseItem", id);
			// The inventory query lists every configured product id, separated by spaces, and
			// finds none owned.
			Assert.Contains("GoogleIAB queryInventory(" + string.Join(" ", PGS.Me.InAppIDS) + "): owned 0", Player.Records);
			Assert.Contains("GoogleIAB purchaseProduct(" + id + "): User canceled. (response: 1:User Canceled)", Player.Records);
			Assert.Equal(new[] { "other Sorry!\n\nPurchase has been failed!\nTry Again..." }, store.Calls);
			AssertStoreEvent("Failed", description);
			// A refused purchase unlocks nothing and adds no coins.
			Assert.Equal("500", Unlocked());
		}

		[Fact]
		public void RestoreWithNothingOwnedSaysSo()
		{
			StartGame();
			Post("RestorePurchase", "");
			Assert.Equal(new[] { "other Sorry!\n\nThere are nothing to Restore" }, store.Calls);
			Assert.Equal("500", Unlocked());
		}

#pragma warning disable xUnit1026 // a restore shows no message and logs no sale
		/// <summary>
		/// This theory leaves the message and sale columns unused, which is why the xUnit
		/// unused-parameter warning is disabled around it.
		/// </summary>
		[Theory]
		[MemberData(nameof(NonConsumables))]
		public void RestoreUnlocksOwnedNonConsumableAndConsumesConsumable(string id, string message, string sale, string unlocked)
		{
			StartGame();
			// A coin pack owned alongside the item shows that restore consumes consumables but
			// keeps non-consumables owned.
			GoogleIAB.GrantOwnedForTest("com.cmtescape.coinpack1");
			GoogleIAB.GrantOwnedForTest(id);
			Post("RestorePurchase", "");
			Assert.Equal(new[] { "other Congratulation!\n\nAll your purchased items\nare available now" }, store.Calls);
			Assert.Equal(unlocked, Unlocked());
			Assert.Contains("GoogleIAB consumeProduct(com.cmtescape.coinpack1): consumed", Player.Records);
			// A restore neither consumes the non-consumable nor logs a successful sale.
			Assert.DoesNotContain(Player.Records, r => r.Contains("consumeProduct(" + id) || r.Contains("Successfull"));
		}
#pragma warning restore xUnit1026

		[Fact]
		public void RestoreKeepsAndUnlocksLegacyNonConsumables()
		{
			StartGame();
			// Ids without the "new" suffix still unlock their items and are never consumed.
			foreach (string id in new[] { "noads", "annakorna", "brukecave", "lilyhook", "combopack" })
				GoogleIAB.GrantOwnedForTest("com.cmtescape." + id);
			Post("RestorePurchase", "");
			Assert.Equal("noads anna bruke lily combo 500", Unlocked());
			Assert.DoesNotContain(Player.Records, r => r.Contains("consumeProduct"));
		}

		[Theory]
		[MemberData(nameof(NonConsumables))]
		public void PurchaseOfOwnedNonConsumableSucceeds(string id, string message, string sale, string unlocked)
		{
			StartGame();
			GoogleIAB.GrantOwnedForTest(id);
			Post("PurchaseItem", id);
			Assert.Equal(new[] { "success Congratulation!\n\n" + message + " successfully" }, store.Calls);
			Assert.Equal(unlocked, Unlocked());
			// For "Remove Ads 2.99", dropping the last five characters gives "Remove Ads", and the
			// last four characters give the price "2.99".
			string description = sale.Substring(0, sale.Length - 5);
			AssertStoreEvent("Successfull", description);
			Assert.Contains("UnityAnalytics transaction " + id + " " + sale.Substring(sale.Length - 4) + " USD", Player.Records);
			// The item is already owned, so the purchase completes with no billing purchase or
			// consume call.
			Assert.DoesNotContain(Player.Records, r => r.Contains("purchaseProduct") || r.Contains("consumeProduct"));
		}
	}
}
