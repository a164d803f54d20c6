#pragma warning disable 1591

namespace A
{
    /// <summary>
    /// Turns a resource stream into plain bytes. The first byte of the stream is a flag set: bit 0
    /// means DES-encrypted, and bit 1 means deflate-compressed. Both output buffers are static and
    /// reused, so every call is serialised on syncRoot.
    /// </summary>
    internal class ResourceDecoder
    {
        private static System.IO.MemoryStream decryptBuffer;
        private static System.IO.MemoryStream inflateBuffer;
        private static object syncRoot;
        private static int decryptCapacity;
        private static int inflateCapacity;
        static ResourceDecoder() {
            // MaxValue and MinValue act as "no size set" markers. When they are in place, the
            // buffers are sized from the input on first use.
            ResourceDecoder.decryptCapacity = int.MaxValue;
            ResourceDecoder.inflateCapacity = int.MinValue;
            ResourceDecoder.decryptBuffer = null;
            ResourceDecoder.inflateBuffer = null;
            ResourceDecoder.syncRoot = FSZ.A();
        }
        public ResourceDecoder() {
        }
        internal static byte[] Decode(System.IO.Stream input) {
            System.IO.Stream source;
            System.IO.MemoryStream result;
            byte flags;
            System.Security.Cryptography.DESCryptoServiceProvider des;
            byte[] key;
            byte[] iv;
            bool ivIsEmpty;
            System.Security.Cryptography.ICryptoTransform decryptor;
            int inputBlockSize;
            byte[] outputBlock;
            byte[] inputBlock;
            int position;
            int written;
            byte[] finalBlock;
            System.IO.Compression.DeflateStream deflate;
            int bufferSize;
            int read;
            byte[] buffer;
            byte[] raw;
            byte[] output;
            object lockObject;
            // Calls share the static buffers, so the lock must be held from here until the output
            // array is copied out.
            ATZ.A(lockObject = ResourceDecoder.syncRoot);
            try {
                source = input;
                result = null;
                flags = (byte)ZSZ.A(input);
                if (((flags & 1) != 0)) {
                    des = YSZ.A();
                    key = new byte[8];
                    // The 8-byte key and the 8-byte IV are stored in the stream straight after the
                    // flag byte.
                    int readKey = GSZ.A(input, key, 0, 8);
                    XSZ.A(des, key);
                    iv = new byte[8];
                    int readIv = GSZ.A(input, iv, 0, 8);
                    ivIsEmpty = true;
                    foreach (byte value in iv) {
                        if ((value != 0)) {
                            ivIsEmpty = false;
                            break;
                        }
                    }
                    // An IV of all zeros means no IV is stored, so one is derived from the calling
                    // assembly instead.
                    if (ivIsEmpty) {
                        iv = USZ.A(VSZ.A(WSZ.A()));
                    }
                    TSZ.A(des, iv);
                    // The buffer is created only once. Its first size comes from the length of the
                    // first input, and later calls reuse it and let it grow.
                    if ((ResourceDecoder.decryptBuffer == null)) {
                        if ((ResourceDecoder.decryptCapacity == int.MaxValue)) {
                            ResourceDecoder.decryptBuffer = NSZ.A(((int)(ISZ.A(input))));
                        }
                        else {
                            ResourceDecoder.decryptBuffer = NSZ.A(ResourceDecoder.decryptCapacity);
                        }
                    }
                    // The buffer is rewound so the new data overwrites from the start. Its length
                    // is not trimmed, though, so bytes from a longer earlier result can remain
                    // beyond the new data.
                    MSZ.A(ResourceDecoder.decryptBuffer, 0);
                    decryptor = SSZ.A(des);
                    inputBlockSize = QSZ.A(decryptor);
                    int outputBlockSize = RSZ.A(decryptor);
                    outputBlock = new byte[RSZ.A(decryptor)];
                    inputBlock = new byte[QSZ.A(decryptor)];
                    position = ((int)(HSZ.A(input)));
                    // Whole blocks are decrypted while at least one more block follows. The
                    // remaining tail, which can be empty or a full block, goes through the final
                    // transform so that padding is removed.
                    while (((position + inputBlockSize) 
                                < ISZ.A(input))) {
                        int readBlock = GSZ.A(input, inputBlock, 0, inputBlockSize);
                        written = PSZ.A(decryptor, inputBlock, 0, inputBlockSize, outputBlock, 
                                0);
                        KSZ.A(ResourceDecoder.decryptBuffer, outputBlock, 0, written);
                        position = (position + inputBlockSize);
                    }
                    int readTail = GSZ.A(input, inputBlock, 0, ((int)(
                                    (ISZ.A(input) - position))));
                    finalBlock = OSZ.A(decryptor, inputBlock, 0, ((int)((ISZ.A(input) - position))));
                    KSZ.A(ResourceDecoder.decryptBuffer, finalBlock, 0, finalBlock.Length);
                    source = ResourceDecoder.decryptBuffer;
                    // Rewinds the buffer so that, when the compressed flag is also set, inflation
                    // reads the decrypted bytes from the start.
                    MSZ.A(source, 0);
                    result = ResourceDecoder.decryptBuffer;
                }
                if (((flags & 2) != 0)) {
                    try {
                        if ((ResourceDecoder.inflateBuffer == null)) {
                            if ((ResourceDecoder.inflateCapacity == int.MinValue)) {
                                // The starting capacity is twice the source length, as a guess at
                                // the inflated size. The stream grows if more is needed.
                                ResourceDecoder.inflateBuffer = NSZ.A(((int)((ISZ.A(
                                                source) * 2))));
                            }
                            else {
                                ResourceDecoder.inflateBuffer = NSZ.A(ResourceDecoder.inflateCapacity);
                            }
                        }
                        MSZ.A(ResourceDecoder.inflateBuffer, 0);
                        deflate = LSZ.A(source, System.IO.Compression.CompressionMode.Decompress);
                        bufferSize = 1000;
                        buffer = new byte[bufferSize];
                        do  {
                            read = GSZ.A(deflate, buffer, 0, bufferSize);
                            if ((read > 0)) {
                                KSZ.A(ResourceDecoder.inflateBuffer, buffer, 0, read);
                            }
                        }
                        while ((read >= bufferSize));
                        result = ResourceDecoder.inflateBuffer;
                    }
                    catch (System.Exception ) {
                    }
                }
                if ((result != null)) {
                    output = JSZ.A(result);
                }
                else {
                    // Neither flag applied, so the rest of the input after the flag byte is
                    // returned unchanged.
                    raw = new byte[(ISZ.A(input) - HSZ.A(
                                    input))];
                    int readRaw = GSZ.A(input, raw, 0, raw.Length);
                    output = raw;
                }
            }
            finally {
                GMZ.A(lockObject);
            }
            return output;
        }
    }
}

#pragma warning restore 1591
