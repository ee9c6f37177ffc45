// In-process stand-in for Mirror's transport: a connection is one end of a pair inside this process and a sent message is a serialized byte array queued for the other end; no sockets, the only address is "localhost".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror;

public abstract class NetworkConnection
{
    static int nextConnectionId;

    public readonly int connectionId = ++nextConnectionId;
    public bool isReady;
    public bool isAuthenticated;
    public NetworkIdentity identity { get; internal set; }
    public readonly HashSet<NetworkIdentity> clientOwnedObjects = new HashSet<NetworkIdentity>();
    internal NetworkConnection peer;
    internal Action<byte[]> received;
    internal Action connected, disconnected;

    public string address => InProcessTransport.Address;
    public bool isConnected => peer != null;

    public void Send<T>(T message, int channelId = 0) where T : NetworkMessage
    {
        if (peer != null) InProcessTransport.Enqueue(peer, MessagePacking.Pack(message));
    }

    public void Disconnect() { InProcessTransport.Disconnect(this); }

    public override string ToString() { return "connection(" + connectionId + ")"; }
}

public class NetworkConnectionToClient : NetworkConnection { }

public class NetworkConnectionToServer : NetworkConnection { }

public static class MessagePacking
{
    public static int GetStableHashCode(this string text)
    {
        int hash = 23;
        foreach (char c in text) hash = unchecked(hash * 31 + c);
        return hash;
    }

    public static ushort GetId<T>() { return (ushort)typeof(T).FullName.GetStableHashCode(); }

    // message id, then the message through its generated writer
    public static byte[] Pack<T>(T message)
    {
        NetworkWriter writer = new NetworkWriter();
        writer.WriteUInt16(GetId<T>());
        writer.Write(message);
        return writer.ToArray();
    }
}

internal class MessageHandlers<TTarget>
{
    readonly Dictionary<ushort, Action<TTarget, NetworkReader>> handlers = new Dictionary<ushort, Action<TTarget, NetworkReader>>();

    public void Register<T>(Action<TTarget, T> handler) { handlers[MessagePacking.GetId<T>()] = (target, reader) => handler(target, reader.Read<T>()); }
    public void Clear() { handlers.Clear(); }

    public void Handle(TTarget target, byte[] data)
    {
        NetworkReader reader = new NetworkReader(data);
        ushort id = reader.ReadUInt16();
        Action<TTarget, NetworkReader> handler;
        if (!handlers.TryGetValue(id, out handler))
        {
            Debug.LogWarning("Unknown message id: " + id + " for " + target);
            return;
        }
        try
        {
            handler(target, reader);
        }
        catch (Exception e)
        {
            Debug.LogError("Exception in the handler of message " + id + " for " + target + ": " + e);
        }
    }
}

// Mirror's Transport: the active one is this process's transport below.
public class Transport
{
    public static Transport activeTransport = new Transport();

    public Uri ServerUri() { return new UriBuilder("inproc", InProcessTransport.Address, InProcessTransport.Port).Uri; }
}

public static class InProcessTransport
{
    public const string Address = "localhost";
    public const int Port = 7777;
    static readonly Queue<Action> events = new Queue<Action>();
    internal static bool listening;

    internal static void Enqueue(NetworkConnection to, byte[] data) { events.Enqueue(() => Deliver(to, data)); }

    internal static void Deliver(NetworkConnection to, byte[] data)
    {
        if (to.isConnected) to.received(data);
    }

    // the server end connects at once (as in Mirror's host mode); the client end hears of it on the next Update
    internal static void Connect(NetworkConnectionToServer client, string address, bool host)
    {
        if (!listening || address != Address)
        {
            Debug.LogWarning("No server listens at " + address + " in this process.");
            events.Enqueue(client.disconnected);
            return;
        }
        NetworkConnectionToClient server = new NetworkConnectionToClient { peer = client };
        server.received = data => NetworkServer.OnData(server, data);
        server.disconnected = () => NetworkServer.OnDisconnected(server);
        client.peer = server;
        events.Enqueue(() => { if (client.isConnected) client.connected(); });
        if (host) NetworkServer.localConnection = server;
        NetworkServer.OnConnected(server);
    }

    internal static void Disconnect(NetworkConnection connection)
    {
        NetworkConnection other = connection.peer;
        if (other == null) return;
        connection.peer = other.peer = null;
        events.Enqueue(connection.disconnected);
        events.Enqueue(other.disconnected);
    }

    // delivers queued events (messages sent by handlers are delivered in the same call), then sends changed SyncVars
    public static void Update()
    {
        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = 0; events.Count > 0 && i < 10000; i++) events.Dequeue()();
            NetworkServer.SendDirtySyncVars();
        }
    }
}
