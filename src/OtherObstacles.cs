/*
 * Runs a helicopter that drops spike strips and mines, traffic cars, a moving train, a 3D slider
 * and a pulsing lock icon. The static ChopperAnimation coroutine steps the shared
 * ChopperCurrPosition through timed phases, and Chopper.Update reads that phase each frame to fly
 * the chopper. Once per run, Update spawns weapon prefabs. Chopper_Weapons then lowers each one,
 * plays its sound and starts its animation. TrafficVehicle drives cars and stops or swerves them
 * near the player truck, a train crossing or a police truck, then destroys them once they pass the
 * truck.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class Chopper : MonoBehaviour 
{
	/// <summary>
	/// Static, so all chopper state is shared by one chopper: Start sets the transform, the static
	/// coroutine writes phase, speed and weapon, and Update reads them.
	/// </summary>
	private	static	Transform		chopperTr;
	private	static	Vector3         oldPosition;        
	private	static	Vector3         newPosition;        
	private	static	float		chopperSpeed;
	private	static	bool		isWeaponDrop;
	/// <summary>
	/// Weapon index used by Update: 0 drops a spike strip, 1 a mine, 2 both; each ChopperAnimation
	/// run overwrites it.
	/// </summary>
	private	static	int			chopperWapon = 1;
	/// <summary>
	/// Sign of the sideways motion and turn in every phase; set outside this class.
	/// </summary>
	public  static  int         EntrySide;
	public  static  ChopperPosition		ChopperCurrPosition = ChopperPosition.None;
	public	GameObject			ChopperLight;
	
	private	float				chopperWaponPostionX;

	#region Initialization

	void Start () 
	{
		chopperTr                       = gameObject.transform;
        isWeaponDrop                    = false;
		ChopperCurrPosition = ChopperPosition.None;
		
		Singleton<GS>.Me.PlaySound(gameObject.audio);
		// The sound is started silent; Update raises the volume only while a run is active,
		// because the None branch returns before that line.
		gameObject.audio.volume			= 0;
		if (Application.loadedLevelName == "night")
		{
			ChopperLight.SetActive(true);
		}
		else
		{
			ChopperLight.SetActive(false);
		}
	}

	/// <summary>
	/// Being a static IEnumerator, this must be started through some MonoBehaviour's
	/// StartCoroutine. Phases last 1, 0.5, 0.5, 0.5, 0.5, 3 and 2 seconds, so a run takes 8 s
	/// before returning to None.
	/// </summary>
	public static	IEnumerator			ChopperAnimation()
	{
		// Random.Range on ints excludes the max: difficulty below 8 gives 0 or 1, otherwise 1 or
		// 2, so harder levels never drop a spike strip alone.
		if (Singleton<GS>.Me.IDifficulty < 8)
		{
			chopperWapon			= UnityEngine.Random.Range(0, 2);
		}
		else
		{
			chopperWapon			= UnityEngine.Random.Range(1, 3);
		}

		// Speed is fixed once per run, 50 above the truck's speed at that moment, so the chopper
		// overtakes the truck.
		chopperSpeed = PlayerTruck.TruckCurrentSpeed + 50;
        // Cleared so each run drops its weapon exactly once.
        isWeaponDrop      = false;
		ChopperCurrPosition = ChopperPosition.Entry;
		yield return new WaitForSeconds(1f);
		ChopperCurrPosition = ChopperPosition.TurnStart;
		yield return new WaitForSeconds(0.5f);
		ChopperCurrPosition = ChopperPosition.TurnMiddle;
		yield return new WaitForSeconds(0.5f);
		ChopperCurrPosition = ChopperPosition.TurnEnd;
		yield return new WaitForSeconds(0.5f);
		ChopperCurrPosition = ChopperPosition.SteadyStart;
		yield return new WaitForSeconds(0.5f);
		ChopperCurrPosition = ChopperPosition.Steady;
		yield return new WaitForSeconds(3f);
		ChopperCurrPosition = ChopperPosition.Exit;
		yield return new WaitForSeconds(2f);
		ChopperCurrPosition = ChopperPosition.None;
	}

	#endregion

	#region Default Functions

	void Update()
	{
		if (PlayerTruck.IsSound) 
		{
			gameObject.audio.mute = !Singleton<PGS>.Me.PlayerProgress.IsSFX;
		}
		else
		{
			gameObject.audio.mute = true;
		}

		if (PlayerTruck.IsGamePaused)
			return;

		// Idle chopper is parked at (0, 13, 20) with no rotation, so every run starts from the
		// same pose.
		if (ChopperCurrPosition == ChopperPosition.None) 
		{
			gameObject.transform.position = new Vector3(0, 13.0f, 20.0f);
			gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			return;
		}

		// Game over cancels the run; the next frame then takes the None branch above and resets
		// rotation as well.
		if (PlayerTruck.IsGameOver)
		{
			ChopperCurrPosition = ChopperPosition.None;
			gameObject.transform.position = new Vector3(0,13,20);
			return;
		}

		gameObject.audio.volume			= Singleton<PGS>.Me.PlayerProgress.SFXVolume;

		#region Weapon
		// Compares magnitudes only. For example, chopper z 450 and truck z 200 gives 250 > 200, so
		// the weapon drops; isWeaponDrop then blocks repeats until the next run.
		if ((Mathf.Abs(chopperTr.position.z) - Mathf.Abs(Singleton<GS>.Me.MainTruck.transform.position.z)) > 200 && isWeaponDrop == false)
		{
			// Random lateral spot across the road, kept the same for both objects in case 2.
			chopperWaponPostionX			= UnityEngine.Random.Range(-6.5f, 6.5f);
			switch (chopperWapon)
			{
				case 0:
					GameObject spikestrip		= (GameObject)Instantiate(Resources.Load("Prefabs/Obstacles/SpikeStrip"),
														new Vector3(chopperWaponPostionX, transform.position.y, transform.position.z),
														Quaternion.Euler(270, 0, 0));
					PlayerTruck.IsSpikeActive   = true;
					PlayerTruck.IsSpikeHit      = false;
					break;

				case 1:
					GameObject mine	= (GameObject)Instantiate(Resources.Load("Prefabs/Obstacles/Laser_Mine"),
														new Vector3(chopperWaponPostionX, transform.position.y, transform.position.z),
														Quaternion.Euler(270, 0, 0));
					break;

				case 2:
					// With both weapons, the strip sits 50 units behind the mine in z at the same
					// x.
					GameObject spikestrip1		= (GameObject)Instantiate(Resources.Load("Prefabs/Obstacles/SpikeStrip"),
														new Vector3(chopperWaponPostionX, transform.position.y, transform.position.z - 50),
														Quaternion.Euler(270, 0, 0));
					PlayerTruck.IsSpikeActive   = true;
					PlayerTruck.IsSpikeHit      = false;
					
					GameObject mine1			= (GameObject)Instantiate(Resources.Load("Prefabs/Obstacles/Laser_Mine"),
														new Vector3(chopperWaponPostionX, transform.position.y, transform.position.z),
														Quaternion.Euler(270, 0, 0));
					break;
			}
			isWeaponDrop = true;
		}
		#endregion

		switch (ChopperCurrPosition)
		{
			case ChopperPosition.Entry:
				{
					// Translate works in local space: descend 0.5 units/s while flying local -z at
					// chopperSpeed.
					chopperTr.Translate(0, -(0.5f * Time.deltaTime), -(chopperSpeed * Time.deltaTime));
				}
				break;

			case ChopperPosition.TurnStart:
				{
					// Rotate amounts are degrees per frame, not per second. At 60 fps the 0.5 s
					// TurnMiddle rolls about 30 × 0.2 = 6 degrees times EntrySide.
					chopperTr.Rotate(0, EntrySide * -0.03f, EntrySide * 0.3f);
					chopperTr.Translate(EntrySide * (5 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
				}
				break;

			case ChopperPosition.TurnMiddle:
				{
					chopperTr.Rotate(0, 0, EntrySide * 0.2f);
					chopperTr.Translate(EntrySide * (5 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
				}
				break;

			case ChopperPosition.TurnEnd:
				{
					chopperTr.Rotate(0, 0, EntrySide * 0.1f);
					chopperTr.Translate(EntrySide * (3 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
					
				}
				break;

			case ChopperPosition.SteadyStart:
				{
					// City and night levels yaw ten times less per frame than other levels.
					if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night")
					{
						chopperTr.Rotate(0, EntrySide * 0.005f, 0);
						chopperTr.Translate(0, 0, -((chopperSpeed) * Time.deltaTime));
					}
					else
					{
						chopperTr.Rotate(0, EntrySide * 0.05f, 0);
						chopperTr.Translate(0, 0, -((chopperSpeed) * Time.deltaTime));
					}
				}
				break;

			case ChopperPosition.Steady:
				{
					chopperTr.Rotate(0.03f, EntrySide * 0.02f, 0);
					chopperTr.Translate(0, 0, -((chopperSpeed) * Time.deltaTime));
				}
				break;

			case ChopperPosition.Exit:
				{
					// On city and night the chopper pitches and climbs at 6 units/s; elsewhere it
					// slides sideways against EntrySide at 8 units/s.
					chopperTr.Rotate(1f, EntrySide * 0.7f, 0);
					if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night")
					{
						chopperTr.Translate(0, 6 * Time.deltaTime, -(chopperSpeed * Time.deltaTime));
					}
					else
					{
						chopperTr.Translate(EntrySide * -(8 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
					}
				}
				break;
		}
	}
	#endregion

}
#region Chopper Weapons
public class Chopper_Weapons : MonoBehaviour
{
	/// <summary>
	/// Forces the drop rotation, then picks a rest height by tag: 0.2 for a spike strip, 0.05 for a
	/// mine, 0 otherwise. It waits 1.04 s so the 1 s iTween move has ended before playing the
	/// shared scene sound and the object's animation.
	/// </summary>
	private	IEnumerator		Start()
	{
		float				y = 0;
		
		transform.localRotation		= Quaternion.Euler(270, 0, 0);
		if (gameObject.tag == "tagSpikeStrip")
		{
			y								= 0.2f;
		}
		else
		{
			if (gameObject.tag == "tagGameOverMine")
			{
				y                           = 0.05f;
			}
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("name", "chopperWapon", "y", y, "time", 1f));
		yield return new WaitForSeconds(1.04f);

		if (gameObject.tag == "tagSpikeStrip") 
		{
			GameObject.Find("sounds/Spikes").audio.volume = Singleton<PGS>.Me.PlayerProgress.SFXVolume;
			Singleton<GS>.Me.PlaySound(GameObject.Find("sounds/Spikes").audio);
		} else {
			if (gameObject.tag == "tagGameOverMine")
			{
				GameObject.Find("sounds/Mine_Activation").audio.volume = Singleton<PGS>.Me.PlayerProgress.SFXVolume;
				Singleton<GS>.Me.PlaySound(GameObject.Find("sounds/Mine_Activation").audio);
			}			
		}
		gameObject.animation.Play();
	}
}
#endregion
#region Traffic Vehicle
public class TrafficVehicle : MonoBehaviour
{
	/// <summary>
	/// Once true it is never cleared after Start, so Update keeps the car halted and its audio
	/// paused.
	/// </summary>
	public		bool					IsCarStopped			= false;
    public      float                   StopDistance            = 50;
	public		float					StartPosition;
	public		bool							IsChangeLane			= false;
	public		bool							IsOverTake				= false;

	private		float					sqrLen;
	private		float					fSpeedVehicle;
	private		Transform				vehicleTrans;
	
	private		float					translationX;
	private		float					translation;
	private		int						trainDistance;
	private		int						copDistance;
	private		int						obstacleStopDistance;

	private		GameObject				gameObstacle;
	/// <summary>
	/// Sign from the spawn yaw: -1 when yaw is exactly 0, else 1.
	/// </summary>
	private                         int                     ope = 1;
	
	int									lastYRot;
	private		bool					isRayFind50;
	private		bool					isRayFind10;
	private		bool					isCarSided;
	private		GameObject				copTruck;
	private		GameObject[]			copTrucks;
	private		bool					isHighSpeedCar;
	public const int CAR_ROTATION_ANGLE = 15;

	/// <summary>
	/// Shared by every vehicle, so the time gap between high-speed cars is measured across all
	/// spawns.
	/// </summary>
	private static System.Diagnostics.Stopwatch highspeedStopWatch = new System.Diagnostics.Stopwatch();
	#region Initialization

	void Awake()
	{
		// The three names match the private handler methods below.
		SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ObstacleAdd");
		SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ObstacleRemove");
		SingletonAuto<NotificationCentre>.Me.AddObserver(this, "DifficultyChange");
	}

	void Start()
	{
		IsCarStopped					= false;
		// Base speed depends on the lane, taken from the spawn x.
		fSpeedVehicle					= Singleton<GS>.Me.TrafficVehicleSpeed(transform.position.x);
		Singleton<GS>.Me.PlaySound(gameObject.audio);

		vehicleTrans					= transform;
		StartPosition					= vehicleTrans.position.x;
		
		isRayFind50						= false;

        if (!highspeedStopWatch.IsRunning)
        {
            highspeedStopWatch.Start();
        }
		// Only objects named Vehicle_Car that spawn at negative x qualify, and only after more
		// than 15 s (the value of CAR_ROTATION_ANGLE) on the stopwatch.
		if (gameObject.name.StartsWith("Vehicle_Car") && StartPosition < 0) {
			// Resetting the stopwatch limits how often a 180-speed car can appear. Such cars keep
			// that speed because DifficultyChange skips them.
			if (highspeedStopWatch.Elapsed.TotalSeconds > CAR_ROTATION_ANGLE) {
				isHighSpeedCar = true;
				fSpeedVehicle = 180;
				highspeedStopWatch.Reset();
			}
		}

		ObstacleAdd();
		ope								= vehicleTrans.rotation.eulerAngles.y == 0 ? -1 : 1 ;
		// The sideways step is frozen from the first frame's deltaTime, and Update multiplies it
		// by ope again. With StartPosition 3 and yaw 0, ope is -1, giving (-13·dt)·-1 = 13·dt to
		// the local right each frame.
		translationX					= (10 * ope - StartPosition) * Time.deltaTime;

		// Obstacle checks and despawn run every 0.1 s, starting at once.
		InvokeRepeating("BehaviourSettings", 0, 0.1f);
	}

	private IEnumerator WaitForTime(float time)
	{
		yield return new WaitForSeconds(time);
	}

	#endregion

	#region Default Functions

	/// <summary>
	/// Checks run in priority order. Game over freezes the car with audio left alone; each later
	/// guard pauses the audio and skips movement.
	/// </summary>
	void Update()
	{
		if (PlayerTruck.IsSound) 
		{
			gameObject.audio.mute		= !Singleton<PGS>.Me.PlayerProgress.IsSFX;
		}
		else
		{
			gameObject.audio.mute		= true;
		}
		
		if (PlayerTruck.IsGameOver)
			return;

		if (PlayerTruck.IsEndAnimPlaying)
		{
			audio.loop						= false;
			audio.Pause();
			return;
		}

		if (PlayerTruck.IsCarCollision)
		{
			audio.loop						= false;
			audio.Pause();
			return;
		}

		if (IsCarStopped)
		{
			audio.loop						= false;
			audio.Pause();
			return;
		}

		if (isCarSided)
		{
			audio.loop						= false;
			audio.Pause();
			return;
		}

		// A car that leaves the -10..10 band is parked for good: collider on, CollidorSettings
		// off, and both sided and stopped flags set.
		if (!(vehicleTrans.position.x.Between(-10f, 10f)))
		{
			translation						= 0;
			translationX					= 0;
			gameObject.GetComponent<CollidorSettings>().enabled = false;
			collider.enabled				= true;
			isCarSided						= true;
			IsCarStopped					= true;
			return;
		}

		// Holds the z gap truck minus car, not a squared length. Only cars at positive x stop when
		// it falls within StopDistance.
		sqrLen							= Singleton<GS>.Me.MainTruck.transform.position.z - vehicleTrans.position.z;
		if (sqrLen.Between(0, StopDistance))
		{
			if (transform.position.x > 0)
			{
				IsCarStopped			= true;
			}
		}

		translation						= Time.smoothDeltaTime * fSpeedVehicle;

		// After an obstacle is found within 50, the car veers sideways and slows to 75% of its
		// speed.
		if (isRayFind50)
		{
			vehicleTrans.Translate(translationX * ope, 0, -translation * 0.75f);
		}
		else
		{
			vehicleTrans.Translate(0, 0, -translation);
		}
	}

	#endregion

	#region Notification Functions

	private void DifficultyChange()
	{
		if (!isHighSpeedCar) {
			fSpeedVehicle					= Singleton<GS>.Me.TrafficVehicleSpeed(vehicleTrans.position.x);
		}
		
	}

	/// <summary>
	/// copTrucks is cleared here; BehaviourSettings refills it and replaces gameObstacle with the
	/// police root when one exists.
	/// </summary>
	private void ObstacleAdd()
	{
		gameObstacle					= GameObject.Find("_Obstacles");
		copTrucks						= null;
	}

	private	void ObstacleRemove()
	{
		gameObstacle					= null;
		copTruck						= null;
		copTrucks						= null;
	}

	#endregion

	#region Helper Functions

	/// <summary>
	/// Refreshes the police reference from the root of the first tagged object, then checks
	/// obstacles. It destroys the car once its z is at least 50 past the truck's.
	/// </summary>
	private void BehaviourSettings()
	{
		copTrucks						= GameObject.FindGameObjectsWithTag("tagGameOverPolice");
		if (copTrucks.Length == 0)
		{
			copTruck					= null;
		}
		else
		{
			copTruck					= copTrucks[0].transform.root.gameObject;
			gameObstacle				= copTruck.transform.root.gameObject;
		}

		FindTrainBlock();

		if (vehicleTrans.position.z >= Singleton<GS>.Me.MainTruck.transform.position.z + 50)
		{
			Destroy(gameObject);
			return;
		}
	}

	private	void FindTrainBlock()
	{
		// && binds before ||, so this skips when there is neither train nor police, or when the
		// car is already stopped or sided.
		if ((AddTrainCorssing.TrainCrossing == null) && (copTruck == null) || ((IsCarStopped) || (isCarSided)))
		{
			return;
		}

		// The distance sign is flipped by facing, so a positive value means the obstacle lies
		// ahead for cars near yaw 0 and yaw 180 alike.
		if (transform.rotation.eulerAngles.y.Between(-20f, 20f))
		{
			if (AddTrainCorssing.TrainCrossing != null)
			{
				trainDistance			= (int)(Mathf.Abs(AddTrainCorssing.TrainCrossing.transform.position.z)
                                            - Mathf.Abs(vehicleTrans.position.z));
			}
			else
			{
				trainDistance			= 0;
			}

			if (copTruck != null)
			{
				copDistance				= (int)(Mathf.Abs(copTruck.transform.position.z) - Mathf.Abs(vehicleTrans.position.z));
			}
			else
			{
				copDistance				= 0;
			}

		}
        else if (transform.rotation.eulerAngles.y.Between(160f, 200f))
        {
			if (AddTrainCorssing.TrainCrossing != null)
			{
				trainDistance			= (int)(Mathf.Abs(vehicleTrans.position.z) - Mathf.Abs(AddTrainCorssing.TrainCrossing.transform.position.z));
			}
			else
			{
				trainDistance			= 0;
			}

			if (copTruck != null)
			{
				copDistance				= (int)(Mathf.Abs(vehicleTrans.position.z) - Mathf.Abs(copTruck.transform.position.z));
			}
			else
			{
				copDistance				= 0;
			}
		}
		else
		{
			return;
		}

		// Keeps the nearest positive distance. For example, police at 30 and train at 80 gives 30;
		// if neither is positive, the result is 0.
		if ((copDistance <= 0) && (trainDistance > 0))
		{
			obstacleStopDistance	= trainDistance;
		}
		else if ((copDistance > 0) && (trainDistance <= 0))
		{
			obstacleStopDistance	= copDistance;
		}
		else if ((copDistance > 0) & (trainDistance > 0))
		{
			obstacleStopDistance	= copDistance <= trainDistance ? copDistance : trainDistance;
		}
		else
		{
			obstacleStopDistance	= 0;
		}

		if (obstacleStopDistance <= 0)
		{
			return;
		}

		if (obstacleStopDistance <= 50)
		{
			isRayFind50				= true;
		}

		// At distance 8 both flags set and the car stops; at 30 it only swerves.
		if (((float)obstacleStopDistance).Between(-2, 10))
		{
			isRayFind10				= true;
			IsCarStopped			= true;
		}
	}

	void OnTriggerEnter(Collider collision)
	{
		// Destroys only cars that both reacted to an obstacle and have left the road.
		if (isRayFind50 || isRayFind10)
		{
			if (isCarSided) 
			{
				Destroy(gameObject);
			}
		}
	}
	#endregion
}
#endregion

public class TrainMoving : MonoBehaviour
{
	private	bool				isSoundPlayed;

	void Update()
	{
		if (PlayerTruck.IsSound) 
		{
			gameObject.audio.mute					= !Singleton<PGS>.Me.PlayerProgress.IsSFX;
		}
		else
		{
			gameObject.audio.mute					= true;
		}

		if (PlayerTruck.IsGameOver)
		{
			// Called every frame after game over; the train stays in place until it is removed 2 s
			// later.
			Destroy(gameObject, 2);
			return;
		}

		if (PlayerTruck.IsCarCollision)
		{
			return;
		}

		// Plays once when the train is no more than 400 behind the truck in z. For example, train
		// -900 and truck -600 gives -300 ≥ -400.
		if (((transform.position.z - Singleton<GS>.Me.MainTruck.transform.position.z) >= -400) && isSoundPlayed == false)
		{
			if (PlayerTruck.IsSound) 
			{
				gameObject.audio.mute			= !Singleton<PGS>.Me.PlayerProgress.IsSFX;
			}
			else
			{
				gameObject.audio.mute					= true;
			}
			Singleton<GS>.Me.PlaySound(gameObject.audio);
			isSoundPlayed							= true;
		}

		// Moves along local x at TrainSpeed units per second.
		float			delta						= Time.deltaTime * PlayerTruck.TrainSpeed;
		transform.Translate(delta , 0, 0);
	}
}
#region PhoneSlider
/// <summary>
/// A plain class, not a component; thumb and bar must have renderers, and the caller passes screen
/// x into Slide.
/// </summary>
public class HSlider3D
{
	public			static				Rect			rectKnobArea;

	public			readonly			Vector2			vLimits;
	public			readonly			float			lBound, uBound;
	public			readonly			Rect			rectBarArea;

	private							Transform		tThumb, tBar;
	private			readonly			float			valueFactor;

	private			readonly			Vector3			pos;
	
	private							float			fValue;
	private							Camera			cam;
	
	
	public HSlider3D(Transform thumb, Transform bar, float lowerBound, float upperBound, Camera cam, float defaultValue)
	{
		this.tThumb		= thumb;
		pos				= this.tThumb.position;
		
		this.tBar		= bar;

		lBound			= lowerBound;
		uBound			= upperBound;

		this.cam		= cam;

		Bounds	bounds	= this.tBar.renderer.bounds;
		// Shrinks the bar by the thumb's inset on both ends. For example, a bar from -5 to 5 with
		// the thumb centre at -4 gives limits (-4, 4).
		float	length	= Mathf.Abs(tBar.renderer.bounds.min.x - tThumb.renderer.bounds.center.x);

		vLimits			= new Vector2(bounds.min.x + length, bounds.max.x - length);
		MyDebug.Log("Limits for " + bar.name + " is: " + vLimits);
		
		rectBarArea		= tBar.GetBoundingRect(this.cam, new Rect(0, 0, 0, 0));

		// World units per value unit: (4 - (-4)) / (1 - 0) = 8. Equal bounds make it infinite.
		valueFactor		= (vLimits.y - vLimits.x) / (uBound - lBound);

		SetValue(defaultValue);
	}

	/// <summary>
	/// Moves the thumb to the screen x at its own depth, clamps it, then rounds up to hundredths.
	/// For example, x 0 with limit -4 and factor 8 gives 0.5. The value counts from 0 at the left
	/// limit; lBound is not added.
	/// </summary>
	public float	Slide(float xPosSlide)
	{
		Vector3			cntThumb				= cam.WorldToScreenPoint(new Vector3(tThumb.position.x, pos.y, pos.z));

		tThumb.position 						= cam.ScreenToWorldPoint(new Vector3(xPosSlide, cntThumb.y, cntThumb.z));

		if (tThumb.renderer.bounds.center.x	< vLimits.x)
		{
			tThumb.position						= new Vector3(vLimits.x, pos.y, pos.z);
		}

		if (tThumb.renderer.bounds.center.x	> vLimits.y)
		{
			tThumb.position						= new Vector3(vLimits.y, pos.y, pos.z);
		}

		fValue									= (Mathf.CeilToInt((tThumb.position.x - vLimits.x) / valueFactor * 100)) / (100f);

		return	fValue;
	}

	/// <summary>
	/// Inverse of Slide's mapping, with no clamping, so out-of-range values place the thumb past
	/// the limits.
	/// </summary>
	public void	SetValue(float val)
	{
		fValue									= val;
		tThumb.position							= new Vector3((fValue * valueFactor + vLimits.x), pos.y, pos.z);
	}
}
#endregion

public class LockIconBlinking : MonoBehaviour
{
	private	Vector3			vScaleUp;
	private	Vector3			vScaleDn;

	void Start ()
	{
		vScaleDn					= transform.localScale * 0.8f;
		vScaleUp					= transform.localScale;
	}

	void Update ()
	{
		// For the second half of each second the icon eases toward 80% scale, and for the first
		// half back to full, giving a 1 Hz pulse.
		if ((Time.time % 1) - 0.5f > 0)
		{
			transform.localScale	= Vector3.Lerp(transform.localScale, vScaleDn, Time.deltaTime * 5);
		}
		else
		{
			transform.localScale	= Vector3.Lerp(transform.localScale, vScaleUp, Time.deltaTime * 5);
		}
	}
}
