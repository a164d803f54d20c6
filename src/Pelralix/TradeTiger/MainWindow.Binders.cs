using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The binders that MainWindow's saved stay-logged-in data and predefined scrip lists
    /// (MainWindow.NSEBSEPredefinedScrips and the other predefined lists) are read through.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Accepts only the types that make up the saved stay logged in data.
        /// </summary>
        private sealed class StayLoggedInBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Returns null rather than throwing when the type cannot be resolved, so unknown
                // names reach the same rejection path as disallowed ones.
                Type type = Type.GetType(Assembly.CreateQualifiedName(assemblyName, typeName), false);
                // Any rejection aborts the whole deserialization, so callers never receive a
                // partly built object from this binder.
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Unexpected type in stay logged in data: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays and generic types are checked through their element and argument types, so
            /// List&lt;string&gt; and int[] pass, while a Dictionary&lt;string, object&gt; fails
            /// because object is not on the list.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    // Only Nullable<> and generic definitions from the System.Collections.Generic
                    // namespace of the core library are accepted; generics from any other
                    // namespace or assembly are rejected even when their arguments are allowed.
                    bool isKnownGeneric = definition == typeof(Nullable<>)
                        || (definition.Assembly == typeof(object).Assembly && definition.Namespace == "System.Collections.Generic");
                    return isKnownGeneric && type.GetGenericArguments().All(IsAllowed);
                }

                // Any type from the assembly that defines Global.StayLoggedIn is accepted, so
                // adding a field of a new type from that assembly needs no change here.
                return type.Assembly == typeof(Global.StayLoggedIn).Assembly
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(DateTime)
                    || type == typeof(TimeSpan)
                    || type == typeof(Guid)
                    || type == typeof(Version);
            }
        }

        /// <summary>
        /// Accepts only types from the core library that are strings, string arrays or in
        /// System.Collections.Generic, enough for a dictionary of string lists.
        /// </summary>
        private sealed class PredefinedScripsBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The lookup does not throw when a type is missing. An unresolved type returns
                // null and is rejected below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && type.Assembly == typeof(object).Assembly
                    && (type == typeof(string) || type == typeof(string[]) || type.Namespace == "System.Collections.Generic"))
                {
                    return type;
                }
                // Throwing here, rather than returning null, stops deserialization of a type that
                // is not allowed.
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }
    }
}
