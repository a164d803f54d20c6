/*
 * Holds one scrip's market picture (prices, quantities, flags, circuit limits, yearly range and
 * trade times) and converts it between a length-prefixed binary message, a pipe-delimited string,
 * and display or lookup output. StructToByteArray writes the fields in one order: total size,
 * header length, header bytes, then the body fields. ByteToStruct reads them back in that same
 * order. SetValue parses the string form in the same body order after four header values. ToString
 * emits the fields pipe-separated, and GetPropertyValue and GetPropertyValueNew fetch single
 * values by property name or by numeric index; every one of these methods catches and logs its own
 * exceptions, so failures show up as empty or partial results rather than thrown errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// To broadcast market picture details of a scrip
    /// </summary>
    [Serializable]
    public partial class BC7208 : I7208, IStruct, IStructBase
    {
        #region Members

        /// <summary>
        /// Total message length, set when StructToByteArray computes the buffer and when
        /// ByteToStruct reads the first field; it counts itself, the header-length field, the
        /// header and the body, and ByteToStruct stores it without comparing it to the array
        /// length.
        /// </summary>
        int Size;

        #endregion

        #region Properties

        /// <summary>
        /// Created in the constructor so SetValue and ByteToStruct can fill it directly; its binary
        /// length can vary, which is why the message carries that length just ahead of the header
        /// bytes.
        /// </summary>
        public Header Header { get; set; }

        public string Exchange { get; set; }

        /// <summary>
        /// Held as a double: 8 raw bytes in the binary form and the result of
        /// Utility.GetDateTimeInt64 in SetValue, turned back into text with Utility.GetDateTime;
        /// the other time properties below work the same way.
        /// </summary>
        public double DateTime { get; set; }

        public int TranCode { get; set; }

        public int ScripCode { get; set; }

        /// <summary>
        /// Prices here and in the other price properties are ints; SetValue converts text with
        /// Utility.GetPriceInt32 and ToString and GetPropertyValueNew convert back with
        /// Utility.GetPrice, so the stored number is whatever those helpers define rather than the
        /// displayed text.
        /// </summary>
        public int OpenPrice { get; set; }

        public int ClosePrice { get; set; }

        public int HighPrice { get; set; }

        public int LowPrice { get; set; }

        /// <summary>
        /// The only field stored as a short, so it takes ShortLength bytes; changing its type
        /// shifts every later offset that ByteToStruct reads.
        /// </summary>
        public short NoOfTrades { get; set; }

        public int Volume { get; set; }

        public int Value { get; set; }

        public int LastTradeQuantity { get; set; }

        public int LastTradePrice { get; set; }

        /// <summary>
        /// These two quantities are doubles, unlike the int quantities; each occupies DoubleLength
        /// bytes, and ToString appends them with the current culture's number formatting.
        /// </summary>
        public double TotalBuyQuantity { get; set; }

        public double TotalSellQuantity { get; set; }

        /// <summary>
        /// This and the next three flags are one character each: one byte is requested when writing
        /// and ByteToStruct decodes one ASCII byte, so anything past the first character is lost
        /// after a round trip.
        /// </summary>
        public string IsTradeValue { get; set; }

        public string Trend { get; set; }

        public string IsSun { get; set; }

        public string IsAllOrNone { get; set; }

        public int LowerCktLimit { get; set; }

        public int UpperCktLimit { get; set; }

        public int WeightedAverage { get; set; }

        public int BestBuyRate { get; set; }

        public int TotBuyQty1 { get; set; }

        public int BestSellRate1 { get; set; }

        public int TotSellQty1 { get; set; }

        public double LastTradedTime { get; set; }

        public int YearlyHigh { get; set; }

        public int YearlyLow { get; set; }

        public double PreviousLastTradedTime { get; set; }

        public int PreviousLastTradeQuantity { get; set; }

        public int SettlementPrice { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public BC7208()
        {
            Header = new Header();
        }
        #endregion

        #region IStruct members

        /// <summary>
        /// To populate bytearray
        /// </summary>
        public byte[] StructToByteArray()
        {
            int iPos = 0;
            try
            {
                // The header is serialized first because its length is needed to size the buffer
                // and is written into the message.
                byte[] bHeader = Header.StructToByteArray();
                int iHeaderLen = bHeader.Length;

                List<byte[]> lstByteArr = new List<byte[]>();

                // Size covers both leading int fields, the header and a fixed 138-byte body; for a
                // header of H bytes this is 2 × IntLength + H + 138. If the parts copied below add
                // up to more than Size, BlockCopy throws and the catch returns an empty array.
                Size = Constants.IntLength + Constants.IntLength + iHeaderLen + 138;
                byte[] bBC7208 = new byte[Size];

                // ByteToStruct reads the fields in the order they are added here, and SetValue
                // uses the same body order, so a field added or moved here must be moved there
                // too; BitConverter uses the machine's byte order, so writer and reader must share
                // endianness.
                lstByteArr.Add(BitConverter.GetBytes(Size));
                lstByteArr.Add(BitConverter.GetBytes(iHeaderLen));
                lstByteArr.Add(bHeader);
                // Exchange is forced into 2 bytes, matching the 2 ASCII bytes ByteToStruct reads
                // back.
                lstByteArr.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                lstByteArr.Add(BitConverter.GetBytes(DateTime));
                lstByteArr.Add(BitConverter.GetBytes(TranCode));
                lstByteArr.Add(BitConverter.GetBytes(ScripCode));
                lstByteArr.Add(BitConverter.GetBytes(OpenPrice));
                lstByteArr.Add(BitConverter.GetBytes(ClosePrice));
                lstByteArr.Add(BitConverter.GetBytes(HighPrice));
                lstByteArr.Add(BitConverter.GetBytes(LowPrice));
                lstByteArr.Add(BitConverter.GetBytes(NoOfTrades));
                lstByteArr.Add(BitConverter.GetBytes(Volume));
                lstByteArr.Add(BitConverter.GetBytes(Value));
                lstByteArr.Add(BitConverter.GetBytes(LastTradeQuantity));
                lstByteArr.Add(BitConverter.GetBytes(LastTradePrice));
                lstByteArr.Add(BitConverter.GetBytes(TotalBuyQuantity));
                lstByteArr.Add(BitConverter.GetBytes(TotalSellQuantity));
                lstByteArr.Add(Utility.ConvertCharFrom16to8bit(IsTradeValue,1));
                lstByteArr.Add(Utility.ConvertCharFrom16to8bit(Trend,1));
                lstByteArr.Add(Utility.ConvertCharFrom16to8bit(IsSun,1));
                lstByteArr.Add(Utility.ConvertCharFrom16to8bit(IsAllOrNone, 1));
                lstByteArr.Add(BitConverter.GetBytes(LowerCktLimit));
                lstByteArr.Add(BitConverter.GetBytes(UpperCktLimit));
                lstByteArr.Add(BitConverter.GetBytes(WeightedAverage));
                lstByteArr.Add(BitConverter.GetBytes(BestBuyRate));
                lstByteArr.Add(BitConverter.GetBytes(TotBuyQty1));
                lstByteArr.Add(BitConverter.GetBytes(BestSellRate1));
                lstByteArr.Add(BitConverter.GetBytes(TotSellQty1));
                lstByteArr.Add(BitConverter.GetBytes(LastTradedTime));
                lstByteArr.Add(BitConverter.GetBytes(YearlyHigh));
                lstByteArr.Add(BitConverter.GetBytes(YearlyLow));
                lstByteArr.Add(BitConverter.GetBytes(PreviousLastTradedTime));
                lstByteArr.Add(BitConverter.GetBytes(PreviousLastTradeQuantity));
                lstByteArr.Add(BitConverter.GetBytes(SettlementPrice));

                //Concatinate all bytes to one
                foreach (byte[] b in lstByteArr)
                {
                    // Each part is copied at the running offset; any bytes of the buffer after the
                    // last part stay zero.
                    System.Buffer.BlockCopy(b, 0, bBC7208, iPos, b.Length);
                    iPos += b.Length;
                }
                return bBC7208;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in BC7208.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                // On failure callers get an empty array rather than null, so a zero length is the
                // failure signal.
                return new byte[0];
            }
        }

        /// <summary>
        /// To populate Struct from bytearray
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int iPos = 0;

                // Offsets are advanced by hand after each read, following the write order of
                // StructToByteArray. If the array is null or too short, BitConverter or Encoding
                // throws and the exception is logged; properties read before that point keep their
                // new values and later ones keep their old values.
                Size = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;

                // The header length is taken from the message itself, so a header of any length is
                // skipped correctly, provided the writer recorded its length.
                int iHeaderLen = BitConverter.ToInt32(byteData, iPos);
                iPos += 4;
                this.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, iPos, iHeaderLen));
                iPos += iHeaderLen;
                // Exchange and the one-character flags are decoded as ASCII, the counterpart of
                // the 8-bit conversion used when writing.
                Exchange = Encoding.ASCII.GetString(byteData, iPos, 2);
                iPos += 2;
                DateTime = BitConverter.ToDouble(byteData, iPos);
                iPos += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                ScripCode = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                OpenPrice = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                ClosePrice = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                HighPrice = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                LowPrice = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                NoOfTrades = BitConverter.ToInt16(byteData, iPos);
                iPos += Constants.ShortLength;
                Volume = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                Value = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                LastTradeQuantity = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                LastTradePrice = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                TotalBuyQuantity = BitConverter.ToDouble(byteData, iPos);
                iPos += Constants.DoubleLength;
                TotalSellQuantity = BitConverter.ToDouble(byteData, iPos);
                iPos += Constants.DoubleLength;
                IsTradeValue = Encoding.ASCII.GetString(byteData, iPos, 1);
                iPos++;
                Trend = Encoding.ASCII.GetString(byteData, iPos, 1);
                iPos++;
                IsSun = Encoding.ASCII.GetString(byteData, iPos, 1);
                iPos++;
                IsAllOrNone = Encoding.ASCII.GetString(byteData, iPos, 1);
                iPos++;
                LowerCktLimit = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                UpperCktLimit = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                WeightedAverage = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                BestBuyRate = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                TotBuyQty1 = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                BestSellRate1 = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                TotSellQty1 = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                LastTradedTime = BitConverter.ToDouble(byteData, iPos);
                iPos += Constants.DoubleLength;
                YearlyHigh = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                YearlyLow = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                PreviousLastTradedTime = BitConverter.ToDouble(byteData, iPos);
                iPos += Constants.DoubleLength;
                PreviousLastTradeQuantity = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                SettlementPrice = BitConverter.ToInt32(byteData, iPos);
                // Reading stops after SettlementPrice, so any bytes after it, including padding up
                // to Size, are ignored.
                iPos += Constants.IntLength;                
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in BC7208.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// To populate Struct from string
        /// </summary>
        public int SetValue(string data)
        {
            string[] arrData = new string[0];
            try
            {
                int iCtr = 1;//Start from 1 since first item is for total number of pipes

                // Fields are taken by position: the four header values at indices 1 to 4, then the
                // 32 body values in binary order ending at index 36, so a complete message must
                // split into at least 37 parts.
                arrData = data.Split(Constants.PipeSymbol);
                this.Header.SessionID = arrData[iCtr++];
                // Header.TranCode comes from its own text field and stays independent of the body
                // TranCode read a few fields later.
                this.Header.TranCode = Utility.GetInt32(arrData[iCtr++]);
                this.Header.RequestId = arrData[iCtr++];
                this.Header.CompressionIndicator = arrData[iCtr++];
                Exchange = arrData[iCtr++];
                DateTime = Utility.GetDateTimeInt64(arrData[iCtr++]);
                TranCode = Utility.GetInt32(arrData[iCtr++]);
                ScripCode = Utility.GetInt32(arrData[iCtr++]);
                // Price fields go through GetPriceInt32 while counts and codes go through
                // GetInt32, so each field must keep its matching helper when the order is changed.
                OpenPrice = Utility.GetPriceInt32(arrData[iCtr++]);
                ClosePrice = Utility.GetPriceInt32(arrData[iCtr++]);
                HighPrice = Utility.GetPriceInt32(arrData[iCtr++]);
                LowPrice = Utility.GetPriceInt32(arrData[iCtr++]);
                NoOfTrades = Utility.GetInt16(arrData[iCtr++]);
                Volume = Utility.GetInt32(arrData[iCtr++]);
                Value = Utility.GetInt32(arrData[iCtr++]);
                LastTradeQuantity = Utility.GetInt32(arrData[iCtr++]);
                LastTradePrice = Utility.GetPriceInt32(arrData[iCtr++]);
                TotalBuyQuantity = Utility.GetDouble(arrData[iCtr++]);
                TotalSellQuantity = Utility.GetDouble(arrData[iCtr++]);
                IsTradeValue = arrData[iCtr++];
                Trend = arrData[iCtr++];
                IsSun = arrData[iCtr++];
                IsAllOrNone = arrData[iCtr++];
                LowerCktLimit = Utility.GetPriceInt32(arrData[iCtr++]);
                UpperCktLimit = Utility.GetPriceInt32(arrData[iCtr++]);
                WeightedAverage = Utility.GetPriceInt32(arrData[iCtr++]);
                BestBuyRate = Utility.GetPriceInt32(arrData[iCtr++]);
                TotBuyQty1 = Utility.GetInt32(arrData[iCtr++]);
                BestSellRate1 = Utility.GetPriceInt32(arrData[iCtr++]);
                TotSellQty1 = Utility.GetInt32(arrData[iCtr++]);
                LastTradedTime = Utility.GetDateTimeInt64(arrData[iCtr++]);
                YearlyHigh = Utility.GetPriceInt32(arrData[iCtr++]);
                YearlyLow = Utility.GetPriceInt32(arrData[iCtr++]);
                PreviousLastTradedTime = Utility.GetDateTimeInt64(arrData[iCtr++]);
                PreviousLastTradeQuantity = Utility.GetInt32(arrData[iCtr++]);
                SettlementPrice = Utility.GetPriceInt32(arrData[iCtr++]);
            }
            catch (Exception ex)
            {
                // A short message raises IndexOutOfRangeException after the earlier fields are
                // already set; a null string fails in Split and leaves arrData as the empty array.
                FeedStructuresLogger.Instance.LogException(
                    string.Format("Exception in BC7208.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
            }
            // The part count is returned even after a failure: a null input yields 0 and a short
            // message yields fewer than 37, which lets the caller detect incomplete data.
            return arrData.Length;
        }

        /// <summary>
        /// To display values
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbMF = new StringBuilder();
            try
            {
                // Header text comes first, then the body fields in binary order, each followed by
                // PipeSeperator, with EndDelimiter after the final separator; prices and times are
                // converted to display form with GetPrice and GetDateTime.
                sbMF.Append(Header.ToString())
                    .Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime).ToString()).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator)
                    .Append(ScripCode).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(OpenPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(ClosePrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(HighPrice)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LowPrice)).Append(Constants.PipeSeperator)
                    .Append(NoOfTrades).Append(Constants.PipeSeperator)
                    .Append(Volume).Append(Constants.PipeSeperator)
                    .Append(Value).Append(Constants.PipeSeperator)
                    .Append(LastTradeQuantity).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LastTradePrice)).Append(Constants.PipeSeperator)
                    .Append(TotalBuyQuantity).Append(Constants.PipeSeperator)
                    .Append(TotalSellQuantity).Append(Constants.PipeSeperator)
                    .Append(IsTradeValue).Append(Constants.PipeSeperator)
                    .Append(Trend).Append(Constants.PipeSeperator)
                    .Append(IsSun).Append(Constants.PipeSeperator)
                    .Append(IsAllOrNone).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(LowerCktLimit)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(UpperCktLimit)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(WeightedAverage)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(BestBuyRate)).Append(Constants.PipeSeperator)
                    .Append(TotBuyQty1).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(BestSellRate1)).Append(Constants.PipeSeperator)
                    .Append(TotSellQty1).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(LastTradedTime)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(YearlyHigh)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(YearlyLow)).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(PreviousLastTradedTime)).Append(Constants.PipeSeperator)
                    .Append(PreviousLastTradeQuantity).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(SettlementPrice)).Append(Constants.PipeSeperator)
                    .Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                // If a conversion throws, the text appended so far is still returned.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in BC7208.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            return sbMF.ToString();
        }

        
        #endregion

        #region Explicit members

        public object GetPropertyValue(string propertyName)
        {
            object oValue = null;
            try
            {
                // Looks up a public property by its exact, case-sensitive name; for an unknown
                // name GetProperty returns null, the resulting NullReferenceException is logged
                // and null is returned.
                oValue = typeof(BC7208).GetProperty(propertyName).GetValue(this, null);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in BC7208.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            return oValue;
        }

        public string GetPropertyValueNew(int propIdx)
        {
            string sValue = string.Empty;
            try
            {
                // Maps a numeric field index to a display string; the order of the cases does not
                // matter. An index with no case, or with an empty case such as 3, 7 or 20, returns
                // string.Empty.
                switch (propIdx)
                {
                    case 1://Exchange
                        sValue = Exchange;
                        break;
                    case 0://RequestType
                        // Only the codes BC and BF map to a name; any other exchange code leaves
                        // the result empty.
                        if (Exchange == "BC")
                            sValue = "BSE";
                        if (Exchange == "BF")
                            sValue = "BSEFO";
                        break;
                    case 2://InstrumentToken
                        sValue = ScripCode.ToString();
                        break;
                    case 3://Exch + InstToken
                        break;
                    case 4://ChangePer 
                        // Cases 4 and 5 return the same pair, the last trade price and the close
                        // price joined by CommaSeperator, so any percentage or difference is
                        // computed by the caller.
                        sValue = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator +
                                Utility.GetPrice(ClosePrice);
                        break;
                    case 5://Change
                        sValue = Utility.GetPrice(LastTradePrice) + Constants.CommaSeperator +
                                Utility.GetPrice(ClosePrice);
                        break;
                    case 6://AvgPrice
                        sValue = Utility.GetPrice(WeightedAverage);
                        break;
                    case 7://BPQty
                        break;
                    case 8://LTQty
                        sValue = LastTradeQuantity.ToString();
                        break;
                    case 9://LTPrice
                        sValue = Utility.GetPrice(LastTradePrice);
                        break;
                    case 10://PQty2
                        // On the buy side, index 10 gives the quantity and 11 the rate; on the
                        // sell side, 13 gives the quantity and 12 the rate.
                        sValue = TotBuyQty1.ToString();
                        break;
                    case 11://PPrice2
                        sValue = Utility.GetPrice(BestBuyRate);
                        break;
                    case 13://SQty2
                        sValue = TotSellQty1.ToString();
                        break;
                    case 12://SPrice2
                        sValue = Utility.GetPrice(BestSellRate1);
                        break;
                    case 14://OpenPrice
                        sValue = Utility.GetPrice(OpenPrice);
                        break;
                    case 15://High
                        sValue = Utility.GetPrice(HighPrice);
                        break;
                    case 16://Low
                        sValue = Utility.GetPrice(LowPrice);
                        break;
                    case 17://PrevClosePrice/CloseRate
                        sValue = Utility.GetPrice(ClosePrice);
                        break;
                    case 18://YearLow
                        sValue = Utility.GetPrice(YearlyLow);
                        break;
                    case 19://YearHigh
                        sValue = Utility.GetPrice(YearlyHigh);
                        break;
                    case 20://UnderLyingToken
                        break;
                    case 21://LTTime   
                        // Indices 21 and 22 both report LastTradedTime.
                        sValue = Utility.GetDateTime(LastTradedTime);
                        break;
                    case 22://LastUpdateTime
                        sValue = Utility.GetDateTime(LastTradedTime);
                        break;
                    case 26://InstrumentIdentifier
                        break;
                    case 27://BuyOrderLevel
                        break;
                    case 28://SellOrderLevel
                        break;
                    case 29://Mode
                        break;
                    case 30://CondType
                        break;
                    case 31://Preopen
                        break;
                    case 32://ExpiryDate
                        break;
                    case 33://unused + name
                        break;
                    case 34://LTTVAl
                        // Returns Volume and the weighted average price as two comma-separated
                        // values rather than a single computed total.
                        sValue = Volume + Constants.CommaSeperator +
                                Utility.GetPrice(WeightedAverage);
                        break;
                    case 35://IntvalInMin
                        break;
                    case 36://UppCktLimit
                        sValue = Utility.GetPrice(UpperCktLimit);
                        break;
                    case 37://LowerCktLimit
                        sValue = Utility.GetPrice(LowerCktLimit);
                        break;
                    case 23://Volume
                        sValue = Volume.ToString();
                        break;
                    case 24://TotalBuyQty
                        sValue = TotalBuyQuantity.ToString();
                        break;
                    case 25://TotalSellQty
                        sValue = TotalSellQuantity.ToString();
                        break;
                    case 54://Close/Settlement price
                        // Index 54 is the only index outside the range 0 to 37 that this switch
                        // handles.
                        sValue = Utility.GetPrice(SettlementPrice);
                        break;
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in BC7208.GetPropertyValueNew() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            return sValue;
        }


        #endregion
    }
}
