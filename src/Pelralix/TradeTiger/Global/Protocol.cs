using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The formatter the settings files are written and read with.
    /// </summary>
    internal static class Protocol
    {
        internal static readonly BinaryFormatter formatter = new BinaryFormatter();
    }
}
