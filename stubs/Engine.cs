// Stand-in for the engine: the frame loop, box physics and scene loads that a host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The builders of the scenes by name; LoadScene runs one on an empty scene.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>
        /// The scene's objects in the order they were made, which is the update order.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static string scene;
        internal static string pending;
        internal static bool loading;
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// An object kept out of the scene, to be cloned by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Load(string name)
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            scene = name;
            pending = null;
            loading = true;
            scenes[name]();
            loading = false;
            SyncAll();
        }

        /// <summary>
        /// One frame of step seconds with these keys held: a pending scene load, input, time, physics,
        /// Start and Update, then the Invokes and Destroys that have come due.
        /// </summary>
        public static void Step(float step, IEnumerable<KeyCode> held)
        {
            if (pending != null)
            {
                Load(pending);
            }
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            Time.unscaledDeltaTime = step;
            Time.unscaledTime += step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.deltaTime > 0)
            {
                // Physics runs here once per frame on scaled deltaTime, unlike Unity, which steps
                // it separately in fixed steps of fixedDeltaTime alongside FixedUpdate.
                Physics();
            }
            foreach (Component c in Live().Where(c => !c.started))
            {
                c.started = true;
                // Awake is never called in this stub, unlike Unity, which runs it on each
                // component before OnEnable and Start.
                c.Call("Start");
            }
            foreach (Component c in Live().Where(c => c.started))
            {
                if (c.live)
                {
                    c.Call("Update");
                }
            }
            Predicate<(MonoBehaviour target, string method, float due)> dueInvoke = i => i.due <= Time.time;
            var calls = invokes.FindAll(dueInvoke);
            invokes.RemoveAll(dueInvoke);
            foreach (var i in calls.Where(i => !i.target.gameObject.destroyed))
            {
                i.target.Call(i.method);
            }
            foreach (var d in destroys.FindAll(d => d.due <= Time.time))
            {
                destroys.Remove(d);
                if (d.obj is Component c)
                {
                    // Destroyed components and objects are dropped without OnDisable or OnDestroy,
                    // unlike Unity, which calls both.
                    c.gameObject.components.Remove(c);
                    continue;
                }
                foreach (GameObject o in objects.FindAll(o => IsWithin(o.transform, (GameObject)d.obj)))
                {
                    o.destroyed = true;
                    objects.Remove(o);
                }
            }
        }

        private static List<Component> Live() => objects.SelectMany(o => o.components).Where(c => c.live).ToList();

        private static bool IsWithin(Transform t, GameObject root) => t != null && (t.gameObject == root || IsWithin(t.parent, root));

        /// <summary>
        /// Runs OnEnable or OnDisable on each component whose object has been switched on or off.
        /// </summary>
        internal static void SyncAll()
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c.live != o.activeInHierarchy)
                    {
                        c.live = !c.live;
                        c.Call(c.live ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        /// <summary>
        /// Moves bodies by their velocity, then sends OnCollisionEnter, or OnTriggerEnter where either is a
        /// trigger, to both objects of each pair of boxes that began to overlap, where one has a body.
        /// </summary>
        private static void Physics()
        {
            List<GameObject> active = objects.FindAll(o => o.activeInHierarchy);
            foreach (GameObject o in active)
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null)
                {
                    // Bodies move straight through each other here, unlike Unity, which pushes
                    // non-trigger colliders apart.
                    o.transform.position += body.velocity * Time.deltaTime;
                }
            }
            List<BoxCollider> boxes = active.SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject.GetComponent<Rigidbody>() == null && b.gameObject.GetComponent<Rigidbody>() == null || !Overlap(a, b, out Vector3 point))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter", new Collision(b.gameObject, point));
                        Send(b, "OnCollisionEnter", new Collision(a.gameObject, point));
                    }
                }
            }
            // Only Enter messages are raised; the Stay and Exit messages that Unity also sends
            // never come from this stub.
            touching = now;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b, out Vector3 point)
        {
            Vector3 ca = a.transform.position + a.center, cb = b.transform.position + b.center;
            float[] p = new float[3];
            for (int k = 0; k < 3; k++)
            {
                // Boxes stay aligned to the world axes whatever the rotation or scale, unlike
                // Unity's BoxCollider, which turns and scales with its transform.
                float lo = Math.Max(ca[k] - a.size[k] / 2, cb[k] - b.size[k] / 2);
                float hi = Math.Min(ca[k] + a.size[k] / 2, cb[k] + b.size[k] / 2);
                p[k] = (lo + hi) / 2;
                if (lo >= hi)
                {
                    point = default;
                    return false;
                }
            }
            point = new Vector3(p[0], p[1], p[2]);
            return true;
        }

        private static void Send(Collider to, string method, object arg)
        {
            foreach (Component c in to.gameObject.components.ToArray())
            {
                c.Call(method, arg);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }
    }
}
