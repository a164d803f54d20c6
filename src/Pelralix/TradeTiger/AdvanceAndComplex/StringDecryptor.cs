using System.IO;
using A;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
	/// <summary>
	/// Reads length-prefixed strings from a decrypted block that is loaded once from an embedded
	/// resource.
	/// </summary>
	internal class StringDecryptor
	{
		static StringDecryptor()
		{
			// The block is built once per process. Every Get call indexes into it.
			if (StringDecryptor._data == null)
			{
                System.Reflection.Assembly executingAssembly = QIX.A();
                System.IO.Stream manifestResourceStream = VIX.A(executingAssembly, QQV.A(WIX.A(PIX.A(executingAssembly)), WIX.A(PIX.A(executingAssembly))));
                StringDecryptor._data = ResourceDecryptor.Decrypt(manifestResourceStream);
            }
		}

		/// <summary>
		/// The offset points at a length prefix. High bit clear means a 1-byte length of 0 to 127.
		/// Top bits 10 mean a 2-byte length with 14 bits. Top bits 11 mean a 4-byte length with 30
		/// bits.
		/// </summary>
		internal static string Get(int offset)
		{
			int length = 0;
			if ((StringDecryptor._data[offset] & 128) == 0)
			{
				length = (int)StringDecryptor._data[offset];
				offset++;
			}
			else if ((StringDecryptor._data[offset] & 64) == 0)
			{
				// Clearing bit 7 leaves the high 6 bits. For example, the bytes 0x81 0x02 give a
				// length of 258.
				length = (int)((StringDecryptor._data[offset] & -129) << 8);
				length |= (int)StringDecryptor._data[offset + 1];
				offset += 2;
			}
			else
			{
				length = (int)((StringDecryptor._data[offset] & -193) << 24);
				length |= (int)(StringDecryptor._data[offset + 1] << 16);
				length |= (int)(StringDecryptor._data[offset + 2] << 8);
				length |= (int)StringDecryptor._data[offset + 3];
				offset += 4;
			}
			// A zero length returns an empty string without decoding anything.
			if (length < 1)
			{
				return string.Empty;
			}
			string text = YIX.A(ZIX.A(), StringDecryptor._data, offset, length);
			return XIX.A(text);
		}

		internal static readonly byte[] _data;
	}
}
