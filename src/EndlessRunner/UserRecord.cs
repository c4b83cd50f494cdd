/*
 * Stores settings and progress in PlayerPrefs through static getters and setters. Awake seeds
 * default values the first time it runs, when the DB_NAME flag is missing. It also records whether
 * the platform is mobile and stops the screen from sleeping. Car lock values use one key per car,
 * made by appending the car index to CAR_LOCK. The static methods work without an instance. Until
 * Awake has seeded the values, though, a getter returns PlayerPrefs' own default, such as 0 for
 * music instead of 0.3.
 */
using UnityEngine;

namespace EndlessRunner
{
	public class UserRecord : MonoBehaviour 
	{
		/* PlayerPrefs key identifier */
		private const string DB_NAME = "POLY_DRIVE16";
		private const string KEY_MUSIC = "MUSIC";
		private const string KEY_SOUND = "SOUND";
		private const string KEY_SFX = "SFX";
		private const string KEY_COIN = "COIN";
		private const string KEY_DISTANCE = "DISTANCE";
		private const string KEY_CONTROL = "TILT";
		private const string KEY_HELP = "HELP";
		private const string CAR_LOCK = "CARS";
		private const string CAR_SELECTED = "CAR_SELECTED";

		void Awake()
		{
			Constant.MOBILE_FLAG = Application.isMobilePlatform;

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// PlayerPrefs.GetInt returns 0 for a missing key. Seeding therefore runs on the first
			// launch, or after the stored prefs are cleared.
			if(PlayerPrefs.GetInt(DB_NAME) == 0)
			{
				PlayerPrefs.SetInt(DB_NAME, 1);
				PlayerPrefs.SetFloat(KEY_MUSIC, 0.3f);
				PlayerPrefs.SetInt(KEY_SOUND, 0);
				PlayerPrefs.SetInt(KEY_SFX, 0);
				PlayerPrefs.SetInt(KEY_COIN, 0);
				PlayerPrefs.SetInt(KEY_DISTANCE, 0);
				PlayerPrefs.SetInt(KEY_CONTROL, 1);
				PlayerPrefs.SetInt(KEY_HELP, 0);
				PlayerPrefs.SetInt(CAR_SELECTED, 0);

				string tempKey = string.Empty;
				// Every car key from 0 to 8 is set to 1, then car 0 is set back to 0, so only car
				// 0 starts with a different value.
				for(int i = 0; i < 9; i++)
				{
					tempKey = CAR_LOCK + i;
					PlayerPrefs.SetInt(tempKey, 1);
				}

				tempKey = CAR_LOCK + 0;
				PlayerPrefs.SetInt(tempKey, 0);
			}
		}

		public static void SetSelectedCar(int value)
		{
			PlayerPrefs.SetInt(CAR_SELECTED, value);
		}
		
		public static int GetSelectedCar()
		{
			return PlayerPrefs.GetInt(CAR_SELECTED);
		}

		public static void SetCarLock(int key, int value)
		{
			// For example, key 3 gives "CARS3".
			string tempKey = CAR_LOCK + key;
			PlayerPrefs.SetInt(tempKey, value);
		}

		public static int GetCarLock(int key)
		{
			string tempKey = CAR_LOCK + key;
			return PlayerPrefs.GetInt(tempKey);
		} 

		public static void SetHelp(int value)
		{
			PlayerPrefs.SetInt(KEY_HELP, value);
		}

		public static int GetHelp()
		{
			return PlayerPrefs.GetInt(KEY_HELP);
		}

		////////// SFX

		public static void SetSFX(int value)
		{
			PlayerPrefs.SetInt(KEY_SFX, value);
		}

		public static int GetSFX()
		{
			return PlayerPrefs.GetInt(KEY_SFX);
		}

		/////// Music

		public static void SetMusic(float value)
		{
			PlayerPrefs.SetFloat(KEY_MUSIC, value);
		}

		public static float GetMusic()
		{
			return PlayerPrefs.GetFloat(KEY_MUSIC);
		}

		//////// Sound

		public static void SetSound(int value)
		{
			PlayerPrefs.SetInt(KEY_SOUND, value);
		}
		
		public static int GetSound()
		{
			return PlayerPrefs.GetInt(KEY_SOUND);
		}


		//////// Coin

		public static void SetCoin(int value)
		{
			PlayerPrefs.SetInt(KEY_COIN, value);
		}
	
		public static int GetCoin()
		{
			return PlayerPrefs.GetInt(KEY_COIN);
		}

		//////// Distance

		public static void SetDistance(int value)
		{
			// Keeps only the best distance. If 500 is stored, 300 is ignored and 800 replaces it.
			if(value > PlayerPrefs.GetInt(KEY_DISTANCE))
			{
				PlayerPrefs.SetInt(KEY_DISTANCE, value);
			}
		}

		public static int GetDistance()
		{
			return PlayerPrefs.GetInt(KEY_DISTANCE);
		}

		//////// Control

		public static void SetControl(int value)
		{
			PlayerPrefs.SetInt(KEY_CONTROL, value);
		}

		public static int GetControl()
		{
			return PlayerPrefs.GetInt(KEY_CONTROL);
		}

	}
}
