/*
 * Spawns the explosion prefab at a given position and removes it after three seconds; instance is
 * assigned in Start, so it is null before this component's first frame.
 */
using UnityEngine;

namespace EndlessRunner
{
    public class Explosion : MonoBehaviour
    {
        public static Explosion instance;

        public GameObject explosionPrefab;

        void Start()
        {
            instance = this;
        }

        void Update()
        {

        }

        public void ExplodeEnemy(Transform temp)
        {
            GameObject obj = Instantiate(explosionPrefab, temp.position, Quaternion.identity);
            Destroy(obj, 3f);
        }
    }
}
