// A plain stand-in of the Unity engine, not Unity itself: only the types and members that the scripts in
// src/ call, behaving as the engine does where they rely on it, plus the host-side entry points (Engine,
// Input.Press and Release, Input.mouseX, SceneManager.Register) with which play/ and the tests drive it.
// Nothing is rendered beyond one colour per image, there is no physics but triggers, and no asset loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Rotation; Euler angles in degrees are applied z, then x, then y, as in Unity.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Euler(Vector3 e)
        {
            double r = Math.PI / 360;
            double sx = Math.Sin(e.x * r), cx = Math.Cos(e.x * r), sy = Math.Sin(e.y * r), cy = Math.Cos(e.y * r);
            double sz = Math.Sin(e.z * r), cz = Math.Cos(e.z * r);
            return new Quaternion((float)(cz * cy * sx + cx * sy * sz), (float)(cz * cx * sy - cy * sx * sz),
                (float)(cy * cx * sz - cz * sy * sx), (float)(cy * cx * cz + sy * sx * sz));
        }

        public Vector3 eulerAngles
        {
            get
            {
                double n = Math.Sqrt(x * x + y * y + z * z + w * w), qx = x / n, qy = y / n, qz = z / n, qw = w / n;
                double d = 180 / Math.PI, sx = Math.Clamp(2 * (qw * qx - qy * qz), -1, 1);
                return Transform.Normalize(new Vector3((float)(Math.Asin(sx) * d),
                    (float)(Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy)) * d),
                    (float)(Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz)) * d)));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color operator *(Color p, Color q) => new Color(p.r * q.r, p.g * q.g, p.b * q.b, p.a * q.a);
        public static Color Lerp(Color p, Color q, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
        }
    }

    public static class Time
    {
        /// <summary>A fixed step, so that runs repeat.</summary>
        public static float deltaTime => 1f / 60;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>Host side: set by Quit; the host ends the run.</summary>
        public static bool quitting { get; internal set; }
        public static void Quit() => quitting = true;
    }

    public class Object
    {
        internal bool destroyed;
        internal Object Copy() => (Object)MemberwiseClone();

        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && Gone(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The object or component is removed at once, so later code in the same frame already sees
        /// it as gone; Unity waits until the current Update loop is over.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) Engine.Remove(go);
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                Engine.StopCoroutines();
            }
        }

        /// <summary>Clones the object (or a component's object) with its children and components into the scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Engine.Clone(source, null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Awaken();
            if (original is GameObject) return (T)(Object)clone;
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>Keeps the object (a component's object) and its children across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) =>
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Deactivating ends the coroutines of the object and its children.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) Engine.StopCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The script's Awake is not called here but at the next Engine.Awaken; Unity calls
            // Awake at once when the object is active.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The object itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            return transform.children.Where(t => t.gameObject.activeSelf)
                .Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Only active objects of the scene are found.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component
    {
        Vector3 pos, euler;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Host side: the scene's hierarchy; a child keeps its world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>World position; the children move with it.</summary>
        public Vector3 position
        {
            get => pos;
            set
            {
                Vector3 delta = value - pos;
                pos = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        public Vector3 localEulerAngles { get => euler; set => euler = Normalize(value); }

        public Vector3 eulerAngles
        {
            // Adds the parent's angles axis by axis, whereas Unity composes the rotations as
            // quaternions, so the two agree only for rotations about one shared axis, such as yaw
            // alone.
            get => parent == null ? euler : Normalize(parent.eulerAngles + euler);
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        /// <summary>The rotated z axis: yaw turns it about y, pitch (x) tilts it down.</summary>
        public Vector3 forward
        {
            get
            {
                Vector3 e = eulerAngles;
                double x = e.x * Math.PI / 180, y = e.y * Math.PI / 180;
                return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
            }
        }

        public Transform GetChild(int index) => children[index];

        internal static Vector3 Normalize(Vector3 e) => new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
        static float Wrap(float a)
        {
            a %= 360;
            return a < 0 ? a + 360 : a;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the named method of this script at once up to its first yield.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var coroutine = new Coroutine { owner = this, routine = (IEnumerator)method.Invoke(this, null) };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal bool dead;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public enum KeyCode { None, Space, W, UpArrow, DownArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>Host side: the mouse's movement along x in each frame.</summary>
        public static float mouseX;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(KeyOf(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only "Jump" is known, as the space key; any other name gives false here, while Unity
        /// throws an ArgumentException for a button not set up in its input settings.
        /// </summary>
        public static bool GetButtonUp(string buttonName) => buttonName == "Jump" && GetKeyUp(KeyCode.Space);
        /// <summary>
        /// Any axis but "Mouse X" gives 0 here, while Unity throws an ArgumentException for an axis
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;

        /// <summary>Host side: keys by the names "w", "up", "down" and "space".</summary>
        public static KeyCode KeyOf(string name) => name switch
        {
            "up" => KeyCode.UpArrow,
            "down" => KeyCode.DownArrow,
            "space" => KeyCode.Space,
            "w" => KeyCode.W,
            _ => throw new ArgumentException("Input Key named: " + name + " is unknown")
        };

        /// <summary>Host side: holds a key down from the next frame on.</summary>
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame(bool all)
        {
            down.Clear();
            up.Clear();
            if (all) { held.Clear(); mouseX = 0; }
        }
    }

    /// <summary>A box of the given size about the object's position.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true until Stop, whereas Unity's isPlaying turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component { }

    public class Canvas : Behaviour { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    /// <summary>An image of one colour.</summary>
    public class RenderTexture : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public static class Graphics
    {
        /// <summary>Copies the source into the destination through the material's colour.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => dest.color = source.color * mat.color;
    }

    /// <summary>The current state follows the bools: "Armature|Power" while Power is set, "Run" while Run is set, else "Armature|Idle".</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        /// <summary>
        /// The layer index is ignored, so every layer reports the same state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(GetBool("Power") ? "Armature|Power" : GetBool("Run") ? "Run" : "Armature|Idle");
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }
}
