/*
 * Fires bullets for either the player or an enemy car. An enemy gun polls every half second for an
 * object named "Player_Car" and arms itself, with its particle effect on, whenever that object is
 * found. Update then fires every 0.5 s while the gun is armed. The player gun fires only when
 * something outside calls Shoot. Each bullet is named by side, gets its collider switched on after
 * a short delay and is destroyed after five seconds.
 */
using UnityEngine;
using System.Collections;

namespace EndlessRunner
{
    public class Gun : MonoBehaviour
    {
        public GameObject bulletPlayer;
        public GameObject bulletEnemy;
        public GameObject particle;

        public Transform firePoint;
        public Transform car;

        public bool isPlayer;

        private GameObject bulletGO;
        private GameObject target;
        private float speed = 40f;
        private bool readyToShoot;
        private float fireRate = 2f;
        private float fireCountdown;
        // Start is called before the first frame update
        void Start()
        {
            if (!isPlayer)
            {
                InvokeRepeating("UpdateTarget", 0.5f, 0.5f);
            }
        }

        void UpdateTarget()
        {
            GameObject target = GameObject.Find("Player_Car");
            if (target != null)
            {
                float shortestDistance = 1f;
                float distanceToTarget = Vector3.Distance(car.position, target.transform.position);
                if (distanceToTarget < shortestDistance)
                {
                    shortestDistance = distanceToTarget;
                }
                if (target != null && shortestDistance <= 1f)
                {
                    readyToShoot = true;
                    particle.SetActive(true);

                }
                else
                {
                    readyToShoot = false;
                    particle.SetActive(false);
                }
            }
            else
            {
                readyToShoot = false;
                particle.SetActive(false);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (!isPlayer)
            {
                if (fireCountdown <= 0f && readyToShoot == true)
                {
                    Shoot();
                    // With fireRate 2 the countdown resets to 0.5 s. It keeps falling below zero
                    // while the gun is unarmed, so the first shot after arming fires on the next
                    // frame.
                    fireCountdown = 1f / fireRate;
                }
                fireCountdown -= Time.deltaTime;
            }
        }

        public void Shoot()
        {
            if (isPlayer)
                bulletGO = Instantiate(bulletPlayer, firePoint.position, car.rotation);
            else
                bulletGO = Instantiate(bulletEnemy, firePoint.position, car.rotation);

            if (isPlayer)
            {
                bulletGO.GetComponent<Rigidbody>().velocity = bulletGO.transform.forward * speed;
                bulletGO.name = "PLAYER_BULLET";
                SoundManager.instance.PlaySfxGun();
            }
            else
            {
                // Enemy bullets travel backward along the car's facing at twice the player speed,
                // 80 units per second against 40.
                bulletGO.GetComponent<Rigidbody>().velocity = -bulletGO.transform.forward * speed * 2;
                bulletGO.name = "AI_BULLET";
            }

            // The BoxCollider of this shot's bullet is enabled 0.1 s later.
            StartCoroutine(ActiveBullet(bulletGO));

            Destroy(bulletGO, 5f);

        }

        IEnumerator ActiveBullet(GameObject bullet)
        {
            yield return new WaitForSeconds(0.1f);
            // The null check covers a bullet destroyed in the meantime.
            if (bullet != null)
                bullet.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
