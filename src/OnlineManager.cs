/*
 * Runs the networked room and match on top of Mirror's room manager. When the server starts, it
 * registers OnCreateShip for ship messages. Each client, once connected, sends its selected ship,
 * and the server answers by creating that connection's player object: a room player while the room
 * scene is active, or a ship rebuilt from the message otherwise. On the move to gameplay,
 * OnRoomServerCreateGamePlayer turns each room player's stored ship message into a spawned ship
 * that the client controls.
 */
using UnityEngine;
using UnityEngine.Events;
using Mirror;

public class OnlineManager : NetworkRoomManager
{
    public Callback OnClientConnectCallback;
    public Callback OnServerConnectCallback;
    public Callback OnClientStopedCallback;
    public Callback OnHostStopedCallback;
    public GameObject m_RoomPlayerPerfab;
    public override void OnValidate()
    {
        base.OnValidate();
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void ConfigureServerFrameRate()
    {
        base.ConfigureServerFrameRate();
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
    }

    public override void ServerChangeScene(string newSceneName)
    {
        base.ServerChangeScene(newSceneName);
    }

    public void ReturnToRoom()
    {
        // Every room slot is expected to be a PlayerNetwork, and a RoomListFindout component must
        // sit on this same object.
        for (int i = 0; i < roomSlots.Count; i++)
        {
            PlayerNetwork player = roomSlots[i] as PlayerNetwork;
            player.Networkm_IsDeath = false;
        }
        GetComponent<RoomListFindout>().isPlaying = false;
        ServerChangeScene(RoomScene);
    }
    /// <summary>
    /// Same death-flag reset as ReturnToRoom, but it marks the room as playing and loads
    /// GameplayScene instead of RoomScene.
    /// </summary>
    public void ChangeToGame()
    {
        for (int i = 0; i < roomSlots.Count; i++)
        {
            PlayerNetwork player = roomSlots[i] as PlayerNetwork;
            player.Networkm_IsDeath = false;
        }
        GetComponent<RoomListFindout>().isPlaying = true;
        ServerChangeScene(GameplayScene);
    }

    /// <summary>
    /// Empty overrides like this one, which skip base, replace Mirror's default handling with
    /// nothing instead of adding to it.
    /// </summary>
    public override void OnServerChangeScene(string newSceneName)
    {
    }

    public override void OnServerSceneChanged(string sceneName)
    {
    }

    public override void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling)
    {
    }
    public override void OnClientSceneChanged(NetworkConnection conn)
    {
        base.OnClientSceneChanged(conn);
    }

    public override void OnServerConnect(NetworkConnection conn)
    {
    }

    public override void OnServerReady(NetworkConnection conn)
    {
        base.OnServerReady(conn);
    }

    public override void OnServerAddPlayer(NetworkConnection conn)
    {
        base.OnServerAddPlayer(conn);
    }

    public override void OnServerDisconnect(NetworkConnection conn)
    {
        base.OnServerDisconnect(conn);
    }

    public override void OnClientConnect(NetworkConnection conn)
    {
        base.OnClientConnect(conn);
        // The selected ship is serialized and sent right after connecting. The server's
        // OnCreateShip handler, registered in OnStartServer, turns it into this connection's
        // player object.
        ShipNetworkMessage message = Player.Instance.GetCurrentShip().SaveToNetworkMessage();
        conn.Send(message);
        if (OnClientConnectCallback != null)
        {
            OnClientConnectCallback();
        }
    }

    public override void OnClientDisconnect(NetworkConnection conn)
    {
        base.OnClientDisconnect(conn);
    }

    public override void OnClientNotReady(NetworkConnection conn)
    {
    }

    public override void OnStartHost()
    {
    }

    public override void OnStartServer()
    {
        base.OnStartServer();
        NetworkServer.RegisterHandler<ShipNetworkMessage>(OnCreateShip, true);
        if(OnServerConnectCallback != null)
        {
            OnServerConnectCallback();
        }
    }

    private void OnCreateShip(NetworkConnection conn, ShipNetworkMessage message)
    {
        GameObject obj = null;

        // In the room scene the message content is not used. Every connection gets a copy of
        // m_RoomPlayerPerfab, and the room is marked not all-ready because the newcomer has not
        // readied yet.
        if (NetworkManager.IsSceneActive(RoomScene))
        {
            obj = GameObject.Instantiate(m_RoomPlayerPerfab);
            Ship ship = obj.GetComponent<Ship>();
            if (ship)
            {
                ship.Networkm_UpdateNetwork = true;
            }
            allPlayersReady = false;
        }
        else
        {
            // Outside the room, the ship is rebuilt from the message and its object is registered
            // as a prefab with NetworkClient.
            Ship ship = Ship.LoadByNetworkMessage(message);
            ship.Networkm_UpdateNetwork = true;
            NetworkClient.RegisterPrefab(ship.gameObject);
            obj = ship.gameObject;
        }
        // Both branches make sure a PlayerNetwork component is present before the object becomes
        // this connection's player.
        if (obj.GetComponent<PlayerNetwork>() == null)
        {
            obj.AddComponent<PlayerNetwork>();
        }
        NetworkServer.AddPlayerForConnection(conn, obj);
    }

    public override void OnStartClient()
    {
    }

    public override void OnStopHost()
    {
        if (OnHostStopedCallback != null)
        {
            OnHostStopedCallback();
        }
    }

    public override void OnStopServer()
    {
        if (OnHostStopedCallback != null)
        {
            OnHostStopedCallback();
        }
    }

    public override void OnStopClient()
    {
        if (OnClientStopedCallback != null)
        {
            OnClientStopedCallback();
        }
    }

    public void OnStartClicked()
    {
        ServerChangeScene("OnlineFight");
    }

    public override GameObject OnRoomServerCreateGamePlayer(NetworkConnection conn, GameObject roomPlayer)
    {
        // Returns null when the room player lacks PlayerNetwork or its stored ship message does
        // not load into a Ship.
        PlayerNetwork player = roomPlayer.GetComponent<PlayerNetwork>();
        if (player)
        {
            // The influence is overwritten from InfluenceMG by slot index before the ship is
            // built, so the influence value the client sent is not used.
            player.m_CurrentShipMessage.m_ShipStruct.m_Influence = InfluenceMG.get().GetPlayer(player.index);
            Ship ship = Ship.LoadByNetworkMessage(player.m_CurrentShipMessage);
            if (ship)
            {
                ship.Networkm_UpdateNetwork = true;
                Transform start = GetStartPosition();
                if (start)
                {
                    Vector3 position = start.position;
                    // Z is forced to 0 so the ship stays on the 2D plane whatever depth the start
                    // point has. Without a start position, the ship keeps the transform it was
                    // loaded with.
                    position.z = 0.0f;
                    ship.transform.position = position;
                    ship.transform.rotation = start.rotation;
                    ship.transform.localScale = start.localScale;
                }
                if (ship.GetComponent<Driver>())
                {
                    ship.GetComponent<Driver>().m_IsManual = true;
                }
                if (ship.GetComponent<NetworkTransform>())
                {
                    // Manual driving plus client authority on NetworkTransform let the owning
                    // client move the ship and have its position synced from that client.
                    ship.GetComponent<NetworkTransform>().clientAuthority = true;
                }
                UtilsGame.SpawnInServer(ship.gameObject);
                // The room player keeps a reference to its game ship, and the ship's object is
                // returned as the connection's game player.
                player.Networkm_Ship = ship;
                return ship.gameObject;
            }
        }
        return null;
    }
}
