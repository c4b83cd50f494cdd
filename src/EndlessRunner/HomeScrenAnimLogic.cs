/*
 * Drives the home screen intro and the look of the control and sound buttons. Awake publishes the
 * instance that HomeEvent calls. On the first visit it plays the logo animation and shows the
 * button group after one second; on later visits it skips the logo animation and shows the buttons
 * after 0.1 s. It then syncs the buttons and music slider with UserRecord.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EndlessRunner
{
    public class HomeScrenAnimLogic : MonoBehaviour
    {
        public static HomeScrenAnimLogic instance;

        public GameObject tempLogo;
        public GameObject tempBtnGroup;
        public GameObject tempMusicSlider;

        public Sprite[] tempControllSprite;
        public Sprite[] tempSoundSprite;

        public Button btnTilt;
        public Button btnTap;
        public Button btnSound;

        private void Awake()
        {
            instance = this;

            if (Constant.HOME_SCREEN_FRIST_TIME)
            {
                ShowLogoWithAnim();
                Invoke("BtnGroupWithAnim", 1f);
            }
            else
            {
                ShowLogoWithOutAnim();
                Invoke("BtnGroupWithAnim", 0.1f);
            }

            ControllUI();
            SoundUI();
            MusicUI();
        }

        void ShowLogoWithAnim()
        {
            // Clearing the static flag here makes every later load of this screen, while the app
            // runs, take the quick path.
            Constant.HOME_SCREEN_FRIST_TIME = false;
            tempLogo.GetComponent<Animator>().SetTrigger("LOGO_YES");
        }

        void ShowLogoWithOutAnim()
        {
            tempLogo.GetComponent<Animator>().SetTrigger("LOGO_NO");
        }

        void BtnGroupWithAnim()
        {
            tempBtnGroup.GetComponent<Animator>().SetTrigger("SHOW_BTN");
        }

        public void ControllUI()
        {
            // Control 1, stored by BtnTilt, shows sprites 0 and 3 and disables the tilt button, so
            // only the other mode can be picked. Otherwise sprites 1 and 2 are used and tap is
            // disabled. The array needs at least four sprites.
            if (UserRecord.GetControl() == 1)
            {
                btnTilt.GetComponent<Image>().sprite = tempControllSprite[0];
                btnTap.GetComponent<Image>().sprite = tempControllSprite[3];

                btnTap.enabled = true;
                btnTilt.enabled = false;
            }
            else
            {
                btnTilt.GetComponent<Image>().sprite = tempControllSprite[1];
                btnTap.GetComponent<Image>().sprite = tempControllSprite[2];

                btnTap.enabled = false;
                btnTilt.enabled = true;
            }
        }

        public void SoundUI()
        {
            // Sound 0 shows sprite 0 and any other value sprite 1, so the array needs at least two
            // entries.
            if (UserRecord.GetSound() == 0)
            {
                btnSound.GetComponent<Image>().sprite = tempSoundSprite[0];
            }
            else
            {
                btnSound.GetComponent<Image>().sprite = tempSoundSprite[1];
            }
        }

        public void MusicUI()
        {
            tempMusicSlider.GetComponent<Slider>().value = UserRecord.GetMusic();
        }

        void Update()
        {

        }
    }
}
