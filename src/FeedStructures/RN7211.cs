/*
 * Holds a set of feed values (exchange, a timestamp, transaction and scrip codes, bid and offer
 * quantity and price, and total buy and sell quantities) and converts them between binary and text
 * forms. StructToByteArray writes a length-prefixed binary layout: a leading int size, the nested
 * Header's bytes, then each field in declaration order. ByteToStruct reads that layout back in the
 * same order. SetValue fills the header and fields from a pipe-delimited text row, and ToString
 * writes one back out, so the field order in these four methods must stay in step. Every method
 * logs any exception through FeedStructuresLogger and then rethrows it.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;

#endregion

namespace FeedStructures
{
    [Serializable]
    public class RN7211 : IStruct, IStructBase
    {
        #region Member Variables

        /// <summary>
        /// The length written as the first int of the binary form; StructToByteArray sets it,
        /// ByteToStruct overwrites it from the incoming bytes, and no property exposes it.
        /// </summary>
        private int Size;
        private Header mHeader;
        private string mExchange;
        /// <summary>
        /// Stored as a double. SetValue fills it through Utility.GetDateTimeInt64, ToString turns
        /// it back into text through Utility.GetDateTime, and the binary form carries the raw
        /// 8-byte double.
        /// </summary>
        private double mDateTime;
        private int mTranCode;
        private int mScripCode;
        private int mBidQuantity;
        /// <summary>
        /// Prices are stored as integers. The text forms go through Utility.GetCurrencyPriceInt32
        /// and Utility.GetCurrencyPrice, while the binary form carries the stored int unchanged.
        /// </summary>
        private int mBidPrice;
        private int mOfferQuantity;
        private int mOfferPrice;
        /// <summary>
        /// The totals are doubles, unlike the int bid and offer quantities, so each takes a
        /// double's 8 bytes in the binary form.
        /// </summary>
        private double mTotalBuyQuantity;
        private double mTotalSellQuantity;

        #endregion Member Variables

        #region Public Properties
        public Header Header
        {
            get
            {
                return mHeader;
            }
            set
            {
                mHeader = value;
            }
        }
        public string Exchange
        {
            get
            {
                return mExchange;
            }
            set
            {
                mExchange = value;
            }
        }
        public double DateTime
        {
            get
            {
                return mDateTime;
            }
            set
            {
                mDateTime = value;
            }
        }
        public int TranCode
        {
            get
            {
                return mTranCode;
            }
            set
            {
                mTranCode = value;
            }
        }
        public int ScripCode
        {
            get
            {
                return mScripCode;
            }
            set
            {
                mScripCode = value;
            }
        }
        public int BidQuantity
        {
            get
            {
                return mBidQuantity;
            }
            set
            {
                mBidQuantity = value;
            }
        }
        public int BidPrice
        {
            get
            {
                return mBidPrice;
            }
            set
            {
                mBidPrice = value;
            }
        }
        public int OfferQuantity
        {
            get
            {
                return mOfferQuantity;
            }
            set
            {
                mOfferQuantity = value;
            }
        }
        public int OfferPrice
        {
            get
            {
                return mOfferPrice;
            }
            set
            {
                mOfferPrice = value;
            }
        }
        public double TotalBuyQuantity
        {
            get
            {
                return mTotalBuyQuantity;
            }
            set
            {
                mTotalBuyQuantity = value;
            }
        }
        public double TotalSellQuantity
        {
            get
            {
                return mTotalSellQuantity;
            }
            set
            {
                mTotalSellQuantity = value;
            }
        }
        #endregion

        #region Constructors

        public RN7211()
        {
            // Header is created here because every conversion method dereferences it; setting it
            // to null through the property makes them throw.
            this.Header = new Header();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Convert the structure to ByteArray.
        /// </summary>
        /// <returns>Returns a byte[] of the structure</returns>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> byteList = new List<byte[]>();

                //Calculating the size of the structure.
                Size = Constants.IntLength + Constants.HeaderLength + 56;

                // The buffer is sized from the computed total, and the pieces below are copied
                // into it in order; a piece that would run past its end makes Buffer.BlockCopy
                // throw an ArgumentException.
                byte[] structToByteData = new byte[Size];

                // The size prefix comes first so a reader gets the length before anything else;
                // ByteToStruct reads it back from offset 0.
                byteList.Add(BitConverter.GetBytes(Size));
                byteList.Add(this.Header.StructToByteArray());
                // Exchange is narrowed to two 8-bit characters by Utility.ConvertCharFrom16to8bit,
                // and ByteToStruct reads those two bytes back as ASCII.
                byteList.Add(Utility.ConvertCharFrom16to8bit(this.Exchange, 2));
                // BitConverter uses the machine's byte order, so these bytes round-trip only
                // between machines of the same endianness.
                byteList.Add(BitConverter.GetBytes(this.DateTime));
                byteList.Add(BitConverter.GetBytes(this.TranCode));
                byteList.Add(BitConverter.GetBytes(this.ScripCode));
                byteList.Add(BitConverter.GetBytes(this.BidQuantity));
                byteList.Add(BitConverter.GetBytes(this.BidPrice));
                byteList.Add(BitConverter.GetBytes(this.OfferQuantity));
                byteList.Add(BitConverter.GetBytes(this.OfferPrice));
                byteList.Add(BitConverter.GetBytes(this.TotalBuyQuantity));
                byteList.Add(BitConverter.GetBytes(this.TotalSellQuantity));

                // iCount is the write offset and advances by each piece's length after its copy;
                // for example, the size prefix from BitConverter.GetBytes(int) is 4 bytes, so the
                // header starts at offset 4.
                int iCount = 0;
                foreach (byte[] byteArr in byteList)
                {
                    Buffer.BlockCopy(byteArr, 0, structToByteData, iCount, byteArr.Length);
                    iCount += byteArr.Length;
                }

                return structToByteData;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format(
                    "Exception in RN7211.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Converts an array of data into the struture.
        /// </summary>
        /// <param name="byteData"></param>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int iStart = 0;

                // Reading mirrors StructToByteArray: iStart is advanced past each field by its
                // length, so the order here must match the write order exactly.
                Size = BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;

                // The header is handed HeaderLength bytes taken from the current offset by
                // Utility.GetByteArrayFromStructure.
                this.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, iStart, Constants.HeaderLength));
                iStart += Constants.HeaderLength;

                // Exchange is decoded as exactly two ASCII bytes; Encoding.ASCII turns any byte
                // above 0x7F into '?'.
                this.Exchange = System.Text.Encoding.ASCII.GetString(byteData, iStart, 2);
                iStart += 2;

                this.DateTime = System.BitConverter.ToDouble(byteData, iStart);
                iStart += Constants.DoubleLength;

                this.TranCode = BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;

                this.ScripCode = System.BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;
                this.BidQuantity = System.BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;
                this.BidPrice = System.BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;
                this.OfferQuantity = System.BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;
                this.OfferPrice = System.BitConverter.ToInt32(byteData, iStart);
                iStart += Constants.IntLength;
                // A byte array shorter than the layout makes BitConverter throw an argument
                // exception at the first field that does not fit, and the catch below logs it and
                // rethrows it.
                this.TotalBuyQuantity = System.BitConverter.ToDouble(byteData, iStart);
                iStart += Constants.DoubleLength;
                this.TotalSellQuantity = System.BitConverter.ToDouble(byteData, iStart);
                iStart += Constants.DoubleLength;

            }
            catch (Exception ex)
            {
                // The bare throw keeps the original exception and stack trace for the caller after
                // logging.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in RN7211.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Sets the Object based on the Row string of ASCII data.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public int SetValue(string data)
        {
            // iCount starts at 1, so arrData[0] of the row is skipped. arrData is initialised
            // before the try because the return after it reads arrData.
            int iCount = 1; string[] arrData = new string[0];
            try
            {
                // RemoveEmptyEntries drops empty fields, so an empty value shifts every later
                // field one slot to the left. The row needs at least 15 non-empty fields (indices
                // 0 through 14); fewer makes an index read throw IndexOutOfRangeException, which
                // is logged with the row and rethrown. A null row fails at Split in the same way.
                arrData = data.Split(Constants.PipeSymbol, StringSplitOptions.RemoveEmptyEntries);
                // The first four values go to the nested Header, not to this object's own fields;
                // Header.TranCode and this.TranCode are separate values.
                this.Header.SessionID = arrData[iCount++];
                this.Header.TranCode = Utility.GetInt32(arrData[iCount++]);
                this.Header.RequestId = arrData[iCount++];
                this.Header.CompressionIndicator = arrData[iCount++];
                this.Exchange = arrData[iCount++];
                this.DateTime = Utility.GetDateTimeInt64(arrData[iCount++]);
                this.TranCode = Utility.GetInt32(arrData[iCount++]);
                this.ScripCode = Utility.GetInt32(arrData[iCount++]);
                this.BidQuantity = Utility.GetInt32(arrData[iCount++]);
                this.BidPrice = Utility.GetCurrencyPriceInt32(arrData[iCount++]);
                this.OfferQuantity = Utility.GetInt32(arrData[iCount++]);
                this.OfferPrice = Utility.GetCurrencyPriceInt32(arrData[iCount++]);
                this.TotalBuyQuantity = Utility.GetDouble(arrData[iCount++]);
                this.TotalSellQuantity = Utility.GetDouble(arrData[iCount++]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in RN7211.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // Returns the count of non-empty fields found, for example 15 for a minimal row;
            // fields beyond index 14 are counted but otherwise ignored.
            return arrData.Length;
        }

        /// <summary>
        /// Converts the Structure to a readable string delimited with |.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The header's text is appended with no separator of its own before Exchange. Each
                // later field, including the last, is followed by PipeSeperator before
                // EndDelimiter is added.
                sb.Append(this.Header.ToString()).
                    Append(this.Exchange).Append(Constants.PipeSeperator).
                    Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator).
                    Append(this.TranCode).Append(Constants.PipeSeperator).
                    Append(this.ScripCode).Append(Constants.PipeSeperator).
                    Append(this.BidQuantity).Append(Constants.PipeSeperator).
                    Append(Utility.GetCurrencyPrice(this.BidPrice)).Append(Constants.PipeSeperator).
                    Append(this.OfferQuantity).Append(Constants.PipeSeperator).
                    Append(Utility.GetCurrencyPrice(this.OfferPrice)).Append(Constants.PipeSeperator).
                    Append(this.TotalBuyQuantity).Append(Constants.PipeSeperator).
                    Append(this.TotalSellQuantity).Append(Constants.PipeSeperator).
                    Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format(
                    "Exception in RN7211.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            // The string is returned only after the try, so a failure rethrows rather than
            // returning a partial string.
            return sb.ToString();
        }
        #endregion
    }
}
