using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The scene's background music: ChangeBGSound plays it, looping; each frame it takes the
	/// player's music volume and is muted while music is off; StopBGMusic stops it.
	/// </summary>
	public class _BGSoundController : MonoBehaviour
	{
		public AudioSource BGSound;

		static _BGSoundController me;

		void Awake()
		{
			me = this;
		}

		public static void ChangeBGSound()
		{
			if (me == null)
			{
				return;
			}
			me.BGSound.loop = true;
			me.LateUpdate();
			if (!me.BGSound.isPlaying)
			{
				me.BGSound.Play();
			}
		}

		void LateUpdate()
		{
			BGSound.mute = !Singleton<PGS>.Me.PlayerProgress.IsMusic;
			BGSound.volume = Singleton<PGS>.Me.PlayerProgress.MusicVolume;
		}

		public static void StopBGMusic()
		{
			if (me != null)
			{
				me.BGSound.Stop();
			}
		}
	}
}
