using UnityEngine;

namespace EndlessRunner
{
	public static class GameDirector
	{
		/// <summary>
		/// Clears the run state that InGameUI.InitData leaves, before a replay.
		/// </summary>
		public static void ResetGame()
		{
			Constant.isNitroOn = false;
			Constant.isGunOn = false;
			Constant.INPUT_STEER = 0f;
		}

		/// <summary>
		/// Plays the named effect as a trigger on the main camera's Animator.
		/// </summary>
		public static void DoEffects(string effect)
		{
			Camera.main.GetComponent<Animator>().SetTrigger(effect);
		}
	}
}
