#pragma warning disable 1591

namespace A
{
    /// <summary>
    /// Holds one decoded byte table that every Get call reads by offset. The table is built once,
    /// in the static constructor, before first use.
    /// </summary>
    internal class EncryptedStrings
    {
        internal static readonly byte[] data;
        static EncryptedStrings() {
            if ((data == null)) {
                System.Reflection.Assembly assembly = WSZ.A();
                System.IO.Stream stream = BTZ.A(assembly, TKZ.A(CTZ.A(VSZ.A(assembly)), CTZ.A(VSZ.A(assembly))));
                data = ResourceDecoder.Decode(stream);
            }
        }
        /// <summary>
        /// Each entry has a big-endian length prefix and then the encoded text. If the top bit is
        /// clear, the prefix is one byte (0..127). If the bits are 10, it is two bytes (e.g. 0x81
        /// 0x02 gives 258). If the bits are 11, it is four bytes.
        /// </summary>
        internal static string Get(int offset) {
            int length = 0;
            if (((data[offset] & 128) == 0)) {
                length = data[offset];
                offset = (offset + 1);
            }
            else {
                if (((data[offset] & 64) == 0)) {
                    // Masking with -129 clears bit 7 so that only the 14-bit length remains.
                    length = ((data[offset] & -129) 
                                << 8);
                    length = (length | data[(offset + 1)]);
                    offset = (offset + 2);
                }
                else {
                    // Masking with -193 clears bits 7 and 6 before the byte is shifted into the
                    // top of a 30-bit length.
                    length = ((data[offset] & -193) 
                                << 24);
                    length = (length 
                                | (data[(offset + 1)] 
                                << 16));
                    length = (length 
                                | (data[(offset + 2)] 
                                << 8));
                    length = (length | data[(offset + 3)]);
                    offset = (offset + 4);
                }
            }
            // A zero length returns an empty string without touching the bytes that follow.
            if ((length < 1)) {
                return string.Empty;
            }
            string text = ETZ.A(FTZ.A(), data, offset, length);
            return DTZ.A(text);
        }
    }

}

#pragma warning restore 1591
