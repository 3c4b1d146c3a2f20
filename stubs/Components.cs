// Stand-in for the engine: the built-in components, kept as records. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// The last trigger set.
        /// </summary>
        public string trigger { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetTrigger(string name) => trigger = name;

        public void ResetTrigger(string name)
        {
            if (trigger == name)
            {
                trigger = null;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// The names of the clips played, in order, until the host clears it.
        /// </summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        private float end = -1;

        public bool isPlaying => Time.unscaledTime < end;

        public void Play()
        {
            end = Time.unscaledTime + clip.length;
            played.Add(clip.name);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// A body of mass 1 with no gravity and no rotation.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class ParticleSystem : Component
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        private readonly ContactPoint contact;

        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contact.point = point;
        }

        public ContactPoint GetContact(int index) => contact;
    }
}
