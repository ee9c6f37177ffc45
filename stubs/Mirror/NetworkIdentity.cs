// Stand-in for Mirror's NetworkIdentity: the netId of a spawned object and its roles (server, client, local player, authority) in this process.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Mirror;

[DisallowMultipleComponent]
public sealed class NetworkIdentity : MonoBehaviour
{
    // one table for server and client: the client of this process shares the server's objects, as Mirror's host client does
    public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();

    public ulong sceneId;
    Guid m_AssetId;

    public uint netId { get; internal set; }
    public bool isServer { get; internal set; }
    public bool isClient { get; internal set; }
    public bool isLocalPlayer { get; internal set; }
    public bool hasAuthority { get; internal set; }
    public NetworkConnection connectionToClient { get; internal set; }

    // prefab and clones agree: the id is derived from the prefab's name
    public Guid assetId
    {
        get
        {
            if (m_AssetId == Guid.Empty)
            {
                m_AssetId = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(name.Replace("(Clone)", "").Trim())));
            }
            return m_AssetId;
        }
    }

    public NetworkBehaviour[] NetworkBehaviours { get { return GetComponents<NetworkBehaviour>(); } }

    internal void Call(Action<NetworkBehaviour> callback)
    {
        foreach (NetworkBehaviour behaviour in NetworkBehaviours)
        {
            try
            {
                callback(behaviour);
            }
            catch (Exception e)
            {
                Debug.LogError("Exception in a network callback of " + behaviour + ": " + e);
            }
        }
    }

    // each behaviour's SyncVars, length-prefixed so that a reader can skip a component
    internal ArraySegment<byte> Serialize(bool initialState)
    {
        NetworkWriter writer = new NetworkWriter();
        foreach (NetworkBehaviour behaviour in NetworkBehaviours)
        {
            NetworkWriter part = new NetworkWriter();
            try
            {
                behaviour.OnSerialize(part, initialState);
            }
            catch (Exception e)
            {
                Debug.LogError("OnSerialize failed for " + behaviour + ": " + e.Message);
                part.Reset();
            }
            writer.WriteBytesAndSizeSegment(part.ToArraySegment());
        }
        return writer.ToArraySegment();
    }

    void OnDestroy()
    {
        NetworkIdentity entry;
        if (netId != 0 && spawned.TryGetValue(netId, out entry) && ReferenceEquals(entry, this))
        {
            NetworkServer.UnSpawn(this);
        }
    }
}
