using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The coin magnet: MagnetEffect(path) draws the coins within reach of the object at that path
	/// to it, every frame, until MagnetEffect("Off").
	/// </summary>
	public class _MagnetEffect : MonoBehaviour
	{
		const float Reach = 40f;
		const float Speed = 80f;

		static _MagnetEffect me;
		static Transform target;

		public static void MagnetEffect(string path)
		{
			GameObject found = path == "Off" ? null : GameObject.Find(path);
			target = found == null ? null : found.transform;
			if (target != null && me == null)
			{
				me = new GameObject("_MagnetEffect").AddComponent<_MagnetEffect>();
			}
		}

		void Update()
		{
			if (target == null)
			{
				return;
			}
			foreach (GameObject coin in GameObject.FindGameObjectsWithTag("tagCurrencyOneDollor"))
			{
				if (Vector3.Distance(coin.transform.position, target.position) < Reach)
				{
					coin.transform.position = Vector3.MoveTowards(coin.transform.position, target.position, Speed * Time.deltaTime);
				}
			}
		}
	}
}
