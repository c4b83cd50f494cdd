/*
 * Starts a blink on the first InitBlink and ignores repeat calls: the renderer toggles every 0.2 s
 * and InGameUI's red overlay is on. StopBlink cancels it, leaves the renderer shown and turns the
 * overlay off.
 */
using UnityEngine;

namespace EndlessRunner
{
	/// <summary>
	/// Blinks the car's body under InGameUI's red overlay until StopBlink.
	/// </summary>
	public class CarBlink : MonoBehaviour
	{
		private float TIME = 0.2f;
		private bool isBlink;

		public void InitBlink()
		{
			if (isBlink)
			{
				return;
			}
			isBlink = true;
			InGameUI.instance.RedBlinkLogic(true);
			InvokeRepeating("Blink", 0f, TIME);
		}

		void Blink()
		{
			GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
		}

		public void StopBlink()
		{
			isBlink = false;
			CancelInvoke("Blink");
			GetComponent<Renderer>().enabled = true;
			InGameUI.instance.RedBlinkLogic(false);
		}
	}
}
