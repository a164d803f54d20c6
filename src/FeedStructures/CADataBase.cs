using System;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// One corporate action record of a daily chart reply: 25 bytes (type 1 ASCII byte, date, new quantity, old
    /// quantity, premium, factor as float, version).
    /// </summary>
    [Serializable]
    public class CADataBase : IStructBase
    {
        public string CAType { get; set; }

        public int CADate { get; set; }

        public int NewQuantity { get; set; }

        public int OldQuantity { get; set; }

        public int Premium { get; set; }

        public float Factor { get; set; }

        public int CAVersion { get; set; }

        public CADataBase()
        {
            CAType = string.Empty;
        }

        public byte[] StructToByteArray()
        {
            byte[] result = new byte[25];
            Buffer.BlockCopy(Utility.ConvertCharFrom16to8bit(CAType, 1), 0, result, 0, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(CADate), 0, result, 1, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(NewQuantity), 0, result, 5, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(OldQuantity), 0, result, 9, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(Premium), 0, result, 13, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(Factor), 0, result, 17, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(CAVersion), 0, result, 21, 4);
            return result;
        }

        public void ByteToStruct(byte[] byteData)
        {
            CAType = Encoding.ASCII.GetString(byteData, 0, 1);
            CADate = BitConverter.ToInt32(byteData, 1);
            NewQuantity = BitConverter.ToInt32(byteData, 5);
            OldQuantity = BitConverter.ToInt32(byteData, 9);
            Premium = BitConverter.ToInt32(byteData, 13);
            Factor = BitConverter.ToSingle(byteData, 17);
            CAVersion = BitConverter.ToInt32(byteData, 21);
        }

        /// <summary>
        /// The six fields that Chart3012.SetValue reads back, pipe-separated.
        /// </summary>
        public override string ToString()
        {
            return new StringBuilder(CAType).Append(Constants.PipeSeperator)
                .Append(CADate).Append(Constants.PipeSeperator)
                .Append(NewQuantity).Append(Constants.PipeSeperator)
                .Append(OldQuantity).Append(Constants.PipeSeperator)
                .Append(Premium).Append(Constants.PipeSeperator)
                .Append(Factor).ToString();
        }
    }
}
