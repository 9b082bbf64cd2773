/*
 * Collects child particle systems at Start so that Extinguish can stop their emission; particles
 * already emitted live out their lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        public float multiplier = 1f;
        private ParticleSystem[] m_Systems;

        private void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }

        public void Extinguish()
        {
            foreach (var system in m_Systems)
            {
                system.enableEmission = false;
            }
        }
    }
}
