/*
 * Reads keyboard input on non-mobile builds. A single persistent instance checks P, R and Escape
 * each frame and, based on the loaded scene and shared Constant flags, pauses, resumes, restarts,
 * replays or toggles the quit popup. Constant.DELAY_KEY works as a debounce: opening a state sets
 * it to 1, and most keys wait until it counts down to zero.
 */
using UnityEngine;

namespace EndlessRunner
{
	public class PcControl : MonoBehaviour
	{
		//Keyboard Control...............................................

		public static PcControl instance;

		public GameObject tempQuit;

		void Start ()
		{
			// A second instance destroys its own GameObject, so one copy persists across scene
			// loads.
			if (instance != null && instance != this)
			{
				Destroy (this.gameObject);
			}
			else
			{
				instance = this;
				DontDestroyOnLoad (this.transform.gameObject);
			}
		}

		private void Update ()
		{

			if (Constant.MOBILE_FLAG == false)
			{
				KeyBoardLogic ();
				if (Constant.PAUSE_FLAG || Constant.FLAG_DEATH || Constant.EXIT_FLAG)
				{
					// The countdown is per frame, not per second: starting from 1, it takes about
					// 25 frames to reach zero at any frame rate or timeScale.
					if (Constant.DELAY_KEY >= 0)
						Constant.DELAY_KEY -= 0.04f;
				}
			}

		}

		private void ExitPopupOn ()
		{
			Constant.DELAY_KEY = 1f;
			Constant.EXIT_FLAG = true;
			tempQuit.SetActive (true);
			// In gameplay the popup replaces whatever is showing. Time is frozen only if the game
			// is running; otherwise the pause or result screen is hidden.
			if (Application.loadedLevelName.Equals ("MainGame"))
			{
				if (!Constant.PAUSE_FLAG && !Constant.FLAG_DEATH)
				{
					Time.timeScale = 0;
				}
				else if (Constant.PAUSE_FLAG)
				{
					InGameUI.instance.tempPauseScreen.gameObject.SetActive (false);
				}
				else if (Constant.FLAG_DEATH)
				{
					InGameUI.instance.tempResultScreen.gameObject.SetActive (false);
				}
			}
		}

		private void ExitPopupOff ()
		{
			Constant.DELAY_KEY = 0f;
			Constant.EXIT_FLAG = false;
			tempQuit.SetActive (false);
			if (Application.loadedLevelName.Equals ("MainGame"))
			{
				// Closing the popup in gameplay restores time and loads the home scene, rather
				// than returning to the hidden screen.
				Time.timeScale = 1;
				Application.LoadLevel ("Home_PC");
			}
		}

		private void keyBoardExit ()
		{
		}

		private void KeyBoardLogic ()
		{

			//pause screen
			if (Input.GetKeyDown (KeyCode.P) && Application.loadedLevelName.Equals ("MainGame") && !Constant.FLAG_DEATH)
			{
				if (!Constant.PAUSE_FLAG)
				{
					SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
					Constant.DELAY_KEY = 1f;
					InGameUI.instance.PauseScreen ();
				}
				else if (Constant.DELAY_KEY <= 0 && Constant.PAUSE_FLAG)
				{
					Constant.DELAY_KEY = 0f;
					SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
					InGameUI.instance.ResumeScreen ();
				}
			}

			//replay key
			if (Input.GetKeyDown (KeyCode.R) && Application.loadedLevelName.Equals ("MainGame") && Constant.FLAG_DEATH && Constant.DELAY_KEY <= 0 && !Constant.EXIT_FLAG && !Constant.FLAG_RATE)
			{
				// Replay after death is blocked while the exit popup or FLAG_RATE is active.
				SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
				InGameUI.instance.BtnReplay ();
			}

			//restart
			if (Input.GetKeyDown (KeyCode.R) && Application.loadedLevelName.Equals ("MainGame") && Constant.PAUSE_FLAG && Constant.DELAY_KEY <= 0 && !Constant.EXIT_FLAG)
			{
				SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
				InGameUI.instance.BtnReStart ();
			}

			//exit at home
			if (Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName.Equals ("Home_PC") && Constant.DELAY_KEY <= 0 && !Constant.FLAG_SETTING && !Constant.FLAG_CONTROL)
			{
				SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
				// The first press opens the popup, and a press after the countdown closes it.
				if (!Constant.EXIT_FLAG)
				{
					ExitPopupOn ();
				}
				else
				{
					ExitPopupOff ();
				}
			}

			//exit at gameplay
			if (Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName.Equals ("MainGame") && Constant.DELAY_KEY <= 0 && !Constant.FLAG_RATE)
			{
				SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);

				if (!Constant.EXIT_FLAG)
				{
					ExitPopupOn ();
				}
				else
				{
					ExitPopupOff ();
				}
			}

			//exit at shop
			if (Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName.Equals ("Shop") && Constant.DELAY_KEY <= 0 && !Constant.FLAG_NO_COIN)
			{
				SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
				if (!Constant.EXIT_FLAG)
				{
					ExitPopupOn ();
				}
				else
				{
					ExitPopupOff ();
				}
			}
		}

		//Exit popup...........................

		public void BtnYes ()
		{
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			Application.Quit ();
		}

		public void BtnNo ()
		{
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			// In gameplay, declining goes through ExitPopupOff, so it also loads Home_PC.
			ExitPopupOff ();
		}
	}
}
