/*
 * Runs a profile screen drawn by its own camera. It shows the signed-in user's name and email,
 * edits first and last name, changes the password, and logs out to sign up or log in again. Each
 * frame Update raycasts from ProfileCam: a press on a field background opens the shared on-screen
 * keyboard and sets one input flag, and the later part of Update copies the keyboard text into the
 * static strings and TextMesh labels with a blinking cursor. A release on a button runs that
 * button's action, and Confirm validates and strips the text, calls the web service, and writes
 * the result into the shared PGS profile. OnProfile and OffProfile show and hide the screen, swap
 * GameEngine.CurrentLayer, and post notifications that disable or re-enable buttons elsewhere.
 */
using System;
using JsonServiceParser;
using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Only one instance is used: Awake registers it as Singleton&lt;ProfileMainMenu&gt;.Me, so other
/// scripts reach OnProfile and OffProfile through that.
/// </summary>
public class ProfileMainMenu : Singleton<ProfileMainMenu>
{
	//##########################################
	//		public datamembers declaration
	//##########################################
	public Camera ProfileCam;
	
	/// <summary>
	/// Index 0 is the font for the "********" placeholder shown when a password field ends empty,
	/// and index 1 is the font for typed text. Both indexes are read, so the array needs at least
	/// two entries.
	/// </summary>
	public Material []FontMat = new Material[2];
	
	public TextMesh TMFirstName;
	public TextMesh TMLastName;
	public TextMesh TMOldPassword;
	public TextMesh TMNewPassword;
	public TextMesh TMRetypePassword;
	public TextMesh TMProfileName;
	public TextMesh TMProfileEmailId;
	public GameObject Profile;
	
	public GameObject GroupProfileInfo;
	public GameObject GroupEditProfileInfo;
	
	public GameObject ButtonEditProfile;
	public GameObject ButtonChangeProfile;
	public GameObject ButtonSignUp;
	public GameObject ButtonLogin;
	
	public GameObject ProfileDialogBox;
	public GameObject PInfoCloseButton;
	public GameObject PInfoEditCloseButton;
	public TextMesh TMDialogBoxText;
	
	public Material ProfilePictureMat;
	public Texture2D DefaultProfilePic;
	
	/// <summary>
	/// Raised only by OffProfile, after this object's camera is disabled and before the profile
	/// groups are hidden.
	/// </summary>
	public static event Action CloseButtonCall;
	
	//static data
	public static string FirstName = string.Empty;
	/// <summary>
	/// These statics hold the edit in progress between frames. Confirm treats a non-empty FirstName
	/// or LastName as a sign that a name field was touched, and only then calls the profile web
	/// service.
	/// </summary>
	public static string LastName = string.Empty;
	public static string OldPassword = string.Empty;
	public static string NewPassword = string.Empty;
	public static string RetypePassword = string.Empty;
	/// <summary>
	/// Scratch text for the dialog box and the native alerts; it holds either a localized message
	/// or a literal string.
	/// </summary>
	static string message = string.Empty;
	
	/// <summary>
	/// Set to -1 at the start of each Confirm, then overwritten by the web service results that are
	/// used as message keys.
	/// </summary>
	static int statusCode = -1; 
	
	/// <summary>
	/// When false, every path that shows a profile group also hides both close buttons, so the
	/// screen can only be left through the other buttons.
	/// </summary>
	public bool IsCloseButton; 
	
	//multilingual String Data
	public TextMesh MLEditProfileButton, MLChangeProfileButoon, MLSignupButton, MLLoginButton;
	public TextMesh MLEditProfileTitle, MLChangePasswordText;
	public TextMesh MLOldPasswordHeading, MLNewPasswordHeading, MLRetypePasswordHeading;
	public TextMesh MLConfirmHeading, MLCancelHeading, MLAlertBackButton, MLAlertProceedButton;
	
	//##########################################
	//		private datamembers declaration
	//##########################################
	bool isMoveScreen = false;
	
	/// <summary>
	/// At most one of these five flags is true at a time. Every press that hits a collider clears
	/// all five, and the switch then sets at most one.
	/// </summary>
	bool isOldPassword = false;
	bool isNewPassword = false, isRetypeNewPassword = false;
	bool isFirstName = false, isLastName = false;
	
	/// <summary>
	/// Holds the asterisk mask of the password being typed. On the next press the mask is flushed
	/// into the field's label, so the label keeps the stars but loses the cursor character.
	/// </summary>
	string tempText = string.Empty;
	
	Ray ray;
	RaycastHit hit;
	
	/// <summary>
	/// One keyboard is shared by all five fields and stays null until the first field is tapped.
	/// Update reads it under an input flag only, and those flags are set only right after Open.
	/// </summary>
	TouchScreenKeyboard keyboard;
	/// <summary>
	/// Time of the last cursor toggle; it is reset on each field tap so the blink starts fresh.
	/// </summary>
	DateTime dt;
	bool isCursor;
	
	/// <summary>
	/// The camera Y position eased toward while typing. It is 0 when idle, CamYKeyboard for name
	/// fields, and CamYKeyboard minus CamYOffsetKeyboard for password fields.
	/// </summary>
	float camYOffset = 0.0f;
	
	/// <summary>
	/// Layer that was current before OnProfile took over; OffProfile restores it.
	/// </summary>
	string lastLayer;
	
	//##########################################
	//		private functions declaration
	//##########################################
	void Awake()
	{	
		Singleton<ProfileMainMenu>.Me = this;
	}
	
	void Start()
	{
		// The logout confirmation dialog starts hidden and appears only after the change-profile
		// button is released.
		ProfileDialogBox.SetActive(false);
		
		// The status check is case-insensitive. Any value other than "logout" is treated as signed
		// in.
		if(Singleton<PGS>.Me.Profile.Status.ToLower() != "logout")
		{
			TMProfileName.text = Singleton<PGS>.Me.Profile.FirstName + " "+Singleton<PGS>.Me.Profile.LastName;
		    TMProfileEmailId.text = Singleton<PGS>.Me.Profile.EMailID;
		}
		else
		{
			TMProfileName.text = "Guest";
		    TMProfileEmailId.text = string.Empty;
		}
		
		// The edit fields are prefilled from the profile even for a guest, so Cancel and
		// EditProfile restore the same values.
		TMFirstName.text = Singleton<PGS>.Me.Profile.FirstName;
		TMLastName.text = Singleton<PGS>.Me.Profile.LastName;
		
		// Hides the keyboard's own text line, so typed text shows only in the TextMesh labels that
		// Update fills.
		TouchScreenKeyboard.hideInput = true;
		
		// Users who are logged out, or whose RegType is not "Facebook", get the stored ProfilePic
		// at once. Otherwise the GetPhoto coroutine fills the material later.
		if(Singleton<PGS>.Me.Profile.RegType != "Facebook" || Singleton<PGS>.Me.Profile.Status.ToLower() == "logout")
		{
			ProfilePictureMat.mainTexture = Singleton<PGS>.Me.ProfilePic;
		}
		else
		{
			StartCoroutine(Singleton<PGS>.Me.GetPhoto(ProfilePictureMat));
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		string name;
		
		// Presses only pick which field is being typed into. Button actions run on release further
		// down.
		if(Input.GetMouseButtonDown(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit,100f))
			{
				name = hit.collider.name;
				
				// Flushes the mask of the password field being left before the flags below are
				// cleared. After the clear, nothing would write its label again.
				if(isOldPassword)
				{
					TMOldPassword.text = tempText;
					tempText = string.Empty;
				}
				
				if(isNewPassword)
				{
					TMNewPassword.text = tempText;
					tempText = string.Empty;
				}
				
				if(isRetypeNewPassword)
				{
					TMRetypePassword.text = tempText;
					tempText = string.Empty;
				}
				
				// Name labels carry the cursor character while typing, so it is trimmed off both
				// ends here. This keeps the cursor out of Confirm and out of the next keyboard
				// prefill.
				TMFirstName.text = TMFirstName.text.Trim(new char[]{Singleton<PGS>.Me.CursorChar[0]});
				TMLastName.text = TMLastName.text.Trim(new char[]{Singleton<PGS>.Me.CursorChar[0]});
				
				isFirstName = false;
				isLastName = false;
				
				isOldPassword = false;
				
				isNewPassword = false;
				isRetypeNewPassword = false;
				
				// Colliders are matched by GameObject name, so renaming a field background in the
				// scene silently disables it.
				switch(name)
				{
					case "BGFName":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.TouchSoundClipNo);
						
						dt = DateTime.UtcNow;
						
						isFirstName = true;
														
						// The keyboard opens empty and is prefilled below only when the label has
						// text. The fifth argument, secure, is false for names and true for the
						// three password fields.
						keyboard = TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.ASCIICapable,false,false,false,false);
			
			
						if(!string.IsNullOrEmpty(TMFirstName.text))
						{
							// Also sets FirstName to the current label, which marks the name as
							// touched for Confirm even if the user types nothing.
							keyboard.text = FirstName = TMFirstName.text;
						}
						
						isMoveScreen = true;
						
						// Starts easing the camera up so the field stays visible above the
						// keyboard.
						camYOffset = Singleton<PGS>.Me.CamYKeyboard;
						
					}
					break;
					
					case "BGLName":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.TouchSoundClipNo);
						
						dt = DateTime.UtcNow;
					
						isLastName = true;
				
						
						keyboard = TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.ASCIICapable,false,false,false,false);
			
			
						if(!string.IsNullOrEmpty(TMLastName.text))
						{
							keyboard.text = LastName = TMLastName.text;
						}
						
						isMoveScreen = true;
						
						camYOffset = Singleton<PGS>.Me.CamYKeyboard;
					}
					break;
					
					case "BGOPassword":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.TouchSoundClipNo);
						
						dt = DateTime.UtcNow;
						
						isOldPassword = true;
						
						keyboard=TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.ASCIICapable,false,false,true,false);
			
						// A password field is wiped on every tap and its previous entry is not
						// loaded into the keyboard, so each visit starts from empty text.
						TMOldPassword.text = string.Empty;
						TMOldPassword.gameObject.renderer.material = FontMat[1];
						
						isMoveScreen = true;
						
						// Password fields aim lower than the name fields, by CamYOffsetKeyboard.
						camYOffset = Singleton<PGS>.Me.CamYKeyboard - Singleton<PGS>.Me.CamYOffsetKeyboard;
					}
					break;
					
					case "BGNPassword":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.TouchSoundClipNo);
						
						dt = DateTime.UtcNow;
						
						isNewPassword = true;
						
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						
						TMNewPassword.text = string.Empty;
						TMNewPassword.gameObject.renderer.material = FontMat[1];
						
						isMoveScreen = true;
						
						camYOffset = Singleton<PGS>.Me.CamYKeyboard - Singleton<PGS>.Me.CamYOffsetKeyboard;
					}
					break;
					
					case "BGRTNPassword":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.TouchSoundClipNo);
						
						dt = DateTime.UtcNow;
						
						isRetypeNewPassword = true;
						
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						
						TMRetypePassword.text = string.Empty;
						TMRetypePassword.gameObject.renderer.material = FontMat[1];
						
						isMoveScreen = true;
						
						camYOffset = Singleton<PGS>.Me.CamYKeyboard - Singleton<PGS>.Me.CamYOffsetKeyboard;
					}
					break;
				}
			}
		}
		
		// Button actions fire on release, under whatever collider the pointer is over at that
		// moment.
		if(Input.GetMouseButtonUp(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit,100f))
			{
				MyDebug.Log("ProfileMainMenu:: Update => collider hited: " + hit.collider.name);
				
				name = hit.collider.name;
			
				switch(name)
				{
					case "05_ChangeProfile":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						// The dialog text key depends on whether the user is signed in; both keys
						// are looked up in the current PGS language.
						if(Singleton<PGS>.Me.Profile.Status.ToLower() != "logout")
						{
							message = MultilingualManager.GetRegionalText("107",Singleton<PGS>.Me.Language).Message;
						}
						else
						{
							message = MultilingualManager.GetRegionalText("108",Singleton<PGS>.Me.Language).Message;
						}
						
						TMDialogBoxText.text = message;
						
						ProfileDialogBox.SetActive(true);
					}
					break;
					
					case "04_EditProfile":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						// Clears the touched marker so that Confirm calls the web service only if
						// a name field is tapped again.
						FirstName = LastName = string.Empty;
			
						TMFirstName.text = Singleton<PGS>.Me.Profile.FirstName;
						TMLastName.text = Singleton<PGS>.Me.Profile.LastName;
						
						isMoveScreen = false;
						
						if(keyboard !=null)
						{
							keyboard.active = false;
						}
						
						GroupProfileInfo.SetActive(false);
						GroupEditProfileInfo.SetActive(true);
						
						if(!IsCloseButton)
						{
							PInfoCloseButton.SetActive(false);
							PInfoEditCloseButton.SetActive(false);
						}
						
					}
					break;
					
					case "11_Cancel":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						
						// Cancel discards all pending edits by reloading the labels from the
						// profile and emptying every static buffer.
						TMFirstName.text = Singleton<PGS>.Me.Profile.FirstName;
						TMLastName.text = Singleton<PGS>.Me.Profile.LastName;
						
						FirstName = LastName = string.Empty;
						OldPassword = NewPassword = RetypePassword = string.Empty;
						
						if(keyboard !=null)
						{
							keyboard.active = false;
						}
						
						GroupEditProfileInfo.SetActive(false);
						GroupProfileInfo.SetActive(true);
						
						if(!IsCloseButton)
						{
							PInfoCloseButton.SetActive(false);
							PInfoEditCloseButton.SetActive(false);
						}
						
						// Hides the login and signup buttons in every case, whatever the login
						// state.
						ButtonLogin.SetActive(false);
						ButtonSignUp.SetActive(false);
						
						
					}
					break;
					
					case "10_Confirm":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						if(keyboard !=null)
						{
							keyboard.active = false;
						}
						
						// Stays true unless a web service call, the offline check or a password
						// check fails. Only then does the edit screen stay open.
						bool isPass = true;
						
						statusCode = -1;
						
						// An empty or blank name returns out of Update entirely. The rest of the
						// frame, including the camera easing, is skipped.
						if(string.IsNullOrEmpty(TMFirstName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("205", Singleton<PGS>.Me.Language).Message;
							
							EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
							
							return;
						}
						
						if(string.IsNullOrEmpty(TMLastName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("206", Singleton<PGS>.Me.Language).Message;
							
							EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message , "OK!");
							
							return;
						}
						
						// UpdateProfile is called only when a name field was tapped since
						// EditProfile or the last Confirm.
						if(!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
						{
							FirstName = TMFirstName.text;
							LastName = TMLastName.text;
							
							//remove character codes greater than 255
							for(int i=0;i<FirstName.Length;i++)
							{
								// Removes every char whose code is above 255, and i-- makes the
								// loop recheck the same index after a removal. For "Aé€b", €
								// (8364) is removed and 'b' is checked next, while é (233) stays.
								if(Convert.ToInt32(FirstName.ToCharArray()[i])>255)
								{
									FirstName = FirstName.Remove(i--,1);
								}
							}
							
							for(int i=0;i<LastName.Length;i++)
							{
								if(Convert.ToInt32(LastName.ToCharArray()[i])>255)
								{
									LastName = LastName.Remove(i--,1);
								}
							}
							
							if(GameEngine.IsInternetConnection())
							{
								// The returned status code is used directly as the key for the
								// localized message shown in the alert.
								statusCode = _WebServiceManagerBase.UpdateProfile(FirstName,LastName,Singleton<PGS>.Me.Profile.EMailID,Singleton<PGS>.Me.Profile.UserID);
								
								message = MultilingualManager.GetRegionalText(statusCode.ToString(),Singleton<PGS>.Me.Language).Message;
								
								// Only 302 stops the local save below. Every other code still lets
								// isPass stay true.
								if(statusCode == 302)
								{
									isPass = false;
								}
								
								EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
							}
							else
							{
								// Offline, the alert uses this literal text, and the name is
								// neither sent nor saved locally.
								EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, "Internet Connection Not Available", "OK!");
								isPass = false;
							}
							
							// Cleared so the touched marker does not carry over to the next
							// Confirm.
							FirstName = string.Empty;
							LastName = string.Empty;
						}
						
						// This block also runs when no name was touched, rewriting the profile
						// from the label text and saving the login information again.
						if(isPass)
						{
							FirstName = TMFirstName.text;

							LastName = TMLastName.text;
							
							//remove character codes greater than 255
							for(int i=0;i<FirstName.Length;i++)
							{
								if(Convert.ToInt32(FirstName.ToCharArray()[i])>255)
								{
									FirstName = FirstName.Remove(i--,1);
								}
							}
							
							for(int i=0;i<LastName.Length;i++)
							{
								if(Convert.ToInt32(LastName.ToCharArray()[i])>255)
								{
									LastName = LastName.Remove(i--,1);
								}
							}
							
							Singleton<PGS>.Me.Profile.FirstName = FirstName;
							Singleton<PGS>.Me.Profile.LastName = LastName;
							FirstName = LastName = string.Empty;
							TMProfileName.text = Singleton<PGS>.Me.Profile.FirstName + " "+Singleton<PGS>.Me.Profile.LastName;
							
							Singleton<PGS>.Me.SaveLoginInformation();
						}
						
						// A password change is tried only when all three password buffers hold
						// text; otherwise the password section is skipped without any alert.
						if( !string.IsNullOrEmpty(OldPassword) && !string.IsNullOrEmpty(NewPassword) && !string.IsNullOrEmpty(RetypePassword))
						{
							//remove character codes greater than 255
							for(int i=0;i<OldPassword.Length;i++)
							{
								if(Convert.ToInt32(OldPassword.ToCharArray()[i])>255)
								{
									OldPassword = OldPassword.Remove(i--,1);
								}
							}
							
							for(int i=0;i<NewPassword.Length;i++)
							{
								if(Convert.ToInt32(NewPassword.ToCharArray()[i])>255)
								{
									NewPassword = NewPassword.Remove(i--,1);
								}
							}
							
							for(int i=0;i<RetypePassword.Length;i++)
							{
								if(Convert.ToInt32(RetypePassword.ToCharArray()[i])>255)
								{
									RetypePassword = RetypePassword.Remove(i--,1);
								}
							}
							
							// The two entries are compared after stripping, so they match if they
							// differ only in chars above 255.
							if(NewPassword == RetypePassword)
							{
								// A new password that fails ProfileSettings.RGXPassword is never
								// sent and gets message key 216.
								if(!ProfileSettings.RGXPassword.IsMatch(NewPassword))
								{
									message = MultilingualManager.GetRegionalText("216", Singleton<PGS>.Me.Language).Message;
									isPass = false;
								}
								else if (GameEngine.IsInternetConnection())
								{
									statusCode = _WebServiceManagerBase.ChangePassword(Singleton<PGS>.Me.Profile.EMailID, OldPassword, NewPassword, Singleton<PGS>.Me.Profile.UserID);
									
									message = MultilingualManager.GetRegionalText(statusCode.ToString(), Singleton<PGS>.Me.Language).Message;
									
									// Only 103 counts as success and clears the buffers. Any other
									// code keeps the edit screen open with the service's message.
									if(statusCode != 103)
									{
										isPass = false;
									}
									else
									{
										OldPassword = string.Empty;
										NewPassword = string.Empty;
										RetypePassword = string.Empty;
									}
								}
								else
								{
									message = "Internet Connection Not Available";
									isPass = false;
								}
							}
							else
							{
								// Entries that do not match are never sent and get message key
								// 217.
								isPass = false;
								message = MultilingualManager.GetRegionalText("217", Singleton<PGS>.Me.Language).Message;
							}
							
							// One alert covers the regex failure, the service result, being
							// offline and the mismatch.
							EtceteraAndroid.showAlert(Singleton<PGS>.Me.MLProfileMessageBoxTitle, message, "OK!");
						
						}
						
						// On success the buffers are emptied, the edit screen returns to the info
						// view, and the buttons are laid out as OnProfile does.
						if(isPass)
						{
							FirstName = string.Empty;
							LastName = string.Empty;
							
							OldPassword = string.Empty;
							NewPassword = string.Empty;
							RetypePassword = string.Empty;
							
							GroupEditProfileInfo.SetActive(false);
							GroupProfileInfo.SetActive(true);
							
							if(!IsCloseButton)
							{
								PInfoCloseButton.SetActive(false);
								PInfoEditCloseButton.SetActive(false);
							}
							
							if(Singleton<PGS>.Me.Profile.Status.ToLower() != "logout")
							{
								ButtonSignUp.SetActive(false);
								ButtonLogin.SetActive(false);
								
								// Accounts not registered by "EMail" lose the edit button, and the
								// change button is moved to x = 0.
								if(Singleton<PGS>.Me.Profile.RegType != "EMail")
								{
									ButtonEditProfile.SetActive(false);
									ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
								}
							}
							else
							{
								ButtonEditProfile.SetActive(false);
								ButtonChangeProfile.SetActive(false);
							}
							
						}
						
						// The dialog is hidden after every Confirm that gets this far, whether or
						// not it passed.
						ProfileDialogBox.SetActive(false);
					}
					break;
					//Dialog Box Buttons
					case "05_Proceed":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						// Proceed and Log In do the same thing. Sign Up differs only in setting
						// IsLoginForScreen to true.
						Singleton<PGS>.Me.IsLoginForScreen = false;
						
						Singleton<PGS>.Me.Profile.Status = "logout";
						Singleton<PGS>.Me.IsProfileChangeCall = true;
						Singleton<PGS>.Me.Profile.IsFBPhoto = false;
						
						Singleton<PGS>.Me.SaveLoginInformation();
						
						// The logout state is saved before the scene named by PGS.SceneName is
						// loaded, so the next scene reads it.
						Application.LoadLevel(Singleton<PGS>.Me.SceneName);
					}
					break;
					
					case "04_Back":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						ProfileDialogBox.SetActive(false);
					}
					break;

					//Logout Popup Button Event "07_Log In"
					case "07_Log In":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						Singleton<PGS>.Me.IsLoginForScreen = false;
						
						Singleton<PGS>.Me.Profile.Status = "logout";
						Singleton<PGS>.Me.IsProfileChangeCall = true;
						Singleton<PGS>.Me.Profile.IsFBPhoto = false;

						Singleton<PGS>.Me.SaveLoginInformation();
						
						Application.LoadLevel(Singleton<PGS>.Me.SceneName);
					}
					break;
					
					//Logout Popup Button Event "06_Sign Up"
					case "06_Sign Up":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						Singleton<PGS>.Me.IsLoginForScreen = true;
												
						Singleton<PGS>.Me.Profile.Status = "logout";
						Singleton<PGS>.Me.IsProfileChangeCall = true;
						Singleton<PGS>.Me.Profile.IsFBPhoto = false;

						Singleton<PGS>.Me.SaveLoginInformation();
						
						Application.LoadLevel(Singleton<PGS>.Me.SceneName);
						
					}
					break;
					
					//Close Button
					case "12_CloseButton":
					// Both close button names share one handler.
					case "08_CloseButton":
					{
						_SFXController.AudioPlaySFX(Singleton<PGS>.Me.ClickSoundClipNo);
						
						//check whether dialog box is opened or not
						if(ProfileDialogBox.activeSelf)
						{
							// While the logout dialog is open the close button does nothing, so
							// the dialog's own buttons must be used first.
							return;
						}
						
						if(keyboard !=null)
						{
							keyboard.active = false;
						}
						
						// OffProfile may return early when IsLoginSystem is false; the keyboard is
						// already dismissed by then.
						OffProfile();
					}
					break;
					
				}//end switch
			}
		}
		
		// Each frame the camera Y moves 25% of the remaining distance, so speed depends on frame
		// rate. From 0 toward a target of 2 it goes 0.5, 0.875, 1.156 and so on.
		if(isMoveScreen)
		{	
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x,Mathf.Lerp(ProfileCam.transform.localPosition.y,camYOffset,0.25f),ProfileCam.transform.localPosition.z);
		}
		else if(!isMoveScreen)
		{
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x,Mathf.Lerp(ProfileCam.transform.localPosition.y,0.0f,0.25f),ProfileCam.transform.localPosition.z);
		}
		
		// Flips the cursor visibility every half second of UTC time.
		if(dt.AddSeconds(0.5) < DateTime.UtcNow)
        {
            isCursor = ! isCursor;
			
			dt = DateTime.UtcNow;
        }
		
		// While typing, the text is capped at 15 chars and the cap is written back to the keyboard
		// so it cannot grow. The label then gets the text plus the cursor on visible blink phases.
		if(isFirstName && keyboard.active)
		{
			if( keyboard.text.Length > 15)
			{
				keyboard.text  = keyboard.text.Substring(0,15);
			}

			FirstName = keyboard.text;
			
			if(isCursor)
			{
				TMFirstName.text = FirstName + Singleton<PGS>.Me.CursorChar[0];
			}
			else
			{
				TMFirstName.text = FirstName;
			}
		}
		
		// When typing is done, the text is committed without the cursor and the camera eases back
		// down.
		if(isFirstName && keyboard.done)
		{
			name = keyboard.text;

			TMFirstName.text = name;
			
			FirstName=name;
			
			isFirstName = false;
			
			isMoveScreen = false;
		}
		
		if(isLastName && keyboard.active)
		{
			if( keyboard.text.Length > 15)
			{
				keyboard.text  = keyboard.text.Substring(0,15);
			}

			LastName = keyboard.text;
			
			if(isCursor)
			{
				TMLastName.text = LastName + Singleton<PGS>.Me.CursorChar[0];
			}
			else
			{
				TMLastName.text = LastName;
			}
		}
		
		if(isLastName && keyboard.done)
		{
			name = keyboard.text;
			
			TMLastName.text = name;
			
			LastName=name;
			
			isLastName = false;
			
			isMoveScreen = false;
		}
		
		// The mask is rebuilt from scratch each frame, so its length always equals the current
		// password length.
		if(isOldPassword && keyboard.active)
		{
			TMOldPassword.text = string.Empty;

			tempText = string.Empty;
			
			if( keyboard.text.Length > 15)
			{
				keyboard.text  = keyboard.text.Substring(0,15);
			}

			OldPassword = keyboard.text;
			
			for(int i=0 ; i<OldPassword.Length; i++)
			{
				tempText += "*";
			}
			
			if(isCursor)
			{
				TMOldPassword.text =  tempText + Singleton<PGS>.Me.CursorChar[0];
			}
			else
			{
				TMOldPassword.text =  tempText;
			}
		}
		
		// When a password field finishes empty, it shows the "********" placeholder in FontMat[0];
		// otherwise it shows one star per char in FontMat[1].
		if(isOldPassword && keyboard.done)
		{
			OldPassword = keyboard.text;
			isOldPassword = false;
			isMoveScreen = false;
			
			if(string.IsNullOrEmpty(keyboard.text))
			{
				TMOldPassword.text = "********";
				TMOldPassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMOldPassword.text = new string('*', keyboard.text.Length);
				TMOldPassword.gameObject.renderer.material = FontMat[1];
			}
			
		}
		
		if(isNewPassword && keyboard.active)
		{

			
			TMNewPassword.text = string.Empty;

			tempText = string.Empty;
			
			if( keyboard.text.Length > 15)
			{
				keyboard.text  = keyboard.text.Substring(0,15);
			}
			
			NewPassword = keyboard.text;
			
			for(int i=0 ; i<NewPassword.Length; i++)
			{
				tempText += "*";
			}
			
			if(isCursor)
			{
				TMNewPassword.text = tempText + Singleton<PGS>.Me.CursorChar[0];
			}
			else
			{
				TMNewPassword.text = tempText;
			}
		}
		
		if(isNewPassword && keyboard.done)
		{
			NewPassword = keyboard.text;
			isNewPassword = false;
			isMoveScreen = false;
			
			if(string.IsNullOrEmpty(keyboard.text))
			{
				TMNewPassword.text = "********";
				TMNewPassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMNewPassword.text = new string('*', keyboard.text.Length);
				TMNewPassword.gameObject.renderer.material = FontMat[1];
			}
		}
		
		if(isRetypeNewPassword && keyboard.active)
		{

			TMRetypePassword.text = string.Empty;

			tempText = string.Empty;
			
			if( keyboard.text.Length > 15)
			{
				keyboard.text  = keyboard.text.Substring(0,15);
			}

			RetypePassword = keyboard.text;
			
			for(int i=0 ; i<RetypePassword.Length; i++)
			{
				tempText += "*";
			}
			
			if(isCursor)
			{
				TMRetypePassword.text = tempText + Singleton<PGS>.Me.CursorChar[0];
			}
			else
			{
				TMRetypePassword.text = tempText;
			}
		}
		
		if(isRetypeNewPassword && keyboard.done)
		{
			RetypePassword = keyboard.text;
			isRetypeNewPassword = false;
			isMoveScreen = false;
			
			if(string.IsNullOrEmpty(keyboard.text))
			{
				TMRetypePassword.text = "********";
				TMRetypePassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMRetypePassword.text = new string('*', keyboard.text.Length);
				TMRetypePassword.gameObject.renderer.material = FontMat[1];
			}
		}
		
		// If the keyboard is dismissed any other way, the camera still returns to its rest
		// position.
		if(keyboard !=null && !keyboard.active)
		{
			isMoveScreen = false;
		}
	}
	
	//##########################################
	//		public functions declaration
	//##########################################
	public void OffProfile()
	{
		// OffProfile does nothing unless PGS reports the login system as enabled; OnProfile has
		// the same guard.
		if(!Singleton<PGS>.Me.IsLoginSystem)
		{
			MyDebug.Log("Login Screen not Allowd...., Please report it us...");
			return;
		}
		
		// Disables the Camera on this GameObject, which is the one OnProfile enables.
		camera.enabled  = false;
		
		if(CloseButtonCall!=null)
		{
			CloseButtonCall();
		}
		
		GroupProfileInfo.SetActive(false);
		GroupEditProfileInfo.SetActive(false);
		ProfileDialogBox.SetActive(false);
		
		Singleton<PGS>.Me.IsProfileOn = false;
		
		if(keyboard !=null)
		{
			keyboard.active = false;
		}
		
		isMoveScreen = false;
		
		// Lets other screens turn their buttons back on; this pairs with the DisableButtons
		// notification posted by OnProfile.
		SingletonAuto<NotificationCentre>.Me.PostNotification(new IxlaVel.Gaming.Engine.Notification(this,"EnableButtons"));
			
		// Restores the layer that OnProfile saved.
		GameEngine.CurrentLayer = lastLayer;
	}
	
	public void OnProfile()
	{
		if(!Singleton<PGS>.Me.IsLoginSystem)
		{
			MyDebug.Log("Login Screen not Allowd...., Please report it us...");
			return;
		}
		
		camera.enabled  = true;
		Singleton<PGS>.Me.IsProfileOn = true;
		
		// The previous layer must be saved before it is overwritten, or OffProfile would restore
		// "Profile".
		lastLayer = GameEngine.CurrentLayer;
		GameEngine.CurrentLayer = "Profile";
			
		SingletonAuto<NotificationCentre>.Me.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "DisableButtons"));
		
		GroupProfileInfo.SetActive(true);
		
		if(!IsCloseButton)
		{
			PInfoCloseButton.SetActive(false);
			PInfoEditCloseButton.SetActive(false);
		}
			
		// Signed-in users get their name, email, and edit and change buttons. Guests get "Guest"
		// and the signup and login buttons instead.
		if(Singleton<PGS>.Me.Profile.Status.ToLower() != "logout")
		{
			TMProfileName.text = Singleton<PGS>.Me.Profile.FirstName + " "+Singleton<PGS>.Me.Profile.LastName;
		    TMProfileEmailId.text = Singleton<PGS>.Me.Profile.EMailID;
			
			ButtonSignUp.SetActive(false);
			ButtonLogin.SetActive(false);
			
			ButtonEditProfile.SetActive(true);
			ButtonChangeProfile.SetActive(true);
			
			// Same rule as after Confirm: only "EMail" accounts keep the edit button, and the
			// change button is centred at x = 0.
			if(Singleton<PGS>.Me.Profile.RegType != "EMail")
			{
				ButtonEditProfile.SetActive(false);
				ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
			}
			
		}
		else
		{
			TMProfileName.text = "Guest";
		    TMProfileEmailId.text = string.Empty;
			
			ButtonEditProfile.SetActive(false);
			ButtonChangeProfile.SetActive(false);
			
			ButtonSignUp.SetActive(true);
			ButtonLogin.SetActive(true);
		}
		
		// The photo is fetched again each time the screen opens, whatever the registration type,
		// unlike Start.
		StartCoroutine(Singleton<PGS>.Me.GetPhoto(ProfilePictureMat));
	}
}
