// Stand-in for the Unity engine (UnityEngine): a plain replacement, not Unity itself, with only the
// members that the game's scripts and the host call. Nothing is drawn or heard; the life cycle, the
// box physics and the scene switching are in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDestroyed => destroyed;

        /// <summary>False for null and for an object that has been destroyed.</summary>
        public static implicit operator bool(Object exists) => (object)exists != null && !exists.IsDestroyed;

        /// <summary>Destroys a game object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only game objects are destroyed in this stub: a component passed here is left in
            // place, unlike Unity, which removes that component from its object.
            if (obj is GameObject gameObject) Engine.PendingDestroy.Add(gameObject);
        }

        public static void DestroyImmediate(Object obj)
        {
            // As with Destroy, a component passed here is ignored in this stub, whereas Unity
            // removes it at once.
            if (obj is GameObject gameObject) Engine.DestroyNow(gameObject);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Instantiate(original, parent);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Instantiate(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The first component of this type on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Keeps a game object when the next scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).dontDestroyOnLoad = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool dontDestroyOnLoad;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; internal set; } = true;

        public SceneManagement.Scene scene => new SceneManagement.Scene(!Engine.Unloading);

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activates or deactivates the object; its scripts get OnEnable or OnDisable.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var states = Engine.Capture(this);
            activeSelf = value;
            Engine.Apply(states);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        /// <summary>The first component that is, derives from or implements T.</summary>
        public T GetComponent<T>()
        {
            foreach (Component component in Components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool IsDestroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform level = transform; level != null; level = level.parent)
            {
                T found = level.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>A copy of this component for another object, not yet woken.</summary>
        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script) script.awoken = script.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                bool wasRunning = isActiveAndEnabled;
                _enabled = value;
                if (this is MonoBehaviour script) Engine.Apply(new[] { (script, wasRunning) });
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine up to its first yield now, then on from each WaitForSeconds.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Position, rotation and scale. A child keeps its offset from its parent; the parent's rotation
    /// and scale are not passed on.
    /// </summary>
    public sealed class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.Children.Remove(this);
                _parent = value;
                _parent?.Children.Add(this);
                position = world;
            }
        }

        public int childCount => Children.Count;

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Transform GetChild(int index) => Children[index];

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        /// <summary>Equal when closer than 1e-5, as Unity compares vectors.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 vector && this == vector;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
        }

        /// <summary>
        /// Turns current toward target by at most maxRadiansDelta and changes its length by at most
        /// maxMagnitudeDelta. A zero vector is only lengthened.
        /// </summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float currentLength = current.magnitude, targetLength = target.magnitude;
            if (currentLength < 1e-5f || targetLength < 1e-5f) return MoveTowards(current, target, maxMagnitudeDelta);
            float length = currentLength + Math.Clamp(targetLength - currentLength, -maxMagnitudeDelta, maxMagnitudeDelta);
            Vector3 from = current / currentLength, to = target / targetLength;
            float angle = MathF.Acos(Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1f, 1f));
            if (angle <= maxRadiansDelta) return to * length;
            Vector3 axis = Cross(from, to);
            if (axis.magnitude < 1e-5f) axis = Cross(from, MathF.Abs(from.y) < 0.9f ? up : right);
            axis = axis.normalized;
            return (from * MathF.Cos(maxRadiansDelta) + Cross(axis, from) * MathF.Sin(maxRadiansDelta)) * length;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>Degrees about z, then x, then y, as Unity applies them.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);

        private static Quaternion Axis(Vector3 axis, float degrees)
        {
            float half = degrees * MathF.PI / 360f, sin = MathF.Sin(half);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(half));
        }

        /// <summary>The degrees that Euler takes to make this rotation, each from 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float pitch = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
                float yaw = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float roll = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        private static float Degrees(float radians) => (radians * 180f / MathF.PI + 360f) % 360f;

        /// <summary>Faces forward with the world's up kept up; a zero vector gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-5f) return identity;
            float yaw = MathF.Atan2(forward.x, forward.z);
            float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z));
            return Euler(pitch * 180f / MathF.PI, yaw * 180f / MathF.PI, 0);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 twice = Vector3.Cross(axis, point) * 2;
            return point + twice * rotation.w + Vector3.Cross(axis, twice);
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so maxInclusive itself is never returned in this stub,
        /// unlike Unity, whose float Range can return the maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>Every frame is 0.02 s.</summary>
        public static float deltaTime => 0.02f;

        public static int frameCount { get; internal set; }

        internal static double Now => frameCount / 50.0;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Nothing is projected here: every viewport point lies on the camera's axis, z ahead.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.forward * position.z;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        /// <summary>Prints what would be heard.</summary>
        public void Play()
        {
            if (!mute) Debug.Log("Sound: " + name + " plays " + (clip ? clip.name : "nothing"));
        }
    }

    /// <summary>A blank placeholder clip: a name, no sound.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>A blank placeholder image: a name, no pixels.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Animation is a renderer's part: nothing is animated here.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the process ends, unlike Unity, which keeps
        /// PlayerPrefs between runs.
        /// </summary>
        private static readonly Dictionary<string, int> _values = new Dictionary<string, int>();

        public static int GetInt(string key) => _values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => _values[key] = value;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed value in this stub; Unity returns the identifier set in the project's player
        /// settings.
        /// </summary>
        public static string identifier => "com.example.raft";

        /// <summary>Prints the address; nothing is opened.</summary>
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);

        public static void Quit()
        {
            Debug.Log("Application quits");
            Engine.QuitRequested = true;
        }
    }

    public enum KeyCode
    {
        Q
    }

    public static class Input
    {
        private static KeyCode _key;
        private static int _frame = -1;

        /// <summary>The host presses a key: it reads as down for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            _key = key;
            _frame = Time.frameCount;
        }

        public static bool GetKeyDown(KeyCode key) => key == _key && _frame == Time.frameCount;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent in this stub adds no required component, unlike Unity,
        /// which adds the required one along with the script.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
