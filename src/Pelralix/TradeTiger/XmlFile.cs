using System.IO;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Writes an object to an XML file (the saved layout's records, MainWindow.SaveLayout1_Click).
    /// </summary>
    internal static class XmlFile
    {
        /// <summary>
        /// Writes obj to path as XML with the data contract serializer, which also writes the [Serializable] classes the
        /// program stores with the binary formatter.
        /// </summary>
        internal static void Serialize(object obj, string path)
        {
            using (Stream stream = File.Open(path, FileMode.Create, FileAccess.Write))
            {
                new DataContractSerializer(obj.GetType()).WriteObject(stream, obj);
            }
        }
    }
}
