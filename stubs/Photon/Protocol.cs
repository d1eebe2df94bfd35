// Stand-in for the Photon client library (ExitGames.Client.Photon): the value serializer and message frames
// of this small replacement over TCP; not the real library or its wire format.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Writes and reads parameter values keeping their exact types: each value is a type tag, then its body.
    /// </summary>
    public static class Protocol
    {
        private enum Tag : byte
        {
            Null, Bool, Byte, Int, Long, Float, String, Array, Dictionary, Custom, Object,
        }

        private class CustomType
        {
            public Type Type;
            public byte Code;
            public SerializeMethod Serialize;
            public DeserializeMethod Deserialize;
        }

        private static readonly Type[] s_simpleTypes =
        {
            null, typeof(bool), typeof(byte), typeof(int), typeof(long), typeof(float), typeof(string),
        };
        private static readonly Dictionary<Type, CustomType> s_customByType = new Dictionary<Type, CustomType>();
        private static readonly Dictionary<byte, CustomType> s_customByCode = new Dictionary<byte, CustomType>();

        /// <summary>
        /// Adds a custom type to the registry shared by clients and server, replacing an earlier one.
        /// </summary>
        internal static bool RegisterType(Type type, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            lock (s_customByType)
            {
                CustomType custom = new CustomType { Type = type, Code = code, Serialize = serializeMethod, Deserialize = constructor };
                s_customByType[type] = custom;
                s_customByCode[code] = custom;
                // Always reports success, even when the type or the code was registered before.
                // Photon's own registration keeps the earlier entry and returns false for a
                // duplicate.
                return true;
            }
        }

        public static void Serialize(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write((byte)Tag.Null);
                return;
            }
            // WriteType throws NotSupportedException here for a short or double value, and for any
            // other type that has no tag and is not registered. Photon's serializer handles short
            // and double without any registration.
            WriteType(writer, value.GetType());
            switch (value)
            {
                case bool v: writer.Write(v); break;
                case byte v: writer.Write(v); break;
                case int v: writer.Write(v); break;
                case long v: writer.Write(v); break;
                case float v: writer.Write(v); break;
                case string v: writer.Write(v); break;
                case Array array:
                    writer.Write(array.Length);
                    foreach (object item in array)
                        Serialize(writer, item);
                    break;
                case IDictionary dictionary:
                    writer.Write(dictionary.Count);
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        Serialize(writer, entry.Key);
                        Serialize(writer, entry.Value);
                    }
                    break;
                default:
                    byte[] data = FindCustom(value.GetType()).Serialize(value);
                    writer.Write(data.Length);
                    writer.Write(data);
                    break;
            }
        }

        public static object Deserialize(BinaryReader reader)
        {
            Type type = ReadType(reader);
            if (type == null)
                return null;
            if (type == typeof(bool)) return reader.ReadBoolean();
            if (type == typeof(byte)) return reader.ReadByte();
            if (type == typeof(int)) return reader.ReadInt32();
            if (type == typeof(long)) return reader.ReadInt64();
            if (type == typeof(float)) return reader.ReadSingle();
            if (type == typeof(string)) return reader.ReadString();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), reader.ReadInt32());
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Deserialize(reader), i);
                return array;
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                    dictionary.Add(Deserialize(reader), Deserialize(reader));
                return dictionary;
            }
            if (type == typeof(object))
                throw new InvalidDataException("Protocol: a value cannot have type object.");
            byte[] data = reader.ReadBytes(reader.ReadInt32());
            return FindCustom(type).Deserialize(data);
        }

        /// <summary>
        /// Writes a type as its tag, followed by element, key and value types or a custom code.
        /// </summary>
        private static void WriteType(BinaryWriter writer, Type type)
        {
            int simple = Array.IndexOf(s_simpleTypes, type);
            if (simple > 0)
            {
                writer.Write((byte)simple);
            }
            else if (type == typeof(object))
            {
                writer.Write((byte)Tag.Object);
            }
            else if (type.IsSZArray)
            {
                writer.Write((byte)Tag.Array);
                WriteType(writer, type.GetElementType());
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                writer.Write((byte)Tag.Dictionary);
                WriteType(writer, type.GetGenericArguments()[0]);
                WriteType(writer, type.GetGenericArguments()[1]);
            }
            else
            {
                writer.Write((byte)Tag.Custom);
                writer.Write(FindCustom(type).Code);
            }
        }

        private static Type ReadType(BinaryReader reader)
        {
            Tag tag = (Tag)reader.ReadByte();
            switch (tag)
            {
                case Tag.Null: return null;
                case Tag.Object: return typeof(object);
                case Tag.Array: return ReadType(reader).MakeArrayType();
                case Tag.Dictionary: return typeof(Dictionary<,>).MakeGenericType(ReadType(reader), ReadType(reader));
                case Tag.Custom:
                    byte code = reader.ReadByte();
                    lock (s_customByType)
                    {
                        CustomType custom;
                        if (s_customByCode.TryGetValue(code, out custom))
                            return custom.Type;
                    }
                    throw new InvalidDataException("Protocol: no custom type registered with code " + code + ".");
                default:
                    if (tag > Tag.Null && tag <= Tag.String)
                        return s_simpleTypes[(int)tag];
                    throw new InvalidDataException("Protocol: unknown type tag " + (byte)tag + ".");
            }
        }

        private static CustomType FindCustom(Type type)
        {
            lock (s_customByType)
            {
                CustomType custom;
                if (s_customByType.TryGetValue(type, out custom))
                    return custom;
            }
            throw new NotSupportedException("Protocol: type " + type + " is not supported; register it with PhotonPeer.RegisterType.");
        }
    }

    /// <summary>
    /// One message on the link: int32 length, a kind byte, then the message.
    /// The kinds are the application name (first frame of a client), request, response and event.
    /// </summary>
    internal static class Frame
    {
        private const byte INIT = 0;
        private const byte REQUEST = 1;
        private const byte RESPONSE = 2;
        private const byte EVENT = 3;

        /// <summary>
        /// Builds the frame of an application name (string), OperationRequest, OperationResponse or EventData.
        /// </summary>
        public static byte[] Pack(object message)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(0);
            switch (message)
            {
                case string applicationName:
                    writer.Write(INIT);
                    writer.Write(applicationName);
                    break;
                case OperationRequest request:
                    writer.Write(REQUEST);
                    writer.Write(request.OperationCode);
                    Protocol.Serialize(writer, request.Parameters);
                    break;
                case OperationResponse response:
                    writer.Write(RESPONSE);
                    writer.Write(response.OperationCode);
                    writer.Write(response.ReturnCode);
                    Protocol.Serialize(writer, response.Parameters);
                    break;
                case EventData eventData:
                    writer.Write(EVENT);
                    writer.Write(eventData.Code);
                    Protocol.Serialize(writer, eventData.Parameters);
                    break;
                default:
                    throw new ArgumentException("Frame: cannot send " + message + ".");
            }
            writer.Flush();
            byte[] frame = stream.ToArray();
            BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
            return frame;
        }

        /// <summary>
        /// Reads one frame and returns its message; throws EndOfStreamException when the link has closed.
        /// </summary>
        public static object Read(Stream stream)
        {
            byte[] head = new byte[4];
            stream.ReadExactly(head);
            int length = BinaryPrimitives.ReadInt32LittleEndian(head);
            byte[] body = new byte[length];
            stream.ReadExactly(body);
            BinaryReader reader = new BinaryReader(new MemoryStream(body));
            switch (reader.ReadByte())
            {
                case INIT:
                    return reader.ReadString();
                case REQUEST:
                    return new OperationRequest { OperationCode = reader.ReadByte(), Parameters = ReadParameters(reader) };
                case RESPONSE:
                    return new OperationResponse
                    {
                        OperationCode = reader.ReadByte(),
                        ReturnCode = reader.ReadInt16(),
                        Parameters = ReadParameters(reader),
                    };
                case EVENT:
                    return new EventData { Code = reader.ReadByte(), Parameters = ReadParameters(reader) };
                default:
                    throw new InvalidDataException("Frame: unknown kind.");
            }
        }

        /// <summary>
        /// True for the errors a closed or broken link gives.
        /// </summary>
        public static bool IsLinkError(Exception e)
        {
            return e is IOException || e is ObjectDisposedException || e is SocketException;
        }

        private static Dictionary<byte, object> ReadParameters(BinaryReader reader)
        {
            return Protocol.Deserialize(reader) as Dictionary<byte, object> ?? new Dictionary<byte, object>();
        }
    }
}
