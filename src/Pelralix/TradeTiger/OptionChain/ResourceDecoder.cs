/*
 * Turns a resource stream into bytes by first reading a flag byte. Bit 1 marks DES encryption,
 * with an 8-byte key and an 8-byte IV following it, and bit 2 marks deflate compression.
 * Decryption runs first and feeds the decompression step, and the last step that ran supplies the
 * result. With neither flag set, the rest of the stream is returned unchanged. Two static
 * MemoryStreams are reused across calls, so the whole decode runs under one lock.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace Pelralix.TradeTiger.OptionChain
{
	internal class ResourceDecoder
	{
		static ResourceDecoder()
		{
		}

		public ResourceDecoder()
		{
		}

		internal static byte[] Decode(Stream input)
		{
			// The lock guards the shared static buffers; ToArray copies their contents out before
			// the lock is released.
			lock (ResourceDecoder.s_SyncRoot)
			{
				Stream source = input;
				MemoryStream memoryStream = null;
				byte flags = (byte)input.ReadByte();
				bool isEncrypted = (flags & 1) != 0;
				if (isEncrypted)
				{
					DESCryptoServiceProvider descryptoServiceProvider = new DESCryptoServiceProvider();
					byte[] key = new byte[8];
					input.Read(key, 0, 8);
					descryptoServiceProvider.Key = key;
					byte[] iv = new byte[8];
					input.Read(iv, 0, 8);
					bool isEmptyIv = true;
					foreach (byte value in iv)
					{
						if (value != 0)
						{
							isEmptyIv = false;
							break;
						}
					}
					// When every IV byte read is zero, the executing assembly's public key token
					// is used as the IV.
					if (isEmptyIv)
					{
						iv = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
					}
					descryptoServiceProvider.IV = iv;
					if (ResourceDecoder.s_DecryptBuffer == null)
					{
						// int.MaxValue means no preset capacity, so the first buffer is sized to
						// the whole input length; later calls reuse it after SetLength(0).
						if (ResourceDecoder.s_DecryptCapacity == int.MaxValue)
						{
							ResourceDecoder.s_DecryptBuffer = new MemoryStream((int)input.Length);
						}
						else
						{
							ResourceDecoder.s_DecryptBuffer = new MemoryStream(ResourceDecoder.s_DecryptCapacity);
						}
					}
					ResourceDecoder.s_DecryptBuffer.SetLength(0L);
					ICryptoTransform cryptoTransform = descryptoServiceProvider.CreateDecryptor();
					int inputBlockSize = cryptoTransform.InputBlockSize;
					byte[] outputBlock = new byte[cryptoTransform.OutputBlockSize];
					byte[] inputBlock = new byte[cryptoTransform.InputBlockSize];
					int position = (int)input.Position;
					// Full blocks are transformed while more than one block remains, and the rest
					// goes to TransformFinalBlock, which strips the padding. For example, with
					// 8-byte blocks a 41-byte stream is at position 17 after the header; blocks at
					// 17 and 25 are transformed, and bytes 33 to 40 form the final block.
					while (position + inputBlockSize < input.Length)
					{
						input.Read(inputBlock, 0, inputBlockSize);
						int written = cryptoTransform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
						ResourceDecoder.s_DecryptBuffer.Write(outputBlock, 0, written);
						position += inputBlockSize;
					}
					input.Read(inputBlock, 0, (int)(input.Length - position));
					byte[] finalBlock = cryptoTransform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
					ResourceDecoder.s_DecryptBuffer.Write(finalBlock, 0, finalBlock.Length);
					source = ResourceDecoder.s_DecryptBuffer;
					source.Position = 0L;
					memoryStream = ResourceDecoder.s_DecryptBuffer;
				}
				bool isCompressed = (flags & 2) != 0;
				if (isCompressed)
				{
					// An exception while inflating is swallowed and leaves memoryStream as it was,
					// which is the decrypt buffer when bit 1 was set.
					try
					{
						if (ResourceDecoder.s_InflateBuffer == null)
						{
							// int.MinValue means no preset capacity, so the first inflate buffer
							// starts at twice the source length.
							if (ResourceDecoder.s_InflateCapacity == int.MinValue)
							{
								ResourceDecoder.s_InflateBuffer = new MemoryStream((int)source.Length * 2);
							}
							else
							{
								ResourceDecoder.s_InflateBuffer = new MemoryStream(ResourceDecoder.s_InflateCapacity);
							}
						}
						ResourceDecoder.s_InflateBuffer.SetLength(0L);
						DeflateStream deflateStream = new DeflateStream(source, CompressionMode.Decompress);
						int bufferSize = 1000;
						byte[] buffer = new byte[bufferSize];
						int read;
						do
						{
							read = deflateStream.Read(buffer, 0, bufferSize);
							if (read > 0)
							{
								ResourceDecoder.s_InflateBuffer.Write(buffer, 0, read);
							}
						}
						while (read >= bufferSize);
						memoryStream = ResourceDecoder.s_InflateBuffer;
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
					byte[] remaining = new byte[input.Length - input.Position];
					input.Read(remaining, 0, remaining.Length);
					result = remaining;
				}
				return result;
			}
		}

		private static MemoryStream s_DecryptBuffer = null;

		private static MemoryStream s_InflateBuffer = null;

		private static readonly object s_SyncRoot = new object();

		private static int s_DecryptCapacity = int.MaxValue;

		private static int s_InflateCapacity = int.MinValue;
	}
}
