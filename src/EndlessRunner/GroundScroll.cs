/*
 * Scrolls the ground texture every frame by lowering its vertical offset at Constant.ScrollSpeed,
 * or ScrollNitroSpeed while nitro is on, divided by m_scrollDivider.
 */
using UnityEngine;

namespace EndlessRunner
{
    [AddComponentMenu("CUSTOM / Ground Scroll")]
    [RequireComponent(typeof(Renderer))]
    public class GroundScroll : Singleton<GroundScroll>
    {
        [SerializeField]
        private float m_scrollDivider;
        private Renderer m_renderer;
        private float m_offset;

        void Start()
        {
            m_renderer = GetComponent<Renderer>();
        }

        void Update()
        {
            if (Constant.isNitroOn)
            {
                // For example, speed 10 and divider 20 move the offset by 0.5 per second; the
                // divider must be non-zero.
                m_offset -= (Time.deltaTime * (Constant.ScrollNitroSpeed / m_scrollDivider));
            }
            else
            {
                m_offset -= (Time.deltaTime * (Constant.ScrollSpeed / m_scrollDivider));
            }
            // Reading material gives this renderer its own material instance, so other objects
            // sharing the material do not scroll.
            m_renderer.material.mainTextureOffset = new Vector3(0, m_offset, 0);
        }
    }
}
