/*
 * A touch button that re-measures its screen rectangle each time its draw callback runs. It tints
 * itself white while a touch-down lies inside and grey otherwise, and posts a notification named
 * MenuName + ButtonName on a matching touch. Start registers DrawRect and ResetRect with
 * GameEngine's callback lists and finds the GUI camera, which DrawRect1 needs when it projects the
 * bounds. Each pass also moves the shared _IxlaVelInput.IsScrollBarTap string one step through "
 * ", "True" and "False".
 */
using System;
using System.Collections;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using NotificationCentre = IxlaVel.Gaming.Engine.NotificationCentre;

/// <summary>
/// Concrete, empty subclass so the abstract _MessageBox can be attached as a component.
/// </summary>
public class MessageBox : _MessageBox
{
}

namespace IxlaVel.Gaming.Engine
{
    public abstract class _MessageBox : MonoBehaviour
    {

        public string MenuName = string.Empty;
        public string ButtonName = string.Empty;
        /// <summary>
        /// Only SelectionTap and PitPoint post a notification here; any other value posts nothing.
        /// </summary>
        public MenuExecutation ExecutaionType;

        /// <summary>
        /// Camera tagged GUICamera, used to project the button's bounds into the screen rect.
        /// </summary>
        private Camera camGUI;
        /// <summary>
        /// Screen rect used for hit tests; ResetRect sets it to zero size, so no touch matches
        /// until the next redraw.
        /// </summary>
        private Rect rectButton;
        private bool isFouce;
        //------------------------------------------------------------------------------------------------
        protected virtual void Start()
        {
            //--DRAW RECT--
            GameEngine.DrawRects.Add(DrawRect);
            // Lets the engine clear the hit rect, for example while it is out of date.
            GameEngine.ResetRects.Add(ResetRect);

            //--INIT--
            camGUI = GameObject.FindWithTag("GUICamera").camera;
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void OnBecameVisible()
        {
            StartCoroutine("DrawRect");
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void ResetRect()
        {
            // A zero-width rect contains no point, so the button ignores input until DrawRect1
            // measures it again.
            rectButton = new Rect(0, 0, 0, 0);
        }
        //------------------------------------------------------------------------------------------------
        void DrawRect()
        {
            // Plain void wrapper, the form registered in GameEngine.DrawRects, that starts
            // DrawRect1 as a coroutine.
            StartCoroutine(DrawRect1());
        }
        //------------------------------------------------------------------------------------------------
        protected virtual IEnumerator DrawRect1()
        {
            //--GET RECT OF THE BUTTON--
            rectButton = GameEngine.GetBoundingRect(transform, camGUI);

            // Grey is the default on every pass, so the white highlight lasts only while the
            // touch-down stays inside.
            renderer.material.color = Color.grey;

            if (rectButton.Contains(_IxlaVelInput.TouchDown))
            {
                renderer.material.color = Color.white;
            }
            
            switch (ExecutaionType)
            {

                case MenuExecutation.SelectionTap:
                    if (rectButton.Contains(_IxlaVelInput.TouchUp))
                    {
                        // The name is a plain concatenation: MenuName "Main" and ButtonName "Play"
                        // post "MainPlay".
                        NotificationCentre.Me.PostNotification(new Notification(this, MenuName + ButtonName));
                    }
                    break;

                case MenuExecutation.PitPoint:
                    // Only the first touch is tested, and the post repeats on each redraw while
                    // that touch stays inside.
                    if (rectButton.Contains(_IxlaVelInput.TouchPosition[0]))
                    {
                        NotificationCentre.Me.PostNotification(new Notification(this, MenuName + ButtonName));
                    }
                    break;
            }

            // The else-if order advances the flag at most one step per call: a touch-down inside
            // moves " " to "True", and later touch-ups move "True" to "False" and then "False"
            // back to " ".
            if (rectButton.Contains(_IxlaVelInput.TouchDown) && _IxlaVelInput.IsScrollBarTap == " ")
            {
                _IxlaVelInput.IsScrollBarTap = "True";
            }
            else if (_IxlaVelInput.IsScrollBarTap == "False" && _IxlaVelInput.IsTouchUp)
            {
                _IxlaVelInput.IsScrollBarTap = " ";
            }
            else if (_IxlaVelInput.IsScrollBarTap == "True" && _IxlaVelInput.IsTouchUp)
            {
                _IxlaVelInput.IsScrollBarTap = "False";
            }
            // All the work above runs at once when the coroutine starts; this yield only ends it.
            yield return null;
        }
    }
}
