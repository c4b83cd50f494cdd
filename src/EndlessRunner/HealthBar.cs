/*
 * Shows a health value as the x-scale of the second child, using health divided by maxHealth and
 * clamped to 0–1, and turns the bar toward the main camera each physics step.
 */
using UnityEngine;

namespace EndlessRunner
{
    public class HealthBar : MonoBehaviour
    {
        private const float minValue = 0f;
        private const float maxValue = 1f;

        float value;

        public float maxHealth = 100f;

        // Start is called before the first frame update
        void Start()
        {

        }

        public void Reset()
        {
            maxHealth = 100f;
            this.transform.GetChild(1).localScale = new Vector3(1, 1, 1);
        }

        public void SetValue(float _value)
        {
            // With maxHealth 100, health 30 gives 0.3, 150 gives 1 and -10 gives 0.
            _value = _value / maxHealth;

            value = _value;

            if (value < minValue)
            {
                value = minValue;
            }
            else if (value > maxValue)
            {
                value = maxValue;
            }

            this.transform.GetChild(1).localScale = new Vector3(value, 1f, 1f);
        }

        private void FixedUpdate()
        {
            transform.LookAt(Camera.main.transform);
        }
    }
}
