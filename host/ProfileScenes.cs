// The profile scenes "ProfileUI" (portrait) and "ProfileUILandscape": the login and sign-up panels that ProfileSettings and
// CreateProfile drive, seen by one orthographic camera; fields and buttons are boxes named as the scripts match their colliders.
using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Host
{
	public static class ProfileScenes
	{
		public static void Register()
		{
			Player.RegisterScene("ProfileUI", Build);
			Player.RegisterScene("ProfileUILandscape", Build);
		}

		/// <summary>A tappable box: a renderer and a collider of the given size.</summary>
		static GameObject Box(string name, GameObject parent, float x, float y, float width = 10f, float height = 1.5f)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0);
			go.transform.localScale = new Vector3(width, height, 1);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		/// <summary>An input field: its box, and the text mesh in front of it that shows the placeholder or the typed text.</summary>
		static TextMesh Field(string box, string text, string placeholder, GameObject parent, float y)
		{
			GameObject go = Scenes.Obj(text, Box(box, parent, 0, y));
			go.transform.localPosition = new Vector3(0, 0, -0.1f);
			go.AddComponent<MeshRenderer>();
			TextMesh mesh = go.AddComponent<TextMesh>();
			mesh.text = placeholder;
			return mesh;
		}

		static void Build()
		{
			Camera cam = Scenes.Cam("ProfileCam", "MainCamera");
			cam.orthographic = true;
			cam.orthographicSize = 10;
			cam.transform.position = new Vector3(0, 0, -10);
			Scenes.Obj("SFX").AddComponent<_SFXController>();

			GameObject layout = Scenes.Obj("ScreenLayout");
			GameObject login = Scenes.Obj("LoginParent", layout);
			GameObject signUp = Scenes.Obj("SignUpParent", layout);

			var fields = cam.gameObject.AddComponent<CreateProfile>();
			fields.ProfileCam = cam;
			fields.FontMat = new[] { new Material((Shader)null) { name = "FontPlaceholder" }, new Material((Shader)null) { name = "FontText" } };
			fields.EMailIDLI = Field("BGEMailLI", "EMailLI", "VALID EMAIL ID", login, 4);
			fields.PasswordLI = Field("BGPasswordLI", "PasswordLI", "********", login, 1.5f);
			Box("05_ForgetPassword", login, 6, -0.5f, 5, 1);
			Box("06_Log In", login, 0, -2.5f);
			Box("10_FacebookLogin", login, 0, -5);
			Box("11_RegisterLetter", login, -8, -7.5f, 6);
			Box("02_Note", login, 8, -7.5f, 6);
			Box("14_GarviZoLogo", login, -15, 8.5f, 3, 1);
			GameObject closeLogin = Box("15_CloseButton", login, 16, 8.5f, 1, 1);

			fields.FirstNameSU = Field("BGFName", "FirstName", "FIRST NAME", signUp, 7);
			fields.LastNameSU = Field("BGLName", "LastName", "LAST NAME", signUp, 4.5f);
			fields.EMailIDSU = Field("BGEMail", "EMail", "VALID EMAIL ID", signUp, 2);
			fields.PasswordSU = Field("BGPassword", "Password", "********", signUp, -0.5f);
			fields.RetypePasswordSU = Field("BGRetypePassword", "RetypePassword", "********", signUp, -3);
			Box("08_Back", signUp, -5, -6, 6);
			Box("09_Submit", signUp, 5, -6, 6);
			GameObject closeSignUp = Box("10_CloseButton", signUp, 16, 8.5f, 1, 1);

			var settings = Scenes.Obj("ProfileSettings").AddComponent<ProfileSettings>();
			settings.ProfileCam = cam;
			settings.ScreenLayout = layout;
			settings.LoginParent = login;
			settings.SignUpParent = signUp;
			settings.CloseLogin = closeLogin;
			settings.CloseCreateProfile = closeSignUp;
		}
	}
}
