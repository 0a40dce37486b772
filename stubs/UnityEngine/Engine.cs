// Stand-in for the Unity engine: the frame loop that Unity runs, with time, input, screen and scenes.
// Engine, Input.Press / Release / SetAxis and SceneManager.AddScene exist only here, for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static double time, realtime;
        internal static int frame;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Runs one frame: a scene load, Start, physics, Update, coroutines, destroys, then clears the button-down flags.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            realtime += seconds;
            SceneManager.LoadPending();

            foreach (MonoBehaviour b in Live())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0f) Physics();
            foreach (MonoBehaviour b in Live())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (b.coroutines.Contains(c) && Ready(c)) Advance(b, c);
            foreach (GameObject g in objects.Where(g => !g.activeInHierarchy))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.coroutines.Clear();

            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToArray())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            Input.down.Clear();
        }

        /// <summary>Steps frames of 1/60 s until that much time has passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += 1f / 60f) Step();
        }

        /// <summary>Destroys every object and clears input, time and scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Remove(g);
            destroys.Clear();
            contacts.Clear();
            Input.down.Clear(); Input.held.Clear(); Input.axes.Clear();
            Input.mousePosition = Vector3.zero;
            time = realtime = 0; frame = 0;
            Time.timeScale = 1f; Time.deltaTime = 0f;
            SceneManager.Clear();
        }

        internal static void Remove(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        /// <summary>The enabled behaviours of active objects, as they stand now; a pass checks each again as it reaches it.</summary>
        static List<MonoBehaviour> Live() =>
            objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();

        /// <summary>Calls a message by name, whatever its access; a name with other casing is never called.</summary>
        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            // An exception escapes Step here and halts the frame; Unity logs it and goes on with
            // the other scripts.
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void SendAll(GameObject g, string message, object arg)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, arg);
        }

        /// <summary>Boxes that overlap get trigger or collision messages; nothing is pushed.</summary>
        static void Physics()
        {
            foreach (MonoBehaviour b in Live()) if (b.started) Send(b, "FixedUpdate");
            var boxes = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    bool first = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        SendAll(a.gameObject, message, b);
                        SendAll(b.gameObject, message, a);
                    }
                    else if (first)
                    {
                        // Contacts here need no Rigidbody2D, and no OnCollisionStay2D or
                        // OnCollisionExit2D is sent, unlike Unity.
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            foreach (var (a, b) in contacts.Except(now).ToArray())
                if (a.isTrigger || b.isTrigger)
                {
                    SendAll(a.gameObject, "OnTriggerExit2D", b);
                    SendAll(b.gameObject, "OnTriggerExit2D", a);
                }
            contacts = now;
        }

        static bool Ready(Coroutine c) =>
            c.frame < frame && (c.realtime ? realtime : time) + 1e-6 >= c.until;

        internal static void Advance(MonoBehaviour b, Coroutine c)
        {
            if (!c.routine.MoveNext()) { b.coroutines.Remove(c); return; }
            c.frame = frame;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            // Any other yielded value, such as a nested IEnumerator or WaitUntil, waits only one
            // frame here; Unity would wait on it.
            c.until = c.routine.Current switch
            {
                WaitForSeconds w => time + w.seconds,
                WaitForSecondsRealtime w => realtime + w.seconds,
                _ => 0
            };
        }

        internal static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    object v = f.GetValue(from);
                    // Private fields are copied too here, while Unity's Instantiate copies only
                    // serialized ones, that is public fields or those marked SerializeField.
                    f.SetValue(to, v is Object o && map.TryGetValue(o, out Object mapped) ? mapped : v);
                }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    /// <summary>Input as the host feeds it.</summary>
    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        /// <summary>GetButtonDown is true on the next frame; GetButton until Release.</summary>
        public static void Press(string name) { down.Add(name); held.Add(name); }
        public static void Release(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButton(string name) => held.Contains(name);
        /// <summary>
        /// The set value comes back unsmoothed, unlike Unity's keyboard axes, so GetAxisRaw gives
        /// the same value.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool anyKeyDown => down.Count > 0;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting here; Unity also ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible = true;
        /// <summary>
        /// Does nothing here, while Unity changes the cursor image.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active = new Scene { buildIndex = -1 };
        static int pending = -1;

        /// <summary>Lists a scene in build order; its index is the order of adding.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>
        /// An unlisted name leaves pending at -1 so nothing loads, where Unity reports an error.
        /// </summary>
        public static void LoadScene(string name) => pending = scenes.FindIndex(s => s.name == name);
        public static void LoadScene(int index) => pending = index;
        public static Scene GetActiveScene() => active;

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            foreach (GameObject g in Engine.objects.ToArray()) Engine.Remove(g);
            active = new Scene { name = scenes[index].name, buildIndex = index };
            scenes[index].build();
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = new Scene { buildIndex = -1 };
            pending = -1;
        }
    }
}
