/*
 * Holds one daily chart record, made of a date, four int prices, a long quantity and a long traded
 * value, and converts it to and from a fixed 36-byte binary block and a pipe-delimited text form.
 * StructToByteArray and ByteToStruct mirror each other field for field, as do ToString and
 * SetValue. Chart3012 writes each record through StructToByteArray and ToString(exchange) but
 * parses records inline, so any layout change here must also be made there. Each conversion method
 * logs an exception through FeedStructuresLogger and then rethrows it.
 */
namespace FeedStructures
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    
    /// <summary>
    /// Daily chart record
    /// </summary>
    [Serializable]
    public class DailyChart : IStructBase
    {
        /// <summary>
        /// Kept as a raw int; both text forms write it unformatted, and SetValue reads it back with
        /// Utility.GetInt32.
        /// </summary>
        private int tradedDate;
        /// <summary>
        /// Prices are held in the int form returned by Utility.GetPriceInt32 and are turned back
        /// into text only by Utility.GetPrice or Utility.GetCurrencyPrice.
        /// </summary>
        private int openPrice;
        private int highPrice;
        private int lowPrice;
        private int lastTradedPrice;
        /// <summary>
        /// Quantity and tradedValue are longs, so each takes 8 bytes on the wire, while every other
        /// field takes 4.
        /// </summary>
        private long quantity;
        private long tradedValue;

        #region Public properties
        public int TradedDate
        {
            get { return this.tradedDate; }
            set { this.tradedDate = value; }
        }
        public int OpenPrice
        {
            get { return this.openPrice; }
            set { this.openPrice = value; }
        }
        public int HighPrice
        {
            get { return this.highPrice; }
            set { this.highPrice = value; }
        }
        public int LowPrice
        {
            get { return this.lowPrice; }
            set { this.lowPrice = value; }
        }
        public int LastTradedPrice
        {
            get { return this.lastTradedPrice; }
            set { this.lastTradedPrice = value; }
        }

        public long Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
        public long TradedValue
        {
            get { return this.tradedValue; }
            set { this.tradedValue = value; }
        }
        #endregion

      
        /// <summary>
        /// Serialize Reply Message Details to Byte array
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                // The pieces are collected first and copied into the fixed buffer afterwards, one
                // after another.
                List<byte[]> lstStructData = new List<byte[]>();
                // The 36-byte buffer must match the fields below; Chart3012 sizes its message
                // assuming 36 bytes per record.
                byte[] byteData = new byte[36];


                
                 // The field order here is the wire layout and must match ByteToStruct and
                 // Chart3012.ByteToStruct, which reads the records inline.
                 lstStructData.Add(BitConverter.GetBytes(TradedDate));
                lstStructData.Add(BitConverter.GetBytes(OpenPrice));
                lstStructData.Add(BitConverter.GetBytes(HighPrice));
                lstStructData.Add(BitConverter.GetBytes(LowPrice));
                lstStructData.Add(BitConverter.GetBytes(LastTradedPrice));
                 // Quantity and TradedValue are 8-byte values; narrowing either would shift the
                 // offsets and break the 36-byte size.
                 lstStructData.Add(BitConverter.GetBytes(Quantity));
                lstStructData.Add(BitConverter.GetBytes(TradedValue));
                
                // Copy offsets run 0, 4, 8, 12 and 16 for the five ints, then 20 for Quantity and
                // 28 for TradedValue, ending at 36, exactly the buffer length. If the pieces grew
                // past 36 bytes, BlockCopy would throw, and the catch would log and rethrow.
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
                // The exception is rethrown after logging, so Chart3012.StructToByteArray also
                // catches it and logs it again under its own name.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in DailyChart.StructToByteArray() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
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
                // Reads from offset 0, so the caller must pass an array holding just this record
                // or one starting at it.
                int currnetPos = 0;
                

                 // Each read uses the same widths as StructToByteArray: TradedDate sits at offset
                 // 0, the prices at 4 to 16, and the two longs at 20 and 28. An array shorter than
                 // 36 bytes makes BitConverter throw.
                 TradedDate = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;

                OpenPrice = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;

                HighPrice = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                LowPrice = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;

                LastTradedPrice = BitConverter.ToInt32(byteData, currnetPos);
                currnetPos += Constants.IntLength;
                Quantity = BitConverter.ToInt64(byteData, currnetPos);
                currnetPos += Constants.LongLength;
                // The method returns nothing, so a caller parsing several records back to back
                // must advance its own offset by 36 per record.
                TradedValue = BitConverter.ToInt64(byteData, currnetPos);
                currnetPos += Constants.LongLength;
                
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in DailyChart.ByteToStruct() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
        }
     

        /// <summary>
        /// Serialize string data to structure
        /// </summary>
        /// <param name="data">Raw data</param>
        /// <returns>struct_length</returns>
        public int SetValue(string data)
        { 
             
            // Unlike Chart3012.SetValue, which skips a leading token, a record string starts its
            // fields at token 0.
            int index = 0;
            string[] tokens = new string[0];
            try
            {
                // Empty entries are kept here, as in Chart3012.SetValue, so each value stays
                // in its own position.
                tokens = data.Split(Constants.PipeSymbol, StringSplitOptions.None);
                 
                // Tokens follow the order ToString writes: date, four prices, quantity, traded
                // value. ToString ends with a pipe, so its output splits into 8 tokens with an
                // empty last one that is ignored here. Fewer than 7 tokens throws
                // IndexOutOfRangeException, which is logged and rethrown.
                TradedDate = Utility.GetInt32(tokens[index++]);
                OpenPrice = Utility.GetPriceInt32(tokens[index++]);
                HighPrice = Utility.GetPriceInt32(tokens[index++]);
                LowPrice = Utility.GetPriceInt32(tokens[index++]);
                LastTradedPrice = Utility.GetPriceInt32(tokens[index++]);
                Quantity = Utility.GetInt64(tokens[index++]);
                TradedValue = Utility.GetInt64(tokens[index++]);
                 
            }
            catch (Exception exception)
            {
                // The raw input is included in the log entry, so a malformed record can be seen as
                // it arrived.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in DailyChart.SetValue() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, data));
                throw;
            }
            // Returns the count of non-empty tokens, which can exceed the 7 fields consumed.
            return Array.FindAll(tokens, token => token.Length != 0).Length;
        }
		
		/// <summary>
        /// Serialize to String
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Created before the try so the return after the catch can read it; on any exception
            // the method rethrows and never returns a partial string.
            StringBuilder sbResponse = new StringBuilder();
            try
            {
                 
               // Always uses the ordinary price format; ToString(exchange) is the overload that
               // applies currency formatting.
               sbResponse.Append(TradedDate).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OpenPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(HighPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LowPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LastTradedPrice)).Append(Constants.PipeSeperator)
                    .Append(Quantity).Append(Constants.PipeSeperator).Append(TradedValue).Append(Constants.PipeSeperator);
               
                 
                 
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in DailyChart.ToString() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
            return sbResponse.ToString();
        }

        /// <summary>
        /// Serialize to String
        /// </summary>
        /// <returns>String</returns>
        public string ToString(string exchange)
        {
            // As in ToString, the builder lives outside the try so the final return can use it.
            StringBuilder sbResponse = new StringBuilder();
            try
            {
                // RM and RN use currency price formatting, matching the choice in
                // Chart3012.ToString, so the day prices match the summary prices.
                switch (exchange)
                {
                    // The switch compares exact, case-sensitive codes; a null or any other
                    // exchange falls to the default branch.
                    case "RM":
                    case "RN":
                        // Both branches write the same seven fields with a trailing pipe. Only the
                        // formatter for the four prices differs, while date, quantity and traded
                        // value stay unformatted.
                        sbResponse.Append(TradedDate).Append(Constants.PipeSeperator)
                    .Append(Utility.GetCurrencyPrice(OpenPrice)).Append(Constants.PipeSeperator)
                        .Append(Utility.GetCurrencyPrice(HighPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetCurrencyPrice(LowPrice)).Append(Constants.PipeSeperator)
                        .Append(Utility.GetCurrencyPrice(LastTradedPrice)).Append(Constants.PipeSeperator)
                    .Append(Quantity).Append(Constants.PipeSeperator).Append(TradedValue).Append(Constants.PipeSeperator);
                        break;
                    default:
                        sbResponse.Append(TradedDate).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OpenPrice)).Append(Constants.PipeSeperator)
                        .Append(Utility.GetPrice(HighPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LowPrice)).Append(Constants.PipeSeperator)
                        .Append(Utility.GetPrice(LastTradedPrice)).Append(Constants.PipeSeperator)
                    .Append(Quantity).Append(Constants.PipeSeperator).Append(TradedValue).Append(Constants.PipeSeperator);
                        break;
                }


            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in DailyChart.ToString() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
            // The result ends with a pipe, so Chart3012.ToString can append records one after
            // another without adding separators.
            return sbResponse.ToString();
        }
    }
}
