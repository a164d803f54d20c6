/*
 * Loads a byte blob from an embedded manifest resource on first use and serves length-prefixed
 * UTF-8 strings from it by byte offset. StringTable's static constructor finds the resource by the
 * assembly's simple name and hands the stream to ResourceDecoder.Decode, whose result becomes the
 * shared table. Decode reads a flag byte that selects DES decryption, deflate decompression, or
 * both in that order. Each step writes into a static buffer that is reused across calls, and one
 * lock guards them. Get then reads a 1-, 2- or 4-byte length header at the given offset and
 * returns the interned string that follows.
 */
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System;
using System.Text;
using System.Security.Cryptography;

namespace Pelralix.TradeTiger.Downloader
{
    internal class StringTable
    {
        /// <summary>
        /// Holds the whole decoded resource. Offsets passed to Get index straight into it, and the
        /// static constructor fills it before any Get call can run.
        /// </summary>
        internal static readonly byte[] m_Data = null;

        static StringTable()
        {
            if (StringTable.m_Data == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();
                // The resource name is the assembly's simple name joined to itself, e.g. an
                // assembly named Loader looks up "LoaderLoader".
                Stream manifestResourceStream = assembly.GetManifestResourceStream(string.Concat(assemblyName.Name, assemblyName.Name));
                StringTable.m_Data = ResourceDecoder.Decode(manifestResourceStream);
            }
        }

        /// <summary>
        /// index is a byte offset into m_Data, not an ordinal, and must point at a length header.
        /// The top bits of the first byte pick the header width: 0 means 1 byte, 10 means 2 bytes
        /// and 11 means 4 bytes, with the flag bits masked off the length.
        /// </summary>
        internal static string Get(int index)
        {
            int length = 0;
            if ((StringTable.m_Data[index] & 128) == 0)
            {
                length = StringTable.m_Data[index];
                index++;
            }
            else if ((StringTable.m_Data[index] & 64) == 0)
            {
                // -129 is ~0x80 and clears the flag bit, e.g. bytes 0x81 0x2C give (0x01 << 8) |
                // 0x2C = 300.
                length = (StringTable.m_Data[index] & -129) << 8;
                length |= StringTable.m_Data[index + 1];
                index += 2;
            }
            else
            {
                // -193 is ~0xC0 and clears both flag bits, so the 4-byte form carries a 30-bit
                // length.
                length = (StringTable.m_Data[index] & -193) << 24;
                length |= StringTable.m_Data[index + 1] << 16;
                length |= StringTable.m_Data[index + 2] << 8;
                length |= StringTable.m_Data[index + 3];
                index += 4;
            }

            // A zero length returns the empty string without reading any data bytes.
            if (length < 1)
            {
                return string.Empty;
            }

            string text = Encoding.UTF8.GetString(StringTable.m_Data, index, length);
            // Interning makes repeated lookups of equal text share one string instance.
            return string.Intern(text);
        }
    }

    /// <summary>
    /// Turns a resource stream into plain bytes according to its leading flag byte. Its static
    /// buffers persist and are reused across calls, so Decode holds m_Lock for its whole run.
    /// </summary>
    internal class ResourceDecoder
    {
        private static MemoryStream m_DecryptBuffer = null;

        private static MemoryStream m_InflateBuffer = null;

        private static object m_Lock = new object();

        /// <summary>
        /// int.MaxValue marks the size as unset, so the decrypt buffer is then sized from the input
        /// stream's length.
        /// </summary>
        private static int m_DecryptBufferSize = int.MaxValue;

        /// <summary>
        /// int.MinValue marks the size as unset, so the inflate buffer then starts at twice the
        /// source length.
        /// </summary>
        private static int m_InflateBufferSize = int.MinValue;

        internal static byte[] Decode(Stream input)
        {
            byte[] result;
            lock (ResourceDecoder.m_Lock)
            {
                Stream source = input;
                MemoryStream output = null;
                // Bit value 1 requests DES decryption and bit value 2 requests deflate. A flag
                // byte with neither bit set returns the rest of the stream as it is.
                byte flags = (byte)input.ReadByte();
                if ((flags & 1) != 0)
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    byte[] key = new byte[8];
                    // The 8-byte key and the 8-byte IV follow the flag byte in the stream, so the
                    // ciphertext starts at offset 17.
                    input.Read(key, 0, 8);
                    des.Key = key;
                    byte[] iv = new byte[8];
                    input.Read(iv, 0, 8);
                    bool isEmpty = true;
                    foreach (byte value in iv)
                    {
                        if (value != 0)
                        {
                            isEmpty = false;
                            break;
                        }
                    }
                    // If the IV bytes read from the stream are all zero, the assembly's public key
                    // token is used as the IV instead.
                    if (isEmpty)
                    {
                        iv = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                    }
                    des.IV = iv;

                    if (ResourceDecoder.m_DecryptBuffer == null)
                    {
                        if (ResourceDecoder.m_DecryptBufferSize == int.MaxValue)
                        {
                            ResourceDecoder.m_DecryptBuffer = new MemoryStream((int)input.Length);
                        }
                        else
                        {
                            ResourceDecoder.m_DecryptBuffer = new MemoryStream(ResourceDecoder.m_DecryptBufferSize);
                        }
                    }
                    // Rewinds the shared buffer so this decode writes from its start.
                    ResourceDecoder.m_DecryptBuffer.Position = 0L;

                    ICryptoTransform decryptor = des.CreateDecryptor();
                    int blockSize = decryptor.InputBlockSize;
                    byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                    byte[] inputBlock = new byte[decryptor.InputBlockSize];
                    int position = (int)input.Position;
                    // Full blocks are transformed while more than one block remains. The tail, at
                    // most one block, goes through TransformFinalBlock, which strips the padding.
                    // With Length 49 and 8-byte blocks, positions 17, 25 and 33 run the loop, and
                    // the last 8 bytes from 41 are the final block.
                    while (position + blockSize < input.Length)
                    {
                        input.Read(inputBlock, 0, blockSize);
                        int count = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                        ResourceDecoder.m_DecryptBuffer.Write(outputBlock, 0, count);
                        position += blockSize;
                    }
                    input.Read(inputBlock, 0, (int)(input.Length - position));
                    byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                    ResourceDecoder.m_DecryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                    // The decrypted bytes become the source for the optional deflate step, and
                    // they are the result if no deflate follows.
                    source = ResourceDecoder.m_DecryptBuffer;
                    source.Position = 0L;
                    output = ResourceDecoder.m_DecryptBuffer;
                }

                if ((flags & 2) != 0)
                {
                    try
                    {
                        if (ResourceDecoder.m_InflateBuffer == null)
                        {
                            if (ResourceDecoder.m_InflateBufferSize == int.MinValue)
                            {
                                ResourceDecoder.m_InflateBuffer = new MemoryStream((int)source.Length * 2);
                            }
                            else
                            {
                                ResourceDecoder.m_InflateBuffer = new MemoryStream(ResourceDecoder.m_InflateBufferSize);
                            }
                        }
                        ResourceDecoder.m_InflateBuffer.Position = 0L;
                        DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
                        int chunkSize = 1000;
                        byte[] chunk = new byte[chunkSize];
                        int read;
                        // Reads in 1000-byte chunks and stops after the first read that returns
                        // fewer than 1000 bytes.
                        do
                        {
                            read = inflater.Read(chunk, 0, chunkSize);
                            if (read > 0)
                            {
                                ResourceDecoder.m_InflateBuffer.Write(chunk, 0, read);
                            }
                        }
                        while (read >= chunkSize);
                        // output switches to the inflate buffer only after inflation finishes. An
                        // exception therefore leaves it as the decrypted buffer, or null.
                        output = ResourceDecoder.m_InflateBuffer;
                    }
                    catch (Exception)
                    {
                    }
                }

                // If neither step produced output, the bytes from the current input position to
                // the end are copied directly.
                if (output != null)
                {
                    result = output.ToArray();
                }
                else
                {
                    byte[] data = new byte[input.Length - input.Position];
                    input.Read(data, 0, data.Length);
                    result = data;
                }
            }
            return result;
        }
    }
}
