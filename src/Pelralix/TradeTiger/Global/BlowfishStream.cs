/*
 * Wraps another stream as a one-way Blowfish-CBC encrypting writer or decrypting reader, depending
 * on the mode given at construction. The key is the SHA-1 hash of the caller's key bytes. A writer
 * first emits a random 8-byte IV, encrypts only whole 8-byte blocks as data arrives, and pads the
 * last partial block in Close. A reader consumes the IV first and keeps back the final ciphertext
 * block until the end of the base stream is seen, so it can check and strip the padding. Seeking
 * and length are not supported, and Close must be called for the padding to be written.
 */
using System;
using System.IO;

namespace Pelralix.TradeTiger.Global
{
	public class BlowfishStream : Stream
	{
		private const int MaxBufferSize = 65536;

		private Stream baseStream;

		private BlowfishStreamMode streamMode;

		private BlowfishCBC cipher;

		private byte[] buffer;

		/// <summary>
		/// Holds one byte peeked from the base stream by IsEndOfStream, or -1 if none is held;
		/// ReadFully hands it out before reading more.
		/// </summary>
		private int pendingByte;

		/// <summary>
		/// When reading, bufferCount and bufferOffset describe the decrypted bytes in buffer not
		/// yet given to the caller; when writing, bufferOffset is the count of plaintext bytes
		/// waiting for a full block.
		/// </summary>
		private int bufferCount = 0;

		private int bufferOffset = 0;

		private bool endOfStream = false;

		public BlowfishStream(Stream stm, BlowfishStreamMode mode, byte[] key) : this(stm, mode, key, 0, key.Length)
		{
		}

		public BlowfishStream(Stream stm, BlowfishStreamMode mode, byte[] key, int nOfs, int nLen)
		{
			this.baseStream = stm;
			this.cipher = new BlowfishCBC();
			// Bytes 0 to 7 hold one block and byte 8 is scratch space for ReadByte and WriteByte.
			this.buffer = new byte[9];
			System.Security.Cryptography.SHA1 sHA = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			byte[] b = sHA.ComputeHash(key, nOfs, nLen);
			sHA.Clear();
			this.cipher = new BlowfishCBC(b, 0, b.Length);
			// Writers generate and emit the IV; readers must find a full 8-byte IV or an
			// IOException is thrown.
			if (BlowfishStreamMode.Write == (this.streamMode = mode))
			{
				System.Security.Cryptography.RNGCryptoServiceProvider rNGCryptoServiceProvider = new System.Security.Cryptography.RNGCryptoServiceProvider();
				rNGCryptoServiceProvider.GetBytes(this.buffer);
				this.baseStream.Write(this.buffer, 0, 8);
			}
			else
			{
				this.pendingByte = -1;
				this.endOfStream = false;
				this.bufferCount = 0;
				int num = this.ReadFully(this.buffer, 0, 8);
				if (8 != num)
				{
					throw new IOException(StringController.GetString(50822));
				}
			}
			this.cipher.IV = this.buffer;
			this.bufferOffset = 0;
		}

		/// <summary>
		/// Loops until count bytes arrive or the base stream returns 0, and returns how many were
		/// actually read.
		/// </summary>
		private int ReadFully(byte[] data, int offset, int count)
		{
			int num = 0;
			int result = count;
			if (count == 0)
			{
				return 0;
			}
			if (-1 != this.pendingByte)
			{
				data[offset++] = (byte)this.pendingByte;
				this.pendingByte = -1;
				count--;
			}
			while (0 < count)
			{
				if ((num = this.baseStream.Read(data, offset, count)) == 0)
				{
					this.endOfStream = true;
					return result - count;
				}
				count -= num;
				offset += num;
			}
			return result;
		}

		/// <summary>
		/// Detects the end without losing data by peeking one byte into pendingByte.
		/// </summary>
		private bool IsEndOfStream()
		{
			if (-1 == this.pendingByte)
			{
				if (this.endOfStream)
				{
					return true;
				}
				this.pendingByte = this.baseStream.ReadByte();
				if (-1 == this.pendingByte)
				{
					this.endOfStream = true;
					return true;
				}
				return false;
			}
			return false;
		}

		public override bool CanRead
		{
			get
			{
				return BlowfishStreamMode.Read == this.streamMode;
			}
		}

		public override bool CanWrite
		{
			get
			{
				return BlowfishStreamMode.Write == this.streamMode;
			}
		}

		public override bool CanSeek
		{
			get
			{
				return false;
			}
		}

		public override long Length
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public override long Position
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public override long Seek(long lOfs, SeekOrigin orig)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long lVal)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Does nothing, so a partial block stays buffered until more data or Close.
		/// </summary>
		public override void Flush()
		{
		}

		public override int ReadByte()
		{
			return (1 == this.Read(this.buffer, 8, 1)) ? (this.buffer[8] & 255) : -1;
		}

		public override int Read(byte[] buf, int nOfs, int nLen)
		{
			int num = ((this.bufferCount < nLen) ? this.bufferCount : nLen);
			Array.Copy(this.buffer, this.bufferOffset, buf, nOfs, num);
			nOfs += num;
			nLen -= num;
			this.bufferCount -= num;
			if (nLen == 0)
			{
				this.bufferOffset += num;
				return num;
			}
			this.bufferOffset = 0;
			if (this.IsEndOfStream())
			{
				return num;
			}
			// Whole blocks go straight into the caller's buffer; if the end is reached, the last
			// block is copied aside so its padding can be checked.
			if (8 <= nLen)
			{
				int num2 = nLen - nLen % 8;
				int num3 = this.ReadFully(buf, nOfs, num2);
				if (num2 > num3 || this.IsEndOfStream())
				{
					if (num3 % 8 != 0)
					{
						throw new IOException(StringController.GetString(50650));
					}
					num3 -= 8;
					Array.Copy(buf, nOfs + num3, this.buffer, 0, 8);
					this.bufferOffset = 0;
					this.bufferCount = 8;
				}
				// This decrypt must come before the held-back block is decrypted so that the CBC
				// chaining stays in order.
				num += this.cipher.Decrypt(buf, nOfs, buf, nOfs, num3);
			}
			else
			{
				int num4 = this.ReadFully(this.buffer, 0, 8);
				if (8 > num4)
				{
					throw new IOException(StringController.GetString(50685));
				}
				this.bufferOffset = 0;
				this.bufferCount = 8;
			}
			if (0 < this.bufferCount)
			{
				int num5 = this.cipher.Decrypt(this.buffer, 0, this.buffer, 0, 8);
				int num7;
				// Final block: the last byte gives the pad count, 1 to 8, and every pad byte must
				// equal it; those bytes are then dropped.
				if (this.IsEndOfStream())
				{
					int num6 = this.buffer[7];
					num6 &= 255;
					if (8 < num6 || num6 == 0)
					{
						throw new IOException(StringController.GetString(50732));
					}
					num7 = num6;
					while (1 < num7)
					{
						if (num6 != this.buffer[8 - num7])
						{
							throw new IOException(StringController.GetString(50775));
						}
						num7--;
					}
					this.bufferCount -= num6;
				}
				num7 = ((this.bufferCount < nLen) ? this.bufferCount : nLen);
				Array.Copy(this.buffer, this.bufferOffset, buf, nOfs, num7);
				num += num7;
				nLen -= num7;
				this.bufferCount -= num7;
				this.bufferOffset += num7;
			}
			return num;
		}

		public override void WriteByte(byte bData)
		{
			this.buffer[this.buffer.Length - 1] = bData;
			this.Write(this.buffer, this.buffer.Length - 1, 1);
		}

		public override void Write(byte[] buf, int nOfs, int nLen)
		{
			int num;
			if (0 < this.bufferOffset)
			{
				num = this.buffer.Length - 1 - this.bufferOffset;
				if (num > nLen)
				{
					Array.Copy(buf, nOfs, this.buffer, this.bufferOffset, nLen);
					this.bufferOffset += nLen;
					return;
				}
				Array.Copy(buf, nOfs, this.buffer, this.bufferOffset, num);
				nLen -= num;
				nOfs += num;
				this.baseStream.Write(this.buffer, 0, this.cipher.Encrypt(this.buffer, 0, this.buffer, 0, this.buffer.Length - 1));
				this.bufferOffset = 0;
			}
			if (this.buffer.Length - 1 < nLen)
			{
				// The buffer grows to the request rounded down to whole blocks, capped at 65536,
				// plus the scratch byte; a 20-byte write gives a 17-byte buffer.
				this.buffer = new byte[((65536 < nLen) ? 65536 : (nLen - nLen % 8)) + 1];
			}
			num = this.buffer.Length - 1;
			while (num <= nLen)
			{
				this.baseStream.Write(this.buffer, 0, this.cipher.Encrypt(buf, nOfs, this.buffer, 0, num));
				nLen -= num;
				nOfs += num;
			}
			Array.Copy(buf, nOfs, this.buffer, 0, nLen);
			this.bufferOffset += nLen;
		}

		public override void Close()
		{
			if (BlowfishStreamMode.Write == this.streamMode)
			{
				int num;
				// Always adds 1 to 8 pad bytes, each equal to the count; a full block of eights is
				// added when bufferOffset is 0.
				int num2 = (num = 8 - this.bufferOffset % 8);
				while (0 < num2)
				{
					this.buffer[this.bufferOffset++] = (byte)num;
					num2--;
				}
				this.baseStream.Write(this.buffer, 0, this.cipher.Encrypt(this.buffer, 0, this.buffer, 0, this.bufferOffset));
			}
			this.baseStream.Close();
			base.Close();
		}
	}
}
