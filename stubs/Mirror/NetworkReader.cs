// Stand-in for Mirror's NetworkReader: reads back what NetworkWriter wrote, in the same encoding.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Mirror;

public static class Reader<T>
{
    public static Func<NetworkReader, T> read;
}

public class NetworkReader
{
    readonly ArraySegment<byte> buffer;
    public int Position;

    public NetworkReader(byte[] bytes) : this(new ArraySegment<byte>(bytes)) { }
    public NetworkReader(ArraySegment<byte> segment) { buffer = segment; }

    public int Length { get { return buffer.Count; } }
    public int Remaining { get { return buffer.Count - Position; } }

    public ArraySegment<byte> ReadBytesSegment(int count)
    {
        if (count < 0 || count > Remaining)
        {
            throw new EndOfStreamException("ReadBytesSegment can't read " + count + " bytes because it would read past the end of the stream. " + this);
        }
        Position += count;
        return new ArraySegment<byte>(buffer.Array, buffer.Offset + Position - count, count);
    }

    internal ReadOnlySpan<byte> Take(int count) { return ReadBytesSegment(count).AsSpan(); }

    public T Read<T>() { return (Reader<T>.read ?? throw new InvalidOperationException("No reader for " + typeof(T) + "; call GeneratedNetworkCode.InitReadWriters first"))(this); }

    public override string ToString() { return "NetworkReader pos=" + Position + " len=" + Length; }
}

public static class NetworkReaderExtensions
{
    public static byte ReadByte(this NetworkReader r) { return r.Take(1)[0]; }
    public static sbyte ReadSByte(this NetworkReader r) { return (sbyte)r.ReadByte(); }
    public static char ReadChar(this NetworkReader r) { return (char)r.ReadUInt16(); }
    public static bool ReadBoolean(this NetworkReader r) { return r.ReadByte() != 0; }
    public static ushort ReadUInt16(this NetworkReader r) { return BinaryPrimitives.ReadUInt16LittleEndian(r.Take(2)); }
    public static short ReadInt16(this NetworkReader r) { return BinaryPrimitives.ReadInt16LittleEndian(r.Take(2)); }
    public static uint ReadUInt32(this NetworkReader r) { return BinaryPrimitives.ReadUInt32LittleEndian(r.Take(4)); }
    public static int ReadInt32(this NetworkReader r) { return BinaryPrimitives.ReadInt32LittleEndian(r.Take(4)); }
    public static ulong ReadUInt64(this NetworkReader r) { return BinaryPrimitives.ReadUInt64LittleEndian(r.Take(8)); }
    public static long ReadInt64(this NetworkReader r) { return BinaryPrimitives.ReadInt64LittleEndian(r.Take(8)); }
    public static float ReadSingle(this NetworkReader r) { return BinaryPrimitives.ReadSingleLittleEndian(r.Take(4)); }
    public static double ReadDouble(this NetworkReader r) { return BinaryPrimitives.ReadDoubleLittleEndian(r.Take(8)); }

    public static decimal ReadDecimal(this NetworkReader r)
    {
        return new decimal(new int[] { r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32() });
    }

    public static string ReadString(this NetworkReader r)
    {
        ushort size = r.ReadUInt16();
        // There is no maximum-length check here. Mirror throws EndOfStreamException when the
        // length reaches NetworkWriter.MaxStringLength.
        return size == 0 ? null : Encoding.UTF8.GetString(r.Take(size - 1));
    }

    public static byte[] ReadBytesAndSize(this NetworkReader r)
    {
        uint count = r.ReadUInt32();
        return count == 0 ? null : r.Take(checked((int)(count - 1))).ToArray();
    }

    public static ArraySegment<byte> ReadBytesAndSizeSegment(this NetworkReader r)
    {
        uint count = r.ReadUInt32();
        return count == 0 ? default(ArraySegment<byte>) : r.ReadBytesSegment(checked((int)(count - 1)));
    }

    public static Vector2 ReadVector2(this NetworkReader r) { return new Vector2(r.ReadSingle(), r.ReadSingle()); }
    public static Vector3 ReadVector3(this NetworkReader r) { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    public static Vector4 ReadVector4(this NetworkReader r) { return new Vector4(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    public static Vector2Int ReadVector2Int(this NetworkReader r) { return new Vector2Int(r.ReadInt32(), r.ReadInt32()); }
    public static Vector3Int ReadVector3Int(this NetworkReader r) { return new Vector3Int(r.ReadInt32(), r.ReadInt32(), r.ReadInt32()); }
    public static Color ReadColor(this NetworkReader r) { return new Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    public static Color32 ReadColor32(this NetworkReader r) { return new Color32(r.ReadByte(), r.ReadByte(), r.ReadByte(), r.ReadByte()); }
    public static Quaternion ReadQuaternion(this NetworkReader r) { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    public static Rect ReadRect(this NetworkReader r) { return new Rect(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    public static Plane ReadPlane(this NetworkReader r) { return new Plane(r.ReadVector3(), r.ReadSingle()); }
    public static Ray ReadRay(this NetworkReader r) { return new Ray(r.ReadVector3(), r.ReadVector3()); }

    public static Matrix4x4 ReadMatrix4x4(this NetworkReader r)
    {
        Matrix4x4 value = new Matrix4x4();
        for (int i = 0; i < 16; i++)
        {
            value[i] = r.ReadSingle();
        }
        return value;
    }

    public static Guid ReadGuid(this NetworkReader r) { return new Guid(r.Take(16)); }

    // a netId of an object that this process doesn't hold reads as null
    public static NetworkIdentity ReadNetworkIdentity(this NetworkReader r)
    {
        NetworkIdentity identity;
        NetworkIdentity.spawned.TryGetValue(r.ReadUInt32(), out identity);
        return identity;
    }

    public static NetworkBehaviour.NetworkBehaviourSyncVar ReadNetworkBehaviourSyncVar(this NetworkReader r)
    {
        uint netId = r.ReadUInt32();
        return new NetworkBehaviour.NetworkBehaviourSyncVar(netId, netId != 0 ? r.ReadByte() : 0);
    }

    public static NetworkBehaviour ReadNetworkBehaviour(this NetworkReader r) { return r.ReadNetworkBehaviourSyncVar().Find(); }

    public static Transform ReadTransform(this NetworkReader r)
    {
        NetworkIdentity identity = r.ReadNetworkIdentity();
        return identity != null ? identity.transform : null;
    }

    public static GameObject ReadGameObject(this NetworkReader r)
    {
        NetworkIdentity identity = r.ReadNetworkIdentity();
        return identity != null ? identity.gameObject : null;
    }

    public static Uri ReadUri(this NetworkReader r)
    {
        string text = r.ReadString();
        // An empty or whitespace string reaches new Uri and throws UriFormatException. Mirror's
        // ReadUri returns null for those.
        return text == null ? null : new Uri(text);
    }

    public static List<T> ReadList<T>(this NetworkReader r)
    {
        int count = r.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        List<T> list = new List<T>(count);
        for (int i = 0; i < count; i++)
        {
            list.Add(r.Read<T>());
        }
        return list;
    }
}
