// Stand-in for Mirror's NetworkManager: starts and stops the server and the client of this process and calls the overridable steps in Mirror's order.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirror;

public enum NetworkManagerMode { Offline, ServerOnly, ClientOnly, Host }

public enum PlayerSpawnMethod { Random, RoundRobin }

public class NetworkManager : MonoBehaviour
{
    public bool dontDestroyOnLoad = true;
    public string offlineScene = "";
    public string onlineScene = "";
    public string networkAddress = "localhost";
    public int maxConnections = 100;
    public GameObject playerPrefab;
    public bool autoCreatePlayer = true;
    public PlayerSpawnMethod playerSpawnMethod;

    public static List<Transform> startPositions = new List<Transform>();
    public static int startPositionIndex;
    public static NetworkManager singleton { get; private set; }
    public static string networkSceneName { get; protected set; } = "";

    public NetworkManagerMode mode { get; private set; }
    public bool isNetworkActive => NetworkServer.active || NetworkClient.active;

    bool finishStartHostPending;
    bool loadingScene;

    /// <summary>
    /// Here this only clamps maxConnections. Mirror's OnValidate also reports a playerPrefab that
    /// has no NetworkIdentity.
    /// </summary>
    public virtual void OnValidate() { maxConnections = Mathf.Max(maxConnections, 0); }

    public virtual void Awake()
    {
        if (!InitializeSingleton()) return;
        networkSceneName = offlineScene;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public virtual void Start() { }

    // Mirror's early update (receive before the scene's Update) and late update (send)
    void Update() { InProcessTransport.Update(); }

    public virtual void LateUpdate() { InProcessTransport.Update(); }

    public virtual void OnDestroy()
    {
        if (!ReferenceEquals(singleton, this)) return;
        SceneManager.sceneLoaded -= OnSceneLoaded;
        singleton = null;
    }

    /// <summary>
    /// Empty in this stub. Mirror sets Application.targetFrameRate to the server tick rate in
    /// server builds.
    /// </summary>
    public virtual void ConfigureServerFrameRate() { }

    public virtual void OnApplicationQuit()
    {
        if (NetworkClient.isConnected) StopClient();
        if (NetworkServer.active) StopServer();
    }

    bool InitializeSingleton()
    {
        if (ReferenceEquals(singleton, this)) return true;
        if (dontDestroyOnLoad)
        {
            if (singleton != null)
            {
                Debug.LogWarning("Multiple NetworkManagers detected in the scene. Only one NetworkManager can exist at a time. The duplicate NetworkManager will be destroyed.");
                Destroy(gameObject);
                return false;
            }
            DontDestroyOnLoad(gameObject);
        }
        singleton = this;
        return true;
    }

    public static bool IsSceneActive(string scene) { return SceneManager.GetActiveScene().name == scene; }

    void SetupServer()
    {
        InitializeSingleton();
        ConfigureServerFrameRate();
        NetworkServer.Listen(maxConnections);
        NetworkServer.OnConnectedEvent = OnServerConnectInternal;
        NetworkServer.OnDisconnectedEvent = OnServerDisconnect;
        NetworkServer.RegisterHandler<AddPlayerMessage>(OnServerAddPlayerInternal);
        NetworkServer.RegisterHandler<ReadyMessage>((conn, msg) => OnServerReady(conn));
        OnStartServer();
    }

    public void StartServer()
    {
        if (NetworkServer.active)
        {
            Debug.LogWarning("Server already started.");
            return;
        }
        mode = NetworkManagerMode.ServerOnly;
        SetupServer();
        if (IsServerOnlineSceneChangeNeeded()) ServerChangeScene(onlineScene);
    }

    bool IsServerOnlineSceneChangeNeeded() { return !string.IsNullOrEmpty(onlineScene) && !IsSceneActive(onlineScene) && onlineScene != offlineScene; }

    public void StartClient()
    {
        if (NetworkClient.active)
        {
            Debug.LogWarning("Client already started.");
            return;
        }
        InitializeSingleton();
        // a client of this process's own server is its host client
        if (NetworkServer.active && networkAddress == InProcessTransport.Address)
        {
            mode = NetworkManagerMode.Host;
            FinishStartHost();
            return;
        }
        mode = NetworkManagerMode.ClientOnly;
        NetworkClient.Connect(networkAddress);
        RegisterClientMessages();
        OnStartClient();
    }

    public void StartHost()
    {
        if (NetworkServer.active || NetworkClient.active)
        {
            Debug.LogWarning("Server or Client already started.");
            return;
        }
        mode = NetworkManagerMode.Host;
        SetupServer();
        OnStartHost();
        if (IsServerOnlineSceneChangeNeeded())
        {
            finishStartHostPending = true;
            ServerChangeScene(onlineScene);
        }
        else
        {
            FinishStartHost();
        }
    }

    void FinishStartHost()
    {
        NetworkClient.ConnectHost();
        RegisterClientMessages();
        OnStartClient();
    }

    void RegisterClientMessages()
    {
        NetworkClient.OnConnectedEvent = () => OnClientConnect(NetworkClient.connection);
        NetworkClient.OnDisconnectedEvent = () => OnClientDisconnect(NetworkClient.connection);
        NetworkClient.RegisterHandler<NotReadyMessage>((conn, msg) => { NetworkClient.ready = false; OnClientNotReady(conn); });
        // the host client is already in the server's scene
        NetworkClient.RegisterHandler<SceneMessage>((conn, msg) => { }, false);
    }

    public void StopHost()
    {
        OnStopHost();
        StopClient();
        StopServer();
    }

    public void StopServer()
    {
        if (!NetworkServer.active) return;
        OnStopServer();
        NetworkServer.Shutdown();
        mode = NetworkManagerMode.Offline;
        if (!string.IsNullOrEmpty(offlineScene)) ServerChangeScene(offlineScene);
        startPositionIndex = 0;
        networkSceneName = "";
    }

    public void StopClient()
    {
        if (!NetworkClient.active) return;
        OnStopClient();
        NetworkClient.Disconnect();
        NetworkClient.Shutdown();
        if (mode == NetworkManagerMode.ClientOnly) mode = NetworkManagerMode.Offline;
        if (!NetworkServer.active && !string.IsNullOrEmpty(offlineScene) && !IsSceneActive(offlineScene)) SceneManager.LoadScene(offlineScene);
        networkSceneName = "";
    }

    // the scene loads at once; its sceneLoaded event finishes the change
    public virtual void ServerChangeScene(string newSceneName)
    {
        if (string.IsNullOrEmpty(newSceneName))
        {
            Debug.LogError("ServerChangeScene empty scene name");
            return;
        }
        NetworkServer.SetAllClientsNotReady();
        networkSceneName = newSceneName;
        OnServerChangeScene(newSceneName);
        startPositionIndex = 0;
        startPositions.Clear();
        if (NetworkServer.active) NetworkServer.SendToAll(new SceneMessage { sceneName = newSceneName });
        loadingScene = true;
        SceneManager.LoadScene(newSceneName);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
    {
        if (!loadingScene) return;
        loadingScene = false;
        if (mode == NetworkManagerMode.Offline) return;
        if (finishStartHostPending)
        {
            finishStartHostPending = false;
            FinishStartHost();
        }
        OnServerSceneChanged(networkSceneName);
        if (NetworkClient.isConnected) OnClientSceneChanged(NetworkClient.connection);
    }

    public Transform GetStartPosition()
    {
        startPositions.RemoveAll(t => t == null);
        if (startPositions.Count == 0) return null;
        if (playerSpawnMethod == PlayerSpawnMethod.Random) return startPositions[Random.Range(0, startPositions.Count)];
        return startPositions[startPositionIndex++ % startPositions.Count];
    }

    public static void RegisterStartPosition(Transform start) { startPositions.Add(start); }
    public static void UnRegisterStartPosition(Transform start) { startPositions.Remove(start); }

    void OnServerConnectInternal(NetworkConnection conn)
    {
        // There is no authenticator step, so every connection counts as authenticated as soon as
        // it connects. Mirror does the same only when no authenticator is assigned.
        conn.isAuthenticated = true;
        if (!string.IsNullOrEmpty(networkSceneName) && networkSceneName != offlineScene) conn.Send(new SceneMessage { sceneName = networkSceneName });
        OnServerConnect(conn);
    }

    void OnServerAddPlayerInternal(NetworkConnection conn, AddPlayerMessage msg)
    {
        if (conn.identity != null) Debug.LogError("There is already a player for this connection.");
        else OnServerAddPlayer(conn);
    }

    public virtual void OnServerConnect(NetworkConnection conn) { }
    public virtual void OnServerDisconnect(NetworkConnection conn) { NetworkServer.DestroyPlayerForConnection(conn); }
    public virtual void OnServerReady(NetworkConnection conn) { NetworkServer.SetClientReady(conn); }

    public virtual void OnServerAddPlayer(NetworkConnection conn)
    {
        if (playerPrefab == null)
        {
            Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
            return;
        }
        Transform start = GetStartPosition();
        NetworkServer.AddPlayerForConnection(conn, start != null ? Instantiate(playerPrefab, start.position, start.rotation) : Instantiate(playerPrefab));
    }

    public virtual void OnServerChangeScene(string newSceneName) { }
    public virtual void OnServerSceneChanged(string sceneName) { }

    public virtual void OnClientConnect(NetworkConnection conn)
    {
        if (!NetworkClient.ready) NetworkClient.Ready();
        if (autoCreatePlayer) NetworkClient.AddPlayer();
    }

    public virtual void OnClientDisconnect(NetworkConnection conn) { StopClient(); }
    public virtual void OnClientNotReady(NetworkConnection conn) { }
    /// <summary>
    /// This stub never calls it, because the client's SceneMessage handler does nothing. Mirror
    /// calls it before a client loads the scene that the server named.
    /// </summary>
    public virtual void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling) { }

    public virtual void OnClientSceneChanged(NetworkConnection conn)
    {
        if (!NetworkClient.ready) NetworkClient.Ready();
        if (autoCreatePlayer && NetworkClient.localPlayer == null) NetworkClient.AddPlayer();
    }

    public virtual void OnStartServer() { }
    public virtual void OnStartHost() { }
    public virtual void OnStartClient() { }
    public virtual void OnStopServer() { }
    public virtual void OnStopHost() { }
    public virtual void OnStopClient() { }
}
