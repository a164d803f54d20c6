/*
 * Holds one record of price, quantity and open-interest fields plus a Header, and converts it
 * between a pipe-separated text line, a flat byte array, and lookups by property name or numeric
 * index. SetValue reads the same field order that ToString writes from Exchange onward, and
 * ByteToStruct reads the layout StructToByteArray writes, each by walking a running position.
 * SetOI replaces OI and derives OIDiff and OIDiffPer from PrevOI, so PrevOI has to be loaded by
 * SetValue or ByteToStruct first. The conversion methods log any exception and rethrow it, while
 * the two lookup methods log it and return a fallback value instead.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
[Serializable]
    public partial class NF7208 : I7208, IStruct, IStructBase
    {
        /// <summary>
        /// The constructor creates this Header, so every conversion method can use it without a
        /// null check; SetValue fills its SessionID, TranCode, RequestId and CompressionIndicator
        /// from text indexes 1 to 4, and the binary form carries it as a block preceded by its own
        /// length.
        /// </summary>
        private Header mHeader;/// <summary>
        /// Header
        /// </summary>
        public Header Header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }
        /// <summary>
        /// In the binary form Exchange always takes two bytes: StructToByteArray passes it through
        /// Utility.ConvertCharFrom16to8bit with length 2, and ByteToStruct reads two ASCII bytes
        /// back.
        /// </summary>
        private string mExchange;
        /// <summary>
        /// Exchange
        /// </summary>
        public string Exchange
        {
            get { return mExchange; }
            set { mExchange = value; }
        }
        /// <summary>
        /// Timestamps are kept as doubles; text input goes through Utility.GetDateTimeInt64, text
        /// output through Utility.GetDateTime, and the binary form holds the eight raw bytes
        /// BitConverter gives for a double.
        /// </summary>
        private double mDateTime;/// <summary>
        /// DateTime
        /// </summary>
        public double DateTime
        {
            get { return mDateTime; }
            set { mDateTime = value; }
        }/// <summary>
        /// TranCode
        /// </summary>
        private int mTranCode;

        /// <summary>
        /// This TranCode is separate from Header.TranCode: SetValue reads this one from index 7 and
        /// the header's from index 2, and both are written in the binary form.
        /// </summary>
        public int TranCode
        {
            get { return mTranCode; }
            set { mTranCode = value; }
        }
        private int mScripCode;/// <summary>
        /// ScripCode
        /// </summary>
        public int ScripCode
        {
            get { return mScripCode; }
            set { mScripCode = value; }
        }
        /// <summary>
        /// SetValue parses BookType with Utility.GetInt16 even though the property and its binary
        /// slot are four-byte ints.
        /// </summary>
        private int mBookType;/// <summary>
        /// BookType
        /// </summary>
        public int BookType
        {
            get { return mBookType; }
            set { mBookType = value; }
        }
        private int mTradingStatus;/// <summary>
        /// TradingStatus
        /// </summary>
        public int TradingStatus
        {
            get { return mTradingStatus; }
            set { mTradingStatus = value; }
        }
        private int mVolumeTradedToday;/// <summary>
        /// VolumeTradedToday
        /// </summary>
        public int VolumeTradedToday
        {
            get { return mVolumeTradedToday; }
            set { mVolumeTradedToday = value; }
        }
        /// <summary>
        /// Prices are kept as ints: text input passes through Utility.GetPriceInt32 and text output
        /// through Utility.GetPrice, while the binary form holds the stored int unchanged.
        /// </summary>
        private int mLastTradePrice;/// <summary>
        /// LastTradePrice
        /// </summary>
        public int LastTradePrice
        {
            get { return mLastTradePrice; }
            set { mLastTradePrice = value; }
        }
        /// <summary>
        /// In the binary form this indicator is a single byte, written through
        /// Utility.ConvertCharFrom16to8bit with length 1 and read back as one ASCII byte.
        /// </summary>
        private string mNetChangeIndicator;/// <summary>
        /// NetChangeIndicator
        /// </summary>
        public string NetChangeIndicator
        {
            get { return mNetChangeIndicator; }
            set { mNetChangeIndicator = value; }
        }
        private int mPriceDifference;/// <summary>
        /// PriceDifference
        /// </summary>
        public int PriceDifference
        {
            get { return mPriceDifference; }
            set { mPriceDifference = value; }
        }
        private int mLastTradeQuantity;/// <summary>
        /// LastTradeQuantity
        /// </summary>
        public int LastTradeQuantity
        {
            get { return mLastTradeQuantity; }
            set { mLastTradeQuantity = value; }
        }
        private double mLastTradedTime;/// <summary>
        /// LastTradedTime
        /// </summary>
        public double LastTradedTime
        {
            get { return mLastTradedTime; }
            set { mLastTradedTime = value; }
        }
        private int mAverageTradePrice;/// <summary>
        /// AverageTradePrice
        /// </summary>
        public int AverageTradePrice
        {
            get { return mAverageTradePrice; }
            set { mAverageTradePrice = value; }
        }
        private int mTotBuyQty1;/// <summary>
        /// TotBuyQty1
        /// </summary>
        public int TotBuyQty1
        {
            get { return mTotBuyQty1; }
            set { mTotBuyQty1 = value; }
        }
        private int mBestBuyRate;/// <summary>
        /// BestBuyRate
        /// </summary>
        public int BestBuyRate
        {
            get { return mBestBuyRate; }
            set { mBestBuyRate = value; }
        }
        private int mTotSellQty1;/// <summary>
        /// TotSellQty1
        /// </summary>
        public int TotSellQty1
        {
            get { return mTotSellQty1; }
            set { mTotSellQty1 = value; }
        }
        private int mBestSellRate1;/// <summary>
        /// BestSellRate1
        /// </summary>
        public int BestSellRate1
        {
            get { return mBestSellRate1; }
            set { mBestSellRate1 = value; }
        }
        private int mClosePrice;/// <summary>
        /// ClosePrice
        /// </summary>
        public int ClosePrice
        {
            get { return mClosePrice; }
            set { mClosePrice = value; }
        }
        private int mOpenPrice;/// <summary>
        /// OpenPrice
        /// </summary>
        public int OpenPrice
        {
            get { return mOpenPrice; }
            set { mOpenPrice = value; }
        }
        private int mHighPrice;/// <summary>
        /// HighPrice
        /// </summary>
        public int HighPrice
        {
            get { return mHighPrice; }
            set { mHighPrice = value; }
        }
        private int mLowPrice;/// <summary>
        /// LowPrice
        /// </summary>
        public int LowPrice
        {
            get { return mLowPrice; }
            set { mLowPrice = value; }
        }
        private int mCoC1;/// <summary>
        /// CoC1
        /// </summary>
        public int CoC1
        {
            get { return mCoC1; }
            set { mCoC1 = value; }
        }
        private int mCoC2;/// <summary>
        /// CoC2
        /// </summary>
        public int CoC2
        {
            get { return mCoC2; }
            set { mCoC2 = value; }
        }
        private int mSpotPrice;/// <summary>
        /// SpotPrice
        /// </summary>
        public int SpotPrice
        {
            get { return mSpotPrice; }
            set { mSpotPrice = value; }
        }
        /// <summary>
        /// OITime is an int rather than a double timestamp, so its text form is read with
        /// Utility.GetTimeFromString and written with Utility.GetTimeFromInt.
        /// </summary>
        private int mOITime;/// <summary>
        /// OITime
        /// </summary>
        public int OITime
        {
            get { return mOITime; }
            set { mOITime = value; }
        }
        /// <summary>
        /// Besides the text and binary loads, SetOI overwrites OI, but only when both the new value
        /// and PrevOI are positive.
        /// </summary>
        private int mOI;/// <summary>
        /// OI
        /// </summary>
        public int OI
        {
            get { return mOI; }
            set { mOI = value; }
        }
        private int mOIHigh;/// <summary>
        /// OIHigh
        /// </summary>
        public int OIHigh
        {
            get { return mOIHigh; }
            set { mOIHigh = value; }
        }
        private int mOILow;/// <summary>
        /// OILow
        /// </summary>
        public int OILow
        {
            get { return mOILow; }
            set { mOILow = value; }
        }
        private double mPreviousLastTradedTime;/// <summary>
        /// PrevLastTradedTime
        /// </summary>
        public double PreviousLastTradedTime
        {
            get { return mPreviousLastTradedTime; }
            set { mPreviousLastTradedTime = value; }
        }
        private int mPreviousLastTradeQuantity;/// <summary>
        /// PreviousLastTradeQuantity
        /// </summary>
        public int PreviousLastTradeQuantity
        {
            get { return mPreviousLastTradeQuantity; }
            set { mPreviousLastTradeQuantity = value; }
        }
        /// <summary>
        /// SetOI divides by this value, so it only runs its update when PrevOI is greater than
        /// zero; with zero or a negative value OI, OIDiff and OIDiffPer stay as they are.
        /// </summary>
        private int mPrevOI;/// <summary>
        /// PrevOI
        /// </summary>
        public int PrevOI
        {
            get { return mPrevOI; }
            set { mPrevOI = value; }
        }
        private int mOIDiff;/// <summary>
        /// OIDiff
        /// </summary>
        public int OIDiff
        {
            get { return mOIDiff; }
            set { mOIDiff = value; }
        }
        /// <summary>
        /// Holds the percentage change SetOI computes, stored through Utility.GetPriceInt32 and
        /// turned back to text through Utility.GetPrice in ToString and for index 27.
        /// </summary>
        private int mOIDiffPer;/// <summary>
        /// OIDiffPer
        /// </summary>
        public int OIDiffPer
        {
            get { return mOIDiffPer; }
            set { mOIDiffPer = value; }
        }
        /// <summary>
        /// This quantity is a double: SetValue parses it with Utility.GetDouble, and ToString
        /// appends it with the default double formatting of the current culture.
        /// </summary>
        private double mTotalBuyQuantity;/// <summary>
        /// TotalBuyQuantity
        /// </summary>
        public double TotalBuyQuantity
        {
            get { return mTotalBuyQuantity; }
            set { mTotalBuyQuantity = value; }
        }
        private double mTotalSellQuantity;/// <summary>
        /// TotalSellQuantity
        /// </summary>
        public double TotalSellQuantity
        {
            get { return mTotalSellQuantity; }
            set { mTotalSellQuantity = value; }
        }
        private int mSettlementPrice;/// <summary>
        /// SettlementPrice
        /// </summary>
        public int SettlementPrice
        {
            get { return mSettlementPrice; }
            set { mSettlementPrice = value; }
        }
        private int mSpread;/// <summary>
        /// Spread
        /// </summary>
        public int Spread
        {
            get { return mSpread; }
            set { mSpread = value; }
        }

        private int mUERangeLower;/// <summary>
        /// UERangeLower
        /// </summary>
        public int UERangeLower
        {
            get { return mUERangeLower; }
            set { mUERangeLower = value; }
        }
        private int mUERangeHigher;/// <summary>
        /// UERangeHigher
        /// </summary>
        public int UERangeHigher
        {
            get { return mUERangeHigher; }
            set { mUERangeHigher = value; }
        }
        private bool mIslasttick;/// <summary>
        /// Islasttick
        /// </summary>
        public bool Islasttick
        {
            get { return mIslasttick; }
            set { mIslasttick = value; }
        }
        #region I7208 Members
        /// <summary>
        /// Byte length of the whole binary form: ByteToStruct sets it from the first int of its
        /// input, and StructToByteArray recomputes it, allocates that many bytes and writes it as
        /// the first field.
        /// </summary>
        private int Size = 0;/// <summary>
        /// Initializes a new instance of the <see cref="NF7208"/> class.
        /// </summary>
        public NF7208()
        {
            // Creating the Header here is what lets SetValue and ByteToStruct assign its members
            // directly.
            Header = new Header();
        }

        #endregion
        /// <summary>
        /// Builds one text line from the header text followed by each field and
        /// Constants.PipeSeperator, in the order SetValue reads indexes 5 to 40; each value goes
        /// through the Utility formatter paired with the parser SetValue uses at that index, and
        /// the line ends with Constants.EndDelimiter after the last separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                strBuilder.Length = 0;
                // No separator is added after Header.ToString() here, so whatever divides the
                // header text from Exchange has to come from the header's own output.
                strBuilder.Append(Header.ToString())
                    .Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator);
                strBuilder.Append(ScripCode).Append(Constants.PipeSeperator);
                strBuilder.Append(BookType).Append(Constants.PipeSeperator);
                strBuilder.Append(TradingStatus).Append(Constants.PipeSeperator);
                strBuilder.Append(VolumeTradedToday).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(LastTradePrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(NetChangeIndicator).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(PriceDifference)).Append(Constants.PipeSeperator);
                strBuilder.Append(LastTradeQuantity).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetDateTime(LastTradedTime)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(AverageTradePrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(TotBuyQty1).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(BestBuyRate)).Append(Constants.PipeSeperator);
                strBuilder.Append(TotSellQty1).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(BestSellRate1)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(ClosePrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(OpenPrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(HighPrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(LowPrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(CoC1)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(CoC2)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(SpotPrice)).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetTimeFromInt(OITime)).Append(Constants.PipeSeperator);
                strBuilder.Append(OI).Append(Constants.PipeSeperator);
                strBuilder.Append(OIHigh).Append(Constants.PipeSeperator);
                strBuilder.Append(OILow).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetDateTime(PreviousLastTradedTime)).Append(Constants.PipeSeperator);
                strBuilder.Append(PreviousLastTradeQuantity).Append(Constants.PipeSeperator);
                strBuilder.Append(PrevOI).Append(Constants.PipeSeperator);
                strBuilder.Append(OIDiff).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(OIDiffPer)).Append(Constants.PipeSeperator);
                strBuilder.Append(TotalBuyQuantity).Append(Constants.PipeSeperator);
                strBuilder.Append(TotalSellQuantity).Append(Constants.PipeSeperator);
                strBuilder.Append(Utility.GetPrice(SettlementPrice)).Append(Constants.PipeSeperator);
                // The terminator follows the separator after SettlementPrice, so it stands as its
                // own piece after index 40 when the line is split on the pipe symbol.
                strBuilder.Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace intact after
                // the message has been logged.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NF7208.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return strBuilder.ToString();
        }
        #region I7208 Members
        /// <summary>
        /// Fills the record from one pipe-separated line and returns how many pieces the split
        /// produced. Index 0 is skipped, 1 to 4 go to the Header, 5 to 7 to Exchange, DateTime and
        /// TranCode, and the rest sit at rescount plus an offset; SettlementPrice at 32 + 8 = 40 is
        /// the highest index used, so the line needs at least 41 pieces. A shorter line, or null
        /// data, throws after the earlier fields have already been assigned, and the exception is
        /// logged with the raw data and rethrown.
        /// </summary>
        public int SetValue(string data)
        {
            // Index of ScripCode, the first field after the fixed prefix; each later index is
            // written as an offset from it, for example LastTradePrice at 4 + 8 = 12 and OI at 22
            // + 8 = 30.
            int rescount = 8;
            string[] result = new string[0];
            try
            {
                // Split keeps empty pieces between consecutive separators, so an empty field still
                // holds its position and does not shift the indexes of the fields after it.
                result = data.Split(Constants.PipeSymbol);
                Header.SessionID = result[1];
                Header.TranCode = Utility.GetInt32(result[2]);
                Header.RequestId = result[3];
                Header.CompressionIndicator = result[4];
                Exchange = result[5];
                DateTime = Utility.GetDateTimeInt64(result[6]);
                TranCode = Utility.GetInt32(result[7]);
                ScripCode = Utility.GetInt32(result[rescount]);
                BookType = Utility.GetInt16(result[1 + rescount]);
                TradingStatus = Utility.GetInt16(result[2 + rescount]);
                VolumeTradedToday = Utility.GetInt32(result[3 + rescount]);
                LastTradePrice = Utility.GetPriceInt32(result[4 + rescount]);
                NetChangeIndicator = result[5 + rescount];
                PriceDifference = Utility.GetPriceInt32(result[6 + rescount]);
                LastTradeQuantity = Utility.GetInt32(result[7 + rescount]);
                LastTradedTime = Utility.GetDateTimeInt64(result[8 + rescount]);
                AverageTradePrice = Utility.GetPriceInt32(result[9 + rescount]);
                TotBuyQty1 = Utility.GetInt32(result[10 + rescount]);
                BestBuyRate = Utility.GetPriceInt32(result[11 + rescount]);
                TotSellQty1 = Utility.GetInt32(result[12 + rescount]);
                BestSellRate1 = Utility.GetPriceInt32(result[13 + rescount]);
                ClosePrice = Utility.GetPriceInt32(result[14 + rescount]);
                OpenPrice = Utility.GetPriceInt32(result[15 + rescount]);
                HighPrice = Utility.GetPriceInt32(result[16 + rescount]);
                LowPrice = Utility.GetPriceInt32(result[17 + rescount]);
                CoC1 = Utility.GetPriceInt32(result[18 + rescount]);
                CoC2 = Utility.GetPriceInt32(result[19 + rescount]);
                SpotPrice = Utility.GetPriceInt32(result[20 + rescount]);
                // OITime comes through the string time parser, the counterpart of the
                // GetTimeFromInt call ToString uses for the same field.
                OITime = Utility.GetTimeFromString(result[21 + rescount]);
                OI = Utility.GetInt32(result[22 + rescount]);
                OIHigh = Utility.GetInt32(result[23 + rescount]);
                OILow = Utility.GetInt32(result[24 + rescount]);
                PreviousLastTradedTime = Utility.GetDateTimeInt64(result[25 + rescount]);
                PreviousLastTradeQuantity = Utility.GetInt32(result[26 + rescount]);
                PrevOI = Utility.GetInt32(result[27 + rescount]);
                OIDiff = Utility.GetInt32(result[28 + rescount]);
                OIDiffPer = Utility.GetPriceInt32(result[29 + rescount]);
                TotalBuyQuantity = Utility.GetDouble(result[30 + rescount]);
                TotalSellQuantity = Utility.GetDouble(result[31 + rescount]);
                SettlementPrice = Utility.GetPriceInt32(result[32 + rescount]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NF7208.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));

                throw;
            }
            // The count covers every piece of the split, not only the 41 read above; a line with a
            // terminator piece after SettlementPrice returns at least 42.
            return result.Length;
        }
        /// <summary>
        /// Replaces OI with a new value and derives the change from PrevOI. Nothing changes when oi
        /// is null, empty or the literal "0", when it is not positive after Utility.GetInt32, or
        /// when PrevOI is not positive. Example: oi "1100" with PrevOI 1000 gives OIDiff 100 and a
        /// percentage of (1100 - 1000) / 1000 * 100 = 10, rounded to two places and passed as a
        /// string through Utility.GetPriceInt32 into OIDiffPer; any exception is logged with oi and
        /// rethrown.
        /// </summary>
        public void SetOI(string oi)
        {
            try
            {
                // Only the exact text "0" is stopped here; a value such as "00" passes this test
                // and is then stopped by the greater-than-zero check below.
                if (!string.IsNullOrEmpty(oi) && oi!="0")
                {
                    // Requiring PrevOI above zero keeps the percentage below from dividing by
                    // zero, and requiring a positive new value keeps a zero or negative reading
                    // from replacing OI.
                    if (Utility.GetInt32(oi) > 0 && PrevOI > 0)
                    {
                        OI = Utility.GetInt32(oi);

                        // The percentage is computed in decimal because int division would drop
                        // the fraction, 100 / 1000 giving 0 instead of 0.1; decimal.Parse follows
                        // the current culture and throws FormatException on text that is not a
                        // number.
                        OIDiffPer = Utility.GetPriceInt32(Math.Round((decimal.Parse(oi) - decimal.Parse(PrevOI.ToString())) / decimal.Parse(PrevOI.ToString()) * 100, 2).ToString());
                        // The difference is signed, so a fall in open interest gives negative
                        // results: oi 900 against PrevOI 1000 yields OIDiff -100 and a percentage
                        // of -10.
                        OIDiff = Utility.GetInt32(oi) - PrevOI;
                        // Each accepted update is logged with the scrip, the raw input and both
                        // derived values.
                        FeedStructuresLogger.Instance.LogInfo(string.Format("NF7208.SetOI() :- ScripCode : {0} | OI : {1} | PrevOI : {2} | OIDiffPer : {3} | OIDiff  : {4} ",ScripCode,oi, PrevOI, OIDiffPer, OIDiff));
                    }
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NF7208.SetOI() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, oi));
                throw;
            }
        }
        #endregion
        #region I7208 members
        /// <summary>
        /// Reads the binary form by moving the position iToken forward after each field, in the
        /// order StructToByteArray writes it: total size, header size, the header block, two ASCII
        /// bytes of Exchange, then the numeric fields, with NetChangeIndicator as one byte between
        /// LastTradePrice and PriceDifference. Numbers are decoded with BitConverter in the
        /// platform's byte order. An array shorter than this layout throws partway through, leaving
        /// the fields read so far updated, and the exception is logged and rethrown.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int iToken = 0;
                // The total length from the first four bytes is kept in Size.
                this.Size = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                int headerSize = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                // The header block is cut out at the current position and handed to
                // Header.ByteToStruct, and the position then moves by Constants.HeaderLength, so
                // the header in the input must be exactly that long for every later field to line
                // up.
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, iToken, Constants.HeaderLength));
                iToken = iToken + Constants.HeaderLength;
                // Encoding.ASCII turns any byte above 0x7F into a question mark, so Exchange only
                // survives the round trip when both characters are ASCII.
                Exchange = Encoding.ASCII.GetString(byteData, iToken, 2);
                iToken = iToken + 2;
                DateTime = BitConverter.ToDouble(byteData, iToken);
                iToken = iToken + Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                ScripCode = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                BookType = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                TradingStatus = BitConverter.ToInt16(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                VolumeTradedToday = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                LastTradePrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                // One byte is read here, so the position moves by 1 rather than by an int length,
                // matching the single byte StructToByteArray writes.
                NetChangeIndicator = Encoding.ASCII.GetString(byteData, iToken, 1);
                iToken = iToken + 1;
                PriceDifference = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                LastTradeQuantity = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                LastTradedTime = BitConverter.ToDouble(byteData, iToken);
                iToken = iToken + Constants.DoubleLength;
                AverageTradePrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                TotBuyQty1 = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                BestBuyRate = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                TotSellQty1 = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                BestSellRate1 = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                ClosePrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OpenPrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                HighPrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                LowPrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                CoC1 = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                CoC2 = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                SpotPrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OITime = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OI = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OIHigh = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OILow = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                PreviousLastTradedTime = BitConverter.ToDouble(byteData, iToken);
                iToken = iToken + Constants.DoubleLength;
                PreviousLastTradeQuantity = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                PrevOI = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OIDiff = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                OIDiffPer = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
                TotalBuyQuantity = BitConverter.ToDouble(byteData, iToken);
                iToken = iToken + Constants.DoubleLength;
                TotalSellQuantity = BitConverter.ToDouble(byteData, iToken);
                iToken = iToken + Constants.DoubleLength;
                SettlementPrice = BitConverter.ToInt32(byteData, iToken);
                iToken = iToken + Constants.IntLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NF7208.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        /// <summary>
        /// Builds the binary form by collecting each field's bytes in a list, in the order
        /// ByteToStruct reads them, and copying them back to back into one array of length Size.
        /// Size is the two leading ints plus the header bytes plus a fixed 159 + 12 bytes; any
        /// bytes the pieces do not reach keep the zero value a new array starts with, and pieces
        /// that together run past Size make Buffer.BlockCopy throw, which is logged and rethrown.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                // The header is serialized first so that its length is known both for the size
                // field written ahead of it and for the total in Size.
                byte[] hdrBytes = Header.StructToByteArray();
                int hdrSize = hdrBytes.Length;
                List<byte[]> lstBytes = new List<byte[]>();
                // With a header of H bytes the total is 2 * Constants.IntLength + H + 171, and the
                // same value is written as the first field of the array.
                Size = (Constants.IntLength + Constants.IntLength + hdrSize + 159 + 12);
                var res = new byte[Size];
                // Writing Size first is what gives ByteToStruct the total length in the first four
                // bytes, with the header length right after it.
                lstBytes.Add(BitConverter.GetBytes(Size));
                lstBytes.Add(BitConverter.GetBytes(hdrSize));
                lstBytes.Add(hdrBytes);
                // Exchange is converted to exactly two bytes here, matching the two ASCII bytes
                // ByteToStruct reads.
                lstBytes.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                lstBytes.Add(BitConverter.GetBytes(DateTime));
                lstBytes.Add(BitConverter.GetBytes(TranCode));
                // These locals reuse the property names, so this. is needed to reach the property
                // values while the local holds their bytes.
                var ScripCode = BitConverter.GetBytes(this.ScripCode);
                lstBytes.Add(ScripCode);
                var BookType = BitConverter.GetBytes(this.BookType);
                lstBytes.Add(BookType);
                var TradingStatus = BitConverter.GetBytes(this.TradingStatus);
                lstBytes.Add(TradingStatus);
                var VolumeTradedToday = BitConverter.GetBytes(this.VolumeTradedToday);
                lstBytes.Add(VolumeTradedToday);
                var LastTradePrice = BitConverter.GetBytes(this.LastTradePrice);
                lstBytes.Add(LastTradePrice);
                // NetChangeIndicator becomes a single byte, the one-byte slot between
                // LastTradePrice and PriceDifference in the layout.
                var NetChangeIndicator = Utility.ConvertCharFrom16to8bit(this.NetChangeIndicator, 1);
                lstBytes.Add(NetChangeIndicator);
                var PriceDifference = BitConverter.GetBytes(this.PriceDifference);
                lstBytes.Add(PriceDifference);
                var LastTradeQuantity = BitConverter.GetBytes(this.LastTradeQuantity);
                lstBytes.Add(LastTradeQuantity);
                var LastTradedTime = BitConverter.GetBytes(this.LastTradedTime);
                lstBytes.Add(LastTradedTime);
                var AverageTradePrice = BitConverter.GetBytes(this.AverageTradePrice);
                lstBytes.Add(AverageTradePrice);
                var TotBuyQty1 = BitConverter.GetBytes(this.TotBuyQty1);
                lstBytes.Add(TotBuyQty1);
                var BestBuyRate = BitConverter.GetBytes(this.BestBuyRate);
                lstBytes.Add(BestBuyRate);
                var TotSellQty1 = BitConverter.GetBytes(this.TotSellQty1);
                lstBytes.Add(TotSellQty1);
                var BestSellRate1 = BitConverter.GetBytes(this.BestSellRate1);
                lstBytes.Add(BestSellRate1);
                var ClosePrice = BitConverter.GetBytes(this.ClosePrice);
                lstBytes.Add(ClosePrice);
                var OpenPrice = BitConverter.GetBytes(this.OpenPrice);
                lstBytes.Add(OpenPrice);
                var HighPrice = BitConverter.GetBytes(this.HighPrice);
                lstBytes.Add(HighPrice);
                var LowPrice = BitConverter.GetBytes(this.LowPrice);
                lstBytes.Add(LowPrice);
                var CoC1 = BitConverter.GetBytes(this.CoC1);
                lstBytes.Add(CoC1);
                var CoC2 = BitConverter.GetBytes(this.CoC2);
                lstBytes.Add(CoC2);
                var SpotPrice = BitConverter.GetBytes(this.SpotPrice);
                lstBytes.Add(SpotPrice);
                var OITime = BitConverter.GetBytes(this.OITime);
                lstBytes.Add(OITime);
                var OI = BitConverter.GetBytes(this.OI);
                lstBytes.Add(OI);
                var OIHigh = BitConverter.GetBytes(this.OIHigh);
                lstBytes.Add(OIHigh);
                var OILow = BitConverter.GetBytes(this.OILow);
                lstBytes.Add(OILow);
                var PreviousLastTradedTime = BitConverter.GetBytes(this.PreviousLastTradedTime);
                lstBytes.Add(PreviousLastTradedTime);
                var PreviousLastTradeQuantity = BitConverter.GetBytes(this.PreviousLastTradeQuantity);
                lstBytes.Add(PreviousLastTradeQuantity);
                var PrevOI = BitConverter.GetBytes(this.PrevOI);
                lstBytes.Add(PrevOI);
                var OIDiff = BitConverter.GetBytes(this.OIDiff);
                lstBytes.Add(OIDiff);
                var OIDiffPer = BitConverter.GetBytes(this.OIDiffPer);
                lstBytes.Add(OIDiffPer);
                var TotalBuyQuantity = BitConverter.GetBytes(this.TotalBuyQuantity);
                lstBytes.Add(TotalBuyQuantity);
                var TotalSellQuantity = BitConverter.GetBytes(this.TotalSellQuantity);
                lstBytes.Add(TotalSellQuantity);
                var SettlementPrice = BitConverter.GetBytes(this.SettlementPrice);
                lstBytes.Add(SettlementPrice);
                // The delegate captures len, so each copy lands right after the previous one and
                // len ends as the number of bytes actually written.
                int len = 0;
                lstBytes.ForEach(delegate(byte[] arry)
                    {
                        Buffer.BlockCopy(arry, 0, res, len, arry.Length);
                        len += arry.Length;
                    });
                return res;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NF7208.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        /// <summary>
        /// Looks up a public property by its exact, case-sensitive name through reflection and
        /// returns its value boxed. For an unknown name GetProperty returns null, the GetValue call
        /// then throws NullReferenceException, and the exception is logged and swallowed, so the
        /// caller gets null instead of an exception.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            object obj = null;
            try
            {
                obj = typeof(NF7208).GetProperty(propertyName).GetValue(this, null);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7208.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            return obj;
        }

        /// <summary>
        /// Maps a numeric column index to a text value for this record; the result is always a
        /// string even though it is typed as object. Indexes not listed, and the listed ones with
        /// empty bodies (3, 7, 18 to 20, 28 to 33 and 35 to 37), return string.Empty. Some indexes
        /// share output: 4 and 5 both give the last trade price and close price joined by
        /// Constants.CommaSeperator, and 21 and 22 both give LastTradedTime. Exceptions are logged
        /// and swallowed, leaving string.Empty.
        /// </summary>
        public object GetPropertyValueNew(int propIdx)
        {
            string value = string.Empty;
            try
            {
                switch (propIdx)
                {
                    case 1:
                        value = Exchange;
                        break;

                    // Index 0 returns this fixed text whatever the record holds, unlike index 1,
                    // which returns the Exchange field.
                    case 0:
                        value = "NSEFO";
                        break;

                    case 2:
                        value = ScripCode.ToString();
                        break;

                    case 4:
                        value = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator + Utility.GetPrice(ClosePrice);
                        break;

                    // Index 34 joins two values into one string, the traded volume and the
                    // formatted average price separated by Constants.CommaSeperator.
                    case 34:
                        value = VolumeTradedToday + Constants.CommaSeperator + Utility.GetPrice(AverageTradePrice);
                        break;

                    case 23:
                        value = VolumeTradedToday.ToString();
                        break;

                    case 9:
                        value = Utility.GetPrice(LastTradePrice);
                        break;

                    case 5:
                        value = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator + Utility.GetPrice(ClosePrice);
                        break;

                    case 8:
                        value = LastTradeQuantity.ToString();
                        break;

                    case 21:
                    case 22:
                        value = Utility.GetDateTime(LastTradedTime);
                        break;

                    case 6:
                        value = Utility.GetPrice(AverageTradePrice);
                        break;

                    case 10:
                        value = TotBuyQty1.ToString();
                        break;

                    case 11:
                        value = Utility.GetPrice(BestBuyRate);
                        break;

                    case 13:
                        value = TotSellQty1.ToString();
                        break;

                    case 12:
                        value = Utility.GetPrice(BestSellRate1);
                        break;

                    case 17:
                        value = Utility.GetPrice(ClosePrice);
                        break;

                    case 14:
                        value = Utility.GetPrice(OpenPrice);
                        break;

                    case 15:
                        value = Utility.GetPrice(HighPrice);
                        break;

                    case 16:
                        value = Utility.GetPrice(LowPrice);
                        break;

                    case 26:
                        value = OIDiff.ToString();
                        break;

                    case 27:
                        value = Utility.GetPrice(OIDiffPer);
                        break;

                    case 39:
                        value = OI.ToString();
                        break;

                    // The two total quantities are doubles, so their text follows the default
                    // double formatting of the current culture rather than a Utility formatter.
                    case 24:
                        value = TotalBuyQuantity.ToString();
                        break;

                    case 25:
                        value = TotalSellQuantity.ToString();
                        break;

                    case 38:
                        value = Utility.GetPrice(SpotPrice);
                        break;

                    case 54:
                        value = Utility.GetPrice(SettlementPrice);
                        break;

                    case 3:
                        break;

                    case 7:
                        break;

                    case 18:
                        break;

                    case 19:
                        break;

                    case 20:
                        break;

                    case 28:
                        break;

                    case 29:
                        break;

                    case 30:
                        break;

                    case 31:
                        break;

                    case 32:
                        break;

                    case 33:
                        break;

                    case 35:
                        break;

                    case 36:
                        break;

                    case 37:
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NF7208.GetPropertyValueNew() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            return value;
        }
        #endregion
}
}
