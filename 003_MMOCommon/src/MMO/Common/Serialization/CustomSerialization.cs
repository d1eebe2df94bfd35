using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MMO.Common.Serialization
{
    /// <summary>
    /// Photon serializer for a custom type: writes T's public fields in declaration order. Fields
    /// may be int, byte, bool, string, float, long, short or double; a null string is written as "".
    /// </summary>
    public static class CustomSerialization<T> where T : new()
    {
        private static readonly FieldInfo[] s_fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)
                                                                .OrderBy(f => f.MetadataToken)
                                                                .ToArray();

        public static byte[] Serialize(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                foreach (FieldInfo field in s_fields)
                {
                    object value = field.GetValue(obj);
                    switch (Type.GetTypeCode(field.FieldType))
                    {
                        case TypeCode.Int32:    writer.Write((int)value);               break;
                        case TypeCode.Byte:     writer.Write((byte)value);              break;
                        case TypeCode.Boolean:  writer.Write((bool)value);              break;
                        case TypeCode.String:   writer.Write((string)value ?? "");      break;
                        case TypeCode.Single:   writer.Write((float)value);             break;
                        case TypeCode.Int64:    writer.Write((long)value);              break;
                        case TypeCode.Int16:    writer.Write((short)value);             break;
                        case TypeCode.Double:   writer.Write((double)value);            break;
                        default: throw new NotSupportedException(typeof(T).Name + "." + field.Name + " has an unsupported type");
                    }
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        public static object Deserialize(byte[] data)
        {
            // Boxed once, so the fields of a struct T are set on the returned object.
            object obj = new T();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                foreach (FieldInfo field in s_fields)
                {
                    object value;
                    switch (Type.GetTypeCode(field.FieldType))
                    {
                        case TypeCode.Int32:    value = reader.ReadInt32();     break;
                        case TypeCode.Byte:     value = reader.ReadByte();      break;
                        case TypeCode.Boolean:  value = reader.ReadBoolean();   break;
                        case TypeCode.String:   value = reader.ReadString();    break;
                        case TypeCode.Single:   value = reader.ReadSingle();    break;
                        case TypeCode.Int64:    value = reader.ReadInt64();     break;
                        case TypeCode.Int16:    value = reader.ReadInt16();     break;
                        case TypeCode.Double:   value = reader.ReadDouble();    break;
                        default: throw new NotSupportedException(typeof(T).Name + "." + field.Name + " has an unsupported type");
                    }
                    field.SetValue(obj, value);
                }
            }
            return obj;
        }
    }
}
