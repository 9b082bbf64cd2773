using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1f;

        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales half as much as size and speed: a multiplier of 3 gives
                // Lerp(3,1,0.5) = 2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clear and replay so the scaled start values apply from the first particle.
                system.Clear();
                system.Play();
            }
        }
    }
}
