/*
 * Encrypts and decrypts strings with Blowfish in CBC mode, producing lowercase hex text. The
 * constructor turns the password into a key once. EncryptString picks a fresh random 8-byte IV for
 * each call and puts it in front of the ciphertext. DecryptString reads that IV back from the
 * first 16 hex characters. Malformed cipher text gives null rather than an exception.
 */
using System.Security.Cryptography;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
	public class BlowfishEasy
	{
		private BlowfishCBC cipher;

		private static RandomNumberGenerator randomGenerator = RandomNumberGenerator.Create();

		private static readonly char[] hexDigits = "0123456789abcdef".ToCharArray();

		/// <summary>
		/// Each password char becomes two bytes, high byte first, and the SHA-1 hash of those bytes
		/// is the 20-byte cipher key.
		/// </summary>
		public BlowfishEasy(string sPassword)
		{
			int num = 0;
			int num2;
			byte[] array = new byte[(num2 = sPassword.Length) << 1];
			num = 0;
			int num3 = 0;
			for (; num < num2; num++)
			{
				int num4 = sPassword[num];
				array[num3++] = (byte)(num4 >> 8 & 255);
				array[num3++] = (byte)(num4 & 255);
			}
			SHA1 sHA = new SHA1Managed();
			byte[] array2 = sHA.ComputeHash(array);
			this.cipher = new BlowfishCBC(array2, 0, array2.Length);
		}

		public string EncryptString(string sPlainText)
		{
			// Each char takes two bytes, so the buffer is rounded up to the next multiple of 8 and
			// always has at least one pad byte; "abc" gives 6 bytes in an 8-byte buffer.
			int num2 = sPlainText.Length << 1;
			byte[] array = new byte[8 * (num2 / 8 + 1)];
			int num3 = 0;
			int num4 = 0;
			while (num3 < num2)
			{
				int num5 = sPlainText[num4];
				array[num3++] = (byte)(num5 >> 8 & 255);
				array[num3++] = (byte)(num5 & 255);
				num4++;
			}
			// Each pad byte holds the pad count, which is even and between 2 and 8; in the "abc"
			// case that is two bytes of value 2.
			byte b = (byte)(array.Length - num2);
			while (num3 < array.Length)
			{
				array[num3++] = b;
			}
			byte[] array2 = new byte[8];
			// The random generator is a shared static, so calls are serialized around it.
			lock (BlowfishEasy.randomGenerator)
			{
				BlowfishEasy.randomGenerator.GetBytes(array2);
			}
			this.cipher.IV = array2;
			int num6 = this.cipher.Encrypt(array, 0, array, 0, array.Length);
			// The output is the IV as 16 hex chars followed by the ciphertext, which is two hex
			// chars per byte.
			return BlowfishEasy.BytesToHex(array2) + BlowfishEasy.BytesToHex(array);
		}

		public string DecryptString(string sCipherText)
		{
			int num = 0;
			int num2;
			// The byte count must be a whole number of 8-byte blocks and at least 16 bytes: the IV
			// plus one block.
			if (((num2 = sCipherText.Length) & 1) != 0)
			{
				return null;
			}
			num2 >>= 1;
			if (num2 % 8 != 0)
			{
				return null;
			}
			if (16 > num2)
			{
				return null;
			}
			byte[] array;
			if ((array = BlowfishEasy.HexToBytes(sCipherText)) == null)
			{
				return null;
			}
			// The first 8 bytes are the IV; the blocks after them are decrypted into the start of
			// the same array.
			this.cipher.SetIV(array, 0);
			num2 = array.Length - 8;
			int num3 = this.cipher.Decrypt(array, 8, array, 0, num2);
			// The pad length is read from the last decrypted byte and must match what
			// EncryptString writes: even and 2 to 8.
			num = array[num2 - 1];
			num &= 255;
			if ((num & 1) != 0)
			{
				return null;
			}
			if (8 < num || 2 > num)
			{
				return null;
			}
			num2 -= num;
			char[] array2 = new char[num2 >> 1];
			int num4 = 0;
			int num5 = 0;
			while (num4 < num2)
			{
				// Byte pairs are rebuilt into chars high byte first, which reverses the packing
				// done in EncryptString.
				array2[num5] = (char)(array[num4++] << 8 | (array[num4++] & 255));
				num5++;
			}
			return new string(array2);
		}

		private static string BytesToHex(byte[] data)
		{
			int i = 0;
			int num = 0;
			int num2;
			StringBuilder stringBuilder = new StringBuilder((num2 = data.Length) << 1);
			while (i < num2)
			{
				num = data[i];
				stringBuilder.Append(BlowfishEasy.hexDigits[num >> 4 & 15]);
				stringBuilder.Append(BlowfishEasy.hexDigits[num & 15]);
				i++;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Accepts upper- or lowercase hex; it returns null for odd length or for any character
		/// that isn't hex.
		/// </summary>
		private static byte[] HexToBytes(string hex)
		{
			int num2 = 0;
			int num3;
			int num4;
			if (1 == ((num4 = hex.Length) & 1))
			{
				return null;
			}
			num4 >>= 1;
			int num5 = 0;
			byte[] array = new byte[num4];
			num5 = 0;
			int i = 0;
			int num6 = 0;
			while (i < num4)
			{
				num5 = 0;
				int j = 0;
				while (j < 2)
				{
					num3 = hex[num6++];
					num5 <<= 4;
					if ('0' <= num3 && '9' >= num3)
					{
						num5 |= num3 - 48;
					}
					else if ('a' <= num3 && 'f' >= num3)
					{
						num5 |= num3 - 97 + 10;
					}
					else
					{
						if ('A' > num3 || 'F' < num3)
						{
							// Leaving the inner loop early leaves j below 2, and that rejects the
							// whole string.
							break;
						}
						num5 |= num3 - 65 + 10;
					}
					j++;
				}
				if (2 != j)
				{
					return null;
				}
				array[num2] = (byte)num5;
				i++;
				num2++;
			}
			return array;
		}
	}
}
