// Stand-in for the Unity player's loop (part of the UnityEngine stand-in): the life cycle of scripts,
// coroutines, plain box physics and scene switching, and the calls the host uses to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs what Unity runs around the scripts: Awake and OnEnable when an object wakes, Start before
    /// its first Update, physics, Update and coroutines each frame, then destroys and scene loads.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> PendingDestroy = new List<GameObject>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool _building;

        /// <summary>True while the old scene's objects are destroyed for a load.</summary>
        internal static bool Unloading;

        /// <summary>The objects of the loaded scenes, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => Objects;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Clears everything, kept objects too, and loads this scene as the first.</summary>
        public static void Start(int buildIndex)
        {
            foreach (GameObject gameObject in Objects) gameObject.destroyed = true;
            Objects.Clear();
            PendingDestroy.Clear();
            _routines.Clear();
            Physics.Contacts.Clear();
            SceneManager.Pending = null;
            Time.frameCount = 0;
            QuitRequested = false;
            Load(buildIndex);
        }

        public static void RunFrame()
        {
            foreach (MonoBehaviour script in Running())
            {
                if (!script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            Physics.Step();
            foreach (MonoBehaviour script in Running())
            {
                if (script.started && script.isActiveAndEnabled) Call(script, "Update");
            }
            foreach (Routine routine in _routines.ToList())
            {
                if (_routines.Contains(routine) && Time.Now >= routine.ResumeAt - 1e-6) Resume(routine);
            }
            foreach (GameObject gameObject in PendingDestroy.ToList()) DestroyNow(gameObject);
            PendingDestroy.Clear();
            if (SceneManager.Pending is int buildIndex)
            {
                SceneManager.Pending = null;
                Load(buildIndex);
            }
            Time.frameCount++;
        }

        /// <summary>Calls a script's message, as Unity does, by name; an exception is printed, not thrown.</summary>
        internal static void Call(MonoBehaviour script, string message, object argument = null)
        {
            var key = (script.GetType(), message);
            if (!_methods.TryGetValue(key, out MethodInfo method))
            {
                _methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null) return;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + key.Item1.Name + "." + message);
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) => new[] { root }.Concat(root.transform.Children.ToList().SelectMany(child => Tree(child.gameObject)));

        private static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects) => objects.SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();

        private static List<MonoBehaviour> Running() => Scripts(Objects.Where(o => o.activeInHierarchy)).Where(s => s.enabled).ToList();

        /// <summary>Whether each script under root runs now, to compare after a change.</summary>
        internal static List<(MonoBehaviour, bool)> Capture(GameObject root) => Scripts(Tree(root)).Select(s => (s, s.isActiveAndEnabled)).ToList();

        /// <summary>Sends OnEnable, with Awake the first time, or OnDisable where a change started or stopped a script.</summary>
        internal static void Apply(IEnumerable<(MonoBehaviour script, bool wasRunning)> states)
        {
            if (_building) return;
            foreach (var (script, wasRunning) in states)
            {
                if (script.isActiveAndEnabled && !wasRunning)
                {
                    Wake(script);
                }
                else if (wasRunning && !script.isActiveAndEnabled)
                {
                    Call(script, "OnDisable");
                    // Coroutines die with their object's activity, not with the script's enabled flag.
                    if (!script.gameObject.activeInHierarchy) _routines.RemoveAll(r => r.Owner == script);
                }
            }
        }

        private static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            if (script.isActiveAndEnabled) Call(script, "OnEnable");
        }

        private static void WakeTree(GameObject root)
        {
            foreach (MonoBehaviour script in Scripts(Tree(root)))
            {
                if (script.isActiveAndEnabled) Wake(script);
            }
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Copy(original, parent);
            copy.name += "(Clone)";
            WakeTree(copy);
            return copy;
        }

        /// <summary>Copies the object, its components and its children; the copy keeps the original's local place.</summary>
        private static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.Components.AddRange(original.Components.Where(c => !(c is Transform)).Select(c => c.CopyTo(copy)));
            foreach (Transform child in original.transform.Children.ToList()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Destroys an object and its children now: OnDisable and OnDestroy go to its woken scripts.</summary>
        internal static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            foreach (MonoBehaviour script in Scripts(Tree(root)).Where(s => s.awoken))
            {
                if (script.isActiveAndEnabled) Call(script, "OnDisable");
                Call(script, "OnDestroy");
            }
            foreach (GameObject gameObject in Tree(root).ToList())
            {
                gameObject.destroyed = true;
                Objects.Remove(gameObject);
            }
            root.transform.parent = null;
            _routines.RemoveAll(r => r.Owner.gameObject.destroyed);
        }

        /// <summary>Destroys the scene's objects but the kept ones, builds the next scene, then wakes it.</summary>
        private static void Load(int buildIndex)
        {
            Unloading = true;
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToList()) DestroyNow(root);
            Unloading = false;
            int first = Objects.Count;
            _building = true;
            SceneManager.Builders[buildIndex]();
            _building = false;
            foreach (GameObject root in Objects.Skip(first).Where(o => o.transform.parent == null).ToList()) WakeTree(root);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { Owner = owner, Steps = steps };
            _routines.Add(routine);
            Resume(routine);
        }

        private static void Resume(Routine routine)
        {
            bool more;
            try
            {
                more = routine.Steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message + " in a coroutine of " + routine.Owner.GetType().Name);
                more = false;
            }
            if (!more)
            {
                _routines.Remove(routine);
                return;
            }
            float wait = routine.Steps.Current is WaitForSeconds seconds ? seconds.seconds : Time.deltaTime;
            routine.ResumeAt = Time.Now + wait;
        }

        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public double ResumeAt;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    /// <summary>Every collider is a box around its object's position, aligned with the world's axes.</summary>
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector3 HalfSize { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize => size / 2;
    }

    /// <summary>Upright: the box is height tall and two radii wide.</summary>
    public class CapsuleCollider : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;

        internal override Vector3 HalfSize => new Vector3(radius, height / 2, radius);
    }

    public class Collision
    {
        internal Collision(Collider collider) => this.collider = collider;

        /// <summary>The other object's collider.</summary>
        public Collider collider { get; }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider) => this.collider = collider;

        public Collider collider { get; }
    }

    public static class Physics
    {
        private static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
        internal static Dictionary<(Collider, Collider), bool> Contacts = new Dictionary<(Collider, Collider), bool>();

        private static List<Collider> Colliders() => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<Collider>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// Moves the bodies, then compares each touching pair with the last frame: trigger messages
        /// where either is a trigger, otherwise OnCollisionEnter, and a moving body that collides stops.
        /// </summary>
        internal static void Step()
        {
            var movedFrom = new Dictionary<Rigidbody, Vector3>();
            foreach (GameObject gameObject in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
            {
                Rigidbody body = gameObject.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic) continue;
                movedFrom[body] = body.transform.position;
                if (body.useGravity) body.velocity += Gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<Collider> colliders = Colliders();
            var contacts = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
                    if (a.gameObject == b.gameObject || bodyA == null && bodyB == null || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    contacts[(a, b)] = trigger;
                    if (trigger) continue;
                    foreach (Rigidbody body in new[] { bodyA, bodyB })
                    {
                        if (body != null && movedFrom.TryGetValue(body, out Vector3 from))
                        {
                            body.transform.position = from;
                            body.velocity = Vector3.zero;
                        }
                    }
                }
            }
            foreach (var (pair, trigger) in contacts)
            {
                if (!Contacts.ContainsKey(pair)) Send(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                else if (trigger) Send(pair, "OnTriggerStay");
            }
            foreach (var (pair, trigger) in Contacts)
            {
                if (trigger && !contacts.ContainsKey(pair)) Send(pair, "OnTriggerExit");
            }
            Contacts = contacts;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 apart = a.transform.position - b.transform.position, reach = a.HalfSize + b.HalfSize;
            return MathF.Abs(apart.x) < reach.x && MathF.Abs(apart.y) < reach.y && MathF.Abs(apart.z) < reach.z;
        }

        private static void Send((Collider a, Collider b) pair, string message)
        {
            Tell(pair.a.gameObject, message, pair.b);
            Tell(pair.b.gameObject, message, pair.a);
        }

        private static void Tell(GameObject target, string message, Collider other)
        {
            if (target.destroyed) return;
            object argument = message == "OnCollisionEnter" ? new Collision(other) : (object)other;
            foreach (MonoBehaviour script in target.Components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, message, argument);
        }

        /// <summary>The nearest box that the ray enters within maxDistance; a box holding the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            Vector3 ray = direction.normalized;
            foreach (Collider collider in Colliders())
            {
                Vector3 low = collider.transform.position - collider.HalfSize, high = collider.transform.position + collider.HalfSize;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    inside &= origin[axis] > low[axis] && origin[axis] < high[axis];
                    if (MathF.Abs(ray[axis]) < 1e-6f)
                    {
                        if (origin[axis] <= low[axis] || origin[axis] >= high[axis]) exit = -1;
                        continue;
                    }
                    float near = (low[axis] - origin[axis]) / ray[axis], far = (high[axis] - origin[axis]) / ray[axis];
                    enter = MathF.Max(enter, MathF.Min(near, far));
                    exit = MathF.Min(exit, MathF.Max(near, far));
                }
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit(collider);
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scene of an object: it is no longer loaded while its objects are destroyed for the next.</summary>
    public struct Scene
    {
        internal Scene(bool isLoaded) => this.isLoaded = isLoaded;

        public bool isLoaded { get; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> Builders = new Dictionary<int, Action>();
        internal static int? Pending;

        /// <summary>The build settings: the host's builder for each build index.</summary>
        public static void AddScene(int buildIndex, Action build) => Builders[buildIndex] = build;

        /// <summary>The scene switches at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Pending = sceneBuildIndex;

        public static void LoadSceneAsync(int sceneBuildIndex) => Pending = sceneBuildIndex;
    }
}
