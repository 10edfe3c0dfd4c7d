/*
 * Each physics step, holds the camera at a fixed height and z offset from the player truck and
 * turns it to face the truck; x is left unchanged.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class LookTo : MonoBehaviour
{
    public GameObject FollowObject;
    public Vector3 CamRotation = new Vector3(16f, 180f, 0f);
    public Vector3 CamDistance = new Vector3(0f, 5.96f, 15f);
    Vector3 camPos, camRot;

    // Use this for initialization
    void Start()
    {
        // This is the name Add_Player_Truck gives the spawned truck.
        FollowObject = GameObject.Find("Player_Truck");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // While paused, the camera stays where it is.
        if (GameEngine.IsPaused)
        {
            return;
        }
        camPos = transform.position;
        camPos.y = CamDistance.y;
        camPos.z = FollowObject.transform.position.z + CamDistance.z;
        transform.position = camPos;
        transform.LookAt(FollowObject.transform);
    }
}
