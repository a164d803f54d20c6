/*
 * Compresses and decompresses byte arrays with the LZMA encoder and decoder, reusing one pair of
 * memory streams held as instance fields. Compress writes the coder properties header and then the
 * body with an end marker. Decompress expects that same layout: it hands the header to the decoder
 * and starts decoding after it. Every call reuses the same streams and coders, so calls on one
 * instance must not overlap.
 */
using SevenZip.Compression.LZMA;
using System.IO;

namespace Pelralix.TradeTiger.Global
{
    internal class LzmaCompressor
    {
        private Encoder encoder = new Encoder();

        private Decoder decoder = new Decoder();

        private MemoryStream inputStream = new MemoryStream();

        private MemoryStream outputStream = new MemoryStream();

        public LzmaCompressor()
        {
        }

        public byte[] Compress(byte[] data)
        {
            this.encoder.SetWriteEndMarkerMode(true);
            this.outputStream.Seek(0L, SeekOrigin.Begin);
            this.encoder.WriteCoderProperties(this.outputStream);
            this.inputStream.Seek(0L, SeekOrigin.Begin);
            this.inputStream.Write(data, 0, data.Length);
            // Trimming the length drops bytes left over from a longer earlier input, so the
            // encoder reads only this call's data.
            this.inputStream.SetLength(this.inputStream.Position);
            this.inputStream.Seek(0L, SeekOrigin.Begin);
            this.encoder.Code(this.inputStream, this.outputStream, -1, -1, null);
            this.outputStream.SetLength(this.outputStream.Position);
            byte[] result = new byte[this.outputStream.Length];
            this.outputStream.Seek(0L, SeekOrigin.Begin);
            // A short read returns an empty array rather than throwing.
            if (this.outputStream.Read(result, 0, result.Length) != result.Length)
            {
                return new byte[0];
            }
            return result;
        }

        public byte[] Decompress(byte[] data, int outputSize)
        {
            this.inputStream.Seek(0L, SeekOrigin.Begin);
            this.inputStream.Write(data, 0, data.Length);
            if (this.inputStream.Position != this.inputStream.Length)
            {
                this.inputStream.SetLength(this.inputStream.Position);
            }
            // The first five bytes are the LZMA properties header. SetDecoderProperties reads them
            // from data, so decoding starts at offset 5.
            this.inputStream.Seek(5L, SeekOrigin.Begin);
            this.decoder.SetDecoderProperties(data);
            this.outputStream.Seek(0L, SeekOrigin.Begin);
            // outputSize is passed as the expected decoded length, and the output stream is then
            // trimmed to what was actually written.
            this.decoder.Code(this.inputStream, this.outputStream, -1, outputSize, null);
            this.outputStream.SetLength(this.outputStream.Position);
            byte[] result = new byte[this.outputStream.Length];
            this.outputStream.Seek(0L, SeekOrigin.Begin);
            if (this.outputStream.Read(result, 0, result.Length) != result.Length)
            {
                return new byte[0];
            }
            return result;
        }
    }
}
