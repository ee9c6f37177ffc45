// Stand-in for Mirror's NetworkBehaviour: roles from the NetworkIdentity, SyncVars written with the generated writers, and weaver-style commands and RPCs sent as messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirror.RemoteCalls;
using UnityEngine;

namespace Mirror;

public abstract class NetworkBehaviour : MonoBehaviour
{
    public struct NetworkBehaviourSyncVar
    {
        public uint netId;
        public byte componentIndex;

        public NetworkBehaviourSyncVar(uint netId, int componentIndex)
        {
            this.netId = netId;
            this.componentIndex = (byte)componentIndex;
        }

        public NetworkBehaviour Find()
        {
            NetworkIdentity identity;
            if (netId == 0 || !NetworkIdentity.spawned.TryGetValue(netId, out identity) || identity == null)
            {
                return null;
            }
            NetworkBehaviour[] behaviours = identity.NetworkBehaviours;
            return componentIndex < behaviours.Length ? behaviours[componentIndex] : null;
        }
    }

    static readonly Dictionary<Type, FieldInfo[]> syncVarFields = new Dictionary<Type, FieldInfo[]>();

    public ulong syncVarDirtyBits { get; private set; }
    public NetworkIdentity netIdentity => GetComponent<NetworkIdentity>();
    public uint netId => netIdentity != null ? netIdentity.netId : 0;
    public bool isServer => netIdentity != null && netIdentity.isServer;
    public bool isClient => netIdentity != null && netIdentity.isClient;
    public bool isLocalPlayer => netIdentity != null && netIdentity.isLocalPlayer;
    public bool hasAuthority => netIdentity != null && netIdentity.hasAuthority;
    public NetworkConnection connectionToClient => netIdentity != null ? netIdentity.connectionToClient : null;
    public int ComponentIndex => Array.IndexOf(netIdentity.NetworkBehaviours, this);

    public virtual void OnStartServer() { }
    public virtual void OnStopServer() { }
    public virtual void OnStartClient() { }
    public virtual void OnStartLocalPlayer() { }

    public void SetDirtyBit(ulong dirtyBit) { syncVarDirtyBits |= dirtyBit; }
    public void ClearAllDirtyBits() { syncVarDirtyBits = 0; }

    protected bool SyncVarEqual<T>(T value, ref T fieldValue) { return EqualityComparer<T>.Default.Equals(value, fieldValue); }

    // what the weaver's Network<field> property setter does
    protected void SetSyncVar<T>(T value, ref T fieldValue, ulong dirtyBit)
    {
        // In this stub no hook named in [SyncVar] runs on a change, whereas the weaver's setter
        // calls it in host mode.
        if (!SyncVarEqual(value, ref fieldValue))
        {
            fieldValue = value;
            SetDirtyBit(dirtyBit);
        }
    }

    // the [SyncVar] fields, base class first, in declaration order
    internal static FieldInfo[] SyncVars(Type type)
    {
        FieldInfo[] fields;
        if (!syncVarFields.TryGetValue(type, out fields))
        {
            fields = type == typeof(NetworkBehaviour) ? new FieldInfo[0] : SyncVars(type.BaseType).Concat(type
                .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => f.IsDefined(typeof(SyncVarAttribute), true)).OrderBy(f => f.MetadataToken)).ToArray();
            syncVarFields[type] = fields;
        }
        return fields;
    }

    public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
    {
        // In this stub initialState and the dirty bits are ignored: every SyncVar is written and
        // true is returned, whereas Mirror's woven code writes only the dirty fields behind a mask
        // for deltas.
        foreach (FieldInfo field in SyncVars(GetType()))
        {
            RemoteCallHelper.WriteValue(writer, field.FieldType, field.GetValue(this));
        }
        return true;
    }

    // the weaver's Cmd body: the call travels from this process's client (or an in-process test client inside LocalTestClient.Run) to the server
    protected void SendCommandInternal(string functionName, params object[] args)
    {
        NetworkConnection connection = NetworkClient.commandConnection;
        // In this stub only a missing connection stops a command, while Mirror also checks
        // readiness and, with requiresAuthority, ownership.
        if (connection == null)
        {
            Debug.LogError("Command " + functionName + " called on " + name + " without an active client.");
            return;
        }
        connection.Send(new CommandMessage { netId = netId, componentIndex = ComponentIndex, functionHash = RemoteCallHelper.GetMethodHash(GetType(), functionName), payload = RemoteCallHelper.WriteArgs(GetType(), functionName, args) });
    }

    // the weaver's ClientRpc body: the server sends the call to every ready client
    protected void SendRPCInternal(string functionName, params object[] args)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function " + functionName + " called on client.");
            return;
        }
        // This stub ignores observers and includeOwner, which Mirror's RPC sending honours.
        NetworkServer.SendToReady(new RpcMessage { netId = netId, componentIndex = ComponentIndex, functionHash = RemoteCallHelper.GetMethodHash(GetType(), functionName), payload = RemoteCallHelper.WriteArgs(GetType(), functionName, args) });
    }
}
