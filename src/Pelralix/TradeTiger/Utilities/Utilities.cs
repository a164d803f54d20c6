using System.Security.Cryptography;
using System.Text;

namespace Pelralix.TradeTiger.Utilities
{
    /// <summary>
    /// The checksum that Global's request builders put in the request header: the MD5 digest of the
    /// text as lowercase hex.
    /// </summary>
    public static partial class Utilities
    {
        public static string GetMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hash = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                    hash.Append(b.ToString("x2"));
                return hash.ToString();
            }
        }
    }
}
