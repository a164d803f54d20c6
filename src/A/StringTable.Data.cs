/*
 * Returns strings from a byte buffer that the static constructor fills once. Each entry is found
 * by its offset and starts with a length prefix of one, two or four bytes, picked by the top two
 * bits of its first byte.
 */
using System;
using System.IO;
using System.Reflection;

namespace A
{
    internal class StringTable
    {
        // 二进制数据
        internal readonly static byte[] data;
        // 静态构造函数
        static StringTable()
        {
            if (data == null)
            {
                // 资源加载函数
                Assembly assembly = IUQ.A();
                Stream stream = NUQ.A(assembly, EEQ.A(OUQ.A(HUQ.A(assembly)), OUQ.A(HUQ.A(assembly))));
                data = PCQ.A(stream);
            }
        }
        // 静态方法
        internal static string Get(int offset)
        {
            int length = 0;
            // Top bit clear: the byte is the length itself, 0 to 127, so 0x05 gives 5.
            if ((data[offset] & 0x80) == 0)
            {
                length = data[offset];
                offset++;
            }
            else if ((data[offset] & 0x40) == 0)
            {
                // Bits 10: clearing the top bit leaves the high part of a two-byte length, so 0x81
                // 0x02 gives 258.
                length = ((data[offset] & -129) << 8);
                length |= data[offset + 1];
                offset += 2;
            }
            else
            {
                // Bits 11: both flag bits are cleared and three more bytes follow, giving a 30-bit
                // length.
                length = ((data[offset] & -193) << 24);
                length |= (data[offset + 1] << 16);
                length |= (data[offset + 2] << 8);
                length |= data[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return String.Empty;
            }

            string text = QUQ.A(RUQ.A(), data, offset, length);
            return PUQ.A(text);
        }
    }
}
