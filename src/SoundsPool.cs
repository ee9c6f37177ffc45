using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one-shot sounds from pooled objects (a prefab with an AudioSource and a SoundFunction);
/// the SoundFunction hands its object back through Recycle when the sound has ended.
/// </summary>
public class SoundsPool
{
    static SoundsPool s_Instance = new SoundsPool();
    Dictionary<string, Stack<GameObject>> m_Free = new Dictionary<string, Stack<GameObject>>();

    public static SoundsPool get()
    {
        return s_Instance;
    }

    public void Init()
    {
        OnSceneUnloaded();
    }

    /// <summary>
    /// Plays the sound prefab at path at position. Priority as AudioSource.priority (0 highest);
    /// a volume below 0 keeps the source's volume.
    /// </summary>
    public AudioSource PlaySound(string path, Vector3 position, int priority, float volume = -1f)
    {
        GameObject obj = null;
        Stack<GameObject> free;
        if (m_Free.TryGetValue(path, out free))
        {
            while (free.Count > 0 && !obj)
            {
                obj = free.Pop();
            }
        }
        if (!obj)
        {
            GameObject perfab = Resources.Load<GameObject>(path);
            if (!perfab || !perfab.GetComponent<SoundFunction>())
            {
                return null;
            }
            obj = GameObject.Instantiate(perfab);
            obj.GetComponent<SoundFunction>().m_SoundPath = path;
        }
        obj.transform.position = position;
        obj.SetActive(true);
        AudioSource audio = obj.GetComponent<AudioSource>();
        audio.priority = priority;
        if (volume >= 0)
        {
            audio.volume = volume;
        }
        audio.Play();
        return audio;
    }

    public void Recycle(GameObject obj)
    {
        obj.SetActive(false);
        string path = obj.GetComponent<SoundFunction>().m_SoundPath;
        if (!m_Free.ContainsKey(path))
        {
            m_Free[path] = new Stack<GameObject>();
        }
        m_Free[path].Push(obj);
    }

    public void OnSceneUnloaded()
    {
        m_Free.Clear();
    }
}
