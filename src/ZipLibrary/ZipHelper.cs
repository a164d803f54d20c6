using System.IO;
using System.IO.Compression;

namespace ZipLibrary
{
    /// <summary>
    /// Unzips the compressed bytes of a saved grid layout (the global watch's layout, carried as
    /// Base64 text of gzip bytes).
    /// </summary>
    public static class ZipHelper
    {
        public static byte[] Decompress(byte[] data)
        {
            using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
