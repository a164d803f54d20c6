/*
 * Fills a byte table once from a stream KZC.A opens on FZC.A's assembly; Get reads length-prefixed
 * entries from it by offset.
 */
using System.IO;
using System.Reflection;

namespace A;

internal class StringTable
{
	internal static readonly byte[] data;

	static StringTable()
	{
		if (data == null)
		{
			Assembly asm = FZC.A();
			Stream stream = KZC.A(asm, ZZB.A(LZC.A(EZC.A(asm)), LZC.A(EZC.A(asm))));
			data = HWB.A(stream);
		}
	}

	internal static string Get(int offset)
	{
		int num = 0;
		// The prefix is 1, 2 or 4 bytes, chosen by its top bits, which are then masked off; for
		// example, a first byte of 0x05 gives length 5 and consumes one byte. A length of zero
		// returns an empty string.
		if ((data[offset] & 0x80) == 0)
		{
			num = data[offset];
			offset++;
		}
		else if ((data[offset] & 0x40) == 0)
		{
			num = (data[offset] & -129) << 8;
			num |= data[offset + 1];
			offset += 2;
		}
		else
		{
			num = (data[offset] & -193) << 24;
			num |= data[offset + 1] << 16;
			num |= data[offset + 2] << 8;
			num |= data[offset + 3];
			offset += 4;
		}
		if (num < 1)
		{
			return string.Empty;
		}
		string @string = NZC.A(OZC.A(), data, offset, num);
		return MZC.A(@string);
	}
}
