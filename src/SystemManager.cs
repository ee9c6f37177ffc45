/*
 * Starts up the game when the scene wakes. It resets the time scale, initialises the pools and
 * factories, hooks the player's scene handlers and creates a network manager for the chosen mode.
 * Each frame it updates on-screen messages, and each physics step it keeps the canvas scale in
 * line with the player's setting. On destroy it clears the factories and pools.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;

public class SystemManager : MonoBehaviour
{
    public OnlineManager OnlineManagerCommonPerfab;
    public OnlineManager OnlineManagerSteamPerfab;

    public enum NetworkMode
    {
        MODE_COMMON = 0,
        MODE_STEAM = 1
    }

    public NetworkMode m_NetworkMode;

    void Awake()
    {
        Time.timeScale = 1f;

        BulletPool.get().Init();
        SoundsPool.get().Init();
        InfluenceMG.get().Init();

        ItemFactory.Instance.Init();
        ShipManager.Instance.Init();
        Commander.Instance.Miao();
        CharacterFactory.Instance.Miao();
        StockFactory.Instance.Miao();

        SceneManager.sceneLoaded += Player.Instance.OnSceneLoaded;
        SceneManager.sceneUnloaded += Player.Instance.OnUnSceneLoaded;

        // A manager is created only when none exists yet, so loading this scene again does not add
        // a second one.
        if (NetworkMode.MODE_COMMON == m_NetworkMode && null == NetworkManager.singleton)
        {
            Instantiate(OnlineManagerCommonPerfab);
        }

        if (NetworkMode.MODE_STEAM == m_NetworkMode && null == NetworkManager.singleton)
        {
            Instantiate(OnlineManagerSteamPerfab);
        }
    }

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        MessageShow.Instance.Update();
    }

    private void FixedUpdate()
    {
        //得到用户手动设置的比例
        if (Player.Instance.m_UIScale > 0f)
        {
            var canvas = UtilsUnity.GetCanvas();
            // The 0.01 tolerance skips setting the scale again when it already matches.
            if (canvas && Mathf.Abs(canvas.scaleFactor - Player.Instance.m_UIScale) > 0.01f)
            {
                canvas.scaleFactor = Player.Instance.m_UIScale;
            }
        }


        // A scale of zero or less means automatic. Below 1080 pixels high the factor is 1080
        // divided by the height, so 720 gives 1.5; at 1080 or more it is fixed at 2.
        if (Player.Instance.m_UIScale <= 0f)
        {
            var canvas = UtilsUnity.GetCanvas();
            if (canvas)
            {
                if (Screen.height < 1080)
                {
                    canvas.scaleFactor = 1080f / Screen.height;
                }
                else
                {
                    canvas.scaleFactor = 2;
                }
            }
        }
    }

    void OnDestroy()
    {
        ItemFactory.Instance.Clear();
        InfluenceMG.get().Clear();

        SceneManager.sceneLoaded -= Player.Instance.OnSceneLoaded;

        BulletPool.get().OnSceneUnloaded();
        SoundsPool.get().OnSceneUnloaded();
    }
}
