using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MMO.Common.Serialization
{
    /// <summary>
    /// Maps the public instance fields of a request, response or event object to and from
    /// parameters. A field's key is its declaration position + 1, so key 0 stays free.
    /// </summary>
    public static class FieldMap
    {
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> s_fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Null fields are left out; enums are written as their underlying number.
        /// </summary>
        public static Dictionary<byte, object> ToParams(object obj)
        {
            Dictionary<byte, object> parameters = new Dictionary<byte, object>();
            FieldInfo[] fields = Fields(obj.GetType());
            for (int i = 0; i < fields.Length; i++)
            {
                object value = fields[i].GetValue(obj);
                if (value == null)
                    continue;

                if (value is Enum)
                    value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));

                parameters[(byte)(i + 1)] = value;
            }
            return parameters;
        }

        /// <summary>
        /// Absent or null values leave the field as it is. A value of another type is converted
        /// to the field's type (numbers to enums too).
        /// </summary>
        public static void FromParams(object target, Dictionary<byte, object> parameters)
        {
            FieldInfo[] fields = Fields(target.GetType());
            for (int i = 0; i < fields.Length; i++)
            {
                object value;
                if (!parameters.TryGetValue((byte)(i + 1), out value) || value == null)
                    continue;

                fields[i].SetValue(target, ToFieldType(fields[i], value));
            }
        }

        private static object ToFieldType(FieldInfo field, object value)
        {
            Type type = field.FieldType;
            if (type.IsInstanceOfType(value))
                return value;

            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));

            return Convert.ChangeType(value, type);
        }

        private static FieldInfo[] Fields(Type type)
        {
            return s_fields.GetOrAdd(type, t => t.GetFields(BindingFlags.Public | BindingFlags.Instance)
                                                 .OrderBy(f => f.MetadataToken)
                                                 .ToArray());
        }
    }
}
