/*
 * Holds one market-data record (prices, quantities, times, open-interest figures and a Header) and
 * converts it between a pipe-delimited string, a packed byte array and per-field lookups. ToString
 * writes the body fields in a fixed order, and SetValue reads them back in that same order after
 * four header fields. ByteToStruct and StructToByteArray share one binary layout: a size prefix, a
 * header length, the header bytes, then every body field at its BitConverter width.
 * GetPropertyValue fetches a property by name through reflection, while GetPropertyValueNew maps a
 * numeric field index to formatted text. The string and byte converters log and rethrow on
 * failure, while the two lookups log and return whatever value they hold.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// All state sits in private fields behind plain pass-through properties, so no property checks
    /// or changes its value, and the reflection lookup and the numbered lookup read exactly what
    /// the converters last stored.
    /// </summary>
    [Serializable]
    public class MX7208 : I7208, IStruct, IStructBase
    {
        #region Variables
        /// <summary>
        /// Record length in bytes: ByteToStruct sets it from the first four bytes of its input, and
        /// StructToByteArray overwrites it with 409 before writing it as the prefix.
        /// </summary>
        private int Size;
        /// <summary>
        /// Created in the constructor and filled in place by SetValue and ByteToStruct rather than
        /// replaced, so it is never null unless a caller assigns null through the property.
        /// </summary>
        private Header header;
        /// <summary>
        /// The exchange code is treated as exactly two characters: the byte layout reserves two
        /// bytes for it and GetPropertyValueNew case 0 compares it with two-letter codes.
        /// </summary>
        string exchange = String.Empty;
        /// <summary>
        /// Times are kept as doubles and only turned into text by Utility.GetDateTime in ToString
        /// and GetPropertyValueNew; the byte form carries the raw double.
        /// </summary>
        double dateTime = 0;
        int tranCode = 0;
        int segmentId = 0;
        int scripCode = 0;
        /// <summary>
        /// Exposed as LastUpdateTime.
        /// </summary>
        double LastUpdate = 0;
        double lastTradedTime = 0;
        long lastTradedPrice = 0;
        long lastTradedQuantity = 0;
        /// <summary>
        /// totalbuyQuantity and totalSellQuantity are doubles behind TotalBuyQuantity and
        /// TotalSellQuantity, separate from the longs totalbuyQnty and totalSellQnty behind
        /// TotBuyQty1 and TotSellQty1; the two pairs occupy different slots in every format.
        /// </summary>
        double totalbuyQuantity = 0;
        double totalSellQuantity = 0;
        /// <summary>
        /// Prices are held as longs and only passed through Utility.GetPrice when formatted, so the
        /// byte layout carries the integer value unchanged.
        /// </summary>
        long closePrice = 0;
        long openPrice = 0;
        long highPrice = 0;
        long lowPrice = 0;
        long volume = 0;
        long averagePrice = 0;
        long netChgPrevClose = 0;
        long openInterest = 0;
        /// <summary>
        /// dailyPriceRange and dailyPriceRange1 are the two halves of one range: the string form
        /// joins them with '-' into a single pipe field that SetValue splits back, while the byte
        /// form keeps them as two consecutive longs.
        /// </summary>
        long dailyPriceRange = 0;
        long dailyPriceRange1 = 0;
        long lifeTimeHigh = 0;
        long lifeTimeLow = 0;
        long spotPrice = 0;
        long bestBuyRate = 0;
        long totalbuyQnty = 0;
        long bestSellRate = 0;
        long totalSellQnty = 0;
        double previousLastTradedTime = 0;
        long previousLastTradedQuantity = 0;
        /// <summary>
        /// oiTime is the only time held as an int; it is formatted with GetTimeFromInt, parsed with
        /// GetTimeFromString, and takes 4 bytes instead of 8 in the byte layout.
        /// </summary>
        int oiTime = 0;
        long oiHigh = 0;
        long oiLow = 0;
        long oiPrevious = 0;
        long oiDifference = 0;
        long oiDifferencePercentage = 0;
        long settlementPrice = 0;
        #endregion

        #region Properties
        public Header Header
        {
            get { return header; }
            set { header = value; }
        }
        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }
        public double DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
        public int TranCode
        {
            get { return tranCode; }
            set { tranCode = value; }
        }
        public int SegmentId
        {
            get { return segmentId; }
            set { segmentId = value; }
        }
        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }
        public double LastUpdateTime
        {
            get { return LastUpdate; }
            set { LastUpdate = value; }
        }
        public double LastTradedTime
        {
            get { return lastTradedTime; }
            set { lastTradedTime = value; }
        }
        public long LastTradePrice
        {
            get { return lastTradedPrice; }
            set { lastTradedPrice = value; }
        }
        public long LastTradeQuantity
        {
            get { return lastTradedQuantity; }
            set { lastTradedQuantity = value; }
        }
        public double TotalBuyQuantity
        {
            get { return totalbuyQuantity; }
            set { totalbuyQuantity = value; }
        }
        public double TotalSellQuantity
        {
            get { return totalSellQuantity; }
            set { totalSellQuantity = value; }
        }
        public long ClosePrice
        {
            get { return closePrice; }
            set { closePrice = value; }
        }
        public long OpenPrice
        {
            get { return openPrice; }
            set { openPrice = value; }
        }
        public long HighPrice
        {
            get { return highPrice; }
            set { highPrice = value; }
        }
        public long LowPrice
        {
            get { return lowPrice; }
            set { lowPrice = value; }
        }
        public long Volume
        {
            get { return volume; }
            set { volume = value; }
        }
        public long AverageTradedPrice
        {
            get { return averagePrice; }
            set { averagePrice = value; }
        }
        public long NetChangeFromPrevClose
        {
            get { return netChgPrevClose; }
            set { netChgPrevClose = value; }
        }
        public long OpenInterest
        {
            get { return openInterest; }
            set { openInterest = value; }
        }
        public long DailyPriceRange
        {
            get { return dailyPriceRange; }
            set { dailyPriceRange = value; }
        }
        public long DailyPriceRange1
        {
            get { return dailyPriceRange1; }
            set { dailyPriceRange1 = value; }
        }
        public long LifetimeHigh
        {
            get { return lifeTimeHigh; }
            set { lifeTimeHigh = value; }
        }
        public long LifetimeLow
        {
            get { return lifeTimeLow; }
            set { lifeTimeLow = value; }
        }
        public long SpotPrice
        {
            get { return spotPrice; }
            set { spotPrice = value; }
        }
        public long BestBuyRate
        {
            get { return bestBuyRate; }
            set { bestBuyRate = value; }
        }
        public long TotBuyQty1
        {
            get { return totalbuyQnty; }
            set { totalbuyQnty = value; }
        }
        public long BestSellRate1
        {
            get { return bestSellRate; }
            set { bestSellRate = value; }
        }
        public long TotSellQty1
        {
            get { return totalSellQnty; }
            set { totalSellQnty = value; }
        }
        public double PreviousLastTradedTime
        {
            get { return previousLastTradedTime; }
            set { previousLastTradedTime = value; }
        }
        public long PreviousLastTradeQuantity
        {
            get { return previousLastTradedQuantity; }
            set { previousLastTradedQuantity = value; }
        }
        public int OITime
        {
            get { return oiTime; }
            set { oiTime = value; }
        }
        public long OIHigh
        {
            get { return oiHigh; }
            set { oiHigh = value; }
        }
        public long OILow
        {
            get { return oiLow; }
            set { oiLow = value; }
        }
        public long OIPrevious
        {
            get { return oiPrevious; }
            set { oiPrevious = value; }
        }
        public long OIDifference
        {
            get { return oiDifference; }
            set { oiDifference = value; }
        }
        public long OIDiffPercentage
        {
            get { return oiDifferencePercentage; }
            set { oiDifferencePercentage = value; }
        }
        public long SettlementPrice
        {
            get { return settlementPrice; }
            set { settlementPrice = value; }
        }
        #endregion

        /// <summary>
        /// The Header is allocated up front because ToString, SetValue, ByteToStruct and
        /// StructToByteArray all dereference it without a null check.
        /// </summary>
        public MX7208()
        {
            Header = new Header();
        }

        /// <summary>
        /// Builds the text form from the header's own text and then each body field followed by a
        /// pipe. The daily range pair is the one exception, joined by '-' inside a single field,
        /// and Constants.EndDelimiter comes after the last pipe. Prices go through GetPrice, times
        /// through GetDateTime or GetTimeFromInt, and quantities are appended as plain numbers.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder strVal = new StringBuilder();
            try
            {
                // The order of this chain from Exchange onward must match SetValue's index
                // sequence; moving or inserting a field in only one of them shifts every later
                // value by one slot.
                strVal.Append(Header.ToString()).Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator)
                    .Append(SegmentId).Append(Constants.PipeSeperator)
                    .Append(ScripCode).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(LastUpdateTime)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(LastTradedTime)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LastTradePrice)).Append(Constants.PipeSeperator)
                    .Append(LastTradeQuantity).Append(Constants.PipeSeperator)
                    .Append(TotalBuyQuantity).Append(Constants.PipeSeperator)
                    .Append(TotalSellQuantity).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(ClosePrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OpenPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(HighPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LowPrice)).Append(Constants.PipeSeperator)
                    .Append(Volume).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(AverageTradedPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(NetChangeFromPrevClose)).Append(Constants.PipeSeperator)
                    .Append(OpenInterest).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(DailyPriceRange)).Append('-')
                    .Append(Utility.GetPrice(DailyPriceRange1)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LifetimeHigh)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LifetimeLow)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(SpotPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(BestBuyRate)).Append(Constants.PipeSeperator)
                    .Append(TotBuyQty1).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(BestSellRate1)).Append(Constants.PipeSeperator)
                    .Append(TotSellQty1).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(PreviousLastTradedTime)).Append(Constants.PipeSeperator)
                    .Append(PreviousLastTradeQuantity).Append(Constants.PipeSeperator)
                    .Append(Utility.GetTimeFromInt(OITime)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OIHigh)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OILow)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OIPrevious)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OIDifference)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OIDiffPercentage)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(SettlementPrice)).Append(Constants.PipeSeperator)
                    .Append(Constants.EndDelimiter);

            }
            catch (Exception ex)
            {
                // Any exception from Header.ToString or the Utility formatters is logged here and
                // then rethrown, so callers still see the failure.
                FeedStructuresLogger.Instance.LogException("Exception in MX7208.ToString() Msg : " + ex.Message + " Trace : " + ex.StackTrace);
                throw ex;
            }

            return strVal.ToString();
        }

        /// <summary>
        /// Parses a pipe-separated line into this record and returns the number of pieces the line
        /// split into, not the number consumed. Because idx starts at 1, piece 0 is skipped. Pieces
        /// 1 to 4 fill the Header and pieces 5 to 40 fill the 36 body fields, so a line needs at
        /// least 41 pieces; extra trailing pieces are ignored.
        /// </summary>
        public int SetValue(string data)
        {
            int idx = 1;
            string[] strArray = new string[0];
            try
            {
                // String.Split without options keeps empty pieces, so a blank field between two
                // pipes still holds its slot and is handed to the Utility parser as an empty
                // string.
                strArray = data.Split(Constants.PipeSymbol);

                // The existing Header is updated member by member; if parsing fails later, these
                // and any body fields already assigned keep their new values.
                Header.SessionID = strArray[idx++];
                Header.TranCode = Utility.GetInt32(strArray[idx++]);
                Header.RequestId = strArray[idx++];
                Header.CompressionIndicator = strArray[idx++];

                Exchange = strArray[idx++];
                DateTime = Utility.GetDateTimeInt64(strArray[idx++]);
                TranCode = Utility.GetInt32(strArray[idx++]);
                SegmentId = Utility.GetInt32(strArray[idx++]);
                ScripCode = Utility.GetInt32(strArray[idx++]);
                LastUpdateTime = Utility.GetDateTimeInt64(strArray[idx++]);
                LastTradedTime = Utility.GetDateTimeInt64(strArray[idx++]);
                LastTradePrice = Utility.GetPriceInt64(strArray[idx++]);
                LastTradeQuantity = Utility.GetInt64(strArray[idx++]);
                TotalBuyQuantity = Utility.GetDouble(strArray[idx++]);
                TotalSellQuantity = Utility.GetDouble(strArray[idx++]);
                ClosePrice = Utility.GetPriceInt64(strArray[idx++]);
                OpenPrice = Utility.GetPriceInt64(strArray[idx++]);
                HighPrice = Utility.GetPriceInt64(strArray[idx++]);
                LowPrice = Utility.GetPriceInt64(strArray[idx++]);
                Volume = Utility.GetInt64(strArray[idx++]);
                AverageTradedPrice = Utility.GetPriceInt64(strArray[idx++]);
                NetChangeFromPrevClose = Utility.GetPriceInt64(strArray[idx++]);
                OpenInterest = Utility.GetInt64(strArray[idx++]);

                // The daily range arrives as one field such as "12-15", giving dpr = {"12","15"};
                // the first part goes to DailyPriceRange and the second to DailyPriceRange1. A
                // field with no '-' leaves dpr with one element, so dpr[1] throws and parsing
                // stops here.
                string[] dpr = strArray[idx++].Split('-');
                DailyPriceRange = Utility.GetPriceInt64(dpr[0]);
                DailyPriceRange1 = Utility.GetPriceInt64(dpr[1]);

                LifetimeHigh = Utility.GetPriceInt64(strArray[idx++]);
                LifetimeLow = Utility.GetPriceInt64(strArray[idx++]);
                SpotPrice = Utility.GetPriceInt64(strArray[idx++]);
                BestBuyRate = Utility.GetPriceInt64(strArray[idx++]);
                TotBuyQty1 = Utility.GetInt64(strArray[idx++]);
                BestSellRate1 = Utility.GetPriceInt64(strArray[idx++]);
                TotSellQty1 = Utility.GetInt64(strArray[idx++]);
                PreviousLastTradedTime = Utility.GetDateTimeInt64(strArray[idx++]);
                PreviousLastTradeQuantity = Utility.GetInt64(strArray[idx++]);
                // OITime is parsed with GetTimeFromString, the counterpart of the GetTimeFromInt
                // used in ToString.
                OITime = Utility.GetTimeFromString(strArray[idx++]);
                OIHigh = Utility.GetPriceInt64(strArray[idx++]);
                OILow = Utility.GetPriceInt64(strArray[idx++]);
                OIPrevious = Utility.GetPriceInt64(strArray[idx++]);
                OIDifference = Utility.GetPriceInt64(strArray[idx++]);
                OIDiffPercentage = Utility.GetPriceInt64(strArray[idx++]);
                SettlementPrice = Utility.GetPriceInt64(strArray[idx++]);
            }
            catch (Exception ex)
            {
                // A line with fewer than 41 pieces lands here with an index error, and a null data
                // with a null-reference error; the raw input is logged before rethrowing.
                FeedStructuresLogger.Instance.LogException("Exception in MX7208.SetValue() Msg : " + ex.Message + " Trace : " + ex.StackTrace + " Data: " + data );
                throw ex;
            }
            // This count includes the skipped piece 0 and any trailing pieces, so a line of 42
            // pieces returns 42 even though only pieces 1 to 40 are read.
            return strArray.Length;
        }

        /// <summary>
        /// Decodes the layout StructToByteArray writes: a 4-byte size, a 4-byte header length, that
        /// many header bytes, then the body fields in the same order. Each offset advances by the
        /// Constants length for its type, so those constants must equal the BitConverter widths the
        /// writer uses. BitConverter reads in the machine's byte order, so writer and reader must
        /// share it. The size read into Size does not bound the reads; an array too short for any
        /// field makes BitConverter throw.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int idx = 0;
                Size = BitConverter.ToInt32(byteData, idx);
                idx += Constants.IntLength;
                // The header length taken from the data decides where the body starts, so a wrong
                // value misplaces every later field.
                int headerLength = BitConverter.ToInt32(byteData, idx);
                idx += Constants.IntLength;
                // Utility.GetByteArrayFromStructure cuts out the header bytes, and the Header
                // decodes them itself.
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, idx, headerLength));
                idx += headerLength;
                // Exactly two bytes are decoded as ASCII for the exchange code, matching the width
                // of 2 passed when writing.
                Exchange = Encoding.ASCII.GetString(byteData, idx, 2);
                idx += 2;
                // From here some values go straight to fields and others through properties; this
                // makes no difference, because the properties only pass values through.
                dateTime = BitConverter.ToDouble(byteData, idx);
                idx += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, idx);
                idx += Constants.IntLength;
                segmentId = BitConverter.ToInt32(byteData, idx);
                idx += Constants.IntLength;
                scripCode = BitConverter.ToInt32(byteData, idx);
                idx += Constants.IntLength;
                LastUpdateTime = BitConverter.ToDouble(byteData, idx);
                idx += Constants.DoubleLength;
                lastTradedTime = BitConverter.ToDouble(byteData, idx);
                idx += Constants.DoubleLength;
                lastTradedPrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                lastTradedQuantity = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                totalbuyQuantity = BitConverter.ToDouble(byteData, idx);
                idx += Constants.DoubleLength;
                totalSellQuantity = BitConverter.ToDouble(byteData, idx);
                idx += Constants.DoubleLength;
                closePrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                openPrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                highPrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                lowPrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                volume = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                averagePrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                netChgPrevClose = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                openInterest = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                dailyPriceRange = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                dailyPriceRange1 = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                lifeTimeHigh = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                lifeTimeLow = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                spotPrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                bestBuyRate = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                totalbuyQnty = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                bestSellRate = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                totalSellQnty = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                previousLastTradedTime = BitConverter.ToDouble(byteData, idx);
                idx += Constants.DoubleLength;
                previousLastTradedQuantity = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                // oiTime is the one 4-byte field in the later part of the layout, so the offset
                // advances by IntLength here and not by LongLength.
                oiTime = BitConverter.ToInt32(byteData, idx);
                idx += Constants.IntLength;
                oiHigh = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                oiLow = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                oiPrevious = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                oiDifference = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                oiDifferencePercentage = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
                settlementPrice = BitConverter.ToInt64(byteData, idx);
                idx += Constants.LongLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception in MX7208.ByteToStruct() Msg : " + ex.Message + " Trace : " + ex.StackTrace);
                // The bare throw rethrows the logged exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Serializes the record into a 409-byte array. The header is serialized first because its
        /// length is needed for the prefix. The pieces are collected in a list and then copied end
        /// to end into the buffer.
        /// </summary>
        public byte[] StructToByteArray()
        {
            byte[] byteVal;
            try
            {
                byte[] exceptionColumnBytes = Header.StructToByteArray();
                int headerLength = exceptionColumnBytes.Length;

                List<byte[]> bytes = new List<byte[]>();
                // Size stays 409 whatever the header length. After the 8-byte prefix, the body
                // takes 274 bytes at BitConverter widths (2 for Exchange, four 4-byte ints and
                // thirty-two 8-byte values), assuming the exchange conversion yields its 2 bytes.
                // The header may therefore be at most 127 bytes. A 40-byte header uses 8 + 40 +
                // 274 = 322 bytes and leaves 87 trailing zero bytes, while a 128-byte header makes
                // the copy loop throw.
                Size = 409;
                byte[] data = new byte[Size];

                // Add Default Header 
                bytes.Add(BitConverter.GetBytes(Size));
                // ByteToStruct reads this header length to find where the body begins.
                bytes.Add(BitConverter.GetBytes(headerLength));
                bytes.Add(exceptionColumnBytes);

                // Add Complete Strcuture
                bytes.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                // The order of these adds is the byte layout. It must stay in step with the reads
                // in ByteToStruct, including dateTime as a double and oiTime as a 4-byte int.
                bytes.Add(BitConverter.GetBytes(dateTime));
                bytes.Add(BitConverter.GetBytes(TranCode));
                bytes.Add(BitConverter.GetBytes(segmentId));
                bytes.Add(BitConverter.GetBytes(scripCode));
                bytes.Add(BitConverter.GetBytes(LastUpdateTime));
                bytes.Add(BitConverter.GetBytes(lastTradedTime));
                bytes.Add(BitConverter.GetBytes(lastTradedPrice));
                bytes.Add(BitConverter.GetBytes(lastTradedQuantity));
                bytes.Add(BitConverter.GetBytes(totalbuyQuantity));
                bytes.Add(BitConverter.GetBytes(totalSellQuantity));
                bytes.Add(BitConverter.GetBytes(closePrice));
                bytes.Add(BitConverter.GetBytes(openPrice));
                bytes.Add(BitConverter.GetBytes(highPrice));
                bytes.Add(BitConverter.GetBytes(lowPrice));
                bytes.Add(BitConverter.GetBytes(volume));
                bytes.Add(BitConverter.GetBytes(averagePrice));
                bytes.Add(BitConverter.GetBytes(netChgPrevClose));
                bytes.Add(BitConverter.GetBytes(openInterest));
                bytes.Add(BitConverter.GetBytes(dailyPriceRange));
                bytes.Add(BitConverter.GetBytes(dailyPriceRange1));
                bytes.Add(BitConverter.GetBytes(lifeTimeHigh));
                bytes.Add(BitConverter.GetBytes(lifeTimeLow));
                bytes.Add(BitConverter.GetBytes(spotPrice));
                bytes.Add(BitConverter.GetBytes(bestBuyRate));
                bytes.Add(BitConverter.GetBytes(totalbuyQnty));
                bytes.Add(BitConverter.GetBytes(bestSellRate));
                bytes.Add(BitConverter.GetBytes(totalSellQnty));
                bytes.Add(BitConverter.GetBytes(previousLastTradedTime));
                bytes.Add(BitConverter.GetBytes(previousLastTradedQuantity));
                bytes.Add(BitConverter.GetBytes(oiTime));
                bytes.Add(BitConverter.GetBytes(oiHigh));
                bytes.Add(BitConverter.GetBytes(oiLow));
                bytes.Add(BitConverter.GetBytes(oiPrevious));
                bytes.Add(BitConverter.GetBytes(oiDifference));
                bytes.Add(BitConverter.GetBytes(oiDifferencePercentage));
                bytes.Add(BitConverter.GetBytes(settlementPrice));

                // id is the running write offset. Buffer.BlockCopy throws ArgumentException once
                // the pieces run past the 409-byte buffer, and bytes after the last piece stay
                // zero.
                int id = 0;
                foreach (byte[] byteVal1 in bytes)
                {
                    Buffer.BlockCopy(byteVal1, 0, data, id, byteVal1.Length);
                    id += byteVal1.Length;
                }
                byteVal = data;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception in MX7208.StructToByteArray() Msg : " + ex.Message + " Trace : " + ex.StackTrace);
                throw;
            }
            return byteVal;
        }
        /// <summary>
        /// Looks up a public instance property of MX7208 by its exact, case-sensitive name, such as
        /// "ScripCode", and returns its raw value boxed. For an unknown name GetProperty returns
        /// null, the GetValue call then throws, and the method logs the error and returns null
        /// instead of throwing.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            object objval = null;
            try
            {
                objval = typeof(MX7208).GetProperty(propertyName).GetValue(this, null);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception in NC7208.ByteToStruct() Msg : " + ex.Message + " Trace : " + ex.StackTrace);
            }
            return objval;
        }

        /// <summary>
        /// Maps a numeric field index to display text. Indices 0, 1 and 2 are literal cases and the
        /// rest are FieldIndex values; since C# rejects duplicate case labels, none of those
        /// FieldIndex values can be 0, 1 or 2. An index with no case, such as one for SpotPrice or
        /// OIHigh, returns Constants.SingleSpace. An exception is logged and the value held at that
        /// moment is returned.
        /// </summary>
        public string GetPropertyValueNew(int propIdx)
        {
            string strVal = Constants.SingleSpace;

            try
            {
                switch (propIdx)
                {
                    // Index 1 returns the stored two-letter code as is.
                    case 1:
                        strVal = Exchange;
                        break;
                    // Index 0 turns the two recognised codes into longer names; any other code, an
                    // empty one included, leaves strVal at the single-space default.
                    case 0:
                        if (Exchange == "MX")
                            strVal = "MCX";
                        if (Exchange == "NX")
                            strVal = "NCDEX";
                        break;
                    // ScripCode uses the default ToString, so it is the plain integer with no
                    // formatting.
                    case 2:
                        strVal = ScripCode.ToString();
                        break;
                    case (int)FieldIndex.LastUpdateTime:
                        strVal = Utility.GetDateTime(LastUpdateTime);
                        break;
                    // Both LastTradedTime and RecentLastTradedTime return the same stored time,
                    // formatted by GetDateTime.
                    case (int)FieldIndex.LastTradedTime:
                    case (int)FieldIndex.RecentLastTradedTime:
                        strVal = Utility.GetDateTime(LastTradedTime);
                        break;
                    // LastTradePrice and LastRate both return two values in one string, the last
                    // traded price and then the close price, joined by Constants.CommaSeperator,
                    // so callers must split the result.
                    case (int)FieldIndex.LastTradePrice:
                        strVal = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator + Utility.GetPrice(ClosePrice);
                        break;
                    case (int)FieldIndex.LastRate:
                        strVal = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator + Utility.GetPrice(ClosePrice);
                        break;
                    // Volume returns the volume followed by the separator and the average traded
                    // price, while TotalTradedQuantity below returns the volume alone.
                    case (int)FieldIndex.Volume:
                        strVal = Volume + Constants.CommaSeperator + Utility.GetPrice(AverageTradedPrice);
                        break;
                    case (int)FieldIndex.TotalTradedQuantity:
                        strVal = Volume.ToString();
                        break;
                    case (int)FieldIndex.RecentTradedPrice:
                        strVal = Utility.GetPrice(LastTradePrice);
                        break;
                    case (int)FieldIndex.RecentTradedQty:
                        strVal = LastTradeQuantity.ToString();
                        break;
                    // The buy and sell totals are doubles, so their text is the default double
                    // formatting rather than GetPrice.
                    case (int)FieldIndex.TotalBuyQuantity:
                        strVal = TotalBuyQuantity.ToString();
                        break;
                    case (int)FieldIndex.TotalSellQuantity:
                        strVal = TotalSellQuantity.ToString();
                        break;
                    case (int)FieldIndex.ClosePrice:
                        strVal = Utility.GetPrice(ClosePrice);
                        break;
                    case (int)FieldIndex.OpenPrice:
                        strVal = Utility.GetPrice(OpenPrice);
                        break;
                    case (int)FieldIndex.HighPrice:
                        strVal = Utility.GetPrice(HighPrice);
                        break;
                    case (int)FieldIndex.LowPrice:
                        strVal = Utility.GetPrice(LowPrice);
                        break;
                    case (int)FieldIndex.AverageTradePrice:
                        strVal = Utility.GetPrice(AverageTradedPrice);
                        break;
                    // The two halves of the daily range are served separately here, unlike the
                    // single '-'-joined field of the string form.
                    case (int)FieldIndex.DailyPriceRangePrice:
                        strVal = Utility.GetPrice(DailyPriceRange);
                        break;
                    case (int)FieldIndex.DailyPriceRangePrice1:
                        strVal = Utility.GetPrice(DailyPriceRange1);
                        break;
                    case (int)FieldIndex.LifetimeHigh:
                        strVal = Utility.GetPrice(LifetimeHigh);
                        break;
                    case (int)FieldIndex.LifetimeLow:
                        strVal = Utility.GetPrice(LifetimeLow);
                        break;
                    case (int)FieldIndex.BestBuyRate:
                        strVal = Utility.GetPrice(BestBuyRate);
                        break;
                    case (int)FieldIndex.TotBuyQty1:
                        strVal = TotBuyQty1.ToString();
                        break;
                    case (int)FieldIndex.BestSellRate1:
                        strVal = Utility.GetPrice(BestSellRate1);
                        break;
                    case (int)FieldIndex.TotSellQty1:
                        strVal = TotSellQty1.ToString();
                        break;
                    // The open-interest difference and its percentage are both formatted through
                    // GetPrice.
                    case (int)FieldIndex.OIDifference:
                        strVal = Utility.GetPrice(OIDifference);
                        break;
                    case (int)FieldIndex.OIDiffPercentage:
                        strVal = Utility.GetPrice(OIDiffPercentage);
                        break;
                    // TotalOpenInterest formats OpenInterest through GetPrice, whereas ToString
                    // appends it as a plain number.
                    case (int)FieldIndex.TotalOpenInterest:
                        strVal = Utility.GetPrice(OpenInterest);
                        break;
                    case (int)FieldIndex.SettlementPrice:
                        strVal = Utility.GetPrice(SettlementPrice);
                        break;

                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so callers always get a string back.
                FeedStructuresLogger.Instance.LogException("Exception in MX7208.GetPropertyValueNew() Msg : " + ex.Message + " Trace : " + ex.StackTrace);
            }
            return strVal;
        }
    }
}
