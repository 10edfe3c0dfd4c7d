/*
 * Sets a mission icon and text, slides the object to y 0, returns it to y 2 after 1.5 seconds,
 * then destroys it.
 */
using UnityEngine;

public class MissionPopUp : MonoBehaviour {
	
	public Renderer Icon;
	public TextMesh MissionText;
		
	public void SetDetails(Texture2D tex,string text)
	{
		Icon.material.mainTexture=tex;
		MissionText.text=text;
		iTween.MoveTo(gameObject,iTween.Hash("y",0f,"time",0.5f));
		Invoke("BringBackUp",1.5f);
	}
	void BringBackUp()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",2f,"time",0.3f));
		Invoke("DestroyObject",0.5f);
	}
	void DestroyObject()
	{
		Destroy(gameObject);
	}
}
