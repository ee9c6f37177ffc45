// Stand-in for Mirror's NetworkServer: the server side of this process (connections, spawned objects, message handlers, commands, SyncVar updates).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirror.RemoteCalls;
using UnityEngine;

namespace Mirror;

public static class NetworkServer
{
    static readonly MessageHandlers<NetworkConnection> handlers = new MessageHandlers<NetworkConnection>();
    static uint nextNetId = 1;

    public static bool active { get; private set; }
    public static int maxConnections;
    public static NetworkConnectionToClient localConnection { get; internal set; }
    public static readonly Dictionary<int, NetworkConnectionToClient> connections = new Dictionary<int, NetworkConnectionToClient>();
    public static Dictionary<uint, NetworkIdentity> spawned => NetworkIdentity.spawned;
    public static Action<NetworkConnection> OnConnectedEvent;
    public static Action<NetworkConnection> OnDisconnectedEvent;

    static List<NetworkConnectionToClient> Ready => connections.Values.Where(c => c.isReady).ToList();

    public static void Listen(int maxConns)
    {
        maxConnections = maxConns;
        InProcessTransport.listening = active = true;
        RegisterHandler<ReadyMessage>((conn, msg) => SetClientReady(conn));
        RegisterHandler<CommandMessage>(OnCommandMessage);
    }

    public static void Shutdown()
    {
        foreach (NetworkConnectionToClient conn in connections.Values.ToList()) conn.Disconnect();
        connections.Clear();
        localConnection = null;
        foreach (NetworkIdentity identity in spawned.Values.ToList())
            if (identity != null && identity.sceneId == 0) UnityEngine.Object.Destroy(identity.gameObject);
        spawned.Clear();
        handlers.Clear();
        InProcessTransport.listening = active = false;
        OnConnectedEvent = OnDisconnectedEvent = null;
    }

    // a second client connection of this process: another player, for tests and the host's commands
    public static LocalTestClient AddLocalTestClient(Action<LocalTestClient> onConnect = null) { return new LocalTestClient(InProcessTransport.Address, onConnect); }

    /// <summary>
    /// The requireAuthentication argument is ignored. Mirror drops such a message from an
    /// unauthenticated connection and disconnects that connection.
    /// </summary>
    public static void RegisterHandler<T>(Action<NetworkConnection, T> handler, bool requireAuthentication = true) where T : NetworkMessage { handlers.Register(handler); }

    internal static void OnConnected(NetworkConnectionToClient conn)
    {
        if (connections.Count >= maxConnections)
        {
            Debug.LogWarning("Server full, kicked client " + conn);
            conn.Disconnect();
            return;
        }
        connections[conn.connectionId] = conn;
        OnConnectedEvent?.Invoke(conn);
    }

    internal static void OnDisconnected(NetworkConnectionToClient conn)
    {
        if (!connections.Remove(conn.connectionId)) return;
        if (conn == localConnection) localConnection = null;
        if (OnDisconnectedEvent != null) OnDisconnectedEvent(conn); else DestroyPlayerForConnection(conn);
    }

    internal static void OnData(NetworkConnectionToClient conn, byte[] data)
    {
        if (connections.ContainsKey(conn.connectionId)) handlers.Handle(conn, data);
    }

    static void OnCommandMessage(NetworkConnection conn, CommandMessage msg)
    {
        NetworkIdentity identity;
        if (!spawned.TryGetValue(msg.netId, out identity) || identity == null)
        {
            Debug.LogWarning("Spawned object not found when handling Command message [netId=" + msg.netId + "]");
            return;
        }
        NetworkBehaviour behaviour = identity.NetworkBehaviours[msg.componentIndex];
        MethodInfo method = RemoteCallHelper.GetMethod(behaviour.GetType(), msg.functionHash);
        if (method == null || RemoteCallHelper.RequiresAuthority(method) && identity.connectionToClient != conn)
        {
            Debug.LogWarning("Command " + msg.functionHash + " refused for object without authority [netId=" + msg.netId + "]");
            return;
        }
        method.Invoke(behaviour, RemoteCallHelper.ReadArgs(method, msg.payload));
    }

    public static void SendToAll<T>(T message, int channelId = 0) where T : NetworkMessage
    {
        // The channelId argument is ignored here and in SendToReady. Mirror sends on the given
        // channel.
        foreach (NetworkConnectionToClient conn in connections.Values) conn.Send(message);
    }

    public static void SendToReady<T>(T message, int channelId = 0) where T : NetworkMessage
    {
        foreach (NetworkConnectionToClient conn in Ready) conn.Send(message);
    }

    public static void SetClientReady(NetworkConnection conn)
    {
        if (conn.isReady) return;
        conn.isReady = true;
        conn.Send(new ObjectSpawnStartedMessage());
        foreach (NetworkIdentity identity in spawned.Values.ToList())
            if (identity != null && identity.gameObject.activeSelf) SendSpawnMessage(identity, conn);
        conn.Send(new ObjectSpawnFinishedMessage());
    }

    // the host's own client hears of it at once, so that it is not ready when the new scene has loaded
    public static void SetClientNotReady(NetworkConnection conn)
    {
        if (!conn.isReady) return;
        conn.isReady = false;
        if (conn == localConnection) InProcessTransport.Deliver(conn.peer, MessagePacking.Pack(new NotReadyMessage()));
        else conn.Send(new NotReadyMessage());
    }

    public static void SetAllClientsNotReady()
    {
        foreach (NetworkConnectionToClient conn in connections.Values.ToList()) SetClientNotReady(conn);
    }

    static NetworkIdentity GetIdentity(GameObject obj)
    {
        NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
        // A GameObject without a NetworkIdentity gets one added here. Mirror logs an error and
        // refuses to spawn or add it as a player.
        return identity != null ? identity : obj.AddComponent<NetworkIdentity>();
    }

    public static void Spawn(GameObject obj, NetworkConnection ownerConnection = null)
    {
        if (!active)
        {
            Debug.LogError("SpawnObject for " + obj + ", NetworkServer is not active. Cannot spawn objects without an active server.");
            return;
        }
        NetworkIdentity identity = GetIdentity(obj);
        if (spawned.ContainsKey(identity.netId)) return;
        identity.netId = nextNetId++;
        identity.isServer = true;
        if (ownerConnection != null) SetOwner(identity, ownerConnection);
        spawned[identity.netId] = identity;
        identity.Call(b => b.OnStartServer());
        foreach (NetworkConnectionToClient conn in Ready) SendSpawnMessage(identity, conn);
    }

    static void SetOwner(NetworkIdentity identity, NetworkConnection conn)
    {
        identity.connectionToClient = conn;
        conn.clientOwnedObjects.Add(identity);
    }

    static void SendSpawnMessage(NetworkIdentity identity, NetworkConnection conn)
    {
        Transform t = identity.transform;
        conn.Send(new SpawnMessage { netId = identity.netId, isLocalPlayer = conn.identity == identity, isOwner = identity.connectionToClient == conn, sceneId = identity.sceneId,
            assetId = identity.assetId, position = t.localPosition, rotation = t.localRotation, scale = t.localScale, payload = identity.Serialize(true) });
    }

    // makes the object the connection's player and spawns it there (or sends it again)
    static void SetPlayer(NetworkConnection conn, NetworkIdentity identity)
    {
        conn.identity = identity;
        SetOwner(identity, conn);
        if (spawned.ContainsKey(identity.netId)) SendSpawnMessage(identity, conn);
        else Spawn(identity.gameObject, conn);
    }

    public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player)
    {
        if (conn.identity != null)
        {
            Debug.Log("AddPlayer: player object already exists");
            return false;
        }
        SetClientReady(conn);
        SetPlayer(conn, GetIdentity(player));
        return true;
    }

    public static bool ReplacePlayerForConnection(NetworkConnection conn, GameObject player, bool keepAuthority = false)
    {
        NetworkIdentity identity = GetIdentity(player), previous = conn.identity;
        if (previous != null && previous != identity && !keepAuthority)
        {
            previous.connectionToClient = null;
            conn.clientOwnedObjects.Remove(previous);
        }
        SetPlayer(conn, identity);
        return true;
    }

    public static void DestroyPlayerForConnection(NetworkConnection conn)
    {
        foreach (NetworkIdentity identity in conn.clientOwnedObjects.ToList())
            if (identity != null) Destroy(identity.gameObject);
        conn.clientOwnedObjects.Clear();
        conn.identity = null;
    }

    public static void Destroy(GameObject obj)
    {
        NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
        if (identity != null) UnSpawn(identity);
        UnityEngine.Object.Destroy(obj);
    }

    // forgets a spawned object and tells the clients (Destroy, or the object's own OnDestroy)
    internal static void UnSpawn(NetworkIdentity identity)
    {
        if (!spawned.Remove(identity.netId)) return;
        identity.Call(b => b.OnStopServer());
        SendToReady(new ObjectDestroyMessage { netId = identity.netId });
        NetworkConnection owner = identity.connectionToClient;
        if (owner != null)
        {
            owner.clientOwnedObjects.Remove(identity);
            if (owner.identity == identity) owner.identity = null;
        }
        identity.isServer = false;
    }

    // objects are shared inside this process, so only the in-process test clients need the changed SyncVars
    internal static void SendDirtySyncVars()
    {
        if (!active) return;
        foreach (NetworkIdentity identity in spawned.Values.ToList())
        {
            if (identity == null || !identity.NetworkBehaviours.Any(b => b.syncVarDirtyBits != 0)) continue;
            UpdateVarsMessage msg = new UpdateVarsMessage { netId = identity.netId, payload = identity.Serialize(false) };
            foreach (NetworkBehaviour behaviour in identity.NetworkBehaviours) behaviour.ClearAllDirtyBits();
            foreach (NetworkConnectionToClient conn in Ready) if (conn != localConnection) conn.Send(msg);
        }
    }
}
