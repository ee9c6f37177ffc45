/*
 * Converts Mirror's built-in network messages and this game's ship, weapon slot, feature slot,
 * discovery and UAV state types to and from the byte stream of a NetworkWriter or NetworkReader.
 * Each _Write_ method appends fields in a fixed order, and its matching _Read_ method consumes
 * them in that same order. The two sides must therefore be edited together, or every later field
 * is read from the wrong offset. Class-typed game objects are prefixed with a boolean presence
 * flag so that null survives the round trip, enums travel as their numeric value, and lists go
 * through the library's generic list helpers. InitReadWriters runs before the first scene loads
 * and stores each method in the static Writer<T>.write or Reader<T>.read slot for its type, where
 * generic serialization code looks them up.
 */
using Mirror;
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Mirror
{
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    public static class GeneratedNetworkCode
    {
        /// <summary>
        /// ReadyMessage has no fields on the wire, so reading consumes no bytes from the reader and
        /// just returns a default instance.
        /// </summary>
        public static ReadyMessage _Read_ReadyMessage(NetworkReader reader)
        {
            return new ReadyMessage
            {
            };
        }

        /// <summary>
        /// Writes nothing, pairing with _Read_ReadyMessage, which reads nothing; a field added to
        /// ReadyMessage would need a line in both methods.
        /// </summary>
        public static void _Write_ReadyMessage(NetworkWriter writer, ReadyMessage value)
        {
        }

        public static NotReadyMessage _Read_NotReadyMessage(NetworkReader reader)
        {
            return new NotReadyMessage
            {
            };
        }

        public static void _Write_NotReadyMessage(NetworkWriter writer, NotReadyMessage value)
        {
        }

        /// <summary>
        /// Same empty layout as ReadyMessage: zero bytes in either direction, and the returned
        /// instance carries only default values.
        /// </summary>
        public static AddPlayerMessage _Read_AddPlayerMessage(NetworkReader reader)
        {
            return new AddPlayerMessage
            {
            };
        }

        public static void _Write_AddPlayerMessage(NetworkWriter writer, AddPlayerMessage value)
        {
        }

        /// <summary>
        /// Reads sceneName, then the operation as one byte, then customHandling; this order must
        /// match _Write_SceneMessage exactly, because the reader has no field tags to resynchronize
        /// on.
        /// </summary>
        public static SceneMessage _Read_SceneMessage(NetworkReader reader)
        {
            return new SceneMessage
            {
                sceneName = reader.ReadString(),
                sceneOperation = _Read_SceneOperation(reader),
                customHandling = reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// The byte is cast straight to the enum without range checking, so any value 0 to 255
        /// yields a SceneOperation, even one with no named member.
        /// </summary>
        public static SceneOperation _Read_SceneOperation(NetworkReader reader)
        {
            return (SceneOperation)reader.ReadByte();
        }

        /// <summary>
        /// Emits the same three fields in the same order the reader expects: string, one-byte
        /// operation, boolean.
        /// </summary>
        public static void _Write_SceneMessage(NetworkWriter writer, SceneMessage value)
        {
            writer.WriteString(value.sceneName);
            _Write_SceneOperation(writer, value.sceneOperation);
            writer.WriteBoolean(value.customHandling);
        }

        /// <summary>
        /// Casting to byte keeps only the low 8 bits: if an underlying value ever exceeded 255, for
        /// example 256, it would be written as 0 and read back as the member with value 0.
        /// </summary>
        public static void _Write_SceneOperation(NetworkWriter writer, SceneOperation value)
        {
            writer.WriteByte((byte)value);
        }

        /// <summary>
        /// Field order is netId, componentIndex, functionHash, then a length-prefixed payload
        /// segment whose contents this method does not interpret.
        /// </summary>
        public static CommandMessage _Read_CommandMessage(NetworkReader reader)
        {
            return new CommandMessage
            {
                netId = reader.ReadUInt32(),
                componentIndex = reader.ReadInt32(),
                functionHash = reader.ReadInt32(),
                payload = reader.ReadBytesAndSizeSegment(),
            };
        }

        /// <summary>
        /// Counterpart of _Read_CommandMessage; the payload is written with its size first, so the
        /// reader knows how many bytes belong to it.
        /// </summary>
        public static void _Write_CommandMessage(NetworkWriter writer, CommandMessage value)
        {
            writer.WriteUInt32(value.netId);
            writer.WriteInt32(value.componentIndex);
            writer.WriteInt32(value.functionHash);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        /// <summary>
        /// Same layout as CommandMessage, but kept as a separate pair, so a change to one message's
        /// layout does not carry over to the other.
        /// </summary>
        public static RpcMessage _Read_RpcMessage(NetworkReader reader)
        {
            return new RpcMessage
            {
                netId = reader.ReadUInt32(),
                componentIndex = reader.ReadInt32(),
                functionHash = reader.ReadInt32(),
                payload = reader.ReadBytesAndSizeSegment(),
            };
        }

        public static void _Write_RpcMessage(NetworkWriter writer, RpcMessage value)
        {
            writer.WriteUInt32(value.netId);
            writer.WriteInt32(value.componentIndex);
            writer.WriteInt32(value.functionHash);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        /// <summary>
        /// Reads nine fields in a fixed order: netId, the two ownership flags, sceneId and assetId,
        /// then position, rotation and scale, then the length-prefixed payload.
        /// </summary>
        public static SpawnMessage _Read_SpawnMessage(NetworkReader reader)
        {
            return new SpawnMessage
            {
                netId = reader.ReadUInt32(),
                isLocalPlayer = reader.ReadBoolean(),
                isOwner = reader.ReadBoolean(),
                sceneId = reader.ReadUInt64(),
                assetId = reader.ReadGuid(),
                position = reader.ReadVector3(),
                rotation = reader.ReadQuaternion(),
                scale = reader.ReadVector3(),
                payload = reader.ReadBytesAndSizeSegment(),
            };
        }

        /// <summary>
        /// Must emit the nine SpawnMessage fields in exactly the order _Read_SpawnMessage consumes
        /// them; moving scale before rotation, for instance, would give both the wrong values.
        /// </summary>
        public static void _Write_SpawnMessage(NetworkWriter writer, SpawnMessage value)
        {
            writer.WriteUInt32(value.netId);
            writer.WriteBoolean(value.isLocalPlayer);
            writer.WriteBoolean(value.isOwner);
            writer.WriteUInt64(value.sceneId);
            writer.WriteGuid(value.assetId);
            writer.WriteVector3(value.position);
            writer.WriteQuaternion(value.rotation);
            writer.WriteVector3(value.scale);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        /// <summary>
        /// Another field-less message: reading and writing touch no bytes.
        /// </summary>
        public static ObjectSpawnStartedMessage _Read_ObjectSpawnStartedMessage(NetworkReader reader)
        {
            return new ObjectSpawnStartedMessage
            {
            };
        }

        public static void _Write_ObjectSpawnStartedMessage(NetworkWriter writer, ObjectSpawnStartedMessage value)
        {
        }

        public static ObjectSpawnFinishedMessage _Read_ObjectSpawnFinishedMessage(NetworkReader reader)
        {
            return new ObjectSpawnFinishedMessage
            {
            };
        }

        public static void _Write_ObjectSpawnFinishedMessage(NetworkWriter writer, ObjectSpawnFinishedMessage value)
        {
        }

        /// <summary>
        /// Carries only the netId of the object concerned; ObjectHideMessage below uses the
        /// identical one-field layout.
        /// </summary>
        public static ObjectDestroyMessage _Read_ObjectDestroyMessage(NetworkReader reader)
        {
            return new ObjectDestroyMessage
            {
                netId = reader.ReadUInt32(),
            };
        }

        public static void _Write_ObjectDestroyMessage(NetworkWriter writer, ObjectDestroyMessage value)
        {
            writer.WriteUInt32(value.netId);
        }

        public static ObjectHideMessage _Read_ObjectHideMessage(NetworkReader reader)
        {
            return new ObjectHideMessage
            {
                netId = reader.ReadUInt32(),
            };
        }

        public static void _Write_ObjectHideMessage(NetworkWriter writer, ObjectHideMessage value)
        {
            writer.WriteUInt32(value.netId);
        }

        /// <summary>
        /// netId followed by a length-prefixed payload; the payload's internal format is not
        /// decoded here.
        /// </summary>
        public static UpdateVarsMessage _Read_UpdateVarsMessage(NetworkReader reader)
        {
            return new UpdateVarsMessage
            {
                netId = reader.ReadUInt32(),
                payload = reader.ReadBytesAndSizeSegment(),
            };
        }

        public static void _Write_UpdateVarsMessage(NetworkWriter writer, UpdateVarsMessage value)
        {
            writer.WriteUInt32(value.netId);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        /// <summary>
        /// The ping holds a single double, clientTime.
        /// </summary>
        public static NetworkPingMessage _Read_NetworkPingMessage(NetworkReader reader)
        {
            return new NetworkPingMessage
            {
                clientTime = reader.ReadDouble(),
            };
        }

        public static void _Write_NetworkPingMessage(NetworkWriter writer, NetworkPingMessage value)
        {
            writer.WriteDouble(value.clientTime);
        }

        /// <summary>
        /// Reads clientTime before serverTime; swapping the order in only one method would silently
        /// exchange the two values rather than fail, since both are doubles.
        /// </summary>
        public static NetworkPongMessage _Read_NetworkPongMessage(NetworkReader reader)
        {
            return new NetworkPongMessage
            {
                clientTime = reader.ReadDouble(),
                serverTime = reader.ReadDouble(),
            };
        }

        public static void _Write_NetworkPongMessage(NetworkWriter writer, NetworkPongMessage value)
        {
            writer.WriteDouble(value.clientTime);
            writer.WriteDouble(value.serverTime);
        }

        /// <summary>
        /// Reads the ship path string and then the nested ShipStruct, which comes back null if the
        /// sender wrote a false presence flag.
        /// </summary>
        public static global::ShipNetworkMessage _Read_ShipNetworkMessage(NetworkReader reader)
        {
            return new global::ShipNetworkMessage
            {
                m_ShipPath = reader.ReadString(),
                m_ShipStruct = _Read_ShipStruct(reader),
            };
        }

        /// <summary>
        /// Layout is a presence flag followed by 20 fields in the order below; when the flag is
        /// false the method returns at once, leaving the following bytes for whatever is read next.
        /// </summary>
        public static global::ShipStruct _Read_ShipStruct(NetworkReader reader)
        {
            // A false flag means the writer was given null, so no struct fields follow in the
            // stream.
            if (!reader.ReadBoolean()) {
                return null;
            }

            // Fields are assigned one by one in stream order; any ShipStruct member not listed
            // here keeps whatever the parameterless constructor gives it.
            global::ShipStruct obj = new global::ShipStruct();
            obj.LoadStruct = reader.ReadBoolean();
            obj.DigOreEta = reader.ReadSingle();
            obj.VelocityMax = reader.ReadSingle();
            obj.RotateSpeedMax = reader.ReadSingle();
            obj.m_StructurePoint = reader.ReadSingle();
            obj.m_StructurePointMax = reader.ReadSingle();
            obj.m_Price = reader.ReadInt32();
            obj.m_Influence = reader.ReadString();
            obj.m_ResearchInfluence = reader.ReadString();
            obj.m_DetectRange = reader.ReadSingle();
            obj.m_ElectricMax = reader.ReadSingle();
            obj.m_ElectricIncrement = reader.ReadSingle();
            obj.m_ElectricPower = reader.ReadSingle();
            obj.m_Name = reader.ReadString();
            obj.Description = reader.ReadString();
            // Both enums occupy an Int32 on the wire, unlike SceneOperation, which uses a single
            // byte.
            obj.m_LicenseLevel = _Read_Driver_DriveLevel(reader);
            obj.m_Rank = _Read_ShipStruct_ShipRank(reader);
            // Both lists go through the generic list helper, which reads each element with the
            // Reader slot that InitReadWriters fills for WeaponSlotStruct and FeatureSlotStruct.
            obj.m_Weapons = _Read_System_Collections_Generic_List_WeaponSlotStruct(reader);
            obj.m_Features = _Read_System_Collections_Generic_List_FeatureSlotStruct(reader);
            // Read after both variable-length lists, so a disagreement in any list element's
            // layout also corrupts this value.
            obj.m_StructMultiply = reader.ReadSingle();

            return obj;
        }

        /// <summary>
        /// Reads an Int32 and casts it without validation, so a number outside the named members
        /// still produces a DriveLevel value.
        /// </summary>
        public static global::Driver.DriveLevel _Read_Driver_DriveLevel(NetworkReader reader)
        {
            return (global::Driver.DriveLevel)reader.ReadInt32();
        }

        public static global::ShipStruct.ShipRank _Read_ShipStruct_ShipRank(NetworkReader reader)
        {
            return (global::ShipStruct.ShipRank)reader.ReadInt32();
        }

        /// <summary>
        /// Gives the list type a named reader to register; each element is decoded by
        /// _Read_WeaponSlotStruct through the Reader&lt;WeaponSlotStruct&gt; slot.
        /// </summary>
        public static System.Collections.Generic.List<global::WeaponSlotStruct> _Read_System_Collections_Generic_List_WeaponSlotStruct(NetworkReader reader)
        {
            return reader.ReadList<global::WeaponSlotStruct>();
        }

        /// <summary>
        /// Layout: presence flag, m_TypeS, m_IsAutoFire, m_Firing, m_GroupIndex, m_Angle,
        /// m_CoolingTime, m_ErrorValue, m_HasFireLicense; a false flag yields a null list element.
        /// </summary>
        public static global::WeaponSlotStruct _Read_WeaponSlotStruct(NetworkReader reader)
        {
            if (!reader.ReadBoolean()) {
                return null;
            }

            global::WeaponSlotStruct obj = new global::WeaponSlotStruct();
            obj.m_TypeS = reader.ReadString();
            obj.m_IsAutoFire = reader.ReadBoolean();
            obj.m_Firing = reader.ReadBoolean();
            obj.m_GroupIndex = reader.ReadInt32();
            obj.m_Angle = reader.ReadSingle();
            obj.m_CoolingTime = reader.ReadSingle();
            obj.m_ErrorValue = reader.ReadSingle();
            obj.m_HasFireLicense = reader.ReadBoolean();

            return obj;
        }

        /// <summary>
        /// Same wrapper pattern as the weapon slot list, with elements decoded by
        /// _Read_FeatureSlotStruct.
        /// </summary>
        public static System.Collections.Generic.List<global::FeatureSlotStruct> _Read_System_Collections_Generic_List_FeatureSlotStruct(NetworkReader reader)
        {
            return reader.ReadList<global::FeatureSlotStruct>();
        }

        /// <summary>
        /// Presence flag, then m_TypeS, m_Value and m_Switch; a null element in the list costs one
        /// boolean on the wire.
        /// </summary>
        public static global::FeatureSlotStruct _Read_FeatureSlotStruct(NetworkReader reader)
        {
            if (!reader.ReadBoolean()) {
                return null;
            }

            global::FeatureSlotStruct obj = new global::FeatureSlotStruct();
            obj.m_TypeS = reader.ReadString();
            obj.m_Value = reader.ReadSingle();
            obj.m_Switch = reader.ReadBoolean();

            return obj;
        }

        /// <summary>
        /// Path first, then the struct, matching _Read_ShipNetworkMessage.
        /// </summary>
        public static void _Write_ShipNetworkMessage(NetworkWriter writer, global::ShipNetworkMessage value)
        {
            writer.WriteString(value.m_ShipPath);
            _Write_ShipStruct(writer, value.m_ShipStruct);
        }

        /// <summary>
        /// For a null ShipStruct only a single false boolean is written; otherwise a true flag
        /// precedes the 20 fields, in the same order _Read_ShipStruct consumes them.
        /// </summary>
        public static void _Write_ShipStruct(NetworkWriter writer, global::ShipStruct value)
        {
            if (value == null)
            {
                writer.WriteBoolean(false);
                return;
            }

            // The true flag must come before any field, because the reader checks it first to
            // decide whether fields follow at all.
            writer.WriteBoolean(true);

            writer.WriteBoolean(value.LoadStruct);
            writer.WriteSingle(value.DigOreEta);
            writer.WriteSingle(value.VelocityMax);
            writer.WriteSingle(value.RotateSpeedMax);
            writer.WriteSingle(value.m_StructurePoint);
            writer.WriteSingle(value.m_StructurePointMax);
            writer.WriteInt32(value.m_Price);
            writer.WriteString(value.m_Influence);
            writer.WriteString(value.m_ResearchInfluence);
            writer.WriteSingle(value.m_DetectRange);
            writer.WriteSingle(value.m_ElectricMax);
            writer.WriteSingle(value.m_ElectricIncrement);
            writer.WriteSingle(value.m_ElectricPower);
            writer.WriteString(value.m_Name);
            writer.WriteString(value.Description);
            // Enums are widened to Int32 here, so each takes the same room as m_Price regardless
            // of how many members it has.
            _Write_Driver_DriveLevel(writer, value.m_LicenseLevel);
            _Write_ShipStruct_ShipRank(writer, value.m_Rank);
            // The list writers hand each element to _Write_WeaponSlotStruct or
            // _Write_FeatureSlotStruct through the registered Writer slots, so null elements are
            // encoded with a false flag.
            _Write_System_Collections_Generic_List_WeaponSlotStruct(writer, value.m_Weapons);
            _Write_System_Collections_Generic_List_FeatureSlotStruct(writer, value.m_Features);
            writer.WriteSingle(value.m_StructMultiply);
        }

        /// <summary>
        /// Writes the enum's numeric value as an Int32; _Read_Driver_DriveLevel casts it straight
        /// back.
        /// </summary>
        public static void _Write_Driver_DriveLevel(NetworkWriter writer, global::Driver.DriveLevel value)
        {
             writer.WriteInt32((int)value);
        }

        public static void _Write_ShipStruct_ShipRank(NetworkWriter writer, global::ShipStruct.ShipRank value)
        {
             writer.WriteInt32((int)value);
        }

        /// <summary>
        /// Wrapper registered for the list type, so a List&lt;WeaponSlotStruct&gt; can be written
        /// through Writer&lt;T&gt;.write like any other type.
        /// </summary>
        public static void _Write_System_Collections_Generic_List_WeaponSlotStruct(NetworkWriter writer, System.Collections.Generic.List<global::WeaponSlotStruct> value)
        {
             writer.WriteList<global::WeaponSlotStruct>(value);
        }

        /// <summary>
        /// Must write exactly the fields _Read_WeaponSlotStruct reads, in the same order; a field
        /// added to only one side shifts every later slot and the ShipStruct fields that follow the
        /// lists.
        /// </summary>
        public static void _Write_WeaponSlotStruct(NetworkWriter writer, global::WeaponSlotStruct value)
        {
            if (value == null)
            {
                writer.WriteBoolean(false);
                return;
            }

            writer.WriteBoolean(true);

            writer.WriteString(value.m_TypeS);
            writer.WriteBoolean(value.m_IsAutoFire);
            writer.WriteBoolean(value.m_Firing);
            writer.WriteInt32(value.m_GroupIndex);
            writer.WriteSingle(value.m_Angle);
            writer.WriteSingle(value.m_CoolingTime);
            writer.WriteSingle(value.m_ErrorValue);
            writer.WriteBoolean(value.m_HasFireLicense);
        }

        public static void _Write_System_Collections_Generic_List_FeatureSlotStruct(NetworkWriter writer, System.Collections.Generic.List<global::FeatureSlotStruct> value)
        {
             writer.WriteList<global::FeatureSlotStruct>(value);
        }

        /// <summary>
        /// Same rule as the weapon slot pair: the three fields and the flag must stay in step with
        /// _Read_FeatureSlotStruct.
        /// </summary>
        public static void _Write_FeatureSlotStruct(NetworkWriter writer, global::FeatureSlotStruct value)
        {
            if (value == null)
            {
                writer.WriteBoolean(false);
                return;
            }

            writer.WriteBoolean(true);

            writer.WriteString(value.m_TypeS);
            writer.WriteSingle(value.m_Value);
            writer.WriteBoolean(value.m_Switch);
        }

        /// <summary>
        /// DiscoveryRequest has no serialized fields, so a non-null request is a single true
        /// boolean and the reader returns a fresh instance; a false flag gives null.
        /// </summary>
        public static global::DiscoveryRequest _Read_DiscoveryRequest(NetworkReader reader)
        {
            if (!reader.ReadBoolean()) {
                return null;
            }

            global::DiscoveryRequest obj = new global::DiscoveryRequest();

            return obj;
        }

        /// <summary>
        /// Writes only the presence flag, which is all the reader consumes.
        /// </summary>
        public static void _Write_DiscoveryRequest(NetworkWriter writer, global::DiscoveryRequest value)
        {
            if (value == null)
            {
                writer.WriteBoolean(false);
                return;
            }

            writer.WriteBoolean(true);

        }

        /// <summary>
        /// Presence flag, then serverId, host, name, the two player counts, isPlaying, steamId and
        /// uri, in exactly the order _Write_DiscoveryResponse emits them.
        /// </summary>
        public static global::DiscoveryResponse _Read_DiscoveryResponse(NetworkReader reader)
        {
            if (!reader.ReadBoolean()) {
                return null;
            }

            global::DiscoveryResponse obj = new global::DiscoveryResponse();
            obj.serverId = reader.ReadInt32();
            obj.host = reader.ReadString();
            obj.name = reader.ReadString();
            obj.numPlayers = reader.ReadInt32();
            obj.numPlayersMax = reader.ReadInt32();
            obj.isPlaying = reader.ReadBoolean();
            obj.steamId = reader.ReadUInt64();
            // The uri uses the library's Uri reader, the same method registered for Reader<Uri> in
            // InitReadWriters.
            obj.uri = reader.ReadUri();

            return obj;
        }

        /// <summary>
        /// A null response costs one false boolean; otherwise the eight fields follow the true
        /// flag.
        /// </summary>
        public static void _Write_DiscoveryResponse(NetworkWriter writer, global::DiscoveryResponse value)
        {
            if (value == null)
            {
                writer.WriteBoolean(false);
                return;
            }

            writer.WriteBoolean(true);

            writer.WriteInt32(value.serverId);
            writer.WriteString(value.host);
            writer.WriteString(value.name);
            writer.WriteInt32(value.numPlayers);
            writer.WriteInt32(value.numPlayersMax);
            writer.WriteBoolean(value.isPlaying);
            writer.WriteUInt64(value.steamId);
            writer.WriteUri(value.uri);
        }

        /// <summary>
        /// Stores the state's numeric value as an Int32; the reader below casts it back without
        /// range checks.
        /// </summary>
        public static void _Write_UAVFunction_State(NetworkWriter writer, global::UAVFunction.State value)
        {
             writer.WriteInt32((int)value);
        }

        public static global::UAVFunction.State _Read_UAVFunction_State(NetworkReader reader)
        {
            return (global::UAVFunction.State)reader.ReadInt32();
        }

        /// <summary>
        /// Unity calls this once before the first scene loads, so every slot is filled before any
        /// scene's objects exist. Assigning a slot a second time would replace the earlier method,
        /// so the last assignment for a type is the one used.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitReadWriters()
        {
            // Primitives, Unity value types, Guid, Uri and the library's object references map to
            // the library's extension methods; message and game types follow.
            Writer<byte>.write = NetworkWriterExtensions.WriteByte;
            Writer<sbyte>.write = NetworkWriterExtensions.WriteSByte;
            Writer<char>.write = NetworkWriterExtensions.WriteChar;
            Writer<bool>.write = NetworkWriterExtensions.WriteBoolean;
            Writer<ushort>.write = NetworkWriterExtensions.WriteUInt16;
            Writer<short>.write = NetworkWriterExtensions.WriteInt16;
            Writer<uint>.write = NetworkWriterExtensions.WriteUInt32;
            Writer<int>.write = NetworkWriterExtensions.WriteInt32;
            Writer<ulong>.write = NetworkWriterExtensions.WriteUInt64;
            Writer<long>.write = NetworkWriterExtensions.WriteInt64;
            Writer<float>.write = NetworkWriterExtensions.WriteSingle;
            Writer<double>.write = NetworkWriterExtensions.WriteDouble;
            Writer<decimal>.write = NetworkWriterExtensions.WriteDecimal;
            Writer<string>.write = NetworkWriterExtensions.WriteString;
            Writer<byte[]>.write = NetworkWriterExtensions.WriteBytesAndSize;
            Writer<ArraySegment<byte>>.write = NetworkWriterExtensions.WriteBytesAndSizeSegment;
            Writer<Vector2>.write = NetworkWriterExtensions.WriteVector2;
            Writer<Vector3>.write = NetworkWriterExtensions.WriteVector3;
            Writer<Vector4>.write = NetworkWriterExtensions.WriteVector4;
            Writer<Vector2Int>.write = NetworkWriterExtensions.WriteVector2Int;
            Writer<Vector3Int>.write = NetworkWriterExtensions.WriteVector3Int;
            Writer<Color>.write = NetworkWriterExtensions.WriteColor;
            Writer<Color32>.write = NetworkWriterExtensions.WriteColor32;
            Writer<Quaternion>.write = NetworkWriterExtensions.WriteQuaternion;
            Writer<Rect>.write = NetworkWriterExtensions.WriteRect;
            Writer<Plane>.write = NetworkWriterExtensions.WritePlane;
            Writer<Ray>.write = NetworkWriterExtensions.WriteRay;
            Writer<Matrix4x4>.write = NetworkWriterExtensions.WriteMatrix4x4;
            Writer<Guid>.write = NetworkWriterExtensions.WriteGuid;
            Writer<NetworkIdentity>.write = NetworkWriterExtensions.WriteNetworkIdentity;
            Writer<NetworkBehaviour>.write = NetworkWriterExtensions.WriteNetworkBehaviour;
            Writer<Transform>.write = NetworkWriterExtensions.WriteTransform;
            Writer<GameObject>.write = NetworkWriterExtensions.WriteGameObject;
            Writer<Uri>.write = NetworkWriterExtensions.WriteUri;
            // Every entry from here through UAVFunction.State points at a method in this class and
            // has a matching Reader entry below for the same type.
            Writer<ReadyMessage>.write = _Write_ReadyMessage;
            Writer<NotReadyMessage>.write = _Write_NotReadyMessage;
            Writer<AddPlayerMessage>.write = _Write_AddPlayerMessage;
            Writer<SceneMessage>.write = _Write_SceneMessage;
            Writer<SceneOperation>.write = _Write_SceneOperation;
            Writer<CommandMessage>.write = _Write_CommandMessage;
            Writer<RpcMessage>.write = _Write_RpcMessage;
            Writer<SpawnMessage>.write = _Write_SpawnMessage;
            Writer<ObjectSpawnStartedMessage>.write = _Write_ObjectSpawnStartedMessage;
            Writer<ObjectSpawnFinishedMessage>.write = _Write_ObjectSpawnFinishedMessage;
            Writer<ObjectDestroyMessage>.write = _Write_ObjectDestroyMessage;
            Writer<ObjectHideMessage>.write = _Write_ObjectHideMessage;
            Writer<UpdateVarsMessage>.write = _Write_UpdateVarsMessage;
            Writer<NetworkPingMessage>.write = _Write_NetworkPingMessage;
            Writer<NetworkPongMessage>.write = _Write_NetworkPongMessage;
            Writer<global::ShipNetworkMessage>.write = _Write_ShipNetworkMessage;
            Writer<global::ShipStruct>.write = _Write_ShipStruct;
            Writer<global::Driver.DriveLevel>.write = _Write_Driver_DriveLevel;
            Writer<global::ShipStruct.ShipRank>.write = _Write_ShipStruct_ShipRank;
            Writer<System.Collections.Generic.List<global::WeaponSlotStruct>>.write = _Write_System_Collections_Generic_List_WeaponSlotStruct;
            Writer<global::WeaponSlotStruct>.write = _Write_WeaponSlotStruct;
            Writer<System.Collections.Generic.List<global::FeatureSlotStruct>>.write = _Write_System_Collections_Generic_List_FeatureSlotStruct;
            Writer<global::FeatureSlotStruct>.write = _Write_FeatureSlotStruct;
            Writer<global::DiscoveryRequest>.write = _Write_DiscoveryRequest;
            Writer<global::DiscoveryResponse>.write = _Write_DiscoveryResponse;
            Writer<global::UAVFunction.State>.write = _Write_UAVFunction_State;
            // Ship is written with the generic NetworkBehaviour writer, so a Ship reference is
            // encoded the same way as any other NetworkBehaviour.
            Writer<global::Ship>.write = NetworkWriterExtensions.WriteNetworkBehaviour;

            // The order of these assignments does not matter, because each one writes a different
            // static slot, one per closed generic type.
            Reader<byte>.read = NetworkReaderExtensions.ReadByte;
            Reader<sbyte>.read = NetworkReaderExtensions.ReadSByte;
            Reader<char>.read = NetworkReaderExtensions.ReadChar;
            Reader<bool>.read = NetworkReaderExtensions.ReadBoolean;
            Reader<short>.read = NetworkReaderExtensions.ReadInt16;
            Reader<ushort>.read = NetworkReaderExtensions.ReadUInt16;
            Reader<int>.read = NetworkReaderExtensions.ReadInt32;
            Reader<uint>.read = NetworkReaderExtensions.ReadUInt32;
            Reader<long>.read = NetworkReaderExtensions.ReadInt64;
            Reader<ulong>.read = NetworkReaderExtensions.ReadUInt64;
            Reader<float>.read = NetworkReaderExtensions.ReadSingle;
            Reader<double>.read = NetworkReaderExtensions.ReadDouble;
            Reader<decimal>.read = NetworkReaderExtensions.ReadDecimal;
            Reader<string>.read = NetworkReaderExtensions.ReadString;
            Reader<byte[]>.read = NetworkReaderExtensions.ReadBytesAndSize;
            Reader<ArraySegment<byte>>.read = NetworkReaderExtensions.ReadBytesAndSizeSegment;
            Reader<Vector2>.read = NetworkReaderExtensions.ReadVector2;
            Reader<Vector3>.read = NetworkReaderExtensions.ReadVector3;
            Reader<Vector4>.read = NetworkReaderExtensions.ReadVector4;
            Reader<Vector2Int>.read = NetworkReaderExtensions.ReadVector2Int;
            Reader<Vector3Int>.read = NetworkReaderExtensions.ReadVector3Int;
            Reader<Color>.read = NetworkReaderExtensions.ReadColor;
            Reader<Color32>.read = NetworkReaderExtensions.ReadColor32;
            Reader<Quaternion>.read = NetworkReaderExtensions.ReadQuaternion;
            Reader<Rect>.read = NetworkReaderExtensions.ReadRect;
            Reader<Plane>.read = NetworkReaderExtensions.ReadPlane;
            Reader<Ray>.read = NetworkReaderExtensions.ReadRay;
            Reader<Matrix4x4>.read = NetworkReaderExtensions.ReadMatrix4x4;
            Reader<Guid>.read = NetworkReaderExtensions.ReadGuid;
            Reader<Transform>.read = NetworkReaderExtensions.ReadTransform;
            Reader<GameObject>.read = NetworkReaderExtensions.ReadGameObject;
            Reader<NetworkIdentity>.read = NetworkReaderExtensions.ReadNetworkIdentity;
            Reader<NetworkBehaviour>.read = NetworkReaderExtensions.ReadNetworkBehaviour;
            Reader<NetworkBehaviour.NetworkBehaviourSyncVar>.read = NetworkReaderExtensions.ReadNetworkBehaviourSyncVar;
            Reader<Uri>.read = NetworkReaderExtensions.ReadUri;
            Reader<ReadyMessage>.read = _Read_ReadyMessage;
            Reader<NotReadyMessage>.read = _Read_NotReadyMessage;
            Reader<AddPlayerMessage>.read = _Read_AddPlayerMessage;
            Reader<SceneMessage>.read = _Read_SceneMessage;
            Reader<SceneOperation>.read = _Read_SceneOperation;
            Reader<CommandMessage>.read = _Read_CommandMessage;
            Reader<RpcMessage>.read = _Read_RpcMessage;
            Reader<SpawnMessage>.read = _Read_SpawnMessage;
            Reader<ObjectSpawnStartedMessage>.read = _Read_ObjectSpawnStartedMessage;
            Reader<ObjectSpawnFinishedMessage>.read = _Read_ObjectSpawnFinishedMessage;
            Reader<ObjectDestroyMessage>.read = _Read_ObjectDestroyMessage;
            Reader<ObjectHideMessage>.read = _Read_ObjectHideMessage;
            Reader<UpdateVarsMessage>.read = _Read_UpdateVarsMessage;
            Reader<NetworkPingMessage>.read = _Read_NetworkPingMessage;
            Reader<NetworkPongMessage>.read = _Read_NetworkPongMessage;
            // Each game-type reader here must correspond to the writer registered above for the
            // same type, or a value written by one peer is misread by the other.
            Reader<global::ShipNetworkMessage>.read = _Read_ShipNetworkMessage;
            Reader<global::ShipStruct>.read = _Read_ShipStruct;
            Reader<global::Driver.DriveLevel>.read = _Read_Driver_DriveLevel;
            Reader<global::ShipStruct.ShipRank>.read = _Read_ShipStruct_ShipRank;
            Reader<System.Collections.Generic.List<global::WeaponSlotStruct>>.read = _Read_System_Collections_Generic_List_WeaponSlotStruct;
            Reader<global::WeaponSlotStruct>.read = _Read_WeaponSlotStruct;
            Reader<System.Collections.Generic.List<global::FeatureSlotStruct>>.read = _Read_System_Collections_Generic_List_FeatureSlotStruct;
            Reader<global::FeatureSlotStruct>.read = _Read_FeatureSlotStruct;
            Reader<global::DiscoveryRequest>.read = _Read_DiscoveryRequest;
            Reader<global::DiscoveryResponse>.read = _Read_DiscoveryResponse;
            Reader<global::UAVFunction.State>.read = _Read_UAVFunction_State;
        }
    }
}
