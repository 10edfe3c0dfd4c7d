/*
 * A circular menu turned by dragging inside its screen rect, with options snapping into fixed
 * slots. Update runs a touch state machine. Touch-down records the start point, time and z angle.
 * Each drag step turns the pointer's travel into degrees through GetAngle, which depends on the
 * quadrant set by GetTouchZone, and applies them with SendRotation. Release, or the pointer
 * leaving the rect during a drag, tests for a flick that tweens one slot, then snaps to the
 * nearest multiple of |TouchDegreeOffset|. GetTouchDegree and GetNewTouchPosition fill the slot
 * angle and position arrays that child items read, and each rotation ends with a
 * GameEngine.DrawRect call after a wait.
 */
using System;
using System.Collections;
using UnityEngine;
using NotificationCentre=IxlaVel.Gaming.Engine.NotificationCentre;
using IxlaVel.Gaming.Engine;

public class SuperRidesMenu : _SuperRidesMenu
{
}

namespace IxlaVel.Gaming.Engine
{
    public abstract class _SuperRidesMenu : MonoBehaviour
    {
        /// <summary>
        /// Parent whose child transforms mark the slot positions; Update moves it onto this menu's
        /// position every frame.
        /// </summary>
        public GameObject TouchPositionContainer;
        /// <summary>
        /// Index of the active slot; DegreeSteps are measured from it, and child items treat the
        /// item at this slot as selected.
        /// </summary>
        public int TouchPosition;
        public bool IsDistBaseSize;

        /// <summary>
        /// Filled by GetComponentsInChildren, which also returns the container itself, so the slot
        /// arrays are one entry shorter.
        /// </summary>
        [HideInInspector]
        public Transform[] TouchLocations;
        [HideInInspector]
        public Vector3[] TouchPositions;
        /// <summary>
        /// Degrees that bring slot i to the active slot: with TouchPosition 2 and offset -15, slot
        /// 0 gets 30 and slot 3 gets -15.
        /// </summary>
        [HideInInspector]
        public int[] DegreeSteps;
        /// <summary>
        /// Reciprocal of the scale's length at Awake: a scale of (1,1,1) has length about 1.732,
        /// giving about 0.577.
        /// </summary>
        [HideInInspector]
        public float ScaleMagnitude;

        public bool IsReplaceTitle = true;
        public float RegularScale = 0.8f;
        public float SelectedScale = 1.5f;
        public float RotationSpeed = 1.0f;
        /// <summary>
        /// Its sign sets the direction of DegreeSteps, and its absolute value is the snap step and
        /// the basis of the flick threshold.
        /// </summary>
        public int TouchDegreeOffset = -15;

        /// <summary>
        /// Tween duration worked out by Rotate(float), at most 0.5 seconds.
        /// </summary>
        private float time = 0.5f;

        /// <summary>
        /// Screen rect of the menu measured while unrotated; it is zero-sized while the menu is
        /// invisible, so no touch matches.
        /// </summary>
        private Rect rectMenuCircle;
        /// <summary>
        /// Lowest and highest z angle that SendRotation, SetAngle and Rotate allow.
        /// </summary>
        private Vector2 circleClamp = new Vector2(0, 360);
        private Vector2 touchPointCenter;
        /// <summary>
        /// After DrawRect, the vector from the rect's centre to the middle of its top edge.
        /// </summary>
        private Vector2 touchTopCenter = Vector2.zero;

        /// <summary>
        /// Last drag increment applied; a frame that gives the same value applies nothing.
        /// </summary>
        private float lastAcctualRotataionAngle;
        private float acctualRotaionAngle;
        private float rotationAngleMod;
        private float rotationModAngleDiff;
        /// <summary>
        /// Z angle at touch-down; a flick moves one step from here.
        /// </summary>
        private float lastMenuElulerZ;
        /// <summary>
        /// A duration in seconds, measured from touch-down or the last applied drag step, not a
        /// speed.
        /// </summary>
        private float touchReleseSpeed;
        private float touchAngleSpeedDiff;

        /// <summary>
        /// Quadrant 1 to 4 of the gesture's start point, set by GetTouchZone; release resets it to
        /// 0.
        /// </summary>
        private int touchZone = 1;
        private int touchPositionCounter;
        private int lastTouchZone;
        private float touchDeltaTime;

        /// <summary>
        /// InvalidTouch marks "no gesture in progress" for all three points.
        /// </summary>
        private Vector2 touchDown = _IxlaVelInput.InvalidTouch;
        private Vector2 touchPressed = _IxlaVelInput.InvalidTouch;
        private Vector2 touchUp = _IxlaVelInput.InvalidTouch;

        private Camera guiCam;

        /// <summary>
        /// Rotation at the end of the previous Update, used to detect turning while no touch is
        /// active.
        /// </summary>
        private Quaternion lastRotaion;

        protected virtual void Awake()
        {
            // Awake stores the reciprocal of the scale's length as ScaleMagnitude.
            ScaleMagnitude = 1 / transform.localScale.magnitude;

            guiCam = GameObject.FindWithTag("GUICamera").camera;
            // Registers this object with NotificationCentre under the name SendRotation.
            NotificationCentre.Me.AddObserver(this, "SendRotation");
            // Must come first: it builds TouchLocations and sizes TouchPositions, which
            // GetNewTouchPosition fills.
            GetTouchDegree();
            GetNewTouchPosition();
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void Start()
        {
            // Redraws in Start, after every object's Awake has run.
            GameEngine.DrawRect();
        }
        //-------------------------------------------------------
        protected virtual void Update()
        {
            TouchPositionContainer.transform.position = transform.position;

            // The branches are exclusive and ordered by priority: down, then drag, then release,
            // then idle.
            if (rectMenuCircle.Contains(_IxlaVelInput.TouchDown))
            {
                touchDown = _IxlaVelInput.TouchDown;
                touchDeltaTime = Time.time;
                lastMenuElulerZ = transform.eulerAngles.z;
            }
            else if (rectMenuCircle.Contains(_IxlaVelInput.TouchPressed))
            {
                touchPressed = _IxlaVelInput.TouchPressed;
                // A drag that begins outside the rect and enters it uses its first point inside as
                // the start.
                if (touchDown == _IxlaVelInput.InvalidTouch)
                {
                    touchDown = touchPressed;
                }

                // Measures only the travel since the last applied step, so each frame adds an
                // increment rather than the whole gesture.
                acctualRotaionAngle = GetAngle(touchDown, touchPressed, rectMenuCircle);
                acctualRotaionAngle *= RotationSpeed;

                if (lastAcctualRotataionAngle != acctualRotaionAngle)
                {
                    SendRotation(acctualRotaionAngle);
                    lastAcctualRotataionAngle = acctualRotaionAngle;
                    // Moving the start to the current point is what makes the next increment
                    // relative.
                    touchDown = touchPressed;
                    touchDeltaTime = Time.time;
                }
            }
            else if (rectMenuCircle.Contains(_IxlaVelInput.TouchUp) || (!rectMenuCircle.Contains(_IxlaVelInput.MousePosition) && touchDown != _IxlaVelInput.InvalidTouch))
            {
                if (!rectMenuCircle.Contains(_IxlaVelInput.MousePosition) && touchDown != _IxlaVelInput.InvalidTouch)
                {
                    touchUp = _IxlaVelInput.MousePosition;
                }
                else
                {
                    touchUp = _IxlaVelInput.TouchUp;
                }

                // Since touchDown moved with each drag step, these two values describe only the
                // last stretch of the gesture.
                touchAngleSpeedDiff = GetAngle(touchDown, touchUp, rectMenuCircle);
                touchReleseSpeed = Time.time - touchDeltaTime;

                // Flick test in degrees per second; with an offset of -15 the limits are 15/2+1 =
                // 8 and -8 in integer maths.
                if ((touchAngleSpeedDiff / touchReleseSpeed) >= Mathf.Abs(TouchDegreeOffset) / 2 + 1)
                {
                    SetAngle(lastMenuElulerZ + Mathf.Abs(TouchDegreeOffset));
                }
                else if ((touchAngleSpeedDiff / touchReleseSpeed) <= -(Mathf.Abs(TouchDegreeOffset) / 2 + 1))
                {
                    SetAngle(lastMenuElulerZ - Mathf.Abs(TouchDegreeOffset));
                }

                // localEulerAngles.z lies between 0 and 360, so the remainder is never negative;
                // at z = 37 with step 15 it is 7.
                rotationAngleMod = transform.localEulerAngles.z % Mathf.Abs(TouchDegreeOffset);

                if (rotationAngleMod != 0)
                {
                    // At z = 37 the gap to the next step is 8; since 7 < 8, the menu turns back 7
                    // to 30, while z = 40 (remainder 10, gap 5) turns forward 5 to 45.
                    rotationModAngleDiff = Mathf.Abs(TouchDegreeOffset) - rotationAngleMod;
                    // The two tests are exclusive; a tie such as 7.5 and 7.5 rounds forward.
                    if (rotationAngleMod >= rotationModAngleDiff)
                    {
                        Rotate(rotationModAngleDiff);
                    }
                    if (rotationAngleMod < rotationModAngleDiff)
                    {
                        Rotate(-rotationAngleMod);
                    }
                }

                // Clears the gesture, so the release branch can't fire again on the next frame.
                touchDown = touchPressed = touchUp = _IxlaVelInput.InvalidTouch;
                touchZone = 0;
            }
            else if (transform.rotation != lastRotaion)
            {
                // Redraws on each frame in which a tween or SendRotation changed the rotation
                // while no touch was active.
                GameEngine.DrawRect();
            }
            lastRotaion = transform.rotation;
        }

        //-------------------------------------------------------
        protected virtual void OnBecameInvisible()
        {
            // Zeroing the rect stops an off-screen menu from reacting to touches.
            rectMenuCircle = new Rect(0, 0, 0, 0);
            GameEngine.ResetRect();
        }
        //-------------------------------------------------------
        protected virtual void OnBecameVisible()
        {
            DrawRect();
        }
        //-------------------------------------------------------
        protected virtual void GetTouchDegree()
        {
            // Returns the container and every descendant, the container included, which is why
            // each array is one shorter.
            TouchLocations = TouchPositionContainer.GetComponentsInChildren<Transform>();
            DegreeSteps = new int[TouchLocations.Length - 1];
            TouchPositions = new Vector3[TouchLocations.Length - 1];

            //--ASSIGNING DEGREES--
            touchPositionCounter = 0;
            foreach (Transform touchObject in TouchLocations)
            {
                if (touchObject != TouchPositionContainer.transform)
                {
                    // The loop skips the container without advancing the counter, so slot indices
                    // stay contiguous from 0.
                    DegreeSteps[touchPositionCounter] = (touchPositionCounter - TouchPosition) * TouchDegreeOffset;
                    touchPositionCounter++;
                }
            }
        }
        //-------------------------------------------------------
        protected virtual void GetNewTouchPosition()
        {
            // Walks the children in the same order as GetTouchDegree, so TouchPositions[i] lines
            // up with DegreeSteps[i].
            touchPositionCounter = 0;
            foreach (Transform touchObject in TouchLocations)
            {
                if (touchObject != TouchPositionContainer.transform)
                {
                    TouchPositions[touchPositionCounter] = touchObject.position;
                    touchPositionCounter++;
                }
            }

            //--SEND MESSAGE CHILD TO GET NEW TOUCH POSITION--
            for (int i = 0; i < transform.childCount; i++)
            {
                // Asks each direct child to read the refreshed positions; children without the
                // method are skipped silently.
                transform.GetChild(i).SendMessage("GetNewTouchPosition", SendMessageOptions.DontRequireReceiver);
            }
        }
        //-------------------------------------------------------
        protected virtual float GetAngle(Vector2 startPoint, Vector2 endPoint, Rect rectOfCircle)
        {
            // Returns signed degrees: chord length over radius, converted from radians. A 50 px
            // move on a rect 200 px high is 50/100 = 0.5 rad, about 28.6 degrees.
            int angleDirection = 0;
            float angle;
            Vector2 tempTDist = endPoint - startPoint;

            // Sets the touchZone field, which GetABSDirection reads next, so this call must come
            // first.
            GetTouchZone(startPoint);
            angle = Mathf.Abs(Mathf.Sqrt((Mathf.Pow(tempTDist.x, 2)) + (Mathf.Pow(tempTDist.y, 2))));
            // 57.29578 is 180/π, the radians-to-degrees factor.
            angle = ((angle / (rectOfCircle.height / 2)) * (57.29578f));
            angleDirection = GetABSDirection(tempTDist);

            // A direction of 0 makes the whole step 0, so moves that don't fit the quadrant don't
            // turn the menu.
            angle *= angleDirection;

            return angle;
        }
        //-------------------------------------------------------
        protected virtual int GetABSDirection(Vector2 tempTDist)
        {
            // Maps the signs of the move within the start quadrant to +1 or -1. For example, in
            // zone 1, (+3,+4) gives 1, (-3,-4) gives -1 and (+3,-4) gives 0; zone 0 always gives
            // 0.
            int direction = 0;
            switch (touchZone)
            {
                case 1: if (tempTDist.x >= 0 && tempTDist.y >= 0)
                    {
                        direction = 1;
                    }
                    else if (tempTDist.x <= 0 && tempTDist.y <= 0)
                    {
                        direction = -1;
                    }
                    else
                    {
                        direction = 0;
                    } break;

                case 2: if (tempTDist.x <= 0 && tempTDist.y >= 0)
                    {
                        direction = 1;
                    }
                    else if (tempTDist.x >= 0 && tempTDist.y <= 0)
                    {
                        direction = -1;
                    }
                    else
                    {
                        direction = 0;
                    } break;

                case 3: if (tempTDist.x >= 0 && tempTDist.y >= 0)
                    {
                        direction = -1;
                    }
                    else if (tempTDist.x <= 0 && tempTDist.y <= 0)
                    {
                        direction = 1;
                    }
                    else
                    {
                        direction = 0;
                    } break;

                case 4: if (tempTDist.x >= 0 && tempTDist.y <= 0)
                    {
                        direction = 1;
                    }
                    else if (tempTDist.x <= 0 && tempTDist.y >= 0)
                    {
                        direction = -1;
                    }
                    else
                    {
                        direction = 0;
                    } break;
            }
            return direction;
        }
        //-------------------------------------------------------
        protected virtual void GetTouchZone(Vector2 touchPoint)
        {
            // Zones: 1 is right half with y from yMin to centre, 2 is right half with y from
            // centre to yMax, 3 is left half with y from centre to yMax, 4 is left half with y
            // from yMin to centre; a point in none leaves touchZone unchanged.
            if (GameEngine.Between(touchPoint.x, rectMenuCircle.center.x, rectMenuCircle.xMax) &&
                GameEngine.Between(touchPoint.y, rectMenuCircle.yMin, rectMenuCircle.center.y))
            {
                touchZone = 1;
            }
            else if (GameEngine.Between(touchPoint.x, rectMenuCircle.center.x, rectMenuCircle.xMax) &&
                GameEngine.Between(touchPoint.y, rectMenuCircle.center.y, rectMenuCircle.yMax))
            {
                touchZone = 2;
            }
            else if (GameEngine.Between(touchPoint.x, rectMenuCircle.xMin, rectMenuCircle.center.x) &&
                GameEngine.Between(touchPoint.y, rectMenuCircle.center.y, rectMenuCircle.yMax))
            {
                touchZone = 3;
            }
            else if (GameEngine.Between(touchPoint.x, rectMenuCircle.xMin, rectMenuCircle.center.x) &&
                GameEngine.Between(touchPoint.y, rectMenuCircle.yMin, rectMenuCircle.center.y))
            {
                touchZone = 4;
            }
        }
        //-------------------------------------------------------
        protected virtual void DrawRect()
        {
            // Zeroes the rotation so the bounding rect is that of the unrotated menu, then
            // restores only the z angle.
            float zAngle = transform.eulerAngles.z;
            transform.eulerAngles = new Vector3(0, 0, 0);
            rectMenuCircle = GameEngine.GetBoundingRect(transform, guiCam);
            transform.eulerAngles = new Vector3(0, 0, zAngle);

            //calculating touch point center & top for moe accaurecy
            touchPointCenter = new Vector3(rectMenuCircle.x + (rectMenuCircle.width / 2), rectMenuCircle.y + (rectMenuCircle.height / 2));
            touchTopCenter.y = rectMenuCircle.y;
            touchTopCenter.x = touchPointCenter.x;
            touchTopCenter -= touchPointCenter;
        }
        //-------------------------------------------------------
        protected virtual void SetClamp(Vector2 clampAngle)
        {
            // Sets the z range used by the rotation methods.
            circleClamp = clampAngle;
        }
        //-------------------------------------------------------
        protected virtual void SendRotation(float angle)
        {
            // Relative turn, clamped. With the default range, z 350 plus 20 gives 370, which
            // clamps to 360.
            angle = transform.localEulerAngles.z + angle;
            angle = Mathf.Clamp(angle, circleClamp.x, circleClamp.y);
            transform.eulerAngles = new Vector3(0, 0, angle);
            // Redraws rects after GameEngine.Wait(0) rather than at once.
            StartCoroutine(WaitForSec(0));
        }
        //-------------------------------------------------------
        protected virtual void SetRotation(Vector3 angle)
        {
            // SetRotation zeroes the rotation before applying the new angles, then redraws rects.
            transform.eulerAngles = Vector3.zero;
            transform.eulerAngles = angle;
            GameEngine.DrawRect();
        }
        //-------------------------------------------------------
        protected virtual void SetAngle(float angle)
        {
            // Absolute target, clamped, always tweened over 0.5 s.
            angle = Mathf.Clamp(angle, circleClamp.x, circleClamp.y);
            Rotate(0, 0, angle, 0.5f);
        }
        //-------------------------------------------------------
        protected virtual void Rotate(float angle)
        {
            // Half a second per full step, capped at 0.5: a 7-degree turn with step 15 takes 7 ×
            // 0.5 / 15 ≈ 0.23 s.
            time = ((Mathf.Abs(angle) * 0.5f) / Mathf.Abs(TouchDegreeOffset));
            time = time > 0.5f ? 0.5f : time;
            angle = transform.localEulerAngles.z + angle;
            angle = Mathf.Clamp(angle, circleClamp.x, circleClamp.y);
            Rotate(0, 0, angle, time);
        }
        //-------------------------------------------------------
        protected virtual void Rotate(float x, float y, float z, float rTime)
        {
            // Named "CircleMenu" and set to ignore time scale, so the tween runs even when the
            // game's time scale is 0.
            iTween.RotateTo(gameObject, iTween.Hash("name", "CircleMenu", "time", rTime, "rotation", new Vector3(x, y, z), "ignoretimescale", true));
            // Redraws rects 0.04 s after the tween's duration, once it has finished.
            StartCoroutine(WaitForSec(rTime + 0.04f));
        }
        //-------------------------------------------------------
        protected virtual IEnumerator WaitForSec(float t)
        {
            // Waits t seconds through GameEngine.Wait, then triggers a rect redraw.
            yield return StartCoroutine(GameEngine.Wait(t));
            GameEngine.DrawRect();
        }
        //-------------------------------------------------------
    }
}
