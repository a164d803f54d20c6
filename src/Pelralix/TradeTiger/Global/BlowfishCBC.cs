using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Pelralix.TradeTiger.Global
{
	/// <summary>
	/// Blowfish in CBC mode over BouncyCastle's engine. The IV is the running chain value, so
	/// consecutive calls continue one chain; only whole 8-byte blocks are processed.
	/// </summary>
	public class BlowfishCBC
	{
		private readonly BlowfishEngine encryptor = new BlowfishEngine();
		private readonly BlowfishEngine decryptor = new BlowfishEngine();
		private readonly byte[] chain = new byte[8];

		public BlowfishCBC()
		{
		}

		public BlowfishCBC(byte[] key, int ofs, int len)
		{
			byte[] k = new byte[len];
			Array.Copy(key, ofs, k, 0, len);
			this.encryptor.Init(true, new KeyParameter(k));
			this.decryptor.Init(false, new KeyParameter(k));
		}

		public byte[] IV
		{
			get { return (byte[])this.chain.Clone(); }
			set { this.SetIV(value, 0); }
		}

		public void SetIV(byte[] iv, int ofs)
		{
			Array.Copy(iv, ofs, this.chain, 0, 8);
		}

		public int Encrypt(byte[] input, int inOfs, byte[] output, int outOfs, int count)
		{
			count -= count % 8;
			byte[] block = new byte[8];
			for (int i = 0; i < count; i += 8)
			{
				for (int j = 0; j < 8; j++)
				{
					block[j] = (byte)(input[inOfs + i + j] ^ this.chain[j]);
				}
				this.encryptor.ProcessBlock(block, 0, this.chain, 0);
				Array.Copy(this.chain, 0, output, outOfs + i, 8);
			}
			return count;
		}

		public int Decrypt(byte[] input, int inOfs, byte[] output, int outOfs, int count)
		{
			count -= count % 8;
			byte[] cipherBlock = new byte[8];
			byte[] plain = new byte[8];
			for (int i = 0; i < count; i += 8)
			{
				Array.Copy(input, inOfs + i, cipherBlock, 0, 8);
				this.decryptor.ProcessBlock(cipherBlock, 0, plain, 0);
				for (int j = 0; j < 8; j++)
				{
					output[outOfs + i + j] = (byte)(plain[j] ^ this.chain[j]);
				}
				Array.Copy(cipherBlock, this.chain, 8);
			}
			return count;
		}
	}
}
