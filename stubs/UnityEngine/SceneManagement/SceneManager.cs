// Stand-in for the engine's UnityEngine.SceneManagement: scenes are made known by the host with the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_active = "";
        static string s_pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // Host-facing: makes a scene known by name with the code that builds it.
        public static void AddScene(string name, Action build)
        {
            s_scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = s_active };
        }

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (!s_scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not known.");
                return;
            }
            s_pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (s_pending == null)
                return;
            string name = s_pending;
            s_pending = null;
            foreach (GameObject root in Engine.Roots())
                if (!root.m_keepOnLoad)
                    Engine.DestroyNow(root);
            s_active = name;
            s_scenes[name]();
            if (sceneLoaded != null)
                sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            s_scenes.Clear();
            s_active = "";
            s_pending = null;
        }
    }
}
