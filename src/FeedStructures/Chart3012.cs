/*
 * Converts a daily chart reply between typed properties, a fixed-layout binary message and a
 * pipe-delimited text line. StructToByteArray works out the total length first, collects each
 * field's bytes in order and copies them into one buffer. ByteToStruct walks the same layout with
 * a running offset. After the fixed fields come CurrentRecord daily bars, and then
 * corporate-action records, but only when IsLastPacket is 1. The constructor creates the header
 * and lists that all methods rely on, the parsing methods append to those lists, and every method
 * logs any exception and rethrows it.
 */
namespace FeedStructures
{
    using System;
    using System.Collections.Generic;
    using System.Text;
   
    /// <summary>
    /// Daily chart reply message
    /// </summary>
    public class Chart3012 : IStruct
    {
        /// <summary>
        /// Total message length in bytes, counting the leading length int itself; StructToByteArray
        /// computes it from the layout and ByteToStruct reads it from the first four bytes.
        /// </summary>
        private int Size;
        /// <summary>
        /// Header
        /// </summary>
        private Header header;
        private string exchange;
        /// <summary>
        /// Written and read as an 8-byte double; ToString renders it through Utility.GetDateTime,
        /// and SetValue fills it from Utility.GetDateTimeInt64.
        /// </summary>
        private double dateTime;
        private int tranCode;
        private int totalRecord;
        private int currentRecord;
        /// <summary>
        /// A value of 1 marks the final packet, and only then are corporate-action records included
        /// in the binary and text forms.
        /// </summary>
        private short isLastPacket;
        private int scripcode;
        /// <summary>
        /// Open, High, Low and Close are kept as ints; ToString formats them with GetCurrencyPrice
        /// for exchanges "RM" and "RN" and with GetPrice otherwise.
        /// </summary>
        private int open;
        private int high;
        private int low;
        private int close;
        private long quantity;
        private int percentageChanged;
        /// <summary>
        /// Only the first CurrentRecord entries are serialized or printed; any further entries are
        /// ignored.
        /// </summary>
        private List<DailyChart> dailyCharts;
        /// <summary>
        /// Its count is always written into the binary form, but its records are only written when
        /// IsLastPacket is 1.
        /// </summary>
        private List<CADataBase> cADatas;

        #region Public properties
        /// <summary>
        /// Message header data
        /// </summary>
        public Header Header
        {
            get { return this.header; }
            set { this.header = value; }
        }

        public string Exchange
        {
            get { return this.exchange; }
            set { this.exchange = value; }
        }

        public double DateTime
        {
            get { return this.dateTime; }
            set { this.dateTime = value; }
        }

        public int TranCode
        {
            get { return this.tranCode; }
            set { this.tranCode = value; }
        }

        public int TotalRecord
        {
            get { return this.totalRecord; }
            set { this.totalRecord = value; }
        }

        public int CurrentRecord
        {
            get { return this.currentRecord; }
            set { this.currentRecord = value; }
        }

        public short IsLastPacket
        {
            get { return this.isLastPacket; }
            set { this.isLastPacket = value; }
        }
        public int Scripcode
        {
            get { return this.scripcode; }
            set { this.scripcode = value; }
        }

        public int Open
        {
            get { return this.open; }
            set { this.open = value; }
        }
        public int High
        {
            get { return this.high; }
            set { this.high = value; }
        }

        public int Low
        {
            get { return this.low; }
            set { this.low = value; }
        }
        public int Close
        {
            get { return this.close; }
            set { this.close = value; }
        }

        public long Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }

        public int PercentageChanged
        {
            get { return this.percentageChanged; }
            set { this.percentageChanged = value; }
        }

        /// <summary>
        /// Gets or sets the daily chart details.
        /// </summary>
        /// <value>The daily chart details.</value>
        public List<DailyChart> DailyChart
        {
            get { return this.dailyCharts; }
            set { this.dailyCharts = value; }
        }

        /// <summary>
        /// Gets or sets the ca data.
        /// </summary>
        /// <value>The ca data.</value>
        public List<CADataBase> CAData
        {
            get { return this.cADatas; }
            set { this.cADatas = value; }
        }
        
        #endregion

       

        /// <summary>
        /// Initializes a new instance of the <see cref="Chart3012"/> class.
        /// </summary>
        public Chart3012()
        {
            // The lists and header are created here so the parsing methods can Add and fill them
            // directly; setting either list to null through its property makes serialization
            // throw.
            this.DailyChart = new List<DailyChart>();
            this.CAData = new List<CADataBase>();
            this.Header = new Header();
        }
        
        /// <summary>
        /// Serialize Reply Message Details to Byte array
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> lstStructData = new List<byte[]>();

                // Sixty bytes of fixed fields (56 + 4), 36 per daily bar and 25 per
                // corporate-action record on the last packet; e.g. CurrentRecord 3, IsLastPacket 1
                // and two CA entries give IntLength + HeaderLength + 60 + 108 + 50.
                Size = Constants.IntLength + Constants.HeaderLength + 56 + 4 + (CurrentRecord * 36)
                    + ((IsLastPacket == 1 ? CAData.Count : 0) * 25);
                byte[] byteData = new byte[Size];

                // The length goes first, so a reader can learn the message size from the first
                // four bytes.
                lstStructData.Add(BitConverter.GetBytes(Size));
                lstStructData.Add(Header.StructToByteArray());
                // The size formula counts exactly two bytes for the exchange code here.
                lstStructData.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                lstStructData.Add(BitConverter.GetBytes(DateTime));
                lstStructData.Add(BitConverter.GetBytes(this.TranCode));
                lstStructData.Add(BitConverter.GetBytes(TotalRecord));
                lstStructData.Add(BitConverter.GetBytes(CurrentRecord));
                // The corporate-action count is written even on non-final packets, where no CA
                // records follow it.
                lstStructData.Add(BitConverter.GetBytes(CAData.Count));
                lstStructData.Add(BitConverter.GetBytes(IsLastPacket));
                lstStructData.Add(BitConverter.GetBytes(Scripcode));
                lstStructData.Add(BitConverter.GetBytes(Open));
                lstStructData.Add(BitConverter.GetBytes(High));
                lstStructData.Add(BitConverter.GetBytes(Low));
                lstStructData.Add(BitConverter.GetBytes(Close));
                lstStructData.Add(BitConverter.GetBytes(Quantity));
                lstStructData.Add(BitConverter.GetBytes(PercentageChanged));

                

                 

                // DailyChart must hold at least CurrentRecord entries, or indexing throws
                // ArgumentOutOfRangeException, which is logged and rethrown.
                for (int i = 0; i < CurrentRecord; i++)
                    lstStructData.Add(this.DailyChart[i].StructToByteArray());

                if (IsLastPacket == 1)
                {
                    for (int i = 0; i < CAData.Count; i++)
                        lstStructData.Add(CAData[i].StructToByteArray());
                }

                // The pieces are copied back to back; if together they exceed Size, BlockCopy
                // throws ArgumentException, and if they fall short, the tail of the buffer stays
                // zero.
                int currnetPos = 0;
                foreach (byte[] data in lstStructData)
                {
                    Buffer.BlockCopy(data, 0, byteData, currnetPos, data.Length);
                    currnetPos += data.Length;
                }
                return byteData;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3012.StructToByteArray() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                // A bare throw keeps the original stack trace for the caller after logging.
                throw;
            }
        }

        /// <summary>
        /// Deserialize Byte array to Reply Message Details 
        /// </summary>
        /// <param name="byteData">Byte array</param>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int currnetPos = 0;
                //Message Length
                Size = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;

                //Get Header information
                this.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, currnetPos, Constants.HeaderLength));
                currnetPos += Constants.HeaderLength;

                // Two single-byte ASCII characters, mirroring the two-byte exchange field written
                // by StructToByteArray.
                Exchange = Encoding.ASCII.GetString(byteData, currnetPos, 2);
                currnetPos += 2;
                DateTime = BitConverter.ToDouble(byteData, currnetPos);
                currnetPos += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                TotalRecord = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                CurrentRecord = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                // The corporate-action count lives only in this local; it drives the CA loop below
                // and is not stored on the object.
                int _cACount = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                // A two-byte short, so the offset moves by ShortLength rather than IntLength.
                IsLastPacket = BitConverter.ToInt16(byteData, currnetPos);
                currnetPos += Constants.ShortLength;
                Scripcode = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                Open = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                High = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                Low = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                Close = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                Quantity = BitConverter.ToInt64(byteData, currnetPos);
                currnetPos += Constants.LongLength;
                PercentageChanged = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
               
                    // Each bar takes 36 bytes, five ints then two longs, which matches the 36 per
                    // record in the size formula; bars are appended to the existing list, so
                    // parsing into a used instance adds to earlier entries.
                    DailyChart _DC = null;
                    for (int index = 0; index < CurrentRecord; index++)
                    {
                        _DC = new DailyChart();
                        _DC.TradedDate = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;
                                                _DC.OpenPrice = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;
                        _DC.HighPrice = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;
                        _DC.LowPrice = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;
                        _DC.LastTradedPrice = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;
                        _DC.Quantity = BitConverter.ToInt64(byteData, currnetPos);
                        currnetPos += Constants.LongLength;
                        _DC.TradedValue = BitConverter.ToInt64(byteData, currnetPos);
                        currnetPos += Constants.LongLength;
                        DailyChart.Add(_DC);
                    }
                
                // read CA Data
                if (IsLastPacket == 1)
                {
                    CADataBase ca = null;
                    for (int _iCntr = 0; _iCntr < _cACount; _iCntr++)
                    {
                        ca = new CADataBase();
                        ca.CAType = Encoding.ASCII.GetString(byteData, currnetPos, 1);
                        currnetPos += 1;

                        ca.CADate = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;

                        ca.NewQuantity = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;

                        ca.OldQuantity = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;

                        ca.Premium = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;

                        ca.Factor = BitConverter.ToSingle(byteData, currnetPos);
                        currnetPos += Constants.FloatLength;
                        ca.CAVersion = BitConverter.ToInt32(byteData, currnetPos);
                        currnetPos += Constants.IntLength;

                        this.CAData.Add(ca);
                    }
                }
                
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3012.ByteToStruct() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
        }
		
		/// <summary>
        /// Serialize to String
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            StringBuilder sbResponse = new StringBuilder();
            try
            {
                // Header text comes first, and each field after it is followed by the pipe
                // separator.
                sbResponse.Append(Header.ToString()).Append(this.Exchange).Append(Constants.PipeSeperator)
                .Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator)
                .Append(TranCode).Append(Constants.PipeSeperator)
                .Append(TotalRecord).Append(Constants.PipeSeperator)
                .Append(CurrentRecord).Append(Constants.PipeSeperator)
                .Append(IsLastPacket).Append(Constants.PipeSeperator)
                   .Append(Scripcode).Append(Constants.PipeSeperator);

                // Only the four OHLC prices depend on the exchange; for example Exchange "RM"
                // sends Open through GetCurrencyPrice, while any other code uses GetPrice.
                switch (Exchange)
                {
                    case "RM":
                    case "RN":
                        sbResponse.Append(Utility.GetCurrencyPrice(Open)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetCurrencyPrice(High)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetCurrencyPrice(Low)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetCurrencyPrice(Close)).Append(Constants.PipeSeperator);
                        break;
                    default:
                        sbResponse.Append(Utility.GetPrice(Open)).Append(Constants.PipeSeperator)
                     .Append(Utility.GetPrice(High)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(Low)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(Close)).Append(Constants.PipeSeperator);
                        break;
                }

                // Quantity is appended raw, while PercentageChanged is formatted with GetPrice
                // like a price.
                sbResponse.Append(Quantity).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(PercentageChanged)).Append(Constants.PipeSeperator);
              

                // With zero bars a placeholder is printed, and corporate-action records are then
                // skipped even on the last packet.
                if (CurrentRecord == 0)
                    sbResponse.Append("No Data Found").Append(Constants.PipeSeperator);
                else
                {
                    for (int index = 0; index < CurrentRecord; index++)
                        sbResponse.Append(this.DailyChart[index].ToString(this.Exchange));
                    if (IsLastPacket == 1)
                    {
                        for (int index = 0; index < this.CAData.Count; index++)
                            sbResponse.Append(this.CAData[index].ToString()).Append(Constants.PipeSeperator);
                    }
                }
                // Eof
                sbResponse.Append(Constants.EndDelimiter);



            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3012.ToString() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
            return sbResponse.ToString();
        }

        /// <summary>
        /// Serialize string data to structure
        /// </summary>
        /// <param name="data">Raw data</param>
        /// <returns>struct_length</returns>
        public int SetValue(string data)
        {
            // Parsing starts at token 1, so token 0 is skipped; the next four tokens fill the
            // header.
            int index = 1;
            string[] tokens = new string[0];
            try
            {
                // The line is split on PipeSymbol; too few tokens throw IndexOutOfRangeException,
                // which is logged together with the raw data and rethrown.
                tokens = data.Split(Constants.PipeSymbol);
                this.Header.SessionID = tokens[index++];
                this.Header.TranCode = Utility.GetInt32(tokens[index++]);
                this.Header.RequestId = tokens[index++];
                this.Header.CompressionIndicator = tokens[index++];

                Exchange = tokens[index++];
                DateTime = Utility.GetDateTimeInt64(tokens[index++]);
                TranCode = Utility.GetInt32(tokens[index++]);
                TotalRecord = Utility.GetInt32(tokens[index++]);
                CurrentRecord = Utility.GetInt32(tokens[index++]);
                IsLastPacket = Utility.GetInt16(tokens[index++]);
                Scripcode = Utility.GetInt32(tokens[index++]);
                // Prices go through GetPriceInt32, while PercentageChanged below is parsed as a
                // plain int, unlike ToString, which formats it as a price.
                Open = Utility.GetPriceInt32(tokens[index++]);
                High = Utility.GetPriceInt32(tokens[index++]);
                Low = Utility.GetPriceInt32(tokens[index++]);
                Close = Utility.GetPriceInt32(tokens[index++]);
                Quantity = Utility.GetInt64(tokens[index++]);
                PercentageChanged = Utility.GetInt32(tokens[index++]);

                // Each bar uses seven consecutive tokens, in the same field order as the binary
                // layout.
                for (int _iCntr = 0; _iCntr < CurrentRecord; _iCntr++)
                {
                    DailyChart _DC = new DailyChart();
                    _DC.TradedDate = Utility.GetInt32(tokens[index++]);
                    _DC.OpenPrice = Utility.GetPriceInt32(tokens[index++]);
                    _DC.HighPrice = Utility.GetPriceInt32(tokens[index++]);
                    _DC.LowPrice  = Utility.GetPriceInt32(tokens[index++]);
                    _DC.LastTradedPrice = Utility.GetPriceInt32(tokens[index++]);
                    _DC.Quantity = Utility.GetInt64(tokens[index++]);
                    _DC.TradedValue = Utility.GetInt64(tokens[index++]);
                    DailyChart.Add(_DC);
                }

                // On the last packet one corporate-action record is built from six tokens, and its
                // CAVersion is not set from the text.
                if (IsLastPacket == 1)
                {
                    CADataBase ca = new CADataBase();
                    ca.CAType = tokens[index++];
                    ca.CADate = Utility.GetInt32(tokens[index++]);
                    ca.NewQuantity = Utility.GetInt32(tokens[index++]);
                    ca.OldQuantity = Utility.GetInt32(tokens[index++]);
                    ca.Premium = Utility.GetInt32(tokens[index++]);
                    ca.Factor = Utility.GetFloat(tokens[index++]);
                    this.CAData.Add(ca);
                }
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3012.SetValue() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, data));
                throw;
            }
            // The result is the number of split tokens, including any beyond those consumed, not a
            // byte length.
            return tokens.Length;
        }

    }
}
