// Stand-in for Mirror's NetworkClient: the client of this process. It shares the server's objects, as Mirror's host client does; a server in another process is out of reach.
using System;
using System.Collections.Generic;
using System.Reflection;
using Mirror.RemoteCalls;
using UnityEngine;

namespace Mirror;

public static class NetworkClient
{
    static readonly MessageHandlers<NetworkConnection> handlers = new MessageHandlers<NetworkConnection>();

    public static NetworkConnection connection { get; private set; }
    /// <summary>
    /// In this stub active stays true after Disconnect, since only Shutdown clears connection,
    /// while Mirror's turns false once the client disconnects.
    /// </summary>
    public static bool active => connection != null;
    public static bool isConnected { get; private set; }
    public static bool ready { get; internal set; }
    public static NetworkIdentity localPlayer { get; private set; }
    public static readonly Dictionary<Guid, GameObject> prefabs = new Dictionary<Guid, GameObject>();
    public static Dictionary<uint, NetworkIdentity> spawned => NetworkIdentity.spawned;
    public static Action OnConnectedEvent;
    public static Action OnDisconnectedEvent;

    // the connection that a weaver-style command goes out on: this client's, or an in-process test client's inside LocalTestClient.Run
    internal static NetworkConnection runAs;
    internal static NetworkConnection commandConnection => runAs ?? (isConnected ? connection : null);

    public static void Connect(string address) { Start(address, false); }
    public static void ConnectHost() { Start(InProcessTransport.Address, true); }

    static void Start(string address, bool host)
    {
        RegisterHandler<SpawnMessage>(OnSpawn);
        RegisterHandler<ObjectDestroyMessage>((conn, msg) => { if (localPlayer != null && localPlayer.netId == msg.netId) localPlayer = null; });
        RegisterHandler<RpcMessage>(OnRpc);
        // the objects are the server's own, so their spawn bracket, hiding and SyncVars need nothing here
        RegisterHandler<ObjectSpawnStartedMessage>((conn, msg) => { });
        RegisterHandler<ObjectSpawnFinishedMessage>((conn, msg) => { });
        RegisterHandler<ObjectHideMessage>((conn, msg) => { });
        RegisterHandler<UpdateVarsMessage>((conn, msg) => { });
        NetworkConnectionToServer client = new NetworkConnectionToServer();
        client.received = data => { if (client == connection) handlers.Handle(client, data); };
        client.connected = () => { if (client == connection) { isConnected = true; OnConnectedEvent?.Invoke(); } };
        client.disconnected = () => { if (client == connection) { isConnected = ready = false; OnDisconnectedEvent?.Invoke(); } };
        connection = client;
        InProcessTransport.Connect(client, address, host);
    }

    public static void Disconnect()
    {
        isConnected = ready = false;
        connection?.Disconnect();
    }

    public static void Shutdown()
    {
        foreach (NetworkIdentity identity in spawned.Values)
            if (identity != null) identity.isClient = identity.isLocalPlayer = identity.hasAuthority = false;
        handlers.Clear();
        connection = null;
        localPlayer = null;
        isConnected = ready = false;
        OnConnectedEvent = OnDisconnectedEvent = null;
    }

    /// <summary>
    /// This stub ignores requireAuthentication, which in Mirror makes the handler drop messages
    /// from an unauthenticated connection.
    /// </summary>
    public static void RegisterHandler<T>(Action<NetworkConnection, T> handler, bool requireAuthentication = true) where T : NetworkMessage { handlers.Register(handler); }

    public static void RegisterPrefab(GameObject prefab)
    {
        NetworkIdentity identity = prefab.GetComponent<NetworkIdentity>();
        // In this stub a prefab without a NetworkIdentity gets one added, while Mirror logs an
        // error and does not register it.
        prefabs[(identity != null ? identity : prefab.AddComponent<NetworkIdentity>()).assetId] = prefab;
    }

    public static bool Ready()
    {
        if (ready || connection == null) return false;
        ready = connection.isReady = true;
        connection.Send(new ReadyMessage());
        return true;
    }

    public static bool AddPlayer()
    {
        if (!ready)
        {
            Debug.LogError("AddPlayer requires a ready client connection.");
            return false;
        }
        connection.Send(new AddPlayerMessage());
        return true;
    }

    // the object is the server's own (shared in this process): it gains its client roles
    static void OnSpawn(NetworkConnection conn, SpawnMessage msg)
    {
        NetworkIdentity identity;
        if (!spawned.TryGetValue(msg.netId, out identity) || identity == null)
        {
            Debug.LogError("Spawn message for netId " + msg.netId + ": this process doesn't hold that object.");
            return;
        }
        if (!identity.isClient)
        {
            identity.isClient = true;
            identity.Call(b => b.OnStartClient());
        }
        // In this stub authority only accumulates, while Mirror sets hasAuthority to the message's
        // isOwner, so a later spawn there can revoke it.
        identity.hasAuthority |= msg.isOwner;
        if (msg.isLocalPlayer)
        {
            localPlayer = identity;
            if (!identity.isLocalPlayer)
            {
                identity.isLocalPlayer = true;
                identity.Call(b => b.OnStartLocalPlayer());
            }
        }
    }

    static void OnRpc(NetworkConnection conn, RpcMessage msg)
    {
        NetworkIdentity identity;
        if (!spawned.TryGetValue(msg.netId, out identity) || identity == null) return;
        NetworkBehaviour behaviour = identity.NetworkBehaviours[msg.componentIndex];
        MethodInfo method = RemoteCallHelper.GetMethod(behaviour.GetType(), msg.functionHash);
        method?.Invoke(behaviour, RemoteCallHelper.ReadArgs(method, msg.payload));
    }
}
