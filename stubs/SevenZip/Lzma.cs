// Stand-in for the LZMA Encoder and Decoder of the 7-Zip SDK (SevenZip.Compression.LZMA; not served by NuGet): they compress and decompress through SharpCompress's LZMA.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        private bool writeEndMarker;

        /// <summary>With the end marker the decoder can stop without knowing the size.</summary>
        public void SetWriteEndMarkerMode(bool writeEndMarker) => this.writeEndMarker = writeEndMarker;

        /// <summary>Writes the 5 property bytes that the decoder takes back through SetDecoderProperties.</summary>
        public void WriteCoderProperties(Stream outStream)
        {
            byte[] properties = new LzmaStream(new LzmaEncoderProperties(writeEndMarker), false, new MemoryStream()).Properties;
            outStream.Write(properties, 0, properties.Length);
        }

        /// <summary>Compresses inSize bytes of inStream (all that is left when inSize is -1) into outStream.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            var lzma = new LzmaStream(new LzmaEncoderProperties(writeEndMarker), false, outStream);
            Copy(inStream, lzma, inSize);
            lzma.Dispose();
        }

        internal static void Copy(Stream from, Stream to, long size)
        {
            byte[] buffer = new byte[81920];
            int read;
            while (size != 0 && (read = from.Read(buffer, 0, size < 0 || size > buffer.Length ? buffer.Length : (int)size)) > 0)
            {
                to.Write(buffer, 0, read);
                if (size > 0)
                    size -= read;
            }
        }
    }

    public class Decoder
    {
        private byte[] properties;

        /// <summary>Takes the 5 property bytes from the start of the array.</summary>
        public void SetDecoderProperties(byte[] properties)
        {
            this.properties = new byte[5];
            Array.Copy(properties, this.properties, 5);
        }

        /// <summary>Decompresses from inStream into outStream, at most outSize bytes (up to the end marker when outSize is -1).</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            var lzma = new LzmaStream(properties, inStream, inSize, outSize);
            Encoder.Copy(lzma, outStream, outSize);
        }
    }
}
