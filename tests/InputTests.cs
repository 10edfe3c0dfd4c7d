/*
 * Builds small scenes of touch widgets under an orthographic GUI camera and checks that taps reach
 * the notification centre with the right names and data. StartWidgets runs the normal start,
 * registers a "Widgets" scene whose builder creates the camera and then the test's widgets, and
 * loads that scene. Listener records each observed notification so the test can compare what
 * arrived.
 */
using System.Collections.Generic;
using Host;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>Counts the notifications it observes, as the game's handlers receive them.</summary>
	public class Listener : MonoBehaviour
	{
		/// <summary>
		/// Button notifications are stored as their ButtonEventArgs and the others as their names.
		/// </summary>
		public readonly List<object> Received = new List<object>();

		public static Listener Observe(params string[] names)
		{
			var listener = new GameObject("Listener").AddComponent<Listener>();
			foreach (string name in names)
			{
				NotificationCentre.Me.AddObserver(listener, name);
			}
			return listener;
		}

		/// <summary>
		/// Each handler is named after a notification that the tests observe.
		/// </summary>
		void Pressed(ButtonEventArgs args) { Received.Add(args); }
		void OptionsOk() { Received.Add("OptionsOk"); }
		void RingChosen() { Received.Add("RingChosen"); }
	}

	public class InputTests : TestGame
	{
		Camera gui;

		/// <summary>After the start, a scene of touchable widgets seen by a GUI camera.</summary>
		void StartWidgets(System.Action build)
		{
			Start();
			RunTo("DummyScene");
			Player.RegisterScene("Widgets", () =>
			{
				gui = Scenes.Cam("GUI Camera", "GUICamera");
				gui.orthographic = true;
				// A size of 12 shows 24 world units vertically, which is enough for the ring's
				// slots at radius 10. The camera sits at z -10, facing the widgets at z 0.
				gui.orthographicSize = 12;
				gui.transform.position = new Vector3(0, 0, -10);
				build();
			});
			Application.LoadLevel("Widgets");
			RunTo("Widgets");
			// A few frames let the widgets' start-up run before the first tap.
			Player.Frames(3);
		}

		static GameObject Box(string name, Vector3 position, GameObject parent = null)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.AddComponent<MeshRenderer>();
			go.transform.position = position;
			return go;
		}

		[Fact]
		public void ButtonTapPostsItsNotificationUnlessDisabled()
		{
			Button button = null;
			StartWidgets(() =>
			{
				button = Box("PlayButton", new Vector3(2, 1, 0)).AddComponent<Button>();
				button.NotificationName = "Pressed";
				button.Data = "Play";
			});
			Listener listener = Listener.Observe("Pressed");

			Assert.True(Game.Tap("PlayButton"));
			var args = Assert.IsType<ButtonEventArgs>(Assert.Single(listener.Received));
			Assert.Equal("Play", args.Data);
			Assert.Same(button, args.Sender);

			// Once the button is disabled, neither a tap on it nor a press and release on empty
			// space adds a notification.
			button.IsDisabled = true;
			Game.Tap("PlayButton");
			Input.Press(new Vector2(5, 5));
			Player.Frames(1);
			Input.Release();
			Player.Frames(1);
			Assert.Single(listener.Received);
		}

		[Fact]
		public void MessageBoxTapPostsMenuAndButtonName()
		{
			StartWidgets(() =>
			{
				MessageBox box = Box("OkBox", new Vector3(-2, -1, 0)).AddComponent<MessageBox>();
				box.MenuName = "Options";
				box.ButtonName = "Ok";
			});
			// A MessageBox posts its menu name followed by its button name, here "Options" plus
			// "Ok".
			Listener listener = Listener.Observe("OptionsOk");

			Game.Tap("OkBox");
			Assert.Equal(new object[] { "OptionsOk" }, listener.Received);
		}

		[Fact]
		public void RingTapOnAnItemTurnsTheRingToThatSlot()
		{
			const int slots = 5, active = 2;
			GameObject ring = null;
			var items = new GameObject[slots];
			StartWidgets(() =>
			{
				GameObject title = Scenes.Obj("MenuText", Scenes.Obj("TitleLine", Scenes.Obj("UIBackGround")));
				title.AddComponent<TextMesh>();
				GameObject container = Scenes.Obj("TouchPositions");
				ring = Box("Ring", Vector3.zero);
				for (int i = 0; i < slots; i++)
				{
					// Slots lie on a circle of radius 10, 15 degrees apart, with the active slot
					// at 90 degrees. Slot 0, two places before it, sits at 60 degrees.
					float angle = (90 + 15 * (i - active)) * Mathf.Deg2Rad;
					Scenes.Obj("Slot" + i, container).transform.position = new Vector3(10 * Mathf.Cos(angle), 10 * Mathf.Sin(angle), 0);
				}
				SuperRidesMenu menu = ring.AddComponent<SuperRidesMenu>();
				menu.TouchPositionContainer = container;
				menu.TouchPosition = active;
				// The ring starts turned 180 degrees. The items are placed afterwards at the
				// slots' world positions, as children of the ring.
				ring.transform.eulerAngles = new Vector3(0, 0, 180);
				for (int i = 0; i < slots; i++)
				{
					items[i] = Box("Item" + i, container.transform.GetChild(i).position, ring);
					ChildRotation item = items[i].AddComponent<ChildRotation>();
					item.MenuName = "Ring";
					item.OptionName = "Option " + i;
					item.Action = "RingChosen";
				}
			});

			Game.Tap("Item0");
			Player.Frames(60);
			// Item0 is two slots from the active one, so the ring turns 2 x 15 degrees to 210 and
			// item0 moves from 60 to 90 degrees, which puts it at the top with y = 10.
			Assert.Equal(180 + 2 * 15, ring.transform.eulerAngles.z, 1);
			Assert.Equal(10, items[0].transform.position.y, 1);
			// The chosen option's name appears in the menu title in upper case.
			Assert.Equal("OPTION 0", GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>().text);
		}
	}
}
