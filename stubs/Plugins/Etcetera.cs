// Stand-in for the Prime31 Etcetera plugin (Android): native alerts, the review prompt, the e-mail composer, the web view
// and the progress dialog. Nothing is shown: each call is recorded, and the host answers the open alert with Answer.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A native alert as the player sees it: title, message and buttons.</summary>
public class EtceteraAlert
{
	public string Title { get; private set; }
	public string Message { get; private set; }
	public string[] Buttons { get; private set; }

	internal EtceteraAlert(string title, string message, string[] buttons)
	{
		Title = title;
		Message = message;
		Buttons = buttons;
	}

	public override string ToString()
	{
		return Title + " | " + Message + " | [" + string.Join("] [", Buttons) + "]";
	}
}

public static class EtceteraAndroid
{
	// Android keeps every dialog opened: a new one goes on top, and the one below shows again once the top one closes.
	static readonly List<EtceteraAlert> alerts = new List<EtceteraAlert>();

	/// <summary>The alert on top of the screen, or null when none is open.</summary>
	public static EtceteraAlert OpenAlert
	{
		get { return alerts.Count > 0 ? alerts[alerts.Count - 1] : null; }
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		Open("Etcetera alert", title, message, new string[] { positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Open("Etcetera alert", title, message, new string[] { positiveButton, negativeButton });
	}

	/// <summary>The review prompt: an alert whose answer comes back through alertButtonClickedEvent ("OK" or "Cancel").</summary>
	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Open("Etcetera review prompt", title, message, new string[] { "OK", "Cancel" });
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Player.Record("Etcetera e-mail composer: to " + toAddress + " | " + subject + " | html " + isHTML + " | " + text);
	}

	public static void showWebView(string url)
	{
		Player.Record("Etcetera web view: " + url);
	}

	public static void hideProgressDialog()
	{
		Player.Record("Etcetera hideProgressDialog");
	}

	/// <summary>
	/// The player taps a button of the open alert (host-facing): the alert closes and alertButtonClickedEvent reports the
	/// button. False, and nothing happens, when no alert is open or it has no such button.
	/// </summary>
	public static bool Answer(string button)
	{
		EtceteraAlert alert = OpenAlert;
		if (alert == null || Array.IndexOf(alert.Buttons, button) < 0)
		{
			return false;
		}
		alerts.RemoveAt(alerts.Count - 1);
		Player.Record("Etcetera alert answered: " + button);
		EtceteraAndroidManager.RaiseAlertButtonClicked(button);
		return true;
	}

	static void Open(string kind, string title, string message, string[] buttons)
	{
		EtceteraAlert alert = new EtceteraAlert(title, message, buttons);
		alerts.Add(alert);
		Player.Record(kind + ": " + alert);
	}

	internal static void Reset()
	{
		alerts.Clear();
	}
}

public static class EtceteraAndroidManager
{
	/// <summary>Fired when the player taps an alert button, with the button's text.</summary>
	public static event Action<string> alertButtonClickedEvent;

	internal static void RaiseAlertButtonClicked(string button) { alertButtonClickedEvent?.Invoke(button); }

	internal static void Reset()
	{
		alertButtonClickedEvent = null;
	}
}
