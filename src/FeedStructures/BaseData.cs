/*
 * Serializes a length-prefixed block of a size field, one compression-indicator byte and the raw
 * Data payload, in that order; parsing from bytes or text is not supported and throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    public class BaseData : IStructBase
    {
        #region Variables
        public String CompressionIndicator { get; set; }

        public byte[] Data { get; set; }
        #endregion

        /// <summary>
        /// Recomputed on every StructToByteArray call, and it counts the whole block, including the
        /// size field itself.
        /// </summary>
        private int size = 0;

        public BaseData()
        {
            Data = new byte[0];
        }

        #region IStructBase Members

        public int SetValue(string data)
        {
            throw new NotSupportedException();
        }

        public void ByteToStruct(byte[] byteData)
        {
            throw new NotSupportedException();
        }

        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> lstBytes = new List<byte[]>();
                // For a 10-byte Data, size is IntLength + 11, so the prefix records the full block
                // length rather than just the payload.
                size = Constants.IntLength + 1 + Data.Length;
                byte[] buffer = new byte[size];

                lstBytes.Add(BitConverter.GetBytes(size));
                lstBytes.Add(Utility.ConvertCharFrom16to8bit(CompressionIndicator, 1));
                lstBytes.Add(Data);

                int buffOffset = 0;
                foreach (byte[] currentByteArray in lstBytes)
                {
                    // Copies the pieces back to back into a buffer sized from IntLength and one
                    // byte, so the size prefix and the indicator must produce exactly those
                    // lengths or BlockCopy overruns or leaves a gap.
                    Buffer.BlockCopy(currentByteArray, 0, buffer, buffOffset, currentByteArray.Length);
                    buffOffset += currentByteArray.Length;
                }

                return buffer;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in FeedStructures.Header.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        #endregion
    }
}
