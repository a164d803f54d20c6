using System;
using Pelralix.TradeTiger.Global;
using System.Linq;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        private sealed class OISRDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException(string.Format("Type not allowed: {0}", typeName));
                }

                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.HasElementType)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (typeof(Delegate).IsAssignableFrom(type) || (type.FullName != null && type.FullName.StartsWith("System.DelegateSerializationHolder")))
                {
                    return false;
                }

                if (type.IsGenericType && type.GetGenericArguments().Any(t => !IsAllowed(t)))
                {
                    return false;
                }

                if (type.Assembly == typeof(ResultData).Assembly)
                {
                    return true;
                }

                return type.Assembly == typeof(object).Assembly && (type.Namespace == "System" || type.Namespace == "System.Collections.Generic");
            }
        }
    }
}
