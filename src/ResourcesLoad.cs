/*
 * Streams an endless level ahead of a main truck that travels toward negative z. ResourcesLoad
 * picks prefab name lists by scene name in Awake, then starts timers in Start that spawn traffic,
 * obstacles, scenery, chopper passes and coin packs at set distances ahead of the truck. Its
 * Update keeps three road patches and one milestone sphere alive, and stops the timers once the
 * end animation plays. RemoveRoad destroys its object once the object is 2000 units behind the
 * truck, and lowers the shared patch count so that Update lays the next patch. SphereAdd destroys
 * its object once the truck reaches it, which lets the next sphere spawn, and it publishes
 * distance values. DifficultyChange reschedules the traffic and chopper timers and swaps in
 * obstacle lists that include cop trucks.
 */
using UnityEngine;
using System.Collections;
using System;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Removes the road.
/// </summary>
public class RemoveRoad : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The truck moves toward negative z, so a z at least 2000 greater than the truck's means
		// this object is 2000 units behind it; e.g. a truck at -2000 removes the patch laid at 0.
		if (this.transform.position.z >= Singleton<GS>.Me.MainTruck.transform.position.z + 2000) {
				Destroy (this.gameObject);
				// Lowering the shared count lets ResourcesLoad.Update lay a new patch; the guard
				// keeps the count from going below zero.
				if (ResourcesLoad.NoOfRoadPatches > 0) {
						ResourcesLoad.NoOfRoadPatches--;
				}
		}
	}
}

/// <summary>
/// Loads all the prefabes in the game.
/// </summary>
public class ResourcesLoad : MonoBehaviour
{
		/// <summary>
		/// Static index of the next strGoEnvObject entry for AddEnvObject; static fields outlive a
		/// scene load, and Start does not reset this one.
		/// </summary>
		public static int EnvObject = 0;
		/// <summary>
		/// Distance ahead of the truck at which each milestone sphere is placed.
		/// </summary>
		private static int addSphere = 5000;
		/// <summary>
		/// Name of the obstacle last picked by AddObstacles; its leading characters (0_, 1_, 2_ or
		/// 3) decide its lane.
		/// </summary>
		public static string CurrObstacle = string.Empty;
		public GameObject Road;
		public AudioSource[] PoliceRadio;
		public const int TRACK_LEFT_OUTER = 0; 				// left outer track
		public const int TRACK_LEFT_INNER = 1; 				// left inner track
		public const int TRACK_RIGHT_INNER = 2; 			// right inner track
		public const int TRACK_RIGHT_OUTER = 3; 			// right outer track
		/// <summary>
		/// Live road patch count: AddRoad raises it, RemoveRoad lowers it, and Update tops it back
		/// up to three.
		/// </summary>
		public static int NoOfRoadPatches;
		private GameObject goObstacle;
		private GameObject goChopper;
		private GameObject goEnviornement;
		private GameObject objBalloon;
		/// <summary>
		/// Distance from z = 0 of the next road patch, growing by 1000 per patch.
		/// </summary>
		private int addRoad = 0;
		private int trafficZPosition;
		private int currencyZPosi;
		private int vehicleNum;
		private int vehiclePosX;
		private int totalEnvObject;
		private int maxEnvObject;
		private int rndObstaclesPos0;
		private int rndObstaclesPos1;				
		/// <summary>
		/// How far ahead of the truck scenery is placed; the city branches use a quarter of it, 325
		/// by integer division.
		/// </summary>
		private int obstacleDist = 1300;
		private int aoDistDiff = 400;
		private int balloonCount = 0;
		/// <summary>
		/// Side sign for the next balloon; it is flipped before use, so the first balloon gets +1.
		/// </summary>
		private int balloonPosition = -1;
		private int obstacleNo;
		private float vObstaclesXPos;
		private float vObstaclesXPos0;
		private float vObstaclesXPos1;
		private float vVehicleXPos;
		/// <summary>
		/// X positions of the four lanes from left to right, used for coin packs.
		/// </summary>
		private float[] coinXPos = new float[4] { -6.5f, -2.3f, 2.3f, 6.5f };
		private Vector3 vLeftInnerVehicle;
		private Ray rayLeftInnerVehicle;
		private Quaternion rotVehicle;											
		private GameObject[] goEnvObject;
		private string[] strGoEnvObject;
		private string strTrafficVehicleName = string.Empty;
		private string[] strGoTrafficVehicle;
		private string[] strGoObstacles = null;
		private System.Random rnd = new System.Random ();
		private bool left = false;
		private float currencyPosX;
		private int currencyPack;
		/// <summary>
		/// Sign flipped on each CopTruckRoadBlock3 spawn so it alternates between the inner lanes;
		/// it starts at -1, so the first goes to x 2.3.
		/// </summary>
		private int flag = -1;
		private GameObject policeRadioSound;
		private int soundNo;
		private GameObject rod;
		/// <summary>
		/// Lane counter for AddTrafficeVehical.
		/// </summary>
		private int vehicleSeq;
		private GameObject go;
		/// <summary>
		/// Half-length in z, around an obstacle or the crossing, inside which a coin pack is not
		/// placed.
		/// </summary>
		private int packLength;
		private void Awake ()
		{
			// Scenery names are used in order, so a repeated name spawns twice per pass; traffic
			// and obstacle names are drawn at random, so a repeated name doubles its odds.
			if (Application.loadedLevelName == "mountain") {
					strGoEnvObject = new string[10] { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "3_Env_MountainHut", "Env_HouseRamp", "Env_WareHouse", "Env_PlaneCrash", "B_Env_Horse", "3_Env_MountainHut", "0_CarCrash" };
					strGoTrafficVehicle = new string[7] {"Vehicle_Car1", "Vehicle_Car3", "Vehicle_Car4", "Vehicle_Car2", "Vehicle_Car5", "Vehicle_Car6", "Vehicle_GarbageTruck"};
					strGoObstacles = new string[5] { "0_BunchTyre", "0_Container", "0_Barrel", "1_CartoonBox", "1_RoadBlock" };
					// AddEnvObject compares its index with this length to find the end of a pass.
					maxEnvObject = strGoEnvObject.Length;
			} else if (Application.loadedLevelName == "dry") {
					strGoEnvObject = new string[14] { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "3_Env_MountainHut", "Env_Factory1", "Env_HouseRamp", "Env_WareHouse", "Env_PlaneCrash", "Env_WaterTankWindMild", "Env_Camels", "3_Env_MountainHut", "Env_Factory2", "0_CarCrash", "Env_Camels" };
					strGoTrafficVehicle = new string[8] {"Vehicle_Car3", "Vehicle_Car4", "Vehicle_Car2", "Vehicle_Car5", "Vehicle_Car6", "Vehicle_GarbageTruck", "Vehicle_Car1", "Vehicle_OilTruck"};
					strGoObstacles = new string[5] { "0_BunchTyre", "0_Container", "0_Oil_Barrel", "1_CartoonBox", "1_RoadBlock" };
					maxEnvObject = strGoEnvObject.Length;
			} else if (Application.loadedLevelName == "jungle") {
					strGoEnvObject = new string[10] { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "A_Env_Horse", "3_Env_MountainHut", "Env_HouseRamp", "Env_WareHouse", "A_Env_Horse", "Env_WoodLog", "Env_WaterTankWindMild" };
					strGoTrafficVehicle = new string[8] {"Vehicle_Car1", "Vehicle_Car2", "Vehicle_Truck", "Vehicle_Car4", "Vehicle_OilTruck", "Vehicle_Car5", "Vehicle_WoodLogTruck", "Vehicle_Car6" };
					strGoObstacles = new string[5] { "0_BunchTyre", "0_Container", "0_Barrel", "1_CartoonBox", "1_RoadBlock" };
					maxEnvObject = strGoEnvObject.Length;
			} else if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night") {
					strGoTrafficVehicle = new string[8] {"Vehicle_Car1", "Vehicle_Car2", "Vehicle_Truck", "Vehicle_Car6", "Vehicle_OilTruck", "Vehicle_Car5", "Vehicle_WoodLogTruck", "Vehicle_Car3" };
					// With an empty list maxEnvObject is 0, so AddEnvObject only ever takes its
					// reset branch and no scenery appears in these scenes.
					strGoEnvObject = new string[]{};
					strGoObstacles = new string[5] { "0_BunchTyre", "0_Oil_Barrel", "0_Container", "1_CartoonBox", "1_RoadBlock" };
					maxEnvObject = strGoEnvObject.Length;
			}
		}

		/// <summary>
		/// Start will add the object to the scene after some time.
		/// </summary>
		private void Start ()
		{
				// Set to 1 so the first AddChopper flips it to -1, and later passes alternate
				// sides from there.
				Chopper.EntrySide = 1;
				// Reset here because the static count survives a scene reload and a leftover value
				// of 3 or more would stop any road being laid.
				ResourcesLoad.NoOfRoadPatches = 0;
				goChopper = GameObject.Find ("GamePlayPrefeb/ChopperParent");
				// InvokeRepeating takes a delay then a rate, e.g. traffic first at 2 s then every
				// 4 s, and coins every 3 s after 10 s; the strings must match the method names
				// exactly, and a renamed method is not caught at compile time.
				InvokeRepeating ("AddTrafficeVehical", 2, 4);
				InvokeRepeating ("AddObstacles", 5, 25);
				InvokeRepeating ("AddEnvObject", 10, 30);
				InvokeRepeating ("AddChopper", 40, 60);
				InvokeRepeating ("AddCurrency", 10, 3);
				// The observer string is the same as the name of the DifficultyChange method
				// below.
				SingletonAuto<NotificationCentre>.Me.AddObserver (this, "DifficultyChange");
				}

		/// <summary>
		/// Update this instance to create a Road in a continues manner..
		/// </summary>
		private void Update ()
		{
				// Cancelling is repeated every frame while the end animation plays, which does no
				// harm; road patches and spheres are still added below.
				if (PlayerTruck.IsEndAnimPlaying) {
						CancelInvoke ("AddTrafficeVehical");
						CancelInvoke ("AddObstacles");
						CancelInvoke ("AddEnvObject");
						CancelInvoke ("AddChopper");
						CancelInvoke ("AddCurrency");
						CancelInvoke ("AddMagnet");
				}
				// MileStone holds the current sphere; once it is gone a new one is created on this
				// same frame.
				if (!Singleton<GS>.Me.MileStone) {						
						AddSphere ();
			   }
				// Adds one patch per frame, so the first three frames lay patches at z 0, -1000
				// and -2000.
				if (NoOfRoadPatches < 3) {
						AddRoad ();
				}
		}

		/// <summary>
		/// Call when the difficulty is changed.
		/// </summary>
		private void DifficultyChange ()
		{
				// Each branch cancels before re-invoking so that only one traffic timer runs:
				// difficulty 1–3 every 2.5 s, 4–5 every 1 s, 6–7 every 1.5 s, 8–10 every 1 s, each
				// first after 1 s; any other level keeps the current timer.
				if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 1, 3)) {
						CancelInvoke ("AddTrafficeVehical");
						InvokeRepeating ("AddTrafficeVehical", 1, 2.5f);
				} else if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 4, 5)) {
						CancelInvoke ("AddTrafficeVehical");
						InvokeRepeating ("AddTrafficeVehical", 1, 1);
				} else if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 6, 7)) {
						CancelInvoke ("AddTrafficeVehical");
						InvokeRepeating ("AddTrafficeVehical", 1, 1.5f);
				} else if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 8, 10)) {
						CancelInvoke ("AddTrafficeVehical");
						InvokeRepeating ("AddTrafficeVehical", 1, 1);
				}
			
				// Difficulty 3–7 sends a chopper every 45 s and 8–10 every 30 s, both first after
				// 10 s; at 1–2 the 60 s timer from Start stays.
				if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 3, 7)) {
						CancelInvoke ("AddChopper");
						InvokeRepeating ("AddChopper", 10, 45);
				} else if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 8, 10)) {
						CancelInvoke ("AddChopper");
						InvokeRepeating ("AddChopper", 10, 30);
				}
			
				// At 1–4 the lists gain cop truck blocks 1 and 3, with block 1 listed twice so a
				// plain random pick finds it 2 times in 8; at 5–10 all four blocks appear once
				// among nine names. The final else covers mountain and any other scene.
				if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 1, 4)) {
						if (Application.loadedLevelName == "dry") {
								strGoObstacles = new string[8] { "3_CopTruckRoadBlock1", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock3", "0_Oil_Barrel", "1_CartoonBox", "3_CopTruckRoadBlock1", "1_RoadBlock" };
						} else if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night") {
								strGoObstacles = new string[8] { "3_CopTruckRoadBlock3", "0_Oil_Barrel", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock1", "1_CartoonBox", "1_RoadBlock", "3_CopTruckRoadBlock1" };
						} else if (Application.loadedLevelName == "jungle") {
								strGoObstacles = new string[8] { "3_CopTruckRoadBlock1", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock3", "0_Oil_Barrel", "1_CartoonBox", "1_RoadBlock", "3_CopTruckRoadBlock1" };
						} else {
								strGoObstacles = new string[8] { "3_CopTruckRoadBlock1", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock3", "0_Barrel", "1_CartoonBox", "1_RoadBlock", "3_CopTruckRoadBlock1" };
						}
				} else if (GameEngine.Between (Singleton<GS>.Me.IDifficulty, 5, 10)) {
						if (Application.loadedLevelName == "dry") {
								strGoObstacles = new string[9] { "3_CopTruckRoadBlock1", "0_BunchTyre", "3_CopTruckRoadBlock3", "0_Container", "3_CopTruckRoadBlock2", "0_Oil_Barrel", "3_CopTruckRoadBlock4", "1_CartoonBox", "1_RoadBlock" };
						} else if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night") {
								strGoObstacles = new string[9] { "3_CopTruckRoadBlock1", "0_Oil_Barrel", "0_BunchTyre", "3_CopTruckRoadBlock4", "0_Container", "3_CopTruckRoadBlock3", "1_CartoonBox", "3_CopTruckRoadBlock2", "1_RoadBlock" };
						} else if (Application.loadedLevelName == "jungle") {
								strGoObstacles = new string[9] { "3_CopTruckRoadBlock4", "0_BunchTyre", "3_CopTruckRoadBlock2", "0_Container", "3_CopTruckRoadBlock3", "0_Oil_Barrel", "3_CopTruckRoadBlock1", "1_CartoonBox", "1_RoadBlock" };
						} else {
								strGoObstacles = new string[9] { "3_CopTruckRoadBlock4", "0_BunchTyre", "3_CopTruckRoadBlock2", "0_Container", "3_CopTruckRoadBlock3", "0_Barrel", "3_CopTruckRoadBlock1", "1_CartoonBox", "1_RoadBlock" };
						}
				}
				// Clears the PlayerTruck flag once the timers and lists have been updated.
				PlayerTruck.IsDiffChanged = false;
		}

		/// <summary>
		/// Add the Road.
		/// </summary>
		private void AddRoad ()
		{
				// Patch n goes at z = -1000 n; e.g. with patches at 0, -1000 and -2000 and the
				// truck at -2000, RemoveRoad drops the one at 0 and the next call lays one at
				// -3000.
				Vector3 vPos = new Vector3 (0, 0, -addRoad);
				rod = Instantiate (Road, vPos, Quaternion.Euler (0, 0, 0)) as GameObject;
				// Instantiate copies the template's active state, so this makes the copy active
				// whatever state the Road object is in.
				rod.SetActive (true);
				addRoad += 1000;
				ResourcesLoad.NoOfRoadPatches++;
		}

		/// <summary>
		/// Add the Sphere.
		/// </summary>
		private void AddSphere ()
		{
				// The sphere goes 5000 units ahead of the truck, and DistOfCar starts at that
				// value.
				Singleton<GS>.Me.MileStone = Instantiate (Resources.Load ("Prefabs/Setup/Sphere"), new Vector3 (0, 0, (Singleton<GS>.Me.MainTruck.transform.position.z) - addSphere), Quaternion.identity) as GameObject;
				SphereAdd.DistOfCar = addSphere;
			// The int overload of Random.Range excludes its maximum, so the index is 0 to 3 and
			// PoliceRadio needs at least four entries.
			soundNo = UnityEngine.Random.Range (0, 4);
			for (int i = 0; i < PoliceRadio.Length; i++) {
					// Radio sources are muted unless both the game sound flag and the SFX setting
					// are on; the volume is set in either case.
					if (PlayerTruck.IsSound) {
							PoliceRadio [i].mute = !Singleton<PGS>.Me.PlayerProgress.IsSFX;
					} else {
							PoliceRadio [i].mute = true;
					}
					PoliceRadio [i].volume = Singleton<PGS>.Me.PlayerProgress.SFXVolume;
			}
			Singleton<GS>.Me.PlaySound (PoliceRadio [soundNo]);
		}

		/// <summary>
		/// Adds the Chopper.
		/// </summary>
		private void AddChopper ()
		{
				// The timer keeps running, but nothing spawns while IsTrainChopper is false.
				if (PlayerTruck.IsTrainChopper) {
						MyDebug.Log ("Chooper Comming");
						// Flipping the sign alternates the chopper between x -5 and x 5; z is the
						// truck's plus 20, so it starts just behind the truck.
						Chopper.EntrySide = Chopper.EntrySide * -1;
						if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night") {
								goChopper.transform.position = new Vector3 (Chopper.EntrySide * 5, 10, Singleton<GS>.Me.MainTruck.transform.position.z + 20);
								goChopper.transform.eulerAngles = new Vector3 (0, 0, 0);
						} else {
								// The int overload gives a height from 5 to 9, while city and
								// night use a fixed 10.
								goChopper.transform.position = new Vector3 (Chopper.EntrySide * 5, UnityEngine.Random.Range (5, 10), Singleton<GS>.Me.MainTruck.transform.position.z + 20);
								goChopper.transform.eulerAngles = new Vector3 (0, 0, 0);
						}
						StartCoroutine (Chopper.ChopperAnimation ());
			  }
		}

		/// <summary>
		/// Adds the environment object.
		/// </summary>
		private void AddEnvObject ()
		{
				// Each call places the next listed scenery object 1300 ahead, alternating left
				// (negative x) and right (positive x, turned 180–190 degrees). When the index
				// reaches the list length, that call resets it to 0 and spawns nothing.
				if (EnvObject <= maxEnvObject) {
						if (left == false && EnvObject < strGoEnvObject.Length) {
								// Camels and horses get their own heights and sit closer to the
								// road, between x -40 and -30; other scenery sits further out.
								if (strGoEnvObject [EnvObject] == "Env_Camels") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 7.6f, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else if (strGoEnvObject [EnvObject] == "A_Env_Horse") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 2.5f, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else if (strGoEnvObject [EnvObject] == "B_Env_Horse") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 2.0f, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-12, -15), 0, Singleton<GS>.Me.MainTruck.transform.position.z - (obstacleDist / 4)), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -60), 0, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								}
																
								// The side and the index are updated only after a spawn, so the
								// next call uses the other side and the next name.
								left = true;
								EnvObject++;
								goEnviornement.name = "_0EnvObjects";
						} else if (left == true && EnvObject < strGoEnvObject.Length) {
								if (strGoEnvObject [EnvObject] == "Env_Camels") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 7.6f, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else if (strGoEnvObject [EnvObject] == "A_Env_Horse") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 2.8f, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else if (strGoEnvObject [EnvObject] == "B_Env_Horse") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 2.0f, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
								} else if (Application.loadedLevelName == "city") {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (12, 15), 0, Singleton<GS>.Me.MainTruck.transform.position.z - (obstacleDist / 4)), Quaternion.Euler (0, UnityEngine.Random.Range (180, 190), 0)) as GameObject;
								} else {
										goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (80, 90), 0, Singleton<GS>.Me.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (180, 190), 0)) as GameObject;
								}
								goEnviornement.name = "_0EnvObjects";
								left = false;
								EnvObject++;					  
						} else {
								// End of a pass; the next call starts the list again.
								EnvObject = 0;
						}
						// Keep environment objects away from the train crossing
						if (AddTrainCorssing.TrainCrossing) {
								if (Application.loadedLevelName == "mountain" || Application.loadedLevelName == "dry") {
										// goEnviornement is still null before any scenery has
										// spawned; returning also skips the totalEnvObject count.
										if (!goEnviornement) {
												return;
										}
										// An object within 50 units of the crossing in z is moved
										// to 150 units past it along the truck's path; e.g.
										// crossing at -4000, object at -3980, new z -4150.
										if (goEnviornement.transform.position.z > GameObject.Find ("TrainCrossing").transform.position.z - 50) {
												if (goEnviornement.transform.position.z < GameObject.Find ("TrainCrossing").transform.position.z + 50) {
														Vector3 temp = goEnviornement.transform.position;
														temp.z = GameObject.Find ("TrainCrossing").transform.position.z - 150;
														goEnviornement.transform.position = temp;
												}
										}
							}
								totalEnvObject++;
						}
				} else {
						// Reached when the static index carries a larger value from a scene with a
						// longer list, e.g. 12 after dry's 14 entries entering mountain's 10; the
						// coroutine does not hold up this method, so the resets run at once.
						StartCoroutine (WaitForTime (0.5f));
						totalEnvObject = 0;
						EnvObject = 0;
				}
		}

		/// <summary>
		/// Return after a specific sec 
		/// </summary>
		/// <param name="time">Number of sec you need to wait.</param>
		/// <returns>null after return</returns>
		private IEnumerator WaitForTime (float time)
		{
				// Suspends only this coroutine; code after the StartCoroutine call runs without
				// waiting.
				yield return new WaitForSeconds (time);
		}

		/// <summary>
		/// Adds the traffic vehical.
		/// </summary>
		private void AddTrafficeVehical ()
		{
				// Upper bound is exclusive, so TempNo is always a valid index; it is drawn even
				// when jump help overrides the name.
				int TempNo = rnd.Next (0, strGoTrafficVehicle.Length);
				// Lanes cycle 0, 1, 2, 3 and then start again at 0.
				if (vehicleSeq <= 3) {
						vehiclePosX = vehicleSeq;
						vehicleSeq++;
				} else {
						// After lane 3 the counter is 4; lane 0 is used and the counter set to 1,
						// so the next call takes lane 1.
						vehiclePosX = 0;
						vehicleSeq = 1;
				}
				if (Singleton<PGS>.Me.PlayerProgress.IsJumpHelp) {
						// Next returns 200 to 249 here and 500 to 799 below, the distance ahead of
						// the truck.
						trafficZPosition = Mathf.FloorToInt (Singleton<GS>.Me.MainTruck.transform.position.z - rnd.Next (200, 250));
						strTrafficVehicleName = "Vehicle_Car1";
						// Forcing the counter to 2 makes every later call pick lane 2 (x -2.3)
						// while jump help is on; only the first call's lane comes from the earlier
						// cycle.
						vehicleSeq = 2;
				} else {
						trafficZPosition = Mathf.FloorToInt (Singleton<GS>.Me.MainTruck.transform.position.z - rnd.Next (500, 800));
						strTrafficVehicleName = strGoTrafficVehicle [TempNo];
				}
				// Lane 0 is x 2.3, 1 is 6.6, 2 is -2.3 and 3 is -6.6.
				switch (vehiclePosX) {
				case 0:
						vVehicleXPos = 2.3f;
						break;
				case 1:
						vVehicleXPos = 6.6f;
						break;
				case 2:
						vVehicleXPos = -2.3f;
						break;
				case 3:
						vVehicleXPos = -6.6f;
						break;
				}
				Vector3 vLeftInnerVehicle = new Vector3 (vVehicleXPos, 0.2f, trafficZPosition);
				// Vehicles in the negative x lanes are turned 180 degrees; the exact float compare
				// holds because the same literals were assigned above.
				if (vVehicleXPos == -2.3f || vVehicleXPos == -6.6f) {
						rotVehicle = Quaternion.Euler (new Vector3 (0, 180, 0));
				} else {
						rotVehicle = Quaternion.identity;
				}
				Instantiate (Resources.Load ("Prefabs/TrafficVehicle/" + strTrafficVehicleName), vLeftInnerVehicle, rotVehicle);
				vehicleNum++;
		}

		/// <summary>
		/// Adds the obstacles.
		/// </summary>
		private void AddObstacles ()
		{
				// Obstacles go 1000 to 1099 units ahead of the truck.
				aoDistDiff = Mathf.FloorToInt (Singleton<GS>.Me.MainTruck.transform.position.z - rnd.Next (1000, 1100));
				Singleton<GS>.Me.ShuffleArray (strGoObstacles);
				// With obstacle help the pick is always the bunch of tyres, and further down its x
				// is forced to 6.6.
				if (Singleton<PGS>.Me.PlayerProgress.IsObstacleHelp) {
						CurrObstacle = "0_BunchTyre";
				} else {
						obstacleNo = UnityEngine.Random.Range (0, strGoObstacles.Length);
						CurrObstacle = strGoObstacles [obstacleNo];
				}
				// Names starting "0_" go only to the outer lanes at x ±6.6, and "1_" names to any
				// of the four lanes.
				if (CurrObstacle.StartsWith ("0_")) {
						rndObstaclesPos0 = UnityEngine.Random.Range (0, 2);
						switch (rndObstaclesPos0) {
						case 0:
								vObstaclesXPos = 6.6f;
								break;
						case 1:
								vObstaclesXPos = -6.6f;
								break;
						}
						
				} else if (CurrObstacle.StartsWith ("1_")) {
						rndObstaclesPos1 = UnityEngine.Random.Range (0, 4);
						switch (rndObstaclesPos1) {
						case 0:
								vObstaclesXPos = 2.3f;
								break;
						case 1:
								vObstaclesXPos = 6.6f;
								break;
						case 2:
								vObstaclesXPos = -2.3f;
								break;
						case 3:
								vObstaclesXPos = -6.6f;
								break;
						}
				} else if (CurrObstacle.StartsWith ("2_")) {
						rndObstaclesPos1 = UnityEngine.Random.Range (0, 2);
						switch (rndObstaclesPos1) {
						case 0:
								vObstaclesXPos = 3;
								break;
						case 1:
								vObstaclesXPos = -3;
								break;
						}
			  } else if (CurrObstacle.StartsWith ("3")) {
						vObstaclesXPos = -2;
				}
				
				if (CurrObstacle == "3_CopTruckRoadBlock3") {
						float tempPos = 0;
						// The sign alternates 1, -1, 1..., so successive road block 3 spawns go to
						// x 2.3, -2.3, 2.3 and so on.
						flag = flag * -1;
						if (flag == 1) {
								tempPos = 2.3f;
						} else if (flag == -1) {
								tempPos = -2.3f;
						}
						vObstaclesXPos = tempPos;
				}
			
				if (Singleton<PGS>.Me.PlayerProgress.IsObstacleHelp) {
						vObstaclesXPos = 6.6f;
				}
				if (CurrObstacle.StartsWith ("3")) {
						goObstacle = Instantiate (Resources.Load ("Prefabs/Obstacles/" + CurrObstacle), new Vector3 (vObstaclesXPos, 0, aoDistDiff), Quaternion.identity) as GameObject;
						// Each cop truck spawn deactivates the two explosion camera objects found
						// by name.
						GameObject.Find ("ExplosionCameraPolishTruck").SetActive (false);
						GameObject.Find ("ExplosionCameraPolishTruck1").SetActive (false);
				} else {
						goObstacle = Instantiate (Resources.Load ("Prefabs/Obstacles/" + CurrObstacle), new Vector3 (vObstaclesXPos, 0, aoDistDiff), Quaternion.identity) as GameObject;
				}
				// AddCurrency finds an obstacle by this name to keep coin packs clear of it.
				goObstacle.name = "_Obstacles";
				if (Application.loadedLevelName == "mountain" || Application.loadedLevelName == "dry") {
						// Same ±50 window and move to 150 past the crossing as for scenery, but
						// only while IsTrainChopper is set.
						if (AddTrainCorssing.TrainCrossing) {
								if (PlayerTruck.IsTrainChopper) {
										if (goObstacle.transform.position.z > GameObject.Find ("TrainCrossing").transform.position.z - 50) {
												if (goObstacle.transform.position.z < GameObject.Find ("TrainCrossing").transform.position.z + 50) {
														Vector3 temp = goObstacle.transform.position;
														temp.z = GameObject.Find ("TrainCrossing").transform.position.z - 150;
														goObstacle.transform.position = temp;
												}
										}
								}
						}
			 }
		}

		/// <summary>
		/// Adds the balloon.
		/// </summary>
		private void AddBalloon ()
		{
				// Flipping the sign alternates the sides; outside city and night the x is ±153,
				// the tilt mirrors the side, and balloon n sits at z -2028 n.
				balloonPosition = balloonPosition * -1;
				if (Application.loadedLevelName != "city" && Application.loadedLevelName != "night") {
						objBalloon = Instantiate (Resources.Load ("Prefabs/Environment/Env_Balloon"), new Vector3 (balloonPosition * 153, 36, balloonCount * -2028), Quaternion.Euler (0, balloonPosition * -7, balloonPosition * 3)) as GameObject;
				} else {
						objBalloon = Instantiate (Resources.Load ("Prefabs/Environment/Env_Balloon"), new Vector3 (balloonPosition * 10, 36, balloonCount * -2028), Quaternion.identity) as GameObject;
				}
				objBalloon.name = "Env_Balloon";
				// The int Range gives 1 to 3, so one of three textures, Balloon_01 to Balloon_03,
				// is applied.
				objBalloon.renderer.material.mainTexture = Resources.Load ("Props/Balloon/Balloon_0" + UnityEngine.Random.Range (1, 4)) as Texture;
			balloonCount++;
		}

		/// <summary>
		/// Waits a sec...
		/// </summary>
		/// <returns>null after return</returns>
		private IEnumerator Wait ()
		{
				// Suspends only this coroutine for one second.
				yield return new WaitForSeconds (1f);
		}

		/// <summary>
		/// Adds the currency.
		/// </summary>
		private void AddCurrency ()
		{
				// Coin packs go 500 units ahead of the truck; pack type 0 to 3 maps to a
				// half-length of 24, 48, 72 or 108.
				currencyZPosi = Mathf.FloorToInt (Singleton<GS>.Me.MainTruck.transform.position.z - 500);
				currencyPack = UnityEngine.Random.Range (0, 4);
				// A lane index 0 to 3 is stored in the float and then replaced by that lane's x.
				currencyPosX = UnityEngine.Random.Range (0, coinXPos.Length);
				currencyPosX = coinXPos [(int)currencyPosX];
				switch (currencyPack) {
				case 0:
						packLength = 24;
						break;
				case 1:
						packLength = 48;
						break;
				case 2:
						packLength = 72;
						break;
				case 3:
						packLength = 108;
						break;
				}
				//Check for the obstacle colision
				go = GameObject.Find ("_Obstacles");
				// Find returns a single object named "_Obstacles", so only that one is checked;
				// e.g. obstacle at -1500, pack type 1 (48) at -1470 lies in -1548 to -1452 and is
				// skipped.
				if (go) {
						if (GameEngine.Between (currencyZPosi, go.transform.position.z - packLength, go.transform.position.z + packLength)) {
								return;
						}
			  }
				//Check for the train crossing
				go = GameObject.Find ("TrainCrossing");
				if (go) {
						// The same window is applied around the crossing, so no pack is placed on
						// it.
						if (GameEngine.Between (currencyZPosi, go.transform.position.z - packLength, go.transform.position.z + packLength)) {
								return;
						}
			  }
				Vector3 vLeftOuter = new Vector3 (currencyPosX, 0, currencyZPosi);
				// The pack number is padded to two digits, e.g. type 2 loads "DollorPack02".
				Instantiate (Resources.Load ("Prefabs/Dollor/DollorPack" + currencyPack.ToString ().PadLeft (2, '0')), vLeftOuter, Quaternion.Euler (0, 0, 0));
			}
}

/// <summary>
/// Adds the Sphere.
/// </summary>
public class SphereAdd : MonoBehaviour
{
		/// <summary>
		/// Sphere z minus truck z, written each frame until the sphere is passed.
		/// </summary>
		public static float DistOfCar;
		/// <summary>
		/// Distance travelled from z = 0 as a positive number.
		/// </summary>
		public static double TotalDist;

		/// <summary>
		/// Start of the Script..
		/// </summary>
		private void Start ()
		{
		}

		/// <summary>
		/// Update this instance and after the porper location it should be destroyed..
		/// </summary>
		private void Update ()
		{
				// Reached once the truck's z is at or past the sphere's; destroying it empties
				// GS.MileStone so ResourcesLoad spawns the next sphere.
				if (this.transform.position.z >= Singleton<GS>.Me.MainTruck.transform.position.z) {
						Destroy (this.gameObject);
				} else {
						// E.g. sphere at -5000 and truck at -1200 gives DistOfCar -3800 and
						// TotalDist 1200.
						DistOfCar = this.transform.position.z - Singleton<GS>.Me.MainTruck.transform.position.z;
						TotalDist = -1 * Singleton<GS>.Me.MainTruck.transform.position.z;
				}
		}
}
