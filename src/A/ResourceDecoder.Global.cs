/*
 * Turns a stream into a byte array, choosing steps from a flags value: bit 1 sends the remaining
 * data through a DES transform into a shared buffer, bit 2 inflates the current input with a
 * DeflateStream into a second shared buffer, and with neither bit the rest is copied out directly.
 * With both bits set, inflation reads the decrypted buffer. Both buffers are static and reused, so
 * Decode brackets its work with calls on syncRoot.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
namespace A
{
    internal class ResourceDecoder
    {
        private static MemoryStream decryptBuffer = null;
        private static MemoryStream inflateBuffer = null;
        private static object syncRoot;
        /// <summary>
        /// int.MaxValue and int.MinValue mark that no capacity is preset, so the buffers are sized
        /// from the stream on first use.
        /// </summary>
        private static int decryptBufferSize = int.MaxValue;
        private static int inflateBufferSize = int.MinValue;

        static ResourceDecoder()
        {
            syncRoot = HWD.A();
        }
        internal static byte[] Decode(Stream e)
        {
            byte[] result;
            // OUG.A and IWD.A take syncRoot around the whole body, the second in finally so it
            // runs on every exit, exceptions included.
            OUG.A(syncRoot);
            try
            {
                Stream input = e;
                MemoryStream output = null;
                byte flags = (byte)JCK.A(e);
                if ((flags & 1) != 0)
                {
                    DESCryptoServiceProvider des = ICK.A();
                    byte[] key = new byte[8];
                    BQE.A(e, key, 0, 8);
                    HCK.A(des, key);
                    byte[] iv = new byte[8];
                    BQE.A(e, iv, 0, 8);
                    // If all eight IV bytes are zero, the IV is replaced by the value built from
                    // GCK.A, FCK.A and ECK.A.
                    bool emptyIv = true;
                    foreach (byte value in iv)
                    {
                        if (value != 0)
                        {
                            emptyIv = false;
                            break;
                        }
                    }
                    if (emptyIv)
                    {
                        iv = ECK.A(FCK.A(GCK.A()));
                    }
                    DCK.A(des, iv);
                    if (decryptBuffer == null)
                    {
                        if (decryptBufferSize == int.MaxValue)
                        {
                            decryptBuffer = XBK.A((int)KQE.A(e));
                        }
                        else
                        {
                            decryptBuffer = XBK.A(decryptBufferSize);
                        }
                    }
                    // The buffer is reused across calls, so CQE.A is called with 0 before this
                    // decode writes into it.
                    CQE.A(decryptBuffer, 0L);
                    ICryptoTransform transform = CCK.A(des);
                    int inputBlockSize = ACK.A(transform);
                    byte[] outputBlock = new byte[BCK.A(transform)];
                    byte[] inputBlock = new byte[ACK.A(transform)];
                    int position = (int)DQE.A(e);
                    // Full blocks go through ZBK.A while strictly more than one block remains.
                    // With a block size of 8, position 0 and an end value of 20, blocks start at 0
                    // and 8 and the last 4 bytes go to YBK.A; with an end of 16 the final call
                    // gets 8 bytes.
                    while (position + inputBlockSize < KQE.A(e))
                    {
                        BQE.A(e, inputBlock, 0, inputBlockSize);
                        int written = ZBK.A(transform, inputBlock, 0, inputBlockSize, outputBlock, 0);
                        RYD.A(decryptBuffer, outputBlock, 0, written);
                        position += inputBlockSize;
                    }
                    BQE.A(e, inputBlock, 0, (int)(KQE.A(e) - position));
                    byte[] finalBlock = YBK.A(transform, inputBlock, 0, (int)(KQE.A(e) - position));
                    RYD.A(decryptBuffer, finalBlock, 0, finalBlock.Length);
                    input = decryptBuffer;
                    CQE.A(input, 0L);
                    output = decryptBuffer;
                }
                if ((flags & 2) != 0)
                {
                    // Input is e or, after decryption, decryptBuffer. An exception here is caught
                    // and output keeps its earlier value, so the result falls back to the
                    // decrypted data or the raw copy.
                    try
                    {
                        if (inflateBuffer == null)
                        {
                            if (inflateBufferSize == int.MinValue)
                            {
                                inflateBuffer = XBK.A((int)KQE.A(input) * 2);
                            }
                            else
                            {
                                inflateBuffer = XBK.A(inflateBufferSize);
                            }
                        }
                        CQE.A(inflateBuffer, 0L);
                        DeflateStream inflater = WBK.A(input, CompressionMode.Decompress);
                        int bufferSize = 1000;
                        byte[] buffer = new byte[bufferSize];
                        int read;
                        // The loop ends on the first read shorter than the 1000-byte buffer.
                        do
                        {
                            read = BQE.A(inflater, buffer, 0, bufferSize);
                            if (read > 0)
                            {
                                RYD.A(inflateBuffer, buffer, 0, read);
                            }
                        }
                        while (read >= bufferSize);
                        output = inflateBuffer;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (output != null)
                {
                    result = VYD.A(output);
                }
                else
                {
                    // With no flag bit producing output, the array length is KQE.A(e) minus
                    // DQE.A(e).
                    byte[] raw = new byte[KQE.A(e) - DQE.A(e)];
                    BQE.A(e, raw, 0, raw.Length);
                    result = raw;
                }
            }
            finally
            {
                IWD.A(syncRoot);
            }
            return result;
        }
    }
}
