using UnityEngine;

namespace EndlessRunner
{
	/// <summary>
	/// Drives the player car: steering within the road, the nitro and gun meters, the distance and
	/// the end of the run.
	/// </summary>
	public class PlayerController : MonoBehaviour
	{
		public static PlayerController instance;

		public GameObject tempShield;
		// The two cameras that ride on the car; GetCam picks the live one.
		public GameObject[] tempCam;

		private float ROAD_EDGE = 4.5f;
		private float STEER_SPEED = 8f;
		// Seconds a full meter lasts, and seconds the gun meter takes to refill.
		private float NITRO_TIME = 5f;
		private float GUN_TIME = 5f;
		private float GUN_REFILL = 10f;

		private float nitro = 1f;
		private float gun = 1f;

		void Awake()
		{
			instance = this;
			Constant.Player = this;
		}

		void Update()
		{
			if (Constant.FLAG_DEATH)
			{
				return;
			}

			Vector3 tempPos = transform.position;
			tempPos.x = Mathf.Clamp(tempPos.x + Constant.INPUT_STEER * STEER_SPEED * Time.deltaTime, -ROAD_EDGE, ROAD_EDGE);
			transform.position = tempPos;

			if (InGameUI.instance.NITRO_PRESS && nitro > 0f)
			{
				Constant.isNitroOn = true;
				nitro -= Time.deltaTime / NITRO_TIME;
				SoundManager.instance.PlaySfxNitro();
			}
			else
			{
				Constant.isNitroOn = false;
			}
			InGameUI.instance.NitroMeterUI(nitro);

			if (InGameUI.instance.GUN_PRESS && gun > 0f)
			{
				Constant.isGunOn = true;
				gun -= Time.deltaTime / GUN_TIME;
			}
			else
			{
				Constant.isGunOn = false;
			}
			if (!InGameUI.instance.GUN_PRESS)
			{
				gun = Mathf.Clamp(gun + Time.deltaTime / GUN_REFILL, 0f, 1f);
			}
			InGameUI.instance.GunMeterUI(gun);
			SyncButtons();

			Constant.DISTANCE += (Constant.isNitroOn ? Constant.ScrollNitroSpeed : Constant.ScrollSpeed) * Time.deltaTime;
			InGameUI.instance.SetDistance();
		}

		/// <summary>
		/// Shows the nitro and fire buttons as isNitroOn and isGunOn stand, and stops the sound of
		/// one that went off.
		/// </summary>
		private void SyncButtons()
		{
			if (InGameUI.instance.NITRO_KEY != Constant.isNitroOn)
			{
				InGameUI.instance.NITRO_KEY = Constant.isNitroOn;
				InGameUI.instance.NitroBtnUI();
				if (!Constant.isNitroOn)
				{
					SoundManager.instance.StopSfx(SoundManager.instance.audioNitro);
				}
			}
			if (InGameUI.instance.GUN_KEY != Constant.isGunOn)
			{
				InGameUI.instance.GUN_KEY = Constant.isGunOn;
				InGameUI.instance.ShootBtnUI();
				if (!Constant.isGunOn)
				{
					SoundManager.instance.StopSfx(SoundManager.instance.audioBulletFire);
				}
			}
		}

		public void AddNitro()
		{
			nitro = 1f;
			InGameUI.instance.NitroMeterUI(nitro);
		}

		/// <summary>
		/// Ends the run once: saves the best distance and the coins, and shows the result. A crash
		/// (true) also blows the car up and hides it.
		/// </summary>
		public void Death(bool isCrash)
		{
			if (Constant.FLAG_DEATH)
			{
				return;
			}
			Constant.FLAG_DEATH = true;
			Constant.isNitroOn = false;
			Constant.isGunOn = false;
			SyncButtons();

			UserRecord.SetDistance((int)Constant.DISTANCE);
			UserRecord.SetCoin(UserRecord.GetCoin() + Constant.COIN_COUNT);

			if (isCrash)
			{
				Explosion.instance.ExplodeEnemy(transform);
				gameObject.SetActive(false);
			}
			InGameUI.instance.ResultScreen(true);
		}

		public void CameraDetach()
		{
			foreach (GameObject tempObj in tempCam)
			{
				tempObj.transform.parent = null;
			}
		}

		/// <summary>
		/// true makes the first camera the live one, false the second; returns the live one.
		/// </summary>
		public GameObject GetCam(bool isFirst)
		{
			tempCam[0].SetActive(isFirst);
			tempCam[1].SetActive(!isFirst);
			return isFirst ? tempCam[0] : tempCam[1];
		}
	}
}
