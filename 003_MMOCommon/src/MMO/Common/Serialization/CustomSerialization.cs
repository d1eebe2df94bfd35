using System.IO;
using System.Linq;
using System.Reflection;

namespace MMO.Common.Serialization
{
    /// <summary>
    /// Photon serializer for a custom type: writes T's public fields, all int, in declaration order.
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
                    writer.Write((int)field.GetValue(obj));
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
                    field.SetValue(obj, reader.ReadInt32());
            }
            return obj;
        }
    }
}
