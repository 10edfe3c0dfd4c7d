/*
 * Drives the ad manager through the game's start-up and checks which ad network answers each
 * placement, using an observer component and the host's records. StartOnline boots online as a
 * guest and waits past the settings re-read, so each test starts with the ads configuration
 * loaded. Tests then change the networks' fill, the reward zone, the no-ads flag, the stored
 * daily-ad time or the server's ads answer, and compare the resulting records and notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using UnityEngine;
using Xunit;

namespace GameTests
{
	public class AdsTests : TestGame
	{
		/// <summary>Observes the ad notifications as MainMenuUI does.</summary>
		public class AdsObserver : MonoBehaviour
		{
			/// <summary>
			/// Network names, in the order their AdsSuccessfull notifications arrived.
			/// </summary>
			public readonly List<string> Shown = new List<string>();
			public int Fails;
			void Awake()
			{
				// Kept across scene loads so that notifications posted in later scenes still reach
				// it.
				DontDestroyOnLoad(gameObject);
				NotificationCentre.Me.AddObserver(this, "AdsSuccessfull");
				NotificationCentre.Me.AddObserver(this, "AdsFail");
			}
			void AdsSuccessfull(string network) { Shown.Add(network); }
			void AdsFail() { Fails++; }
		}

		/// <summary>Starts online as a guest (a build that does not ask for a login) and runs past the settings re-read.</summary>
		AdsObserver StartOnline()
		{
			Start(true);
			PGS.Me.IsAskLogin = false;
			AdsObserver ads = new GameObject("AdsObserver").AddComponent<AdsObserver>();
			RunTo("DummyScene");
			// 600 frames let the online start finish re-reading the ads settings before any test
			// looks at them.
			Player.Frames(600);
			Assert.Empty(Player.Errors);
			return ads;
		}

		[Fact]
		public void ChainFallsBackToAdsFailWhenNoNetworkFills()
		{
			AdsObserver ads = StartOnline();
			// With no network filling, the whole chain ends in exactly one AdsFail.
			AdNetworks.Fill = false;
			Player.Records.Clear();
			AdsManager.Me.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
			Assert.Contains("AdMob requestInterstital(admob-interstitial-id): no fill", Player.Records);
			Assert.Equal(1, ads.Fails);
		}

		[Fact]
		public void AnInterstitialLoadedWhileHiddenPostsItsSuccessWhenAPlacementShowsIt()
		{
			AdsObserver ads = StartOnline();
			ads.Shown.Clear();
			// Hidden first so that the request below only loads the interstitial; its success must
			// wait until a placement displays it.
			AdsManager.Me.HideInterstitial();
			Prime31.AdMobAndroid.requestInterstital("admob-interstitial-id");
			Assert.Empty(ads.Shown);
			AdsManager.Me.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
			Assert.Contains("AdMob displayInterstital: shown", Player.Records);
			Assert.Equal(new[] { "AdMobInterstitial" }, ads.Shown);
		}

		[Fact]
		public void RewardVideoPostsSuccessOnceAndSavesV4VCCoins()
		{
			AdsObserver ads = StartOnline();
			// The AdColony V4VC zone pays 50 coins, so the saved total after a restart is the old
			// total plus 50.
			AdNetworks.SetV4VCZone(LoadXML.AdColonyInfo.Android.V4VCZone, "Coins", 50);
			ads.Shown.Clear();
			float coins = PGS.Me.PlayerProgress.Coins;
			AdsManager.Me.ShowAds(AdsPlaceArea.FreeCoins);
			Assert.Equal(new[] { "AdColony" }, ads.Shown);
			Assert.False(GameEngine.IsPaused);

			// A fresh start reloads the progress, which shows the reward was saved and not only
			// held in memory.
			Start();
			RunTo("DummyScene");
			Assert.Equal(coins + 50, PGS.Me.PlayerProgress.Coins);
		}

		[Fact]
		public void BannerShowsThroughAdMobAndRemoveAdsSilencesEveryPlacement()
		{
			AdsObserver ads = StartOnline();
			AdsManager.Me.ShowAds(AdsType.Banner);
			Assert.Contains("AdMob createBanner(admob-banner-id, smartBanner, BottomCenter): received", Player.Records);

			// With IsShowAds off, every placement stops before any network is asked: no records,
			// no success and no fail.
			PGS.Me.PlayerProgress.IsShowAds = false;
			ads.Shown.Clear();
			Player.Records.Clear();
			AdsManager.Me.ShowAds(AdsType.Banner);
			foreach (AdsPlaceArea place in Enum.GetValues(typeof(AdsPlaceArea)))
				AdsManager.Me.ShowAds(place, AdsType.FullScreen);
			Assert.Empty(Player.Records);
			Assert.Empty(ads.Shown);
			Assert.Equal(0, ads.Fails);
		}

		[Fact]
		public void DailyAdShowsOncePer24Hours()
		{
			Assert.Equal(new[] { "AdMobInterstitial" }, StartOnline().Shown);
			Assert.Empty(StartOnline().Shown);

			// The first start shows the daily interstitial and the second, still inside the
			// window, shows none. Backdating the stored time by 25 hours, past the 24-hour window,
			// makes the next start show it again.
			PGS.Me.PlayerProgress.DailyOneTimeAd = DateTime.UtcNow.AddHours(-25).ToString("dd-MMM-yyyy HH:mm:ss");
			PGS.Me.SavePlayerPreferences();
			Assert.Single(StartOnline().Shown);
		}

		[Fact]
		public void ServiceAnswerIsStoredAndErrorAnswerIgnored()
		{
			StartOnline();
			string local = Path.Combine(Data, "PreLoadAdsSettings.xml");
			// The answer is the local settings with the main menu placement switched to Flurry, so
			// a stored answer shows both in the file and in which network the menu asks.
			string answer = File.ReadAllText(local).Replace("mainmenu:chartboost", "mainmenu:flurry");
			string kept = Path.Combine(Game.Server(null, 0).DataFolder, LoadXML.AdsAppCode + ".ads.xml");
			File.WriteAllText(kept, answer);
			try
			{
				NotificationCentre.Me.PostNotification(null, "ReadXMLFromWeb");
				Player.Frames(600);
				Assert.Equal(answer, File.ReadAllText(local));
				AdsManager.Me.ShowAds(AdsPlaceArea.MainMenu);
				Assert.Contains("Flurry checkIfAdIsAvailable(flurry-fullscreen-space): available", Player.Records);

				// An app code the server has no file for gives an error answer, which must leave
				// the local copy unchanged.
				LoadXML.AdsAppCode = "NOSUCHAPP";
				NotificationCentre.Me.PostNotification(null, "ReadXMLFromWeb");
				Player.Frames(600);
				Assert.Equal(answer, File.ReadAllText(local));
			}
			finally
			{
				// Removed so that later tests start without this server answer.
				File.Delete(kept);
			}
		}
	}
}
