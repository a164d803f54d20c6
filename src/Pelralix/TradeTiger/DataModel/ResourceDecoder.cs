/*
 * Unpacks a resource stream whose first byte holds flags: bit 1 means DES-encrypted, with the key
 * and IV stored next in the stream, and bit 2 means deflate-compressed. Decode decrypts first,
 * inflates that output, and returns a copy of whichever buffer was written last. Both steps reuse
 * static MemoryStreams across calls, so one lock serializes every call. With neither flag set, the
 * rest of the stream is returned as read.
 */
namespace Pelralix.TradeTiger.DataModel
{
	using System;
	using System.IO;
	using System.IO.Compression;
	using System.Reflection;
	using System.Security.Cryptography;

	internal class ResourceDecoder
	{
		private static MemoryStream decryptBuffer;
		private static MemoryStream inflateBuffer;
		private static object syncRoot;
		/// <summary>
		/// The int.MaxValue and int.MinValue starting values mark the capacities as unset, so the
		/// first buffer allocation is sized from the input instead.
		/// </summary>
		private static int decryptCapacity;
		private static int inflateCapacity;

		static ResourceDecoder()
		{
			decryptCapacity = int.MaxValue;
			inflateCapacity = int.MinValue;
			decryptBuffer = null;
			inflateBuffer = null;
			syncRoot = new object();
		}

		public ResourceDecoder()
		{
		}

		internal static byte[] Decode(Stream input)
		{
			lock (syncRoot)
			{
				Stream source = input;
				MemoryStream result = null;
				byte flags = (byte)input.ReadByte();
				if ((flags & 1) != 0)
				{
					DESCryptoServiceProvider des = new DESCryptoServiceProvider();
					byte[] key = new byte[8];
					input.Read(key, 0, 8);
					des.Key = key;
					byte[] iv = new byte[8];
					input.Read(iv, 0, 8);
					bool ivEmpty = true;
					foreach (byte value in iv)
					{
						if (value != 0)
						{
							ivEmpty = false;
							break;
						}
					}
					// An all-zero IV is replaced by the executing assembly's public key token.
					if (ivEmpty)
					{
						iv = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
					}
					des.IV = iv;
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
					decryptBuffer.SetLength(0L);
					ICryptoTransform decryptor = des.CreateDecryptor();
					int inputBlockSize = decryptor.InputBlockSize;
					byte[] outputBlock = new byte[decryptor.OutputBlockSize];
					byte[] inputBlock = new byte[decryptor.InputBlockSize];
					// Example: with 8-byte blocks and a stream length of 41, the 24 cipher bytes
					// after the 17-byte header are handled as two TransformBlock calls (positions
					// 17 and 25). The last 8 bytes go through TransformFinalBlock, which also
					// strips the padding.
					int position = (int)input.Position;
					while (position + inputBlockSize < input.Length)
					{
						input.Read(inputBlock, 0, inputBlockSize);
						int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
						decryptBuffer.Write(outputBlock, 0, written);
						position += inputBlockSize;
					}
					input.Read(inputBlock, 0, (int)(input.Length - position));
					byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
					decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
					source = decryptBuffer;
					source.Position = 0L;
					result = decryptBuffer;
				}
				if ((flags & 2) != 0)
				{
					try
					{
						if (inflateBuffer == null)
						{
							if (inflateCapacity == int.MinValue)
							{
								// Twice the decrypted or raw length is only the starting capacity,
								// and the MemoryStream grows past it when needed.
								inflateBuffer = new MemoryStream((int)source.Length * 2);
							}
							else
							{
								inflateBuffer = new MemoryStream(inflateCapacity);
							}
						}
						inflateBuffer.SetLength(0L);
						DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
						int chunkSize = 1000;
						byte[] chunk = new byte[chunkSize];
						int read;
						do
						{
							read = inflater.Read(chunk, 0, chunkSize);
							if (read > 0)
							{
								inflateBuffer.Write(chunk, 0, read);
							}
						}
						while (read >= chunkSize);
						result = inflateBuffer;
					}
					catch (Exception)
					{
					}
				}
				if (result != null)
				{
					// ToArray copies the bytes, so the shared buffer can be cleared and refilled
					// by the next call.
					return result.ToArray();
				}
				byte[] raw = new byte[input.Length - input.Position];
				input.Read(raw, 0, raw.Length);
				return raw;
			}
		}
	}
}
