using System;
using System.IO;
using System.Security.Cryptography;
using System.IO.Compression;

namespace A
{
    /// <summary>
    /// The first byte of the stream holds flags. Bit 1 means DES-decrypt the rest and bit 2 means
    /// deflate it. If neither is set, the remaining bytes are returned as read.
    /// </summary>
    internal class ResourceDecoder
    {
        static ResourceDecoder()
        {
            // MaxValue and MinValue are sentinels that mean "size the buffer from the input
            // length".
            ResourceDecoder.decryptBufferSize = int.MaxValue;
            ResourceDecoder.inflateBufferSize = int.MinValue;
            ResourceDecoder.decryptBuffer = null;
            ResourceDecoder.inflateBuffer = null;
            ResourceDecoder.syncRoot = MOD.A();
        }

        internal static byte[] Decode(Stream input)
        {
            object syncRoot;
            // The buffers are static and shared, so calls run one at a time under this lock. The
            // finally block releases it.
            IPD.A(syncRoot = ResourceDecoder.syncRoot);
            byte[] result;
            try
            {
                Stream stream = input;
                MemoryStream memoryStream = null;
                byte b = (byte) HPD.A(input);
                if ((b & 1) != 0)
                {
                    DESCryptoServiceProvider dESCryptoServiceProvider = GPD.A();
                    byte[] array = new byte[8];
                    // The eight bytes read here and the eight read at 641 configure the DES
                    // provider, in that order, so the stream layout must match.
                    int o = OOD.A(input, array, 0, 8);
                    FPD.A(dESCryptoServiceProvider, array);
                    byte[] array2 = new byte[8];
                    int o2 = OOD.A(input, array2, 0, 8);
                    bool flag = true;
                    byte[] array3 = array2;
                    int i = 0;
                    while (i < array3.Length)
                    {
                        if (array3[i] != 0)
                        {
                            flag = false;
                            break;
                        }
                        i++;
                    }
                    if (flag)
                    {
                        array2 = CPD.A(DPD.A(EPD.A()));
                    }
                    BPD.A(dESCryptoServiceProvider, array2);
                    // Each buffer is created once and then reused on later calls. Only its
                    // position is rewound to zero.
                    if (ResourceDecoder.decryptBuffer == null)
                    {
                        if (ResourceDecoder.decryptBufferSize == int.MaxValue)
                        {
                            // The first capacity is the input length, and MemoryStream grows it if
                            // needed.
                            ResourceDecoder.decryptBuffer = VOD.A((int)QOD.A(input));
                        }
                        else
                        {
                            ResourceDecoder.decryptBuffer = VOD.A(ResourceDecoder.decryptBufferSize);
                        }
                    }
                    UOD.A(ResourceDecoder.decryptBuffer, 0L);
                    ICryptoTransform cryptoTransform = APD.A(dESCryptoServiceProvider);
                    int i2 = YOD.A(cryptoTransform);
                    int o3 = ZOD.A(cryptoTransform);
                    byte[] array4 = new byte[ZOD.A(cryptoTransform)];
                    byte[] array5 = new byte[YOD.A(cryptoTransform)];
                    int num = (int)POD.A(input);
                    // Whole blocks are decrypted while more than one block remains. The last piece
                    // goes through the final transform, which handles padding.
                    while ((long)(num + i2) < QOD.A(input))
                    {
                        int o4 = OOD.A(input, array5, 0, i2);
                        int o5 = XOD.A(cryptoTransform, array5, 0, i2, array4, 0);
                        SOD.A(ResourceDecoder.decryptBuffer, array4, 0, o5);
                        num += i2;
                    }
                    int o6 = OOD.A(input, array5, 0, (int)(QOD.A(input) - (long)num));
                    byte[] array6 = WOD.A(cryptoTransform, array5, 0, (int)(QOD.A(input) - (long)num));
                    SOD.A(ResourceDecoder.decryptBuffer, array6, 0, array6.Length);
                    stream = ResourceDecoder.decryptBuffer;
                    UOD.A(stream, 0L);
                    memoryStream = ResourceDecoder.decryptBuffer;
                }
                if ((b & 2) != 0)
                {
                    try
                    {
                        if (ResourceDecoder.inflateBuffer == null)
                        {
                            if (ResourceDecoder.inflateBufferSize == int.MinValue)
                            {
                                // This starts at twice the decrypted length as a guess, and the
                                // stream grows beyond it.
                                ResourceDecoder.inflateBuffer = VOD.A((int)QOD.A(stream) * 2);
                            }
                            else
                            {
                                ResourceDecoder.inflateBuffer = VOD.A(ResourceDecoder.inflateBufferSize);
                            }
                        }
                        UOD.A(ResourceDecoder.inflateBuffer, 0L);
                        DeflateStream deflateStream = TOD.A(stream, CompressionMode.Decompress);
                        int num2 = 1000;
                        byte[] array7 = new byte[num2];
                        int num3;
                        // Reads go in 1000-byte chunks. The first short read is taken as the end
                        // of the data.
                        do
                        {
                            num3 = OOD.A(deflateStream, array7, 0, num2);
                            if (num3 > 0)
                            {
                                SOD.A(ResourceDecoder.inflateBuffer, array7, 0, num3);
                            }
                        }
                        while (num3 >= num2);
                        // An exception inside this try is swallowed. The result then falls back to
                        // the decrypted buffer, or to the raw bytes if there is none.
                        memoryStream = ResourceDecoder.inflateBuffer;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (memoryStream != null)
                {
                    result = ROD.A(memoryStream);
                }
                else
                {
                    // The raw path returns everything from the current position after the flag
                    // byte to the end.
                    byte[] array8 = new byte[QOD.A(input) - POD.A(input)];
                    int o7 = OOD.A(input, array8, 0, array8.Length);
                    result = array8;
                }
            }
            finally
            {
                NOD.A(syncRoot);
            }
            return result;
        }

        private static MemoryStream decryptBuffer;
        private static MemoryStream inflateBuffer;
        private static object syncRoot;
        private static int decryptBufferSize;
        private static int inflateBufferSize;
    }
}
