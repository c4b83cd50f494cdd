using UnityEngine;

namespace EndlessRunner
{
	/// <summary>
	/// The car tables and the state that the scripts share across a run and across scenes.
	/// </summary>
	public static class Constant
	{
		// Car tables, indexed by car 0..8. carHealth times 100 is the car's health; carSpeed is the
		// road's scroll speed with that car.
		public static string[] carName = { "ROOKIE", "CRUISER", "ROADSTER", "FALCON", "VIPER", "THUNDER", "PHANTOM", "TITAN", "BLAZE" };
		public static int[] carRate = { 0, 100, 250, 500, 1000, 1500, 2500, 4000, 6000 };
		public static float[] carHealth = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f, 2.2f, 2.4f, 2.6f };
		public static float[] carSpeed = { 20f, 22f, 24f, 26f, 28f, 30f, 32f, 34f, 36f };

		public static int COIN;
		public static int COIN_COUNT;
		public static int KNOW_DOWN;
		public static int COUNT_ENAMY;
		public static int COUNT_POWER;
		// The rate prompt comes on the tenth result, then on every tenth after it.
		public static int RATE_COUNT = 9;
		public static int THEME_INDEX;

		public static float DISTANCE;
		public static float ScrollSpeed = 20f;
		// Faster than any car's speed.
		public static float ScrollNitroSpeed = 50f;
		public static float SIDE_DELAY = 2f;
		public static float SIDE_FINAL = 2f;
		public static float DELAY_KEY;
		public static float INPUT_STEER;
		// Tilt sensitivity: an accelerometer x of 0.5 steers fully.
		public static float TILT = 2f;

		public static bool isNitroOn;
		public static bool isGunOn;
		public static bool SpawnAtPlayerDirection;
		public static bool FLAG_DEATH;
		public static bool PAUSE_FLAG;
		public static bool FLAG_RATE;
		public static bool FLAG_SETTING;
		public static bool FLAG_CONTROL;
		public static bool FLAG_INGAME_SHOP;
		public static bool FLAG_NO_COIN;
		public static bool EXIT_FLAG;
		public static bool MOBILE_FLAG;
		public static bool HOME_SCREEN_FRIST_TIME = true;

		public static string STR_SHARE = "Race with me in this endless car runner!";

		public static GameObject tempPlayer;
		public static GameObject tempPlayerGun;
		public static PlayerController Player;
	}
}
