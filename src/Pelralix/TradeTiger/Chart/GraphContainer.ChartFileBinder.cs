using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Limits what a template, chart data or drawing file may instantiate to the program's own types, the
        /// core library's System and System.Collections.Generic types (no delegates), StringBuilder,
        /// ObservableCollection, System.Drawing's value types (colours, points, rectangles, line styles) and
        /// Font, and arrays of these.
        /// </summary>
        private sealed class ChartFileBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not allowed in chart file: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.HasElementType)
                    return IsAllowed(type.GetElementType());
                if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    return false;
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                    return false;
                if (type.Assembly == typeof(GraphTemplate).Assembly || type == typeof(StringBuilder) || type == typeof(System.Drawing.Font))
                    return true;
                if (type.Assembly == typeof(object).Assembly)
                    return type.Namespace == "System" || type.Namespace == "System.Collections.Generic";
                if (type.Assembly == typeof(ObservableCollection<>).Assembly)
                    return type.Namespace == "System.Collections.ObjectModel";
                return type.IsValueType && type.Assembly == typeof(System.Drawing.Color).Assembly;
            }
        }
    }
}
