using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwiter : MonoBehaviour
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
    /// Player data is saved before loading, because LoadScene replaces the current scene's objects.
    /// </summary>
    public void switchScene(string scene)
    {
        Player.Instance.save();
        SceneManager.LoadScene(scene);
    }
}
