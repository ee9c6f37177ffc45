// In-process stand-in for a Mirror client on another machine: a second client connection of this process with no world of its own. It reads every message back through the generated readers and logs it, readies up after each scene message as a client does after loading the scene, and sends what the caller gives it (messages, and weaver-style commands inside Run).
using System;
using System.Collections.Generic;
using System.Reflection;
using Mirror.RemoteCalls;
using UnityEngine;

namespace Mirror;

public class LocalTestClient
{
    static readonly MessageHandlers<LocalTestClient> handlers = new MessageHandlers<LocalTestClient>();

    public readonly NetworkConnectionToServer connection = new NetworkConnectionToServer();
    public readonly List<string> log = new List<string>();
    public readonly List<NetworkIdentity> owned = new List<NetworkIdentity>();
    public NetworkIdentity localPlayer;
    public bool ready;
    // what the game does on that machine: in OnClientConnect (send its ship) and once for each new local player, as OnStartLocalPlayer (upload its name)
    public Action<LocalTestClient> onConnect;
    public Action<NetworkIdentity> onLocalPlayer;
    // what the game does on that machine after each scene it loads (the player readies again back in the room)
    public Action<string> onScene;
    readonly HashSet<NetworkIdentity> started = new HashSet<NetworkIdentity>();
    bool connected;

    static LocalTestClient()
    {
        handlers.Register<SceneMessage>((c, m) => { c.log.Add("scene " + m.sceneName); c.SceneLoaded(); c.onScene?.Invoke(m.sceneName); });
        handlers.Register<NotReadyMessage>((c, m) => { c.ready = false; c.log.Add("not ready"); });
        handlers.Register<SpawnMessage>((c, m) => c.OnSpawn(m));
        handlers.Register<ObjectSpawnStartedMessage>((c, m) => { });
        handlers.Register<ObjectSpawnFinishedMessage>((c, m) => { });
        handlers.Register<ObjectDestroyMessage>((c, m) => c.log.Add("destroy " + m.netId));
        handlers.Register<ObjectHideMessage>((c, m) => c.log.Add("hide " + m.netId));
        handlers.Register<UpdateVarsMessage>((c, m) => c.log.Add("vars " + m.netId + " " + Vars(m.netId, m.payload)));
        handlers.Register<RpcMessage>((c, m) => c.OnRpc(m));
    }

    public LocalTestClient(string address, Action<LocalTestClient> onConnect = null)
    {
        this.onConnect = onConnect;
        connection.received = data => handlers.Handle(this, data);
        connection.connected = OnConnected;
        connection.disconnected = () => { ready = false; log.Add("disconnected"); };
        InProcessTransport.Connect(connection, address, false);
    }

    public bool isConnected => connection.isConnected;

    public void Send<T>(T message) where T : NetworkMessage { connection.Send(message); }

    public void Disconnect() { connection.Disconnect(); }

    // weaver-style commands called inside the action go out on this client's connection
    public void Run(Action action)
    {
        NetworkConnection previous = NetworkClient.runAs;
        NetworkClient.runAs = connection;
        try
        {
            action();
        }
        finally
        {
            NetworkClient.runAs = previous;
        }
    }

    public T Owned<T>() where T : Component
    {
        foreach (NetworkIdentity identity in owned)
        {
            T component = identity != null ? identity.GetComponent<T>() : null;
            if (component != null) return component;
        }
        return null;
    }

    void OnConnected()
    {
        log.Add("connected");
        NetworkManager manager = NetworkManager.singleton;
        if (manager == null || string.IsNullOrEmpty(manager.onlineScene) || manager.onlineScene == manager.offlineScene) SceneLoaded();
    }

    // as NetworkManager.OnClientConnect and OnClientSceneChanged: ready, the player if created automatically, then the game's part
    void SceneLoaded()
    {
        if (!ready)
        {
            ready = true;
            Send(new ReadyMessage());
        }
        if (connected) return;
        connected = true;
        if (NetworkManager.singleton != null && NetworkManager.singleton.autoCreatePlayer) Send(new AddPlayerMessage());
        onConnect?.Invoke(this);
    }

    void OnSpawn(SpawnMessage msg)
    {
        NetworkIdentity identity;
        NetworkIdentity.spawned.TryGetValue(msg.netId, out identity);
        log.Add("spawn " + msg.netId + (msg.isLocalPlayer ? " local player " : msg.isOwner ? " owned " : " ") + Vars(msg.netId, msg.payload));
        if (identity == null) return;
        if (msg.isOwner && !owned.Contains(identity)) owned.Add(identity);
        if (msg.isLocalPlayer)
        {
            localPlayer = identity;
            if (started.Add(identity)) onLocalPlayer?.Invoke(identity);
        }
    }

    void OnRpc(RpcMessage msg)
    {
        NetworkIdentity identity;
        if (!NetworkIdentity.spawned.TryGetValue(msg.netId, out identity) || identity == null) return;
        MethodInfo method = RemoteCallHelper.GetMethod(identity.NetworkBehaviours[msg.componentIndex].GetType(), msg.functionHash);
        if (method != null) log.Add("rpc " + msg.netId + " " + method.Name.Substring(9) + "(" + string.Join(", ", RemoteCallHelper.ReadArgs(method, msg.payload)) + ")");
    }

    // the SyncVars as this client reads them, by the layout of the object's components
    static string Vars(uint netId, ArraySegment<byte> payload)
    {
        NetworkIdentity identity;
        if (!NetworkIdentity.spawned.TryGetValue(netId, out identity) || identity == null) return "";
        NetworkReader reader = new NetworkReader(payload);
        List<string> values = new List<string>();
        foreach (NetworkBehaviour behaviour in identity.NetworkBehaviours)
        {
            NetworkReader part = new NetworkReader(reader.ReadBytesAndSizeSegment());
            foreach (FieldInfo field in NetworkBehaviour.SyncVars(behaviour.GetType()))
                values.Add(field.Name + "=" + (part.Remaining > 0 ? RemoteCallHelper.ReadValue(part, field.FieldType) : "?"));
        }
        return string.Join(" ", values);
    }
}
