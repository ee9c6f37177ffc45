using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses projectile objects, one free list a prefab path. It keeps back only objects that it made
/// itself and only offline (spawned network objects are destroyed by their owner instead).
/// </summary>
public class BulletPool
{
    static BulletPool s_Instance = new BulletPool();
    Dictionary<string, Stack<GameObject>> m_Free = new Dictionary<string, Stack<GameObject>>();
    Dictionary<GameObject, string> m_Paths = new Dictionary<GameObject, string>();

    public static BulletPool get()
    {
        return s_Instance;
    }

    public void Init()
    {
        OnSceneUnloaded();
    }

    /// <summary>
    /// An active object of the prefab at path: a free one, or a new one; null when there is no prefab.
    /// </summary>
    public GameObject Create(string path)
    {
        Stack<GameObject> free;
        if (m_Free.TryGetValue(path, out free))
        {
            while (free.Count > 0)
            {
                GameObject obj = free.Pop();
                if (obj)
                {
                    obj.SetActive(true);
                    return obj;
                }
            }
        }
        GameObject perfab = Resources.Load<GameObject>(path);
        if (!perfab)
        {
            return null;
        }
        GameObject made = GameObject.Instantiate(perfab);
        m_Paths[made] = path;
        return made;
    }

    /// <summary>
    /// Takes the object back (inactive) and returns true, or returns false for an object that the
    /// pool won't keep, which the caller then destroys.
    /// </summary>
    public bool Recycle(GameObject obj)
    {
        string path;
        if (!obj || UtilsGame.IsOnline() || !m_Paths.TryGetValue(obj, out path))
        {
            return false;
        }
        if (obj.activeSelf)
        {
            obj.SetActive(false);
            if (!m_Free.ContainsKey(path))
            {
                m_Free[path] = new Stack<GameObject>();
            }
            m_Free[path].Push(obj);
        }
        return true;
    }

    /// <summary>
    /// The scene's objects go with the scene.
    /// </summary>
    public void OnSceneUnloaded()
    {
        m_Free.Clear();
        m_Paths.Clear();
    }
}
