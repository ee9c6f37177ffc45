// Stand-in for Mirror's NetworkWriter: a little-endian binary encoding of every type that GeneratedNetworkCode writes.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Mirror;

public static class Writer<T>
{
    public static Action<NetworkWriter, T> write;
}

public class NetworkWriter
{
    byte[] buffer = new byte[64];
    public int Position;

    public void Reset() { Position = 0; }

    internal Span<byte> Take(int count)
    {
        if (Position + count > buffer.Length)
        {
            Array.Resize(ref buffer, Math.Max(buffer.Length * 2, Position + count));
        }
        Position += count;
        return new Span<byte>(buffer, Position - count, count);
    }

    public void WriteBytes(byte[] bytes, int offset, int count)
    {
        new ReadOnlySpan<byte>(bytes, offset, count).CopyTo(Take(count));
    }

    /// <summary>
    /// A type with no registered writer throws InvalidOperationException in this stub, whereas
    /// Mirror's NetworkWriter.Write&lt;T&gt; logs an error and writes nothing.
    /// </summary>
    public void Write<T>(T value) { (Writer<T>.write ?? throw new InvalidOperationException("No writer for " + typeof(T) + "; call GeneratedNetworkCode.InitReadWriters first"))(this, value); }

    public byte[] ToArray() { return new ReadOnlySpan<byte>(buffer, 0, Position).ToArray(); }

    public ArraySegment<byte> ToArraySegment() { return new ArraySegment<byte>(buffer, 0, Position); }
}

public static class NetworkWriterExtensions
{
    public static void WriteByte(this NetworkWriter w, byte value) { w.Take(1)[0] = value; }
    public static void WriteSByte(this NetworkWriter w, sbyte value) { w.WriteByte((byte)value); }
    public static void WriteChar(this NetworkWriter w, char value) { w.WriteUInt16(value); }
    public static void WriteBoolean(this NetworkWriter w, bool value) { w.WriteByte((byte)(value ? 1 : 0)); }
    public static void WriteUInt16(this NetworkWriter w, ushort value) { BinaryPrimitives.WriteUInt16LittleEndian(w.Take(2), value); }
    public static void WriteInt16(this NetworkWriter w, short value) { BinaryPrimitives.WriteInt16LittleEndian(w.Take(2), value); }
    public static void WriteUInt32(this NetworkWriter w, uint value) { BinaryPrimitives.WriteUInt32LittleEndian(w.Take(4), value); }
    public static void WriteInt32(this NetworkWriter w, int value) { BinaryPrimitives.WriteInt32LittleEndian(w.Take(4), value); }
    public static void WriteUInt64(this NetworkWriter w, ulong value) { BinaryPrimitives.WriteUInt64LittleEndian(w.Take(8), value); }
    public static void WriteInt64(this NetworkWriter w, long value) { BinaryPrimitives.WriteInt64LittleEndian(w.Take(8), value); }
    public static void WriteSingle(this NetworkWriter w, float value) { BinaryPrimitives.WriteSingleLittleEndian(w.Take(4), value); }
    public static void WriteDouble(this NetworkWriter w, double value) { BinaryPrimitives.WriteDoubleLittleEndian(w.Take(8), value); }

    public static void WriteDecimal(this NetworkWriter w, decimal value)
    {
        foreach (int part in decimal.GetBits(value))
        {
            w.WriteInt32(part);
        }
    }

    // 0 marks null, otherwise the UTF-8 byte count plus one
    public static void WriteString(this NetworkWriter w, string value)
    {
        if (value == null)
        {
            w.WriteUInt16(0);
            return;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        if (bytes.Length >= ushort.MaxValue)
        {
            throw new IndexOutOfRangeException("NetworkWriter.WriteString - Value too long: " + bytes.Length + " bytes");
        }
        w.WriteUInt16((ushort)(bytes.Length + 1));
        w.WriteBytes(bytes, 0, bytes.Length);
    }

    // 0 marks null, otherwise the byte count plus one
    public static void WriteBytesAndSize(this NetworkWriter w, byte[] buffer, int offset, int count)
    {
        if (buffer == null)
        {
            w.WriteUInt32(0);
            return;
        }
        w.WriteUInt32(checked((uint)count) + 1);
        w.WriteBytes(buffer, offset, count);
    }

    public static void WriteBytesAndSize(this NetworkWriter w, byte[] buffer)
    {
        w.WriteBytesAndSize(buffer, 0, buffer != null ? buffer.Length : 0);
    }

    public static void WriteBytesAndSizeSegment(this NetworkWriter w, ArraySegment<byte> buffer)
    {
        w.WriteBytesAndSize(buffer.Array, buffer.Offset, buffer.Count);
    }

    public static void WriteVector2(this NetworkWriter w, Vector2 value) { w.WriteSingle(value.x); w.WriteSingle(value.y); }
    public static void WriteVector3(this NetworkWriter w, Vector3 value) { w.WriteSingle(value.x); w.WriteSingle(value.y); w.WriteSingle(value.z); }
    public static void WriteVector4(this NetworkWriter w, Vector4 value) { w.WriteSingle(value.x); w.WriteSingle(value.y); w.WriteSingle(value.z); w.WriteSingle(value.w); }
    public static void WriteVector2Int(this NetworkWriter w, Vector2Int value) { w.WriteInt32(value.x); w.WriteInt32(value.y); }
    public static void WriteVector3Int(this NetworkWriter w, Vector3Int value) { w.WriteInt32(value.x); w.WriteInt32(value.y); w.WriteInt32(value.z); }
    public static void WriteColor(this NetworkWriter w, Color value) { w.WriteSingle(value.r); w.WriteSingle(value.g); w.WriteSingle(value.b); w.WriteSingle(value.a); }
    public static void WriteColor32(this NetworkWriter w, Color32 value) { w.WriteByte(value.r); w.WriteByte(value.g); w.WriteByte(value.b); w.WriteByte(value.a); }
    public static void WriteQuaternion(this NetworkWriter w, Quaternion value) { w.WriteSingle(value.x); w.WriteSingle(value.y); w.WriteSingle(value.z); w.WriteSingle(value.w); }
    public static void WriteRect(this NetworkWriter w, Rect value) { w.WriteSingle(value.x); w.WriteSingle(value.y); w.WriteSingle(value.width); w.WriteSingle(value.height); }
    public static void WritePlane(this NetworkWriter w, Plane value) { w.WriteVector3(value.normal); w.WriteSingle(value.distance); }
    public static void WriteRay(this NetworkWriter w, Ray value) { w.WriteVector3(value.origin); w.WriteVector3(value.direction); }

    public static void WriteMatrix4x4(this NetworkWriter w, Matrix4x4 value)
    {
        for (int i = 0; i < 16; i++)
        {
            w.WriteSingle(value[i]);
        }
    }

    public static void WriteGuid(this NetworkWriter w, Guid value) { value.TryWriteBytes(w.Take(16)); }

    // objects travel as their netId; 0 stands for null or not spawned
    public static void WriteNetworkIdentity(this NetworkWriter w, NetworkIdentity value) { w.WriteUInt32(value != null ? value.netId : 0); }

    public static void WriteNetworkBehaviour(this NetworkWriter w, NetworkBehaviour value)
    {
        if (value == null || value.netId == 0)
        {
            w.WriteUInt32(0);
            return;
        }
        w.WriteUInt32(value.netId);
        w.WriteByte((byte)value.ComponentIndex);
    }

    public static void WriteTransform(this NetworkWriter w, Transform value) { w.WriteNetworkIdentity(value != null ? value.GetComponent<NetworkIdentity>() : null); }
    public static void WriteGameObject(this NetworkWriter w, GameObject value) { w.WriteNetworkIdentity(value != null ? value.GetComponent<NetworkIdentity>() : null); }
    public static void WriteUri(this NetworkWriter w, Uri value) { w.WriteString(value != null ? value.ToString() : null); }

    // -1 marks null
    public static void WriteList<T>(this NetworkWriter w, List<T> list)
    {
        if (list == null)
        {
            w.WriteInt32(-1);
            return;
        }
        w.WriteInt32(list.Count);
        foreach (T item in list)
        {
            w.Write(item);
        }
    }
}
