using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Research.Classes.Core
{
    /// <summary>
    /// Copies of the research rows that share nothing with the original.
    /// </summary>
    public static class Basic
    {
        /// <summary>
        /// Deep copy through binary serialization; the object's type must be [Serializable].
        /// </summary>
        public static object DeepCopy(object source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }
}
