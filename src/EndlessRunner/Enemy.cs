/*
 * Tracks hit points for the player car and for enemies, lowering them on each hit and sending the
 * new value either to the object's world-space HealthBar or, for the player, to the in-game health
 * meter. At 0.001 or below, the player path hands off to PlayerController for death, while the
 * enemy path counts a knockdown, shows a popup and deactivates the object. Both paths spawn an
 * explosion and play the blast sound.
 */
using UnityEngine;

namespace EndlessRunner
{
    public class Enemy : MonoBehaviour
    {
        public Transform healthBar;

        public bool isPlayer;
        public bool isShield;
        public bool isInvisible;

        private float Health = 100f;
        private float intialHealth = 100f;

        private void Awake()
        {
            if (isPlayer)
            {
                // Player health scales the selected car's table value by 100, so a value of 2
                // gives 200, and later damage is measured against that.
                Health = Constant.carHealth[UserRecord.GetSelectedCar()] * 100;
                intialHealth = Health;
            }
            else
            {
                Health = 100;
                intialHealth = 100;
            }

            if (healthBar != null)
                healthBar.GetComponent<HealthBar>().SetValue(Health);
        }

        public void DamagEnemy(float hitCount)
        {
            if (isShield)
            {
                return;
            }
            Health = Health - hitCount;
            if (!transform.GetComponent<Enemy>().isPlayer)
            {
                healthBar.GetComponent<HealthBar>().SetValue(Health);
            }
            else
            {
                // Blinking starts at a quarter of the starting health: with 200 it begins once
                // health is 50 or less, and it restarts on every later hit.
                if (Health <= (intialHealth / 4f))
                {
                    transform.GetComponent<CarBlink>().InitBlink();
                }
                InGameUI.instance.PlayerHealthMeter(Health);
            }

            if (Health <= 0.001f)
            {
                if (transform.GetComponent<Enemy>().isPlayer)
                {
                    PlayerController.instance.CameraDetach();
                    transform.GetComponent<PlayerController>().Death(false);
                }
                else
                {
                    //USE TO CHECK KNOW DOWNS

                    Constant.KNOW_DOWN += 1;
                    InGameUI.instance.SetKnowDown();

                    transform.gameObject.SetActive(false);

                    // StartsWith also matches names such as "Obstacle_10", which then get the ten
                    // popup too.
                    if (!transform.name.StartsWith("Obstacle_1"))
                    {
                        InGameUI.instance.ShowKnockDownFive();
                    }
                    else
                    {
                        InGameUI.instance.ShowKnockDownTen();
                    }
                }

                Explosion.instance.ExplodeEnemy(transform);
                transform.gameObject.SetActive(false);
                SoundManager.instance.PlaySfx(SoundManager.instance.audioCarBlast);
            }
        }

        public float GetIntialHealth()
        {
            return intialHealth;
        }

        public void ResetHealth()
        {
            Health = intialHealth;
            healthBar.GetComponent<HealthBar>().Reset();
        }

        public float GetHealth()
        {
            return Health;
        }

        public void SetHealth(float value)
        {
            // Sets the value without refreshing any bar or meter.
            Health = value;
        }
    }
}
