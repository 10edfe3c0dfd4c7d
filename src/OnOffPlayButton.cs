/*
 * Destroys its own game object on start when PGS reports IsFromVideoAd.
 */
using UnityEngine;

public class OnOffPlayButton : MonoBehaviour 
{
	void Start () 
	{
		if(Singleton<PGS>.Me.IsFromVideoAd)
		{
			Destroy(gameObject);
		}
	}
}
