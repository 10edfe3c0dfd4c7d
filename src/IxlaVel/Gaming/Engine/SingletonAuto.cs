using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// A singleton that creates its own object on first use and keeps it across scene loads.
	/// </summary>
	public class SingletonAuto<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T me;

		public static T Me
		{
			get
			{
				if (me == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					me = go.AddComponent<T>();
				}
				return me;
			}
		}
	}
}
