/*
 * Loads and saves a map from string keys to lists of objects as a binary file under the
 * application's base directory. The constructor loads it at once through DeserializeSymbols, and
 * SerializeSymbols writes the whole instance back. Loading passes every type named in the file
 * through a nested binder that accepts only an allow-list. An unreadable file is reported through
 * GeneralEvents and then deleted.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable]
    public class SymbolCollection
    {
        public Dictionary<string, List<object>> DicSymbols;

        public SymbolCollection(string path)
        {
            // This must be non-null before DeserializeSymbols runs, because that method calls
            // Clear on it before it reads anything.
            DicSymbols = new Dictionary<string, List<object>>();
            DicSymbols = DeserializeSymbols(path);
        }

        private sealed class SymbolBinder : SerializationBinder
        {
            /// <summary>
            /// This is the runtime type of the default string comparer. A serialized Dictionary
            /// records its comparer, so loading needs this type to be accepted.
            /// </summary>
            private static readonly Type ComparerType = EqualityComparer<string>.Default.GetType();

            /// <summary>
            /// Throwing here aborts Deserialize. DeserializeSymbols then reports the error and
            /// deletes the file.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException(typeName);
                }
                return type;
            }

            /// <summary>
            /// The check is recursive over element types and generic arguments. For example,
            /// List&lt;Dictionary&lt;string, int&gt;&gt; passes, but List&lt;Uri&gt; fails because
            /// Uri lives in the System namespace.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    Type def = type.GetGenericTypeDefinition();
                    // Generic types pass only for these definitions or the comparer type. Each
                    // generic argument must also pass.
                    if (def != typeof(Dictionary<,>) && def != typeof(List<>) && def != typeof(KeyValuePair<,>) && type != ComparerType)
                    {
                        return false;
                    }
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(object) || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == ComparerType
                    || (type.Namespace != null && type.Namespace.StartsWith("Pelralix.TradeTiger", StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// Without a file the dictionary is emptied, or created if null, so callers get an empty
        /// map rather than stale entries.
        /// </summary>
        public Dictionary<string, List<object>> DeserializeSymbols(string path)
        {
            string text = string.Concat(AppDomain.CurrentDomain.BaseDirectory, ObjectConstants2.StringTemplates12, path, ObjectConstants2.FileExtensions2);
            if (File.Exists(text))
            {
                Stream stream = File.Open(text, FileMode.Open, FileAccess.Read);
                try
                {
                    BinaryFormatter obj = new BinaryFormatter();
                    obj.Binder = new SymbolBinder();
                    DicSymbols.Clear();
                    try
                    {
                        // The stream holds a whole SymbolCollection, as SerializeSymbols writes
                        // it, and only its dictionary is kept.
                        DicSymbols = ((SymbolCollection)obj.Deserialize(stream)).DicSymbols;
                    }
                    catch (Exception exception1)
                    {
                        GeneralEvents.TriggerGeneralError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), exception1);
                        // The stream is closed first so the file is not held open when it is
                        // deleted. The next call then starts from an empty map.
                        stream.Close();
                        File.Delete(text);
                    }
                    finally
                    {
                        stream.Close();
                        obj = null;
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }
            else if (DicSymbols != null)
            {
                DicSymbols.Clear();
            }
            else
            {
                DicSymbols = new Dictionary<string, List<object>>();
            }
            return DicSymbols;
        }

        /// <summary>
        /// Failures are reported through GeneralEvents and not thrown, so a failed save leaves the
        /// caller running.
        /// </summary>
        public void SerializeSymbols(string path)
        {
            try
            {
                string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObjectConstants2.UriPath6);
                string directoryName = path;
                string path2 = string.Concat(text, ObjectConstants2.StringTemplates14, directoryName, ObjectConstants2.FileExtensions2);
                // The folder is created on the first save so that File.Open does not fail on a
                // missing directory.
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
                // FileMode.Create replaces any earlier file of the same name.
                Stream stream = File.Open(path2, FileMode.Create, FileAccess.Write);
                try
                {
                    BinaryFormatter obj = new BinaryFormatter();
                    obj.Serialize(stream, this);
                    stream.Close();
                    obj = null;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }
            catch (Exception exception1)
            {
                GeneralEvents.TriggerGeneralError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), exception1);
            }
        }
    }
}
