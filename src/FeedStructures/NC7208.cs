/*
 * Holds one record made of a Header plus 31 price, quantity, time and status fields, and converts
 * it between pipe-separated text, a length-prefixed byte array and display strings chosen by
 * index. SetValue fills the fields from the tokens of a pipe-split string, and ToString writes
 * them back in that same order. StructToByteArray writes a binary layout of total size, header
 * length, header bytes, then the fields, and ByteToStruct reads it back, so both must keep
 * identical field order and byte widths. The Header, created in the constructor, is filled and
 * emitted by its own methods at the start of each form. The four conversion methods log any
 * exception through FeedStructuresLogger and rethrow it, while GetPropertyValueNew logs and
 * returns its default text instead.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using System.Data;

namespace FeedStructures
{
    /// <summary>
    /// Marked for .NET runtime serialization, which covers every instance field, the private Size
    /// included.
    /// </summary>
    [Serializable]
    public class NC7208 : I7208, IStruct, IStructBase
    {
        #region Implementation of IStruct

        /// <summary>
        /// Created by the constructor; SetValue, ToString, StructToByteArray and ByteToStruct all
        /// call into it, so replacing it through the setter with null makes each of them throw.
        /// </summary>
        private Header header;

        public Header Header
        {
            get
            {
                return header;
            }

            set
            {
                header = value;
            }
        }

        /// <summary>
        /// Total byte length of the binary form; StructToByteArray computes it and writes it as the
        /// first four bytes, and ByteToStruct reads it back from there.
        /// </summary>
        private int Size = 0;
        
        /// <summary>
        /// Occupies two bytes in the binary form, produced by Utility.ConvertCharFrom16to8bit with
        /// a length of 2 and read back as two ASCII bytes.
        /// </summary>
        private String exchange;

        public String Exchange
        {
            get
            {
                return exchange;
            }

            set
            {
                exchange = value;
            }
        }

        /// <summary>
        /// Stored as a double, parsed from text by Utility.GetDateTimeInt64, shown by
        /// Utility.GetDateTime and written as eight bytes in the binary form.
        /// </summary>
        private double dateTime;

        public Double DateTime
        {
            get
            {
                return dateTime;
            }

            set
            {
                dateTime = value;
            }
        }

        /// <summary>
        /// Read from the token after DateTime and written as a four-byte int directly after it in
        /// the binary form.
        /// </summary>
        public int TranCode { get; set; }

        private int scripCode;

        public int ScripCode
        {
            get
            {
                return scripCode;
            }

            set
            {
                scripCode = value;
            }
        }
        
        /// <summary>
        /// BookType and TradingStatus are shorts, so each takes two bytes in the binary form,
        /// unlike the four-byte int fields around them.
        /// </summary>
        private short bookType;

        public short BookType
        {
            get { return bookType; }
            set { bookType = value; }
        }
        
        private short tradingStatus;

        public short TradingStatus
        {
            get { return tradingStatus; }
            set { tradingStatus = value; }
        }

        private int volume;

        public int Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        /// <summary>
        /// Price fields in this class are held as ints; text is turned into them by
        /// Utility.GetPriceInt32 and turned back into text by Utility.GetPrice, so both helpers
        /// must stay inverse for text round trips.
        /// </summary>
        private int lastTradePrice;

        public Int32 LastTradePrice
        {
            get
            {
                return lastTradePrice;
            }
            set
            {
                lastTradePrice = value;
            }
        }

        /// <summary>
        /// Takes one byte in the binary form, requested from Utility.ConvertCharFrom16to8bit with a
        /// length of 1 and decoded as a single ASCII byte.
        /// </summary>
        private String changeIndicator;
        public String ChangeIndicator
        {
            get
            {
                return changeIndicator;
            }
            set
            {
                changeIndicator = value;
            }
        }

        private int priceDifference;

        public Int32 PriceDifference
        {
            get { return priceDifference; }
            set { priceDifference = value; }
        }

        private int lastTradeQuantity;

        public Int32 LastTradeQuantity
        {
            get { return lastTradeQuantity; }
            set { lastTradeQuantity = value; }
        }

        private double lastTradedTime;

        public double LastTradedTime
        {
            get
            {
                return lastTradedTime;
            }
            set
            {
                lastTradedTime = value;
            }
        }

      
        private int avgPrice;

        public Int32 AvgPrice
        {
            get { return avgPrice; }
            set { avgPrice = value; }
        }

        private int totBuyQty1;

        public Int32 TotBuyQty1
        {
            get { return totBuyQty1; }
            set { totBuyQty1 = value; }
        }
        
        private int bestBuyRate;

        public Int32 BestBuyRate
        {
            get { return bestBuyRate; }
            set { bestBuyRate = value; }
        }
        
        private int totSellQty1;

        public Int32 TotSellQty1
        {
            get { return totSellQty1; }
            set { totSellQty1 = value; }
        }
        
        private int bestSellRate1;

        public Int32 BestSellRate1
        {
            get { return bestSellRate1; }
            set { bestSellRate1 = value; }
        }
        
        private int closePrice;

        public Int32 ClosePrice
        {
            get { return closePrice; }
            set { closePrice = value; }
        }
        
        private int openPrice;

        public Int32 OpenPrice
        {
            get { return openPrice; }
            set { openPrice = value; }
        }
        
        private int highPrice;

        public Int32 HighPrice
        {
            get { return highPrice; }
            set { highPrice = value; }
        }
        
        private int lowPrice;

        public Int32 LowPrice
        {
            get { return lowPrice; }
            set { lowPrice = value; }
        }
        
        private int yearlyRange;

        public Int32 YearlyRange
        {
            get { return yearlyRange; }
            set { yearlyRange = value; }
        }
        
        private int yearlyRange1;

        public Int32 YearlyRange1
        {
            get { return yearlyRange1; }
            set { yearlyRange1 = value; }
        }
        
        private int dailyRange;

        public Int32 DailyRange
        {
            get { return dailyRange; }
            set { dailyRange = value; }
        }
        
        private int dailyRange1;

        public Int32 DailyRange1
        {
            get { return dailyRange1; }
            set { dailyRange1 = value; }
        }
        
        private double previousLastTradedTime;

        public double PreviousLastTradedTime
        {
            get { return previousLastTradedTime; }
            set { previousLastTradedTime = value; }
        }
        
        private int previousLastTradeQuantity;

        public Int32 PreviousLastTradeQuantity
        {
            get { return previousLastTradeQuantity; }
            set { previousLastTradeQuantity = value; }
        }
        
        /// <summary>
        /// TotalBuyQuantity and TotalSellQuantity are doubles: ToString writes them with two
        /// decimals, whereas GetPropertyValueNew uses default double formatting.
        /// </summary>
        private double totalBuyQuantity;

        public double TotalBuyQuantity
        {
            get { return totalBuyQuantity; }
            set { totalBuyQuantity = value; }
        }
        
        private double totalSellQuantity;

        public double TotalSellQuantity
        {
            get { return totalSellQuantity; }
            set { totalSellQuantity = value; }
        }
        
        private int priceBand;

        public Int32 PriceBand
        {
            get { return priceBand; }
            set { priceBand = value; }
        }
      
        private int settlementPrice;

        public Int32 SettlementPrice
        {
            get { return settlementPrice; }
            set { settlementPrice = value; }
        }
        #endregion of IStruct
       
        /// <summary>
        /// Giving Header an instance here lets SetValue and ByteToStruct fill it without a null
        /// check.
        /// </summary>
        public NC7208()
        {
            Header = new Header();
        }
        #region Implementation of IStruct
		/// <summary>
		/// Parses a pipe-separated record and returns the number of tokens the split produced. Body
		/// fields are read one token each in declaration order starting at token 5, so Exchange
		/// comes from arrToken[5] and SettlementPrice, the 31st field, from arrToken[35]; input
		/// with fewer than 36 tokens throws IndexOutOfRangeException, which is logged with the raw
		/// data and rethrown. Fields assigned before the failure keep their new values.
		/// </summary>
		public int SetValue(string data)
		{
            // All token reads are shifted by this index, which is also passed to Header.SetValue.
            int index = 1;
            int pipeCtr = 0;
            string[] arrToken = new string[0];
            
            try
            {
                // A null data string throws here, and the catch block logs and rethrows it.
                arrToken = data.Split(Constants.PipeSymbol);
                #region CommonHeader
                int headeStartIndex = this.Header.SetValue(data, index); //To Calculate Header Start index
                #endregion


                // Tokens 1 to 4 are not read by this method, so the first body field is at pipeCtr
                // 4 plus index 1, which is token 5.
                pipeCtr += 4;
                // Each read uses the current pipeCtr and then increments it, so the order of these
                // lines fixes which token each field receives; inserting a field shifts every
                // later one.
                Exchange = arrToken[pipeCtr++ + index];
                DateTime = Utility.GetDateTimeInt64(arrToken[pipeCtr++ + index]);  
                this.TranCode = Utility.GetInt32(arrToken[pipeCtr++ + index]);
                ScripCode = Utility.GetInt32(arrToken[pipeCtr++ + index]);
                BookType = Utility.GetInt16(arrToken[pipeCtr++ + index]);
                TradingStatus = Utility.GetInt16(arrToken[pipeCtr++ + index]);
                Volume = Utility.GetInt32(arrToken[pipeCtr++ + index]);               
                // GetPriceInt32 converts price text to the int form kept by the price fields;
                // plain counts such as Volume use GetInt32 instead.
                LastTradePrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                ChangeIndicator = arrToken[pipeCtr++ + index];
                PriceDifference = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                LastTradeQuantity = Utility.GetInt32(arrToken[pipeCtr++ + index]);
                LastTradedTime = Utility.GetDateTimeInt64(arrToken[pipeCtr++ + index]);
                AvgPrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                TotBuyQty1 = Utility.GetInt32(arrToken[pipeCtr++ + index]);
                BestBuyRate = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                TotSellQty1 = Utility.GetInt32(arrToken[pipeCtr++ + index]);                
                BestSellRate1 = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                ClosePrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                OpenPrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                HighPrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                LowPrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                YearlyRange = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                YearlyRange1 = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                DailyRange = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                DailyRange1 = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);
                PreviousLastTradedTime = Utility.GetDateTimeInt64(arrToken[pipeCtr++ + index]);
                PreviousLastTradeQuantity = Utility.GetInt32(arrToken[pipeCtr++ + index]);
                // These two quantities are parsed as doubles, matching their double fields.
                TotalBuyQuantity = Utility.GetDouble(arrToken[pipeCtr++ + index]);
                TotalSellQuantity = Utility.GetDouble(arrToken[pipeCtr++ + index]);
                PriceBand = Utility.GetInt32(arrToken[pipeCtr++ + index]);
                SettlementPrice = Utility.GetPriceInt32(arrToken[pipeCtr++ + index]);

                
            }

            catch (Exception objEx)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7208.SetValue() Msg : {0} Trace : {1} Data: {2}", objEx.Message, objEx.StackTrace,data));
                throw;
            }
            // The count is taken from the split array, not from the number of fields read.
            return arrToken.Length;
			
		}

        /// <summary>
        /// Serialize the contents of the object into a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds the header text followed by every body field, each trailed by PipeSeperator,
            // and finally EndDelimiter.
            StringBuilder sb = new StringBuilder();
            try
            {

                // Header text is appended with no separator added here, and the body follows in
                // the same field order SetValue reads, with prices through GetPrice, times through
                // GetDateTime and the two double quantities fixed at two decimals.
                sb.Append(Header.ToString()).Append(Exchange).Append(Constants.PipeSeperator).
                Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator).Append(this.TranCode).Append(Constants.PipeSeperator).
                Append(ScripCode).Append(Constants.PipeSeperator).Append(BookType).Append(Constants.PipeSeperator).
                Append(TradingStatus).Append(Constants.PipeSeperator).Append(Volume).Append(Constants.PipeSeperator).
                Append(Utility.GetPrice(LastTradePrice)).Append(Constants.PipeSeperator).Append(ChangeIndicator).Append(Constants.PipeSeperator).
                Append(Utility.GetPrice(PriceDifference)).Append(Constants.PipeSeperator).Append(LastTradeQuantity).Append(Constants.PipeSeperator).
                Append(Utility.GetDateTime(LastTradedTime)).Append(Constants.PipeSeperator).Append(Utility.GetPrice(AvgPrice)).Append(Constants.PipeSeperator).
                Append(TotBuyQty1).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BestBuyRate)).Append(Constants.PipeSeperator).                
                Append(TotSellQty1).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BestSellRate1)).Append(Constants.PipeSeperator).
                Append(Utility.GetPrice(ClosePrice)).Append(Constants.PipeSeperator).Append(Utility.GetPrice(OpenPrice)).Append(Constants.PipeSeperator).
                Append(Utility.GetPrice(HighPrice)).Append(Constants.PipeSeperator).Append(Utility.GetPrice(LowPrice)).Append(Constants.PipeSeperator).
                Append(Utility.GetPrice(YearlyRange)).Append(Constants.PipeSeperator).Append(Utility.GetPrice(YearlyRange1)).Append(Constants.PipeSeperator).
                Append(Utility.GetPrice(DailyRange)).Append(Constants.PipeSeperator).Append(Utility.GetPrice(DailyRange1)).Append(Constants.PipeSeperator).
                Append(Utility.GetDateTime(PreviousLastTradedTime)).Append(Constants.PipeSeperator).Append(PreviousLastTradeQuantity).Append(Constants.PipeSeperator).
                Append(TotalBuyQuantity.ToString("0.00")).Append(Constants.PipeSeperator).Append(TotalSellQuantity.ToString("0.00")).Append(Constants.PipeSeperator).
                Append(PriceBand).Append(Constants.PipeSeperator).Append(Utility.GetPrice(SettlementPrice)).Append(Constants.PipeSeperator).
                Append(Constants.EndDelimiter);

            }
            catch (Exception objEx)
            {
                // Formatting failures, including a null Header, are logged and then rethrown to
                // the caller.
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7208.ToString() Msg : {0} Trace : {1}", objEx.Message, objEx.StackTrace));
                throw;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts the object to byte array
        /// </summary>
        /// <returns></returns>
        public byte[] StructToByteArray()
        {
            // Lays out size, header length, header bytes and then each field in the order
            // ByteToStruct reads them, using BitConverter's machine byte order.
            try
            {
                byte[] hdrByteArr = Header.StructToByteArray();

                int lenHDR = hdrByteArr.Length;
                List<byte[]> _lstByteArrs = new List<byte[]>();
                // Two int prefixes plus the header plus a fixed 138-byte body; with a 40-byte
                // header and IntLength of 4 this gives 4 + 4 + 40 + 138 = 186. If the two text
                // pieces come back as 2 and 1 bytes, the body pieces total 135 bytes, so the last
                // three bytes of the array remain zero.
                Size = Constants.IntLength + Constants.IntLength + lenHDR + 138;//Total Size
                // A new byte array starts zero-filled, so any part the pieces do not reach stays
                // zero.
                byte[] resultByteArray = new byte[Size];
                // The first piece is the total size itself, followed by the header length that
                // tells a reader how far to skip.
                _lstByteArrs.Add(BitConverter.GetBytes(Size));
                _lstByteArrs.Add(BitConverter.GetBytes(lenHDR));
                _lstByteArrs.Add(hdrByteArr);
                // The requested length of 2 must agree with the two bytes ByteToStruct decodes for
                // Exchange.
                _lstByteArrs.Add(Utility.ConvertCharFrom16to8bit(Exchange,2));
                _lstByteArrs.Add(BitConverter.GetBytes(DateTime));
                _lstByteArrs.Add(BitConverter.GetBytes(TranCode));
                _lstByteArrs.Add(BitConverter.GetBytes(ScripCode));
                _lstByteArrs.Add(BitConverter.GetBytes(BookType));
                _lstByteArrs.Add(BitConverter.GetBytes(TradingStatus));
                _lstByteArrs.Add(BitConverter.GetBytes(Volume));
                _lstByteArrs.Add(BitConverter.GetBytes(LastTradePrice));
                // The requested length of 1 must agree with the single byte ByteToStruct decodes
                // for ChangeIndicator.
                _lstByteArrs.Add(Utility.ConvertCharFrom16to8bit(ChangeIndicator,1));
                _lstByteArrs.Add(BitConverter.GetBytes(PriceDifference));
                _lstByteArrs.Add(BitConverter.GetBytes(LastTradeQuantity));
                _lstByteArrs.Add(BitConverter.GetBytes(LastTradedTime));
                _lstByteArrs.Add(BitConverter.GetBytes(AvgPrice));
                _lstByteArrs.Add(BitConverter.GetBytes(TotBuyQty1));
                _lstByteArrs.Add(BitConverter.GetBytes(BestBuyRate));                
                _lstByteArrs.Add(BitConverter.GetBytes(TotSellQty1));
                _lstByteArrs.Add(BitConverter.GetBytes(BestSellRate1));
                _lstByteArrs.Add(BitConverter.GetBytes(ClosePrice));
                _lstByteArrs.Add(BitConverter.GetBytes(OpenPrice));
                _lstByteArrs.Add(BitConverter.GetBytes(HighPrice));
                _lstByteArrs.Add(BitConverter.GetBytes(LowPrice));
                _lstByteArrs.Add(BitConverter.GetBytes(YearlyRange));
                _lstByteArrs.Add(BitConverter.GetBytes(YearlyRange1));
                _lstByteArrs.Add(BitConverter.GetBytes(DailyRange));
                _lstByteArrs.Add(BitConverter.GetBytes(DailyRange1));
                _lstByteArrs.Add(BitConverter.GetBytes(PreviousLastTradedTime));
                _lstByteArrs.Add(BitConverter.GetBytes(PreviousLastTradeQuantity));
                _lstByteArrs.Add(BitConverter.GetBytes(TotalBuyQuantity));
                _lstByteArrs.Add(BitConverter.GetBytes(TotalSellQuantity));
                _lstByteArrs.Add(BitConverter.GetBytes(PriceBand));
                _lstByteArrs.Add(BitConverter.GetBytes(SettlementPrice));
            
               
                

                // Copies each piece end to end into the result; if the pieces together exceeded
                // Size, Buffer.BlockCopy would throw ArgumentException, which is logged and
                // rethrown.
                int offset = 0;
                foreach (byte[] _arrItem in _lstByteArrs)
                {
                    Buffer.BlockCopy(_arrItem, 0, resultByteArray, offset, _arrItem.Length);
                    offset += _arrItem.Length;
                }
                return resultByteArray;
            }
            catch (Exception objEx)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7208.StructToByteArray() Msg : {0} Trace : {1}", objEx.Message, objEx.StackTrace));
                throw;
            }
           
        }

        /// <summary>
        /// Reads the layout written by StructToByteArray: total size, header length, the header
        /// slice, then each field at a running offset advanced by that field's width. Reading stops
        /// after SettlementPrice, so any trailing bytes are ignored, and an array too short for the
        /// layout makes BitConverter or the ASCII decoder throw, which is logged and rethrown.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int startIndex = 0;
                // Size is restored from the first four bytes as written by StructToByteArray.
                Size = BitConverter.ToInt32(byteData, 0);

                startIndex += Constants.IntLength;
                int lengthOfHDR = BitConverter.ToInt32(byteData, startIndex);
                // Advances by a literal 4 rather than IntLength; both must equal the width of the
                // int written for the header length.
                startIndex += 4;
                // The lengthOfHDR bytes after the two prefixes are requested from Utility and
                // handed to the existing Header object.
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, startIndex, lengthOfHDR));

                startIndex += lengthOfHDR;
                // Encoding.ASCII turns any byte above 127 into a question mark, so only ASCII
                // exchange text survives the round trip.
                Exchange = System.Text.Encoding.ASCII.GetString(byteData, startIndex, 2); startIndex += 2;
                // Each step must advance by the same width the writer used for that field:
                // DoubleLength for doubles, IntLength for ints and ShortLength for shorts.
                DateTime = BitConverter.ToDouble(byteData, startIndex); startIndex += Constants.DoubleLength; ;
                this.TranCode = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                ScripCode = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                BookType = BitConverter.ToInt16(byteData, startIndex); startIndex += Constants.ShortLength;
                TradingStatus = BitConverter.ToInt16(byteData, startIndex); startIndex += Constants.ShortLength;
                Volume = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                LastTradePrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                // ChangeIndicator is one byte, so the offset moves by exactly one.
                ChangeIndicator = System.Text.Encoding.ASCII.GetString(byteData, startIndex, 1); startIndex++;
                PriceDifference = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                LastTradeQuantity = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                LastTradedTime = BitConverter.ToDouble(byteData, startIndex); startIndex += Constants.DoubleLength;
                AvgPrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                TotBuyQty1 = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                BestBuyRate = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;              
                TotSellQty1 = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                BestSellRate1 = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                ClosePrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                OpenPrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                HighPrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                LowPrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                YearlyRange = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                YearlyRange1 = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                DailyRange = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                DailyRange1 = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                PreviousLastTradedTime = BitConverter.ToDouble(byteData, startIndex); startIndex += Constants.DoubleLength;
                PreviousLastTradeQuantity = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                TotalBuyQuantity = BitConverter.ToDouble(byteData, startIndex); startIndex += Constants.DoubleLength;
                TotalSellQuantity = BitConverter.ToDouble(byteData, startIndex); startIndex += Constants.DoubleLength;
                PriceBand = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
                // SettlementPrice is the last field read.
                SettlementPrice = BitConverter.ToInt32(byteData, startIndex); startIndex += Constants.IntLength;
               
                

            }
            catch (Exception objEx)
            {
                // Logged without the data bytes, then rethrown.
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7208.ByteToStruct() Msg : {0} Trace : {1}", objEx.Message, objEx.StackTrace));
                throw;
            }
        }
        #endregion

        #region Implementation of IStructBase

        /// <summary>
        /// Returns display text for one field, or for a comma-joined pair, chosen by propIdx; any
        /// index with no case, such as 3, 7 or 20, returns the single-space default.
        /// </summary>
        public String GetPropertyValueNew(int propIdx)
        {
            // Stays the result when no case matches or when evaluating a case throws before the
            // assignment.
            String propVal = Constants.SingleSpace;

            try
            {
                switch (propIdx)
                {
                    // Returns Exchange as stored, which can be null before any parse.
                    case 1: propVal = Exchange; break;
                    // Returns the fixed text "NSE" whatever the record holds.
                    case 0: propVal = "NSE"; break;
                    case 2: propVal = ScripCode.ToString(); break;
                    // Indices 4 and 5 give the same text: last trade price and close price joined
                    // by CommaSeperator.
                    case 4: propVal =   Utility.GetPrice(LastTradePrice)+Constants.CommaSeperator+ Utility.GetPrice(ClosePrice); break;
                    case 5: propVal = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator + Utility.GetPrice(ClosePrice); break;
                    case 6: propVal = Utility.GetPrice(AvgPrice); break;
                    case 8: propVal = LastTradeQuantity.ToString(); break;
                    // Index 9 gives the last trade price alone, while 6 gives the average price.
                    case 9: propVal = Utility.GetPrice(LastTradePrice); break; ;
                    // Buy side uses 10 for quantity and 11 for rate; the sell side uses 13 for
                    // quantity and 12 for rate.
                    case 10: propVal = TotBuyQty1.ToString(); break;
                    case 11: propVal = Utility.GetPrice(BestBuyRate); break;
                    case 13: propVal = TotSellQty1.ToString(); break;
                    case 12: propVal = Utility.GetPrice(BestSellRate1); break;
                    case 14: propVal = Utility.GetPrice(OpenPrice); break;
                    case 15: propVal = Utility.GetPrice(HighPrice); break;
                    case 16: propVal = Utility.GetPrice(LowPrice); break;
                    case 17: propVal = Utility.GetPrice(ClosePrice); break;
                    // Index 19 maps to YearlyRange and 18 to YearlyRange1, the reverse of their
                    // declaration order.
                    case 19: propVal = Utility.GetPrice(YearlyRange); break;
                    case 18: propVal = Utility.GetPrice(YearlyRange1); break;
                    // Index 21 falls through to 22, so both return the formatted LastTradedTime.
                    case 21:
                    case 22: propVal = Utility.GetDateTime(LastTradedTime); break;
                    case 23: propVal = Volume.ToString(); break;
                    case 36: propVal = Utility.GetPrice(DailyRange); break;
                    case 37: propVal = Utility.GetPrice(DailyRange1); break;
                    // Default double formatting is used here, so a value of 1500 shows as "1500",
                    // whereas ToString shows "1500.00".
                    case 24: propVal = TotalBuyQuantity.ToString(); break;
                    case 25: propVal = TotalSellQuantity.ToString(); break;
                    // Volume becomes text through string concatenation, then is joined to the
                    // average price by CommaSeperator.
                    case 34: propVal = Volume + Constants.CommaSeperator + Utility.GetPrice(AvgPrice); break;
                    case 54: propVal = Utility.GetPrice(SettlementPrice); break;
                }
            }
            catch (Exception objEx)
            {
                // The exception is logged but not rethrown, so the caller receives the default
                // text.
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7208.GetPropertyValueNew() Msg : {0} Trace : {1}", objEx.Message, objEx.StackTrace));
            }

            return propVal;
        }
        #endregion of IStructBase 
       

    }
}
