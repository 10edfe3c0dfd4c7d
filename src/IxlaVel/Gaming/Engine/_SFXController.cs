using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The scene's sound effects: AudioPlaySFX plays one of them at the player's effects volume,
	/// muted while effects are off. A clip number outside the list plays nothing.
	/// </summary>
	public class _SFXController : MonoBehaviour
	{
		public AudioSource[] SFX;

		static _SFXController me;

		void Awake()
		{
			me = this;
		}

		public static void AudioPlaySFX(int clipNo)
		{
			if (me == null || clipNo < 0 || clipNo >= me.SFX.Length)
			{
				return;
			}
			AudioSource sound = me.SFX[clipNo];
			sound.mute = !Singleton<PGS>.Me.PlayerProgress.IsSFX;
			sound.volume = Singleton<PGS>.Me.PlayerProgress.SFXVolume;
			sound.Play();
		}
	}
}
