using SevenZip;
using SevenZip.Compression.LZMA;
using System;
using System.IO;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Encoder, decoder and both streams are reused between calls, so one instance holds state
    /// across calls.
    /// </summary>
    public class LZMAcompression
    {
        Encoder encoder = new Encoder();

        Decoder decoder = new Decoder();

        MemoryStream inStream = new MemoryStream();

        MemoryStream outStream = new MemoryStream();

        public LZMAcompression()
        {

        }

        /// <summary>
        /// To Compress the data using LZMA algo, input data is in byte array,
        /// </summary>
        /// <param name="inData">Data array to compress</param>
        /// <returns>Compressed data array</returns>
        /// 
        public byte[] Compress(byte[] inData)
        {
            try
            {
                // An end marker is written so the stream can be decoded without knowing its length
                // in advance.
                bool eos = true;

                encoder.SetWriteEndMarkerMode(eos);

                outStream.Position = 0;

                // The first five bytes of the output are the coder properties; UnCompress reads
                // them back from the start of its input.
                encoder.WriteCoderProperties(outStream);

                //Set Length and Position... 
                inStream.Position = 0;

                inStream.Write(inData, 0, inData.Length);

                // Trims bytes left over from an earlier, longer input.
                inStream.SetLength(inStream.Position);

                inStream.Position = 0;

                encoder.Code(inStream, outStream, -1, -1, null);

                // Only bytes up to the current position are returned, so stale data past it from
                // earlier calls is ignored.
                byte[] ret = new byte[outStream.Position];

                outStream.Position = 0;

                if (outStream.Read(ret, 0, ret.Length) != ret.Length)
                {
                    return new byte[0];
                }
                return ret;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To Decompress the input byte array which had been Compressed by LZMA algo
        /// </summary>
        /// <param name="inData">Data array to be Decompress</param>
        /// <returns>Decompressed data</returns>
        /// 
        public byte[] UnCompress(byte[] inData, int originalDataSize)
        {
            //Set position to 0 
            inStream.Position = 0;

            inStream.Write(inData, 0, inData.Length);

            if (inStream.Length != inStream.Position)
            {
                inStream.SetLength(inStream.Position);
            }

            // Skips the five-byte properties header written by Compress.
            inStream.Position = 5;

            // SetDecoderProperties is given the whole input array; only its leading header bytes
            // are properties.
            decoder.SetDecoderProperties(inData);


            outStream.Position = 0;

            // originalDataSize limits the output length.
            decoder.Code(inStream, outStream, -1, originalDataSize, null);

            byte[] unCompressData = new byte[outStream.Position];

            outStream.Position = 0;

            if (outStream.Read(unCompressData, 0, unCompressData.Length) != unCompressData.Length)
            {
                return new byte[0];
            }
            return unCompressData;
        }
    }
}
