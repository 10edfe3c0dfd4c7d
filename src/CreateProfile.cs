/*
 * Drives the sign-up and login text fields, which are drawn as 3D text meshes. Each frame, a mouse
 * or touch press is raycast from ProfileCam, the hit collider's name picks which field gets focus,
 * and a platform keyboard is opened for that field. After a click at most one of the seven
 * is-flags is true, and only that field's block copies the keyboard text into its mesh and its
 * matching static string, with a blinking cursor and asterisk masking for passwords. FontMat[0]
 * marks a field showing its placeholder and FontMat[1] a field being edited or filled. While a
 * keyboard is up, IsMoveScreen eases this object's local Y toward an offset, and it eases back to
 * zero once editing ends or the keyboard closes.
 */
using UnityEngine;
using System;
using Json;

/// <summary>
/// Must sit on the object that should slide, since Update moves this transform's localPosition.
/// </summary>
public class CreateProfile : MonoBehaviour
{
	/****************************************************
	* This script contains the input logic for the SIGN UP and LOGIN forms
	* It uses platform specific keyboards (wherever possible)
	* Displayed on Signup form
	* 1. User enters First Name
	* 2. User enters Last Name
	* 3. User enters E-Mail ID as UserName
	* 4. User enters Password
	* 5. User enters Retype Password
	**/
	public Camera ProfileCam = null;
    /// <summary>
    /// Meshes ending in SU belong to the sign-up form and those ending in LI to the login form;
    /// each one pairs with the is-flag of the same name below.
    /// </summary>
    public TextMesh FirstNameSU = null;
    public TextMesh LastNameSU = null;
    public TextMesh EMailIDSU = null;
    public TextMesh PasswordSU = null;
    public TextMesh RetypePasswordSU = null;
    public TextMesh EMailIDLI = null;
    public TextMesh PasswordLI = null;
    /// <summary>
    /// Index 0 is the placeholder look and index 1 the editing or filled look; the array needs at
    /// least two entries, since both indexes are read.
    /// </summary>
    public Material[] FontMat;

    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// All seven flags are cleared on every click that hits a collider before the switch sets at
    /// most one, so each frame only one field's block reads the keyboard.
    /// </summary>
    private bool isFirstNameSU = false;
    private bool isLastNameSU = false;
    private bool isEMailIDSU = false;
    private bool isPasswordSU = false;
    private bool isRetypePasswordSU = false;
    private bool isEMailIDLI = false;
    private bool isPasswordLI = false;
    /// <summary>
    /// Time of the last cursor toggle; focusing a field resets it, so the half-second blink
    /// restarts from that moment.
    /// </summary>
    private DateTime cursorDateTime;
    private bool isCursor;
    /// <summary>
    /// Target local Y while a keyboard is up; each case in the switch chooses its own value.
    /// </summary>
    private float camYOffset = 0;

	//To lost the users data after the app closed or restart
	public static string FirstName = string.Empty;  
    /// <summary>
    /// These hold the raw typed text, never the cursor or asterisks shown on the meshes. EMailID is
    /// shared by the sign-up and login email fields, and Password by the sign-up and login password
    /// fields, so each holds whichever field was edited last.
    /// </summary>
    public static string LastName = string.Empty;
    public static string EMailID = string.Empty;
    public static string Password = string.Empty;
    public static string RetypePassword = string.Empty;
	/// <summary>
	/// Asterisk mask of the password currently being typed, rebuilt every frame; the click handler
	/// uses it to redraw the field that is losing focus without the cursor.
	/// </summary>
	private string tempText = string.Empty;
    /// <summary>
    /// The single keyboard shared by all fields; each focus replaces it with a newly opened one.
    /// </summary>
    public static TouchScreenKeyboard OSKeyboard;
    /// <summary>
    /// While true, Update eases this object toward camYOffset; once it is false, the object eases
    /// back to zero.
    /// </summary>
    public static bool IsMoveScreen = false;

    void Start()
    {
        // Keeps the platform's input line above the on-screen keyboard visible where the platform
        // supports it.
        TouchScreenKeyboard.hideInput = false;
    }
    void Update()
    {
        // Without UI access the whole frame is skipped, so clicks, the cursor blink and the slide
        // all pause.
        if (!PGS.Me.IsUIAccess)
        {
            return;
        }

        #region Mouse Button Click

        if (Input.GetMouseButtonDown(0))
        {
            // Only a press that hits a collider within 100 units changes focus; a miss keeps the
            // current field and its keyboard.
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100f))
            {
                #region Reset values when click on other
                // The collider name chooses the field in the switch below; a name that matches no
                // case only unfocuses the current field.
                string val = hit.collider.name;

                // Must run before the flags are cleared, because tempText belongs to the password
                // field losing focus. With nothing typed, the field returns to the placeholder;
                // otherwise it shows the mask without the cursor, so typing "abc" leaves "***".
                if (isPasswordSU)
                {
                    if (string.IsNullOrEmpty(tempText))
                    {
                        PasswordSU.gameObject.renderer.material = FontMat[0];
                        PasswordSU.text = "********";
                    }
                    else
                    {
                        PasswordSU.text = tempText;
                    }
                    tempText = string.Empty;
                }

                if (isRetypePasswordSU)
                {
                    if (string.IsNullOrEmpty(tempText))
                    {
                        RetypePasswordSU.gameObject.renderer.material = FontMat[0];
                        RetypePasswordSU.text = "********";
                    }
                    else
                    {
                        RetypePasswordSU.text = tempText;
                    }
                    tempText = string.Empty;
                }

                if (isPasswordLI)
                {
                    if (string.IsNullOrEmpty(tempText))
                    {
                        PasswordLI.gameObject.renderer.material = FontMat[0];
                        PasswordLI.text = "********";
                    }
                    else
                    {
                        PasswordLI.text = tempText;
                    }
                    tempText = string.Empty;
                }

                // Strips a cursor left at either end by the blink, so "Ann" with the cursor
                // appended becomes "Ann", then restores the placeholder if the text is empty. This
                // runs on all four text fields on every click, not only the focused one.
                FirstNameSU.text = FirstNameSU.text.Trim(PGS.Me.CursorChar[0]);
                if (string.IsNullOrEmpty(FirstNameSU.text))
                {
                    FirstNameSU.gameObject.renderer.material = FontMat[0];
                    FirstNameSU.text = "FIRST NAME";
                }
                LastNameSU.text = LastNameSU.text.Trim(PGS.Me.CursorChar[0]);
                if (string.IsNullOrEmpty(LastNameSU.text))
                {
                    LastNameSU.gameObject.renderer.material = FontMat[0];
                    LastNameSU.text = "LAST NAME";
                }
				EMailIDLI.text = EMailIDLI.text.Trim(PGS.Me.CursorChar[0]);
				if (string.IsNullOrEmpty(EMailIDLI.text))
				{
					EMailIDLI.gameObject.renderer.material = FontMat[0];
					EMailIDLI.text = "VALID EMAIL ID";
				}
                EMailIDSU.text = EMailIDSU.text.Trim(PGS.Me.CursorChar[0]);
                if (string.IsNullOrEmpty(EMailIDSU.text))
                {
                    EMailIDSU.gameObject.renderer.material = FontMat[0];
                    EMailIDSU.text = "VALID EMAIL ID";
                }

                // Cleared on every hit, so the switch below is the only place that can leave a
                // flag set.
                isFirstNameSU = false;
                isLastNameSU = false;
                isEMailIDSU = false;
                isPasswordSU = false;
                isRetypePasswordSU = false;
                isPasswordLI = false;
				isEMailIDLI = false;

                #endregion

                #region Get values when click on any one
                // Each case plays the touch sound, restarts the blink timer, sets its flag, opens
                // a new keyboard, switches the mesh to the editing material and raises the screen.
                switch (val)
                {
                    case "BGFName":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isFirstNameSU = true;
                        // The name and email cases seed the keyboard with the shown text unless it
                        // is the placeholder, so editing continues from the current value.
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (FirstNameSU.text == "FIRST NAME")
                        {
                            FirstName = OSKeyboard.text = string.Empty;
                        }
                        else
                        {
                            FirstName = OSKeyboard.text = FirstNameSU.text;
                        }
                        FirstNameSU.gameObject.renderer.material = FontMat[1];

                        IsMoveScreen = true;
                        // The name fields and both login fields move to CamYKeyboard; the sign-up
                        // email and both sign-up password fields subtract CamYOffsetKeyboard from
                        // it.
                        camYOffset = PGS.Me.CamYKeyboard;
                        break;

                    case "BGLName":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isLastNameSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (LastNameSU.text == "LAST NAME")
                        {
                            LastName = OSKeyboard.text = string.Empty;
                        }
                        else
                        {
                            LastName = OSKeyboard.text = LastNameSU.text;
                        }
                        LastNameSU.gameObject.renderer.material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = PGS.Me.CamYKeyboard;
                        break;

                    case "BGEMail":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isEMailIDSU = true;
                        // The fifth argument (secure) is false, as on the name fields. The
                        // seeded text is the shown email, or empty when the placeholder is
                        // showing.
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.EmailAddress, false, false, false, false);
                        if (EMailIDSU.text == "VALID EMAIL ID")
                        {
                            EMailID = OSKeyboard.text = string.Empty;
                        }
                        else
                        {
                            EMailID = OSKeyboard.text = EMailIDSU.text;
                        }
                        EMailIDSU.gameObject.renderer.material = FontMat[1];

                        camYOffset = PGS.Me.CamYKeyboard - PGS.Me.CamYOffsetKeyboard;

                        IsMoveScreen = true;
                        break;

                    case "BGPassword":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isPasswordSU = true;
                        // The password cases open a secure keyboard with empty text and clear the
                        // mesh, so refocusing a password field starts the entry over.
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordSU.text = string.Empty; 
                        PasswordSU.gameObject.renderer.material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = PGS.Me.CamYKeyboard - PGS.Me.CamYOffsetKeyboard;
                        break;

                    case "BGRetypePassword":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isRetypePasswordSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        RetypePasswordSU.text = string.Empty;
                        RetypePasswordSU.gameObject.renderer.material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = PGS.Me.CamYKeyboard - PGS.Me.CamYOffsetKeyboard;
                        break;

                    case "BGEMailLI":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isEMailIDLI = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.EmailAddress, false, false, false, false);
                        if (EMailIDLI.text == "VALID EMAIL ID")
                        {
                            EMailID = OSKeyboard.text = string.Empty;
                        }
                        else
                        {
                            EMailID = OSKeyboard.text = EMailIDLI.text;
                        }
                        EMailIDLI.gameObject.renderer.material = FontMat[1];

                        camYOffset = PGS.Me.CamYKeyboard;

                        IsMoveScreen = true;
                        break;

                    case "BGPasswordLI":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(PGS.Me.TouchSoundClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isPasswordLI = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordLI.text = string.Empty;
                        PasswordLI.gameObject.renderer.material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = PGS.Me.CamYKeyboard;
                        break;
                }
                #endregion
            }

        }
        // Each frame moves 20% of the remaining distance. Moving from y 0 toward 10 gives 2, then
        // 3.6, then 5.12, so the slide eases in rather than jumping.
        if (IsMoveScreen)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, camYOffset, 0.2f), transform.localPosition.z);
        }
        else if (!IsMoveScreen)
        {
            // Skipped once y is exactly zero; otherwise it eases back by the same 20% of the
            // remaining distance per frame.
            if (transform.localPosition.y != 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 0, 0.2f), transform.localPosition.z);
            }
        }

        #endregion

        #region Show / Hide cursor (Alpha '(')
        // Flips isCursor every half second; the active blocks append the cursor only while it is
        // true.
        if (cursorDateTime.AddSeconds(0.5) < DateTime.UtcNow)
        {
            isCursor = !isCursor;
            cursorDateTime = DateTime.UtcNow;
        }
        #endregion

        #region Sign Up Form
        #region First Name
        // While the keyboard is open, the field is left-aligned and mirrors the keyboard text
        // every frame.
        if (isFirstNameSU && OSKeyboard.active)
        {
            FirstNameSU.alignment = TextAlignment.Left;
            FirstNameSU.anchor = TextAnchor.MiddleLeft;

            // Truncates the keyboard's own text, so input past 18 characters is dropped as it is
            // typed; a 20-character paste keeps its first 18.
            if (OSKeyboard.text.Length > 18)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 18);
            }

            FirstNameSU.renderer.material = FontMat[1];
            FirstName = OSKeyboard.text;
            if (!isCursor)
            {
                FirstNameSU.text = FirstName;
            }
            else
            {
                FirstNameSU.text = FirstName + PGS.Me.CursorChar;
            }
        }
        // Checked separately from active, so it can run in the same frame; it writes the final
        // text without the cursor, clears the flag and lowers the screen.
        if (isFirstNameSU && OSKeyboard.done)
        {
            string val = OSKeyboard.text;
            FirstNameSU.text = val;
            FirstName = val;

            isFirstNameSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                FirstNameSU.text = "FIRST NAME";
                FirstNameSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                FirstNameSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #region Last Name
        // Same flow as the first name, with the same 18-character limit and its own placeholder.
        if (isLastNameSU && OSKeyboard.active)
        {
            LastNameSU.alignment = TextAlignment.Left;
            LastNameSU.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 18)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 18);
            }

            LastNameSU.renderer.material = FontMat[1];
            LastName = OSKeyboard.text;
            if (!isCursor)
            {
                LastNameSU.text = LastName;
            }
            else
            {
                LastNameSU.text = LastName + PGS.Me.CursorChar;
            }
        }
        if (isLastNameSU && OSKeyboard.done)
        {
            string val = OSKeyboard.text;
            LastNameSU.text = val;
            LastName = val;

            isLastNameSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                LastNameSU.text = "LAST NAME";
                LastNameSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                LastNameSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #region E-Mail ID
        if (isEMailIDSU && OSKeyboard.active)
        {
            EMailIDSU.alignment = TextAlignment.Left;
            EMailIDSU.anchor = TextAnchor.MiddleLeft;

            // Email text is limited to 50 characters, again by truncating the keyboard's text.
            if (OSKeyboard.text.Length > 50)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 50);
            }

            EMailIDSU.renderer.material = FontMat[1];
            EMailID = OSKeyboard.text;
            if (!isCursor)
            {
                EMailIDSU.text = EMailID;
            }
            else
            {
                EMailIDSU.text = EMailID + PGS.Me.CursorChar;
            }
        }
        if (isEMailIDSU && OSKeyboard.done)
        {
            string val = OSKeyboard.text;
            EMailIDSU.text = val;
            EMailID = val;

            isEMailIDSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                EMailIDSU.text = "VALID EMAIL ID";
                EMailIDSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                EMailIDSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #region Password
        if (isPasswordSU && OSKeyboard.active)
        {
            PasswordSU.alignment = TextAlignment.Left;
            PasswordSU.anchor = TextAnchor.MiddleLeft;

            // Password text is capped at 15 characters and stored raw in Password, while the mesh
            // shows only the mask plus the blinking cursor.
            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }

            Password = OSKeyboard.text;
            PasswordSU.text = string.Empty;
            tempText = string.Empty;
            // Mask length follows the keyboard text, so 4 typed characters give "****".
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                tempText += "*";
            }


            if (!isCursor)
            {
                PasswordSU.text = tempText;
            }
            else
            {
                PasswordSU.text = tempText + PGS.Me.CursorChar;
            }
        }

        // The display is rewritten here as one asterisk per character, without the cursor. An
        // empty entry falls back to the eight-asterisk placeholder.
        if (isPasswordSU && OSKeyboard.done)
        {
            Password = OSKeyboard.text;
            isPasswordSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                PasswordSU.text = "********";
                PasswordSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                PasswordSU.text = new string('*', OSKeyboard.text.Length);
                PasswordSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #region Retype Password
        // Same masking and 15-character limit as the sign-up password, but the raw text goes to
        // RetypePassword.
        if (isRetypePasswordSU && OSKeyboard.active)
        {
            RetypePasswordSU.alignment = TextAlignment.Left;
            RetypePasswordSU.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }

            RetypePassword = OSKeyboard.text;
            RetypePasswordSU.text = string.Empty;
            tempText = string.Empty;
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                tempText += "*";
            }


            if (!isCursor)
            {
                RetypePasswordSU.text = tempText;
            }
            else
            {
                RetypePasswordSU.text = tempText + PGS.Me.CursorChar;
            }
        }

        // Stores the final retyped text and shows the cursor-free mask, or the eight-asterisk
        // placeholder if nothing was entered.
        if (isRetypePasswordSU && OSKeyboard.done)
        {
            RetypePassword = OSKeyboard.text;
            isRetypePasswordSU = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                RetypePasswordSU.text = "********";
                RetypePasswordSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                RetypePasswordSU.text = new string('*', OSKeyboard.text.Length);
                RetypePasswordSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #endregion

        #region Login Form
        #region Email
        // The login email writes into the same EMailID as the sign-up email, with the same
        // 50-character limit.
        if (isEMailIDLI && OSKeyboard.active)
        {
            EMailIDLI.alignment = TextAlignment.Left;
            EMailIDLI.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 50)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 50);
            }

            EMailIDLI.renderer.material = FontMat[1];
            EMailIDLI.text = EMailID = OSKeyboard.text;
            if (!isCursor)
            {
                EMailIDLI.text = EMailID;
            }
            else
            {
                EMailIDLI.text = EMailID + PGS.Me.CursorChar;
            }
        }
        // Finishes the login email like the sign-up one, restoring the placeholder text and
        // material when the entry is empty.
        if (isEMailIDLI && OSKeyboard.done)
        {
            string val = OSKeyboard.text;
            EMailIDLI.text = val;
            EMailID = val;

            isEMailIDLI = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                EMailIDLI.text = "VALID EMAIL ID";
                EMailIDLI.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                EMailIDLI.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #region Password
        // The login password writes into the same Password as the sign-up password field, with the
        // same 15-character cap and masking.
        if (isPasswordLI && OSKeyboard.active) 
        {
            PasswordLI.alignment = TextAlignment.Left;
            PasswordLI.anchor = TextAnchor.MiddleLeft;

            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }

            Password = OSKeyboard.text;
            PasswordLI.text = string.Empty;
            tempText = string.Empty;
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                tempText += "*";
            }


            if (!isCursor)
            {
                PasswordLI.text = tempText;
            }
            else
            {
                PasswordLI.text = tempText + PGS.Me.CursorChar;
            }
        }

        // Leaves the cursor-free mask, or the placeholder when nothing was typed, and lowers the
        // screen.
        if (isPasswordLI && OSKeyboard.done)
        {
            Password = OSKeyboard.text;
            isPasswordLI = false;
            IsMoveScreen = false;

            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                PasswordLI.text = "********";
                PasswordLI.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                PasswordLI.text = new string('*', OSKeyboard.text.Length);
                PasswordLI.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion
        #endregion
        // For Sign-Up / Login
        if (OSKeyboard != null )
        {
            // Handles a keyboard that closes without done, so the screen still eases back to zero;
            // the field's flag is left as it is.
            if (!OSKeyboard.active)
            {
                IsMoveScreen = false;
            }
        }
    }
}
