/*
 * Lobby screen for LAN rooms: it lists servers found by the RoomListFindout component on the
 * NetworkManager, one row per server id, and lets the player host or join. A connecting overlay
 * shows while hosting or joining starts and is hidden by the network callbacks or a failed host
 * start. When UtilsGame.IsSteamMG is true, discovery, hosting and the client start are skipped
 * here.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RobbyPanel : MonoBehaviour
{
    public SceneSwiter m_SceneSwiter;
    public GameObject m_List;
    public RobbyPanelItem m_RobbyItemPerfab;

    // 房间组件
    public RoomListFindout m_FindoutDiscovery;
    // 康奈特提示
    public GameObject m_ConnectingPanel;

    /// <summary>
    /// Rows keyed by DiscoveryResponse.serverId, so repeated announcements from one server update
    /// one row.
    /// </summary>
    private readonly Dictionary<int, RobbyPanelItem> discoveredServers = new Dictionary<int, RobbyPanelItem>();

    void Awake()
    {
        m_FindoutDiscovery = NetworkManager.singleton.GetComponent<RoomListFindout>();
        // Discovering
        m_FindoutDiscovery.OnServerFound.AddListener(OnDiscoveredServer);
        // These assignments cast the singleton to OnlineManager; with any other manager type the
        // cast gives null and the assignment throws.
        if (!UtilsGame.IsSteamMG())
        {
            (NetworkManager.singleton as OnlineManager).OnClientConnectCallback = OnClientConnect;
            (NetworkManager.singleton as OnlineManager).OnServerConnectCallback = OnServerConnect;
            (NetworkManager.singleton as OnlineManager).OnClientStopedCallback = OnClientStopConnect;
            (NetworkManager.singleton as OnlineManager).OnHostStopedCallback = OnHostStopConnect;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        // Each time the panel becomes visible the list is rebuilt from a fresh discovery.
        OnRefreshClicked();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        m_FindoutDiscovery.OnServerFound.RemoveListener(OnDiscoveredServer);
    }

    public void OnRefreshClicked()
    {
        // Rows are destroyed before the dictionary is cleared, so no row outlives its entry.
        foreach (var iter in discoveredServers)
        {
            Destroy(iter.Value.gameObject);
        }
        discoveredServers.Clear();
        if (!UtilsGame.IsSteamMG())
        {
            m_FindoutDiscovery.StartDiscovery();
        }
    }

    public void OnCreateRoomClicked()
    {
        if (!UtilsGame.IsSteamMG())
        {
            m_FindoutDiscovery.StopDiscovery();
            if (m_ConnectingPanel)
            {
                m_ConnectingPanel.gameObject.SetActive(true);
            }
            try
            {

                // An exception from starting the host or advertising lands in the catch, which
                // hides the overlay and shows a red error.
                NetworkManager.singleton.StartHost();
                m_FindoutDiscovery.roomName = Commander.Instance.m_Name + "'s room";
                m_FindoutDiscovery.AdvertiseServer();
            }
            catch
            {
                if (m_ConnectingPanel)
                {
                    m_ConnectingPanel.gameObject.SetActive(false);
                }
                MessageShow.Instance.Messaage("创建失败，我也不知道为啥！", new Vector4(1, 0, 0, 1));
            }
        }
    }

    // 添加已经发现的服务端
    public void OnDiscoveredServer(DiscoveryResponse info)
    {
        // Rooms already in play are hidden, not removed, so they reappear in place if they
        // announce again while not playing.
        if (info.isPlaying)
        {
            if (discoveredServers.ContainsKey(info.serverId))
            {
                discoveredServers[info.serverId].gameObject.SetActive(false);
            }
            return;
        }
        RobbyPanelItem item = null;
        // New server ids get a row whose join button calls OnConnectClicked.
        if (!discoveredServers.ContainsKey(info.serverId))
        {
            item = Instantiate(m_RobbyItemPerfab);
            item.transform.SetParent(m_List.transform);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.OnJoint = OnConnectClicked;
            discoveredServers[info.serverId] = item;
        }
        item = discoveredServers[info.serverId];
        if (!item.gameObject.activeSelf)
        {
            item.gameObject.SetActive(true);
        }
        item.Info = info;
    }

    public void OnConnectClicked(DiscoveryResponse info)
    {
        if (!UtilsGame.IsSteamMG())
        {
            Debug.Log("joint host : " + info.host);
            NetworkManager.singleton.networkAddress = info.host;
            NetworkManager.singleton.StartClient();
        }
        // The overlay stays up until one of the connect or stop callbacks hides it.
        if (m_ConnectingPanel)
        {
            m_ConnectingPanel.gameObject.SetActive(true);
        }
    }
    // 连接成功回调
    void OnClientConnect()
    {
        if (m_ConnectingPanel)
        {
            m_ConnectingPanel.gameObject.SetActive(false);
        }
    }
    void OnServerConnect()
    {
        if (m_ConnectingPanel)
        {
            m_ConnectingPanel.gameObject.SetActive(false);
        }
    }
    void OnClientStopConnect()
    {
        if (m_ConnectingPanel)
        {
            m_ConnectingPanel.gameObject.SetActive(false);
        }
    }
    void OnHostStopConnect()
    {
        if (m_ConnectingPanel)
        {
            m_ConnectingPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Requires a selected ship; offline it only shows this panel, online it goes to the
    /// NetworkManager's online scene.
    /// </summary>
    public void OnEnabledClicked()
    {
        if (!UtilsGame.CheckSelectShip())
        {
            return;
        }
        if (!UtilsGame.IsOnline())
        {
            gameObject.SetActive(true);
            return;
        }
        m_SceneSwiter.switchScene(NetworkManager.singleton.onlineScene);
    }

}
