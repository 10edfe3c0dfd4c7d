/*
 * Per-frame Unity behaviours for visual effects and obstacle handling. Positions are compared
 * along z against GS.Me.MainTruck. CollidorSettings turns colliders on only inside a distance
 * window and runs a one-time obstacle help overlay. ObstaclesRemove counts avoided spikes and
 * jumped trains once an object is far enough past, then destroys it. Several classes share state
 * through static PlayerTruck flags and PGS.Me.PlayerProgress, so the order in which those flags
 * are set and cleared matters.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
using System.Collections.Generic;

/// <summary>
/// Makes x scale swing back and forth between Min and Max at legValue per second, with y clamped to
/// 0.3–0.5; going from 0.18 down to 0.14 takes 0.04 / 0.07, about 0.57 s.
/// </summary>
public class ZoomInZoomOutLock :MonoBehaviour
{
		float localX;
		private float localY;
		private float _localX;
		private float _localY;
		private bool blnZoom = true;
		private float Max =0.18f;
		private float Min =0.14f;
		private float legValue = 0.07f;
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
				localX = transform.localScale.x;
				localY = transform.localScale.y;
			
				// Because the clamped x lands exactly on Min or Max, the <= and >= checks are sure
				// to fire and reverse the direction.
				if (blnZoom) {
						localX -= legValue * Time.deltaTime;
						localY -= legValue * Time.deltaTime;
						// The two-argument Vector3 constructor sets z to 0.
						transform.localScale = new Vector3 (Mathf.Clamp (localX, Min, Max), Mathf.Clamp (localY, 0.3f, 0.5f));
						if (transform.localScale.x <= Min) {
								blnZoom = false;
				} 
		} else if (!blnZoom) {

			localX += legValue * Time.deltaTime;
			localY += legValue * Time.deltaTime;
			transform.localScale = new Vector3 (Mathf.Clamp (localX, Min, Max), Mathf.Clamp (localY, 0.3f, 0.5f));
			if (transform.localScale.x >= Max) {
				blnZoom = true;
			} 
			}
	}

}

/// <summary>
/// Pulses the scale between 5 and 30 at 40 per second, but only while the static blnCollect is set,
/// and the object lives just 0.25 s.
/// </summary>
public class CollectEffect : MonoBehaviour
{
		float localX;
		private float localY;
		private float _localX;
		private float _localY;
		/// <summary>
		/// Static, so one value is shared by every CollectEffect instance.
		/// </summary>
		public static bool blnCollect;
		private bool blnZoom = true;
		private float Max =30f;
		private float Min =5f;
		private float legValue = 40f;
		// Use this for initialization
		void Start ()
		{
				Destroy (this.gameObject, 0.25f);
		}
		
		// Update is called once per frame
		void Update ()
		{
		// localX keeps last frame's unclamped value and is only written below, so once it passes
		// 20 the scale is never touched again; starting at 30 with a 0.016 s frame, one step gives
		// 29.36 and the effect stops there.
		if (localX > 20) {
						return;
				}
				if (blnCollect) {
						localX = transform.localScale.x;
						localY = transform.localScale.y;
			
						if (blnZoom) {
								localX -= legValue * Time.deltaTime;
								localY -= legValue * Time.deltaTime;
								transform.localScale = new Vector3 (Mathf.Clamp (localX, Min, Max), Mathf.Clamp (localY, Min, Max));
								if (transform.localScale.x <= Min) {
										blnZoom = false;
								} 
						} else if (!blnZoom) {
								localX += legValue * Time.deltaTime;
								localY += legValue * Time.deltaTime;
								transform.localScale = new Vector3 (Mathf.Clamp (localX, Min, Max), Mathf.Clamp (localY, Min, Max));
				if (transform.localScale.x >= Max) {
					blnZoom = true;
				} 
						}
				}
		}

}

/// <summary>
/// Keeps this object's colliders disabled until a reference transform comes within colDistance of
/// the truck, and disables them again once it is 20 units past. On the object named "_Obstacles" it
/// also shows the one-time obstacle help.
/// </summary>
public class CollidorSettings :MonoBehaviour
{

		/// <summary>
		/// Enables the collider of static objects
		/// </summary>
		private Collider[] childCollidors;
		private UnityEngine.Transform objTrans;
		/// <summary>
		/// Must be assigned before Start runs on "_Obstacles" while obstacle help is on, because
		/// Start dereferences it.
		/// </summary>
		public static GameObject HelpObstecle;
		private static GameObject helpObstecleImage, helpObstecleText;
		private float sqrLen, helpX;
		private bool isCollidorChange;
		/// <summary>
		/// The default is 50; the train-crossing names below widen it to 250.
		/// </summary>
		private int colDistance = 50;
		private static Dictionary<string, int> bq;

		void Awake ()
		{
				// Registers under the name "CloseObstacleHelp", which matches the private method
				// below.
				NotificationCentre.Me.AddObserver (this, "CloseObstacleHelp");
		}

		void Start ()
		{
				// The unbraced if covers only the inner name check; the overlay is briefly
				// activated while its two children are cached, then hidden again.
				if (PGS.Me.PlayerProgress.IsObstacleHelp)
					if (gameObject.name == "_Obstacles") {
						HelpObstecle.SetActive (true);
						helpObstecleImage = HelpObstecle.transform.FindChild ("00_Image").gameObject;
						helpObstecleText = HelpObstecle.transform.FindChild ("01_Text").gameObject;
						HelpObstecle.SetActive (false);
					}
				// Colliders that belong to the train crossing or the obstacle group measure
				// distance from that parent, found by name, so every part switches on together;
				// any other name uses its own transform.
				switch (gameObject.name) {
				case "collider3":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				case "collider2":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				case "collider1":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				case "Roadblock_Left":
						objTrans = GameObject.Find ("_Obstacles").transform;
						break;
				case "Roadblock_Middle":
						objTrans = GameObject.Find ("_Obstacles").transform;
						break;
				case "Roadblock_Right":
						objTrans = GameObject.Find ("_Obstacles").transform;
						break;
				case "Crossing_front_streep":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				case "Crossing_back_street":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				case "Cop_Truck":
						objTrans = GameObject.Find ("_Obstacles").transform;
						break;
				case "GameOverCollider1":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				case "GameOverCollider2":
						objTrans = GameObject.Find ("TrainCrossing").transform;
						colDistance = 250;
						break;
				default:	
						objTrans = gameObject.transform;
						break;
				}
		// Only components on this object are collected, not its children; they start disabled.
		childCollidors = gameObject.GetComponents<Collider> ();
				CollidorTogolle (false);
		}

		/// <summary>
		/// Records the state so Update switches the colliders only on a transition, not every
		/// frame.
		/// </summary>
		void CollidorTogolle (bool option)
		{
				foreach (Collider col in childCollidors)
						col.enabled = option;
				isCollidorChange = option;
		}

		void Update ()
		{
				// Despite the name this is not squared; it is |reference z| − |truck z|. Example:
				// reference at 300 and truck at 100 gives 200, inside 250, so it enables; truck at
				// 325 gives −25, which disables.
				sqrLen = Mathf.Abs (objTrans.position.z) - Mathf.Abs (GS.Me.MainTruck.transform.position.z);
				// The progress flag is cleared at once, and the coroutine saves it, so the help
				// appears only once.
				if (PGS.Me.PlayerProgress.IsObstacleHelp && sqrLen <= 30 && gameObject.name == "_Obstacles" && !PlayerTruck.IsObstacleHelpStarts) {
						PGS.Me.PlayerProgress.IsObstacleHelp = false;
						HelpObstecle.SetActive (true);
			
						float xVal = GS.Me.MainTruck.transform.position.x;
			
			// For Obstacle X Value
						helpX = transform.position.x - xVal;
						// The horizontal offset is 6.5 minus the truck's x, then scaled by 13 into
						// the overlay's range. Truck x 0 gives 0.755 in the day layout, placed at
						// −1.865; at night it gives 1.5225, placed at −1.4775.
						helpX = 6.5f - xVal;
						if (Application.loadedLevelName == "night") {
								HelpObstecle.transform.localPosition = new Vector3 (0.045f, 1.72f, 0);
								HelpObstecle.transform.localScale = new Vector3 (0.9f, 0.9f, 1);
								helpX = helpX / 13f * 3.045f;
								helpX = 0.045f - helpX;
						} else {
								HelpObstecle.transform.localPosition = new Vector3 (-1.11f, 1.25f, 0);
								HelpObstecle.transform.localScale = new Vector3 (1, 1, 1);
								helpX = helpX / 13f * 1.51f;
								helpX = -1.11f - helpX;
						}
						StartCoroutine (Wait4ObstacleHelp ());
				}
				// Enables inside the window (−20, colDistance]; isCollidorChange stops the call
				// from repeating every frame.
				if (sqrLen <= colDistance && sqrLen > -20 && !isCollidorChange)
						CollidorTogolle (true);

				if (sqrLen <= -20 && isCollidorChange)
						CollidorTogolle (false);
		}

		/// <summary>
		/// Places and fades in the overlay, pauses the game, and saves progress. After five seconds
		/// it closes the help unless the "CloseObstacleHelp" path has already cleared
		/// IsObstacleHelpStarts.
		/// </summary>
		private IEnumerator Wait4ObstacleHelp ()
		{
		HelpObstecle.transform.localPosition = new Vector3 (helpX, HelpObstecle.transform.localPosition.y, HelpObstecle.transform.localPosition.z);
				helpObstecleImage.SetActive (true);
				// amount 0 with FadeFrom fades in from transparent; ignoreTimeScale lets it
				// animate whatever Time.timeScale is.
				iTween.FadeFrom (helpObstecleImage, iTween.Hash ("name", "help", "amount", 0, "time", 1f, "ignoreTimeScale", true));
				iTween.FadeFrom (helpObstecleText, iTween.Hash ("name", "help", "amount", 0, "time", 1f, "ignoreTimeScale", true));
				PlayerTruck.IsObstacleHelpStarts = true;
				GameEngine.PauseGame (false, true);
				PGS.Me.SavePlayerPreferences ();
				yield return StartCoroutine (GameEngine.Wait (5f));
				if (PlayerTruck.IsObstacleHelpStarts)
						CloseObstacleHelp ();
				

		}
		/// <summary>
		/// Clears the help flag, sets IsObstacleTap, fades both parts out, unpauses, and hides the
		/// overlay.
		/// </summary>
		private void CloseObstacleHelp ()
		{
				MyDebug.Log ("Obstacle Help Closed");
				PlayerTruck.IsObstacleHelpStarts = false;
				PlayerTruck.IsObstacleTap = true;
				iTween.FadeTo (helpObstecleImage, iTween.Hash ("name", "help", "amount", 0, "time", 1f, "ignoreTimeScale", true));
				iTween.FadeTo (helpObstecleText, iTween.Hash ("name", "help", "amount", 0, "time", 1f, "ignoreTimeScale", true));
				GameEngine.UnPauseGame ();
				HelpObstecle.SetActive (false);
		}

}

/// <summary>
/// Slides the bar texture by 4 − Health and tints it by health. Health 2 gives offset 2 and yellow;
/// at 0 the bar and its shadow are hidden, and only Start turns them back on.
/// </summary>
public class LifeBarOffset :MonoBehaviour
{
	
		private Material objMat;
		public GameObject LifeBarShadow;
		void Start ()
		{
				// renderer.material gives this renderer's own material instance, so later
				// .material calls change the same cached material.
				objMat = gameObject.renderer.material;
				gameObject.renderer.material.color = Color.green;
				gameObject.renderer.enabled = true;
		LifeBarShadow.renderer.enabled = true;
		}
	
	
	
		void Update ()
		{
				objMat.SetTextureOffset ("_MainTex", new Vector2 (4 - PlayerTruck.Health, 0));
		
				if (PlayerTruck.Health >= 3) {	
						gameObject.renderer.material.color = Color.green;	
				} else if (PlayerTruck.Health == 2) {			
						gameObject.renderer.material.color = Color.yellow;	
				} else if (PlayerTruck.Health == 1) {			
						gameObject.renderer.material.color = Color.red;
				} else if (PlayerTruck.Health == 0) {
			gameObject.renderer.enabled = false;
			LifeBarShadow.renderer.enabled = false;
				}
		
		}	
}

/// <summary>
/// Sets the world rotation to TouchVectorAngle every frame, overriding any parent rotation.
/// </summary>
public class LightReset :MonoBehaviour
{
        public Vector3 TouchVectorAngle = Vector3.zero;
		void Update ()
		{	
		transform.eulerAngles = TouchVectorAngle;
		}	
}
/// <summary>
/// Scales back and forth toward a Top target and a Mid target, randomising the target x each time
/// one is reached, and spins about its own up axis.
/// </summary>
public class NosEffect : MonoBehaviour
{
	/// <summary>
	/// Hides Component.transform and is set in Start, so OnEnable before the first Start sees null
	/// unless it was set in the Inspector.
	/// </summary>
	public Transform transform;
	private Renderer rnd;
	private enum ScaleState
	{
		Mid, 
		Top
	}
	;
	private ScaleState scaleState;
	private Vector3 vScaleMid;
	private Vector3 vScaleTop;
	private float smooth = 58f;
	void Start ()
	{
		transform = this.gameObject.transform;
		rnd = transform.renderer;
		// Only x is ever compared or randomised later; y stays 1.3 or 1.7 and z stays 1.
		vScaleMid = vScaleTop = new Vector3(1, 1, 1);
		vScaleMid.x = vScaleMid.y = 1.3f;
		vScaleTop.x = vScaleTop.y = 1.7f;
	}

	void Update ()
	{
		float deltaTime = Time.deltaTime;

		switch (scaleState) {
		case ScaleState.Mid:
			// With a factor of deltaTime × 58, at 60 fps (t ≈ 0.97) a 0.4 gap falls below 0.0001
			// in three frames; below about 58 fps t ≥ 1 and the scale snaps straight to the
			// target.
			transform.localScale = Vector3.Lerp (transform.localScale, vScaleTop, deltaTime * smooth);
			if (Mathf.Abs (transform.localScale.x - vScaleTop.x) < .0001){
				scaleState = ScaleState.Top;
				vScaleMid.x = Random.Range(1.1f,1.3f);
			}
			break;
		case ScaleState.Top:
			transform.localScale = Vector3.Lerp(transform.localScale, vScaleMid, deltaTime * smooth);
			if (Mathf.Abs (transform.localScale.x - vScaleMid.x) < .0001){
				scaleState = ScaleState.Mid;
				vScaleTop.x = Random.Range(1.3f,1.5f);
			}
			break;
		}

		transform.RotateAround(transform.up, 50f * deltaTime);
	}

	void OnEnable ()
	{
		if( transform ){
			transform.localScale = vScaleMid;

			rnd.enabled = true;
			scaleState = ScaleState.Mid;
		}
	}

	void OnDisable ()
	{
		if (rnd) {
			rnd.enabled = false;
		}
	}
}

/// <summary>
/// Runs once the object's z is at least RemoveDistance beyond the truck's: it credits an avoided
/// spike or jumped train, shows any milestone popup, resets the hit flags and destroys the object.
/// </summary>
public class ObstaclesRemove : MonoBehaviour
{
		public int RemoveDistance = 50;

		// Update is called once per frame
		void Update ()
		{
				if (transform.position.z >= GS.Me.MainTruck.transform.position.z + RemoveDistance) {
						if (gameObject.tag.ToLower ().Contains ("spike")) {
								if (!PlayerTruck.IsSpikeHit) {
										PGS.Me.PlayerProgress.A_SpikesAvoided++;
										// Thresholds are checked from highest to lowest, and
										// reaching one also marks the lower ones, so at most one
										// popup appears; going from 19 to 20 sets the 5, 10 and 20
										// flags together.
										if (PGS.Me.PlayerProgress.A_SpikesAvoided >= 20 && !PGS.Me.PlayerProgress.A_20Spikes) {
												PGS.Me.PlayerProgress.A_5Spikes = PGS.Me.PlayerProgress.A_10Spikes 
							= PGS.Me.PlayerProgress.A_20Spikes = true;
												GameObject go = Instantiate (Resources.Load ("Prefabs/MissionPopUp")) as GameObject;
												go.GetComponent<MissionPopUp> ().SetDetails (PGS.Mission3IconsStatic [2], "Avoid 20 spike strips.");
										} else if (PGS.Me.PlayerProgress.A_SpikesAvoided >= 10 && !PGS.Me.PlayerProgress.A_10Spikes) {
												PGS.Me.PlayerProgress.A_5Spikes = PGS.Me.PlayerProgress.A_10Spikes = true;
												GameObject go = Instantiate (Resources.Load ("Prefabs/MissionPopUp")) as GameObject;
												go.GetComponent<MissionPopUp> ().SetDetails (PGS.Mission2IconsStatic [2], "Avoid 10 spike strips.");
										} else if (PGS.Me.PlayerProgress.A_SpikesAvoided >= 5 && !PGS.Me.PlayerProgress.A_5Spikes) {
												PGS.Me.PlayerProgress.A_5Spikes = true;
												GameObject go = Instantiate (Resources.Load ("Prefabs/MissionPopUp")) as GameObject;
												go.GetComponent<MissionPopUp> ().SetDetails (PGS.Mission1IconsStatic [2], "Avoid 5 spike strips.");
										}
								}
								// Reset whether or not the spike was counted, so the next spike
								// starts as not hit.
								PlayerTruck.IsSpikeHit = false;
								PlayerTruck.IsSpikeActive = false;
						}

						if (gameObject.name.ToLower ().Contains ("train")) {
								if (!PlayerTruck.IsHitTrain) {
										PGS.Me.PlayerProgress.A_TrainsJumped++;
										if (PGS.Me.PlayerProgress.A_TrainsJumped >= 25 && !PGS.Me.PlayerProgress.A_25Trains) {
												PGS.Me.PlayerProgress.A_10Trains = PGS.Me.PlayerProgress.A_15Trains
				= PGS.Me.PlayerProgress.A_25Trains = true;
												GameObject go = Instantiate (Resources.Load ("Prefabs/MissionPopUp")) as GameObject;
												go.GetComponent<MissionPopUp> ().SetDetails (PGS.Mission3IconsStatic [1], "Jump over 25 trains.");
										} else if (PGS.Me.PlayerProgress.A_TrainsJumped >= 15 && !PGS.Me.PlayerProgress.A_15Trains) {
												PGS.Me.PlayerProgress.A_10Trains = PGS.Me.PlayerProgress.A_15Trains = true;
												GameObject go = Instantiate (Resources.Load ("Prefabs/MissionPopUp")) as GameObject;
												go.GetComponent<MissionPopUp> ().SetDetails (PGS.Mission2IconsStatic [1], "Jump over 15 trains.");
										} else if (PGS.Me.PlayerProgress.A_TrainsJumped >= 10 && !PGS.Me.PlayerProgress.A_10Trains) {
												PGS.Me.PlayerProgress.A_10Trains = true;
												GameObject go = Instantiate (Resources.Load ("Prefabs/MissionPopUp")) as GameObject;
												go.GetComponent<MissionPopUp> ().SetDetails (PGS.Mission1IconsStatic [1], "Jump over 10 trains.");
										}
								}
								PlayerTruck.IsHitTrain = false;
								PlayerTruck.IsTrainActive = false;
						}
						// Destroy is deferred until the end of the frame, so gameObject.name can
						// still be read on the next lines.
						Destroy (gameObject);
						if (gameObject.name == "_Obstacles")
							NotificationCentre.Me.PostNotification (this, "ObstacleRemove");
						if (gameObject.name == "TrainCrossing")
							Destroy (AddTrainCorssing.TrainCrossing);
				}				
		}
}
