// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are built in code by the host's SceneManager.SceneBuilder).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        public int handle { get { return m_Handle; } }
        public string name { get { return SceneManager.s_Names.TryGetValue(m_Handle, out string n) ? n : null; } }
        public bool isLoaded { get { return m_Handle != 0 && SceneManager.s_Names.ContainsKey(m_Handle); } }
        public bool IsValid() { return isLoaded; }
        public GameObject[] GetRootGameObjects() { int h = m_Handle; return EngineLoop.s_Objects.Where(g => g && g.m_Scene == h && g.transform.parent == null).ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return m_Handle; }
    }

    // LoadScene is immediate (Unity defers it to the end of the frame; here it may also be called from inside a message,
    // because the loop walks snapshots): in Single mode every loaded scene's objects are destroyed (OnDisable, OnDestroy;
    // DontDestroyOnLoad ones stay) and sceneUnloaded fires for each; then a new scene of that name becomes active,
    // SceneBuilder(name) creates its objects (Awake/OnEnable run as they are added), sceneLoaded fires, and Start runs
    // before the first Update of the next EngineLoop.RunFrame. Additive mode builds into the new scene and keeps the others.
    public static class SceneManager
    {
        public static Action<string> SceneBuilder;
        internal const int DontDestroyHandle = -1;
        internal static Dictionary<int, string> s_Names = new Dictionary<int, string> { { 1, "" }, { DontDestroyHandle, "DontDestroyOnLoad" } };
        static int s_Next = 2;
        internal static int ActiveHandle = 1;
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        internal static Scene Get(int handle) { return new Scene { m_Handle = handle }; }
        public static Scene GetActiveScene() { return Get(ActiveHandle); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (int h in s_Names.Keys.Where(k => k > 0).ToArray()) Unload(h);
            int handle = s_Next++;
            s_Names[handle] = sceneName;
            int active = ActiveHandle;
            ActiveHandle = handle;
            SceneBuilder?.Invoke(sceneName);
            if (mode == LoadSceneMode.Additive) ActiveHandle = active;
            sceneLoaded?.Invoke(Get(handle), mode);
        }
        static void Unload(int handle)
        {
            foreach (GameObject g in EngineLoop.s_Objects.ToArray())
                if (g && g.m_Scene == handle && g.transform.parent == null) EngineLoop.DestroyNow(g);
            Scene s = Get(handle);
            sceneUnloaded?.Invoke(s);
            s_Names.Remove(handle);
            if (ActiveHandle == handle) ActiveHandle = s_Names.Keys.Where(k => k > 0).DefaultIfEmpty(0).First();
        }
    }
}
