/*
 * Returns this object to the sound pool once its AudioSource stops after it was seen playing.
 * IsPlaying keeps a source that has not started yet from being recycled, and recycles it only
 * once.
 */
using UnityEngine;

public class SoundFunction : MonoBehaviour
{
     public string m_SoundPath;
     private bool IsPlaying; 
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        var audio = GetComponent<AudioSource>();
        if(null == audio) { return; }
        if (audio.isPlaying)
        {
            IsPlaying = true;
            return;
        }
         
        if(IsPlaying)
        {
            IsPlaying = false;
            SoundsPool.get().Recycle(this.gameObject);
        }
        
    }
}
