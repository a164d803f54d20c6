/*
 * Converts between plain strings and SecureString in both directions.
 */
using System.Security;

namespace Pelralix.TradeTiger.Global
{
    public static class Extensions
    {
        /// <summary>
        /// NetworkCredential copies the secure contents out into an ordinary managed string.
        /// </summary>
        public static string ToPlainString(this SecureString secureStr)
        {
            return new System.Net.NetworkCredential(string.Empty, secureStr).Password;
        }
        /// <summary>
        /// Appends each character in turn; null input throws, and the caller owns the returned
        /// SecureString and should dispose it.
        /// </summary>
        public static SecureString ToSecureString(this string plainStr)
        {
            var secString = new SecureString();
            foreach (char c in plainStr.ToCharArray())
            {
                secString.AppendChar(c);
            }
            return secString;
        }

        public static SecureString ToSecureString(this char[] plainStr)
        {
            var secString = new SecureString();
            foreach (char c in plainStr)
            {
                secString.AppendChar(c);
            }
            return secString;
        }
    }
}
