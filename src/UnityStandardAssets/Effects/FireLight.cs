/*
 * Flickers a fire light with Perlin noise, smoothly changing its intensity and a small position
 * jitter each frame until Extinguish turns the light off for good.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;

        private void Start()
        {
            // A random offset into the noise field makes separate lights flicker out of step.
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }

        private void Update()
        {
            if (m_Burning)
            {
                // make a pseudorandom value from perlinnoise by using a large static offset and multiply
                m_Light.intensity = 2*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1.0f + (Time.time*1));

                // offset the light position:
                var newPosition = new Vector3(
                    Mathf.PerlinNoise(m_Rnd + (Time.time*2), m_Rnd + 1.0f + (Time.time*2)) - 0.5f,
                    Mathf.PerlinNoise(m_Rnd + 2 + (Time.time*2), m_Rnd + 3 + (Time.time*2)) - 0.5f,
                    Mathf.PerlinNoise(m_Rnd + 4 + (Time.time*2), m_Rnd + 5 + (Time.time*2)) - 0.5f);

                // Jitters about ±0.5 per axis around a point one unit above the parent.
                transform.localPosition = Vector3.up + (newPosition*1);
            }
        }

        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
