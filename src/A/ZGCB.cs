using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace A
{
	internal class ZGCB
	{
		private static int decryptCapacity = int.MaxValue;

		private static int inflateCapacity = int.MinValue;

		private static MemoryStream decryptBuffer = null;

		private static MemoryStream inflateBuffer = null;

		private static object syncRoot = KJCB.A();

		internal static byte[] A(Stream input)
		{
			Stream source = input;
			MemoryStream output = null;
			object lockObject = ZGCB.syncRoot;
			GKCB.A(lockObject);
			byte[] result;
			try
			{
				byte flags = (byte)FKCB.A(input);
				if ((flags & 1) == 1)
				{
					DESCryptoServiceProvider des = EKCB.A();
					byte[] key = new byte[8];
					MJCB.A(input, key, 0, 8);
					DKCB.A(des, key);
					byte[] iv = new byte[8];
					MJCB.A(input, iv, 0, 8);
					bool ivIsEmpty = true;
					foreach (byte ivByte in iv)
					{
						if (ivByte != 0)
						{
							ivIsEmpty = false;
							break;
						}
					}
					if (ivIsEmpty)
					{
						iv = AKCB.A(BKCB.A(CKCB.A()));
					}
					ZJCB.A(des, iv);
					if (ZGCB.decryptBuffer == null)
					{
						if (ZGCB.decryptCapacity == int.MaxValue)
						{
							ZGCB.decryptBuffer = TJCB.A((int)OJCB.A(input));
						}
						else
						{
							ZGCB.decryptBuffer = TJCB.A(ZGCB.decryptCapacity);
						}
					}
					SJCB.A(ZGCB.decryptBuffer, 0L);
					ICryptoTransform decryptor = YJCB.A(des);
					int blockSize = WJCB.A(decryptor);
					XJCB.A(decryptor);
					byte[] outputBlock = new byte[XJCB.A(decryptor)];
					byte[] inputBlock = new byte[WJCB.A(decryptor)];
					int position = (int)NJCB.A(input);
					while (position + blockSize < OJCB.A(input))
					{
						MJCB.A(input, inputBlock, 0, blockSize);
						int written = VJCB.A(decryptor, inputBlock, 0, blockSize, outputBlock, 0);
						QJCB.A(ZGCB.decryptBuffer, outputBlock, 0, written);
						position += blockSize;
					}
					MJCB.A(input, inputBlock, 0, (int)(OJCB.A(input) - position));
					byte[] finalBlock = UJCB.A(decryptor, inputBlock, 0, (int)(OJCB.A(input) - position));
					QJCB.A(ZGCB.decryptBuffer, finalBlock, 0, finalBlock.Length);
					source = ZGCB.decryptBuffer;
					SJCB.A(source, 0L);
					output = ZGCB.decryptBuffer;
				}
				if ((flags & 2) == 2)
				{
					try
					{
						if (ZGCB.inflateBuffer == null)
						{
							if (ZGCB.inflateCapacity == int.MinValue)
							{
								ZGCB.inflateBuffer = TJCB.A((int)OJCB.A(source) * 2);
							}
							else
							{
								ZGCB.inflateBuffer = TJCB.A(ZGCB.inflateCapacity);
							}
						}
						SJCB.A(ZGCB.inflateBuffer, 0L);
						DeflateStream deflateStream = RJCB.A(source, CompressionMode.Decompress);
						int chunkSize = 1000;
						byte[] chunk = new byte[chunkSize];
						int read;
						do
						{
							read = MJCB.A(deflateStream, chunk, 0, chunkSize);
							if (read > 0)
							{
								QJCB.A(ZGCB.inflateBuffer, chunk, 0, read);
							}
						}
						while (read >= chunkSize);
						output = ZGCB.inflateBuffer;
					}
					catch (Exception)
					{
					}
				}
				if (output != null)
				{
					result = PJCB.A(output);
				}
				else
				{
					byte[] raw = new byte[OJCB.A(input) - NJCB.A(input)];
					MJCB.A(input, raw, 0, raw.Length);
					result = raw;
				}
			}
			finally
			{
				LJCB.A(lockObject);
			}
			return result;
		}
	}
}
