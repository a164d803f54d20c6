using System;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Restricts binary deserialization to System.DateTime. Any other type name in the stream
        /// raises a SerializationException carrying that name, which aborts the whole Deserialize
        /// call.
        /// </summary>
        private sealed class DateTimeOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(System.DateTime).FullName)
                {
                    return typeof(System.DateTime);
                }

                // The exception message is the rejected type name, which ends up in the error log
                // through the caller's catch.
                throw new SerializationException(typeName);
            }
        }
    }
}
