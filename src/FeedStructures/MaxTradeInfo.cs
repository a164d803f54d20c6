/*
 * Decodes, encodes and renders a per-scrip trading-limits message whose binary form carries a
 * DynamicData block and a 20-byte PhysicalMandateFlag block after its own fields. ByteToStruct
 * walks the buffer once with a running offset and fills the nested DPR and PMF objects field by
 * field instead of calling their own decoders. StructToByteArray concatenates its own fields with
 * the outputs of the Header, DPR and PMF encoders. SetValue fills only the header and the leading
 * fields from pipe-delimited text, and ToString emits pipe text whose tail depends on the Exchange
 * code. The constructor must create Header, DPR and PMF before any decode, because all three are
 * written into directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeedStructures
{
    /// <summary>
    /// A scrip code and a flag, each a 10-byte ASCII field, 20 bytes in all; MaxTradeInfo reads
    /// this same layout inline.
    /// </summary>
    public class PhysicalMandateFlag : IStructBase
    {
        string _scripCode;
        string _phyMandateFlag;
        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        public string PhyMandateFlag
        {
            get { return _phyMandateFlag; }
            set { _phyMandateFlag = value; }
        }
        public int SetValue(string data)
        {
            throw new NotImplementedException();
        }
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int offset = 0;
                // Both fields keep any padding bytes; unlike the MaxTradeInfo limit fields, they
                // are not trimmed.
                ScripCode = System.Text.Encoding.ASCII.GetString(byteData, offset, 10);
                offset = offset + 10;

                PhyMandateFlag = System.Text.Encoding.ASCII.GetString(byteData, offset, 10);
                offset = offset + 10;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception inside ByteToStruct in PhysicalMandateFlag: " + ex.Message);
                throw;
            }
        }
        public byte[] StructToByteArray()
        {
            try
            {
                // 20 bytes holds the two 10-byte fields, so the buffer exactly fits the copies
                // below.
                byte[] data = new byte[20];
                List<byte[]> bytes = new List<byte[]>();

                bytes.Add(Utility.ConvertCharFrom16to8bit(ScripCode, 10));
                bytes.Add(Utility.ConvertCharFrom16to8bit(PhyMandateFlag, 10));

                int offset = 0;
                foreach (byte[] b in bytes)
                {
                    Buffer.BlockCopy(b, 0, data, offset, b.Length);
                    offset = offset + b.Length;
                }
                return data;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception inside StructToByteArray in MaxTradingInfo: " + ex.Message);
                throw;
            }
        }
    }

    /// <summary>
    /// The binary form follows the order of the private fields below, starting with a leading int
    /// size.
    /// </summary>
    [Serializable]
    public class MaxTradeInfo : IStruct
    {
        /// <summary>
        /// Read from the first 4 bytes and written back unchanged by StructToByteArray. Nothing
        /// recomputes it from the content, so an object built in code emits 0.
        /// </summary>
        int Size;
        public Header Header { get; set; }
        string _exchange;
        double _exchangeTime;
        int _tranCode;
        int _scripCode;
        string _max_Trading_Allowed;
        string _max_Mti_Allowed;
        long max_Big_trade_Percent;
        long market_Pading_Percent;
        DynamicData _dpr;
        PhysicalMandateFlag _pmf;

        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }
        public double ExchangeTime
        {
            get { return _exchangeTime; }
            set { _exchangeTime = value; }
        }
        public int TranCode
        {
            get { return _tranCode; }
            set { _tranCode = value; }
        }
        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public string Max_Trading_Allowed
        {
            get { return _max_Trading_Allowed; }
            set { _max_Trading_Allowed = value; }
        }

        public string Max_Mti_Allowed
        {
            get { return _max_Mti_Allowed; }
            set { _max_Mti_Allowed = value; }
        }

        public DynamicData DPR
        {
            get { return _dpr; }
            set { _dpr = value; }
        }
        public PhysicalMandateFlag PMF
        {
            get { return _pmf; }
            set { _pmf = value; }
        }
        public long Max_Big_trade_Percent
        {
            get
            {
                return max_Big_trade_Percent;
            }
            set
            {
                max_Big_trade_Percent = value;
            }
        }
        public long Market_Pading_Percent
        {
            get
            {
                return market_Pading_Percent;
            }
            set
            {
                market_Pading_Percent = value;
            }
        }
        public MaxTradeInfo()
        {
            Header = new Header();
            DPR = new DynamicData();
            PMF = new PhysicalMandateFlag();
        }
        /// <summary>
        /// After the leading size, the layout is: header, 2-byte exchange, 8-byte time, two ints,
        /// two 10-byte text fields, two 8-byte values, then the DynamicData block and the 20-byte
        /// PMF block. Any read past the end of the buffer throws; the exception is logged with its
        /// trace and rethrown.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int offset = 0;

                Size = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, offset, Constants.HeaderLength));
                offset = offset + Constants.HeaderLength;

                Exchange = System.Text.Encoding.ASCII.GetString(byteData, offset, 2);
                offset = offset + 2;

                ExchangeTime = BitConverter.ToDouble(byteData, offset);
                offset = offset + Constants.DoubleLength;

                TranCode = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                ScripCode = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                Max_Trading_Allowed = System.Text.Encoding.ASCII.GetString(byteData, offset, 10);
                offset = offset + 10;
                // Padding is trimmed, so ToString prints the bare text; StructToByteArray passes
                // the trimmed text with a width of 10.
                Max_Trading_Allowed = Max_Trading_Allowed.Trim();

                Max_Mti_Allowed = System.Text.Encoding.ASCII.GetString(byteData, offset, 10);
                offset = offset + 10;
                Max_Mti_Allowed = Max_Mti_Allowed.Trim();

                Max_Big_trade_Percent = BitConverter.ToInt64(byteData, offset);
                offset = offset + Constants.LongLength;

                Market_Pading_Percent = BitConverter.ToInt64(byteData, offset);
                offset = offset + Constants.LongLength;

                // An int-length slot ahead of the embedded DynamicData header is stepped over
                // without being stored.
                offset = offset + Constants.IntLength;
                DPR.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, offset, Constants.HeaderLength));
                offset = offset + Constants.HeaderLength;

                // The DynamicData fields follow its header as double, int, int, long, long, int,
                // which is 36 bytes. Together with the skipped slot, the DPR block spans
                // HeaderLength + 40 bytes before PMF starts.
                DPR.DPRTime = BitConverter.ToDouble(byteData, offset);
                offset = offset + Constants.DoubleLength;

                DPR.TranCode = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                DPR.ScripCode = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                DPR.Lower = BitConverter.ToInt64(byteData, offset);
                offset = offset + Constants.LongLength;

                DPR.Upper = BitConverter.ToInt64(byteData, offset);
                offset = offset + Constants.LongLength;

                DPR.Band = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                // The PMF block uses the same two 10-byte fields as
                // PhysicalMandateFlag.ByteToStruct, read here directly into PMF.
                PMF.ScripCode = System.Text.Encoding.ASCII.GetString(byteData, offset, 10);
                offset = offset + 10;

                PMF.PhyMandateFlag = System.Text.Encoding.ASCII.GetString(byteData, offset, 10);
                offset = offset + 10;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MaxTradeInfo.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        /// <summary>
        /// Concatenates the pieces in decode order into a buffer sized to their total length. Any
        /// exception is logged and rethrown.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                byte[] data;
                List<byte[]> bytes = new List<byte[]>();

                bytes.Add(BitConverter.GetBytes(Size));
                bytes.Add(Header.StructToByteArray());
                bytes.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                bytes.Add(BitConverter.GetBytes(ExchangeTime));
                bytes.Add(BitConverter.GetBytes(TranCode));
                bytes.Add(BitConverter.GetBytes(ScripCode));
                bytes.Add(Utility.ConvertCharFrom16to8bit(Max_Trading_Allowed, 10));
                bytes.Add(Utility.ConvertCharFrom16to8bit(Max_Mti_Allowed, 10));
                bytes.Add(BitConverter.GetBytes(Max_Big_trade_Percent));
                bytes.Add(BitConverter.GetBytes(Market_Pading_Percent));
                // The embedded blocks come from their own encoders, so the inline decode in
                // ByteToStruct must stay in step with whatever DynamicData.StructToByteArray
                // emits.
                bytes.Add(DPR.StructToByteArray());
                bytes.Add(PMF.StructToByteArray());
                data = new byte[bytes.Sum(b => b.Length)];

                int offset = 0;
                foreach (byte[] b in bytes)
                {
                    Buffer.BlockCopy(b, 0, data, offset, b.Length);
                    offset = offset + b.Length;
                }
                return data;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception in MaxTradeInfo.StructToByteArray: " + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Splits on PipeSymbol and reads tokens 1 through 8, skipping token 0: four header fields,
        /// then Exchange, time, TranCode and ScripCode. The limits, DPR and PMF are left as they
        /// were. Example: a line of nine tokens fills all eight fields and returns 9, while a line
        /// of eight tokens throws IndexOutOfRangeException at the last read. That exception is
        /// logged with the raw data and rethrown. A null line throws at Split and takes the same
        /// path.
        /// </summary>
        public int SetValue(string data)
        {
            string[] tokens = new string[0];
            try
            {
                var counter = 1;
                tokens = data.Split(Constants.PipeSymbol);

                Header.SessionID = tokens[counter++];
                Header.TranCode = Utility.GetInt32(tokens[counter++]);
                Header.RequestId = tokens[counter++];
                Header.CompressionIndicator = tokens[counter++];

                Exchange = tokens[counter++];
                ExchangeTime = Utility.GetDateTimeInt64(tokens[counter++]);

                TranCode = Utility.GetInt32(tokens[counter++]);
                ScripCode = Utility.GetInt32(tokens[counter++]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MaxTradeInfo.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // Returns the total token count, not the number of tokens consumed.
            return tokens.Length;
        }
        /// <summary>
        /// Header text, then eight pipe-terminated fields with the two 8-byte values shown through
        /// Utility.GetPrice, then the DPR bounds and the optional flag, then EndDelimiter.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder maxTradeInfo = new System.Text.StringBuilder();
            try
            {
                maxTradeInfo.Append(Header.ToString())
                            .Append(Exchange).Append(Constants.PipeSeperator)
                            .Append(Utility.GetDateTime(ExchangeTime)).Append(Constants.PipeSeperator)
                            .Append(TranCode).Append(Constants.PipeSeperator)
                            .Append(ScripCode).Append(Constants.PipeSeperator)
                            .Append(Max_Trading_Allowed).Append(Constants.PipeSeperator)
                            .Append(Max_Mti_Allowed).Append(Constants.PipeSeperator)
                            .Append(Utility.GetPrice(Max_Big_trade_Percent)).Append(Constants.PipeSeperator)
                            .Append(Utility.GetPrice(Market_Pading_Percent)).Append(Constants.PipeSeperator);

                // Exchange is matched exactly as decoded, without trimming. For RM and RN the
                // bounds go through GetCurrencyPrice and the PMF flag is left out. Any other code
                // uses GetPrice and appends the flag, so the two branches differ by one field.
                switch (Exchange)
                {
                    case "RM":
                    case "RN":
                        maxTradeInfo.Append(Utility.GetCurrencyPrice(DPR.Lower)).Append(Constants.PipeSeperator)
                                        .Append(Utility.GetCurrencyPrice(DPR.Upper)).Append(Constants.PipeSeperator);
                        break;
                    default:
                        maxTradeInfo.Append(Utility.GetPrice(DPR.Lower)).Append(Constants.PipeSeperator)
                                .Append(Utility.GetPrice(DPR.Upper)).Append(Constants.PipeSeperator)
                                .Append(PMF.PhyMandateFlag).Append(Constants.PipeSeperator);
                        break;
                }
                maxTradeInfo.Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MaxTradeInfo.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return maxTradeInfo.ToString();
        }


        #region IStruct Members
        public double DateTime
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion
    }
}
