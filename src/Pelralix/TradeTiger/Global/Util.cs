using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Copies and hashes of the serializable records (the Ignite call and hit list alerts) over
    /// their whole content.
    /// </summary>
    public static partial class Util
    {
        /// <summary>A deep copy, made by writing the object out and reading it back.</summary>
        public static T CreateSnapShot<T>(this T source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Protocol.formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)Protocol.formatter.Deserialize(stream);
            }
        }

        /// <summary>The hash of every field's value of the object.</summary>
        public static int GetHashCode(object source)
        {
            return source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Aggregate(17, (hash, field) => hash * 31 + (field.GetValue(source)?.GetHashCode() ?? 0));
        }

        /// <summary>
        /// Reads and writes the request parameters the parameter classes keep by their one-letter
        /// keys.
        /// </summary>
        public static class Constants
        {
            public static string getVal(Dictionary<string, string> parameters, string key) { return parameters[key]; }

            public static void setVal(Dictionary<string, string> parameters, string key, string value) { parameters[key] = value; }
        }
    }
}
