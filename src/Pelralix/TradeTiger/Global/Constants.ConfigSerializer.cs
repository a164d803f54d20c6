using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Names the Global classes read from Constants.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// Writes and reads the messenger connection file (a [Serializable] object).
        /// </summary>
        public static readonly BinaryFormatter CONFIGURATION_SERIALIZER = new BinaryFormatter();
    }
}
