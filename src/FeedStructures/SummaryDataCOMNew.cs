using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// A commodity row of the market summary. Binary form: scrip code, price, turnover (double), volume (double),
    /// percent change (float), name length (Int16), name (ASCII), expiry.
    /// </summary>
    [Serializable]
    public class SummaryDataCOMNew : IStructBase
    {
        public int ScripCode { get; set; }
        public int Price { get; set; }
        public double TurnOver { get; set; }
        public double Volume { get; set; }
        public float PerChange { get; set; }
        public string ScripName { get; set; }
        public string NewScripName { get; set; }
        public int ExpiryDate { get; set; }
        public string OptionType { get; set; }
        public string StrikePrice { get; set; }

        public SummaryDataCOMNew()
        {
            ScripName = string.Empty;
        }

        public byte[] StructToByteArray()
        {
            byte[] name = Encoding.ASCII.GetBytes(ScripName);
            List<byte[]> pieces = new List<byte[]>
            {
                BitConverter.GetBytes(ScripCode), BitConverter.GetBytes(Price), BitConverter.GetBytes(TurnOver),
                BitConverter.GetBytes(Volume), BitConverter.GetBytes(PerChange), BitConverter.GetBytes((short)name.Length),
                name, BitConverter.GetBytes(ExpiryDate)
            };
            byte[] result = new byte[34 + name.Length];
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
            int offset = 0;
            ScripCode = BitConverter.ToInt32(byteData, offset);
            offset += Constants.IntLength;
            Price = BitConverter.ToInt32(byteData, offset);
            offset += Constants.IntLength;
            TurnOver = BitConverter.ToDouble(byteData, offset);
            offset += Constants.DoubleLength;
            Volume = BitConverter.ToDouble(byteData, offset);
            offset += Constants.DoubleLength;
            PerChange = BitConverter.ToSingle(byteData, offset);
            offset += Constants.FloatLength;
            short length = BitConverter.ToInt16(byteData, offset);
            offset += Constants.ShortLength;
            ScripName = Encoding.ASCII.GetString(byteData, offset, length).TrimEnd();
            offset += length;
            ExpiryDate = BitConverter.ToInt32(byteData, offset);
        }

        /// <summary>
        /// The row as the text path reads it back: fields joined by pipes, the name field holding name and expiry
        /// (and option type and strike where they are set), closed by a pipe.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ScripCode).Append(Constants.PipeSeperator)
                .Append(Utility.GetPrice(Price)).Append(Constants.PipeSeperator)
                .Append(TurnOver).Append(Constants.PipeSeperator)
                .Append(Volume).Append(Constants.PipeSeperator)
                .Append(PerChange).Append(Constants.PipeSeperator)
                .Append(ScripName).Append(Constants.SpaceSeperator)
                .Append(Utility.GetExpiryFromInt(ExpiryDate));
            if (!string.IsNullOrEmpty(OptionType))
                sb.Append(Constants.SpaceSeperator).Append(OptionType).Append(Constants.SpaceSeperator).Append(StrikePrice);
            return sb.Append(Constants.PipeSeperator).ToString();
        }
    }
}
