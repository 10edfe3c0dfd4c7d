// The scene builders: each creates the scene's scripts and a blank placeholder for every object the scripts look up or
// bind, with the components and Inspector values they read. No art and no layout beyond what the code reads.
using System;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Plugins.SocialNetwork;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public const string Start = "Start";

		public static void Register()
		{
			Player.RegisterScene(Start, BuildStart);
			ProfileScenes.Register();
			MenuScenes.Register();
			LevelScenes.Register();
		}

		/// <summary>A blank object, under a parent if one is given.</summary>
		public static GameObject Obj(string name, GameObject parent = null)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		public static Camera Cam(string name, string tag)
		{
			GameObject go = Obj(name);
			go.tag = tag;
			return go.AddComponent<Camera>();
		}

		static Texture2D[] Textures(string name, int count)
		{
			var all = new Texture2D[count];
			for (int i = 0; i < count; i++) all[i] = new Texture2D(1, 1) { name = name + i };
			return all;
		}

		/// <summary>The start scene: the persistent managers on one object, the touch input first, then LoadXML.</summary>
		static void BuildStart()
		{
			Camera cam = Cam("Main Camera", "MainCamera");
			GameObject managers = Obj("GameManagers");
			managers.AddComponent<_IxlaVelInput>();
			managers.AddComponent<LoadXML>();
			managers.AddComponent<GS>();
			PGS pgs = managers.AddComponent<PGS>();
			managers.AddComponent<AdsManager>();
			managers.AddComponent<InAppManager>();
			pgs.Cam = cam;
			pgs.NextScene = "mountain";
			pgs.SYNONORShare = managers.AddComponent<SocialShare>();
			pgs.ProfilePic = new Texture2D(1, 1) { name = "ProfilePic" };
			pgs.Mission1Icons = Textures("Mission1Icon", 5);
			pgs.Mission2Icons = Textures("Mission2Icon", 5);
			pgs.Mission3Icons = Textures("Mission3Icon", 5);
		}
	}
}
