/*
 * Handles the home screen buttons. Awake clears the settings and control panel flags, loads the
 * saved music volume into the slider and shows a badge when the next car can be bought. Each
 * button plays a tap sound first. It then loads a scene, opens or closes a panel together with its
 * Constant flag, or opens the store page or share sheet when Toast reports a connection. Other
 * buttons save a control or sound choice to UserRecord and ask HomeScrenAnimLogic.instance to
 * redraw the matching buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EndlessRunner
{
    public class HomeEvent : MonoBehaviour
    {
        public GameObject tempControl;
        public GameObject tempSetting;
        public GameObject tempNotiHolder;
        public GameObject tempNotiText;
        public GameObject sliderMusic;

        private void Awake()
        {
            Constant.FLAG_SETTING = false;
            Constant.FLAG_CONTROL = false;

            sliderMusic.GetComponent<Slider>().value = UserRecord.GetMusic();

            ShopCarNotification();
        }

        void ShopCarNotification()
        {
            bool isNotify = false;
            int tempSelectedCar = UserRecord.GetSelectedCar();

            // The badge needs three things: the selected index is below 8, so index + 1 stays at
            // most 8; the next car's lock record is 1; and the coins cover that car's entry in
            // Constant.carRate. With car 3 selected, car 4 is checked. Short-circuit evaluation
            // skips the carRate read when the index is 8 or more.
            if ((tempSelectedCar < 8) && (UserRecord.GetCarLock(tempSelectedCar + 1) == 1) && (UserRecord.GetCoin() >= Constant.carRate[tempSelectedCar + 1]))
            {
                isNotify = true;
            }

            if (isNotify == true)
            {
                tempNotiText.GetComponent<Text>().text = "1";
                tempNotiHolder.SetActive(true);
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// Builds an Android send intent with plain text, the subject from Constant.STR_SHARE and
        /// the store link as its body, then starts it from the current activity held by
        /// UnityPlayer.
        /// </summary>
        void ShareLogic()
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Constant.STR_SHARE);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.example.racer");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        public void BtnPlay()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            Application.LoadLevel("MainGame");
        }

        public void BtnShare()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            if (Toast.instance.IsConnection())
            {
                ShareLogic();
            }
            else
            {
                Toast.instance.ShowToastMsg("No Internet Connection.");
            }
        }

        public void BtnInfo()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            Constant.FLAG_CONTROL = true;
            tempControl.SetActive(true);
        }

        public void BtnRate()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            if (Toast.instance.IsConnection())
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racer");
            }
            else
            {
                Toast.instance.ShowToastMsg("No Internet Connection.");
            }
        }

        public void BtnShop()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            Application.LoadLevel("Shop");
        }

        public void BtnSetting()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            Constant.FLAG_SETTING = true;
            tempSetting.SetActive(true);
        }

        public void BtnSettingClose()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            Constant.FLAG_SETTING = false;
            tempSetting.SetActive(false);
        }

        public void BtnControlClose()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            Constant.FLAG_CONTROL = false;
            tempControl.SetActive(false);
        }

        public void BtnTap()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            // BtnTap stores control 0 and BtnTilt stores 1, the same values ControllUI reads; both
            // reset help to 0.
            UserRecord.SetControl(0);
            UserRecord.SetHelp(0);
            HomeScrenAnimLogic.instance.ControllUI();
        }

        public void BtnTilt()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);
            UserRecord.SetControl(1);
            UserRecord.SetHelp(0);
            HomeScrenAnimLogic.instance.ControllUI();
        }

        public void BtnSound()
        {
            SoundManager.instance.PlaySfx(SoundManager.instance.audioBtnTap);

            // Toggles the stored sound setting between 0 and 1; any value other than 0 becomes 0.
            if (UserRecord.GetSound() == 0)
            {
                UserRecord.SetSound(1);
            }
            else
            {
                UserRecord.SetSound(0);
            }
            HomeScrenAnimLogic.instance.SoundUI();
        }

        public void BtnMusicSlider(Slider sliderMusic)
        {
            // Awake clears FLAG_SETTING before writing the slider value, so a call made while that
            // value loads saves nothing. Only changes made while the settings panel is open, after
            // BtnSetting, reach UserRecord and the SoundManager.
            if (Constant.FLAG_SETTING)
            {
                UserRecord.SetMusic(sliderMusic.value);

                if (SoundManager.instance != null)
                {
                    SoundManager.instance.SetMusic();
                }
            }
        }
    }
}
