using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// A touchable button: a tap released inside its screen rect posts NotificationName with a
	/// ButtonEventArgs holding this button, Data and Container, unless IsDisabled.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public string NotificationName = string.Empty;
		public string Data = string.Empty;
		public GameObject Container;
		/// <summary>
		/// The camera that shows the button; the one tagged GUICamera, else the main one, when not set.
		/// </summary>
		public Camera GUICamera;
		public bool IsDisabled;
		public bool IsSelected;

		void Start()
		{
			if (GUICamera == null)
			{
				GameObject guiCamera = GameObject.FindWithTag("GUICamera");
				GUICamera = guiCamera != null ? guiCamera.camera : Camera.main;
			}
		}

		void Update()
		{
			if (IsDisabled || !_IxlaVelInput.IsTouchUp)
			{
				return;
			}
			if (GameEngine.GetBoundingRect(transform, GUICamera).Contains(_IxlaVelInput.TouchUp))
			{
				NotificationCentre.Me.PostNotification(new Notification(this, NotificationName, new ButtonEventArgs(this, Data, Container)));
			}
		}
	}
}
