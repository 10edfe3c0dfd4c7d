/*
 * Spawns a train-crossing obstacle behind the main truck when none exists and
 * PlayerTruck.IsTrainChopper is set. Each Update finds the crossing by name and clears
 * blnIsTrainCrossing once it is gone. The next spawn then alternates between two prefabs through
 * flag.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class AddTrainCorssing : MonoBehaviour
{
    /// <summary>
    /// This is subtracted from the truck's z, so a truck at z = 100 gets a crossing at z = -2400.
    /// </summary>
    int iAddTrainDistance = 2500;
    bool blnIsTrainCrossing;
    public static GameObject TrainCrossing;
    /// <summary>
    /// -1 selects the first prefab next and 1 the second; each spawn flips it.
    /// </summary>
    private int flag = -1;
    public float tempDist;
	// Use this for initialization
	void Start ()
    {
        blnIsTrainCrossing = false;    
	}
	
	// Update is called once per frame
	void Update ()
    {
        TrainCrossing = GameObject.Find("TrainCrossing");

        if (TrainCrossing == null)
        {
            blnIsTrainCrossing = false;
        }

        if (!blnIsTrainCrossing && PlayerTruck.IsTrainChopper)
        {
            if (flag == -1)
            {
                TrainCrossing = Instantiate(Resources.Load("Prefabs/Obstacles/TrainCrossing"), new Vector3(0.0f, 0.0f, GS.Me.MainTruck.transform.position.z - iAddTrainDistance), Quaternion.Euler(0, 0, 0)) as GameObject;

                PlayerTruck.IsTrainActive = true;
                PlayerTruck.IsHitTrain = false;
                // Both prefabs get this name, so the Find at the top of Update detects either one.
                TrainCrossing.name = "TrainCrossing";

                blnIsTrainCrossing = true;

                tempDist = TrainCrossing.transform.position.z;
                flag = 1;
            }
            else if (flag == 1)
            {
                TrainCrossing = Instantiate(Resources.Load("Prefabs/Obstacles/TrainCrossing2"), new Vector3(0.0f, 0.0f, GS.Me.MainTruck.transform.position.z - iAddTrainDistance), Quaternion.Euler(0, 0, 0)) as GameObject;

                PlayerTruck.IsTrainActive = true;
                PlayerTruck.IsHitTrain = false;
                TrainCrossing.name = "TrainCrossing";

                blnIsTrainCrossing = true;

                tempDist = TrainCrossing.transform.position.z;
                flag = -1;
            }
        }
	}
}
