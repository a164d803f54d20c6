using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// One packet of the scrip master download: size (Int32), header, exchange (2 ASCII bytes), date-time (double),
    /// transaction code, total number of records, number of records in this packet (Int32 each), then each record as
    /// its length (Int32) and its ASCII text ("segment|code|details").
    /// </summary>
    [Serializable]
    public class ScripDetails : IStruct
    {
        private int Size;

        public Header Header { get; set; }

        public string Exchange { get; set; }

        public double DateTime { get; set; }

        public int TranCode { get; set; }

        public int TotalNoOfRecords { get; set; }

        public int NoofRecords { get; set; }

        public List<string> DataRow { get; set; }

        // The exchanges read the same three values under their own names.
        public int TotalScrips => NoofRecords;
        public int ScripCount => NoofRecords;
        public int SrScpDetails => NoofRecords;
        public int curr_Scrips => NoofRecords;
        public int RecordsCount => NoofRecords;
        public int CashRecordLength => NoofRecords;
        public int TotalPacket => TotalNoOfRecords;
        public int AllSegmentCount => TotalNoOfRecords;
        public int TotalScpDetails => TotalNoOfRecords;
        public int no_Of_Scrips => TotalNoOfRecords;
        public int ConsignmentCount => TotalNoOfRecords;
        public int OrderInfoCount => TotalNoOfRecords;
        public List<string> Scrips => DataRow;
        public List<string> AllData => DataRow;
        public List<string> ContractDetails => DataRow;
        public List<string> ScripDetailBuffer => DataRow;
        public List<string> ScripDetailInfo => DataRow;
        public List<string> scripData => DataRow;

        public ScripDetails()
        {
            Header = new Header();
            Exchange = string.Empty;
            DataRow = new List<string>();
        }

        public byte[] StructToByteArray()
        {
            List<byte[]> pieces = new List<byte[]>
            {
                Header.StructToByteArray(), Utility.ConvertCharFrom16to8bit(Exchange, 2), BitConverter.GetBytes(DateTime),
                BitConverter.GetBytes(TranCode), BitConverter.GetBytes(TotalNoOfRecords), BitConverter.GetBytes(DataRow.Count)
            };
            foreach (string row in DataRow)
            {
                byte[] text = Encoding.ASCII.GetBytes(row);
                pieces.Add(BitConverter.GetBytes(text.Length));
                pieces.Add(text);
            }
            Size = Constants.IntLength;
            foreach (byte[] piece in pieces)
                Size += piece.Length;
            byte[] result = new byte[Size];
            Buffer.BlockCopy(BitConverter.GetBytes(Size), 0, result, 0, Constants.IntLength);
            int offset = Constants.IntLength;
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
                Exchange = Encoding.ASCII.GetString(byteData, offset, 2);
                offset += 2;
                DateTime = BitConverter.ToDouble(byteData, offset);
                offset += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                TotalNoOfRecords = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                NoofRecords = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                DataRow.Clear();
                for (int i = 0; i < NoofRecords; i++)
                {
                    int length = BitConverter.ToInt32(byteData, offset);
                    offset += Constants.IntLength;
                    DataRow.Add(Encoding.ASCII.GetString(byteData, offset, length));
                    offset += length;
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in ScripDetails.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
    }
}
