/*
 * Restores plain bytes from a stream whose first byte says which stages to undo. Decryption fills
 * one static buffer, and decompression then reads from either that buffer or the input and fills a
 * second static buffer. The result is copied out of whichever buffer the last stage wrote; with
 * neither stage, the rest of the input is returned as is.
 */
namespace Pelralix.TradeTiger.Data
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Security.Cryptography;

    /// <summary>
    /// Restores the plain data of a stream. The first byte of the stream holds flags:
    /// 0x01 means the rest is DES encrypted (IV and key follow, an empty key means the assembly's public key token),
    /// 0x02 means the data is Deflate compressed.
    /// </summary>
    internal class StreamConvert
    {
        private static MemoryStream decryptBuffer;

        private static MemoryStream decompressBuffer;

        private static object syncRoot;

        private static int decryptCapacity;

        private static int decompressCapacity;

        /// <summary>
        /// The capacities start at sentinel values, so the first call sizes each buffer from the
        /// stream it is given.
        /// </summary>
        static StreamConvert()
        {
            decryptCapacity = int.MaxValue;
            decompressCapacity = int.MinValue;
            decryptBuffer = null;
            decompressBuffer = null;
            syncRoot = new object();
        }

		internal static byte[] Decode(Stream input)
		{
			// Both buffers are static and reused, so without this lock two concurrent calls would
			// reset and overwrite each other's output.
			lock (syncRoot)
			{
				Stream dataStream = input;
				MemoryStream tempStream = null;
				byte flags = (byte)input.ReadByte();
				if ((flags & 1) != 0)
				{
					DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
					byte[] iv = new byte[8];
					int ivReaded = input.Read(iv, 0, 8);
					desCrypto.IV = iv;
					byte[] key = new byte[8];
					// 8 byte key for DES algorithm
					int keyReaded = input.Read(key, 0, 8);
					bool nullKey = true;
					foreach (byte k in key)
					{
						if (k != 0)
						{
							nullKey = false;
							break;
						}
					}
					if (nullKey)
					{
						key = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
					}
					desCrypto.Key = key;
					if (decryptBuffer == null)
					{
						if (decryptCapacity == int.MaxValue)
						{
							decryptBuffer = new MemoryStream((int)input.Length);
						}
						else
						{
							decryptBuffer = new MemoryStream(decryptCapacity);
						}
					}
					// Rewinding and truncating stops bytes left from an earlier, longer result
					// from trailing this one.
					decryptBuffer.Seek(0L, SeekOrigin.Begin);
					decryptBuffer.SetLength(0L);
					ICryptoTransform decryptor = desCrypto.CreateDecryptor();
					int blockInputSize = decryptor.InputBlockSize;
					int blockOutputSize = decryptor.OutputBlockSize;
					byte[] outputArray = new byte[decryptor.OutputBlockSize];
					byte[] inputArray = new byte[decryptor.InputBlockSize];
					// After the flag byte, the IV and the key, full reads leave the position at
					// 17.
					int readedBytes = (int)input.Position;
					// At least one block is held back for TransformFinalBlock, which strips
					// padding. For example, with length 41 the blocks at 17 and 25 are transformed
					// here, and the 8 bytes from 33 go to the final call.
					while (readedBytes + blockInputSize < input.Length)
					{
						int rvalue = input.Read(inputArray, 0, blockInputSize);
						int writed = decryptor.TransformBlock(inputArray, 0, blockInputSize, outputArray, 0);
						decryptBuffer.Write(outputArray, 0, writed);
						readedBytes = readedBytes + blockInputSize;
					}
					int readc = input.Read(inputArray, 0, (int)(input.Length - readedBytes));
					byte[] finalData = decryptor.TransformFinalBlock(inputArray, 0, (int)(input.Length - readedBytes));
					decryptBuffer.Write(finalData, 0, finalData.Length);
					dataStream = decryptBuffer;
					dataStream.Seek(0L, SeekOrigin.Begin);
					tempStream = decryptBuffer;
				}
				if ((flags & 2) != 0)
				{
					try
					{
						if (decompressBuffer == null)
						{
							if (decompressCapacity == int.MinValue)
							{
								// Inflated data is usually larger, so the buffer starts at twice
								// the compressed length and grows if it needs more.
								decompressBuffer = new MemoryStream((int)dataStream.Length * 2);
							}
							else
							{
								decompressBuffer = new MemoryStream(decompressCapacity);
							}
						}
						decompressBuffer.Seek(0L, SeekOrigin.Begin);
						decompressBuffer.SetLength(0L);
						DeflateStream deComp = new DeflateStream(dataStream, CompressionMode.Decompress);
						int readBytes = 1000;
						byte[] readedData = new byte[readBytes];
						int rvalue;
						do
						{
							// Reads 1000 bytes at a time until Read returns 0 at the end of the
							// deflate data.
							rvalue = deComp.Read(readedData, 0, readBytes);
							if (rvalue > 0)
							{
								decompressBuffer.Write(readedData, 0, rvalue);
							}
						}
						while (rvalue > 0);
						tempStream = decompressBuffer;
					}
					catch (Exception)
					{
						throw;
					}
				}
				// tempStream points at the last stage applied, so when both flags are set the
				// decompressed bytes are returned.
				if (tempStream != null)
				{
					return tempStream.ToArray();
				}
				else
				{
					// With no flags set, the bytes after the flag byte are returned unchanged.
					byte[] b = new byte[input.Length - input.Position];
					int readed = input.Read(b, 0, b.Length);
					return b;
				}
			}
		}

    }
}
