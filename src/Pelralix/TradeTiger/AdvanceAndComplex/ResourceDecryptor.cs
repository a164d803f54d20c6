using System;
using System.IO;
using System.Security.Cryptography;
using System.IO.Compression;
using A;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
	/// <summary>
	/// Turns an embedded resource into bytes. The first byte is a flag set: bit 0 means DES-decrypt
	/// and bit 1 means deflate. The two steps run in that order.
	/// </summary>
	internal class ResourceDecryptor
	{
		static ResourceDecryptor()
		{
			// These sentinels mean "size the buffer from the stream". Any other value is used as a
			// fixed initial capacity.
			ResourceDecryptor._decryptedCapacity = 2147483647;
			ResourceDecryptor._inflatedCapacity = -2147483648;
			ResourceDecryptor._decryptedStream = null;
			ResourceDecryptor._inflatedStream = null;
			ResourceDecryptor._syncRoot = ZHX.A();
		}

		/// <summary>
		/// All calls share the static buffers, so the whole body runs under one lock.
		/// </summary>
		internal static byte[] Decrypt(System.IO.Stream res)
		{
			byte[] bytes;
			object syncRoot;
			UIX.A(syncRoot = ResourceDecryptor._syncRoot);
			try
			{
				System.IO.Stream stream = res;
				System.IO.MemoryStream memoryStream = null;
				byte flags = (byte)TIX.A(res);
				if ((flags & 1) != 0)
				{
					System.Security.Cryptography.DESCryptoServiceProvider descryptoServiceProvider = SIX.A();
					byte[] key = new byte[8];
					// The key and IV are read as the next 8 bytes each, right after the flag byte.
					AIX.A(res, key, 0, 8);
					RIX.A(descryptoServiceProvider, key);
					byte[] iv = new byte[8];
					AIX.A(res, iv, 0, 8);
					bool ivIsEmpty = true;
					foreach (byte ivByte in iv)
					{
						if (ivByte != 0)
						{
							ivIsEmpty = false;
							break;
						}
					}
					// An all-zero IV is not used as is. It is replaced by a value derived from the
					// executing assembly.
					if (ivIsEmpty)
					{
						iv = OIX.A(PIX.A(QIX.A()));
					}
					NIX.A(descryptoServiceProvider, iv);
					if (ResourceDecryptor._decryptedStream == null)
					{
						if (ResourceDecryptor._decryptedCapacity == 2147483647)
						{
							ResourceDecryptor._decryptedStream = HIX.A((int)CIX.A(res));
						}
						else
						{
							ResourceDecryptor._decryptedStream = HIX.A(ResourceDecryptor._decryptedCapacity);
						}
					}
					// The shared buffer is rewound so it can be reused for this resource.
					GIX.A(ResourceDecryptor._decryptedStream, 0L);
					ICryptoTransform cryptoTransform = MIX.A(descryptoServiceProvider);
					int inputBlockSize = KIX.A(cryptoTransform);
					byte[] outputBlock = new byte[LIX.A(cryptoTransform)];
					byte[] inputBlock = new byte[KIX.A(cryptoTransform)];
					int position = (int)BIX.A(res);
					// Only full blocks are transformed here while more than one block's worth
					// remains. The tail always goes through the final-block call so padding is
					// removed.
					while (position + inputBlockSize < CIX.A(res))
					{
						AIX.A(res, inputBlock, 0, inputBlockSize);
						int written = JIX.A(cryptoTransform, inputBlock, 0, inputBlockSize, outputBlock, 0);
						EIX.A(ResourceDecryptor._decryptedStream, outputBlock, 0, written);
						position += inputBlockSize;
					}
					AIX.A(res, inputBlock, 0, (int)(CIX.A(res) - position));
					byte[] finalBlock = IIX.A(cryptoTransform, inputBlock, 0, (int)(CIX.A(res) - position));
					EIX.A(ResourceDecryptor._decryptedStream, finalBlock, 0, finalBlock.Length);
					stream = ResourceDecryptor._decryptedStream;
					GIX.A(stream, 0L);
					memoryStream = ResourceDecryptor._decryptedStream;
				}
				if ((flags & 2) != 0)
				{
					try
					{
						if (ResourceDecryptor._inflatedStream == null)
						{
							if (ResourceDecryptor._inflatedCapacity == -2147483648)
							{
								ResourceDecryptor._inflatedStream = HIX.A((int)CIX.A(stream) * 2);
							}
							else
							{
								ResourceDecryptor._inflatedStream = HIX.A(ResourceDecryptor._inflatedCapacity);
							}
						}
						GIX.A(ResourceDecryptor._inflatedStream, 0L);
						// Inflates from the decrypted buffer when bit 0 was set, otherwise
						// straight from the resource.
						DeflateStream deflateStream = FIX.A(stream, CompressionMode.Decompress);
						int bufferSize = 1000;
						byte[] buffer = new byte[bufferSize];
						int read;
						do
						{
							read = AIX.A(deflateStream, buffer, 0, bufferSize);
							if (read > 0)
							{
								EIX.A(ResourceDecryptor._inflatedStream, buffer, 0, read);
							}
						}
						while (read >= bufferSize);
						memoryStream = ResourceDecryptor._inflatedStream;
					}
					catch (System.Exception)
					{
					}
				}
				if (memoryStream != null)
				{
					bytes = DIX.A(memoryStream);
				}
				else
				{
					// With neither flag set, the rest of the resource is returned unchanged.
					byte[] rawBytes = new byte[CIX.A(res) - BIX.A(res)];
					AIX.A(res, rawBytes, 0, rawBytes.Length);
					bytes = rawBytes;
				}
			}
			finally
			{
				UBX.A(syncRoot);
			}
			return bytes;
		}

		private static System.IO.MemoryStream _decryptedStream;
		private static System.IO.MemoryStream _inflatedStream;
		private static object _syncRoot;
		private static int _decryptedCapacity;
		private static int _inflatedCapacity;
	}
}
