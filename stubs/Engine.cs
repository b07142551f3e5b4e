// Stand-in for the Unity engine (UnityEngine.dll): the frame loop, input, immediate-mode GUI,
// time, scenes, PlayerPrefs and logging. Not Unity's code; only the members the scripts call,
// plus the host-facing class Engine that the example host and the tests drive.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the engine: builds and runs scenes, takes input, reports what was drawn.
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> drawn = new List<string>();
        public static System.Action<string> loader;
        public static bool quit;
        public static bool echo = true;

        class Routine { public MonoBehaviour owner; public IEnumerator it; public float wake; public int frame; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly List<(string message, GameObject a, GameObject b)> pending = new List<(string, GameObject, GameObject)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal static string levelToLoad;
        internal static int frameCount;
        internal static Vector2 pointer;
        internal static Vector2? click;
        internal static bool held;
        internal static TouchPhase phase;
        static TouchPhase? nextPhase;
        static string lastLine;
        static int repeats;

        // Every line is kept in log; on the console a line repeated frame after frame is collapsed.
        public static void Print(string line)
        {
            log.Add(line);
            if (!echo) return;
            if (line == lastLine) { repeats++; return; }
            if (repeats > 0) System.Console.WriteLine("  (repeated " + repeats + " more times)");
            repeats = 0;
            lastLine = line;
            System.Console.WriteLine(line);
        }

        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        // The ball: the live object with a Rigidbody.
        public static GameObject Ball => objects.FirstOrDefault(o => o.GetComponent<Rigidbody>() is not null);

        public static void Reset()
        {
            objects.Clear(); routines.Clear(); contacts.Clear(); pending.Clear(); log.Clear(); drawn.Clear();
            held = false; click = null; nextPhase = null; levelToLoad = null; quit = false; lastLine = null;
            Input.acceleration = Vector3.zero;
            Time.timeScale = 1;
        }

        public static void LoadScene(string name)
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear(); contacts.Clear(); pending.Clear();
            Application.loadedLevelName = name;
            loader(name);
        }

        // Input for the next frame; X and Y are screen pixels from the top left, as GUI draws them.
        public static void Click(float x, float y) => click = new Vector2(x, y);
        public static void Hold(float x, float y) { pointer = new Vector2(x, y); held = true; nextPhase = TouchPhase.Began; }
        public static void Drag(float x, float y) { pointer = new Vector2(x, y); nextPhase = TouchPhase.Moved; }
        public static void Release() => nextPhase = TouchPhase.Ended;
        public static void Key(KeyCode key) => Input.keys.Add(key);
        public static void Type(string text) => Input.inputString = text;
        public static void Contact(GameObject a, GameObject b) => pending.Add(("OnCollisionEnter", a, b));
        public static void Leave(GameObject a, GameObject b) => pending.Add(("OnCollisionExit", a, b));
        public static void Trigger(GameObject a, GameObject b) => pending.Add(("OnTriggerEnter", a, b));

        public static void Frame()
        {
            frameCount++;
            // Each frame lasts the fixed 0.02 s times timeScale, unlike Unity, where deltaTime is
            // the measured frame time.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            phase = nextPhase ?? TouchPhase.Stationary;
            nextPhase = null;

            foreach (var b in Behaviours())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            Physics();
            foreach (var b in Behaviours()) if (b.started) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject) routines.Remove(r);
                else if (frameCount > r.frame && Time.time >= r.wake - 1e-4f) { routines.Remove(r); Resume(r); }
            }
            foreach (var b in Behaviours()) if (b.started) Call(b, "LateUpdate");
            // A click is its own GUI event, as in Unity: buttons answer it before the frame is drawn.
            if (click != null) GUIPass(EventType.MouseUp);
            click = null;
            drawn.Clear();
            GUIPass(EventType.repaint);

            Input.keys.Clear();
            Input.inputString = "";
            if (phase == TouchPhase.Ended) held = false;
            if (levelToLoad != null) { var level = levelToLoad; levelToLoad = null; LoadScene(level); }
        }

        static void GUIPass(EventType type)
        {
            Event.current = new Event { type = type };
            foreach (var b in Behaviours())
                if (b.started) { GUI.matrix = Matrix4x4.identity; Call(b, "OnGUI"); }
        }

        static void Physics()
        {
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame while deltaTime is positive, unlike Unity, which
                // may run it zero or several times per frame.
                foreach (var b in Behaviours()) if (b.started) Call(b, "FixedUpdate");
                // Unlike Unity, there is no gravity and no collision by shape: bodies move only by
                // velocity and drag, and contacts come only from the host's Contact, Leave and
                // Trigger.
                foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(r => r is not null).ToList())
                {
                    if (body.constraints == RigidbodyConstraints.FreezeAll) continue;
                    // On the ground (touching a solid collider): no vertical speed, and sliding
                    // friction 0.6 × 9.81 per second off the speed.
                    if (contacts.Any(c => c.a == body.gameObject && c.b.GetComponent<Collider>() is { isTrigger: false }))
                    {
                        body.velocity.y = 0;
                        float speed = body.velocity.magnitude;
                        if (speed > 0) body.velocity *= System.MathF.Max(0, speed - 0.6f * 9.81f * Time.deltaTime) / speed;
                    }
                    body.transform.position += body.velocity * Time.deltaTime;
                    body.velocity *= System.MathF.Max(0, 1 - body.drag * Time.deltaTime);
                    body.angularVelocity *= System.MathF.Max(0, 1 - body.angularDrag * Time.deltaTime);
                }
            }
            foreach (var (a, b) in contacts.ToList())
                if (a && b) { Deliver(a, b, "OnCollisionStay"); Deliver(b, a, "OnCollisionStay"); }
                else contacts.Remove((a, b));
            foreach (var (message, a, b) in pending)
            {
                // The other object hears of it first, while the ball is still live.
                Deliver(b, a, message);
                Deliver(a, b, message);
                if (message == "OnCollisionEnter") contacts.Add((a, b));
                if (message == "OnCollisionExit") contacts.Remove((a, b));
            }
            pending.Clear();
        }

        static void Deliver(GameObject to, GameObject from, string message)
        {
            object arg = message.StartsWith("OnTrigger") ? from.GetComponent<Collider>() : new Collision(from.GetComponent<Collider>());
            Send(to, message, arg);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Calls the method on every behaviour of the object that has it, at any access level.
        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                any |= Call(b, name, value) != null;
            return any;
        }

        static MethodInfo Call(MonoBehaviour b, string name, object value = null)
        {
            if (!b || !b.gameObject || !b.gameObject.activeInHierarchy) return null;
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m is null) return null;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return m;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it) => Resume(new Routine { owner = owner, it = it });

        static void Resume(Routine r)
        {
            if (!r.it.MoveNext()) return;
            r.frame = frameCount;
            r.wake = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable fields that the scenes assign, unlike Unity, where both are read-only
        /// and report the real display.
        /// </summary>
        public static int width = 800, height = 1280;
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        public static void LoadLevel(string name)
        {
            Engine.Print("load level " + name);
            Engine.levelToLoad = name;
        }

        /// <summary>
        /// Only logs, unlike Unity, which opens the link in a browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("open url " + url);

        public static void Quit()
        {
            Engine.Print("application quit");
            // Only sets Engine.quit for the host loop to stop on, unlike Unity, which closes the
            // player.
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogError(object message) => Engine.Print("error: " + message);
    }

    // Kept in a file that the host names; with no file they last as long as the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !System.IO.File.Exists(path)) return;
            foreach (var line in System.IO.File.ReadAllLines(path))
            {
                var parts = line.Split('\t', 3);
                if (parts.Length == 3) values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : parts[2];
            }
        }

        /// <summary>
        /// Rewrites the whole tab-separated file after every set or delete, unlike Unity, which
        /// keeps prefs in platform storage and writes them on quit or on PlayerPrefs.Save.
        /// </summary>
        static void Save()
        {
            if (file != null)
                System.IO.File.WriteAllLines(file, values.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Input positions count from the bottom left, as Unity's do.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static string inputString = "";
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static int touchCount => Engine.held ? 1 : 0;
        /// <summary>
        /// Ignores the index and returns the one simulated pointer, unlike Unity, which returns the
        /// touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { position = new Vector2(Engine.pointer.x, Screen.height - Engine.pointer.y), phase = Engine.phase };
        /// <summary>
        /// Ignores the button number, unlike Unity, which tells mouse buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => Engine.held && Engine.phase == TouchPhase.Began;
        public static bool GetMouseButton(int button) => Engine.held && Engine.phase != TouchPhase.Ended;
        public static Vector3 mousePosition => new Vector3(Engine.pointer.x, Screen.height - Engine.pointer.y, 0);
    }

    public enum EventType { MouseUp = 1, Repaint = 7, repaint = 7 }

    public class Event
    {
        public static Event current;
        public EventType type;
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        static Rect ToScreen(Rect r)
        {
            Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
            Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
            return new Rect(System.MathF.Min(a.x, b.x), System.MathF.Min(a.y, b.y), System.MathF.Abs(b.x - a.x), System.MathF.Abs(b.y - a.y));
        }

        static Rect Record(string kind, string what, Rect r)
        {
            Rect s = ToScreen(r);
            if (Event.current.type == EventType.repaint) Engine.drawn.Add($"{kind} {what} at {s.x:0},{s.y:0} size {s.width:0}x{s.height:0}");
            return s;
        }

        static bool Holds(Rect s, Vector2 p) => p.x >= s.x && p.x < s.x + s.width && p.y >= s.y && p.y < s.y + s.height;

        /// <summary>
        /// Nothing is rendered, unlike in Unity: the repaint pass records each call in Engine.drawn
        /// and names a button by its style rather than its text.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) => Record("texture", image?.name, position);
        public static void Label(Rect position, string text, GUIStyle style) => Record("label", "\"" + text + "\"", position);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect s = Record("button", style?.name, position);
            if (Engine.click is Vector2 p && Holds(s, p)) { Engine.click = null; return true; }
            return false;
        }

        public static bool RepeatButton(Rect position, string text, GUIStyle style)
        {
            Rect s = Record("repeat-button", style?.name, position);
            return Input.GetMouseButton(0) && Holds(s, Engine.pointer);
        }

        public static string TextField(Rect position, string text, GUIStyle style)
        {
            // There is no keyboard focus, unlike in Unity: every text field drawn this frame takes
            // the typed characters, and a backspace removes the last one.
            foreach (char c in Input.inputString)
                text = c == '\b' ? text.Substring(0, System.Math.Max(0, text.Length - 1)) : text + c;
            Record("text-field", "\"" + text + "\"", position);
            return text;
        }
    }
}
