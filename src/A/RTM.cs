using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;

namespace A {
    internal class RTM 
    {
        static private MemoryStream CachedDecryptCompressed = null;

        static private MemoryStream CachedCompressedToDecompress = null;

        /// <summary>
        /// Every call shares the cached streams below, so the whole unpacking runs under this one
        /// lock.
        /// </summary>
        static private object CachedDecryptionCompression = KVQ.A();

        /// <summary>
        /// Int32.MaxValue means no size was set, so the decryption buffer is sized from the input
        /// stream length.
        /// </summary>
        static private Int32 CachedDecryptCompressedMaximumSize = Int32.MaxValue;

        /// <summary>
        /// Int32.MinValue means no size was set, so the decompression buffer is sized from the
        /// source length.
        /// </summary>
        static private Int32 CachedCompressedToDecompressMaximumSize = Int32.MinValue;

        // Decrypts and/or decompresses the rest of the stream, as flagged by its first byte
        // Returns the buffer of the memory stream when one was used, otherwise allocates a new buffer
        internal static Byte[] A(Stream stream) {

            Stream sourceDataStream = stream;

            MemoryStream memoryStreamToUse = null;

            Byte[] buffer = new Byte[0];

            lock (CachedDecryptionCompression) {

                // Bit 0 asks for decryption and bit 1 for decompression. When both are set,
                // decryption runs first so the inflater reads plain bytes.
                Byte flags = (Byte)stream.ReadByte();

                // Are we performing decryption?
                if ((flags & 1) != 0) {

                    // Create the decryptor
                    DESCryptoServiceProvider decryptor = new DESCryptoServiceProvider();

                    // Read the IV
                    Byte[] IV = new byte[8];

                    // The IV and key follow the flag byte as 8 bytes each, as DES needs, so the
                    // cipher text starts at byte 17.
                    Int32 ivBytesRead = stream.Read(IV, 0, 8);

                    decryptor.IV = (IV);

                    Byte[] key = new byte[8];

                    Int32 keyBytesRead = stream.Read(key, 0, 8);

                    Boolean keyIsEmpty = true;

                    foreach (Byte letter in key) {

                        if (letter != 0) {

                            keyIsEmpty = false;

                            break;

                        }

                    }

                    if (keyIsEmpty) {

                        key = KPR.A(LPR.A(MPR.A()));

                    }

                    decryptor.Key = (key);

                    // If the decryption buffer wasn't created yet, create one
                    if (CachedDecryptCompressed == null) {

                        if (CachedDecryptCompressedMaximumSize == Int32.MaxValue) {

                            CachedDecryptCompressed = new MemoryStream((Int32)stream.Length);

                        } else {

                            CachedDecryptCompressed = new MemoryStream(CachedDecryptCompressedMaximumSize);

                        }

                    }

                    // Rewind the buffer
                    CachedDecryptCompressed.Position = 0;

                    // Create the decryption stream around the decryption buffer
                    ICryptoTransform icrypto = decryptor.CreateDecryptor();

                    Int32 inputBlockSize = icrypto.InputBlockSize;

                    Int32 outputBlockSize = icrypto.OutputBlockSize;

                    Byte[] outputBuffer = new Byte[icrypto.OutputBlockSize];

                    Byte[] inputBuffer = new Byte[icrypto.InputBlockSize];

                    // Decrypt the input one input block at a time
                    Int32 i = (Int32)stream.Position;

                    // Strict less-than leaves at least one block for TransformFinalBlock, which
                    // removes the padding. With cipher bytes 17-56 of a 57-byte stream, four
                    // blocks go through the loop and the last 8 through the final call.
                    while (i + inputBlockSize < stream.Length) {

                        Int32 blockBytesRead = stream.Read(inputBuffer, 0, inputBlockSize);

                        Int32 num = icrypto.TransformBlock(inputBuffer, 0, inputBlockSize, outputBuffer, 0);

                        CachedDecryptCompressed.Write(outputBuffer, 0, num);

                        i += inputBlockSize;

                    }

                    // Decrypt the final block
                    Int32 tempCount = (Int32)(stream.Length - i);

                    Int32 finalBytesRead = stream.Read(inputBuffer, 0, tempCount);

                    Byte[] tempBuffer = icrypto.TransformFinalBlock(inputBuffer, 0, tempCount);

                    CachedDecryptCompressed.Write(tempBuffer, 0, tempBuffer.Length);

                    // Move the source memory stream around the newly decrypted buffer of bytes
                    sourceDataStream = CachedDecryptCompressed;

                    // Rewinds so the inflater below reads the decrypted bytes from the start.
                    sourceDataStream.Seek(0, SeekOrigin.Begin);

                    memoryStreamToUse = CachedDecryptCompressed;

                }

                // Are we performing decompression?
                if ((flags & 2) != 0) {

                    try {

                        // If the final buffer to decompress to wasn't created yet, create a new one
                        if (CachedCompressedToDecompress == null) {

                            if (CachedCompressedToDecompressMaximumSize == Int32.MinValue) {

                                // Twice the compressed length is only a starting capacity; the
                                // MemoryStream grows if the output is larger.
                                CachedCompressedToDecompress = new MemoryStream((Int32)sourceDataStream.Length * 2);

                            } else {

                                CachedCompressedToDecompress = new MemoryStream(CachedCompressedToDecompressMaximumSize);

                            }

                        }

                        // Rewind the buffer
                        CachedCompressedToDecompress.Position = 0;

                        // Create the decompression stream and decompress all the input stream into the decompression buffer one chunk at a time
                        DeflateStream inflateDS = new DeflateStream(sourceDataStream, CompressionMode.Decompress);

                        Int32 decompressChunkSize = 1000;

                        Byte[] decompressChunk = new Byte[decompressChunkSize];

                        Int32 decompressBytesRead;

                        do {

                            // Read a chunk of the source data and process it
                            decompressBytesRead = inflateDS.Read(decompressChunk, 0, decompressChunkSize);

                            if (decompressBytesRead > 0) {

                                CachedCompressedToDecompress.Write(decompressChunk, 0, decompressBytesRead);

                            }

                        } while (decompressBytesRead >= decompressChunkSize);

                        // This is only reached when inflation did not throw. On failure the data
                        // stays as it was after decryption, or as stored.
                        memoryStreamToUse = CachedCompressedToDecompress;

                    } catch (Exception) {

                        // Fall through to below, keeping the data as it is
                    }

                }

                // Are we using the raw (memory stream)?
                if (memoryStreamToUse != null) {

                    // GetBuffer hands back the stream's own array, which can be longer than the
                    // bytes written.
                    buffer = memoryStreamToUse.GetBuffer();

                    return buffer;

                } else {

                    // Create a new buffer to read all the remaining bytes into
                    buffer = new Byte[stream.Length - stream.Position];

                    // Neither flag took effect, so the bytes after the flag byte are returned as
                    // stored.
                    Int32 rawBytesRead = stream.Read(buffer, 0, buffer.Length);

                }

            }

            return buffer;

        }

    }

}
