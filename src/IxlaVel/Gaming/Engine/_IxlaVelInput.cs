using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// This frame's touch in GUI coordinates (pixels, y from the top), read from Input by the one
	/// instance that the start scene keeps, before the other scripts' Update. Points that did not
	/// happen this frame are InvalidTouch. On a frame where a touch starts or ends, every
	/// touchable item measures its rect again (GameEngine.DrawRect), so items without an Update
	/// see the tap too.
	/// </summary>
	public class _IxlaVelInput : MonoBehaviour
	{
		public static readonly Vector2 InvalidTouch = new Vector2(-1, -1);

		public static Vector2 TouchDown = InvalidTouch;
		public static Vector2 TouchPressed = InvalidTouch;
		public static Vector2 TouchUp = InvalidTouch;
		public static Vector2 MousePosition = InvalidTouch;
		public static Vector2[] TouchPosition = new Vector2[] { InvalidTouch };

		public static bool IsTouchDown;
		public static bool IsTouchPressed;
		public static bool IsTouchUp;

		/// <summary>
		/// " " when no scroll bar is touched; "True" from a touch-down on one, "False" at its release.
		/// </summary>
		public static string IsScrollBarTap = " ";

		void Update()
		{
			MousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			IsTouchDown = Input.GetMouseButtonDown(0);
			IsTouchPressed = Input.GetMouseButton(0);
			IsTouchUp = Input.GetMouseButtonUp(0);

			TouchDown = IsTouchDown ? MousePosition : InvalidTouch;
			TouchPressed = IsTouchPressed ? MousePosition : InvalidTouch;
			TouchUp = IsTouchUp ? MousePosition : InvalidTouch;
			TouchPosition[0] = IsTouchPressed || IsTouchUp ? MousePosition : InvalidTouch;

			if (IsTouchDown || IsTouchUp)
			{
				GameEngine.DrawRect();
			}
		}
	}
}
