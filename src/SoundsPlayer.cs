/*
 * Plays one randomly chosen source from a list of AudioSources, on demand or once at Start when
 * WakePlay is set. An empty list or a missing entry plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundsPlayer : MonoBehaviour
{
    public List<AudioSource> m_Audios = new List<AudioSource>();
    public bool WakePlay = false;
    void Start()
    {
        if(WakePlay)
        {
            Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play()
    {
        if (m_Audios.Count == 0)
        {
            return;
        }
        int index = Random.Range(0, m_Audios.Count);
        if (m_Audios[index])
        {
            m_Audios[index].Play();
        }
    }
}
