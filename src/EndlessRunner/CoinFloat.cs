/*
 * Once set ready, moves a coin a share of its remaining distance toward a target each frame, and a
 * coroutine hides it after a delay. The share is Time.deltaTime times 5, capped at 1: at 1/60 s
 * the coin covers 1/12 of the gap per frame. The shop target comes from ShopSlider and any other
 * scene's from InGameUI. AddScore also adds one to COIN and COIN_COUNT and refreshes the score.
 */
using UnityEngine;
using System.Collections;

namespace EndlessRunner
{
	/// <summary>
	/// A coin popup that flies toward the score: InGameUI's target in the race, ShopSlider's in the
	/// shop.
	/// </summary>
	public class CoinFloat : MonoBehaviour
	{
		private float SPEED = 5f;
		private bool isReady;

		public void SetReady(bool flag)
		{
			isReady = flag;
		}

		void Update()
		{
			if (!isReady)
			{
				return;
			}
			Vector3 tempTarget;
			if (Application.loadedLevelName.Equals("Shop"))
			{
				tempTarget = new Vector3(ShopSlider.instance.TARGET_X_INSHOP, ShopSlider.instance.TARGET_Y_INSHOP, 0f);
			}
			else
			{
				tempTarget = new Vector3(InGameUI.instance.TARGET_X_INGAME, InGameUI.instance.TARGET_Y_INGAME, 0f);
			}
			transform.position = transform.position + (tempTarget - transform.position) * Mathf.Clamp(Time.deltaTime * SPEED, 0f, 1f);
		}

		public IEnumerator AddScore(float time)
		{
			yield return new WaitForSeconds(time);
			SetReady(false);
			gameObject.SetActive(false);
			Constant.COIN += 1;
			Constant.COIN_COUNT += 1;
			InGameUI.instance.SetScore();
		}

		public IEnumerator StopCoin(float time)
		{
			yield return new WaitForSeconds(time);
			SetReady(false);
			gameObject.SetActive(false);
		}
	}
}
