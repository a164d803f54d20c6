/*
 * Turns a seekable stream into a byte array, decrypting and inflating it as its leading flag byte
 * says. Bit 0 selects DES decryption with an 8-byte key and an 8-byte IV read right after the
 * flag. Bit 1 selects Deflate decompression of the decrypted bytes, or of the raw stream if bit 0
 * is clear. With neither bit set, the remaining bytes are returned as read. Both stages write into
 * static MemoryStreams reused across calls, so the whole call runs under one lock.
 */
using A;
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

internal class ResourceDecryptor
{
	private static MemoryStream decryptedStream = null;

	private static MemoryStream decompressedStream = null;

	private static object syncRoot;

	/// <summary>
	/// int.MaxValue here means the decrypt buffer is first sized from the input length.
	/// </summary>
	private static int decryptedCapacity = 2147483647;

	/// <summary>
	/// int.MinValue here means the decompress buffer is first sized at twice its source length.
	/// </summary>
	private static int decompressedCapacity = -2147483648;

	/// <summary>
	/// The lock object is shared by every Decrypt call, so the static buffers
	/// are never written by two threads at once.
	/// </summary>
	static ResourceDecryptor()
	{
		syncRoot = new object();
	}

	internal static byte[] Decrypt(Stream input)
	{
		lock (syncRoot)
		{
			Stream stream = input;
			MemoryStream memoryStream = null;
			// On an empty stream ReadByte returns -1, which this cast turns into 0xFF, setting
			// both flags.
			byte num = (byte)input.ReadByte();
			if ((num & 1) != 0)
			{
				SymmetricAlgorithm symmetricAlgorithm = new DESCryptoServiceProvider();
				byte[] array = new byte[8];
				int num2 = input.Read(array, 0, 8);
				symmetricAlgorithm.Key = array;
				byte[] array2 = new byte[8];
				int num3 = input.Read(array2, 0, 8);
				bool flag = true;
				byte[] array3 = array2;
				foreach (byte b in array3)
				{
					if (b != 0)
					{
						flag = false;
						break;
					}
				}
				// If every IV byte read is zero, the IV becomes the eight bytes of the local UTC
				// offset's tick count.
				if (flag)
				{
					array2 = BitConverter.GetBytes(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Ticks);
				}
				symmetricAlgorithm.IV = array2;
				if (decryptedStream == null)
				{
					if (decryptedCapacity == 2147483647)
					{
						decryptedStream = new MemoryStream((int)input.Length);
					}
					else
					{
						decryptedStream = new MemoryStream(decryptedCapacity);
					}
				}
				decryptedStream.Position = 0L;
				ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateDecryptor();
				int num4 = cryptoTransform.InputBlockSize;
				byte[] array4 = new byte[cryptoTransform.OutputBlockSize];
				byte[] array5 = new byte[cryptoTransform.InputBlockSize];
				// Tracks the read position by hand; the loop stops while a block still remains, so
				// at least one block always reaches TransformFinalBlock.
				int i = (int)input.Position;
				for (; i + num4 < input.Length; i += num4)
				{
					int num5 = input.Read(array5, 0, num4);
					int num6 = cryptoTransform.TransformBlock(array5, 0, num4, array4, 0);
					decryptedStream.Write(array4, 0, num6);
				}
				int num7 = input.Read(array5, 0, (int)(input.Length - i));
				// The last block goes through TransformFinalBlock, which handles the padding of
				// the final block, so array6 can be shorter than a full block.
				byte[] array6 = cryptoTransform.TransformFinalBlock(array5, 0, (int)(input.Length - i));
				decryptedStream.Write(array6, 0, array6.Length);
				stream = decryptedStream;
				stream.Position = 0L;
				memoryStream = decryptedStream;
			}
			if ((num & 2) != 0)
			{
				try
				{
					if (decompressedStream == null)
					{
						if (decompressedCapacity == -2147483648)
						{
							decompressedStream = new MemoryStream((int)stream.Length * 2);
						}
						else
						{
							decompressedStream = new MemoryStream(decompressedCapacity);
						}
					}
					decompressedStream.Position = 0L;
					DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Decompress);
					int num8 = 1000;
					byte[] array7 = new byte[num8];
					int num9;
					do
					{
						num9 = deflateStream.Read(array7, 0, num8);
						if (num9 > 0)
						{
							decompressedStream.Write(array7, 0, num9);
						}
					}
					while (num9 >= num8);
					// Only reached if inflation finishes; if it throws, the exception is dropped
					// and memoryStream keeps whatever it pointed to before this block.
					memoryStream = decompressedStream;
				}
				catch (Exception)
				{
				}
			}
			byte[] result;
			if (memoryStream != null)
			{
				result = memoryStream.ToArray();
			}
			else
			{
				// Neither stage ran, so the bytes after the flag are copied out as stored.
				byte[] array8 = new byte[input.Length - input.Position];
				int num10 = input.Read(array8, 0, array8.Length);
				result = array8;
			}
			return result;
		}
	}
}
