using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// A power-up effect: shown while Flag is set, which clears itself after PowerDuration seconds.
	/// </summary>
	public class FXAnimation : MonoBehaviour
	{
		public bool Flag;
		public float PowerDuration = 1f;

		float shownFor;

		void Update()
		{
			if (Flag)
			{
				shownFor += Time.deltaTime;
				if (shownFor >= PowerDuration)
				{
					Flag = false;
				}
			}
			if (!Flag)
			{
				shownFor = 0f;
			}
			if (renderer != null)
			{
				renderer.enabled = Flag;
			}
		}
	}
}
