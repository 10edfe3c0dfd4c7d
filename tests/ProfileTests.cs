/*
 * Tests the online profile scene: sign-up, log-in, password reset, verification expiry, the social
 * sign-in, the profile overlay reached from the main menu, and guest play. Accounts are made
 * through the game's service client against the test server. They are changed by editing the
 * server's XML account file, and what the scene shows is read from the alert it opens. Each
 * expected alert text is looked up by result code from the English regional texts. Input goes
 * through taps on named fields and the touch keyboard, one frame per field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Host;
using IxlaVel.Gaming.Engine;
using StandIns;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>The profile scene online, driven as a player: taps on its fields and buttons, typing, answers to alerts.</summary>
	public class ProfileTests : TestGame
	{
		/// <summary>
		/// One frame after the profile scene loads, its panels exist and can be tapped.
		/// </summary>
		void StartProfile()
		{
			Start(online: true);
			RunTo("ProfileUILandscape");
			Player.Frames(1);
		}

		/// <summary>
		/// Gives "p", 16 hex digits of a new GUID and a fixed domain, so each test gets an address
		/// no other account uses.
		/// </summary>
		static string NewEMail() { return "p" + Guid.NewGuid().ToString("N").Substring(0, 16) + "@example.com"; }

		/// <summary>An e-mail account made through the game's own service client, as another device would.</summary>
		static string CreateAccount(string password = "secret1")
		{
			// The server is started first so the account call has something to reach.
			StartServer();
			string email = NewEMail();
			// 101 is the service's result for a created account, the same code whose text the
			// sign-up alert shows.
			Assert.Equal(101, _WebServiceManagerBase.CreateProfile("Ann", "Lee", email, password, "EMail"));
			return email;
		}

		/// <summary>Changes an account in the service's file, as the verification link or the passing of time would.</summary>
		static void EditAccount(string email, string attribute, string value)
		{
			// The account file in the server's data folder is loaded and the single matching
			// account is changed and saved. Single throws if the address matches none or several
			// accounts.
			string file = Path.Combine(Game.Server(null, 0).DataFolder, AccountService.FileName);
			XDocument doc = XDocument.Load(file);
			doc.Root.Elements("Account").Single(a => (string)a.Attribute("EmailID") == email).SetAttributeValue(attribute, value);
			doc.Save(file);
		}

		static void Fill(string field, string text)
		{
			Assert.True(Game.Tap(field), field);
			// The tap opens the touch keyboard on the field. Typing into it must succeed, and one
			// frame lets the field take the text.
			Assert.True(TouchScreenKeyboard.Type(text));
			Player.Frames(1);
		}

		static void Press(string button) { Assert.True(Game.Tap(button), button); }

		static void AssertAlert(string code)
		{
			// The open alert's message must equal the English text for the code. With no alert
			// open the actual value is null and the check fails.
			Assert.Equal(MultilingualManager.GetRegionalText(code, "English").Message, EtceteraAndroid.OpenAlert?.Message);
		}

		static void LogIn(string email, string password)
		{
			Fill("BGEMailLI", email);
			Fill("BGPasswordLI", password);
			Press("06_Log In");
		}

		static void SignUp(string first, string last, string email, string password, string retype)
		{
			// This button switches to the sign-up panel before the fields are filled.
			Press("02_Note");
			Fill("BGFName", first);
			Fill("BGLName", last);
			Fill("BGEMail", email);
			Fill("BGPassword", password);
			Fill("BGRetypePassword", retype);
			Press("09_Submit");
		}

		[Fact]
		public void SignUpCreatesTheAccountAndEntersTheGame()
		{
			StartProfile();
			string email = NewEMail();
			SignUp("Ann", "Lee", email, "secret1", "secret1");

			AssertAlert("101");
			RunTo("DummyScene");
			Assert.Equal(email, PGS.Me.Profile.EMailID);
			Assert.Equal("LOGIN", PGS.Me.Profile.Status);
			Assert.Equal("No", PGS.Me.Profile.IsVerified);
			Assert.NotEmpty(PGS.Me.Profile.UserID);
			// The language recorded with the last device in the account file must appear in the
			// game's log as a "Lang:" line.
			string language = (string)XDocument.Load(Path.Combine(Game.Server(null, 0).DataFolder, AccountService.FileName)).Descendants("Device").Last().Attribute("language");
			Assert.Contains("Lang: " + language + "\n", Log.ToString());
		}

		[Theory]
		[InlineData("300", "Ann", "Lee", "new", "secret1", "secret1")]
		[InlineData("205", " ", "Lee", "new", "secret1", "secret1")]
		[InlineData("206", "Ann", "", "new", "secret1", "secret1")]
		[InlineData("202", "Ann", "Lee", "", "secret1", "secret1")]
		[InlineData("203", "Ann", "Lee", "new", "", "")]
		[InlineData("213", "Annabellinaroseb", "Lee", "new", "secret1", "secret1")]
		[InlineData("214", "Ann", "Leeleeleeleeleel", "new", "secret1", "secret1")]
		[InlineData("215", "Ann", "Lee", "ann@example", "secret1", "secret1")]
		[InlineData("216", "Ann", "Lee", "new", "abc", "abc")]
		[InlineData("217", "Ann", "Lee", "new", "secret1", "secret2")]
		[InlineData("207", "Ann", "Lee", "taken", "secret1", "secret1")]
		public void SignUpShowsTheFirstFailingCheck(string code, string first, string last, string email, string password, string retype)
		{
			StartProfile();
			// "new" stands for a fresh address and "taken" for one already registered. Any other
			// value is used as typed.
			email = email == "new" ? NewEMail() : email == "taken" ? CreateAccount() : email;
			if (code == "300") Application.internetReachability = NetworkReachability.NotReachable;
			SignUp(first, last, email, password, retype);

			AssertAlert(code);
			Player.Frames(5);
			// After a failed check the scene stays on the profile screen.
			Assert.Equal("ProfileUILandscape", Application.loadedLevelName);
		}

		[Fact]
		public void SignUpStripsCharactersAbove255()
		{
			StartProfile();
			string email = NewEMail();
			// A character above 255 is added to the address and the password. A later log-in with
			// the plain values returns 100, so those characters were removed before sending.
			SignUp("Ann", "Lee", email.Replace("@", "\u2603@"), "secret1\u2603", "secret1\u2603");

			AssertAlert("101");
			IDictionary<string, string> data = new Dictionary<string, string>();
			Assert.Equal(100, _WebServiceManagerBase.LoginUser(email, "secret1", ref data));
		}

		[Fact]
		public void LogInRefusesWrongPasswordAndUnknownEMail()
		{
			string email = CreateAccount();
			StartProfile();
			LogIn(email, "wrong1");
			AssertAlert("201");
			// Each refusal alert is closed before the next log-in try.
			EtceteraAndroid.Answer("OK!");
			LogIn(NewEMail(), "secret1");
			AssertAlert("204");
			EtceteraAndroid.Answer("OK!");

			LogIn(email, "secret1");
			AssertAlert("100");
			RunTo("DummyScene");
			Assert.Equal("Ann", PGS.Me.Profile.FirstName);
			Assert.Equal("Lee", PGS.Me.Profile.LastName);
			Assert.Equal("LOGIN", PGS.Me.Profile.Status);
		}

		[Fact]
		public void UnverifiedAccountPastItsTimeIsSentBackAndCanResendTheMail()
		{
			string email = CreateAccount();
			// The account's creation time is put two days back in the format the file uses, so an
			// unverified account counts as past its time.
			EditAccount(email, "datetime", DateTime.UtcNow.AddDays(-2).ToString("dd-MMM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
			StartProfile();
			LogIn(email, "secret1");
			AssertAlert("220");
			// The refused log-in leaves the profile logged out.
			Assert.Equal("logout", PGS.Me.Profile.Status);

			// OK on the expiry alert sends the verification mail again, which shows alert 109.
			Assert.True(EtceteraAndroid.Answer("OK!"));
			AssertAlert("109");
			EtceteraAndroid.Answer("OK!");
			Player.Frames(5);
			Assert.Equal("ProfileUILandscape", Application.loadedLevelName);

			// Once the file marks the account verified, the same log-in succeeds.
			EditAccount(email, "Verified", "Yes");
			LogIn(email, "secret1");
			RunTo("DummyScene");
			Assert.Equal("Yes", PGS.Me.Profile.IsVerified);
		}

		[Fact]
		public void KeyboardLiftSettlesBackUnderAMovedParent()
		{
			Start(online: true);
			// A 1200 by 800 screen is set before the scene loads, since the scene's layout is
			// built for it.
			Screen.SetResolution(1200, 800, true);
			RunTo("ProfileUILandscape");
			Player.Frames(1);
			Transform cam = GameObject.Find("ProfileCam").transform;
			GameObject rig = new GameObject("Rig");
			rig.transform.position = new Vector3(0, 5, 0);
			// With worldPositionStays false the camera keeps its local position under a parent
			// raised by 5.
			cam.SetParent(rig.transform, false);
			Fill("BGEMailLI", "ann@example.com");
			Player.Frames(100);
			// After the keyboard closes and 100 frames pass, the camera's local height is back to
			// 0 to two decimals. The lift settles in local space rather than in world space.
			Assert.Equal(0f, cam.localPosition.y, 2);
		}

		[Fact]
		public void ForgottenPasswordMailsKnownAddressesOnly()
		{
			string email = CreateAccount();
			StartProfile();
			Fill("BGEMailLI", email);
			Press("05_ForgetPassword");
			AssertAlert("104");

			Fill("BGEMailLI", NewEMail());
			Press("05_ForgetPassword");
			AssertAlert("204");
		}

		[Fact]
		public void RegisterLaterPlaysAsGuest()
		{
			StartProfile();
			Press("11_RegisterLetter");
			RunTo("DummyScene");
			Assert.Equal("Guest", PGS.Me.Profile.EMailID);
			Assert.Equal("logout", PGS.Me.Profile.Status);
			// A guest does not get the second character, which a logged-in start gets.
			Assert.False(PGS.Me.PlayerProgress.NatashaUnlocked);
		}

		[Fact]
		public void FacebookLoginWithoutAUserFails()
		{
			StartProfile();
			Press("10_FacebookLogin");
			AssertAlert("306");
			Assert.Equal("ProfileUILandscape", Application.loadedLevelName);
		}

		[Fact]
		public void FacebookLoginWithoutTheEMailPermissionFails()
		{
			StartProfile();
			// This user has no e-mail, which stands for a missing e-mail permission and gives the
			// same failure code as no user.
			Prime31.FacebookAndroid.SignInForTest("1002", "Fay", "Bee", null);
			Press("10_FacebookLogin");
			AssertAlert("306");
			Assert.Equal("ProfileUILandscape", Application.loadedLevelName);
		}

		[Fact]
		public void FacebookLoginRegistersTheUserAndEntersTheGame()
		{
			string email = NewEMail();
			StartProfile();
			Prime31.FacebookAndroid.SignInForTest("1001", "Fay", "Bee", email);
			Press("10_FacebookLogin");

			AssertAlert("106");
			RunTo("DummyScene");
			Assert.Equal("Facebook", PGS.Me.Profile.RegType);
			Assert.Equal("Fay", PGS.Me.Profile.FirstName);
			Assert.Equal("LOGIN", PGS.Me.Profile.Status);
			// 207 from the existence check shows the social sign-in created a server account for
			// the address.
			Assert.Equal(207, _WebServiceManagerBase.IsUserExists(email));
		}

		[Fact]
		public void LoggedInStartGoesStraightToTheGameWithNatasha()
		{
			string email = CreateAccount();
			StartProfile();
			LogIn(email, "secret1");
			RunTo("DummyScene");

			// The log length before the restart marks where to look, so only the second start is
			// checked for a visit to the profile scene.
			int logMark = Log.ToString().Length;
			Start(online: true);
			RunTo("DummyScene");
			Assert.DoesNotContain("-- scene ProfileUILandscape --", Log.ToString().Substring(logMark));
			Assert.Equal(email, PGS.Me.Profile.EMailID);
			Assert.True(PGS.Me.PlayerProgress.NatashaUnlocked);
		}

		/// <summary>Logs in (a guest: register later) and opens the profile overlay with the main menu's Profile button.</summary>
		void OpenOverlay(string email)
		{
			StartProfile();
			if (email == null) Press("11_RegisterLetter");
			else
			{
				LogIn(email, "secret1");
				// The success alert is answered so the scene can move on to the main menu.
				EtceteraAndroid.Answer("OK!");
			}
			RunTo("mainmenu");
			Player.Frames(100);
			Press("ProfileButton");
		}

		static int LogInCode(string email, string password)
		{
			IDictionary<string, string> data = new Dictionary<string, string>();
			// Asks the service directly for the result code of a log-in, without the scene.
			return _WebServiceManagerBase.LoginUser(email, password, ref data);
		}

		[Fact]
		public void EditedNamesAreSentAndKept()
		{
			string email = CreateAccount();
			OpenOverlay(email);
			Press("04_EditProfile");
			Fill("BGFName", "Anna");
			Fill("BGLName", "Leigh");
			Press("10_Confirm");

			AssertAlert("102");
			Assert.Equal("Anna Leigh", GameObject.Find("ProfileName").GetComponent<TextMesh>().text);
			IDictionary<string, string> data = new Dictionary<string, string>();
			_WebServiceManagerBase.LoginUser(email, "secret1", ref data);
			// The server returns the edited names, which shows they were sent and not only shown
			// locally.
			Assert.Equal("Anna Leigh", data["Firstname"] + " " + data["Lastname"]);
			Assert.Equal("Leigh", PGS.Me.Profile.LastName);
		}

		[Fact]
		public void ChangedPasswordLogsInAndACancelledOneIsNotSent()
		{
			string email = CreateAccount();
			OpenOverlay(email);
			Press("04_EditProfile");
			Fill("BGOPassword", "secret1");
			Fill("BGNPassword", "secret9");
			Fill("BGRTNPassword", "secret9");
			// Cancel drops the typed password change. The later confirm with only a name edit
			// gives 102, not 103, and the old password still works.
			Press("11_Cancel");
			Press("04_EditProfile");
			Fill("BGFName", "Anna");
			Press("10_Confirm");
			AssertAlert("102");
			Assert.Equal(100, LogInCode(email, "secret1"));

			Press("04_EditProfile");
			Fill("BGOPassword", "secret1");
			Fill("BGNPassword", "secret2");
			Fill("BGRTNPassword", "secret2");
			Press("10_Confirm");

			AssertAlert("103");
			Assert.Equal(100, LogInCode(email, "secret2"));
		}

		[Theory]
		[InlineData("216", "secret1", "abc", "abc")]
		[InlineData("217", "secret1", "secret2", "secret3")]
		[InlineData("303", "wrong1", "secret2", "secret2")]
		public void PasswordChangeRefusesBadNewOrWrongOldPasswords(string code, string old, string password, string retype)
		{
			string email = CreateAccount();
			OpenOverlay(email);
			Press("04_EditProfile");
			Fill("BGOPassword", old);
			Fill("BGNPassword", password);
			Fill("BGRTNPassword", retype);
			Press("10_Confirm");

			AssertAlert(code);
			Assert.NotNull(GameObject.Find("GroupEditProfileInfo"));
			// After each refusal the edit panel stays open and the password on the server is
			// unchanged.
			Assert.Equal(100, LogInCode(email, "secret1"));
		}

		[Fact]
		public void ChangeProfileLogsOutToTheLoginPanel()
		{
			string email = CreateAccount();
			OpenOverlay(email);
			Press("05_ChangeProfile");
			// The dialog shows text 107. Back closes it without logging out.
			Assert.Equal(MultilingualManager.GetRegionalText("107", "English").Message, GameObject.Find("DialogBoxText").GetComponent<TextMesh>().text);
			Press("04_Back");
			Assert.Null(GameObject.Find("DialogBoxText"));
			Press("05_ChangeProfile");
			Press("05_Proceed");

			RunTo("ProfileUILandscape");
			Player.Frames(1);
			Assert.NotNull(GameObject.Find("LoginParent"));
			// A new online start lands on the profile scene with a logged-out status.
			Start(online: true);
			RunTo("ProfileUILandscape");
			Assert.Equal("logout", PGS.Me.Profile.Status);
		}

		[Theory]
		[InlineData("07_Log In", "LoginParent", "SignUpParent")]
		[InlineData("06_Sign Up", "SignUpParent", "LoginParent")]
		public void GuestOpensTheLoginOrSignUpPanel(string button, string shown, string hidden)
		{
			// A guest's overlay offers log-in and sign-up buttons. Each opens the profile scene
			// with only the matching panel shown.
			OpenOverlay(null);
			Press(button);

			RunTo("ProfileUILandscape");
			Player.Frames(1);
			Assert.NotNull(GameObject.Find(shown));
			Assert.Null(GameObject.Find(hidden));
		}
	}
}
