/*
 * Each physics step, moves the camera to the player truck's x and z at a fixed height, with random
 * jitter when IsShake is set. Its yaw follows the Looker's local yaw, mirrored about CamRotation.y
 * at half strength. Pitch and roll keep the values set in Start.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class SmoothFollow : MonoBehaviour
{
    public static Transform FollowObject = null;

    public GameObject Looker;
    public bool IsShake;

    public static GameObject Chopper;
    public static bool IsChopper;

    public Vector3 CamRotation = new Vector3(16f, 180f, 0f);
    public Vector3 CamDistance = new Vector3(0f, 5.96f, 15f);
    Vector3 camPos, camRot;
    float shakeValue = 0.025f;

    // Use this for initialization
    void Start()
    {
        FollowObject = GameObject.Find("Player_Truck").transform;
        transform.localRotation = Quaternion.Euler(CamRotation);

        // The night level shakes with amplitude 0.025, every other level with 0.075.
        if (Application.loadedLevelName == "night")
        {
            shakeValue = 0.025f;
        }
        else
        {
            shakeValue = 0.075f;
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (GameEngine.IsPaused)
        {
            return;
        }

        camPos = transform.position;
        camPos.x = FollowObject.position.x;
        camPos.y = CamDistance.y;
        camPos.z = FollowObject.position.z +CamDistance.z;

        if (IsShake)
        {
            // Each axis gets an independent offset within plus or minus shakeValue, drawn anew
            // every step.
            camPos.x += Random.Range(-shakeValue, shakeValue);
            camPos.z += Random.Range(-shakeValue, shakeValue);
        }

        transform.position = camPos;
        camRot = Looker.transform.localEulerAngles;
        // With CamRotation.y = 180 and a Looker yaw of 170, this gives 180 + 10 / 2 = 185, so the
        // camera turns 5 degrees the opposite way.
        camRot.y = CamRotation.y + (CamRotation.y - camRot.y) / 2f;
        camRot.x = transform.localEulerAngles.x;
        camRot.z = transform.localEulerAngles.z;
        transform.localEulerAngles = camRot;
    }
}
