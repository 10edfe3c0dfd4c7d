using UnityEngine;

public class PopUpEffect : MonoBehaviour
{
	
	Vector3 vScaleUp;
	Vector3 vScaleDn;
	
	public bool IsZoomIn = false;
	public bool IsZoomOut = false;
	
	
	// Use this for initialization
	void Start () 
	{
		// The shrunk target is 30% of the scale the object starts with.
		vScaleDn = this.transform.localScale * .3f;
		vScaleUp = transform.localScale;
		
	}
	
	
	void Update () 
	{
		if(IsZoomIn)
		{
			// Each zoom stops within 1% of its target: the start scale, or 30% of it for zoom-out.
			if(transform.localScale.x >= vScaleUp.x * 0.99f)
			{
				IsZoomIn = false;
			}
			else
			{
				transform.localScale = Vector3.Lerp(transform.localScale, vScaleUp, Time.deltaTime * 10);
			}
			
		}
		else if(IsZoomOut)
		{
			if(transform.localScale.x <= vScaleDn.x * 1.01f)
			{
				IsZoomOut = false;
			}
			
			else
			{
				transform.localScale = Vector3.Lerp(transform.localScale, vScaleDn, Time.deltaTime * 10);
			}

		}

	}
}
