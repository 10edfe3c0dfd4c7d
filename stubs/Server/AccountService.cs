// Stand-in for the game portal's account service (api.php?Key=APPWEBSERVICE&Action=...), part of the loopback GameServer: it keeps
// the accounts in a file and answers each action from them with a JSON object {"status": code, ...}, as _WebServiceManagerBase reads it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;

namespace StandIns
{
	public static class AccountService
	{
		/// <summary>The accounts file in the server's folder: one &lt;Account&gt; element per e-mail address.</summary>
		public const string FileName = "accounts.xml";
		/// <summary>An e-mail account's time to verify, counted from its creation ("datetime", UTC).</summary>
		static readonly TimeSpan TimeToVerify = TimeSpan.FromDays(1);
		const string TimeFormat = "dd-MMM-yyyy HH:mm:ss";
		static readonly object gate = new object();

		/// <summary>
		/// The actions, by e-mail address: IsUserExists 207/204; CreateProfile 101 (207 when taken); LoginUser 100 with the
		/// account's fields, 201 wrong password, 204 unknown; IsUserVerified 120, or 220 with TimeExceed "yes" once the time to
		/// verify is over; ResendVerification 109 for an unverified account, else 309; ForgetPassword 104, 304 unknown;
		/// UpdateProfile 102, 302 when the e-mail and UserID name no account; ChangePassword 103, 303 when the old password is
		/// wrong; RegisterDevice keeps the device with the account (207), 204 unknown.
		/// An e-mail account starts with Verified "No"; following the link in the verification mail sets it to "Yes" in the file.
		/// Facebook accounts start verified.
		/// </summary>
		public static string Answer(GameServer.Request r, string dataFolder)
		{
			if (!r.Path.EndsWith("/api.php") || r.Field("Key") != "APPWEBSERVICE") return null;
			string path = Path.Combine(dataFolder, FileName);
			lock (gate)
			{
				XDocument doc = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Accounts"));
				XElement account = doc.Root.Elements("Account").FirstOrDefault(a => string.Equals((string)a.Attribute("EmailID"), r.Field("email"), StringComparison.OrdinalIgnoreCase));
				bool verified = account != null && (string)account.Attribute("Verified") == "Yes";
				var reply = new Dictionary<string, object>();
				int status;
				switch (r.Field("Action"))
				{
				case "IsUserExists":
					status = account == null ? 204 : 207;
					break;
				case "CreateProfile":
					if (account != null) { status = 207; break; }
					doc.Root.Add(new XElement("Account", new XAttribute("UserID", doc.Root.Elements("Account").Count() + 1),
						new XAttribute("EmailID", r.Field("email")), new XAttribute("Firstname", r.Field("firstname")), new XAttribute("Lastname", r.Field("lastname")),
						new XAttribute("Password", r.Field("password")), new XAttribute("RegType", r.Field("regtype")),
						new XAttribute("datetime", DateTime.UtcNow.ToString(TimeFormat, CultureInfo.InvariantCulture)),
						new XAttribute("Verified", r.Field("regtype") == "Facebook" ? "Yes" : "No")));
					status = 101;
					break;
				case "LoginUser":
					status = account == null ? 204 : (string)account.Attribute("Password") != r.Field("password") ? 201 : 100;
					if (status == 100)
						foreach (string name in new[] { "UserID", "EmailID", "Firstname", "Lastname", "datetime", "Verified" })
							reply[name] = (string)account.Attribute(name);
					break;
				case "IsUserVerified":
					status = account == null ? 204 : verified ? 120 : 220;
					if (status == 220)
						reply["TimeExceed"] = DateTime.UtcNow > DateTime.ParseExact((string)account.Attribute("datetime"), TimeFormat, CultureInfo.InvariantCulture,
							DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal) + TimeToVerify ? "yes" : "no";
					break;
				case "ResendVerification":
					status = account != null && !verified ? 109 : 309;
					break;
				case "ForgetPassword":
					status = account != null ? 104 : 304;
					break;
				case "UpdateProfile":
					status = account != null && (string)account.Attribute("UserID") == r.Field("userid") ? 102 : 302;
					if (status == 102) { account.SetAttributeValue("Firstname", r.Field("firstname")); account.SetAttributeValue("Lastname", r.Field("lastname")); }
					break;
				case "ChangePassword":
					status = account != null && (string)account.Attribute("UserID") == r.Field("userid") && (string)account.Attribute("Password") == r.Field("oldpassword") ? 103 : 303;
					if (status == 103) account.SetAttributeValue("Password", r.Field("newpassword"));
					break;
				case "RegisterDevice":
					status = account == null ? 204 : 207;
					if (status == 207)
					{
						account.Elements("Device").Where(d => (string)d.Attribute("mac") == r.Field("mac")).Remove();
						account.Add(new XElement("Device", new[] { "bundleid", "devicetoken", "mac", "ip", "country", "language" }.Select(n => new XAttribute(n, r.Field(n)))));
					}
					break;
				default:
					return null;
				}
				doc.Save(path);
				reply["status"] = status;
				return JsonSerializer.Serialize(reply);
			}
		}
	}
}
