using System;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Blocking web requests for the ad settings service.
	/// </summary>
	public class WebData
	{
		static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		/// <summary>
		/// Requests url and returns the reply body. POST sends the url's query part as a form body.
		/// Any failure, including a timeout after timeoutMs or a reply that is not a success,
		/// returns {"Error":"..."} with the reason.
		/// </summary>
		public string WebURLParse(string url, int timeoutMs, WebMethod method)
		{
			try
			{
				HttpRequestMessage request;
				if (method == WebMethod.POST)
				{
					int query = url.IndexOf('?');
					string form = query < 0 ? string.Empty : url.Substring(query + 1);
					request = new HttpRequestMessage(HttpMethod.Post, query < 0 ? url : url.Substring(0, query));
					request.Content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
				}
				else
				{
					request = new HttpRequestMessage(HttpMethod.Get, url);
				}

				using (request)
				using (CancellationTokenSource timeout = new CancellationTokenSource(timeoutMs))
				using (HttpResponseMessage response = client.Send(request, timeout.Token))
				{
					string body = response.Content.ReadAsStringAsync(timeout.Token).GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode)
					{
						return Error((int)response.StatusCode + " " + response.ReasonPhrase);
					}
					return body ?? string.Empty;
				}
			}
			catch (OperationCanceledException)
			{
				return Error("The request timed out after " + timeoutMs + " ms");
			}
			catch (Exception e)
			{
				return Error(e.InnerException != null ? e.InnerException.Message : e.Message);
			}
		}

		static string Error(string message)
		{
			return "{\"Error\":\"" + message.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}";
		}
	}
}
