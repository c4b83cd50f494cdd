/*
 * Helpers for component lookup and collision tests: GetOrAddComponent returns the existing
 * component of type T or adds one, and the other checks compare the hit object's name exactly
 * ("Ground", "Exit", "Water") or, for the player, its tag.
 */
using UnityEngine;

namespace EndlessRunner
{
    public static class Extensions
    {
        public static T GetOrAddComponent<T>(this Component component) where T : Component
        {
            T temp = component.GetComponent<T>();
            if (temp == null)
            {
                temp = component.gameObject.AddComponent<T>();
            }
            return temp;
        }

        public static bool IsGround(this Collision collision)
        {
            return collision.gameObject.name == "Ground";
        }

        public static bool IsPlayer(this Collision collision)
        {
            return collision.gameObject.CompareTag("Player");
        }

        public static bool IsExit(this Collider collider)
        {
            return collider.name == "Exit";
        }

        public static bool IsWater(this Collider collider)
        {
            return collider.name == "Water";
        }
    }
}
