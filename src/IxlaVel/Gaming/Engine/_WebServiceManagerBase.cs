using System.Collections.Generic;
using System.Net;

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
	}
}
