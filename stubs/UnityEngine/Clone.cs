// Stand-in for the Unity engine: Instantiate's copy, following Unity serialization (which fields are copied, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Copied: public and [SerializeField] fields of serializable types (primitives, enums, strings, Unity structs,
    // UnityEngine.Object references, [Serializable] classes/structs, arrays and List<T> of those), and every field of the
    // engine's own types except [NonSerialized] ones. References to objects inside the original hierarchy point to their
    // copies; other references (assets, scene objects outside) are kept; [Serializable] class instances are deep-copied.
    // Other fields keep what the new instance's constructor and initializers gave them.
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.ShallowClone();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Copy(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component c) CopyFields(c, p.Value, map);
            Transform t = root.transform, st = src.transform;
            if (pos.HasValue)
            {
                if (parent != null) t.SetParent(parent, false);
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            else if (parent != null && !worldStays) t.SetParent(parent, false);
            else
            {
                t.position = st.position;
                t.rotation = st.rotation;
                if (parent != null) t.SetParent(parent, true);
            }
            if (root.activeInHierarchy) Awaken(root);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            map[src] = g;
            map[src.transform] = g.transform;
            g.m_ActiveSelf = src.m_ActiveSelf;
            g.tag = src.tag;
            g.layer = src.layer;
            foreach (Component c in src.m_Components)
                if (!(c is Transform) && !c.m_Destroyed) map[c] = g.AddRaw(c.GetType());
            foreach (Transform ch in src.transform.m_Children)
                if (!ch.m_Destroyed) Copy(ch.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        internal static void Awaken(GameObject g)
        {
            if (!g.Live) return;
            foreach (Component c in g.m_Components.ToArray()) if (g.activeInHierarchy) EngineLoop.Activate(c);
            foreach (Transform ch in g.transform.m_Children.ToArray()) if (ch.gameObject.activeInHierarchy) Awaken(ch.gameObject);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        internal static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (t.Assembly == s_Engine || (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType, true)) list.Add(f);
                }
            return s_Fields[type] = list.ToArray();
        }

        static bool Serializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && Serializable(t.GetGenericArguments()[0], false);
            if (t.Assembly == s_Engine && t.IsValueType) return true;
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || typeof(Events.UnityEventBase).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null here for every field. On Instantiate, Unity's serializer
            // instead gives a null field of a [Serializable] class type a new instance, and a null
            // array or List an empty one.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (depth > 10) return null;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (t.Assembly == s_Engine && t.IsValueType || !Serializable(t, false)) return v;
            // The copy takes the value's runtime type, so a subclass instance stays a subclass.
            // Unity serializes such a field as its declared type, which drops the subclass and its
            // extra fields.
            object copy = t.IsValueType ? v : New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
