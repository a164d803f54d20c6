/*
 * Saves and loads objects through the shared Protocol.formatter, reporting failures through
 * GeneralEvents rather than throwing. The private constructor means only the static methods are
 * usable.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.IO;

namespace Pelralix.TradeTiger.Global
{
    public partial class Serializer
    {
        private Serializer() { }

        /// <summary>
        /// Creates the parent folder if needed and overwrites any existing file. Returns true only
        /// when the formatter finishes. A failure after File.Create leaves an empty or partly
        /// written file behind.
        /// </summary>
        public static bool Serialize<T>(T serializeObject, string fileName)
        {
            System.IO.Stream stream = null;
            bool isSerialized = false;
            try
            {
                string parentFolderName = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(parentFolderName))
                {
                    var di = Directory.CreateDirectory(parentFolderName);

                }

                stream = File.Create(fileName);
                Protocol.formatter.Serialize(stream, serializeObject);
                isSerialized = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, Constants.Serializer, GeneralModule.CreateExceptionLogEntry(ex));
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                stream = null;
            }
            return isSerialized;
        }

        /// <summary>
        /// A missing file yields default(T). Errors from opening the file happen outside the try
        /// and propagate to the caller. Formatter and cast errors are logged and also yield
        /// default(T).
        /// </summary>
        public static T Deserialize<T>(string fileName)
        {
            if (!File.Exists(fileName))
                return default(T);
            using (System.IO.Stream stream = File.OpenRead(fileName))
            {
                try
                {
                    return (T)Protocol.formatter.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    GeneralEvents.SendExceptionLog(GeneralEvents.Reference, Constants.Deserializer, GeneralModule.CreateExceptionLogEntry(ex));
                    return default(T);
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }
        }
    }
}
