// Stand-in for the engine's player loop (messages, coroutines, destroys, scene loads), Time, Input,
// Resources, Application, Debug and PlayerPrefs. Engine is the host-facing part: RunFrame and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static List<GameObject> s_roots = new List<GameObject>();
        internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_coroutines = new List<Coroutine>();
        static List<Object> s_toDestroy = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int s_frame;
        static bool s_inEndOfFrame;
        static float s_fixedTime;

        // Runs one frame of 1/60 s: starts, fixed steps with physics, updates, coroutines, end of
        // frame, destroys and the pending scene load.
        public static void RunFrame()
        {
            s_frame++;
            Input.BeginFrame();
            // Every frame here lasts exactly 1/60 s before scaling, unlike Unity, which measures
            // the real time since the last frame.
            Time.s_deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.s_deltaTime;
            RunStarts();
            s_fixedTime += Time.s_deltaTime;
            while (s_fixedTime >= Time.fixedDeltaTime)
            {
                s_fixedTime -= Time.fixedDeltaTime;
                Time.s_inFixed = true;
                Call("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.s_inFixed = false;
            }
            RunStarts();
            Call("Update");
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && !c.m_atEndOfFrame && s_frame >= c.m_frame && Time.time >= c.m_time && (c.m_waitFor == null || c.m_waitFor.m_done))
                    Step(c);
            Call("LateUpdate");
            s_inEndOfFrame = true;
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && c.m_atEndOfFrame && s_frame >= c.m_frame)
                    Step(c);
            s_inEndOfFrame = false;
            Input.EndFrame();
            foreach (Object o in s_toDestroy.ToArray())
                DestroyNow(o);
            s_toDestroy.Clear();
            s_coroutines.RemoveAll(c => c.m_done);
            SceneManager.LoadPending();
        }

        // Destroys every object and forgets scenes, templates, time and input.
        public static void Reset()
        {
            foreach (GameObject root in Roots())
                DestroyNow(root);
            s_roots.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_toDestroy.Clear();
            SceneManager.Clear();
            Resources.Clear();
            Input.EndFrame();
            Time.timeScale = 1;
            Time.time = 0;
            s_fixedTime = 0;
            s_frame = 0;
        }

        internal static GameObject[] Roots()
        {
            return s_roots.ToArray();
        }

        internal static void AddRoot(GameObject go)
        {
            s_roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = s_behaviours.FindAll(b => b.m_enabledCalled && !b.m_started);
                if (pending.Count == 0)
                    return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.m_enabledCalled && !b.m_started)
                    {
                        b.m_started = true;
                        Send(b, "Start", null);
                    }
                }
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (b.m_enabledCalled && b.m_started && FindMethod(b.GetType(), message) != null)
                    Send(b, message, null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (go.activeInHierarchy)
                    Wake(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf && go.activeInHierarchy)
                    Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    Disable(mb);
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_destroyed)
                return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb.m_enabledCalled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
                Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            mb.m_enabledCalled = true;
            Send(mb, "OnEnable", null);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_enabledCalled)
                return;
            mb.m_enabledCalled = false;
            Send(mb, "OnDisable", null);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && found == null)
                        found = m;
            s_methods[(type, name)] = found;
            return found;
        }

        // Calls a message by name on one script, the way the engine and SendMessage do.
        internal static void Send(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null || mb.m_destroyed)
                return;
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
                args = new[] { arg == null && parameters[0].IsOptional ? Type.Missing : arg };
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError(e);
            }
        }

        internal static void Step(Coroutine c)
        {
            if (c.m_done)
                return;
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more || c.m_done)
            {
                c.m_done = true;
                return;
            }
            object wait = c.m_routine.Current;
            c.m_frame = s_frame + 1;
            c.m_time = 0;
            c.m_atEndOfFrame = wait is WaitForEndOfFrame;
            c.m_waitFor = wait as Coroutine;
            if (wait is WaitForSeconds seconds)
                c.m_time = Time.time + seconds.m_seconds;
            if (c.m_atEndOfFrame && !s_inEndOfFrame)
                c.m_frame = s_frame;
        }

        internal static void DestroyLater(Object o)
        {
            if (o != null && !s_toDestroy.Contains(o))
                s_toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null)
                return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyTree(go);
                if (go.transform.m_parent != null)
                    go.transform.m_parent.m_children.Remove(go.transform);
                else
                    RemoveRoot(go);
            }
            else if (o is Component c)
            {
                // Ignored silently here, unlike Unity, which logs an error when a Transform is
                // destroyed.
                if (c is Transform)
                    return;
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
            }
            else
            {
                o.m_destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.m_components.ToArray())
                DestroyComponent(c);
            go.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                Disable(mb);
                if (mb.m_awoken)
                    Send(mb, "OnDestroy", null);
                s_behaviours.Remove(mb);
            }
            c.m_destroyed = true;
        }
    }

    public static class Time
    {
        internal static float s_deltaTime;
        internal static bool s_inFixed;

        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
        /// <summary>
        /// Always 1/60 s here, unlike Unity, which reports the measured unscaled frame time.
        /// </summary>
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static int frameCount { get { return Engine.s_frame; } }
    }

    public enum KeyCode
    {
        None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
        static bool s_mouse, s_nextMouse;

        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
        /// <summary>
        /// True whenever the key was pressed this frame, the same as GetKeyDown, unlike Unity,
        /// which reports the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return s_keys.Contains(key); }
        /// <summary>
        /// Only button 0 can be pressed here, so other buttons always give false, unlike Unity,
        /// which reports them as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouse; }

        // Host-facing: the key or the screen is pressed during the next frame only.
        public static void PressKey(KeyCode key) { s_nextKeys.Add(key); }
        public static void PressMouse() { s_nextMouse = true; }

        internal static void BeginFrame()
        {
            s_keys = s_nextKeys;
            s_nextKeys = new HashSet<KeyCode>();
            s_mouse = s_nextMouse;
            s_nextMouse = false;
        }

        internal static void EndFrame()
        {
            s_keys.Clear();
            s_mouse = false;
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return s_assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        // Host-facing: makes a template known under a name.
        public static void Add(string name, Object template)
        {
            s_assets[name] = template;
        }

        internal static void Clear()
        {
            s_assets.Clear();
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor, IPhonePlayer, Android
    }

    public static class Application
    {
        static string s_dataPath;

        /// <summary>
        /// Always Android here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Stored only; frames here always last 1/60 s, while Unity uses this value to pace the
        /// frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        // The host and the tests may choose the folder; PlayerPrefs are read back from it.
        public static string persistentDataPath
        {
            get { return s_dataPath ?? (persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunnerGame")); }
            set
            {
                s_dataPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Load();
            }
        }

        /// <summary>
        /// Only logs the address here, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Prefs { get { if (s_store == null) Load(); return s_store; } }

        internal static void Load()
        {
            string path = FilePath;
            s_store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        /// <summary>
        /// SetInt, SetString and DeleteAll each write the file at once here, unlike Unity, which
        /// writes preferences on PlayerPrefs.Save or on quit.
        /// </summary>
        static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_store));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs.Ints[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.Strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs.Strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            s_store = new Store();
            Save();
        }
    }
}
