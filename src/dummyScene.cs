/*
 * Acts as a wait scene: unloads unused assets, then after two seconds goes to the main menu or,
 * when flagged as the dummy scene, plays its sound, logs the next scene to Flurry and Unity
 * Analytics, and loads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class dummyScene : MonoBehaviour {
	
	Dictionary<string,string> flurryDict=new Dictionary<string, string>();
	Dictionary<string,object> unityDict=new Dictionary<string, object>();
	// Use this for initialization
	IEnumerator Start () 
	{
		MyDebug.Log("Dummy / Wait Scene starts loading");
		yield return Resources.UnloadUnusedAssets();
		Invoke("LoadNextScene",2.0f);
	}
	
	void LoadNextScene()
	{
		if(!MainMenuUI.IsDummyScene)
		{
			Application.LoadLevel("mainmenu");
			return;
		}
		
		// The sound stays muted unless both the truck sound flag and the player's SFX setting are
		// on.
		if(PlayerTruck.IsSound)
			audio.mute=!Singleton<PGS>.Me.PlayerProgress.IsSFX;
		else
			audio.mute=true;
		
		audio.volume=Singleton<PGS>.Me.PlayerProgress.SFXVolume;
		Singleton<GS>.Me.PlaySound(audio);
		
		//Flurry
		flurryDict=new Dictionary<string, string>();
		flurryDict.Add("Played",Singleton<GS>.Me.NextScene);
		Prime31.FlurryAnalytics.logEvent("Level",flurryDict);
		
		unityDict=new Dictionary<string, object>();
		unityDict.Add("Played",Singleton<GS>.Me.NextScene);
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Level",unityDict);
	    Application.LoadLevel(Singleton<GS>.Me.NextScene);
		
	}
	
}
