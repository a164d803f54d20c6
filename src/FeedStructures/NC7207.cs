/*
 * Holds one index-statistics record and converts it between pipe-delimited text, a length-prefixed
 * binary block and outbound text. SetValue and ByteToStruct each clear ADSData and then refill the
 * properties from their input, with Header parsing its own part first. GetString, ToString and
 * StructToByteArray write the same properties back in the same field order. The binary layout is a
 * total-size int, a header-size int, the header bytes, a 91-byte fixed body ending in a record
 * count, then 22 bytes per ADS record, so StructToByteArray and ByteToStruct must stay in step
 * field by field. GetPropertyValueNew returns selected fields by a numeric property index.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    [Serializable]
    public class NC7207 : I7207, IStruct, IStructBase
    {
        #region LOCAL VARIABLES
        /// <summary>
        /// Total byte length of the binary form: read from the first four bytes by ByteToStruct and
        /// recomputed by StructToByteArray before the output buffer is allocated.
        /// </summary>
        private int Size;
        #endregion

        #region PUBLIC PROPERTIES
        public Header Header { get; set; }
        public string Exchange { get; set; }
        /// <summary>
        /// Kept as a double: SetValue converts the text with Utility.GetDateTimeInt64, the binary
        /// form stores the raw 8-byte double, and the text writers format it back with
        /// Utility.GetDateTime.
        /// </summary>
        public double DateTime { get; set; }
        public int TranCode { get; set; }
        public int NoRecs { get; set; }
        public int IndexCode { get; set; }
        public string IndexName { get; set; }
        /// <summary>
        /// The fields parsed with Utility.GetPriceInt32 (the index values, PercentChange, the
        /// yearly range and MarketCapitalisation) hold integers in the scale that function
        /// produces. They are turned back into text with Utility.GetPrice and stored unchanged in
        /// the binary form.
        /// </summary>
        public int CurrentValue { get; set; }
        public int HighIndexValue { get; set; }
        public int LowIndexValue { get; set; }
        public int OpeningIndex { get; set; }
        public int ClosingIndex { get; set; }
        public int PercentChange { get; set; }
        public int YearlyHigh { get; set; }
        public int YearlyLow { get; set; }
        public int NoOfUpmoves { get; set; }
        public int NoOfDownmoves { get; set; }
        public int MarketCapitalisation { get; set; }
        public string NetChangeIndicator { get; set; }
        /// <summary>
        /// Per-exchange breakdown records. Both parsers clear the list first, so a reused instance
        /// does not keep entries from an earlier message. GetString writes every entry, while
        /// ToString writes only the ones that match Exchange.
        /// </summary>
        public List<ADS> ADSData { get; set; }
        public bool SendAds { get; set; }
        #endregion

        /// <summary>
        /// Header and ADSData are created here because every conversion method dereferences them
        /// without a null check.
        /// </summary>
        public NC7207()
        {
            this.Header = new Header();
            this.ADSData = new List<ADS>();
        }
        #region Interface Methods
        /// <summary>
        /// Parses a pipe-delimited message into this object and returns the number of fields after
        /// splitting. Trailing end-delimiter characters are trimmed first so they do not end up
        /// inside the last field. Any failure is logged with the raw data and rethrown, and
        /// properties set before the failure keep their new values.
        /// </summary>
        public int SetValue(string data)
        {
            int index = 1;
            string[] arr = new string[0];
            try
            {
                this.ADSData.Clear();
                arr = data.TrimEnd(Constants.EndDelimiterSymbol).Split(Constants.PipeSymbol);
                // Header parses the untrimmed string itself, starting at field 1, and field 0 is
                // not read here. The next four slots belong to the header, so the body starts at
                // arr[5].
                this.Header.SetValue(data, index);
                index = index + 4;
                this.Exchange = arr[index++];
                this.DateTime = Utility.GetDateTimeInt64(arr[index++]);
                this.TranCode = Utility.GetInt32(arr[index++]);
                this.NoRecs = Utility.GetInt32(arr[index++]);
                this.IndexCode = Utility.GetInt32(arr[index++]);
                this.IndexName = arr[index++];
                this.CurrentValue = Utility.GetPriceInt32(arr[index++]);
                this.HighIndexValue = Utility.GetPriceInt32(arr[index++]);
                this.LowIndexValue = Utility.GetPriceInt32(arr[index++]);
                this.OpeningIndex = Utility.GetPriceInt32(arr[index++]);
                this.ClosingIndex = Utility.GetPriceInt32(arr[index++]);
                this.PercentChange = Utility.GetPriceInt32(arr[index++]);
                this.YearlyHigh = Utility.GetPriceInt32(arr[index++]);
                this.YearlyLow = Utility.GetPriceInt32(arr[index++]);
                this.NoOfUpmoves = Utility.GetInt32(arr[index++]);
                this.NoOfDownmoves = Utility.GetInt32(arr[index++]);
                this.MarketCapitalisation = Utility.GetPriceInt32(arr[index++]);
                this.NetChangeIndicator = arr[index++];
                // Every field left after NetChangeIndicator is read in groups of five (exchange
                // code, turnover, advance, decline, same), one ADS record per group. Example: the
                // header and the 18 fixed fields end at index 23, so a message with 33 fields
                // gives slots 23 to 32 as two records and the loop stops at 33. A final group with
                // fewer than five fields makes arr[index++] throw IndexOutOfRangeException. The
                // outer handler rethrows it, and the records before that group stay in ADSData.
                while (arr.Length > index)
                {
                    try
                    {
                        ADS objNCADS = new ADS();
                        objNCADS.ExchangeCode = arr[index++];
                        objNCADS.Turnover = Utility.GetPriceInt64(arr[index++]);
                        objNCADS.Advance = Utility.ConvertStringIntToInt32(arr[index++]);
                        objNCADS.Decline = Utility.ConvertStringIntToInt32(arr[index++]);
                        objNCADS.Same = Utility.ConvertStringIntToInt32(arr[index++]);
                        this.ADSData.Add(objNCADS);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7207.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            return arr.Length;
        }
        /// <summary>
        /// Writes the full record as pipe-delimited text: header text, each fixed field followed by
        /// a pipe, every ADS entry's own text in list order, then the end delimiter. Unlike
        /// ToString, it does not filter ADSData by exchange.
        /// </summary>
        public string GetString()
        {
            StringBuilder toStringData = new StringBuilder();
            try
            {
                toStringData.Length = 0;
                toStringData.Append(this.Header.ToString());
                toStringData.Append(this.Exchange).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator);
                toStringData.Append(this.TranCode).Append(Constants.PipeSeperator);
                toStringData.Append(this.NoRecs).Append(Constants.PipeSeperator);
                toStringData.Append(this.IndexCode).Append(Constants.PipeSeperator);
                toStringData.Append(this.IndexName).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.CurrentValue)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.HighIndexValue)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.LowIndexValue)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.OpeningIndex)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.ClosingIndex)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.PercentChange)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.YearlyHigh)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.YearlyLow)).Append(Constants.PipeSeperator);
                toStringData.Append(this.NoOfUpmoves).Append(Constants.PipeSeperator);
                toStringData.Append(this.NoOfDownmoves).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.MarketCapitalisation)).Append(Constants.PipeSeperator);
                toStringData.Append(this.NetChangeIndicator).Append(Constants.PipeSeperator);
                for (int i = 0; i < this.ADSData.Count; i++)
                    toStringData.Append(this.ADSData[i].ToString());
                toStringData.Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7207.GetString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return toStringData.ToString();
        }
        /// <summary>
        /// Writes the same fields in the same order as GetString, and only the ADS section differs.
        /// </summary>
        public override string ToString()
        {
            StringBuilder toStringData = new StringBuilder();
            try
            {
                toStringData.Append(this.Header.ToString());
                toStringData.Append(this.Exchange).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator);
                toStringData.Append(this.TranCode).Append(Constants.PipeSeperator);
                toStringData.Append(this.NoRecs).Append(Constants.PipeSeperator);
                toStringData.Append(this.IndexCode).Append(Constants.PipeSeperator);
                toStringData.Append(this.IndexName).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.CurrentValue)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.HighIndexValue)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.LowIndexValue)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.OpeningIndex)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.ClosingIndex)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.PercentChange)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.YearlyHigh)).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.YearlyLow)).Append(Constants.PipeSeperator);
                toStringData.Append(this.NoOfUpmoves).Append(Constants.PipeSeperator);
                toStringData.Append(this.NoOfDownmoves).Append(Constants.PipeSeperator);
                toStringData.Append(Utility.GetPrice(this.MarketCapitalisation)).Append(Constants.PipeSeperator);
                toStringData.Append(this.NetChangeIndicator).Append(Constants.PipeSeperator);
                // Only ADS entries tied to the current exchange are written. For "NC" that is the
                // "NC" entry and then the "NF" entry, and for "BC" the "BC" entry and then "BF".
                // Any other Exchange writes no entries. Find returns the first match, so later
                // duplicates are dropped, and this code sets the output order, not the list.
                // Example: with Exchange "NC" and ADSData [NF, XX, NC], the text gets NC and then
                // NF, and XX is left out.
                switch (this.Exchange)
                {
                    case "NC":
                        ADS obj = this.ADSData.Find(x => x.ExchangeCode == this.Exchange);
                        if (obj != null)
                            toStringData.Append(obj.ToString());
                        obj = this.ADSData.Find(x => x.ExchangeCode == "NF");
                        if (obj != null)
                            toStringData.Append(obj.ToString());
                        break;
                    case "BC":
                        ADS adsObj = this.ADSData.Find(x => x.ExchangeCode == this.Exchange);
                        if (adsObj != null)
                            toStringData.Append(adsObj.ToString());
                        adsObj = this.ADSData.Find(x => x.ExchangeCode == "BF");
                        if (adsObj != null)
                            toStringData.Append(adsObj.ToString());
                        break;
                }
                toStringData.Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7207.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return toStringData.ToString();
        }
        /// <summary>
        /// Returns one field as text for a property index. Any index not listed (6 to 8, 10 to 13,
        /// 20, negatives and anything above 22) gives a single space. Index 0 always gives the
        /// constant "NSE" whatever Exchange holds. Indexes 4 and 5 both give the current and
        /// closing values joined by a comma, and 21 and 22 both give the formatted date-time.
        /// Unlike the other methods, this one logs an exception without rethrowing it and returns
        /// the single space.
        /// </summary>
        public string GetPropertyValueNew(int propIdx)
        {
            string value = Constants.SingleSpace;
            try
            {
                switch (propIdx)
                {
                    case 0:
                        value = "NSE";
                        break;
                    case 1:
                        value = this.Exchange;
                        break;
                    case 2:
                        value = this.IndexCode.ToString();
                        break;
                    case 3:
                        value = this.IndexName;
                        break;
                    case 9:
                        value = Utility.GetPrice(this.CurrentValue);
                        break;
                    case 14:
                        value = Utility.GetPrice(this.OpeningIndex);
                        break;
                    case 15:
                        value = Utility.GetPrice(this.HighIndexValue);
                        break;
                    case 16:
                        value = Utility.GetPrice(this.LowIndexValue);
                        break;
                    case 17:
                        value = Utility.GetPrice(this.ClosingIndex);
                        break;
                    case 4:
                        value = Utility.GetPrice(this.CurrentValue) + Constants.CommaSeperator + Utility.GetPrice(this.ClosingIndex);
                        break;
                    case 5:
                        value = Utility.GetPrice(this.CurrentValue) + Constants.CommaSeperator + Utility.GetPrice(this.ClosingIndex);
                        break;
                    case 19:
                        value = Utility.GetPrice(this.YearlyLow);
                        break;
                    case 21:
                        value = Utility.GetDateTime(this.DateTime);
                        break;
                    case 22:
                        value = Utility.GetDateTime(this.DateTime);
                        break;
                    case 18:
                        value = Utility.GetPrice(this.YearlyHigh);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7207.GetPropertyValueNew() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            return value;
        }
        /// <summary>
        /// Decodes the binary form written by StructToByteArray, reading each field at a running
        /// offset in the same order. A buffer shorter than the offsets need makes BitConverter or
        /// Encoding throw, and the exception is logged and rethrown.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                this.ADSData.Clear();
                int index = 0;
                this.Size = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                // The header length comes from the block itself, so the slice handed to
                // Header.ByteToStruct matches whatever length StructToByteArray wrote.
                int headerSize = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, index, headerSize));
                index = index + headerSize;
                // The exchange code is exactly 2 ASCII bytes, which matches the 2-byte field
                // StructToByteArray writes.
                this.Exchange = System.Text.Encoding.ASCII.GetString(byteData, index, 2);
                index = index + 2;
                this.DateTime = BitConverter.ToDouble(byteData, index);
                index = index + Constants.DoubleLength;
                this.TranCode = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.NoRecs = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.IndexCode = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                // The index name fills a fixed 20-byte slot, and TrimEnd below removes its
                // trailing white-space padding.
                this.IndexName = System.Text.Encoding.ASCII.GetString(byteData, index, 20);
                index = index + 20;
                this.IndexName = this.IndexName.TrimEnd();
                this.CurrentValue = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.HighIndexValue = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.LowIndexValue = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.OpeningIndex = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.ClosingIndex = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.PercentChange = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.YearlyHigh = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.YearlyLow = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.NoOfUpmoves = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.NoOfDownmoves = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.MarketCapitalisation = BitConverter.ToInt32(byteData, index);
                index = index + Constants.IntLength;
                this.NetChangeIndicator = System.Text.Encoding.ASCII.GetString(byteData, index, 1);
                index++;
                // The record count follows the 1-byte indicator. Each record is then 22 bytes: a
                // 2-byte code, an 8-byte turnover and three 4-byte counts.
                int count = BitConverter.ToInt32(byteData, index);
                index = index + 4;
                for (int i = 0; i < count; i++)
                {
                    ADS objNCADS = new ADS();
                    objNCADS.ExchangeCode = System.Text.Encoding.ASCII.GetString(byteData, index, 2);
                    index = index + 2;
                    objNCADS.Turnover = BitConverter.ToInt64(byteData, index);
                    index = index + Constants.LongLength;
                    objNCADS.Advance = BitConverter.ToInt32(byteData, index);
                    index = index + Constants.IntLength;
                    objNCADS.Decline = BitConverter.ToInt32(byteData, index);
                    index = index + Constants.IntLength;
                    objNCADS.Same = BitConverter.ToInt32(byteData, index);
                    index = index + Constants.IntLength;
                    this.ADSData.Add(objNCADS);
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7207.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        /// <summary>
        /// Builds the binary form by collecting each field's bytes in order and copying them back
        /// to back into one buffer sized in advance.
        /// </summary>
        public byte[] StructToByteArray()
        {
            List<byte[]> lstByte = new List<byte[]>();
            byte[] headerbyte = this.Header.StructToByteArray();
            int headerSize = headerbyte.Length;
            // With 4-byte ints, 91 is the fixed body from Exchange through the record count: 2 + 8
            // + 3×4 + 20 + 11×4 + 1 + 4. Each ADS record adds 22, and the extra 4 is the
            // header-size int. Example: a 30-byte header and two records give 4 + 30 + 4 + 91 + 44
            // = 173 bytes. The string helpers must return exactly 2, 20 and 1 bytes, and each ADS
            // record exactly 22. Otherwise BlockCopy throws when a piece overflows the buffer, or
            // zero bytes are left at the end.
            this.Size = Constants.IntLength + headerSize + 4/*Header Size*/ + 91 + (this.ADSData.Count * 22);
            byte[] dataStream = new byte[this.Size];
            try
            {
                // The size and the header length lead the block, matching the two ints
                // ByteToStruct reads first.
                lstByte.Add(BitConverter.GetBytes(this.Size));
                lstByte.Add(BitConverter.GetBytes(headerSize));
                lstByte.Add(headerbyte);
                lstByte.Add(Utility.ConvertCharFrom16to8bit(this.Exchange, 2));
                lstByte.Add(BitConverter.GetBytes(this.DateTime));
                lstByte.Add(BitConverter.GetBytes(this.TranCode));
                lstByte.Add(BitConverter.GetBytes(this.NoRecs));
                lstByte.Add(BitConverter.GetBytes(this.IndexCode));
                lstByte.Add(Utility.ConvertCharFrom16to8bit(this.IndexName, 20));
                lstByte.Add(BitConverter.GetBytes(this.CurrentValue));
                lstByte.Add(BitConverter.GetBytes(this.HighIndexValue));
                lstByte.Add(BitConverter.GetBytes(this.LowIndexValue));
                lstByte.Add(BitConverter.GetBytes(this.OpeningIndex));
                lstByte.Add(BitConverter.GetBytes(this.ClosingIndex));
                lstByte.Add(BitConverter.GetBytes(this.PercentChange));
                lstByte.Add(BitConverter.GetBytes(this.YearlyHigh));
                lstByte.Add(BitConverter.GetBytes(this.YearlyLow));
                lstByte.Add(BitConverter.GetBytes(this.NoOfUpmoves));
                lstByte.Add(BitConverter.GetBytes(this.NoOfDownmoves));
                lstByte.Add(BitConverter.GetBytes(this.MarketCapitalisation));
                lstByte.Add(Utility.ConvertCharFrom16to8bit(this.NetChangeIndicator, 1));
                lstByte.Add(BitConverter.GetBytes(this.ADSData.Count));
                for (int i = 0; i < this.ADSData.Count; i++)
                    lstByte.Add(this.ADSData[i].StructToByteArray());
                int size = 0;
                // Each piece is copied at the running offset, so size ends equal to the number of
                // bytes written.
                foreach (byte[] item in lstByte)
                {
                    try
                    {
                        System.Buffer.BlockCopy(item, 0, dataStream, size, item.Length);
                        size = size + item.Length;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in NC7207.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return dataStream;
        }
        #endregion
    }
}
