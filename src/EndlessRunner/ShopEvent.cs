/*
 * Runs the shop screen. On desktop it fits the background, camera and light to the screen shape,
 * then it shows the coin total and handles the back and slide buttons.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EndlessRunner{
	public class ShopEvent : MonoBehaviour {
	
		public static ShopEvent	instance;
		public GameObject tempTotalCoin;
		public GameObject tempCamera, tempBg, tempLight;
	
		void	Awake () {
			if(!Constant.MOBILE_FLAG){
				ManageAspectRatio();
			}
		}
	
		void	Start () {	
			// instance is assigned in Start, so it is only available after this component's Start
			// has run.
			instance = this;
			SetTotalCoin();
		}

		void	ManageAspectRatio(){
			float lx = Screen.width;
			float ly = Screen.height;
			// For example, 1024×768 gives 1.333 and 1280×1024 gives 1.25, and both take the larger
			// layout. 1920×1080 gives 1.78 and keeps the default.
			float sr = lx/ly;
			if((sr<1.4f && sr>1.3f) || (sr<1.26f && sr>1.24f)){	// IPAD
				tempBg.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
				tempCamera.GetComponent<Camera>().orthographicSize = 6;
				tempLight.transform.position = new Vector3(0,4.05f,-0.5f);
			}else{
				tempBg.transform.localScale = new Vector3(1f,1f,1f);
				tempCamera.GetComponent<Camera>().orthographicSize = 5;
				tempLight.transform.position = new Vector3(0,3.05f,-0.5f);
			}
		}
	
		// Update is called once per frame
		void	Update () {
	
		}

		public	void	SetTotalCoin(){
			string tempString = UserRecord.GetCoin().ToString();
			// Pads to four digits, so 42 becomes 0042. Five or more digits are left as they are.
			switch(tempString.Length){
			case 0:
				tempString = "0000";
				break;
			case 1:
				tempString = "000" + tempString;
				break;
			case 2:
				tempString = "00" + tempString;
				break;
			case 3:
				tempString = "0" + tempString;
				break;
			}
			tempTotalCoin.GetComponent<Text>().text = tempString;
		}
	
		public	void BtnBack(){
			SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
			// Cleared before loading the home scene that matches MOBILE_FLAG.
			Constant.FLAG_INGAME_SHOP = false;
			if(Constant.MOBILE_FLAG){
				Application.LoadLevel("Home");
			}else{
				Application.LoadLevel("Home_PC");
			}
		}
	
		public	void BtnLeft(){
			SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
			ShopSlider.instance.SlideLeft();
		}
		
		public	void BtnRight(){
			SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
			ShopSlider.instance.SlideRight();
		}
	}
}
