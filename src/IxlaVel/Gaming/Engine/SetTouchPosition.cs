/*
 * Holds an object at the fixed world rotation TouchVectorAngle every frame. Each time the engine's
 * draw callbacks run, it asks its parent to refresh its touch positions. Start registers the
 * callback and then calls GameEngine.DrawRect at once.
 */
using UnityEngine;
using NotificationCentre=IxlaVel.Gaming.Engine.NotificationCentre;
using IxlaVel.Gaming.Engine;

public class SetTouchPosition : _SetTouchPosition
{
}

namespace IxlaVel.Gaming.Engine
{
    public abstract class _SetTouchPosition : MonoBehaviour
    {
        public Vector3 TouchVectorAngle;
        //------------------------------------------------------------------------------------------------
        protected virtual void Start()
        {
            GameEngine.DrawRects.Add(DrawRect);
            GameEngine.DrawRect();
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void Update()
        {
            // Sets the world angles every frame, so turning the parent never turns this object.
            transform.eulerAngles = TouchVectorAngle;
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void DrawRect()
        {
            // DontRequireReceiver stops Unity from logging an error when the parent has no
            // GetNewTouchPosition method.
            transform.parent.SendMessage("GetNewTouchPosition", SendMessageOptions.DontRequireReceiver);
        }
    }
}
