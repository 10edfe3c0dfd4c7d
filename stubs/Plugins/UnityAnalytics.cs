// Stand-in for the Unity Analytics SDK (UnityEngine.Cloud.Analytics): the SDK start, the user id, custom events and
// transactions are recorded, each event with its parameters in a stable (key) order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string appId)
		{
			Player.Record("UnityAnalytics StartSDK(" + appId + ")");
		}

		public static void SetUserId(string userId)
		{
			Player.Record("UnityAnalytics SetUserId(" + userId + ")");
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Player.Record("UnityAnalytics event " + customEventName + " " + AnalyticsText.Params(eventData));
		}

		public static void Transaction(string productId, decimal amount, string currency)
		{
			Player.Record("UnityAnalytics transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
		}
	}
}

/// <summary>Writes analytics parameters as {key=value, ...}, ordered by key so that records repeat exactly.</summary>
internal static class AnalyticsText
{
	internal static string Params<T>(IEnumerable<KeyValuePair<string, T>> parameters)
	{
		if (parameters == null)
		{
			return "{}";
		}
		return "{" + string.Join(", ", parameters.OrderBy(p => p.Key, StringComparer.Ordinal)
			.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}";
	}
}
