/*
 * Keeps one sound manager alive across scene loads, and a later copy destroys itself in Start. The
 * kept one picks background track 0 or 1 at random and restarts it in Update whenever it stops, so
 * it loops. Effects play only while UserRecord.GetSound() returns 0. The nitro and gun sounds also
 * need their Constant flag and are not restarted while playing.
 */
using UnityEngine;

namespace EndlessRunner
{
	[AddComponentMenu("CUSTOM / Sound Manager")]
	public class SoundManager : Singleton<SoundManager>
	{

		public static SoundManager instance;

		public AudioSource[] audioBGM;
		public AudioSource audioBtnTap;
		public AudioSource audioBulletFire;
		public AudioSource audioBulletHit;
		public AudioSource audioCarAccident;
		public AudioSource audioCarBlast;
		public AudioSource audioNitro;
		public AudioSource audioCoin;
		public AudioSource audioPower;

		private int INDEX = 0;

		private void Start ()
		{
			if (instance != null && instance != this) {
				Destroy(this.gameObject);
			}else{
				instance = this;
				INDEX = Random.Range (0, 2);
				SetMusic ();
				DontDestroyOnLoad(transform.gameObject);
			}
		}

		public void PlaySfx (AudioSource tempAudio)
		{
			if (UserRecord.GetSound () == 0) {
				tempAudio.Play ();
			}
		}

		public void PlaySfxNitro ()
		{
			if (UserRecord.GetSound () == 0 && Constant.isNitroOn && !audioNitro.isPlaying) { 
				audioNitro.Play ();
			}
		}

		public void PlaySfxGun ()
		{
			if (UserRecord.GetSound () == 0 && Constant.isGunOn && !audioBulletFire.isPlaying) { 
				audioBulletFire.Play ();
			}
		}

		public void StopSfx (AudioSource tempAudio)
		{
			tempAudio.Stop ();
		}

		public void Update ()
		{
			if (!audioBGM [INDEX].isPlaying) {
				audioBGM [INDEX].Play ();
			}
		}

		/// <summary>
		/// Applies the saved music volume to both tracks.
		/// </summary>
		public void SetMusic ()
		{
			audioBGM [0].volume = UserRecord.GetMusic ();
			audioBGM [1].volume = UserRecord.GetMusic ();
		}

	}

}
