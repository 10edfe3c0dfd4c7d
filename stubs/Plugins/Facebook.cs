// Stand-in for the Prime31 Facebook plugin (Android): a sign-in where nobody is signed in unless a test's own call
// (FacebookAndroid.SignInForTest) gave the login dialog a user. Login, logout and graph requests are recorded; the
// answers come through FacebookManager's events and the graph request's handler, inside the call.
using System;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb
	{
		GET
	}

	/// <summary>An error that the plugin reports.</summary>
	public class P31Error
	{
		public string message { get; private set; }

		internal P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}

	/// <summary>The account a sign-in gives: what the graph answers about "me".</summary>
	internal class FacebookUser
	{
		internal string id, firstName, lastName, email;
	}

	public static class FacebookAndroid
	{
		internal static FacebookUser User;
		internal static bool IsSessionOpen;

		/// <summary>
		/// FOR TESTS ONLY: the user who signs in at the next login dialog. Only a test's own call may use it; nothing in
		/// the stubs, the host or the game calls it.
		/// </summary>
		public static void SignInForTest(string id, string firstName, string lastName, string email)
		{
			User = new FacebookUser { id = id, firstName = firstName, lastName = lastName, email = email };
		}

		public static void init(bool printKeyHash)
		{
			Player.Record("Facebook init");
		}

		/// <summary>Opens the login dialog: sessionOpenedEvent when a user signs in, else loginFailedEvent.</summary>
		public static void loginWithReadPermissions(string[] permissions)
		{
			IsSessionOpen = User != null;
			Player.Record("Facebook loginWithReadPermissions(" + string.Join(" ", permissions) + "): " + (IsSessionOpen ? "signed in " + User.email : "not signed in"));
			if (IsSessionOpen)
			{
				FacebookManager.RaiseSessionOpened();
			}
			else
			{
				FacebookManager.RaiseLoginFailed(new P31Error("User canceled log in."));
			}
		}

		/// <summary>Ends the open session; the next login opens the dialog again.</summary>
		public static void logout()
		{
			IsSessionOpen = false;
			Player.Record("Facebook logout");
		}

		internal static void Reset()
		{
			User = null;
			IsSessionOpen = false;
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;

		internal static void RaiseSessionOpened() { sessionOpenedEvent?.Invoke(); }
		internal static void RaiseLoginFailed(P31Error error) { loginFailedEvent?.Invoke(error); }

		internal static void Reset()
		{
			sessionOpenedEvent = null;
			loginFailedEvent = null;
		}
	}

	public class Facebook
	{
		public static Facebook instance { get; } = new Facebook();

		/// <summary>
		/// Answers a graph request about the signed-in user ("me", with an optional ?fields= list) through the handler:
		/// (null, a JsonObject of the fields it knows) or (the error, null) without an open session.
		/// </summary>
		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
		{
			string[] parts = path.Split('?');
			if (!FacebookAndroid.IsSessionOpen || parts[0] != "me")
			{
				string error = FacebookAndroid.IsSessionOpen ? "Unsupported get request." : "An active access token must be used to query information about the current user.";
				Player.Record("Facebook graphRequest(" + verb + " " + path + "): " + error);
				completionHandler(error, null);
				return;
			}
			Player.Record("Facebook graphRequest(" + verb + " " + path + "): " + FacebookAndroid.User.email);
			completionHandler(null, Me(parts.Length > 1 ? parts[1] : string.Empty));
		}

		static JsonObject Me(string query)
		{
			FacebookUser user = FacebookAndroid.User;
			// Without a fields list the graph answers id and name.
			string fields = "id,name";
			foreach (string parameter in query.Split('&'))
			{
				if (parameter.StartsWith("fields="))
				{
					fields = parameter.Substring("fields=".Length);
				}
			}
			JsonObject me = new JsonObject();
			foreach (string field in fields.Split(','))
			{
				// A field may carry modifiers, as in picture.type(large).
				switch (field.Split('.', '(')[0])
				{
					case "id": me["id"] = user.id; break;
					case "name": me["name"] = user.firstName + " " + user.lastName; break;
					case "first_name": me["first_name"] = user.firstName; break;
					case "last_name": me["last_name"] = user.lastName; break;
					// A user who refused the email permission (email null) has no address in the answer.
					case "email": if (user.email != null) me["email"] = user.email; break;
					case "picture":
						JsonObject data = new JsonObject();
						data["url"] = "https://graph.facebook.com/" + user.id + "/picture?type=large";
						JsonObject picture = new JsonObject();
						picture["data"] = data;
						me["picture"] = picture;
						break;
				}
			}
			return me;
		}
	}
}
