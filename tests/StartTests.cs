/*
 * xUnit tests that start the game through TestGame, run frames until "DummyScene" is loaded, and
 * then check the state held by PGS and GS and the files written to the test's own data folder.
 * Most tests start the game two or three times in one test, so that a later start reads back what
 * an earlier one saved.
 */
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace GameTests
{
	public class StartTests : TestGame
	{
		[Fact]
		public void OfflineStartPlaysAsGuestAndSavesProfileAndProgress()
		{
			Start();
			RunTo("DummyScene");
			Assert.Equal("Guest", PGS.Me.Profile.EMailID);
			Assert.Equal("logout", PGS.Me.Profile.Status);
			Assert.Equal(500f, PGS.Me.PlayerProgress.Coins);
			Assert.Contains("cmt2highscores", File.ReadAllText(Path.Combine(Data, "Guest.dat")));
			Assert.StartsWith("<?xml", File.ReadAllText(Path.Combine(Data, "GarviZoDetail.dat")));
			Assert.Empty(Player.Errors);
		}

		[Fact]
		public void CommaDecimalDeviceFindsItsScreenShape()
		{
			var culture = System.Globalization.CultureInfo.CurrentCulture;
			// "de-DE" writes decimals with a comma, and the finally block puts the old culture
			// back so that later tests parse numbers as before.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Start();
				Screen.SetResolution(1200, 800, true);
				// One frame runs after the 1200 by 800 resolution change, and the asserts then
				// expect landscape and a camera value of -21.5.
				Player.Frames(1);
			}
			finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
			Assert.True(PGS.Me.IsLandscape);
			Assert.Equal(-21.5f, PGS.Me.CamYKeyboard);
		}

		[Fact]
		public void SecondStartReadsTheSavedProgressBack()
		{
			Start();
			RunTo("DummyScene");
			// The changed coins and score only reach disk through the explicit save, and that is
			// what the second start must read back.
			PGS.Me.PlayerProgress.Coins = 1234;
			PGS.Me.PlayerProgress.LocalLeaderboards.Report("cmt2highscores", "Guest", 42);
			PGS.Me.SavePlayerPreferences();

			Start();
			RunTo("DummyScene");
			Assert.Equal(1234f, PGS.Me.PlayerProgress.Coins);
			Assert.Equal("42", GS.Me.GetHighScore("cmt2highscores"));
			Assert.True(PGS.Me.Profile.IsDownloaded);
		}

		[Fact]
		public void OlderSaveIsMigratedOnce()
		{
			Start();
			RunTo("DummyScene");
			// The save is marked as written by version 2.0. The next start is expected to change
			// the controls, set coins to 1000 and raise the version, and the third start checks
			// that coins stay at 1000.
			PGS.Me.PlayerProgress.AppVersion = 2.0f;
			PGS.Me.PlayerProgress.Controls = ControlStyle.Swipe;
			PGS.Me.SavePlayerPreferences();

			Start();
			RunTo("DummyScene");
			Assert.Equal(ControlStyle.Accelerometer, PGS.Me.PlayerProgress.Controls);
			Assert.Equal(1000f, PGS.Me.PlayerProgress.Coins);
			Assert.Equal(GS.APPLICATION_VERSION, PGS.Me.PlayerProgress.AppVersion);

			Start();
			RunTo("DummyScene");
			Assert.Equal(1000f, PGS.Me.PlayerProgress.Coins);
		}

		[Fact]
		public void LoggedInStartImportsOldPlayerPrefsOnce()
		{
			Start();
			RunTo("DummyScene");
			PGS.Me.Profile.Status = "login";
			PGS.Me.Profile.EMailID = "old@player.example";
			PGS.Me.SaveLoginInformation();
			// These PlayerPrefs keys are set after a login save. The next start is expected to
			// read them into progress and then delete them.
			PlayerPrefs.SetFloat("MusicValue", 0.7f);
			PlayerPrefs.SetInt("UnlockPlayer", 2);
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.SetInt("TotalPlayer", 1);
			PlayerPrefs.SetString("PlayerName1", "Old");
			PlayerPrefs.SetFloat("PlayerScore1", 12);

			Start();
			RunTo("DummyScene");
			PlayerPreferance progress = PGS.Me.PlayerProgress;
			Assert.True(progress.AnnaUnlocked && progress.BrukeUnlocked && !progress.LilyUnlocked);
			Assert.True(progress.NatashaUnlocked);
			Assert.False(progress.IsShowAds);
			Assert.Equal(0.7f, progress.MusicVolume);
			Assert.Equal("12", GS.Me.GetHighScore("cmt2highscores"));
			Assert.False(PlayerPrefs.HasKey("MusicValue"));
			// The expected file name has the '@' of the login replaced by '+'.
			Assert.True(File.Exists(Path.Combine(Data, "old+player.example.dat")));
		}

		[Fact]
		public void EncryptedSaveLoadsBack()
		{
			Start();
			RunTo("DummyScene");
			// With encryption on, the saved text must not contain the plain field name "Coins".
			PGS.Me.IsEncryptDataFile = true;
			PGS.Me.PlayerProgress.Coins = 777;
			PGS.Me.SavePlayerPreferences();
			string saved = File.ReadAllText(Path.Combine(Data, "Guest.dat"));
			Assert.DoesNotContain("Coins", saved);

			Start();
			RunTo("DummyScene");
			Assert.Equal(777f, PGS.Me.PlayerProgress.Coins);
		}

		[Fact]
		public void CorruptSaveFallsBackToDefaultProgress()
		{
			Start();
			RunTo("DummyScene");
			PGS.Me.PlayerProgress.Coins = 1234;
			// The XML is cut off inside Coins, and the assert expects LoadMainGame to fall back to
			// the default of 500.
			File.WriteAllText(Path.Combine(Data, "Guest.dat"), "<?xml version=\"1.0\"?><PlayerPreferance><Coins>not a number");

			PGS.Me.LoadMainGame();
			Assert.Equal(500f, PGS.Me.PlayerProgress.Coins);
		}
	}
}
