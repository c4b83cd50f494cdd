/*
 * Handles one on-screen button, which is the fire button when isShoot is set and the nitro button
 * otherwise. Pointer down and up set the press state here and raise the matching flag on InGameUI.
 * Each frame, input ramps toward 1 while pressed and back toward 0 when released. Start stores the
 * player car and its gun in Constant for use elsewhere.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace EndlessRunner
{
	public class UIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		float fireRate = 4f;
		float fireCountdown;

		bool isPressing;
		float sensitivity = 3f;

		public float input;
		public bool isShoot;

		// Use this for initialization
		void Start () 
		{
			Constant.tempPlayer = GameObject.Find("Player_Car");
			// The gun is taken as the first child of the car's first child.
			Constant.tempPlayerGun = Constant.tempPlayer.transform.GetChild(0).GetChild(0).gameObject;

		}
		
		// Update is called once per frame
		void Update () 
		{
			// Only the fire button's controller fires, so each volley is one bullet.
			if(Constant.isGunOn == true && isShoot)
			{
				if(fireCountdown <= 0f)
				{
					Constant.tempPlayerGun.GetComponent<Gun>().Shoot();
					
					// At fireRate 4, shots are 0.25 s apart.
					fireCountdown = 1f/fireRate;
				}
			}

			// This runs every frame, so the countdown goes negative while idle and the first press
			// fires at once.
			fireCountdown -= Time.deltaTime;

			if(isPressing)
			{
				// At sensitivity 3, input goes from 0 to 1 in about a third of a second.
				input += Time.deltaTime * sensitivity;
			}

			else
			{
				input -= Time.deltaTime * sensitivity;
			}

			if(input < 0f)
			{
				input = 0f;
			}

			else if(input > 1f)
			{
				input = 1f;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			isPressing = true;

			if(isShoot)
				InGameUI.instance.GUN_PRESS = true;
			else
				InGameUI.instance.NITRO_PRESS = true;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			isPressing = false;

			if(isShoot)
				InGameUI.instance.GUN_PRESS = false;
			else
				InGameUI.instance.NITRO_PRESS = false;
		}
	}
}
