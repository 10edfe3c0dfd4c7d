using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// What a button hands to the handler of its notification: the button, its data and its container.
	/// </summary>
	public class ButtonEventArgs
	{
		public object Sender { get; private set; }
		public string Data { get; private set; }
		public GameObject Container { get; private set; }

		public ButtonEventArgs() : this(null, string.Empty, null)
		{
		}

		public ButtonEventArgs(object sender, string data, GameObject container)
		{
			Sender = sender;
			Data = data;
			Container = container;
		}
	}
}
