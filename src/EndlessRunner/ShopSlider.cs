/*
 * Runs the car shop: a row of cars spaced 5.5 units apart on x that slides one slot at a time,
 * with the centred car shown full size and opaque and the rest shrunk and faded. Start fills each
 * car's CarInfo from Constant and UserRecord, lays the row out around the car to be centred and
 * applies that look. Update turns mouse or touch input into raycasts on the buy, select and play
 * buttons; a press is remembered in btnName and acted on only when released over a button of the
 * same car. SwipeDetector calls SlideLeft and SlideRight, which share a timed input lock.
 */
using UnityEngine;
using System.Collections;

namespace EndlessRunner
{

	public class ShopSlider : MonoBehaviour
	{

		public static ShopSlider instance;
		
		/// <summary>
		/// Cars in row order; index i is also the index into Constant's name, rate and health
		/// arrays and into the UserRecord lock slots.
		/// </summary>
		public GameObject[] tempCar;
		public GameObject[] tempArrow;
		public GameObject[] tempCoin;
		/// <summary>
		/// Button sprites in pairs per button kind: tempBtn[2 * BTN_SELECT] is the normal sprite
		/// and the next entry the pressed one.
		/// </summary>
		public Sprite[] tempBtn;
		public Sprite spriteNoCoin;
		public Transform coinPos;
		public Transform tempPopup;

		/// <summary>
		/// One less than the index of the centred car, so it runs from MIN_INDEX -1 (car 0 centred)
		/// to MAX_INDEX 7 (car 8 centred).
		/// </summary>
		private int CRT_INDEX = 0;
		private int COIN_KEY = 0;
		/// <summary>
		/// Button kind of the last raycast hit: 0 buy, 1 select, 2 play. It picks both the action
		/// and the sprite pair.
		/// </summary>
		private int BTN_SELECT = 0;
		private int MIN_INDEX = -1;
		private int MAX_INDEX = 7;

		/// <summary>
		/// Slide lock: false from the start of a slide until ResetInput runs just after the tween
		/// time.
		/// </summary>
		private bool INPUT;
		private bool isDrag;
		/// <summary>
		/// Set the first time InitCarData shows the buy button on a locked car. Only Start clears
		/// it, so later rebuilds never show that button from there.
		/// </summary>
		private bool FIRST_TIME_LOCK;
		
		private float TIME = 0.6f;
		private float SCALE = 0.75f;
		private float ALPHA_MIN = 0.4f;
		private float ALPHA_MAX = 1f;

		/// <summary>
		/// Name of the parent of the pressed button; empty means no press is pending.
		/// </summary>
		private string btnName = string.Empty;
		private Transform tempSelectedBtn;
		
		public float TARGET_X_INSHOP;
		public float TARGET_Y_INSHOP;


		/// <summary>
		/// Resets press and popup state and sets the default iTween easing for calls that pass
		/// none. It then builds car data before positioning the row and applying the focus look,
		/// and both of those go by GetMainIndex.
		/// </summary>
		private void Start ()
		{
			instance=this;
			INPUT = true;
			FIRST_TIME_LOCK = false;
			BTN_SELECT = 0;
			btnName = string.Empty;
			tempSelectedBtn = null;
			TARGET_X_INSHOP = Screen.width * .5f;
			TARGET_Y_INSHOP = Screen.height * .5f;
			Constant.FLAG_NO_COIN = false;
			iTween.Defaults.easeType = iTween.EaseType.easeOutCubic;
			InitCarData ();
			SetIntialPos ();
			BlurCar ();
		}

		/// <summary>
		/// Index of the car to centre: the saved selection, shifted one higher while
		/// Constant.FLAG_INGAME_SHOP is set. SelectCar and BuyCar clear that flag.
		/// </summary>
		private int GetMainIndex ()
		{
			int index = 0;
			if (Constant.FLAG_INGAME_SHOP) {
				index = UserRecord.GetSelectedCar () + 1;
			} else {
				index = UserRecord.GetSelectedCar ();
			}
			return index;
		}

		/// <summary>
		/// Places car i at x = 5.5 * (i - key), so the car at GetMainIndex sits at x 0, and sets
		/// CRT_INDEX to key - 1. For key 2 the row starts at -11: car 0 at -11, car 1 at -5.5, car
		/// 2 at 0, and CRT_INDEX becomes 1.
		/// </summary>
		private void SetIntialPos ()
		{
			int key = GetMainIndex ();
			
			// For a key outside 0 to 8 no case matches: this default centres car 1, and CRT_INDEX
			// keeps its current value.
			float intialValue = -5.5f;
			switch (key) {
			case 0:
				intialValue = 0f;
				CRT_INDEX = -1;
				break;
			case 1:
				intialValue = -5.5f;
				CRT_INDEX = 0;
				break;
			case 2:
				intialValue = -11f;
				CRT_INDEX = 1;
				break;
			case 3:
				intialValue = -16.5f;
				CRT_INDEX = 2;
				break;
			case 4:
				intialValue = -22f;
				CRT_INDEX = 3;
				break;
			case 5:
				intialValue = -27.5f;
				CRT_INDEX = 4;
				break;
			case 6:
				intialValue = -33f;
				CRT_INDEX = 5;
				break;
			case 7:
				intialValue = -38.5f;
				CRT_INDEX = 6;
				break;
			case 8:
				intialValue = -44f;
				CRT_INDEX = 7;
				break;
			}

			for (int i=0; i<tempCar.Length; i++) {
				tempCar[i].transform.position = new Vector3 (intialValue, 0f, 0f);
				intialValue += 5.5f;
			}
			ArrowLogic ();
		}

		/// <summary>
		/// True only when no button press is pending. SwipeDetector checks it so that a drag
		/// started on a button does not also slide the row.
		/// </summary>
		public bool ReadyToSilde ()
		{
			bool isReady = true;
			if (btnName.Equals (string.Empty)) {
				isReady = true;
			} else {
				isReady = false;
			}
			return isReady;
		}

		/// <summary>
		/// At an end only that side's arrow is hidden and the other keeps its earlier state; both
		/// reappear once CRT_INDEX leaves the ends.
		/// </summary>
		private void ArrowLogic ()
		{
			if (CRT_INDEX <= MIN_INDEX) {
				tempArrow [0].SetActive (false);
			} else if (CRT_INDEX >= MAX_INDEX) {
				tempArrow [1].SetActive (false);
			} else {
				tempArrow [0].SetActive (true);
				tempArrow [1].SetActive (true);
			}
		}

		/// <summary>
		/// Applies the focus look at once (time 0): the centred car gets scale 1 and ALPHA_MAX, all
		/// others SCALE and ALPHA_MIN, matching where the slide tweens end.
		/// </summary>
		private void BlurCar ()
		{
			for (int i=0; i<tempCar.Length; i++) {
				
				if (i == GetMainIndex ()) {
					iTween.FadeTo (tempCar [i], iTween.Hash ("alpha", ALPHA_MAX, "time", 0));
					iTween.ScaleTo (tempCar [i], new Vector3 (1f, 1f, 1f), 0f);
				} else {
					iTween.FadeTo (tempCar [i], iTween.Hash ("alpha", ALPHA_MIN, "time", 0));
					iTween.ScaleTo (tempCar [i], new Vector3 (SCALE, SCALE, SCALE), 0f);
				}
			}
		}

		/// <summary>
		/// Rebuilds every car's labels and buttons from saved state. A lock of 0, which BuyCar
		/// writes after a purchase, means owned: the owned car at GetMainIndex gets title 2, stars
		/// and the play button, and other owned cars get title 3. FIRST records that the previous
		/// car was owned, so only a locked car right after an owned one gets title 1 and the buy
		/// flag; other locked cars get title 0. With locks 0,0,1,1, car 2 gets title 1 and car 3
		/// gets title 0.
		/// </summary>
		private void InitCarData ()
		{
			bool FIRST = false;
			for (int i=0; i<tempCar.Length; i++) {
				
				tempCar [i].GetComponent<CarInfo> ().SetCarName (Constant.carName [i]);
				tempCar [i].GetComponent<CarInfo> ().SetCarRate (Constant.carRate [i].ToString ());
				tempCar [i].GetComponent<CarInfo> ().SetCarHealth (Constant.carHealth [i]);
				
				if (UserRecord.GetCarLock (i) == 0) {
					FIRST = true;
					tempCar [i].GetComponent<CarInfo> ().BuyOption (false);
					tempCar [i].GetComponent<CarInfo> ().PriceOption (false);
					tempCar [i].GetComponent<CarInfo> ().SetIsUnLock (false);
					if (i == GetMainIndex ()) {
						tempCar [i].GetComponent<StarLogic> ().StarStart ();
						tempCar [i].GetComponent<CarInfo> ().SetCarTitle (2);
						tempCar [i].GetComponent<CarInfo> ().SelectOption (false);
						tempCar [i].GetComponent<CarInfo> ().PlayOption (true);
					} else {
						tempCar [i].GetComponent<StarLogic> ().StarStop ();
						tempCar [i].GetComponent<CarInfo> ().SetCarTitle (3);
						tempCar [i].GetComponent<CarInfo> ().SelectOption (false);
						tempCar [i].GetComponent<CarInfo> ().PlayOption (false);
					}
				} else {
					if (FIRST) {
						FIRST = false;
						tempCar [i].GetComponent<CarInfo> ().SetCarTitle (1);
						// Only the first rebuild can show the buy button here, and only when this
						// car is the one to centre.
						if (FIRST_TIME_LOCK == false && i == GetMainIndex()) {
							FIRST_TIME_LOCK = true;
							tempCar [i].GetComponent<CarInfo> ().BuyOption (true);
						}else{
							tempCar [i].GetComponent<CarInfo> ().BuyOption (false);
						}
						tempCar [i].GetComponent<CarInfo> ().SetIsUnLock (true);
						tempCar [i].GetComponent<CarInfo> ().SelectOption (false);
					} else {
						tempCar [i].GetComponent<CarInfo> ().SetCarTitle (0);
						tempCar [i].GetComponent<CarInfo> ().BuyOption (false);
						tempCar [i].GetComponent<CarInfo> ().SetIsUnLock (false);
						tempCar [i].GetComponent<CarInfo> ().SelectOption (false);
					}
					tempCar [i].GetComponent<CarInfo> ().PlayOption (false);
				}
				CoinHolderLogic (tempCar [i].GetComponent<CarInfo> ());
			}
		}

		/// <summary>
		/// Price above the balance gets the no-coin sprite. An equal balance is enough, matching
		/// the &gt;= test in BuyCar.
		/// </summary>
		private void CoinHolderLogic (CarInfo tempInfo)
		{
			if (tempInfo.GetCarRate () > UserRecord.GetCoin ()) {
				tempInfo.BuyNoCoin (spriteNoCoin);
			}
		}

		/// <summary>
		/// Input stops while the no-coin popup is up; the mouse path also stops while
		/// Constant.EXIT_FLAG is set.
		/// </summary>
		private void Update ()
		{
			if (Constant.MOBILE_FLAG) {
				if (!Constant.FLAG_NO_COIN) {
					Mobile ();
				}
			} else {
				if (!Constant.FLAG_NO_COIN) {
					if(!Constant.EXIT_FLAG){
						KeyBoard ();
					}
				}
			}
		}

		/// <summary>
		/// The press frame and every held frame raycast as a press; the release frame raycasts as a
		/// release that may trigger the button.
		/// </summary>
		private void KeyBoard ()
		{
			Vector3 MOUSE_POS = Input.mousePosition;
			
			if (Input.GetMouseButtonDown (0)) {
				isDrag = true;
				RayCastLogic (MOUSE_POS, true);
			} else if (Input.GetMouseButtonUp (0)) {
				isDrag = false;
				RayCastLogic (MOUSE_POS, false);
			} else if (isDrag) {
				RayCastLogic (MOUSE_POS, true);
			}
		}

		/// <summary>
		/// Only the first touch counts: Began and Moved act as a press, Ended as a release, and
		/// Stationary or Canceled frames do nothing.
		/// </summary>
		private void Mobile ()
		{
			if (Input.touchCount > 0) {
				Vector3 MOUSE_POS = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0f);
				
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					RayCastLogic (MOUSE_POS, true);
				} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					RayCastLogic (MOUSE_POS, true);
				} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					RayCastLogic (MOUSE_POS, false);
				}
			}
		}

		/// <summary>
		/// The hit's name sets BTN_SELECT, and any other name leaves it unchanged. With nothing
		/// pending, any hit starts a press: tap sound, remember the button and its parent, show the
		/// pressed sprite. A release whose hit has the same parent runs the action for BTN_SELECT
		/// and clears the state. A release over another car keeps the press pending, and a ray that
		/// hits nothing restores the sprite and clears btnName.
		/// </summary>
		private void RayCastLogic (Vector3 pos, bool flag)
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (pos);

			if (Physics.Raycast (ray, out hit, 100f)) {
				if(hit.transform.name.Equals("PlayBtn"))
				{
					BTN_SELECT = 2;
				}else if (hit.transform.name.Equals("SelectBtn")) {
					BTN_SELECT = 1;
				}else if (hit.transform.name.Equals("BuyBtn")) {
					BTN_SELECT = 0;
				}

				if (btnName.Equals (string.Empty)) {
					SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
					tempSelectedBtn = hit.transform;
					btnName = tempSelectedBtn.parent.name;
					SpriteLogic (true);
				} else if (!flag && btnName != string.Empty && btnName.Equals (hit.transform.parent.name)) {
					switch (BTN_SELECT) {
					case 0:
						BuyCar (hit.transform.parent);
						break;
					case 1:
						SelectCar (hit.transform.parent);
						break;
					case 2:
						PlayGame ();
						break;
					}
					SpriteLogic (false);
					btnName = string.Empty;
					tempSelectedBtn = null;
					BTN_SELECT = 0;
				}
			} else {
				if(tempSelectedBtn != null) SpriteLogic (false);
				btnName = string.Empty;
			}
		}

		/// <summary>
		/// Swaps the remembered button's sprite; for select (1), pressed is tempBtn[3] and normal
		/// is tempBtn[2]. tempSelectedBtn must be set before this is called.
		/// </summary>
		private void SpriteLogic (bool flag)
		{
			switch (BTN_SELECT) {
			case 0:
				if (flag) {
					tempSelectedBtn.GetComponent<SpriteRenderer> ().sprite = tempBtn [1];
				} else {
					tempSelectedBtn.GetComponent<SpriteRenderer> ().sprite = tempBtn [0];
				}
				break;
			case 1:
				if (flag) {
					tempSelectedBtn.GetComponent<SpriteRenderer> ().sprite = tempBtn [3];
				} else {
					tempSelectedBtn.GetComponent<SpriteRenderer> ().sprite = tempBtn [2];
				}
				break;
			case 2:
				if (flag) {
					tempSelectedBtn.GetComponent<SpriteRenderer> ().sprite = tempBtn [5];
				} else {
					tempSelectedBtn.GetComponent<SpriteRenderer> ().sprite = tempBtn [4];
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Moves every car 5.5 right, bringing the next lower car to x 0, and lowers CRT_INDEX.
		/// Past MIN_INDEX it still locks input and refreshes the arrows. The 0.65 s lock outlasts
		/// the 0.6 s tween, so the next slide reads settled positions.
		/// </summary>
		public void SlideLeft ()
		{
			if (INPUT) {
				INPUT = false;
				Invoke ("ResetInput", TIME + 0.05f);

				if (CRT_INDEX > MIN_INDEX) {
					CRT_INDEX--;

					for (int i=0; i<tempCar.Length; i++) {
						float xPos = tempCar [i].transform.position.x + 5.5f;
						iTween.MoveTo (tempCar [i], new Vector3 (xPos, 0f, 0f), TIME);

						// Cars stay on the 5.5 grid, which is exact in binary floating point, so
						// this exact test picks the car landing in the centre. Its buttons appear
						// after the tween, while every other car loses its buttons at once.
						if (xPos == 0f) {
							iTween.ScaleTo (tempCar [i], new Vector3 (1f, 1f, 1f), TIME);
							iTween.FadeTo (tempCar [i], iTween.Hash ("alpha", ALPHA_MAX, "time", TIME));
							tempCar [i].GetComponent<StarLogic> ().StarStart ();
							StartCoroutine (ButtonOption (tempCar [i], true, TIME));
						} else {
							iTween.ScaleTo (tempCar [i], new Vector3 (SCALE, SCALE, SCALE), TIME);
							iTween.FadeTo (tempCar [i], iTween.Hash ("alpha", ALPHA_MIN, "time", TIME));
							tempCar [i].GetComponent<StarLogic> ().StarStop ();
							StartCoroutine (ButtonOption (tempCar [i], false, 0f));
						}
					}

				}
				ArrowLogic ();
			}
		}

			/// <summary>
			/// Mirror of SlideLeft: cars move 5.5 left, CRT_INDEX rises up to MAX_INDEX, and the
			/// lock lasts 0.7 s.
			/// </summary>
			public void SlideRight ()
			{
				if (INPUT) {
					INPUT = false;
					Invoke ("ResetInput", TIME + 0.1f);

					if (CRT_INDEX < MAX_INDEX) {
						
						CRT_INDEX++;

						for (int i=0; i<tempCar.Length; i++) {
							float xPos = tempCar [i].transform.position.x - 5.5f;
							iTween.MoveTo (tempCar [i], new Vector3 (xPos, 0f, 0f), TIME);

							if (xPos == 0f) {
								iTween.ScaleTo (tempCar [i], new Vector3 (1f, 1f, 1f), TIME);
								iTween.FadeTo (tempCar [i], iTween.Hash ("alpha", ALPHA_MAX, "time", TIME));
								tempCar [i].GetComponent<StarLogic> ().StarStart ();
								StartCoroutine (ButtonOption (tempCar [i], true, TIME));
							} else {
								iTween.ScaleTo (tempCar [i], new Vector3 (SCALE, SCALE, SCALE), TIME);
								iTween.FadeTo (tempCar [i], iTween.Hash ("alpha", ALPHA_MIN, "time", TIME));
								tempCar [i].GetComponent<StarLogic> ().StarStop ();
								StartCoroutine (ButtonOption (tempCar [i], false, 0f));
							}
						}

					}
					ArrowLogic ();
				}
			}

			/// <summary>
			/// After the delay, shows or hides the one button matching the car's state: 1 buy, 3
			/// select, 2 play, and any other state changes nothing. Buy appears only when showing
			/// and the car carries the flag InitCarData sets.
			/// </summary>
			private IEnumerator ButtonOption (GameObject temp, bool flag, float delay)
			{
				yield return new WaitForSeconds (delay);
				switch (temp.GetComponent<CarInfo> ().GetState ()) {
			case 1:
				if (flag && temp.GetComponent<CarInfo> ().GetIsUnLock ()) {
					temp.GetComponent<CarInfo> ().BuyOption (flag);
				} else {
					temp.GetComponent<CarInfo> ().BuyOption (false);
				}
					break;
			case 3:
					temp.GetComponent<CarInfo> ().SelectOption (flag);
					break;
			case 2:
					temp.GetComponent<CarInfo> ().PlayOption (flag);
					break;
				}
			}

			private void ResetInput ()
			{
				INPUT = true;
			}

			/// <summary>
			/// The car index is read from the parent name after its first three characters (a name
			/// like Car4 gives 4), so int.Parse throws unless the rest is a number.
			/// FLAG_INGAME_SHOP is cleared before the rebuild so GetMainIndex returns the new
			/// selection unshifted. The row itself does not move.
			/// </summary>
			private void SelectCar (Transform tempCar)
			{
				int key = int.Parse (tempCar.name.Substring (3));
				UserRecord.SetSelectedCar (key);
				Constant.FLAG_INGAME_SHOP = false;
				InitCarData ();
				SetCarStatus ();
			}

			private void PlayGame ()
			{
				btnName = string.Empty;
				Constant.FLAG_INGAME_SHOP = false;
				Application.LoadLevel ("MainGame");
			}

			/// <summary>
			/// With enough coins, starts the coin animation, deducts the price, refreshes the shown
			/// total, then unlocks, selects and rebuilds. Otherwise FLAG_NO_COIN halts input here
			/// and in SwipeDetector while the popup shows for 4 s.
			/// </summary>
			private void BuyCar (Transform tempCar)
			{
				CarInfo tempInfo = tempCar.GetComponent<CarInfo> ();
				if (UserRecord.GetCoin () >= tempInfo.GetCarRate ()) {
					COIN_KEY = 0;
					CoinAnimation ();
					UserRecord.SetCoin (UserRecord.GetCoin () - tempInfo.GetCarRate ());
					ShopEvent.instance.SetTotalCoin ();
					int key = int.Parse(tempCar.name.Substring(3));  
					UserRecord.SetCarLock (key, 0);
					UserRecord.SetSelectedCar (key);
					Constant.FLAG_INGAME_SHOP = false;
					InitCarData ();
					SetCarStatus ();
				} else {
					Constant.FLAG_NO_COIN = true;
					tempPopup.gameObject.SetActive (true);
					Invoke ("PopupRemove", 4f);
				}
			}

			private void PopupRemove ()
			{
				Constant.FLAG_NO_COIN = false;
				tempPopup.gameObject.SetActive (false);
			}

			/// <summary>
			/// Shows one coin at coinPos's screen position and reinvokes itself every 0.1 s until
			/// COIN_KEY reaches 9, so tempCoin needs at least nine entries.
			/// </summary>
			private void CoinAnimation ()
			{
				if (COIN_KEY < 9) {
					SoundManager.instance.PlaySfx(SoundManager.instance.audioCoin);
					Vector3 tempPos = RectTransformUtility.WorldToScreenPoint (Camera.main, coinPos.position);

					tempCoin [COIN_KEY].transform.position = tempPos;
					tempCoin [COIN_KEY].SetActive (true);
					tempCoin [COIN_KEY].GetComponent<CoinFloat> ().SetReady (true);
					StartCoroutine (tempCoin [COIN_KEY].GetComponent<CoinFloat> ().StopCoin (1f));
				
					COIN_KEY++;
					Invoke ("CoinAnimation", 0.1f);
				}
			}

			/// <summary>
			/// Re-applies titles to owned cars from the saved selection, not GetMainIndex: 2 for
			/// the selected car and 3 for the rest, with select hidden.
			/// </summary>
			private void SetCarStatus ()
			{
				for (int i=0; i<tempCar.Length; i++) {
					if (UserRecord.GetCarLock (i) == 0) {
						if (UserRecord.GetSelectedCar () == i) {
							tempCar [i].GetComponent<CarInfo> ().SetCarTitle (2);
							tempCar [i].GetComponent<CarInfo> ().SelectOption (false);
						} else {
							tempCar [i].GetComponent<CarInfo> ().SetCarTitle (3);
							tempCar [i].GetComponent<CarInfo> ().SelectOption (false);
						}
					}
				}
			}
		

	}

}
