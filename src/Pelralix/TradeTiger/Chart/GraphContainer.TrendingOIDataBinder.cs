using System;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Limits what the data file may instantiate to primitives, enums, strings, decimals,
        /// dates, time spans, types in the TotalOIData assembly, and the core library's
        /// System.Collections.Generic types and their arrays.
        /// </summary>
        private sealed class TrendingOIDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                // An unresolvable type is rejected the same way as a disallowed one, by throwing
                // rather than returning null.
                if (type == null || !IsAllowedType(type))
                    throw new SerializationException("Unexpected type in trending OI data: " + typeName);
                return type;
            }
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                    return IsAllowedType(type.GetElementType());
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    // A generic type passes only if its definition is Nullable or a core-library
                    // generic collection and every type argument also passes, e.g.
                    // Dictionary<string, List<TotalOIData>>.
                    bool allowedDefinition = definition == typeof(Nullable<>)
                        || (definition.Assembly == typeof(object).Assembly && definition.Namespace == "System.Collections.Generic");
                    return allowedDefinition && type.GetGenericArguments().All(IsAllowedType);
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan))
                    return true;
                if (type.Assembly == typeof(TotalOIData).Assembly)
                    return true;
                return type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
