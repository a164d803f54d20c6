using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// Dynamic price range (7259) of a scrip: size (Int32), header, time (double), transaction code, scrip code,
    /// lower and upper limit (Int64, hundredths) and band (Int32).
    /// </summary>
    [Serializable]
    public class DynamicData : IStruct
    {
        private int Size;

        public Header Header { get; set; }

        public double DPRTime { get; set; }

        public int TranCode { get; set; }

        public int ScripCode { get; set; }

        public long Lower { get; set; }

        public long Upper { get; set; }

        public int Band { get; set; }

        public DynamicData()
        {
            Header = new Header();
        }

        public byte[] StructToByteArray()
        {
            Size = Constants.IntLength + Constants.HeaderLength + 36;
            List<byte[]> pieces = new List<byte[]>
            {
                BitConverter.GetBytes(Size), Header.StructToByteArray(), BitConverter.GetBytes(DPRTime),
                BitConverter.GetBytes(TranCode), BitConverter.GetBytes(ScripCode), BitConverter.GetBytes(Lower),
                BitConverter.GetBytes(Upper), BitConverter.GetBytes(Band)
            };
            byte[] result = new byte[Size];
            int offset = 0;
            foreach (byte[] piece in pieces)
            {
                Buffer.BlockCopy(piece, 0, result, offset, piece.Length);
                offset += piece.Length;
            }
            return result;
        }

        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int offset = 0;
                Size = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, offset, Constants.HeaderLength));
                offset += Constants.HeaderLength;
                DPRTime = BitConverter.ToDouble(byteData, offset);
                offset += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                ScripCode = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                Lower = BitConverter.ToInt64(byteData, offset);
                offset += Constants.LongLength;
                Upper = BitConverter.ToInt64(byteData, offset);
                offset += Constants.LongLength;
                Band = BitConverter.ToInt32(byteData, offset);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in DynamicData.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        public override string ToString()
        {
            return new StringBuilder(Header.ToString())
                .Append(Utility.GetDateTime(DPRTime)).Append(Constants.PipeSeperator)
                .Append(TranCode).Append(Constants.PipeSeperator)
                .Append(ScripCode).Append(Constants.PipeSeperator)
                .Append(Utility.GetPrice(Lower)).Append(Constants.PipeSeperator)
                .Append(Utility.GetPrice(Upper)).Append(Constants.PipeSeperator)
                .Append(Band).Append(Constants.PipeSeperator)
                .Append(Constants.EndDelimiter).ToString();
        }
    }
}
