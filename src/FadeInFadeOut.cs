using UnityEngine;

public class FadeInFadeOut : MonoBehaviour 
{
	
	public  Texture2D    fadeOutTexture;     // Texture that will overlay the screen. This can be a black image or a loading graphic
	private float        fadeSpeed = 1.0f;   // Fade speed
	private int          fadeDir;     // Direction to fade: in = -1 or out = 1
	public static float  alpha = 0.8f;    // Current alpha value of texture
    
	private int drawDepth = -1000;  // Orders drawing display where higher numbers represent further towards rear.
									// So al lower numbers will be rendered in front of the texture

	private Color alphaColor = Color.white;
	void OnGUI(){        
		// If both flags are set, fade-in wins and fade-out is skipped.
		if(PlayerTruck.IsFadeIn)        
		{
			fadeIn();
			// At speed 1 a full fade from 1 to 0 takes about one second. The clamp keeps alpha
			// within 0..1.
			alpha += fadeDir * fadeSpeed * Time.deltaTime;	
			alpha = Mathf.Clamp01(alpha);  
		
			// The colour's RGB stays 1 and only alpha changes, so the texture shows as drawn.
			alphaColor.a = alpha; 
			GUI.color = alphaColor;
			GUI.depth = drawDepth;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
			
		}
		else if(PlayerTruck.IsFadeOut)
		{
			fadeOut();
			alpha += fadeDir * fadeSpeed * Time.deltaTime;	
			alpha = Mathf.Clamp01(alpha);   
			
			alphaColor.a = alpha; 
			GUI.color = alphaColor;
			GUI.depth = drawDepth;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);


		}	
			
			
	}

	private void fadeIn(){ fadeDir = -1; }
	private void fadeOut(){ fadeDir = 1; }

	void Start () 
	{
		// alpha is static, so every instance shares it. Start resets it to fully opaque.
		alpha = 1.0f;
	}
}
