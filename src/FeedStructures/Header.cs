using System;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// Common header of every feed message. Binary form: Constants.HeaderLength (17) bytes, exchange (2 ASCII bytes),
    /// date-time (double), transaction code (Int32), request id (Int16) and compression indicator (1 ASCII byte); the
    /// session id travels in the text form only. Text form: the start delimiter, then session id, transaction code,
    /// request id and compression indicator, each followed by a pipe.
    /// </summary>
    [Serializable]
    public class Header
    {
        public string SessionID { get; set; }

        public int TranCode { get; set; }

        public string RequestId { get; set; }

        public string CompressionIndicator { get; set; }

        public string Exchange { get; set; }

        public double DateTime { get; set; }

        public Header()
        {
            SessionID = string.Empty;
            RequestId = string.Empty;
            Exchange = string.Empty;
            CompressionIndicator = Constants.UnCompressIndicator;
        }

        public byte[] StructToByteArray()
        {
            byte[] result = new byte[Constants.HeaderLength];
            Buffer.BlockCopy(Utility.ConvertCharFrom16to8bit(Exchange, 2), 0, result, 0, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(DateTime), 0, result, 2, Constants.DoubleLength);
            Buffer.BlockCopy(BitConverter.GetBytes(TranCode), 0, result, 10, Constants.IntLength);
            Buffer.BlockCopy(BitConverter.GetBytes(Utility.GetInt16(RequestId)), 0, result, 14, Constants.ShortLength);
            Buffer.BlockCopy(Utility.ConvertCharFrom16to8bit(CompressionIndicator, 1), 0, result, 16, 1);
            return result;
        }

        public void ByteToStruct(byte[] byteData)
        {
            ByteToStruct(byteData, 0);
        }

        public void ByteToStruct(byte[] byteData, int position)
        {
            Exchange = Encoding.ASCII.GetString(byteData, position, 2);
            DateTime = BitConverter.ToDouble(byteData, position + 2);
            TranCode = BitConverter.ToInt32(byteData, position + 10);
            RequestId = BitConverter.ToInt16(byteData, position + 14).ToString();
            CompressionIndicator = Encoding.ASCII.GetString(byteData, position + 16, 1);
        }

        /// <summary>
        /// Reads the four header fields from the pipe-separated text, starting at token index; returns the index of
        /// the first token after the header.
        /// </summary>
        public int SetValue(string data, int index)
        {
            string[] tokens = data.Split(Constants.PipeSymbol);
            SessionID = tokens[index++];
            TranCode = Utility.GetInt32(tokens[index++]);
            RequestId = tokens[index++];
            CompressionIndicator = tokens[index++];
            return index;
        }

        public override string ToString()
        {
            return new StringBuilder(Constants.StartDelimiter)
                .Append(SessionID).Append(Constants.PipeSeperator)
                .Append(TranCode).Append(Constants.PipeSeperator)
                .Append(RequestId).Append(Constants.PipeSeperator)
                .Append(CompressionIndicator).Append(Constants.PipeSeperator)
                .ToString();
        }
    }
}
