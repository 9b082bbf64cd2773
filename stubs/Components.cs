// Stand-in for the Unity engine (UnityEngine): camera, physics, particles, sound and light, plain.
// Nothing is drawn, simulated or heard; each keeps the state that it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float nearClipPlane = 0.3f;

        /// <summary>The first camera of an active object.</summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class Sprite : Object
    {
    }

    public class GUITexture : Behaviour
    {
    }

    public enum ForceMode
    {
        Force,
        Impulse,
    }

    /// <summary>Keeps each force and torque given; bodies are not moved.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public readonly List<Vector3> forces = new List<Vector3>();
        public readonly List<Vector3> torques = new List<Vector3>();

        public void AddForce(Vector3 force)
        {
            forces.Add(force);
        }

        public void AddTorque(Vector3 torque)
        {
            torques.Add(torque);
        }

        /// <summary>
        /// Pushes away from the centre, taken upwardsModifier lower, falling off to 0 at the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = (float)System.Math.Sqrt(away.sqrMagnitude);
            if (distance > explosionRadius)
                return;
            float strength = explosionForce * (1 - distance / explosionRadius);
            AddForce(distance > 0 ? away * (strength / distance) : Vector3.up * strength);
        }
    }

    /// <summary>A unit box at the transform's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        internal virtual Vector3 Size
        {
            get { return new Vector3(1, 1, 1); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Size
        {
            get { return size; }
        }
    }

    public class Collision
    {
    }

    public static class Physics
    {
        /// <summary>The colliders of active objects whose position lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => (c.transform.position - position).sqrMagnitude <= radius * radius).ToArray();
        }
    }

    public class HingeJoint : Component
    {
        public float breakForce = float.PositiveInfinity;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public float startSpeed = 5;
        public float startLifetime = 5;
        public bool enableEmission = true;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Clear()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class WaitForFixedUpdate
    {
    }
}
