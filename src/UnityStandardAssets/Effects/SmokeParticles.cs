/*
 * Plays one randomly chosen extinguish clip on start; Random.Range excludes its upper bound, so
 * the array must be non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
        public AudioClip[] extinguishSounds;

        private void Start()
        {
            GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
            GetComponent<AudioSource>().Play();
        }
    }
}
