/*
 * Makes an object pulse by shrinking its x and y scale at legValue per second down to Min, then
 * growing them back up to Max. The direction flips each time x reaches a bound.
 */
using UnityEngine;

public class ZoomInZoomOut : MonoBehaviour {

	private float localX, localY;
	
	private float _localX, _localY;
	
	private bool blnZoom = true;
	
	private float Max = 2.5f;
	private float Min = 1.0f;
	
	private float legValue = 5f;
	
	
	void Start () {
	
	}

	void Update () {
		
		localX = this.transform.localScale.x;
		localY = this.transform.localScale.y;

	
		if(blnZoom)
		{
			localX -= legValue * Time.deltaTime;
			localY -= legValue * Time.deltaTime;

			// Clamping keeps the scale inside [Min, Max]: at 1.05 and 60 fps, the step of about
			// 0.083 would give 0.967, which is clamped to 1 and triggers the flip.
			this.transform.localScale = new Vector3(
					Mathf.Clamp(localX, Min, Max),
					Mathf.Clamp(localY, Min, Max));
			
			if(this.transform.localScale.x <=Min)
				blnZoom = !blnZoom;
		}
		else if(!blnZoom)
		{
			localX += legValue * Time.deltaTime;
			localY += legValue * Time.deltaTime;
			
			this.transform.localScale = new Vector3(
					Mathf.Clamp(localX, Min, Max),
					Mathf.Clamp(localY, Min, Max));
			
			if(this.transform.localScale.x >=Max)
				blnZoom = !blnZoom;
		}
	}
}
