// Stand-in for the Unity engine: the frame loop (EngineLoop), message dispatch by reflection, and Time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The host calls RunFrame once a frame: Start for new components, FixedUpdate steps (each followed by the
    // physics step, Physics2DWorld.Step, and trigger/collision messages), Start again, Update, LateUpdate,
    // then the pending and due delayed destroys (OnDisable, OnDestroy). Each phase walks a snapshot of the components,
    // so scenes can be loaded (SceneManager.LoadScene is immediate) and objects created or destroyed from inside any message.
    public static class EngineLoop
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static bool s_AssetMode;
        static List<Object> s_Pending = new List<Object>();
        static List<KeyValuePair<Object, float>> s_Delayed = new List<KeyValuePair<Object, float>>();
        static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static double s_FixedAccum;

        public static void RunFrame(float deltaTime = 0.02f)
        {
            Input.BeginFrame();
            Time.Advance(deltaTime);
            RunStarts();
            s_FixedAccum += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && s_FixedAccum >= Time.fixedDeltaTime - 1e-5)
            {
                s_FixedAccum -= Time.fixedDeltaTime;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2DWorld.Step(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }
            RunStarts();
            Broadcast("Update");
            Broadcast("LateUpdate");
            ProcessDestroys();
        }

        public static void Quit()
        {
            foreach (Component c in Snapshot()) if (c.m_Awoken && c.gameObject.activeInHierarchy) Send(c, "OnApplicationQuit");
            Application.isQuitting = true;
        }

        internal static List<Component> Snapshot()
        {
            List<Component> r = new List<Component>();
            foreach (GameObject g in s_Objects.ToArray()) if (!g.m_Destroyed) r.AddRange(g.m_Components);
            return r;
        }
        static bool Runs(Component c) { return !c.m_Destroyed && c.m_Awoken && c.EnabledSelf && c.gameObject.activeInHierarchy && c.gameObject.Live; }
        static void RunStarts()
        {
            foreach (Component c in Snapshot()) if (!c.m_Started && Runs(c)) { c.m_Started = true; Send(c, "Start"); }
        }
        static void Broadcast(string message)
        {
            foreach (Component c in Snapshot()) if (c.m_Started && Runs(c)) Send(c, message);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            int want = name.EndsWith("2D") ? 1 : 0;
            for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == want)) m = mi;
            return s_Methods[(type, name)] = m;
        }
        internal static bool Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        internal static void Activate(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken) { c.m_Awoken = true; Send(c, "Awake"); }
            if (c.EnabledSelf && !c.m_OnEnabled && !c.m_Destroyed && c.gameObject.activeInHierarchy) { c.m_OnEnabled = true; Send(c, "OnEnable"); }
        }
        internal static void Deactivate(Component c)
        {
            if (c.m_OnEnabled) { c.m_OnEnabled = false; Send(c, "OnDisable"); }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) s_Delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!s_Pending.Contains(obj)) s_Pending.Add(obj);
        }
        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> d in s_Delayed.ToArray())
                if (d.Value <= Time.time) { s_Delayed.Remove(d); if (!s_Pending.Contains(d.Key)) s_Pending.Add(d.Key); }
            while (s_Pending.Count > 0)
            {
                Object[] now = s_Pending.ToArray();
                s_Pending.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            GameObject owner = g ?? comp?.gameObject;
            if (owner is not null && owner.m_Scene == 0)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name);
                return;
            }
            if (g != null)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(g, all);
                foreach (GameObject x in all) foreach (Component c in x.m_Components.ToArray()) Deactivate(c);
                foreach (GameObject x in all) foreach (Component c in x.m_Components.ToArray()) if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
                g.transform.m_Parent?.m_Children.Remove(g.transform);
                foreach (GameObject x in all)
                {
                    s_Objects.Remove(x);
                    foreach (Component c in x.m_Components) c.m_Destroyed = true;
                    x.m_Destroyed = true;
                }
            }
            else if (comp != null)
            {
                // A Transform is skipped silently here; Unity also refuses to destroy it but logs
                // an error saying to destroy the GameObject instead.
                if (comp is Transform) return;
                Deactivate(comp);
                if (comp.m_Awoken) Send(comp, "OnDestroy");
                comp.gameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }
        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform t in g.transform.m_Children) Collect(t.gameObject, all);
        }
    }

    public static class Time
    {
        static float s_TimeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Mathf.Max(0f, value); } }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
        }
    }
}
