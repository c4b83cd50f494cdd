/*
 * Runs the in-game HUD and screen flow for one race. Start resets the shared Constant fields and
 * chooses tilt or arrow steering icons. It then chains Invoke timers that hide those icons and
 * briefly show help icons. Each frame, Update turns the four UIController buttons or the
 * accelerometer into Constant.INPUT_STEER and the nitro and gun press flags. Other scripts use the
 * static instance to update meters, counters, knockdown rewards and health; health changes also
 * reschedule PowerSpawner's health and shield timers. The result, pause and rate screen buttons
 * play a tap sound, then pause, resume or change scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EndlessRunner{
	public class InGameUI : MonoBehaviour {

		/// <summary>
		/// Within this class, NITRO_KEY and GUN_KEY are only cleared in InitData and read by
		/// NitroBtnUI and ShootBtnUI to pick a button sprite, whereas the PRESS flags are rewritten
		/// every frame by Update.
		/// </summary>
		public bool NITRO_KEY = false;
		public bool GUN_KEY = false;


		public bool NITRO_PRESS = false;
		public bool GUN_PRESS = false;
		/// <summary>
		/// Assigned in Start rather than Awake, so other scripts can use it only after this
		/// component has started.
		/// </summary>
		public static InGameUI instance;

		public Image btnNitro;
		public Image btnShoot;
		public Sprite spritePress;
		public Sprite spriteRelease;

		public Transform tempNitroMeter;
		public Transform tempGunMeter;
		public Transform tempUserHealth;

		public Transform tempLeftBtn;
		public Transform tempRightBtn;
		public Transform tempNitroBtn;
		public Transform tempGunBtn;

		public Transform tempResultScreen;
		public Transform tempPauseScreen;
		public Transform tempKnockDownFive;
		public Transform tempKnockDownTen;
		public Transform tempRedBlink;
		public Transform tempRateScreen;
		public Transform tempUnLockCar;

		public GameObject[] tempCoin;
		/// <summary>
		/// In Start and the help methods, indices 2-3 are shown only in tilt mode, 4-5 are the
		/// mobile help icons and 6-7 the desktop help icons, so the array needs at least eight
		/// entries.
		/// </summary>
		public GameObject[] tempLRIcon; // 0-l_arrow, 1-r_arrow

		/// <summary>
		/// Only index 0 is used, by AddHealth, as a temporary effect attached to the player car.
		/// </summary>
		public GameObject[] preFab;

		//---- ingameUI texts-----

		public Text textScore;
		public Text textDistance;
		public Text textKnowDown;
		public Text[] resultText;

		/// <summary>
		/// Screen pixel coordinates near the top-left corner, derived in InitData; on a 1920x1080
		/// screen they are 96 and 972.
		/// </summary>
		public float TARGET_X_INGAME;
		public float TARGET_Y_INGAME;

		/// <summary>
		/// Counts every FloatDiamand call and is never reset, so modulo the pool size it walks
		/// round-robin through tempCoin.
		/// </summary>
		int index=0;
		bool arrowLRFlagHelp = true;

		UIController tapLeft;
		UIController tapRight;
		UIController tapNitro;
		UIController tapGun;

		void Start(){

			// Set before InitData so other scripts called during this scene can find the HUD.
			instance = this;
			InitData ();

			// The same control check appears in Update, so the icons shown here always match the
			// steering source used each frame.
			if ((UserRecord.GetControl () == 1) && Constant.MOBILE_FLAG) {
				//tilt
				tempLRIcon [0].SetActive (false);
				tempLRIcon [1].SetActive (false);

				tempLRIcon [2].SetActive (true);
				tempLRIcon [3].SetActive (true);

				tempLRIcon [4].SetActive (false);
				tempLRIcon [5].SetActive (false);

				tempLRIcon [6].SetActive (false);
				tempLRIcon [7].SetActive (false);

				// Timeline: tilt icons hide at 1 s, HelpShow runs at 2.2 s and any help icons
				// shown get their HIDE trigger at 3.2 s.
				Invoke ("TiltIconHide",1f); 

			} else {
				// steter
				tempLRIcon [0].SetActive (true);
				tempLRIcon [1].SetActive (true);

				tempLRIcon [2].SetActive (false);
				tempLRIcon [3].SetActive (false);

				tempLRIcon [4].SetActive (false);
				tempLRIcon [5].SetActive (false);

				tempLRIcon [6].SetActive (false);
				tempLRIcon [7].SetActive (false);

				Invoke ("ArrowIconHide",1f);
			}
			// Draws the freshly zeroed counters; ResultScreen(false) keeps the result panel hidden
			// but still fills its texts and may enable the unlock-car button.
			SetScore ();
			SetDistance ();
			ResultScreen (false);
		}

		void InitData(){

			// A run can be entered from the pause screen, where timeScale is 0, so it must be
			// restored here or the new run would start frozen.
			Time.timeScale = 1f;

			Constant.FLAG_DEATH = false;
			Constant.SIDE_DELAY = Constant.SIDE_FINAL;
			Constant.COIN = 0;
			Constant.COIN_COUNT = 0;

			Constant.COUNT_ENAMY = 0;
			Constant.COUNT_POWER = 0;

			Constant.DISTANCE = 0;
			// Base scroll speed depends on which car is selected.
			Constant.ScrollSpeed = Constant.carSpeed [UserRecord.GetSelectedCar()];

			Constant.KNOW_DOWN = 0;
			Constant.FLAG_INGAME_SHOP = false;
			Constant.PAUSE_FLAG = false;

			Constant.DELAY_KEY = 0f;

			Constant.FLAG_RATE = false;

			NITRO_KEY = false;
			GUN_KEY = false;

			NITRO_PRESS = false;
			GUN_PRESS = false;

			tempGunMeter.GetComponent<Image> ().fillAmount = 1;
			tempNitroMeter.GetComponent<Image> ().fillAmount = 1;
			tempUserHealth.GetComponent<Image> ().fillAmount = 1;
			tempUserHealth.GetComponent<Image> ().color = Color.green;

			TARGET_X_INGAME = Screen.width * 0.05f;
			TARGET_Y_INGAME = Screen.height * 0.9f;

			arrowLRFlagHelp = true;

			// Update reads input from these four components every frame, so each button transform
			// must carry a UIController.
			tapLeft = tempLeftBtn.GetComponent<UIController> ();
			tapRight = tempRightBtn.GetComponent<UIController> ();
			tapNitro = tempNitroBtn.GetComponent<UIController> ();
			tapGun = tempGunBtn.GetComponent<UIController> ();
			tempUnLockCar.gameObject.SetActive (false);
		}


		void TiltIconHide(){
			arrowLRFlagHelp = false;
			tempLRIcon [2].GetComponent<Animator> ().SetTrigger ("HIDE");
			tempLRIcon [3].GetComponent<Animator> ().SetTrigger ("HIDE");
			Invoke ("HelpShow",1.2f);
		}

		public void ArrowIconHide(){
			tempLRIcon [0].GetComponent<Animator> ().SetTrigger ("HIDE");
			tempLRIcon [1].GetComponent<Animator> ().SetTrigger ("HIDE");
			Invoke ("HelpShow",1.2f);
		}

		public void HelpShow(){

			if (Constant.MOBILE_FLAG) {
				// On mobile, the saved help flag limits the help icons to the first run; on
				// desktop they show every run.
				if (UserRecord.GetHelp () == 0) {
					UserRecord.SetHelp (1);
					tempLRIcon [4].SetActive (true);
					tempLRIcon [5].SetActive (true);
					Invoke ("HelpHide", 1f);
				}
			} else {
				tempLRIcon [6].SetActive (true);
				tempLRIcon [7].SetActive (true);
				Invoke ("HelpHide", 1f);
			}
		}

		public void HelpHide(){
			if (Constant.MOBILE_FLAG) {
				tempLRIcon [4].GetComponent<Animator> ().SetTrigger ("HIDE");
				tempLRIcon [5].GetComponent<Animator> ().SetTrigger ("HIDE");
			} else {
				tempLRIcon [6].GetComponent<Animator> ().SetTrigger ("HIDE");
				tempLRIcon [7].GetComponent<Animator> ().SetTrigger ("HIDE");
			}
		}


		void Update(){

			// Steering follows Start's choice: the accelerometer only in control mode 1 on mobile,
			// the arrow buttons everywhere else.
			if ((UserRecord.GetControl () == 1) && Constant.MOBILE_FLAG) {
				// Steering is always clamped to [-1, 1]. With buttons, right and left inputs of 1
				// each give 0, right alone gives 1.
				Constant.INPUT_STEER = Mathf.Clamp (Input.acceleration.x * Constant.TILT, -1f, 1f);
			} else
				Constant.INPUT_STEER = Mathf.Clamp (tapRight.input + -tapLeft.input, -1f, 1f);

			// Follows the button's live input, so the flag is true only while the nitro control is
			// held.
			if (tapNitro.input > 0) {
				NITRO_PRESS = true;
			}else
				NITRO_PRESS = false;

			if (tapGun.input > 0) {
				GUN_PRESS = true;
			}else
				GUN_PRESS = false;
		}


		public void NitroBtnUI(){

			if (NITRO_KEY) {
				btnNitro.sprite = spritePress;
			} else
				btnNitro.sprite = spriteRelease;

		}

		public void ShootBtnUI(){
			
			if (GUN_KEY) {
				btnShoot.sprite = spritePress;
			} else
				btnShoot.sprite = spriteRelease;
			
		}

	
		public void NitroMeterUI(float value)
		{
			tempNitroMeter.GetComponent<Image> ().fillAmount = value;
		}

		public void GunMeterUI(float value)
		{
			tempGunMeter.GetComponent<Image> ().fillAmount = value;
		}

		public void PlayerHealthMeter(float value){

			// The ratio of current to starting health. For example, 30 of 120 gives 0.25, which is
			// yellow and also crosses both the health and shield thresholds below.
			float tempHealth = value / Constant.tempPlayer.GetComponent<Enemy> ().GetIntialHealth ();

			tempUserHealth.GetComponent<Image> ().fillAmount = tempHealth;
			// Reads back the value the Image has clamped into 0..1, so the color bands below
			// always match.
			tempHealth = tempUserHealth.GetComponent<Image> ().fillAmount;

			if ((tempHealth <= 1) && (tempHealth >= 0.5f)) {
				tempUserHealth.GetComponent<Image> ().color = Color.green;
			} else if ((tempHealth < 0.5f) && (tempHealth >= 0.25f)) {
				tempUserHealth.GetComponent<Image> ().color = Color.yellow;
			} else if ((tempHealth < 0.25f) && (tempHealth >= 0)) {
				tempUserHealth.GetComponent<Image> ().color = Color.red;
			}

			// The isHealthFlag check makes this fire only when health crosses 0.3. Below it, the
			// health pickup is rescheduled for 5 s; back above it, for 15 s.
			if(tempHealth <= 0.3f){
				if (!PowerSpawner.instance.isHealthFlag) {
					PowerSpawner.instance.isHealthFlag = true;
					PowerSpawner.instance.DELAY_HEALTH = 5f;
					PowerSpawner.instance.StopHealth ();
					PowerSpawner.instance.Invoke ("InitHealth",PowerSpawner.instance.DELAY_HEALTH);
				}
			}else if((tempHealth > 0.3f)){
				if (PowerSpawner.instance.isHealthFlag) {
					PowerSpawner.instance.isHealthFlag = false;
					PowerSpawner.instance.DELAY_HEALTH = 15f;
					PowerSpawner.instance.StopHealth ();
					PowerSpawner.instance.Invoke ("InitHealth",PowerSpawner.instance.DELAY_HEALTH);
				}
			}

			// The same crossing pattern for shields at the 0.5 mark, with a 30 s delay below it
			// and 50 s above.
			if(tempHealth <= 0.5f){
				if(!PowerSpawner.instance.isShieldFlag){
					PowerSpawner.instance.isShieldFlag = true;
					PowerSpawner.instance.DELAY_SHIELD = 30f;
					PowerSpawner.instance.StopShield();
					PowerSpawner.instance.Invoke("InitShield",PowerSpawner.instance.DELAY_SHIELD);
				}
			}else if((tempHealth > 0.5f)){
				if(PowerSpawner.instance.isShieldFlag){
					PowerSpawner.instance.isShieldFlag = false;
					PowerSpawner.instance.DELAY_SHIELD = 50f;
					PowerSpawner.instance.StopShield();
					PowerSpawner.instance.Invoke("InitShield",PowerSpawner.instance.DELAY_SHIELD);
				}
			}
		}
			



		/// <summary>
		/// Left-pads the coin count to four digits: 42 becomes 0042, while five or more digits are
		/// shown unchanged.
		/// </summary>
		public void SetScore(){
		
			string score = "" + Constant.COIN;

			switch(score.Length){

			case 0 :
				score ="0000";
				break;
			case 1 :
				score ="000"+score;
				break;
			case 2 :
				score ="00"+score;
				break;
			case 3 :
				score ="0"+score;
				break;
			default:
				break;
			}
			textScore.text = score;
		}

		public void SetDistance(){

			// Distance is truncated before padding to five digits, so 123.9 is shown as 00123.
			string dist = "" + (int)Constant.DISTANCE;
			switch(dist.Length){

			case 0 :
				dist ="00000";
				break;
			case 1 :
				dist ="0000"+dist;
				break;
			case 2 :
				dist ="000"+dist;
				break;
			case 3 :
				dist ="00"+dist;
				break;
			case 4 :
				dist ="0"+dist;
				break;
			default:
				break;
			}
			textDistance.text = dist;
		}

		public void SetKnowDown(){

			// Same four-digit padding as SetScore, applied to the knockdown count.
			string score = "" + Constant.KNOW_DOWN;

			switch(score.Length){

			case 0 :
				score ="0000";
				break;
			case 1 :
				score ="000"+score;
				break;
			case 2 :
				score ="00"+score;
				break;
			case 3 :
				score ="0"+score;
				break;
			default:
				break;
			}
			textKnowDown.text = score;
		}


		/// <summary>
		/// Reuses a fixed pool of coin objects. With three objects, the fourth call moves slot 0
		/// again, even if its float is still running.
		/// </summary>
		public void FloatDiamand(Vector3 pos){

			int i = index % tempCoin.Length;
			tempCoin [i].transform.position = pos;
			tempCoin [i].SetActive (true);
			tempCoin [i].GetComponent<CoinFloat> ().SetReady (true);
			// The coroutine runs on this component, not on the coin object.
			StartCoroutine (tempCoin [i].GetComponent<CoinFloat> ().AddScore(1f));
			index++;
		}



		public void ResultScreen(bool flag){

			Constant.tempPlayer.transform.GetComponent<CarBlink>().StopBlink();

			tempResultScreen.gameObject.SetActive (flag);

			// Texts are filled even when flag is false, so they always hold the latest values.
			resultText [0].text = "" + (int)Constant.DISTANCE;
			resultText [1].text = "" + UserRecord.GetDistance ();
			resultText [2].text = "" + Constant.COIN_COUNT;
			resultText [3].text = "" + Constant.KNOW_DOWN;

			if (flag) {

				// When the counter is at or below 0, it is reset to 10 and then decremented to 9,
				// so the rate prompt appears again ten result screens later.
				if (Constant.RATE_COUNT <= 0) {

					Constant.RATE_COUNT = 10;
					Invoke ("ShowRateNow", 1f);
				}
				Constant.RATE_COUNT--;
			}

			BtnUnLockCarLogic ();
		}


		void BtnUnLockCarLogic(){

			int temp = UserRecord.GetSelectedCar();
			// The temp < 8 test keeps temp + 1 at most 8. The button appears only when the next
			// car's lock record is 1 and the saved coins reach its carRate; InitData hides it
			// again on each run.
			if (temp < 8 && (UserRecord.GetCarLock (temp + 1) == 1) && UserRecord.GetCoin () >= Constant.carRate [temp + 1]) {
				tempUnLockCar.gameObject.SetActive (true);
			}

		}

		void ShowRateNow(){

			Constant.FLAG_RATE = true;
			// Replaces the result screen, and the rate animation is triggered one second later.
			tempRateScreen.gameObject.SetActive (true);
			tempResultScreen.gameObject.SetActive (false);
			Invoke ("RateNowAnimation", 1f);
		}


		void RateNowAnimation(){
			tempRateScreen.GetChild (0).GetComponent<Animator> ().SetTrigger ("RATE");
		}


		public void PauseScreen(){

			Constant.PAUSE_FLAG = true;
			// timeScale 0 also stops Invoke timers and any motion scaled by deltaTime until
			// ResumeScreen restores 1.
			Time.timeScale = 0f;
			tempPauseScreen.gameObject.SetActive (true);
		}

		public void ResumeScreen(){
			Constant.PAUSE_FLAG = false;
			tempPauseScreen.gameObject.SetActive (false);
			Time.timeScale = 1f;
		}

		// knowdown.....
		public void ShowKnockDownFive(){

			// Hiding first, together with the hide scheduled later, lets a repeat knockdown show
			// the banner again; the earlier pending hide is cancelled so the new banner lasts 3 s.
			HideKnockDownFive ();
			CancelInvoke ("HideKnockDownFive");
			tempKnockDownFive.gameObject.SetActive (true);
			Constant.COIN += 5;
			Constant.COIN_COUNT += 5;
			SetScore ();
			Invoke ("HideKnockDownFive",3f );
		}

		void HideKnockDownFive(){
			tempKnockDownFive.gameObject.SetActive (false);
		}

		/// <summary>
		/// Same restart pattern as ShowKnockDownFive, with a 10-coin reward.
		/// </summary>
		public void ShowKnockDownTen(){
			
			HideKnockDownTen ();
			CancelInvoke ("HideKnockDownTen");
			tempKnockDownTen.gameObject.SetActive (true);
			Constant.COIN += 10;
			Constant.COIN_COUNT += 10;
			SetScore ();
			Invoke ("HideKnockDownTen",3f );
		}

		void HideKnockDownTen(){
			tempKnockDownTen.gameObject.SetActive (false);
		}




		public void AddHealth(){
		
			GameObject tempInstant = Instantiate(preFab[0],new Vector3(Constant.tempPlayer.transform.position.x,Constant.tempPlayer.transform.position.y +0.75f,Constant.tempPlayer.transform.position.z), Quaternion.identity);
			tempInstant.transform.parent = Constant.tempPlayer.transform;

			// Each pickup adds 10 health, capped at the starting value. For example, with a start
			// of 100, 95 becomes 100 and 45 becomes 55, which also stops the blink at half health.
			float tempHealth = Constant.tempPlayer.transform.GetComponent<Enemy> ().GetHealth () + 10f;

			if (tempHealth >= Constant.tempPlayer.GetComponent<Enemy> ().GetIntialHealth () / 2) {
				Constant.tempPlayer.transform.GetComponent<CarBlink> ().StopBlink ();
			}

			if (tempHealth >= Constant.tempPlayer.GetComponent<Enemy> ().GetIntialHealth ()) {
				tempHealth = Constant.tempPlayer.GetComponent<Enemy> ().GetIntialHealth ();
			}
			Constant.tempPlayer.transform.GetComponent<Enemy> ().SetHealth (tempHealth);
			PlayerHealthMeter (tempHealth);
			// The effect is parented to the car so it follows it, and it is removed after 5 s.
			Destroy (tempInstant, 5f);
		}

		public void RedBlinkLogic(bool flag){
			tempRedBlink.gameObject.SetActive (flag);
		}


		void OnApplicationPause(bool pause){
		
			// Pauses only a live, unpaused run, so leaving the app never opens the pause screen
			// over the result screen or pauses twice.
			if (pause && !Constant.FLAG_DEATH && !Constant.PAUSE_FLAG) {

				PauseScreen ();
			}

		}




		public void BtnReplay(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			// Time.timeScale is not restored here; InitData does that when the reloaded scene
			// starts.
			GameDirector.ResetGame ();
			Application.LoadLevel ("MainGame");
		}

		public void BtnPause(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			PauseScreen ();
		}

		public void BtnResume(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			ResumeScreen ();
		}

		public void BtnRate(){
			
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);

			// The store page is opened only when Toast reports a connection; otherwise a toast
			// message is shown.
			if (Toast.instance.IsConnection ()) {

				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");

			} else {
				Toast.instance.ShowToastMsg ("No Internet Connection.");
			}
		}

		public void BtnRateNow(){

			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			// The flag is cleared even when there is no connection and the scene does not change.
			Constant.FLAG_RATE = false;
			if (Toast.instance.IsConnection ()) {

				if (Constant.MOBILE_FLAG) {
					Application.LoadLevel ("Home");
				} else
					Application.LoadLevel ("Home_PC");
				Time.timeScale = 1f;
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");

			} else {
				Toast.instance.ShowToastMsg ("No Internet Connection.");
			}
		}

		public void BtnRateLater(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			Constant.FLAG_RATE = false;

			if (Constant.MOBILE_FLAG) {
				Application.LoadLevel ("Home");
			} else
				Application.LoadLevel ("Home_PC");

			Time.timeScale = 1f;
		}

		public void BtnHome(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			if (Constant.MOBILE_FLAG) {
				Application.LoadLevel ("Home");
			} else
				Application.LoadLevel ("Home_PC");
			Time.timeScale = 1f;
		}

		public void BtnReStart(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			GameDirector.ResetGame ();
			Application.LoadLevel ("MainGame");
		}

		public void BtnUnLockCar(){
			SoundManager.instance.PlaySfx (SoundManager.instance.audioBtnTap);
			// Set just before the scene change; InitData clears it again when the next run starts.
			Constant.FLAG_INGAME_SHOP = true;
			Application.LoadLevel ("Shop");
		}

	}
}
