using System.IO;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Packed string table read from the embedded resource
    /// </summary>
    internal class StringTable
    {
        internal static readonly byte[] table;

        /// <summary>
        /// Runs once per AppDomain, before first use of table, so every Get call sees the loaded
        /// bytes.
        /// </summary>
        static StringTable()
        {
            if (table == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // The resource name is the assembly name written twice. A missing resource gives a
                // null stream, and ReadAll then throws inside the type initializer.
                Stream stream = assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, assembly.GetName().Name));
                table = ReadAll(stream);
            }
        }

        /// <summary>
        /// Reads the whole resource stream
        /// </summary>
        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Returns the string stored at the given offset
        /// </summary>
        internal static string Get(int offset)
        {
            int length = 0;
            // Top bit clear means a one-byte length from 0 to 127. For example, 0x05 gives 5.
            if ((table[offset] & 0x80) == 0)
            {
                length = table[offset];
                offset++;
            }
            else if ((table[offset] & 0x40) == 0)
            {
                // Bits 10 give a two-byte length in 15 bits. For example, 0x81 0x2C gives (0x01 <<
                // 8) | 0x2C = 300.
                length = (table[offset] & 0x7F) << 8;
                length |= table[offset + 1];
                offset += 2;
            }
            else
            {
                // Bits 11 give a four-byte length in 30 bits, taken big-endian after masking the
                // two flag bits.
                length = (table[offset] & 0x3F) << 24;
                length |= table[offset + 1] << 16;
                length |= table[offset + 2] << 8;
                length |= table[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return string.Empty;
            }

            string value = Encoding.UTF8.GetString(table, offset, length);
            // Interning lets repeated lookups of the same key share one string instance.
            return string.Intern(value);
        }
    }
}
