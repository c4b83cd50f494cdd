/*
 * Shows a message panel that hides two seconds after the latest message, since each call cancels
 * the pending hide, and reports whether the internet is reachable at all.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EndlessRunner
{
	public class Toast : MonoBehaviour
	{
		public static Toast instance;

		public GameObject tempPanel;
		public Text tempText;

		private float TIME = 2f;

		void Awake()
		{
			instance = this;
		}

		public bool IsConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public void ShowToastMsg(string msg)
		{
			tempText.text = msg;
			tempPanel.SetActive(true);
			CancelInvoke("HideToast");
			Invoke("HideToast", TIME);
		}

		void HideToast()
		{
			tempPanel.SetActive(false);
		}
	}
}
