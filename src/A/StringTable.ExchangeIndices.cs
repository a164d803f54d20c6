using System.IO;
using System.Reflection;

namespace A
{
    internal class StringTable
    {
        /// <summary>
        /// Runs once per app domain, so every Get call reads the same decoded table.
        /// </summary>
        static StringTable()
        {
            if (StringTable.data == null)
            {
                Assembly executingAssembly = EPD.A();
                Stream manifestResourceStream = JPD.A(executingAssembly, XGD.A(KPD.A(DPD.A(executingAssembly)), KPD.A(DPD.A(executingAssembly))));
                StringTable.data = ResourceDecoder.Decode(manifestResourceStream);
            }
        }

        /// <summary>
        /// Each entry is a length prefix followed by text. If the high bit is clear, one byte holds
        /// the length (0-127). The prefix 10 uses two bytes with a 14-bit length, and 11 uses four
        /// bytes with a 30-bit length. For example, bytes 0x81 0x02 give length 258.
        /// </summary>
        internal static string Get(int offset)
        {
            int num = 0;
            if ((StringTable.data[offset] & 128) == 0)
            {
                num = (int) StringTable.data[offset];
                offset++;
            }
            else
            {
                if ((StringTable.data[offset] & 64) == 0)
                {
                    num = ((((int) StringTable.data[offset] & -129) << 8) | (int) StringTable.data[offset + 1]);
                    offset += 2;
                }
                else
                {
                    num = ((((int) StringTable.data[offset] & -193) << 24) | ((int) StringTable.data[offset + 1] << 16) | ((int) StringTable.data[offset + 2] << 8) | (int) StringTable.data[offset + 3]);
                    offset += 4;
                }
            }
            // A zero length returns empty without reading any text bytes.
            if (num < 1)
            {
                return string.Empty;
            }
            string @string = MPD.A(NPD.A(), StringTable.data, offset, num);

            return LPD.A(@string);
        }

        internal static readonly byte[] data;
    }
}
