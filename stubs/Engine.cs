// Part of the plain stand-in of the Unity engine (see UnityEngine.cs): the host side that plays the engine's
// frame loop, scene loads, triggers and coroutines, and the scene, UI and timeline types that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Host side: the objects of the scene and the frame loop that sends the scripts' messages.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<FieldInfo, object> statics;
        static int frame;

        /// <summary>How many exceptions the scripts threw in this run; each is printed to stderr.</summary>
        public static int exceptions;

        /// <summary>What the camera shows: the scene's image, drawn through any OnRenderImage.</summary>
        public static readonly RenderTexture screen = new RenderTexture();

        /// <summary>The active objects of the scene.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToList();

        /// <summary>
        /// Starts a run at the scene as entering play mode does: no object is left, and the static fields of
        /// the scripts are back at their first values.
        /// </summary>
        public static void Boot(string scene, Assembly scripts)
        {
            foreach (GameObject o in objects.ToList()) Remove(o);
            coroutines.Clear();
            touching.Clear();
            var fields = scripts.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            statics ??= fields.ToDictionary(f => f, f => f.GetValue(null));
            foreach (var pair in statics) pair.Key.SetValue(null, pair.Value);
            frame = 0;
            Time.time = 0;
            exceptions = 0;
            Application.quitting = false;
            Input.EndFrame(true);
            SceneManager.Load(scene);
        }

        /// <summary>Takes the object and its children out of the scene, to be cloned by Instantiate.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
            return prefab;
        }

        /// <summary>
        /// One frame: Awake and Start where due, triggers, Update, coroutines, the camera's image, the
        /// end-of-frame coroutines, then a scene load that the frame asked for.
        /// </summary>
        public static void Frame()
        {
            Awaken();
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && !b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            Triggers();
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.dead && (c.wait is WaitForSeconds ? Time.time + 1e-4f >= c.until : c.wait is WaitUntil u ? Check(c, u) : !(c.wait is WaitForEndOfFrame)))
                    Step(c);
            screen.color = new Color(1, 1, 1);
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled) Send(b, "OnRenderImage", new RenderTexture(), screen);
            foreach (Coroutine c in coroutines.ToList()) if (!c.dead && c.wait is WaitForEndOfFrame) Step(c);
            coroutines.RemoveAll(c => c.dead);
            Time.time = ++frame * Time.deltaTime;
            Input.EndFrame(false);
            if (SceneManager.pending != null) SceneManager.Load(SceneManager.pending);
        }

        internal static void Awaken()
        {
            foreach (MonoBehaviour b in Behaviours()) if (!b.awoken && Alive(b)) { b.awoken = true; Send(b, "Awake"); }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        /// <summary>A trigger tells its scripts of each enabled collider that it overlaps, on the first frame and while it lasts.</summary>
        static void Triggers()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in colliders.Where(c => c.isTrigger))
                foreach (Collider o in colliders)
                    if (o.gameObject != t.gameObject && Overlap(t, o)) now.Add((t, o));
            foreach (var (t, o) in now)
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!touching.Contains((t, o))) Send(b, "OnTriggerEnter", o);
                    Send(b, "OnTriggerStay", o);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2 && Math.Abs(d.z) <= (a.size.z + b.size.z) / 2;
        }

        /// <summary>Calls the script's message method, private or not, if it has one.</summary>
        static void Send(MonoBehaviour b, string name, params object[] args)
        {
            if (!Alive(b)) return;
            if (!messages.TryGetValue((b.GetType(), name), out MethodInfo method))
                messages[(b.GetType(), name)] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e, b.GetType().Name + "." + name); }
        }

        /// <summary>Resumes the coroutine up to its next yield.</summary>
        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.dead = true; return; }
                c.wait = c.routine.Current;
                if (c.wait is WaitForSeconds s) c.until = Time.time + s.seconds;
            }
            catch (Exception e)
            {
                c.dead = true;
                Report(e, c.owner.GetType().Name + " coroutine");
            }
        }

        static bool Check(Coroutine c, WaitUntil u)
        {
            try { return u.predicate(); }
            catch (Exception e) { c.dead = true; Report(e, c.owner.GetType().Name + " coroutine"); return false; }
        }

        /// <summary>Prints an exception of a script as Unity's console shows it; the frame goes on.</summary>
        internal static void Report(Exception e, string where)
        {
            exceptions++;
            var trace = (e.StackTrace ?? "").Split('\n').TakeWhile(l => !l.Contains(" System.") && !l.Contains("InvokeStub_") && !l.Contains("UnityEngine.Engine"));
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")\n" + string.Join("\n", trace));
        }

        /// <summary>Ends the coroutines of scripts that are gone or whose object is inactive.</summary>
        internal static void StopCoroutines()
        {
            foreach (Coroutine c in coroutines) if (!Alive(c.owner)) c.dead = true;
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.parent = null;
            StopCoroutines();
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform);
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        internal static string pending;

        /// <summary>Host side: told after each scene load.</summary>
        public static event Action<Scene> sceneLoaded;

        /// <summary>Host side: what builds the scene of that name, in place of its scene file.</summary>
        public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            pending = sceneName;
        }

        /// <summary>Every object that is not kept goes, then the scene is built and its objects awake.</summary>
        internal static void Load(string sceneName)
        {
            pending = null;
            foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Engine.Remove(o);
            active = new Scene { name = sceneName };
            builders[sceneName]();
            Engine.Awaken();
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public void Play() => state = PlayState.Playing;
        public void Stop() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                try { call(); }
                catch (Exception e) { Engine.Report(e, call.Method.DeclaringType.Name + "." + call.Method.Name); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class RawImage : Graphic { }

    public class Image : Graphic { }

    public class Selectable : Behaviour
    {
        /// <summary>Nothing here draws the selection.</summary>
        public void Select() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }
}
