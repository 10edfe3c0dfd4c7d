/*
 * Tilts the object toward X and Z angles taken from the input axes each frame, easing there
 * smoothly.
 */
using UnityEngine;

public class smoothMove : MonoBehaviour {
 
     public float smooth= 2.0F;
     public float tiltAngle = 30.0F;
 
     void Start() {
     }
     
     void Update() {
         float tiltAroundZ = Input.GetAxis("Horizontal") * tiltAngle;
         float tiltAroundX = Input.GetAxis("Vertical") * tiltAngle;
         
         Quaternion target = Quaternion.Euler(tiltAroundX, 0, tiltAroundZ);
 
         // With smooth 2 at 60 fps, t is about 0.033, closing roughly 3% of the remaining gap per
         // frame.
         transform.rotation= Quaternion.Slerp(transform.rotation, target,
                                                 Time.deltaTime * smooth);
     }
 }
