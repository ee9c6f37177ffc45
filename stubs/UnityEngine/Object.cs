// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour (object model, lifecycle, Instantiate/Destroy).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Object keeps a destroyed flag that makes ==, != and the bool conversion treat the object as
    /// null, with Instantiate handed to Cloner and Destroy to EngineLoop. GameObject holds a
    /// component list that starts with its transform. Scene handle 0 marks an object outside any
    /// scene; otherwise the object is listed in EngineLoop.s_Objects, which the Find methods
    /// search. Activation changes pass down through Propagate to EngineLoop.Activate or Deactivate.
    /// Component and its subclasses forward names, tags and lookups to their GameObject.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] string m_Name;
        static int s_NextId;
        [NonSerialized] readonly int m_Id = ++s_NextId;
        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public int GetInstanceID() { return m_Id; }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && m_Destroyed; }
        public override int GetHashCode() { return m_Id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Cloner.Clone(original, parent, worldPositionStays, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, true, position, rotation); }
        internal Object ShallowClone() { Object o = (Object)MemberwiseClone(); o.m_Destroyed = false; return o; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) EngineLoop.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.m_Scene != 0) go.transform.root.gameObject.SetScene(SceneManager.DontDestroyHandle);
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject g in EngineLoop.s_Objects.ToArray())
            {
                if (!g || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (Component c in g.m_Components) if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal int m_Scene;
        [NonSerialized] Transform m_Transform;
        string m_Tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform; this stub gives every one a
            // RectTransform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_Scene = EngineLoop.s_AssetMode ? 0 : SceneManager.ActiveHandle;
            if (m_Scene != 0) EngineLoop.s_Objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }
        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public Scene scene { get { return SceneManager.Get(m_Scene); } }
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string t) { return m_Tag == t; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }
        internal bool Live { get { return m_Scene != 0 && !m_Destroyed; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) Propagate(value);
        }
        internal void Propagate(bool active)
        {
            if (Live) foreach (Component c in m_Components.ToArray()) if (active) EngineLoop.Activate(c); else EngineLoop.Deactivate(c);
            foreach (Transform t in m_Transform.m_Children.ToArray()) if (t.gameObject.m_ActiveSelf) t.gameObject.Propagate(active);
        }
        internal void SetScene(int scene)
        {
            if (m_Scene == scene) return;
            if (m_Scene == 0 && !m_Destroyed) EngineLoop.s_Objects.Add(this);
            else if (scene == 0) EngineLoop.s_Objects.Remove(this);
            m_Scene = scene;
            foreach (Transform t in m_Transform.m_Children) t.gameObject.SetScene(scene);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return m_Transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            Component c = AddRaw(type);
            if (Live && activeInHierarchy) EngineLoop.Activate(c);
            return c;
        }
        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c; return null; }
        public T[] GetComponents<T>() { return Comps<T>(false, false, true).ToArray(); }
        public Component[] GetComponents(Type type) { return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Comps<T>(true, false, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Comps<T>(true, false, includeInactive).ToArray(); }
        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive) { return Comps<T>(false, true, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Comps<T>(false, true, includeInactive).ToArray(); }
        IEnumerable<T> Comps<T>(bool children, bool parents, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy || !(children || parents))
                foreach (Component c in m_Components.ToArray()) if (c is T t && !c.m_Destroyed) yield return t;
            if (children) foreach (Transform ch in m_Transform.m_Children.ToArray()) foreach (T t in ch.gameObject.Comps<T>(true, false, includeInactive)) yield return t;
            if (parents && m_Transform.m_Parent != null) foreach (T t in m_Transform.m_Parent.gameObject.Comps<T>(false, true, includeInactive)) yield return t;
        }

        public static GameObject Find(string name)
        {
            string[] p = name.TrimStart('/').Split('/', 2);
            foreach (GameObject g in EngineLoop.s_Objects.ToArray())
            {
                if (!g || !g.activeInHierarchy || g.name != p[0] || (p.Length > 1 && g.transform.parent != null)) continue;
                Transform t = p.Length > 1 ? g.transform.Find(p[1]) : g.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// Unity throws a UnityException for a tag that is not defined in its tag list; here such a
        /// tag just matches nothing and gives null, or an empty array below.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return EngineLoop.s_Objects.FirstOrDefault(g => HasTag(g, tag)); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.s_Objects.Where(g => HasTag(g, tag)).ToArray(); }
        static bool HasTag(GameObject g, string tag) { return g && g.m_Tag == tag && g.activeInHierarchy; }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal bool m_Awoken, m_Started, m_OnEnabled;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }
        internal virtual bool EnabledSelf { get { return true; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive) { return m_GameObject.GetComponentInParent<T>(includeInactive); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal override bool EnabledSelf { get { return m_Enabled; } }
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject == null || !m_GameObject.Live || !m_GameObject.activeInHierarchy) return;
                if (value) EngineLoop.Activate(this); else EngineLoop.Deactivate(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour { }
}
