using System;
using System.Collections.Generic;
using MMO.Common.Operations;
using MMO.Common.Serialization;

namespace MMO.Common.NetData
{
    /// <summary>
    /// Reads event parameters into a handler and writes event data to parameters. The event type
    /// travels as a byte under EParameters.DataTypeCode.
    /// </summary>
    public static class Data
    {
        /// <summary>
        /// Null when the type code is missing or not a byte, or the db has no handler for it.
        /// </summary>
        public static IEventHandler ReadData(IEventDataDb db, Dictionary<byte, object> parameters)
        {
            object code;
            if (parameters == null || !parameters.TryGetValue((byte)EParameters.DataTypeCode, out code) || !(code is byte))
                return null;

            IEventHandler handler = db.Instance((EDataType)(byte)code);
            if (handler == null)
                return null;

            FieldMap.FromParams(handler.EventData, parameters);
            return handler;
        }

        /// <summary>
        /// The event's fields plus its EDataType, found by the class name. Use the same byte as the
        /// event code.
        /// </summary>
        public static Dictionary<byte, object> WriteData(object eventData)
        {
            if (eventData == null)
                throw new ArgumentNullException("eventData");

            string name = eventData.GetType().Name;
            if (!Enum.IsDefined(typeof(EDataType), name))
                throw new ArgumentException("No EDataType for " + name);

            EDataType type = (EDataType)Enum.Parse(typeof(EDataType), name);

            Dictionary<byte, object> parameters = FieldMap.ToParams(eventData);
            parameters[(byte)EParameters.DataTypeCode] = (byte)type;
            return parameters;
        }
    }
}
