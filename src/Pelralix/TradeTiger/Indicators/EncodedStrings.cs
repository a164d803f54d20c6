/*
 * Loads an embedded resource, named by the assembly name written twice, into a byte table once per
 * process, and serves strings from it by byte offset. Each entry is a length prefix followed by
 * that many UTF-8 bytes; Get decodes the prefix, reads the text and interns it.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal class EncodedStrings
    {
        internal static readonly byte[] table;

        static EncodedStrings()
        {
            if (table == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(executingAssembly.GetName().Name + executingAssembly.GetName().Name);
                table = ReadAll(manifestResourceStream);
            }
        }

        /// <summary>
        /// The top bits of the first byte choose the prefix size: 0xxxxxxx is a one-byte length,
        /// 10xxxxxx a two-byte length with bit 7 cleared, and 11xxxxxx a four-byte length with both
        /// top bits cleared. For example, 0x81 0x02 gives (0x01 &lt;&lt; 8) | 0x02 = 258 bytes of
        /// text starting at offset + 2.
        /// </summary>
        internal static string Get(int offset)
        {
            int num = 0;
            if ((table[offset] & 0x80) == 0)
            {
                num = table[offset];
                offset++;
            }
            else if ((table[offset] & 0x40) == 0)
            {
                num = (table[offset] & -129) << 8;
                num |= table[offset + 1];
                offset += 2;
            }
            else
            {
                num = (table[offset] & -193) << 24;
                num |= table[offset + 1] << 0x10;
                num |= table[offset + 2] << 8;
                num |= table[offset + 3];
                offset += 4;
            }
            // A zero length returns an empty string without reading any text bytes.
            if (num < 1)
            {
                return string.Empty;
            }
            string str = Encoding.UTF8.GetString(table, offset, num);
            return string.Intern(str);
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
