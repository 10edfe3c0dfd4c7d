using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Calls to the game portal's web service. Each call blocks until the reply arrives.
	/// </summary>
	public static class _WebServiceManagerBase
	{
		/// <summary>
		/// GETs url, reads the reply as a JSON object and returns its field as text; empty when the
		/// reply has no such field. A failed request throws WebException.
		/// </summary>
		public static string IPAddressFromURL(string url, string field)
		{
			string reply;
			using (WebClient client = new WebClient())
			{
				reply = client.DownloadString(url);
			}
			IDictionary<string, object> json = IxlaVelMiniJSON.Json.Deserialize(reply) as IDictionary<string, object>;
			object value;
			if (json == null || !json.TryGetValue(field, out value) || value == null)
			{
				return string.Empty;
			}
			return value.ToString();
		}

		const string ServiceURL = "http://api.gameportal.example/api.php?Key=APPWEBSERVICE&Action=";

		/// <summary>
		/// POSTs the fields (name, value, name, value...) to the account service's action and returns
		/// the reply's status code, copying its other fields into data when given. A service that
		/// cannot be reached gives 300, the no-connection code.
		/// </summary>
		static int Call(string action, IDictionary<string, string> data, params string[] fields)
		{
			NameValueCollection form = new NameValueCollection();
			for (int i = 0; i + 1 < fields.Length; i += 2)
			{
				form.Add(fields[i], fields[i + 1]);
			}
			string reply;
			try
			{
				using (WebClient client = new WebClient())
				{
					reply = Encoding.UTF8.GetString(client.UploadValues(ServiceURL + action, form));
				}
			}
			catch (WebException)
			{
				return 300;
			}
			IDictionary<string, object> json = IxlaVelMiniJSON.Json.Deserialize(reply) as IDictionary<string, object>;
			int status;
			if (json == null || !json.ContainsKey("status") || !int.TryParse(json["status"].ToString(), out status))
			{
				return 300;
			}
			if (data != null)
			{
				foreach (KeyValuePair<string, object> field in json)
				{
					if (field.Key != "status")
					{
						data[field.Key] = field.Value == null ? string.Empty : field.Value.ToString();
					}
				}
			}
			return status;
		}

		/// <summary>
		/// 207 when the e-mail has an account, 204 when it has none.
		/// </summary>
		public static int IsUserExists(string email)
		{
			return Call("IsUserExists", null, "email", email);
		}

		/// <summary>
		/// 101 when the account is created, 207 when the e-mail has one already.
		/// </summary>
		public static int CreateProfile(string firstName, string lastName, string email, string password, string regType)
		{
			return Call("CreateProfile", null, "firstname", firstName, "lastname", lastName, "email", email, "password", password, "regtype", regType);
		}

		/// <summary>
		/// 100 with the account's UserID, EmailID, Firstname, Lastname, datetime and Verified in
		/// data; 201 when the password is wrong.
		/// </summary>
		public static int LoginUser(string email, string password, ref IDictionary<string, string> data)
		{
			return Call("LoginUser", data, "email", email, "password", password);
		}

		/// <summary>
		/// 120 when verified; 220 when not, with TimeExceed "yes" once the time to verify is over.
		/// </summary>
		public static int IsUserVerified(string email, ref IDictionary<string, string> data)
		{
			return Call("IsUserVerified", data, "email", email);
		}

		/// <summary>
		/// 109 when the verification mail is sent again, 309 when it is not.
		/// </summary>
		public static int ResendVerification(string email)
		{
			return Call("ResendVerification", null, "email", email);
		}

		public static int ForgetPassword(string email)
		{
			return Call("ForgetPassword", null, "email", email);
		}

		/// <summary>
		/// 302 when the names could not be changed.
		/// </summary>
		public static int UpdateProfile(string firstName, string lastName, string email, string userId)
		{
			return Call("UpdateProfile", null, "firstname", firstName, "lastname", lastName, "email", email, "userid", userId);
		}

		/// <summary>
		/// 103 when the password is changed.
		/// </summary>
		public static int ChangePassword(string email, string oldPassword, string newPassword, string userId)
		{
			return Call("ChangePassword", null, "email", email, "oldpassword", oldPassword, "newpassword", newPassword, "userid", userId);
		}

		public static int RegisterDevice(string email, string bundleId, string deviceToken, string macAddress, string ipAddress, string country, string language)
		{
			return Call("RegisterDevice", null, "email", email, "bundleid", bundleId, "devicetoken", deviceToken, "mac", macAddress, "ip", ipAddress, "country", country, "language", language);
		}
	}
}
