/*
 * Converts a market summary between a binary buffer, a delimited text record and a display string.
 * MarketSummary2 holds the fixed fields and a list of rows whose concrete type follows the
 * two-letter exchange code: SummaryDataNew for NC and BC, SummaryDataFONew for NF, and
 * SummaryDataCOMNew for MX and NX. When writing binary, the summary asks each row for its own
 * bytes. When reading binary or text, it parses the rows inline and does not call the row classes'
 * own readers. Every method logs failures through FeedStructuresLogger and rethrows them.
 */
using System;
using System.Collections.Generic;

namespace FeedStructures
{
    /// <summary>
    /// TopTraded, not SummaryData.Count, sets how many rows are written, read and formatted.
    /// Writing and formatting index SummaryData up to TopTraded, so the list must hold at least
    /// that many rows.
    /// </summary>
    [Serializable]
    public class MarketSummary2:IStruct
    {
        /// <summary>
        /// Total buffer length, written as the first int of the binary form. StructToByteArray
        /// recomputes it for the known exchange codes, and ByteToStruct sets it from the buffer
        /// without using it to bound later reads.
        /// </summary>
        private int Size;
        private Header mHeader;
        /// <summary>
        /// Exact, case-sensitive code that selects the row layout in every switch here. It is
        /// written and read as exactly two ASCII bytes.
        /// </summary>
        private string mExchange;
        /// <summary>
        /// Held as a double. The text parser fills it from Utility.GetDateTimeInt64, and ToString
        /// formats it back through Utility.GetDateTime.
        /// </summary>
        private double mDateTime;
        private int mTranCode;
        /// <summary>
        /// Declared row count. Both parsers set it from the input before any row is read, so after
        /// a partial failure it can exceed the number of rows actually added.
        /// </summary>
        private int mTopTraded;
        private int mIV;
        /// <summary>
        /// Rows are stored behind IStructBase, so the writer and ToString call each row's own
        /// StructToByteArray and ToString.
        /// </summary>
        private List<IStructBase> mSummaryData;

        public Header Header { get => mHeader; set => mHeader = value; }
        public string Exchange { get => mExchange; set => mExchange = value; }
        public double DateTime { get => mDateTime; set => mDateTime = value; }
        public int TranCode { get => mTranCode; set => mTranCode = value; }
        public int TopTraded { get => mTopTraded; set => mTopTraded = value; }
        public int IV { get => mIV; set => mIV = value; }
        public List<IStructBase> SummaryData { get => mSummaryData; set => mSummaryData = value; }

        /// <summary>
        /// Header and SummaryData are created here so that ToString can call Header.ToString() and
        /// both parsers can call SummaryData.Clear() on a fresh instance.
        /// </summary>
        public MarketSummary2()
        {
            Header = new Header();
            SummaryData = new List<IStructBase>();
        }

        /// <summary>
        /// Writes Size (4 bytes), the 2-byte exchange, DateTime (8), TranCode (4) and TopTraded
        /// (4), then each row's bytes in list order. That is 22 bytes of fixed fields before the
        /// rows. Size is set first because it decides the length of the output array.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> lstByte = new List<byte[]>();
                // For any other exchange code Size keeps its previous value. On a fresh instance
                // that value is 0, so the first block copy into the empty array throws, and the
                // error is logged and rethrown.
                switch (Exchange)
                {
                    case "NC":
                    case "BC":
                        // Each row's byte width depends on the exchange: 43 for cash rows, 54 for
                        // the derivatives rows, and for commodity rows the length each row writes,
                        // which varies with its name. These match the layouts ByteToStruct reads
                        // back. For example, five "NC" rows take 5 * 43 = 215 bytes on top of the
                        // fixed part.
                        Size = Constants.IntLength + Constants.HeaderLength + 26 + TopTraded * 43;
                        break;
                    case "NF":
                        Size = Constants.IntLength + Constants.HeaderLength + 26 + TopTraded * 54;
                        break;
                    case "MX":
                    case "NX":
                        // Commodity rows are serialized once here to measure them and again in the
                        // copy loop below. Each row must return the same length both times, or the
                        // copy overruns or falls short of the buffer.
                        Size = Constants.IntLength + Constants.HeaderLength + 26;
                        for (int i = 0; i < TopTraded; i++)
                            Size += SummaryData[i].StructToByteArray().Length;
                        break;
                }
                // BlockCopy throws if the arrays added below total more than Size. If they total
                // less, the bytes of bMS after the last copied array stay zero.
                byte[] bMS = new byte[Size];
                lstByte.Add(BitConverter.GetBytes(Size));
                // The exchange code goes through Utility.ConvertCharFrom16to8bit with width 2,
                // matching the 2-byte ASCII read in ByteToStruct.
                lstByte.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                lstByte.Add(BitConverter.GetBytes(DateTime));
                lstByte.Add(BitConverter.GetBytes(TranCode));
                lstByte.Add(BitConverter.GetBytes(TopTraded));
                // This loop throws ArgumentOutOfRangeException when TopTraded exceeds
                // SummaryData.Count.
                for (int i = 0; i < TopTraded;i++)
                    lstByte.Add(SummaryData[i].StructToByteArray());

                // The arrays are concatenated in the order they were added. index is the running
                // write offset, so the fields land back to back with no padding.
                int index = 0;
                foreach (byte[] array in lstByte)
                {
                    Buffer.BlockCopy(array, 0, bMS, index, array.Length);
                    index += array.Length;
                }
                return bMS;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                // A bare throw rethrows the original exception with its stack trace after it is
                // logged.
                throw;
            }
        }

        /// <summary>
        /// Reads back the layout that StructToByteArray writes. BitConverter takes 4 + 2 + 8 + 4 =
        /// 18 bytes of prefix, then the row count, then the rows. For example, an NC buffer with
        /// two rows is read through byte 18 + 4 + 2 * 43 = 108.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                // The list and count are reset first so a reused instance does not keep rows from
                // an earlier message. Rows parsed before a failure stay in the list when the
                // exception propagates.
                SummaryData.Clear();
                TopTraded = 0;
                int startindex = 0;
                // Offsets are not checked against Size. A buffer shorter than the declared rows
                // makes BitConverter or Encoding throw, and that error is logged and rethrown.
                Size = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                // Two bytes are decoded as ASCII and compared as they stand, so a code in another
                // case matches no branch.
                Exchange = System.Text.Encoding.ASCII.GetString(byteData, startindex, 2);
                startindex += 2;
                DateTime = BitConverter.ToDouble(byteData, startindex);
                startindex += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                // For codes not listed here, no rows are read and TopTraded stays at zero.
                switch (Exchange)
                {
                    case "NC":
                    case "BC":
                        // A zero or negative count skips the loop, and TopTraded keeps that value.
                        TopTraded = BitConverter.ToInt32(byteData, startindex);
                        startindex += Constants.IntLength;
                        SummaryDataNew summary = null;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                // A new row object is created on each pass so that every list
                                // entry is distinct.
                                summary = new SummaryDataNew();
                                summary.ScripCode = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                summary.Price = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                summary.TurnOver = BitConverter.ToDouble(byteData, startindex);
                                startindex += Constants.DoubleLength;
                                summary.Volume = BitConverter.ToDouble(byteData, startindex);
                                startindex += Constants.DoubleLength;
                                summary.PerChange = BitConverter.ToSingle(byteData, startindex);
                                startindex += Constants.FloatLength;
                                summary.ScripName = System.Text.Encoding.ASCII.GetString(byteData, startindex, 15);
                                startindex += 15;
                                // The name occupies a fixed 15-byte slot. Trailing whitespace is
                                // trimmed here so padding does not stay in ScripName.
                                summary.ScripName = summary.ScripName.TrimEnd();

                                SummaryData.Add(summary);
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged here with the section label and then
                                // logged again by the outer handler, so one bad row produces two
                                // log entries.
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() inside NSE Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                                throw;
                            }
                        }
                        break;

                    case "NF":

                        TopTraded = BitConverter.ToInt32(byteData, startindex);
                        startindex += Constants.IntLength;
                        SummaryDataFONew summaryFO = null;
                        // A derivatives row is laid out as 4 + 4 + 8 + 8 + 4 + 15 + 4 + 3 + 4 = 54
                        // bytes. It carries turnover like a cash row, and it ends with expiry, a
                        // 3-byte option type and the strike.
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                summaryFO = new SummaryDataFONew();
                                summaryFO.ScripCode = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                summaryFO.Price = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                summaryFO.TurnOver = BitConverter.ToDouble(byteData, startindex);
                                startindex += Constants.DoubleLength;
                                summaryFO.Volume = BitConverter.ToDouble(byteData, startindex);
                                startindex += Constants.DoubleLength;
                                summaryFO.PerChange = BitConverter.ToSingle(byteData, startindex);
                                startindex += Constants.FloatLength;
                                summaryFO.ScripName = System.Text.Encoding.ASCII.GetString(byteData, startindex, 15);
                                startindex += 15;
                                // The name is trimmed before ExpiryDate is read, but the offset
                                // has already moved past the full 15-byte slot.
                                summaryFO.ScripName = summaryFO.ScripName.TrimEnd();
                                summaryFO.ExpiryDate = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                summaryFO.OptionType = System.Text.Encoding.ASCII.GetString(byteData, startindex, 3);
                                startindex += 3;
                                // The 3-byte option type slot is trimmed the same way as the name,
                                // so shorter codes lose their padding.
                                summaryFO.OptionType = summaryFO.OptionType.TrimEnd();
                                summaryFO.StrikePrice = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;

                                SummaryData.Add(summaryFO);
                            }
                            catch (Exception ex)
                            {
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() inside NSEFO Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                                throw;
                            }
                        }
                        break;

                    case "MX":
                    case "NX":
                        TopTraded = BitConverter.ToInt32(byteData, startindex);
                        startindex += Constants.IntLength;
                        SummaryDataCOMNew com = null;
                        // A commodity row is laid out as 4 + 4 + 8 + 8 + 4 bytes, a 2-byte name
                        // length and the name, and then the 4-byte expiry.
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                com = new SummaryDataCOMNew();
                                com.ScripCode = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                com.Price = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;
                                com.TurnOver = BitConverter.ToDouble(byteData, startindex);
                                startindex += Constants.DoubleLength;
                                com.Volume = BitConverter.ToDouble(byteData, startindex);
                                startindex += Constants.DoubleLength;
                                com.PerChange = BitConverter.ToSingle(byteData, startindex);
                                startindex += Constants.FloatLength;
                                // The name width comes from this 2-byte length, so each commodity
                                // row can differ in size. For example, a length of 6 makes the row
                                // 4 + 4 + 8 + 8 + 4 + 2 + 6 + 4 = 40 bytes.
                                short nameLength = BitConverter.ToInt16(byteData, startindex);
                                startindex += Constants.ShortLength;
                                // A negative or oversized length makes GetString throw, and the
                                // error is logged by both handlers.
                                com.ScripName = System.Text.Encoding.ASCII.GetString(byteData, startindex, nameLength);
                                startindex += nameLength;
                                com.ScripName = com.ScripName.TrimEnd();
                                com.ExpiryDate = BitConverter.ToInt32(byteData, startindex);
                                startindex += Constants.IntLength;

                                SummaryData.Add(com);
                            }
                            catch (Exception ex)
                            {
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() inside COM Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                                throw;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Parses the text form into the same fields. It returns the number of rows added, which
        /// equals TopTraded when parsing completes.
        /// </summary>
        public int SetValue(string data)
        {
            int i = 0;
            try
            {
                SummaryData.Clear();
                TopTraded = 0;
                // Every "|###" is removed before splitting. Splitting with StringSplitOptions.None
                // keeps empty entries, so each field stays at a fixed position even when it is
                // blank.
                string[] values = data.Replace("|###", "").Split(new string[] { Constants.PipeSeperator }, StringSplitOptions.None);
                // i is the running token index. Tokens 0 to 2 are the fixed fields and token 3 is
                // the count, so row j uses tokens 4 + 6j to 9 + 6j. Two rows therefore need 16
                // tokens, and fewer throw IndexOutOfRangeException.
                Exchange = values[i++];
                DateTime = Utility.GetDateTimeInt64(values[i++]);
                TranCode = Utility.GetInt32(values[i++]);
                switch (Exchange)
                {
                    case "NC":
                    case "BC":
                        // The count is parsed before the rows, so it is set even if a later row
                        // fails.
                        TopTraded = Utility.GetInt32(values[i++]);
                        SummaryDataNew summary;
                        for (int j = 0; j < TopTraded; j++)
                        {
                            try
                            {
                                summary = new SummaryDataNew();
                                summary.ScripCode = Utility.GetInt32(values[i++]);
                                // Price goes through Utility.GetPriceInt32 while the other numbers
                                // use the plain parsers, and ToString reverses it with
                                // Utility.GetPrice.
                                summary.Price = Utility.GetPriceInt32(values[i++]);
                                summary.TurnOver = Utility.GetDouble(values[i++]);
                                summary.Volume = Utility.GetDouble(values[i++]);
                                summary.PerChange = Utility.GetFloat(values[i++]);
                                summary.ScripName = values[i++];

                                SummaryData.Add(summary);
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        break;

                    case "NF":

                        TopTraded = Utility.GetInt32(values[i++]);
                        SummaryDataFONew summaryFO;
                        string[] scripInfo;
                        for (int j = 0; j < TopTraded; j++)
                        {
                            try
                            {
                                summaryFO = new SummaryDataFONew();
                                summaryFO.ScripCode = Utility.GetInt32(values[i++]);
                                summaryFO.Price = Utility.GetPriceInt32(values[i++]);
                                summaryFO.TurnOver = Utility.GetDouble(values[i++]);
                                summaryFO.Volume = Utility.GetDouble(values[i++]);
                                summaryFO.PerChange = Utility.GetFloat(values[i++]);
                                // The sixth token packs several values, split on SpaceSymbol:
                                // name, expiry, option type and, for options, strike.
                                scripInfo = values[i++].Split(Constants.SpaceSymbol);
                                summaryFO.ScripName = scripInfo[0];
                                summaryFO.ScripName = summaryFO.ScripName.TrimEnd();
                                summaryFO.ExpiryDate = Utility.GetIntFromExpiry(scripInfo[1]);
                                summaryFO.OptionType = scripInfo[2];
                                // When the type is "FUT", StrikePrice keeps the int default of 0
                                // and a three-part token is enough. Any other type needs a fourth
                                // part, or scripInfo[3] throws.
                                if (summaryFO.OptionType != "FUT")
                                    summaryFO.StrikePrice = Utility.GetPriceInt32(scripInfo[3]);
                                SummaryData.Add(summaryFO);
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        break;

                    // MX rows need all four space-separated parts. NewScripName keeps the whole
                    // trimmed token, and StrikePrice takes the fourth part as raw text without
                    // price parsing.
                    case "MX":
                        TopTraded = Utility.GetInt32(values[i++]);
                        SummaryDataCOMNew commodity;
                        string scripName;
                        for (int j = 0; j < TopTraded; j++)
                        {
                            try
                            {
                                commodity = new SummaryDataCOMNew();
                                commodity.ScripCode = Utility.GetInt32(values[i++]);
                                commodity.Price = Utility.GetPriceInt32(values[i++]);
                                commodity.TurnOver = Utility.GetDouble(values[i++]);
                                commodity.Volume = Utility.GetDouble(values[i++]);
                                commodity.PerChange = Utility.GetFloat(values[i++]);
                                scripName = values[i++];
                                scripInfo = scripName.Split(Constants.SpaceSymbol);
                                commodity.NewScripName = scripName.Trim();
                                commodity.ScripName = scripInfo[0];
                                commodity.ScripName = commodity.ScripName.TrimEnd();
                                commodity.ExpiryDate = Utility.GetIntFromExpiry(scripInfo[1]);
                                commodity.OptionType = scripInfo[2];
                                commodity.StrikePrice = scripInfo[3];

                                SummaryData.Add(commodity);
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        break;
                    // NX rows use only the first two parts, name and expiry, so OptionType,
                    // StrikePrice and NewScripName are left unset.
                    case "NX":
                        TopTraded = Utility.GetInt32(values[i++]);
                        SummaryDataCOMNew commodityNX;
                        string scripNameNX;
                        for (int j = 0; j < TopTraded; j++)
                        {
                            try
                            {
                                commodityNX = new SummaryDataCOMNew();
                                commodityNX.ScripCode = Utility.GetInt32(values[i++]);
                                commodityNX.Price = Utility.GetPriceInt32(values[i++]);
                                commodityNX.TurnOver = Utility.GetDouble(values[i++]);
                                commodityNX.Volume = Utility.GetDouble(values[i++]);
                                commodityNX.PerChange = Utility.GetFloat(values[i++]);
                                scripNameNX = values[i++];
                                scripInfo = scripNameNX.Split(Constants.SpaceSymbol);
                                
                                commodityNX.ScripName = scripInfo[0];
                                commodityNX.ScripName = commodityNX.ScripName.TrimEnd();
                                commodityNX.ExpiryDate = Utility.GetIntFromExpiry(scripInfo[1]);
 
                                SummaryData.Add(commodityNX);
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                // The raw input is included in the log entry so the failing record can be seen,
                // and then the exception is rethrown.
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in MarketSummary.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }

            // An unknown exchange code adds no rows, so the result is 0.
            return SummaryData.Count;
        }

        /// <summary>
        /// Builds the display form: the header text, then the fixed fields, the count and each row,
        /// then EndDelimiter.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                // Header text comes first. Exchange, formatted date and TranCode each get a
                // trailing PipeSeperator.
                sb.Append(Header.ToString())
                    .Append(this.Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator)
                    .Append(this.TranCode).Append(Constants.PipeSeperator);

                // The else branch handles both zero and negative counts. It writes the count
                // followed by "No Data Found" instead of rows.
                if (TopTraded > 0)
                {
                    sb.Append(this.TopTraded).Append(Constants.PipeSeperator);

                    // No separator is added between rows because each row's ToString ends with its
                    // own PipeSeperator.
                    for (int i = 0; i < TopTraded; i++)
                        sb.Append(SummaryData[i].ToString());
                }
                else
                {
                    sb.Append(this.TopTraded).Append(Constants.PipeSeperator).Append("No Data Found").Append(Constants.PipeSeperator);
                }

                // The end delimiter is appended in both branches, so every output ends with it.
                sb.Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in MarketSummary.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Cash row with a fixed 43-byte binary form: 4 + 4 + 8 + 8 + 4 + 15. MarketSummary2 writes it
    /// through StructToByteArray and reads the same layout inline.
    /// </summary>
    [Serializable]
    public class SummaryDataNew:IStructBase
    {
        private int mScripCode;
        private int mPrice;
        private double mTurnOver;
        private double mVolume;
        private float mPerChange;
        private string mScripName;

        public int ScripCode { get => mScripCode; set => mScripCode = value; }
        public int Price { get => mPrice; set => mPrice = value; }
        public double TurnOver { get => mTurnOver; set => mTurnOver = value; }
        public double Volume { get => mVolume; set => mVolume = value; }
        public float PerChange { get => mPerChange; set => mPerChange = value; }
        public string ScripName { get => mScripName; set => mScripName = value; }

        public SummaryDataNew()
        {
        }

        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> bList = new List<byte[]>();
                // The fields fill the 43 bytes exactly when the name conversion returns its
                // 15-byte width. A longer array makes BlockCopy throw.
                byte[] bSD = new byte[43];
                bList.Add(BitConverter.GetBytes(this.ScripCode));
                bList.Add(BitConverter.GetBytes(this.Price));
                bList.Add(BitConverter.GetBytes(this.TurnOver));
                bList.Add(BitConverter.GetBytes(this.Volume));
                bList.Add(BitConverter.GetBytes(this.PerChange));
                // ScripName is converted to a fixed 15-byte slot, the same slot ByteToStruct
                // reads.
                bList.Add(Utility.ConvertCharFrom16to8bit(this.ScripName,15));

                int index = 0;
                foreach (byte[] array in bList)
                {
                    Buffer.BlockCopy(array, 0, bSD, index, array.Length);
                    index += array.Length;
                }

                return bSD;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the same 43-byte layout from offset 0. Unlike the inline read in
        /// MarketSummary2.ByteToStruct, it keeps the name with any padding and does not trim it.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int startindex = 0;
                this.ScripCode = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                this.Price = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                this.TurnOver = BitConverter.ToDouble(byteData, startindex);
                startindex += Constants.DoubleLength;
                this.Volume = BitConverter.ToDouble(byteData, startindex);
                startindex += Constants.DoubleLength;
                this.PerChange = BitConverter.ToSingle(byteData, startindex);
                startindex += Constants.FloatLength;
                this.ScripName = System.Text.Encoding.ASCII.GetString(byteData, startindex, 15);
                startindex += 15;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Parses one row from six tokens in the order ScripCode, Price, TurnOver, Volume,
        /// PerChange, ScripName.
        /// </summary>
        public int SetValue(string data)
        {
            int i = 0;
            // The split runs before the try block, so a null data argument throws without being
            // logged.
            string[] values = data.Split(Constants.PipeSymbol);
            try
            {
                ScripCode = Utility.GetInt32(values[i++]);
                Price = Utility.GetPriceInt32(values[i++]);
                TurnOver = Utility.GetDouble(values[i++]);
                Volume = Utility.GetDouble(values[i++]);
                PerChange = Utility.GetFloat(values[i++]);
                ScripName = values[i++];
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in SummaryData.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }

            // Returns the token count, not the number of fields used. For example, data ending in
            // a separator splits into seven tokens and returns 7.
            return values.Length;
        }

        /// <summary>
        /// Writes the six fields in the same order SetValue reads them, each followed by
        /// PipeSeperator. The price is turned back into text through Utility.GetPrice.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                sb.Append(this.ScripCode).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(this.Price)).Append(Constants.PipeSeperator)
                    .Append(this.TurnOver).Append(Constants.PipeSeperator)
                    .Append(this.Volume).Append(Constants.PipeSeperator)
                    .Append(this.PerChange).Append(Constants.PipeSeperator)
                    .Append(this.ScripName).Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in SummaryData.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// This is a derivatives row. Its binary form is 54 bytes and includes turnover, the
    /// derivatives layout that MarketSummary2 reads.
    /// </summary>
    [Serializable]
    public class SummaryDataFONew:IStructBase
    {
        private int mScripCode;
        private int mPrice;
        private double mTurnOver;
        private double mVolume;
        private float mPerChange;
        private string mScripName;
        private int mExpiryDate;
        private string mOptionType;
        /// <summary>
        /// Parsed only when the option type is not "FUT" in MarketSummary2.SetValue. Otherwise it
        /// keeps its default of 0.
        /// </summary>
        private int mStrikePrice;

        public int ScripCode { get => mScripCode; set => mScripCode = value; }
        public int Price { get => mPrice; set => mPrice = value; }
        public double TurnOver { get => mTurnOver; set => mTurnOver = value; }
        public double Volume { get => mVolume; set => mVolume = value; }
        public float PerChange { get => mPerChange; set => mPerChange = value; }
        public string ScripName { get => mScripName; set => mScripName = value; }
        public int ExpiryDate { get => mExpiryDate; set => mExpiryDate = value; }
        public string OptionType { get => mOptionType; set => mOptionType = value; }
        public int StrikePrice { get => mStrikePrice; set => mStrikePrice = value; }

        /// <summary>
        /// Writes fields in the order that MarketSummary2.ByteToStruct reads for NF. The name takes
        /// a 15-byte slot and the option type a 3-byte slot.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> bList = new List<byte[]>();
                byte[] bSD = new byte[54];
                bList.Add(BitConverter.GetBytes(ScripCode));
                bList.Add(BitConverter.GetBytes(Price));
                bList.Add(BitConverter.GetBytes(TurnOver));
                bList.Add(BitConverter.GetBytes(Volume));
                bList.Add(BitConverter.GetBytes(PerChange));
                bList.Add(Utility.ConvertCharFrom16to8bit(ScripName, 15));
                bList.Add(BitConverter.GetBytes(ExpiryDate));
                bList.Add(Utility.ConvertCharFrom16to8bit(OptionType, 3));
                bList.Add(BitConverter.GetBytes(StrikePrice));

                int index = 0;
                foreach (byte[] array in bList)
                {
                    Buffer.BlockCopy(array, 0, bSD, index, array.Length);
                    index += array.Length;
                }

                return bSD;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataFO.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the 54-byte layout from offset 0 and trims both fixed-width strings, matching the
        /// inline NF read.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int startindex = 0;
                ScripCode = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                Price = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                TurnOver = BitConverter.ToDouble(byteData, startindex);
                startindex += Constants.DoubleLength;
                Volume = BitConverter.ToDouble(byteData, startindex);
                startindex += Constants.DoubleLength;
                PerChange = BitConverter.ToSingle(byteData, startindex);
                startindex += Constants.FloatLength;
                ScripName = System.Text.Encoding.ASCII.GetString(byteData, startindex, 15);
                startindex += 15;
                ScripName = ScripName.TrimEnd();
                ExpiryDate = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
                OptionType = System.Text.Encoding.ASCII.GetString(byteData, startindex, 3);
                startindex += 3;
                OptionType = OptionType.TrimEnd();
                StrikePrice = BitConverter.ToInt32(byteData, startindex);
                startindex += Constants.IntLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataFO.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Unlike the NF branch of MarketSummary2.SetValue, the strike is parsed here for every
        /// option type. A "FUT" token with only three space-separated parts throws on scripInfo[3],
        /// and the error is logged with the data.
        /// </summary>
        public int SetValue(string data)
        {
            int i = 0;
            string[] values = data.Split(Constants.PipeSymbol);
            try
            {
                ScripCode = Utility.GetInt32(values[i++]);
                Price = Utility.GetPriceInt32(values[i++]);
                TurnOver = Utility.GetDouble(values[i++]);
                Volume = Utility.GetDouble(values[i++]);
                PerChange = Utility.GetFloat(values[i++]);
                // The sixth pipe token is split on SpaceSymbol into name, expiry, option type and
                // strike.
                string[] scripInfo = values[i++].Split(Constants.SpaceSymbol);
                ScripName = scripInfo[0];
                ScripName = ScripName.TrimEnd();
                ExpiryDate = Utility.GetIntFromExpiry(scripInfo[1]);
                OptionType = scripInfo[2];
                StrikePrice = Utility.GetPriceInt32(scripInfo[3]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in SummaryDataFO.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }

            // Returns the number of pipe-split tokens. Extra trailing separators raise this count.
            return values.Length;
        }

        /// <summary>
        /// Rebuilds the combined sixth field from the name, the expiry from
        /// Utility.GetExpiryFromInt and the option type, joined by SpaceSeperator.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                sb.Append(ScripCode).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(Price)).Append(Constants.PipeSeperator)
                    .Append(TurnOver).Append(Constants.PipeSeperator)
                    .Append(Volume).Append(Constants.PipeSeperator)
                    .Append(PerChange).Append(Constants.PipeSeperator)
                    .Append(ScripName).Append(Constants.SpaceSeperator)
                    .Append(Utility.GetExpiryFromInt(ExpiryDate)).Append(Constants.SpaceSeperator)
                    .Append(OptionType).Append(Constants.SpaceSeperator);
                // For "FUT" the strike is left out, so the field ends with "FUT" and a trailing
                // space before the separator. A null OptionType throws here, and the error is
                // logged and rethrown.
                if (!OptionType.Equals("FUT"))
                    sb.Append(Utility.GetPrice(StrikePrice));

                sb.Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(String.Format("Exception in SummaryDataFO.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return sb.ToString();
        }
    }
}
