// Stand-in for Mirror's messages and attributes: the message structs that GeneratedNetworkCode writes and reads, with their fields in its order.
using System;
using UnityEngine;

namespace Mirror;

public interface NetworkMessage { }

public enum SceneOperation : byte { Normal, LoadAdditive, UnloadAdditive }

public struct ReadyMessage : NetworkMessage { }
public struct NotReadyMessage : NetworkMessage { }
public struct AddPlayerMessage : NetworkMessage { }
public struct ObjectSpawnStartedMessage : NetworkMessage { }
public struct ObjectSpawnFinishedMessage : NetworkMessage { }

public struct SceneMessage : NetworkMessage
{
    public string sceneName;
    public SceneOperation sceneOperation;
    public bool customHandling;
}

public struct CommandMessage : NetworkMessage
{
    public uint netId;
    public int componentIndex;
    public int functionHash;
    public ArraySegment<byte> payload;
}

public struct RpcMessage : NetworkMessage
{
    public uint netId;
    public int componentIndex;
    public int functionHash;
    public ArraySegment<byte> payload;
}

public struct SpawnMessage : NetworkMessage
{
    public uint netId;
    public bool isLocalPlayer;
    public bool isOwner;
    public ulong sceneId;
    public Guid assetId;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;
    public ArraySegment<byte> payload;
}

public struct ObjectDestroyMessage : NetworkMessage { public uint netId; }
public struct ObjectHideMessage : NetworkMessage { public uint netId; }

public struct UpdateVarsMessage : NetworkMessage
{
    public uint netId;
    public ArraySegment<byte> payload;
}

public struct NetworkPingMessage : NetworkMessage { public double clientTime; }

public struct NetworkPongMessage : NetworkMessage
{
    public double clientTime;
    public double serverTime;
}

/// <summary>
/// In this stub it derives from plain Attribute, while Mirror's SyncVarAttribute derives from
/// Unity's PropertyAttribute.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SyncVarAttribute : Attribute { public string hook; }

[AttributeUsage(AttributeTargets.Method)]
public class CommandAttribute : Attribute { public int channel; public bool requiresAuthority = true; }

[AttributeUsage(AttributeTargets.Method)]
public class ClientRpcAttribute : Attribute { public int channel; public bool includeOwner = true; }

[AttributeUsage(AttributeTargets.Method)]
public class TargetRpcAttribute : Attribute { public int channel; }

[AttributeUsage(AttributeTargets.Method)]
public class ServerAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Method)]
public class ClientAttribute : Attribute { }
