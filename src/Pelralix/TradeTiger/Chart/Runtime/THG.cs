/*
 * Loads a second assembly and a string table from this assembly's own manifest resources. Both go
 * through ResourceDecoder.Decode, which may DES-decrypt and then inflate a resource, depending on
 * a leading flag byte. EmbeddedAssemblyLoader's static constructor loads the assembly stored under
 * a resource named exactly like this assembly, and Register hooks AppDomain.AssemblyResolve so
 * that it can answer requests with that assembly. StringTable decodes the resource named by the
 * assembly name written twice and returns length-prefixed UTF-16 strings by byte offset. Decode
 * serialises callers with a lock because its scratch buffers are shared static state.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Pelralix.TradeTiger.Chart.Runtime
{
	internal class EmbeddedAssemblyLoader
	{
		/// <summary>
		/// Set once by the static constructor, and left null when no resource name equals the
		/// assembly's simple name.
		/// </summary>
		private static readonly Assembly loadedAssembly;
	
		static EmbeddedAssemblyLoader()
		{
			if (loadedAssembly == null)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				string assemblyName = assembly.GetName().Name;
				// The comparison is exact and case-sensitive, and the search stops at the first
				// match.
				foreach (string resourceName in assembly.GetManifestResourceNames())
				{
					if (assemblyName == resourceName)
					{
						Stream stream = assembly.GetManifestResourceStream(assemblyName);
						byte[] rawAssembly = ResourceDecoder.Decode(stream);
						loadedAssembly = Assembly.Load(rawAssembly);
						return;
					}
				}
			}
		}
	
		/// <summary>
		/// Calling this static method runs the static constructor first, so the embedded assembly
		/// is already loaded, or known to be absent, before the handler is attached.
		/// </summary>
		internal static void Register()
		{
			AppDomain domain = AppDomain.CurrentDomain;
			domain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
		}
	
		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
		{
			if (loadedAssembly == null)
				return loadedAssembly;
	
			// The requested name in e.Name is compared with the resource names held inside the
			// loaded assembly, not with that assembly's own name.
			foreach (string resourceName in loadedAssembly.GetManifestResourceNames())
			{
				if (resourceName == e.Name)
				{
					return loadedAssembly;
				}
			}
			return null;
		}
	}
	
	internal class StringTable
	{
		/// <summary>
		/// Decoded bytes of the string resource, into which GetString offsets point.
		/// </summary>
		internal static readonly byte[] data;
	
		static StringTable()
		{
			if (data == null)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				Stream stream = assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, assembly.GetName().Name));
				data = ResourceDecoder.Decode(stream);
			}
		}
	
		/// <summary>
		/// The length prefix counts bytes, not characters, and its size depends on the top bits of
		/// the first byte: a clear high bit gives a 7-bit length in one byte, 10 gives a 14-bit
		/// length in two big-endian bytes, and 11 gives a 30-bit length in four. For example, 0x81
		/// 0x02 gives (0x01 &lt;&lt; 8) | 0x02 = 258 bytes, read from offset+2.
		/// </summary>
		internal static string GetString(int offset)
		{
			int length = 0; 
			if ((data[offset] & 0x80) == 0)
			{
				length = data[offset];
				offset++;
			}
			else if ((data[offset] & 0x40) == 0)
			{
				length = ((data[offset] & 0x7F) << 8);
				length |= data[offset + 1];
				offset += 2;
			}
			else
			{
				length = ((data[offset] & 0x3F) << 24);
				length |= data[offset + 1] << 16;
				length |= data[offset + 2] << 8;
				length |= data[offset + 3];
				offset += 4;
			}
			if (length <= 0)
				return string.Empty;
	
			// Encoding.Unicode is UTF-16 little-endian, so two bytes make one character, and
			// interning makes equal strings share one instance.
			string text = Encoding.Unicode.GetString(data, offset, length); 
			return string.Intern(text);
		}
	}
	
	internal class ResourceDecoder
	{
		/// <summary>
		/// These scratch streams are reused across calls under syncRoot, and the capacity sentinels
		/// int.MaxValue and int.MinValue mean the buffers are sized from the input length.
		/// </summary>
		private static MemoryStream decryptBuffer;
		private static MemoryStream inflateBuffer;
		private static object syncRoot;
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
	
		/// <summary>
		/// Bit 0 of the first byte requests DES decryption and bit 1 requests Deflate inflation of
		/// the possibly decrypted data, and with neither bit set the remaining bytes are returned
		/// unchanged.
		/// </summary>
		internal static byte[] Decode(Stream source)
		{
			lock (syncRoot)
			{
				Stream current = source;
				MemoryStream result = null;
				byte flags = (byte)source.ReadByte();
				if ((flags & 1) != 0)
				{
					// After the flag byte, an encrypted resource holds an 8-byte IV, an 8-byte
					// key, and then ciphertext to the end of the stream.
					DESCryptoServiceProvider des = new DESCryptoServiceProvider();
					byte[] iv = new byte[8];
					source.Read(iv, 0, iv.Length);
					des.IV = iv;
					byte[] key = new byte[8];
					source.Read(key, 0, key.Length);
					bool keyIsEmpty = true;
					foreach (byte keyByte in key)
					{
						if (keyByte != 0)
						{
							keyIsEmpty = false;
							break;
						}
					}
					// If every key byte read is zero, the assembly's public key token becomes the
					// key.
					if (keyIsEmpty)
					{
						key = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
					}
					des.Key = key;
					if (decryptBuffer == null)
					{
						if (decryptCapacity == int.MaxValue)
							decryptBuffer = new MemoryStream((int)source.Length);
						else
							decryptBuffer = new MemoryStream(decryptCapacity);
					}
	
					decryptBuffer.Position = 0L;
					ICryptoTransform transform = des.CreateDecryptor();
					int inputBlockSize = transform.InputBlockSize; 
					byte[] outputBlock = new byte[transform.OutputBlockSize];
					byte[] inputBlock = new byte[transform.InputBlockSize];
					int position = (int)source.Position;
					// The strict less-than always holds back the last block for
					// TransformFinalBlock, which removes the padding. For a 41-byte stream with
					// ciphertext starting at 17, the loop runs at 17 and 25, stops at 33, and
					// passes the final 8 bytes to the final call.
					while (position + inputBlockSize < source.Length)
					{
						source.Read(inputBlock, 0, inputBlockSize);
						int written = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0); 
						decryptBuffer.Write(outputBlock, 0, written);
						position += inputBlockSize;
					}
					source.Read(inputBlock, 0, (int)(source.Length - position));
					byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(source.Length - position));
					decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
	
					// Later steps read the decrypted copy, rewound to its start.
					current = decryptBuffer;
					current.Position = 0L;
					result = decryptBuffer;
				}
	
				if ((flags & 2) != 0)
				{
					try
					{
						if (inflateBuffer == null)
						{
							if (inflateCapacity == int.MinValue)
								inflateBuffer = new MemoryStream((int)current.Length * 2);
							else
								inflateBuffer = new MemoryStream(inflateCapacity);
						}
						inflateBuffer.Position = 0L;
						// DeflateStream expects raw deflate data, without a zlib or gzip header.
						DeflateStream inflater = new DeflateStream(current, CompressionMode.Decompress);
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
	
				// ToArray returns a new array, so callers never hold the shared static stream.
				if (result != null)
					return result.ToArray();
	
				// This reads everything after the header bytes already consumed, which for
				// unflagged data is just the flag byte.
				byte[] remaining = new byte[source.Length - source.Position];
				source.Read(remaining, 0, remaining.Length);
				return remaining;
			}
		}
	}
}
