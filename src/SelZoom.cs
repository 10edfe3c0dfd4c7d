/*
 * Eases this object's x and y scale toward one of two fixed sizes picked by intGroup, heading for
 * the larger one while IsZoom is true and the smaller one while it is false. Once x is within
 * Tolerance of the current target, the component disables itself, so code that flips IsZoom must
 * also re-enable it. Group 100 switches the component off in both Start and Update.
 */
using UnityEngine;

public class SelZoom : MonoBehaviour {
	
	private Vector3 v3Temp = new Vector3();
	public int intGroup = 0;
	
	Vector3 vScaleUpSelection;
	Vector3 vScaleDnSelection;
	
	private const float smooth = 5.0f;
	
	public bool IsZoom = false;
	private const float Tolerance = 0.0001f;
	
	void Awake ()
	{
		
	}
	
	void Start () 
	{
		
		switch(intGroup)
		{
			case 0:
			{
				// Seeding from Vector3.forward sets z to 1 in both targets, and the lines below
				// set only x and y.
				vScaleUpSelection = vScaleDnSelection = Vector3.forward;
				vScaleUpSelection.x = 6.47f;
				vScaleUpSelection.y = 4.2f;
				
				vScaleDnSelection.x = 4.7f;
				vScaleDnSelection.y = 3f;
				
				break;
			}
				
			case 1:
			{
				
				vScaleUpSelection = vScaleDnSelection = Vector3.forward;
				vScaleUpSelection.x = 1f;
				vScaleUpSelection.y = 0.8f;
				
				vScaleDnSelection.x = 0.6f;
				vScaleDnSelection.y = 0.5f;
				
				break;
			}
			
			case 100:
			{
				enabled = false;
				break;
			}
			
		}
		
	}

	// Update is called once per frame
	void Update () 
	{
		switch(intGroup)
		{
		
			case 100:
				enabled = false;
				return;
			default:
				break;
		}
		
		
		if(IsZoom)
		{
			if((Mathf.Abs(transform.localScale.x - vScaleUpSelection.x) > Tolerance))
			{
				// Each frame moves deltaTime * smooth of the remaining gap, about 8% at 60 fps, so
				// x only nears the target and the Tolerance check ends the easing.
				transform.localScale = Vector3.Lerp(transform.localScale, vScaleUpSelection, Time.deltaTime * smooth);
				return;
			}
		}
		
		if(!IsZoom)
		{
	
			if((Mathf.Abs(transform.localScale.x - vScaleDnSelection.x) > Tolerance))
			{
				transform.localScale = Vector3.Lerp(transform.localScale, vScaleDnSelection, Time.deltaTime * smooth);
				return;
			}
		}
		
		// Reached only when x is already within Tolerance of the current target.
		enabled = false;
		
	}
}
