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
			// The limits are absolute: zoom-in stops above x 1.0 and zoom-out stops below x 0.3.
			if(transform.localScale.x > 1.0f)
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
			if(transform.localScale.x < 0.3f)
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
