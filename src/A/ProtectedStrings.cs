/*
 * Serves strings from a byte array that is loaded once from a stream of the executing assembly.
 * Get reads a length prefix at the offset and passes that many following bytes through JKS.A and
 * then IKS.A.
 */
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace A
{
	internal class ProtectedStrings
	{
		internal static readonly byte[] data;

		static ProtectedStrings()
		{
			if (ProtectedStrings.data == null)
			{
				Assembly executingAssembly = CKS.A();
				Stream stream = GKS.A(executingAssembly, OEQ.A(HKS.A(BKS.A(executingAssembly)), HKS.A(BKS.A(executingAssembly))));
				ProtectedStrings.data = ECQ.A(stream);
			}
		}

		internal static string Get(int offset)
		{
			int num = 0;
			unchecked
			{
				// Prefix rules: a clear top bit gives a one-byte length; bits 10 give 14 bits over
				// two bytes, so 0x81 0x05 is 261; bits 11 give 30 bits over four bytes.
				if ((ProtectedStrings.data[offset] & 128) == 0)
				{
					num = ProtectedStrings.data[offset];
					offset++;
				}
				else if ((ProtectedStrings.data[offset] & 64) == 0)
				{
					num = (ProtectedStrings.data[offset] & -129) << 8;
					num |= (int)ProtectedStrings.data[offset + 1];
					offset += 2;
				}
				else
				{
					num = (ProtectedStrings.data[offset] & -193) << 24;
					num |= (int)ProtectedStrings.data[offset + 1] << 16;
					num |= (int)ProtectedStrings.data[offset + 2] << 8;
					num |= (int)ProtectedStrings.data[offset + 3];
					offset += 4;
				}
			}
			if (num < 1)
			{
				return string.Empty;
			}
			string value = JKS.A(KKS.A(), ProtectedStrings.data, offset, num);
			return IKS.A(value);
		}
	}
}
