/*
 * In Awake, sets PlayerTruck.IsSound if either SFX or music is enabled, then loads the player
 * truck prefab chosen by the saved truck number and places it at a fixed start point.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class Add_Player_Truck : MonoBehaviour
{
    GameObject goPlayerTruck;
    Component goTemp;
    public static string strPlayerTruck;

    // Use this for initialization
    void Awake()
    {
        if (PGS.Me.PlayerProgress.IsSFX || PGS.Me.PlayerProgress.IsMusic)
        {
            PlayerTruck.IsSound = true;
        }
        else
        {
            PlayerTruck.IsSound = false;
        }
        // The number is padded to two digits, so truck 3 loads Player_Truck_03.
        strPlayerTruck = "Player_Truck_" + PGS.Me.PlayerProgress.TruckNumber.ToString().PadLeft(2, '0');

        goPlayerTruck = Instantiate(Resources.Load("Prefabs/Player_Trucks/" + strPlayerTruck), new Vector3(2.3f, 0f, -20f), Quaternion.identity) as GameObject;
        goPlayerTruck.name = "Player_Truck";
    }
}
