using UnityEngine;

public class LevelButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Level number this button stands for, defaulting to 1.
    /// </summary>
    public int m_Level = 1;
}
