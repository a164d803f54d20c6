/*
 * Holds one market summary message for an exchange: a header, the exchange code, a timestamp, a
 * transaction code and three groups of rows stored back to back in SummaryData and counted by
 * TopTraded, Best20 and Worst20. StructToByteArray and ByteToStruct write and read a binary
 * layout, while SetValue parses pipe-separated text and ToString produces it. StructToByteArray,
 * ByteToStruct and SetValue switch on the two-letter exchange code to pick the row size or row
 * type: plain SummaryData rows, SummaryDataFO rows with expiry, option type and strike, or
 * SummaryDataCOM rows with expiry. Every method that walks the rows assumes the list is ordered
 * top, best, worst and that the three counts match it. Each public method logs a failure and
 * rethrows the same exception.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// Marked Serializable, so .NET runtime serialisation writes these fields, including the row
    /// list, and every row object in the list must be serialisable as well.
    /// </summary>
    [Serializable]
    public class MarketSummary : IStruct
    {
        /// <summary>
        /// Total byte length of the binary form, counting this length field itself.
        /// StructToByteArray computes it from the counts and ByteToStruct reads it from the first
        /// bytes; otherwise it keeps the value from the last of those calls.
        /// </summary>
        private int Size;
        private Header _header;
        private string _exchange;
        /// <summary>
        /// Raw timestamp: the double read from the bytes in ByteToStruct or the integer from
        /// Utility.GetDateTimeInt64 in SetValue. ToString formats it through Utility.GetDateTime.
        /// </summary>
        private double _dateTime;
        /// <summary>
        /// Message-level transaction code, kept apart from Header.TranCode; SetValue reads each of
        /// the two from its own text field.
        /// </summary>
        private int _trancode;
        /// <summary>
        /// Number of rows in the first group of SummaryData; Best20 and Worst20 count the two
        /// groups that follow it in the same list.
        /// </summary>
        private int _topTraded;
        private int _best20;
        private int _worst20;
        /// <summary>
        /// Rows of all three groups in one list: indices 0 to TopTraded-1 first, then Best20 rows,
        /// then Worst20 rows. StructToByteArray and ToString index into it by these counts, so it
        /// must hold at least their sum.
        /// </summary>
        private List<IStructBase> _summaryData;
       

        public Header Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        /// <summary>
        /// Inside this class the simple name DateTime refers to this double property, not to
        /// System.DateTime.
        /// </summary>
        public double DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        public int TranCode
        {
            get { return _trancode; }
            set { _trancode = value; }
        }

        public int TopTraded
        {
            get { return _topTraded; }
            set { _topTraded = value; }
        }

        public int Best20
        {
            get { return _best20; }
            set { _best20 = value; }
        }

        public int Worst20
        {
            get { return _worst20; }
            set { _worst20 = value; }
        }

        /// <summary>
        /// Replacing the list through this setter leaves the counts as they were; a caller doing so
        /// must also set TopTraded, Best20 and Worst20 to match the new rows.
        /// </summary>
        public List<IStructBase> SummaryData
        {
            get { return _summaryData; }
            set { _summaryData = value; }
        }

        /// <summary>
        /// Creates the header and an empty row list so every method can use both without null
        /// checks; the three counts start at zero.
        /// </summary>
        public MarketSummary()
        {
            this.Header = new Header();
            this.SummaryData = new List<IStructBase>();
        }

        /// <summary>
        /// Builds the binary message by turning each piece into a byte array, collecting them in
        /// retVal in wire order, then copying them one after another into a single buffer whose
        /// length was worked out beforehand from the exchange code and the three counts.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                int _InstanceCnt = 0;
                int _RowCnt = 0;

                List<byte[]> retVal = new List<byte[]>();

                // The 26 fixed bytes are the 2-byte exchange code, the 8-byte DateTime, the 4-byte
                // TranCode and the three 4-byte counts written below. Each row costs 35, 46 or 39
                // bytes, the same as the plain, FO and COM row layouts that ByteToStruct reads.
                // For example NC with 2 top, 1 best and 0 worst rows gives IntLength +
                // HeaderLength + 26 + 105.
                switch (this.Exchange)
                {
                    case "NC":
                    case "BC":
                        Size = Constants.IntLength + Constants.HeaderLength + 26 + (TopTraded * 35) + (Best20 * 35) + (Worst20 * 35);
                        break;
                    case "NF":
                        Size = Constants.IntLength + Constants.HeaderLength + 26 + (TopTraded * 46) + (Best20 * 46) + (Worst20 * 46);
                        break;
                    case "MX":
                    case "NX":
                        Size = Constants.IntLength + Constants.HeaderLength + 26 + (TopTraded * 39) + (Best20 * 39) + (Worst20 * 39);
                        break;
                    // Any other exchange code leaves Size at its previous value, zero on a new
                    // object, and the buffer below is sized from that value.
                    default:
                        break;
                }

                // Pieces are copied into this buffer in the order they were added; if they total
                // less than Size the tail stays zero, and if they run past it Buffer.BlockCopy
                // throws an ArgumentException.
                byte[] data = new byte[Size];

                // The length prefix is Size itself, so the number written counts its own bytes as
                // well as the header, the fixed fields and every row.
                retVal.Add(BitConverter.GetBytes(Size));
                retVal.Add(this.Header.StructToByteArray());
                // Exchange code written as 2 single-byte characters; ByteToStruct reads the same 2
                // bytes back as ASCII.
                retVal.Add(Utility.ConvertCharFrom16to8bit(this.Exchange, 2));
                // BitConverter writes numbers in the machine's byte order, and ByteToStruct reads
                // them with BitConverter too, so writer and reader must share that order.
                retVal.Add(BitConverter.GetBytes(this.DateTime));
                retVal.Add(BitConverter.GetBytes(this.TranCode));
                retVal.Add(BitConverter.GetBytes(this.TopTraded));

                // Each group is preceded by its count. Rows are taken from the list by position,
                // so the list must be ordered top, best, worst and hold enough entries, or
                // indexing throws ArgumentOutOfRangeException.
                for (int i = 0; i < this.TopTraded; i++)
                    retVal.Add(this.SummaryData[i].StructToByteArray());
                retVal.Add(BitConverter.GetBytes(this.Best20));

                // Best rows start right after the top rows: with TopTraded 2 and Best20 3 this
                // loop covers indices 2 to 4.
                _InstanceCnt = this.TopTraded + this.Best20;
                for (int i = this.TopTraded; i < _InstanceCnt; i++)
                    retVal.Add(this.SummaryData[i].StructToByteArray());
                retVal.Add(BitConverter.GetBytes(this.Worst20));

                // Worst rows follow the best rows: continuing that example with Worst20 1, the
                // loop covers index 5 only.
                _RowCnt = _InstanceCnt + this.Worst20;
                for (int i = _InstanceCnt; i < _RowCnt; i++)
                    retVal.Add(this.SummaryData[i].StructToByteArray());

                // Each array lands right after the previous one, so the order of retVal is the
                // byte order of the message.
                int _StartIndex = 0;
                foreach (byte[] _InstanceData in retVal)
                {
                    Buffer.BlockCopy(_InstanceData, 0, data, _StartIndex, _InstanceData.Length);
                    _StartIndex += _InstanceData.Length;
                }

                return data;
            }
            catch (Exception _Exception)
            {
                // Logs the message and stack trace, then rethrows the same exception so the caller
                // still sees the original stack.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.StructToByteArray() Msg : {0} Trace : {1}",
                    _Exception.Message, _Exception.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the layout written by StructToByteArray, moving the offset i past each field by
        /// the lengths in Constants; those lengths must equal the byte counts BitConverter and the
        /// exchange code take on the writing side for the two to line up. Rows are decoded inline
        /// here, not through the row classes' own ByteToStruct.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            int i = 0;

            SummaryData _InstanceData;

            try
            {
                // Resetting the list and counts first keeps rows of an earlier message out of this
                // one. If decoding throws partway, the rows added so far stay in the list and the
                // counts hold whatever had been read.
                this.SummaryData.Clear();
                TopTraded = Best20 = Worst20 = 0;
                
                i = 0;
                // The stored length only goes into Size; decoding walks byteData field by field,
                // and any read past its end throws from BitConverter or Encoding.
                Size = BitConverter.ToInt32(byteData, i);
                i += Constants.IntLength;

                // The header is decoded from the HeaderLength bytes that follow the length prefix.
                this.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, i, Constants.HeaderLength));
                i += Constants.HeaderLength;              

                // These 2 ASCII bytes decide which row layout, if any, is read below.
                Exchange = Encoding.ASCII.GetString(byteData, i, 2);
                i += 2;  
                DateTime = BitConverter.ToDouble(byteData, i);
                i += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, i);
                i += Constants.IntLength;

                // Any other exchange code reads no counts or rows. The list stays empty, and
                // TopTraded, Best20 and Worst20 stay at zero.
                switch (this.Exchange)
                {
                    case "NC":
                    case "BC":
                        {
                            // Plain rows: ScripCode and Price as ints, Volume as a double,
                            // PerChange as a float and a 15-byte ASCII name, matching the 35 bytes
                            // per row counted in StructToByteArray.
                            TopTraded = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            for (int x = 0; x < TopTraded; x++)
                            {
                                // A failure on any row is passed on to the outer handler, which
                                // logs it once for the whole decode.
                                try
                                {
                                    _InstanceData = new SummaryData();

                                    _InstanceData.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceData.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceData.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceData.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    // Encoding.ASCII decodes any byte above 127 as a question
                                    // mark.
                                    _InstanceData.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;
                                    // TrimEnd removes trailing white space only; padding
                                    // characters that are not white space, such as NUL, stay in
                                    // the name.
                                    _InstanceData.ScripName = _InstanceData.ScripName.TrimEnd();  
                                    this.SummaryData.Add(_InstanceData);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            // Each group count sits directly after the previous group's last row,
                            // so i must land exactly on it; a wrong row length shifts every field
                            // read after it.
                            Best20 = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            for (int x = 0; x < Best20; x++)
                            {
                                try
                                {
                                    _InstanceData = new SummaryData();

                                    _InstanceData.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceData.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceData.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceData.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceData.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;
                                    _InstanceData.ScripName = _InstanceData.ScripName.TrimEnd(); 
                                    this.SummaryData.Add(_InstanceData);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            // The last count for plain rows; after its rows, i has consumed the
                            // whole message if the counts and row lengths agree.
                            Worst20 = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            for (int x = 0; x < Worst20; x++)
                            {
                                try
                                {
                                    _InstanceData = new SummaryData();

                                    _InstanceData.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceData.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceData.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceData.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceData.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;
                                    _InstanceData.ScripName = _InstanceData.ScripName.TrimEnd(); 
                                    this.SummaryData.Add(_InstanceData);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    // FO rows extend the plain row with ExpiryDate as an int, a 3-byte ASCII
                    // OptionType and StrikePrice as an int, so 35 + 11 = 46 bytes, the NF figure
                    // in StructToByteArray.
                    case "NF":
                        {
                            TopTraded = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            // One variable serves all three NF groups; a new object is created for
                            // each row before it is filled and added.
                            SummaryDataFO _InstanceDataFO;

                            for (int x = 0; x < TopTraded; x++)
                            {
                                try
                                {
                                    _InstanceDataFO = new SummaryDataFO();
                                    _InstanceDataFO.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceDataFO.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceDataFO.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;  
                                    _InstanceDataFO.ScripName = _InstanceDataFO.ScripName.TrimEnd(); 
                                    _InstanceDataFO.ExpiryDate = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    // The option type gets the same trailing white-space trim as
                                    // the name.
                                    _InstanceDataFO.OptionType = Encoding.ASCII.GetString(byteData, i, 3);
                                    i += 3;  
                                    _InstanceDataFO.OptionType = _InstanceDataFO.OptionType.TrimEnd(); 
                                    _InstanceDataFO.StrikePrice = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    this.SummaryData.Add(_InstanceDataFO);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            // The same count-then-rows pattern repeats for the best and worst
                            // groups, only with the longer row.
                            Best20 = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            for (int x = 0; x < Best20; x++)
                            {
                                try
                                {
                                    _InstanceDataFO = new SummaryDataFO();
                                    _InstanceDataFO.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceDataFO.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceDataFO.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;  
                                    _InstanceDataFO.ScripName = _InstanceDataFO.ScripName.TrimEnd(); 
                                    _InstanceDataFO.ExpiryDate = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.OptionType = Encoding.ASCII.GetString(byteData, i, 3);
                                    i += 3;  
                                    _InstanceDataFO.OptionType = _InstanceDataFO.OptionType.TrimEnd(); 
                                    _InstanceDataFO.StrikePrice = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    this.SummaryData.Add(_InstanceDataFO);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            Worst20 = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            for (int x = 0; x < Worst20; x++)
                            {
                                try
                                {
                                    _InstanceDataFO = new SummaryDataFO();
                                    _InstanceDataFO.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceDataFO.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceDataFO.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;  
                                    _InstanceDataFO.ScripName = _InstanceDataFO.ScripName.TrimEnd(); 
                                    _InstanceDataFO.ExpiryDate = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataFO.OptionType = Encoding.ASCII.GetString(byteData, i, 3);
                                    i += 3; 
                                    _InstanceDataFO.OptionType = _InstanceDataFO.OptionType.TrimEnd(); 
                                    _InstanceDataFO.StrikePrice = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    this.SummaryData.Add(_InstanceDataFO);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    // COM rows add only ExpiryDate to the plain row, so 35 + 4 = 39 bytes, the MX
                    // and NX figure in StructToByteArray.
                    case "MX":
                    case "NX":
                        {
                            TopTraded = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            // Rows are stored in the list as SummaryDataCOM objects, so later
                            // readers of SummaryData see that type for MX and NX messages.
                            SummaryDataCOM _InstanceDataCOM;

                            for (int x = 0; x < TopTraded; x++)
                            {
                                try
                                {
                                    _InstanceDataCOM = new SummaryDataCOM();
                                    _InstanceDataCOM.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataCOM.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataCOM.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceDataCOM.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceDataCOM.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;
                                    _InstanceDataCOM.ScripName = _InstanceDataCOM.ScripName.TrimEnd(); 
                                    _InstanceDataCOM.ExpiryDate = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    this.SummaryData.Add(_InstanceDataCOM);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            Best20 = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            for (int x = 0; x < Best20; x++)
                            {
                                try
                                {
                                    _InstanceDataCOM = new SummaryDataCOM();
                                    _InstanceDataCOM.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataCOM.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataCOM.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceDataCOM.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceDataCOM.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15;
                                    _InstanceDataCOM.ScripName = _InstanceDataCOM.ScripName.TrimEnd();
                                    _InstanceDataCOM.ExpiryDate = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    this.SummaryData.Add(_InstanceDataCOM);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            Worst20 = BitConverter.ToInt32(byteData, i);
                            i += Constants.IntLength;

                            // Final group for MX and NX; its count is read from the bytes right
                            // after the last best row.
                            for (int x = 0; x < Worst20; x++)
                            {
                                try
                                {
                                    _InstanceDataCOM = new SummaryDataCOM();
                                    _InstanceDataCOM.ScripCode = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataCOM.Price = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    _InstanceDataCOM.Volume = BitConverter.ToDouble(byteData, i);
                                    i += Constants.DoubleLength;
                                    _InstanceDataCOM.PerChange = BitConverter.ToSingle(byteData, i);
                                    i += Constants.FloatLength;
                                    _InstanceDataCOM.ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                                    i += 15; 
                                    _InstanceDataCOM.ScripName = _InstanceDataCOM.ScripName.TrimEnd(); 
                                    _InstanceDataCOM.ExpiryDate = BitConverter.ToInt32(byteData, i);
                                    i += Constants.IntLength;
                                    this.SummaryData.Add(_InstanceDataCOM);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception _Exception)
            {
                // Logs once for the whole decode, including failures raised inside the row loops,
                // and rethrows the same exception.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() Msg : {0} Trace : {1}",
                    _Exception.Message, _Exception.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Parses the text form: fields split by Constants.PipeSeperator in a fixed order, header
        /// fields first, then the summary fields, then each group's count followed by five fields
        /// per row. Returns the number of rows parsed, zero for an exchange code not listed in the
        /// switch.
        /// </summary>
        public int SetValue(string data)
        {
            int i = 0;

            SummaryData _InstanceData;
            string[] _Args;

            try
            {
                // Cleared first, as in ByteToStruct, so a reused object starts with no rows and
                // zero counts.
                this.SummaryData.Clear();
                TopTraded = Best20 = Worst20 = 0;

                // Every occurrence of |### is removed, not only a trailing one, before splitting.
                // StringSplitOptions.None keeps empty fields, so a blank value still takes its
                // position and later fields do not shift.
                _Args = data.Replace("|###", "").Split(new string[] { Constants.PipeSeperator }, StringSplitOptions.None);

                // Fields 0 to 3 fill the header; field 4 is the exchange, 5 the date-time and 6
                // the transaction code. A missing field throws IndexOutOfRangeException, which is
                // logged with the input.
                this.Header.SessionID = _Args[i++];
                this.Header.TranCode = Utility.GetInt32(_Args[i++]);
                this.Header.RequestId = _Args[i++];
                this.Header.CompressionIndicator = _Args[i++];
                
                Exchange = _Args[i++];
                // The integer returned by Utility.GetDateTimeInt64 is widened to double for this
                // property.
                DateTime = Utility.GetDateTimeInt64(_Args[i++]);
                TranCode = Utility.GetInt32(_Args[i++]);

                switch (this.Exchange)
                {
                    case "NC":
                    case "BC":
                        {
                            // Field 7 is the top count. With TopTraded 2 the rows take fields 8 to
                            // 12 and 13 to 17, and Best20 is read from field 18.
                            TopTraded = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < TopTraded; x++)
                            {
                                try
                                {
                                    _InstanceData = new SummaryData();

                                    _InstanceData.ScripCode = Utility.GetInt32(_Args[i++]);
                                    // Price is converted with Utility.GetPriceInt32, a different
                                    // helper from the Utility.GetInt32 used for ScripCode.
                                    _InstanceData.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceData.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceData.PerChange = Utility.GetFloat(_Args[i++]);
                                    // The name is stored as given, without the TrimEnd applied
                                    // when decoding bytes.
                                    _InstanceData.ScripName = _Args[i++];

                                    this.SummaryData.Add(_InstanceData);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            // Read right after the last top row; counts and row fields share the
                            // one running index i.
                            Best20 = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < Best20; x++)
                            {
                                try
                                {
                                    _InstanceData = new SummaryData();

                                    _InstanceData.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceData.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceData.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceData.PerChange = Utility.GetFloat(_Args[i++]);
                                    _InstanceData.ScripName = _Args[i++];

                                    this.SummaryData.Add(_InstanceData);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            Worst20 = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < Worst20; x++)
                            {
                                try
                                {
                                    _InstanceData = new SummaryData();

                                    _InstanceData.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceData.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceData.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceData.PerChange = Utility.GetFloat(_Args[i++]);
                                    _InstanceData.ScripName = _Args[i++];

                                    this.SummaryData.Add(_InstanceData);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    case "NF":
                        {
                            TopTraded = Utility.GetInt32(_Args[i++]);

                            SummaryDataFO _InstanceDataFO;

                            for (int x = 0; x < TopTraded; x++)
                            {
                                try
                                {
                                    _InstanceDataFO = new SummaryDataFO();
                                    _InstanceDataFO.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceDataFO.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceDataFO.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceDataFO.PerChange = Utility.GetFloat(_Args[i++]);

                                    // In NF rows the fifth field packs name, expiry, option type
                                    // and strike separated by Constants.SpaceSymbol. Fewer than
                                    // four tokens throws IndexOutOfRangeException, and two
                                    // separators in a row yield an empty token that shifts the
                                    // parts after it.
                                    string[] _InstanceSplitArray = _Args[i++].Split(Constants.SpaceSymbol);
                                    _InstanceDataFO.ScripName = _InstanceSplitArray[0];
                                    _InstanceDataFO.ScripName = _InstanceDataFO.ScripName.TrimEnd(); 
                                    // Expiry text is turned into the int form by
                                    // Utility.GetIntFromExpiry; the strike goes through
                                    // GetPriceInt32 like the price.
                                    _InstanceDataFO.ExpiryDate = Utility.GetIntFromExpiry(_InstanceSplitArray[1]);
                                    // OptionType is stored as split, without the trim the byte
                                    // decoder applies.
                                    _InstanceDataFO.OptionType = _InstanceSplitArray[2];
                                    _InstanceDataFO.StrikePrice = Utility.GetPriceInt32(_InstanceSplitArray[3]);

                                    this.SummaryData.Add(_InstanceDataFO);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            // Each NF row still takes five pipe fields, so group counts fall at
                            // the same relative positions as for plain rows.
                            Best20 = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < Best20; x++)
                            {
                                try
                                {
                                    _InstanceDataFO = new SummaryDataFO();
                                    _InstanceDataFO.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceDataFO.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceDataFO.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceDataFO.PerChange = Utility.GetFloat(_Args[i++]);

                                    string[] _InstanceSplitArray = _Args[i++].Split(Constants.SpaceSymbol);
                                    _InstanceDataFO.ScripName = _InstanceSplitArray[0];
                                    _InstanceDataFO.ScripName = _InstanceDataFO.ScripName.TrimEnd();
                                    _InstanceDataFO.ExpiryDate = Utility.GetIntFromExpiry(_InstanceSplitArray[1]);
                                    _InstanceDataFO.OptionType = _InstanceSplitArray[2];
                                    _InstanceDataFO.StrikePrice = Utility.GetPriceInt32(_InstanceSplitArray[3]);

                                    this.SummaryData.Add(_InstanceDataFO);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            Worst20 = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < Worst20; x++)
                            {
                                try
                                {
                                    _InstanceDataFO = new SummaryDataFO();
                                    _InstanceDataFO.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceDataFO.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceDataFO.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceDataFO.PerChange = Utility.GetFloat(_Args[i++]);

                                    string[] _InstanceSplitArray = _Args[i++].Split(Constants.SpaceSymbol);
                                    _InstanceDataFO.ScripName = _InstanceSplitArray[0];
                                    _InstanceDataFO.ScripName = _InstanceDataFO.ScripName.TrimEnd(); 
                                    _InstanceDataFO.ExpiryDate = Utility.GetIntFromExpiry(_InstanceSplitArray[1]);
                                    _InstanceDataFO.OptionType = _InstanceSplitArray[2];
                                    _InstanceDataFO.StrikePrice = Utility.GetPriceInt32(_InstanceSplitArray[3]);

                                    this.SummaryData.Add(_InstanceDataFO);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    case "MX":
                    case "NX":
                        {
                            TopTraded = Utility.GetInt32(_Args[i++]);

                            SummaryDataCOM _InstanceDataCOM;

                            for (int x = 0; x < TopTraded; x++)
                            {
                                try
                                {
                                    _InstanceDataCOM = new SummaryDataCOM();
                                    _InstanceDataCOM.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceDataCOM.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceDataCOM.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceDataCOM.PerChange = Utility.GetFloat(_Args[i++]);

                                    // COM rows need only two tokens in the fifth field, name and
                                    // expiry; any further tokens are ignored.
                                    string[] _InstanceSplitArray = _Args[i++].Split(Constants.SpaceSymbol);
                                    _InstanceDataCOM.ScripName = _InstanceSplitArray[0];
                                    _InstanceDataCOM.ScripName = _InstanceDataCOM.ScripName.TrimEnd(); 
                                    _InstanceDataCOM.ExpiryDate = Utility.GetIntFromExpiry(_InstanceSplitArray[1]);

                                    this.SummaryData.Add(_InstanceDataCOM);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            Best20 = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < Best20; x++)
                            {
                                try
                                {
                                    _InstanceDataCOM = new SummaryDataCOM();
                                    _InstanceDataCOM.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceDataCOM.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceDataCOM.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceDataCOM.PerChange = Utility.GetFloat(_Args[i++]);

                                    string[] _InstanceSplitArray = _Args[i++].Split(Constants.SpaceSymbol);
                                    _InstanceDataCOM.ScripName = _InstanceSplitArray[0];
                                    _InstanceDataCOM.ScripName = _InstanceDataCOM.ScripName.TrimEnd();
                                    _InstanceDataCOM.ExpiryDate = Utility.GetIntFromExpiry(_InstanceSplitArray[1]);

                                    this.SummaryData.Add(_InstanceDataCOM);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }

                            // Last group count for MX and NX, read right after the final best row.
                            Worst20 = Utility.GetInt32(_Args[i++]);

                            for (int x = 0; x < Worst20; x++)
                            {
                                try
                                {
                                    _InstanceDataCOM = new SummaryDataCOM();
                                    _InstanceDataCOM.ScripCode = Utility.GetInt32(_Args[i++]);
                                    _InstanceDataCOM.Price = Utility.GetPriceInt32(_Args[i++]);
                                    _InstanceDataCOM.Volume = Utility.GetDouble(_Args[i++]);
                                    _InstanceDataCOM.PerChange = Utility.GetFloat(_Args[i++]);

                                    string[] _InstanceSplitArray = _Args[i++].Split(Constants.SpaceSymbol);
                                    _InstanceDataCOM.ScripName = _InstanceSplitArray[0];
                                    _InstanceDataCOM.ScripName = _InstanceDataCOM.ScripName.TrimEnd(); 
                                    _InstanceDataCOM.ExpiryDate = Utility.GetIntFromExpiry(_InstanceSplitArray[1]);

                                    this.SummaryData.Add(_InstanceDataCOM);
                                }
                                catch (Exception _Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception _Exception)
            {
                // The logged text includes the full input string, so the message that failed to
                // parse can be seen in the log.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.SetValue() Msg : {0} Trace : {1} Data: {2}",
                    _Exception.Message, _Exception.StackTrace, data));
                throw;
            }

            // Reached only on success, where the count equals TopTraded + Best20 + Worst20, or
            // zero for an unlisted exchange code.
            return SummaryData.Count;
        }

        /// <summary>
        /// Builds the text form: header text, exchange, formatted date-time, transaction code, then
        /// each count followed by its rows, ending with Constants.EndDelimiter. Rows end in their
        /// own separator, so nothing is added between them here.
        /// </summary>
        public override string ToString()
        {
            StringBuilder _Data = new StringBuilder();

            int _InstanceCnt = 0;
            int _RowCnt = 0;

            try
            {
                // Exchange is appended directly after the header's text, with no separator added
                // here.
                _Data.Append(this.Header.ToString()).Append(Exchange).Append(Constants.PipeSeperator);
                
                _Data.Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator);
                _Data.Append(this.TranCode).Append(Constants.PipeSeperator);                

                // When TopTraded is zero or negative the best and worst groups are skipped even if
                // Best20 or Worst20 is positive, and a No Data Found field is written in their
                // place.
                if (this.TopTraded > 0)
                {
                    _Data.Append(this.TopTraded).Append(Constants.PipeSeperator);
                    
                    for (int i = 0; i < this.TopTraded; i++)
                        _Data.Append(this.SummaryData[i].ToString());

                    _Data.Append(this.Best20).Append(Constants.PipeSeperator);
                    
                    // Same positional split as StructToByteArray: best rows follow the top rows in
                    // the list, and worst rows follow those.
                    _InstanceCnt = TopTraded + Best20;
                    for (int i = TopTraded; i < _InstanceCnt; i++)
                        _Data.Append(this.SummaryData[i].ToString());

                    _Data.Append(this.Worst20).Append(Constants.PipeSeperator);

                    _RowCnt = _InstanceCnt + Worst20;
                    for (int i = _InstanceCnt; i < _RowCnt; i++)
                        _Data.Append(this.SummaryData[i].ToString());
                }
                else
                {
                    // TopTraded is written as it stands, followed by the literal No Data Found
                    // field.
                    _Data.Append(this.TopTraded).Append(Constants.PipeSeperator).Append("No Data Found").Append(Constants.PipeSeperator);
                }

                // The end delimiter closes the text in both branches.
                _Data.Append(Constants.EndDelimiter);
            }
            catch (Exception _Exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ToString() Msg : {0} Trace : {1}",
                    _Exception.Message, _Exception.StackTrace));
                throw;
            }
            return _Data.ToString();
        }
    }  
}
