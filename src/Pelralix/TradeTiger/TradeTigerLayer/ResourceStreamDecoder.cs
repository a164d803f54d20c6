/*
 * Turns a resource stream into a byte array according to a leading flag byte. Bit 1 marks the rest
 * as DES-encrypted and bit 2 marks it as deflate-compressed; when both are set, the data is
 * decrypted first and then decompressed. Decryption writes into a static buffer, and that buffer
 * then becomes the source for decompression, which writes into a second static buffer. Both
 * buffers are created once and reused across calls, and a lock serializes Decode so that
 * concurrent calls never use them at the same time. With neither flag set, the remaining bytes are
 * returned as read.
 */
using System;
using System.IO;
using System.Linq;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    class ResourceStreamDecoder
    {
        private static MemoryStream decryptBuffer = null;
        private static MemoryStream inflateBuffer = null;
        private static object syncRoot = new object();
        /// <summary>
        /// While this field still holds int.MaxValue, the decrypt buffer is sized to the input
        /// length. The inflate capacity works the same way with int.MinValue and twice the source
        /// length.
        /// </summary>
        private static int decryptBufferCapacity = int.MaxValue;
        private static int inflateBufferCapacity = int.MinValue;

        internal static byte[] Decode(Stream input)
        {
            Stream source;
            MemoryStream result;
            byte flags;
            System.Security.Cryptography.DESCryptoServiceProvider des;
            byte[] iv;
            byte[] key;
            bool keyIsEmpty;
            System.Security.Cryptography.ICryptoTransform decryptor;
            int blockSize;
            byte[] outputBlock;
            byte[] inputBlock;
            int position;
            int written;
            byte[] finalBlock;
            System.IO.Compression.DeflateStream inflater;
            int chunkSize;
            int read;
            byte[] chunk;
            byte[] remaining;
            byte[] output;
            lock (syncRoot)
            {
                source = input;
                result = null;

                flags = (byte)input.ReadByte();
                if ((flags & 1) != 0)
                {

                    des = new System.Security.Cryptography.DESCryptoServiceProvider();
                    // After the flag byte, the encrypted layout is eight IV bytes, then eight key
                    // bytes, then ciphertext to the end of the stream.
                    iv = new byte[8];
                    input.Read(iv, 0, 8);
                    des.IV = iv;
                    key = new byte[8];
                    input.Read(key, 0, 8);
                    keyIsEmpty = true;
                    foreach (byte keyByte in key) if (keyByte != 0) { keyIsEmpty = false; break; }
                    // If all eight key bytes read are zero, the executing assembly's public key
                    // token becomes the key.
                    if (keyIsEmpty) key = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                    des.Key = key;
                    if (decryptBuffer == null)
                    {
                        if (decryptBufferCapacity == int.MaxValue) decryptBuffer = new MemoryStream((int)input.Length); else decryptBuffer = new MemoryStream(decryptBufferCapacity);
                    }
                    decryptBuffer.Position = 0;
                    decryptor = des.CreateDecryptor();
                    blockSize = decryptor.InputBlockSize;
                    outputBlock = new byte[decryptor.OutputBlockSize];
                    inputBlock = new byte[decryptor.InputBlockSize];
                    position = (int)input.Position;
                    // Decrypts whole blocks while a full block still remains before the end, so
                    // the last block, even a full one, goes to TransformFinalBlock, which removes
                    // the padding. With position 17 after the header and length 41, the blocks at
                    // 17 and 25 pass through TransformBlock and bytes 33 to 40 go to the final
                    // call.
                    while (position + blockSize < input.Length)
                    {
                        input.Read(inputBlock, 0, blockSize);
                        written = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                        decryptBuffer.Write(outputBlock, 0, written);
                        position = position + blockSize;
                    }
                    input.Read(inputBlock, 0, (int)(input.Length - position));
                    finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                    decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                    // The rewound decrypted buffer feeds the decompression step, and it is the
                    // result if no decompression follows.
                    source = decryptBuffer;
                    source.Position = 0;
                    result = decryptBuffer;
                }
                if ((flags & 2) != 0)
                {
                    // If decompression throws, the exception is discarded and result keeps its
                    // earlier value: the decrypted buffer, or null when nothing was decrypted.
                    try
                    {

                        //zip
                        if (inflateBuffer == null)
                        {
                            if (inflateBufferCapacity == int.MinValue) inflateBuffer = new MemoryStream((int)source.Length * 2); else inflateBuffer = new MemoryStream(inflateBufferCapacity);
                        }
                        inflateBuffer.Position = 0;
                        //zip
                        inflater = new System.IO.Compression.DeflateStream(source, System.IO.Compression.CompressionMode.Decompress);
                        chunkSize = 1000;
                        chunk = new byte[chunkSize];
                        // Reads in 1000-byte chunks and stops at the first read that returns fewer
                        // than 1000 bytes.
                        do
                        {
                            read = inflater.Read(chunk, 0, chunkSize); if (read > 0) inflateBuffer.Write(chunk, 0, read);

                        } while (read >= chunkSize);
                        result = inflateBuffer;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (result != null)
                {

                    output = result.ToArray();
                }
                else
                {

                    // Reached when result is still null; copies everything from the current
                    // position to the end of the input.
                    remaining = new byte[input.Length - input.Position];
                    input.Read(remaining, 0, remaining.Length);
                    output = remaining;
                }

            }
            return output;
        }
    }
}
