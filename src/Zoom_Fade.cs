/*
 * While blnZoom is set, grows the object and fades its children's material alpha, then restores
 * the original scale once x reaches Max. Update starts a waitTemp pass every frame. Before the
 * first grow step, a single pass waits 0.5 seconds. Each pass after that grows by one frame's
 * step.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class Zoom_Fade : MonoBehaviour {
	
	public bool blnZoom;
	
	float Max = 5f;
	float Min = 2f;
	float localX;
	float localY;
	
    private float _localX;
    private float _localY;
	float legValue = 0.5f;
	/// <summary>
	/// This flag is static and shared by all instances. Once set, it stays true, so later zooms in
	/// any instance skip the initial wait.
	/// </summary>
	public static bool IsCheckScaleTime;
	public float alpha = 1f;
	bool isWaiting;
	
	// Use this for initialization
	void Start () {
		
        _localX = transform.localScale.x;
        _localY = transform.localScale.y;
		
        // Start forces the scale's z to 0.5; a zoom's end restores it.
        transform.localScale = new Vector3(_localX, _localY, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	localX = transform.localScale.x;
    localY = transform.localScale.y;
		
		if(blnZoom)
		{
			StartCoroutine(waitTemp(0.5f));
		}
	}
	// Disabling ends the coroutines, the waiting one too.
	void OnDisable()
	{
		isWaiting = false;
	}
	IEnumerator waitTemp(float time)
	{
		if(!IsCheckScaleTime)
		{
			// Update starts a pass every frame; only the first waits, the others end here.
			if(isWaiting)
				yield break;
			isWaiting = true;
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).renderer.material.SetColor("_Color", new Color(1, 1, 1, alpha));				
			}
			
			yield return new WaitForSeconds(time);
			isWaiting = false;
		}
		IsCheckScaleTime = true;
		
		localX +=  legValue * Time.deltaTime;
        localY +=  legValue * Time.deltaTime;
		
		alpha -= legValue * Time.deltaTime;
		
		Color newColor = new Color(1, 1, 1, alpha);
		
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).renderer.material.SetColor("_Color", newColor);			
		}
		
		// Scale and alpha change by 0.5 per second. From x = 2, reaching 5 takes 6 seconds, while
		// alpha falls from 1 to 0 after 2. The two-argument Vector3 sets z to 0 while zooming.
		transform.localScale = new Vector3(Mathf.Clamp(localX, Min, Max), Mathf.Clamp(localY,Min,Max));
		
		if(transform.localScale.x >= Max)
		{
			blnZoom = false;
			transform.localScale = new Vector3(this._localX, this._localY, 0.5f);
		}
	}
}
