/*
 * Holds a compact last-trade record (exchange, time, scrip code, price, quantity, percentage
 * change) and converts it between pipe-delimited text, a fixed-size binary block and outbound
 * text. SetValue fills the header fields and the body from the split text. ByteToStruct and
 * StructToByteArray read and write the same fields in the same order at fixed offsets, and
 * ToString writes the text form. Unlike NC7207, the binary header has no size prefix: it is taken
 * as exactly Constants.HeaderLength bytes, so Header must serialise to that length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    public class Ticker : IStruct, IStructBase
    {
        #region LOCAL VARIABLES
        /// <summary>
        /// Total byte length: read from the first four bytes in ByteToStruct and set to a fixed sum
        /// in StructToByteArray.
        /// </summary>
        private int Size;
        #endregion
        #region PUBLIC PROPERTIES
        public Header Header { get; set; }
        public string Exchange { get; set; }
        public double DateTime { get; set; }
        public int TranCode { get; set; }
        public int ScripCode { get; set; }
        public int LastTradedPrice { get; set; }
        public int LastTradedQuantity { get; set; }
        /// <summary>
        /// A float parsed with Utility.GetFloat and stored as 4 raw bytes, unlike the scaled
        /// integers used for prices.
        /// </summary>
        public float PercentageChange { get; set; }
        #endregion

        public Ticker() { this.Header = new Header(); }
        #region Interface Methods
        /// <summary>
        /// Assigns the header fields directly from slots 1 to 4 (field 0 is skipped) and the body
        /// from slot 5 on. Unlike NC7207, the end delimiter is not trimmed, and fields after the
        /// eleventh are not read. A message that is too short throws IndexOutOfRangeException,
        /// which is logged with the data and rethrown. The return value is the number of split
        /// fields.
        /// </summary>
        public int SetValue(string data)
        {
            int index = 1;
            string[] arr = new string[0];
            try
            {
                arr = data.Split(Constants.PipeSymbol);
                this.Header.SessionID = arr[index++];
                this.Header.TranCode = Utility.GetInt32(arr[index++]);
                this.Header.RequestId = arr[index++];
                this.Header.CompressionIndicator = arr[index++];
                this.Exchange = arr[index++];
                this.DateTime = Utility.GetDateTimeInt64(arr[index++]);
                this.TranCode = Utility.GetInt32(arr[index++]);
                this.ScripCode = Utility.GetInt32(arr[index++]);
                this.LastTradedPrice = Utility.GetPriceInt32(arr[index++]);
                this.LastTradedQuantity = Utility.GetInt32(arr[index++]);
                this.PercentageChange = Utility.GetFloat(arr[index++]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in Ticker.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            return arr.Length;
        }
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int index = 0;
                this.Size = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                // The header is read as a fixed Constants.HeaderLength slice right after the size
                // int, with no header-size field in between.
                this.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, index, Constants.HeaderLength));
                index = index + Constants.HeaderLength;
                this.Exchange = System.Text.Encoding.ASCII.GetString(byteData, index, 2);
                index = index + 2;
                this.DateTime = BitConverter.ToDouble(byteData, index);
                index = index + Constants.DoubleLength;
                this.TranCode = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.ScripCode = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.LastTradedPrice = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.LastTradedQuantity = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.PercentageChange = BitConverter.ToSingle(byteData, index);
                index = index + Constants.FloatLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in Ticker.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> lstByte = new List<byte[]>();
                // 30 is the body: a 2-byte exchange, an 8-byte double, four 4-byte ints and a
                // 4-byte float. Example: if HeaderLength were 30, Size would be 4 + 30 + 30 = 64.
                // Header.StructToByteArray must return exactly HeaderLength bytes. Otherwise the
                // copy below overflows the buffer or leaves zero bytes at the end.
                this.Size = Constants.IntLength + Constants.HeaderLength + 30;
                byte[] dataStream = new byte[this.Size];
                lstByte.Add(BitConverter.GetBytes(this.Size));
                lstByte.Add(this.Header.StructToByteArray());
                lstByte.Add(Utility.ConvertCharFrom16to8bit(this.Exchange, 2));
                lstByte.Add(BitConverter.GetBytes(this.DateTime));
                lstByte.Add(BitConverter.GetBytes(this.TranCode));
                lstByte.Add(BitConverter.GetBytes(this.ScripCode));
                lstByte.Add(BitConverter.GetBytes(this.LastTradedPrice));
                lstByte.Add(BitConverter.GetBytes(this.LastTradedQuantity));
                lstByte.Add(BitConverter.GetBytes(this.PercentageChange));
                int iIndex = 0;
                foreach (byte[] itemBytes in lstByte)
                {
                    System.Buffer.BlockCopy(itemBytes, 0, dataStream, iIndex, itemBytes.Length);
                    iIndex = iIndex + itemBytes.Length;
                }
                return dataStream;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in Ticker.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        #endregion

        #region OVERRIDEN
        /// <summary>
        /// Writes the header text, then each body field followed by a pipe, then the end delimiter.
        /// LastTradedPrice goes through Utility.GetPrice, while PercentageChange is appended with
        /// the default float formatting of the current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder toStringData = new StringBuilder();
            try
            {
                toStringData.Append(this.Header.ToString()).Append(this.Exchange).Append(Constants.PipeSeperator).
                    Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator).
                    Append(this.TranCode).Append(Constants.PipeSeperator).
                    Append(this.ScripCode).Append(Constants.PipeSeperator).
                    Append(Utility.GetPrice(this.LastTradedPrice)).Append(Constants.PipeSeperator).
                    Append(this.LastTradedQuantity).Append(Constants.PipeSeperator).
                    Append(this.PercentageChange).Append(Constants.PipeSeperator).
                    Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in Ticker.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return toStringData.ToString();
        }
        #endregion
    }
}
