/*
 * Drives the game's profile screen. It has a login panel and a sign-up panel, and a mouse raycast
 * against named colliders picks the action: e-mail sign-up, e-mail login, Facebook login, password
 * reset or guest entry. Each path validates input held in CreateProfile's static fields, asks the
 * web service manager for a status code and shows the localized text for that code in an Android
 * alert. Facebook login runs in steps: the button starts a session, sessionOpenedEvent triggers a
 * Graph request, and CompletionHandler creates or finds the account. Successful paths end in
 * EnterTheGame, which fills Singleton<PGS>.Me.Profile, may stop for e-mail verification, then
 * saves and loads the main game; ResendVerification handles the alert click that follows such a
 * stop.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Prime31;

/// <summary>
/// Awake registers this component as the shared instance, so other code reaches it through
/// Singleton&lt;ProfileSettings&gt;.Me.
/// </summary>
public class ProfileSettings : Singleton<ProfileSettings> {
	/// <summary>
	/// Raised by either close button just before the screen enters the game as a guest; the null
	/// check skips it when nothing is subscribed.
	/// </summary>
	public static event Action CloseButtonCall;

	public Camera ProfileCam;
	public GameObject LoginParent;
	public GameObject SignUpParent;
	public GameObject ScreenLayout;
	/// <summary>
	/// When false, the close object of whichever panel is being shown is deactivated, so no close
	/// collider is active on that panel.
	/// </summary>
	public bool IsCloseButton;
	public GameObject CloseLogin;
	public GameObject CloseCreateProfile;


	/*=========================================
	 * Login
	 * =======================================*/
	public TextMesh MLLoginTitle;
	public TextMesh MLEMailLIHeading, MLPasswordLIHeading;
	public TextMesh MLForgetLink, MLLoginButton, MLORText, MLRegisterLaterButton, MLNoteText, MLFreeSignupLink;


	/*==========================================
	 * Sign Up
	 * ========================================*/
	public TextMesh MLSignupTitle;
	public TextMesh MLFirstNameHeading, MLLastNameHeading, MLEMailSUHeading, MLPasswordSUHeading, MLRetypePasswordSUHeading;
	public TextMesh MLBackButton, MLSubmitButton;

	/// <summary>
	/// Accepts 5 to 15 characters with no space character; other whitespace such as a tab is not
	/// excluded. For example "abcd" fails (4 characters) and "abcde" passes.
	/// </summary>
	public static Regex RGXPassword = new Regex(@"^[^\ ]{5,15}$");
	public static Regex RGXEMail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
	/// <summary>
	/// Static, so the last code from any web call is shared by every instance; each handler
	/// overwrites it before reading it.
	/// </summary>
	private static int statusCode = 0;  
	private static string message;
	/// <summary>
	/// Filled by LoginUser through ref and replaced with a new dictionary before each use.
	/// </summary>
	private IDictionary<string, string> data;
	private Ray ray;
	private RaycastHit hit;
	private string regType = string.Empty;
	private string firstName, lastName, email, photoURL, photoPath;
	/// <summary>
	/// isFacebook marks that the next session-open event belongs to this screen's Facebook button.
	/// isSignup suppresses the welcome alert after a sign-up's automatic login.
	/// isResendVerification arms ResendVerification. isFreshLogin is set to true only by a
	/// successful e-mail login.
	/// </summary>
	private bool isFacebook, isSignup, isResendVerification, isFreshLogin;
	/// <summary>
	/// Both analytics dictionaries are replaced before each event, so every event carries a single
	/// key.
	/// </summary>
	private Dictionary<string, string> flurryDict = new Dictionary<string, string>();
	private Dictionary<string, object> unityDict = new Dictionary<string, object>();


	/// <summary>
	/// The layout is scaled to zero on X and Y here and restored in Start, so it is not drawn until
	/// Start has chosen which panel is active.
	/// </summary>
	void Awake()
	{
		Singleton<ProfileSettings>.Me = this;

		ScreenLayout.transform.localScale = new Vector3(0, 0, 1);

		// These subscriptions last until OnDestroy, unlike the one added in OnEnable.
		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
		FacebookAndroid.init(true);
		FacebookManager.sessionOpenedEvent += FacebookLogInSuccessfull;
		FacebookManager.loginFailedEvent += FacebookLogInFail;
	}

	void Start () {
		ScreenLayout.transform.localScale = new Vector3(1, 1, 1);

		// IsLoginForScreen selects the sign-up panel; otherwise the login panel opens.
		if (!Singleton<PGS>.Me.IsLoginForScreen)
		{
			LoginParent.SetActive(true);
			SignUpParent.SetActive(false);

			if (!IsCloseButton && CloseLogin)
				CloseLogin.SetActive(false);
		}
		else
		{
			LoginParent.SetActive(false);
			SignUpParent.SetActive(true);

			if (CloseCreateProfile && !IsCloseButton)
				CloseCreateProfile.SetActive(false);
		}
	}

	void Update ()
	{
		// Clicks are ignored while PGS blocks UI access.
		if (!Singleton<PGS>.Me.IsUIAccess)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);

			// Only the first collider within 1000 units along the camera ray counts. Its
			// GameObject name selects the action, so renaming a button object in the scene leaves
			// it without a handler.
			if (Physics.Raycast(ray, out hit, 1000f))
			{
				switch (hit.collider.gameObject.name)
				{
				case "08_Back":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					// Stops the screen shift and closes the on-screen keyboard before the panel
					// changes; most buttons repeat this pair.
					CreateProfile.IsMoveScreen = false;
					if (CreateProfile.OSKeyboard != null)
						CreateProfile.OSKeyboard.active = false;
					SignUpParent.SetActive(false);
					LoginParent.SetActive(true);

					if (!IsCloseButton && CloseLogin)
						CloseLogin.SetActive(false);

					break;

				case "02_Note":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					LoginParent.SetActive(false);
					SignUpParent.SetActive(true);

					// Opening sign-up logs a Register/Open event to both Flurry and Unity
					// Analytics.
					flurryDict = new Dictionary<string, string>();
					flurryDict.Add("Register", "Open");
					FlurryAnalytics.logEvent("Profile", flurryDict);
					unityDict = new Dictionary<string, object>();
					unityDict.Add("Register", "Open");
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Profile", unityDict);

					if (!IsCloseButton && CloseCreateProfile)
						CloseCreateProfile.SetActive(false);

					break;

				case "10_CloseButton":
				case "15_CloseButton":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					CreateProfile.IsMoveScreen = false;
					if (CreateProfile.OSKeyboard != null)
						CreateProfile.OSKeyboard.active = false;

					if (CloseButtonCall != null)
						CloseButtonCall();
					// Closing enters the game as a guest rather than only hiding the screen.
					EnterTheGame("Guest", "Guest");

					break;

				case "09_Submit":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					CreateProfile.IsMoveScreen = false;
					if (CreateProfile.OSKeyboard != null)
						CreateProfile.OSKeyboard.active = false;

					if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
					{
						// The code passed to GetRegionalText selects a localized message in PGS's
						// language; 300 is used in every no-connection case.
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("300", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);

					// Each loop deletes characters whose code is above 255 and steps i back, so
					// the character that slides into position i is also tested. For "aé€b", é
					// (233) is kept and the euro sign is dropped, giving "aéb".
					for (int i = 0; i < CreateProfile.EMailID.Length; i++)
						if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
							CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);

					for (int i = 0; i < CreateProfile.Password.Length; i++)
						if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
							CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);

					for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
						if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
							CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);

					// Checks run in a fixed order and stop at the first failure, each showing one
					// text: empty first name, last name, e-mail, password, then names over 15
					// characters after trimming, then the two patterns, then the password match.
					if (string.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("205", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (string.IsNullOrEmpty(CreateProfile.LastName.Trim()))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("206", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("202", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("203", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (CreateProfile.FirstName.Trim().Length > 15)
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("213", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (CreateProfile.LastName.Trim().Length > 15)
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("214", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (!RGXEMail.IsMatch(CreateProfile.EMailID))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("215", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (!RGXPassword.IsMatch(CreateProfile.Password))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("216", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					// Both fields went through the same character filtering but are compared
					// untrimmed.
					if (CreateProfile.Password != CreateProfile.RetypePassword)
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("217", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					// Only a 204 result leads to CreateProfile; 207 and any other code show the
					// text for that code, which is looked up before the switch.
					statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
					message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(statusCode.ToString(), Singleton<PGS>.Me.Language).Message;
					switch (statusCode)
					{
					case 204:
						int status = IxlaVel.Gaming.Engine._WebServiceManagerBase.CreateProfile(CreateProfile.FirstName.Trim(), CreateProfile.LastName.Trim(), CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim(), "EMail");
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(status.ToString(), Singleton<PGS>.Me.Language).Message;
						// On 101 the new account is logged in at once through EnterLogin with the
						// same trimmed credentials. isSignup is set first so that EnterTheGame
						// skips its welcome alert.
						if (status == 101)
						{
							EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
							isSignup = true;
							flurryDict = new Dictionary<string, string>();
							flurryDict.Add("Register", "E-Mail");
							FlurryAnalytics.logEvent("Profile", flurryDict);
							unityDict = new Dictionary<string, object>();
							unityDict.Add("Register", "E-Mail");
							UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Profile", unityDict);
							EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
						}
						else
						{
							EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						}
						break;

					case 207:                        
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						break;

					default:
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						break;
					}

					break;

				case "06_Log In":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					CreateProfile.IsMoveScreen = false;
					if (CreateProfile.OSKeyboard != null)
						CreateProfile.OSKeyboard.active = false;

					// Login filters all five input fields, including the sign-up ones. Unlike
					// sign-up, it does not remove spaces from the address, so a stray space makes
					// RGXEMail fail with text 215.
					for (int i = 0; i < CreateProfile.EMailID.Length; i++)
						if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
							CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);

					for (int i = 0; i < CreateProfile.Password.Length; i++)
						if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
							CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);

					for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
						if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
							CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);

					for (int i = 0; i < CreateProfile.FirstName.Length; i++)
						if (Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[i]) > 255)
							CreateProfile.FirstName = CreateProfile.FirstName.Remove(i--, 1);

					for (int i = 0; i < CreateProfile.LastName.Length; i++)
						if (Convert.ToInt32(CreateProfile.LastName.ToCharArray()[i]) > 255)
							CreateProfile.LastName = CreateProfile.LastName.Remove(i--, 1);

					if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("300", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("202", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("203", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (!RGXEMail.IsMatch(CreateProfile.EMailID))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("215", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					if (!RGXPassword.IsMatch(CreateProfile.Password))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("216", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					// Only the format is checked locally; EnterLogin asks the server about the
					// account and the password.
					EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());

					break;

				case "10_FacebookLogin":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					CreateProfile.IsMoveScreen = false;
					if (CreateProfile.OSKeyboard != null)
						CreateProfile.OSKeyboard.active = false;

					if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("300", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					// isFacebook and regType are set before the login starts because
					// FacebookLogInSuccessfull and CompletionHandler act only when they are set.
					// Any existing session is closed before a new login asking only for the email
					// read permission.
					isFacebook = true;
					regType = "Facebook";
					Singleton<PGS>.Me.SaveLoginInformation();
					string[] permissionsToUse = { "email" };

					FacebookAndroid.logout();
					FacebookAndroid.loginWithReadPermissions(permissionsToUse);

					break;

				case "11_RegisterLetter":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					CreateProfile.IsMoveScreen = false;
					if (CreateProfile.OSKeyboard != null)
						CreateProfile.OSKeyboard.active = false;
					EnterTheGame("Guest", "Guest");
					break;

				// Both collider names run the same reset flow.
				case "ForgetPassword":
				case "05_ForgetPassword":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("300", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					// The address is tested as typed, without the space or character filtering
					// that sign-up and login apply.
					if (!RGXEMail.IsMatch(CreateProfile.EMailID))
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("215", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						return;
					}

					data = new Dictionary<string, string>();

					// The reset is requested only when IsUserExists returns 207; a 204 shows that
					// code's text, and any other code shows nothing.
					statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
					message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(statusCode.ToString(), Singleton<PGS>.Me.Language).Message;
					if (statusCode == 207)
					{
						statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.ForgetPassword(CreateProfile.EMailID.Trim());
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(statusCode.ToString(), Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
					}
					else if (statusCode == 204)
					{                        
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
					}
					break;

				// Opens the external site in the system browser.
				case "14_GarviZoLogo":
					IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
					Application.OpenURL("http://www.garvizo.com");
					break;
				}
			}
		}
	}

	void AlertButtonClicked(string button)
	{
	}

	/// <summary>
	/// Runs for every session-open event but requests profile fields only when the Facebook button
	/// set isFacebook; clearing it afterwards stops a second session event from sending another
	/// Graph request.
	/// </summary>
	void FacebookLogInSuccessfull()
	{
		if (isFacebook)
		{
			// Of the requested fields, CompletionHandler reads only first_name, last_name, email
			// and the picture URL.
			GetCustomInfo(HTTPVerb.GET, @"id,name,email,first_name,last_name,gender,picture.type(large),languages,work,age_range,birthday");
			isFacebook = false;
		}
	}

	/// <summary>
	/// Any login failure reported by the Facebook manager shows text 306.
	/// </summary>
	void FacebookLogInFail(P31Error error)
	{
		message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("306", Singleton<PGS>.Me.Language).Message;
		EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
	}

	void CompletionHandler(string error, object result)
	{
		// GetCustomInfo clears IsFBLoaded, and it is set again once an account is accepted, so a
		// repeated or late Graph response after that point is ignored.
		if (Singleton<PGS>.Me.IsFBLoaded)
			return;

		if (error != null)
		{
			message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("306", Singleton<PGS>.Me.Language).Message;
			EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
			MyDebug.Log(@"ProfileSettings::CompletionHandler => FB Graph Eroor:" + @error);
		}
		else
		{
			if (!Singleton<PGS>.Me.IsFBLoaded && regType == "Facebook")
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();

				string jsonString;
				// The result is re-encoded to JSON and parsed again with MiniJSON so that
				// ReGenHashJsonTable can flatten nested objects into one table; the lookups below
				// rely on nested keys joined by colons, as in picture:data:url.
				JsonObject o = (JsonObject)result;
				Prime31.Utils.logObject(result);
				jsonString = Prime31.Json.encode(o);
				IDictionary jsonDict = IxlaVelMiniJSON.Json.Deserialize(jsonString) as IDictionary;
				IxlaVel.Gaming.Engine.GameEngine.ReGenHashJsonTable(jsonDict, ref dict, string.Empty);
				Prime31.Utils.logObject(dict);

				// The network leaves the address out when the player refuses the email
				// permission; the sign-in then stops with the failed-login message.
				if (!dict.ContainsKey("email"))
				{
					message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("306", Singleton<PGS>.Me.Language).Message;
					EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
					return;
				}
				// Only email is checked above; the other keys are indexed directly and throw
				// KeyNotFoundException when absent.
				firstName = dict["first_name"].ToString();
				lastName = dict["last_name"].ToString();
				email = dict["email"].ToString();
				photoURL = dict["picture:data:url"].ToString();
				photoURL = photoURL.Replace("https://", "http://");

				// The profile is filled, marked verified with an empty UniqueIDs list and saved
				// before any server call.
				Singleton<PGS>.Me.Profile.EMailID = email;
				Singleton<PGS>.Me.Profile.FirstName = firstName;
				Singleton<PGS>.Me.Profile.LastName = lastName;
				Singleton<PGS>.Me.Profile.IsVerified = "Yes";
				Singleton<PGS>.Me.Profile.OS = "Android";
				Singleton<PGS>.Me.Profile.RegType = "Facebook";
				Singleton<PGS>.Me.Profile.UniqueIDs = new List<string>();
				Singleton<PGS>.Me.Profile.Status = "LOGIN";
				Singleton<PGS>.Me.Profile.FBPhotoUrl = photoURL;
				Singleton<PGS>.Me.SaveLoginInformation();

				// A 204 result creates the account with an empty password, and a 207 result enters
				// the game directly. Any other code leaves the screen as it is, with no alert.
				statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.IsUserExists(email);
				switch (statusCode)
				{
				case 204:
					statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.CreateProfile(firstName, lastName, email, string.Empty, "Facebook");
					message = statusCode.ToString();                       
					// CreateTime is stamped with the current UTC time, in the format shown, only
					// when creation returns 101.
					if (statusCode == 101)
					{
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Register", "Facebook");
						FlurryAnalytics.logEvent("Profile", flurryDict);
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Register", "Facebook");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Profile", unityDict);
						Singleton<PGS>.Me.Profile.CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", System.DateTime.UtcNow);
						Singleton<PGS>.Me.SaveLoginInformation();
					}

					// A 207 from CreateProfile is handled like 101: IsFBLoaded is set so later
					// responses are ignored, text 106 is shown and the game is entered.
					if (statusCode == 101 || statusCode == 207)
					{
						Singleton<PGS>.Me.IsFBLoaded = true;
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("106", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						EnterTheGame(firstName + " " + lastName, email);
					}
					else
					{
						message = statusCode.ToString();
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(statusCode.ToString(), Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
					}
					break;

				case 207:
					message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("106", Singleton<PGS>.Me.Language).Message;
					EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
					EnterTheGame(firstName + " " + lastName, email);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Checks the account with IsUserExists; for 207 it logs in, and a 204 shows that code's text.
	/// On login code 100 the server's fields are copied into the profile and saved before
	/// EnterTheGame, and isSignup is cleared only after EnterTheGame returns, so its welcome check
	/// still sees the sign-up. Code 201 shows its text; other login codes show nothing.
	/// </summary>
	void EnterLogin(string email, string password)
	{
		data = new Dictionary<string, string>();

		statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
		message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(statusCode.ToString(), Singleton<PGS>.Me.Language).Message;
		switch (statusCode)
		{
		case 207:
			int loginStatus = IxlaVel.Gaming.Engine._WebServiceManagerBase.LoginUser(email, password, ref data);
			message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText(loginStatus.ToString(), Singleton<PGS>.Me.Language).Message;
			if (loginStatus == 100)
			{
				// Each of these keys must be in the data LoginUser filled; a missing one throws
				// KeyNotFoundException.
				Singleton<PGS>.Me.Profile.UserID = data["UserID"];
				Singleton<PGS>.Me.Profile.EMailID = data["EmailID"];
				Singleton<PGS>.Me.Profile.FirstName = data["Firstname"];
				Singleton<PGS>.Me.Profile.LastName = data["Lastname"];
				Singleton<PGS>.Me.Profile.CreateTime = data["datetime"];
				Singleton<PGS>.Me.Profile.IsVerified = data["Verified"];
				Singleton<PGS>.Me.Profile.OS = "Android";
				Singleton<PGS>.Me.Profile.RegType = "EMail";
				Singleton<PGS>.Me.Profile.Status = "LOGIN";
				Singleton<PGS>.Me.Profile.UniqueIDs = new List<string>();
				regType = "EMail";
				isFreshLogin = true;
				Singleton<PGS>.Me.SaveLoginInformation();
				EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
				isSignup = false;
			}
			else if (loginStatus == 201)
			{
				isFreshLogin = false;
				EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
			}
			break;

		case 204:
			EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
			break;
		}
	}

	/// <summary>
	/// Every path that enters the game runs through here. The id only selects between guest and
	/// account: an @ becomes + and "Guest" picks the guest branch. For accounts, the device is
	/// registered when online, and an e-mail account can be stopped by the verification check,
	/// which returns without loading the game. Every other case goes on to analytics, clears the
	/// input fields, saves and loads the main game.
	/// </summary>
	public void EnterTheGame(string displayName, string id)
	{
		id = id.Replace("@", "+");
		if (id != "Guest")
		{
			if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())            
			{
				statusCode = IxlaVel.Gaming.Engine._WebServiceManagerBase.RegisterDevice(Singleton<PGS>.Me.Profile.EMailID, Singleton<PGS>.Me.BundleIdentifier, Singleton<PGS>.Me.DeviceToken, Singleton<PGS>.Me.MACAddress, Singleton<PGS>.Me.IPAddress, Singleton<PGS>.Me.Country, Singleton<PGS>.Me.SysLanguage);
			}

			if (Singleton<PGS>.Me.Profile.RegType == "EMail")
			{
				int         status;
				IDictionary<string, string> dict = new Dictionary<string, string>();
				// Status is 120 when the account is already verified, 1 when it is unverified and
				// offline, and otherwise the server's answer. Example: IsVerified "No" with no
				// connection gives 1, which logs out and returns to the login panel with no alert.
				if (Singleton<PGS>.Me.Profile.IsVerified.ToLower() == "no")
				{
					if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())            
						status = IxlaVel.Gaming.Engine._WebServiceManagerBase.IsUserVerified(Singleton<PGS>.Me.Profile.EMailID, ref dict);
					else
						status = 1;
				}
				else
				{
					status = 120;
				}

				switch (status)
				{
				// Any status other than 120, 220 with TimeExceed "yes", or 1 falls through and
				// loads the game.
				case 120:
					Singleton<PGS>.Me.Profile.IsVerified = "Yes";
					Singleton<PGS>.Me.SaveLoginInformation();
					break;

				// Only an expired verification blocks; a 220 with any other TimeExceed value
				// continues into the game. The OK/Cancel alert is answered through
				// ResendVerification, which this case arms.
				case 220:
					if (dict["TimeExceed"].ToLower() == "yes")
					{
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("220", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!", "Cancel");
						Singleton<PGS>.Me.Profile.Status = "logout";
						SignUpParent.SetActive(false);
						LoginParent.SetActive(true);
						if (!IsCloseButton && CloseLogin)
							CloseLogin.SetActive(false);
						isResendVerification = true;
						Singleton<PGS>.Me.SaveLoginInformation();
						return;
					}
					break;

				// Setting isResendVerification here means the next alert button click of any alert
				// goes to ResendVerification while the screen is enabled.
				case 1:
					Singleton<PGS>.Me.Profile.Status = "logout";
					SignUpParent.SetActive(false);
					LoginParent.SetActive(true);
					if (!IsCloseButton && CloseLogin)
						CloseLogin.SetActive(false);
					isResendVerification = true;
					Singleton<PGS>.Me.SaveLoginInformation();
					return;
				}
			}
		}
		else
		{
			// Guest profiles are marked logged out, so the welcome alert below never shows for
			// them.
			Singleton<PGS>.Me.Profile.EMailID = "Guest";
			Singleton<PGS>.Me.Profile.FirstName = "Guest";
			Singleton<PGS>.Me.Profile.LastName = string.Empty;
			Singleton<PGS>.Me.Profile.RegType = "Guest";
			Singleton<PGS>.Me.Profile.Status = "logout";
		}

		// The welcome alert needs an e-mail account that is not logged out, a fresh login and no
		// sign-up; Facebook logins and the login that follows a sign-up skip it.
		if (Singleton<PGS>.Me.Profile.RegType == "EMail" && Singleton<PGS>.Me.Profile.Status.ToLower() != "logout" && isFreshLogin && !isSignup)
		{
			string ml = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("100", Singleton<PGS>.Me.Language).Message;
			EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, ml, "OK!");
		}

		flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Login", Singleton<PGS>.Me.Profile.RegType);
		FlurryAnalytics.logEvent("Profile", flurryDict);
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Login", Singleton<PGS>.Me.Profile.RegType);
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Profile", unityDict);

		MyDebug.Log(@"ProfileSettings::EnterTheGame => Updating Pofile Info");
		// The shared input fields are cleared before the save and before the main game loads.
		CreateProfile.FirstName = string.Empty;
		CreateProfile.LastName = string.Empty;
		CreateProfile.EMailID = string.Empty;
		CreateProfile.Password = string.Empty;
		CreateProfile.RetypePassword = string.Empty;
		Singleton<PGS>.Me.SaveLoginInformation();
		MyDebug.Log(@"ProfileSettings::EnterTheGame => Save Login Info");
		Singleton<PGS>.Me.IsProfileChangeCall = false;
		MyDebug.Log(@"ProfileSettings::EnterTheGame => Starts Loading main Game");
		Singleton<PGS>.Me.LoadMainGame();
	}

	private void GetCustomInfo(HTTPVerb type, string requireData)
	{
		// Builds the "me?fields=" Graph path. IsFBLoaded is cleared before the request so that
		// CompletionHandler accepts the response.
		string path = @"me?fields=" + requireData;

		Singleton<PGS>.Me.IsFBLoaded = false;
		Prime31.Facebook.instance.graphRequest(path, type, CompletionHandler);
	}

	void OnEnable()
	{
		// This handler is added here and removed in OnDisable, so it only reacts to alert buttons
		// while the screen is active; AlertButtonClicked, added in Awake, stays subscribed until
		// OnDestroy.
		EtceteraAndroidManager.alertButtonClickedEvent += ResendVerification;
	}

	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= ResendVerification;
	}

	void OnDestroy()
	{
		// Removes the Awake subscriptions; the OnEnable handler is removed in OnDisable.
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
		FacebookManager.sessionOpenedEvent -= FacebookLogInSuccessfull;
		FacebookManager.loginFailedEvent -= FacebookLogInFail;
	}

	/// <summary>
	/// Acts only after a verification stop has armed it. An OK button in one of four spellings,
	/// with a saved address, asks the server to resend; 109 and 309 show their text and return to
	/// the login panel. Whatever the button or result, the input fields are then cleared, the
	/// profile is saved and the profile flags and isResendVerification are reset, so one click ends
	/// the resend state.
	/// </summary>
	void ResendVerification(string text)
	{
		if (isResendVerification)
		{
			// Cancel or any other label skips the server call but still reaches the reset below.
			if (text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
			{
				if (!string.IsNullOrEmpty(Singleton<PGS>.Me.Profile.EMailID))
				{
					int resendStatus = IxlaVel.Gaming.Engine._WebServiceManagerBase.ResendVerification(Singleton<PGS>.Me.Profile.EMailID);
					switch (resendStatus)
					{
					case 109:
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("109", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						Singleton<PGS>.Me.Profile.Status = "logout";
						SignUpParent.SetActive(false);
						LoginParent.SetActive(true);
						if (!IsCloseButton && CloseLogin)
							CloseLogin.SetActive(false);
						Singleton<PGS>.Me.SaveLoginInformation();
						isResendVerification = false;
						break;

					case 309:
						message = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("309", Singleton<PGS>.Me.Language).Message;
						EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						Singleton<PGS>.Me.Profile.Status = "logout";
						SignUpParent.SetActive(false);
						LoginParent.SetActive(true);
						if (!IsCloseButton && CloseLogin)
							CloseLogin.SetActive(false);
						Singleton<PGS>.Me.SaveLoginInformation();
						isResendVerification = false;
						break;

					default:
						CreateProfile.FirstName = string.Empty;
						CreateProfile.LastName = string.Empty;
						CreateProfile.EMailID = string.Empty;
						CreateProfile.Password = string.Empty;
						CreateProfile.RetypePassword = string.Empty;
						Singleton<PGS>.Me.SaveLoginInformation();
						Singleton<PGS>.Me.IsProfileChangeCall = false;
						Singleton<PGS>.Me.IsProfileOn = false;
						isResendVerification = false;
						break;
					}
				}
			}

			// Runs after every branch above, including 109 and 309, so the alert they show does
			// not start another resend.
			CreateProfile.FirstName = string.Empty;
			CreateProfile.LastName = string.Empty;
			CreateProfile.EMailID = string.Empty;
			CreateProfile.Password = string.Empty;
			CreateProfile.RetypePassword = string.Empty;
			Singleton<PGS>.Me.SaveLoginInformation();
			Singleton<PGS>.Me.IsProfileChangeCall = false;
			Singleton<PGS>.Me.IsProfileOn = false;
			isResendVerification = false;
		}
	}
}
