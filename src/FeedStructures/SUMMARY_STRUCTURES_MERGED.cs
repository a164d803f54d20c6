/*
 * Carries a market summary IV level message in three forms: a binary buffer, pipe-separated text
 * and a formatted string. MarketSummaryIVLevel.StructToByteArray sizes its buffer from the
 * exchange and TopTraded, then packs a length prefix, the Header, the fixed fields and each row in
 * sequence. ByteToStruct reads the same order back and, for NC and BC, decodes rows into
 * SummaryData objects. SetValue parses text rows into SummaryIVLevel objects for NC only, and
 * ToString writes them back with the Header text in front. Both parsers keep TopTraded and the
 * IVLevel list in step, and StructToByteArray and ToString rely on that.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    [Serializable]
    public class MarketSummaryIVLevel : IStruct, IStructBase
    {
        public Header Header { get; set; }
        public String Exchange { get; set; }
        public double DateTime { get; set; }
        public int TranCode { get; set; }
        /// <summary>
        /// StructToByteArray and ToString index IVLevel up to this count, so IVLevel must hold at
        /// least this many items.
        /// </summary>
        public int TopTraded { get; set; }
        public List<IStructBase> IVLevel { get; set; }
        public double Date { get; set; }
        public MarketSummaryIVLevel()
        {
            this.Header = new Header();
            IVLevel = new List<IStructBase>();
        }

        public byte[] StructToByteArray()
        {
            try
            {
                int totalSize = 0;
                int loop = 0;
                List<byte[]> listData = new List<byte[]>();
                // Row size depends on the exchange: 35 bytes for NC and BC, 46 for NF, 39 for MX
                // and NX, added to the length prefix, the header and 26 fixed bytes.
                switch (Exchange)
                {
                    case "NC":
                    case "BC":
                        // For example, NC with TopTraded 3 gives IntLength + HeaderLength + 26 +
                        // 105.
                        totalSize = Constants.IntLength + Constants.HeaderLength + 26 + (TopTraded * 35);
                        break;
                    case "NF":
                        totalSize = Constants.IntLength + Constants.HeaderLength + 26 + (TopTraded * 46);
                        break;
                    case "MX":
                    case "NX":
                        totalSize = Constants.IntLength + Constants.HeaderLength + 26 + (TopTraded * 39);
                        break;
                    // Any other exchange leaves totalSize at 0, so the first BlockCopy into the
                    // empty buffer throws, and the exception is logged and rethrown.
                    default:
                        break;
                }
                byte[] SummaryIVLevelData = new byte[totalSize];
                // The prefix holds the whole buffer size, prefix included, written by BitConverter
                // in the machine's byte order.
                listData.Add(BitConverter.GetBytes(totalSize));
                listData.Add(Header.StructToByteArray());
                listData.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                listData.Add(BitConverter.GetBytes(DateTime));
                listData.Add(BitConverter.GetBytes(TranCode));
                listData.Add(BitConverter.GetBytes(TopTraded));
                
                // Each row adds whatever its own StructToByteArray returns; IVLevel with fewer
                // than TopTraded items throws ArgumentOutOfRangeException here.
                for (loop = 0; loop < TopTraded; loop++)
                    listData.Add(IVLevel[loop].StructToByteArray());
                
                int offset = 0;
                // Pieces are copied back to back in the order added; if their total exceeds
                // totalSize, BlockCopy throws, and any unused tail stays zero.
                foreach (byte[] newData in listData)
                {
                    Buffer.BlockCopy(newData, 0, SummaryIVLevelData, offset, newData.Length);
                    offset = offset + newData.Length;
                }
                return SummaryIVLevelData;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                // Resetting first keeps a reused instance from carrying rows or a count into a
                // message whose exchange has no rows.
                IVLevel.Clear();
                TopTraded = 0;
                int startPosition = 0;
                int messageLength = BitConverter.ToInt32(byteData, startPosition);startPosition += Constants.IntLength;
                
                // The header is read from a copy of HeaderLength bytes taken at the current
                // offset, and the offset then moves past it.
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, startPosition, Constants.HeaderLength));startPosition += Constants.HeaderLength;
                
                // Exchange is exactly two ASCII bytes, matching the two bytes StructToByteArray
                // writes.
                Exchange = Encoding.ASCII.GetString(byteData, startPosition, 2);startPosition += 2;
                DateTime = BitConverter.ToDouble(byteData, startPosition);startPosition += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, startPosition);startPosition += Constants.IntLength;
                
                // Only NC and BC read the count and the rows. For other exchanges, IVLevel stays
                // empty and TopTraded stays at zero.
                switch (Exchange)
                {
                    case "NC":
                    case "BC":
                        TopTraded = BitConverter.ToInt32(byteData, startPosition);
                        startPosition += Constants.IntLength;
                        SummaryData IVData = null;
                        for (int loop = 0; loop < TopTraded; loop++)
                        {
                            try
                            {
                                // Each row is read as ScripCode and Price as Int32, Volume as
                                // double, PerChange as float and a 15-byte ASCII name, so these
                                // rows are SummaryData objects rather than the SummaryIVLevel rows
                                // SetValue builds.
                                IVData = new SummaryData();
                                IVData.ScripCode = BitConverter.ToInt32(byteData, startPosition); startPosition += Constants.IntLength;
                                IVData.Price = BitConverter.ToInt32(byteData, startPosition); startPosition += Constants.IntLength;
                                IVData.Volume = BitConverter.ToDouble(byteData, startPosition); startPosition += Constants.DoubleLength;
                                IVData.PerChange = BitConverter.ToSingle(byteData, startPosition); startPosition += Constants.FloatLength;
                                IVData.ScripName = Encoding.ASCII.GetString(byteData, startPosition, 15); startPosition += 15;
                                // Trailing white space of the fixed-width name is trimmed.
                                IVData.ScripName = IVData.ScripName.TrimEnd();
                                IVLevel.Add(IVData);
                            }
                            catch (Exception ex)
                            {
                                // A failing row is logged here and again by the outer catch before
                                // the exception leaves the method.
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() inside NSE Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                                throw;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        public int SetValue(string data)
        {
            try
            {
                IVLevel.Clear();
                TopTraded = 0;
                // Same text rules as DynamicOneClickFilter.SetValue: "|###" is removed and empty
                // fields are kept, so positions stay fixed.
                string[] splitData = (data.Replace("|###", "")).Split(new string[] { Constants.PipeSeperator }, StringSplitOptions.None);
                int startPosition = 0;
                Exchange = splitData[startPosition++];
                DateTime = Utility.GetDateTimeInt64(splitData[startPosition++]);
                TranCode = Utility.GetInt32(splitData[startPosition++]);
                switch (Exchange)
                {
                    // Only NC carries rows in text; other exchanges leave IVLevel empty, TopTraded
                    // at 0 and Date unchanged.
                    case "NC":
                        TopTraded = Utility.GetInt32(splitData[startPosition++]);

                        SummaryIVLevel IVData = null;
                        // Each row takes two fields, code then name: for a count of 2 the fields
                        // after the count are code, name, code, name, and the next one is Date. A
                        // count larger than the fields present throws IndexOutOfRangeException,
                        // which is logged with the raw data.
                        for (int loop = 0; loop < TopTraded; loop++)
                        {
                            try
                            {
                                IVData = new SummaryIVLevel();
                                IVData.ScripCode = Utility.GetInt32(splitData[startPosition++]);
                                IVData.ScripName = (splitData[startPosition++]);
                                IVLevel.Add(IVData);
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        Date = Utility.GetDateTimeInt64(splitData[startPosition++]);
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // On success this equals TopTraded, or 0 when TopTraded is zero or negative.
            return IVLevel.Count;
        }

        public override String ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                strBuilder.Append(Header.ToString()).Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator);
                if (TopTraded > 0)
                {
                    strBuilder.Append(TopTraded).Append(Constants.PipeSeperator);
                    // Unlike DynamicOneClickFilter.ToString, this loop is not bounded by
                    // IVLevel.Count, so a count above the list size throws.
                    for (int loop = 0; loop < TopTraded; loop++)
                        strBuilder.Append(IVLevel[loop].ToString());
                }
                else
                {
                    // Zero or negative counts print the number as is, followed by a No Data Found
                    // field.
                    strBuilder.Append(TopTraded).Append(Constants.PipeSeperator)
                        .Append("No Data Found").Append(Constants.PipeSeperator);
                }
                strBuilder.Append(Utility.GetDateTime(Date)).Append(Constants.PipeSeperator)
                    .Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return strBuilder.ToString();
        }
    }

    /// <summary>
    /// Same code-and-name row as DynamicFilter, with identical binary and text handling; it is the
    /// row type that MarketSummaryIVLevel.SetValue creates.
    /// </summary>
    [Serializable]
    public class SummaryIVLevel : IStructBase
    {
        public Int32 ScripCode { get; set; }
        public String ScripName { get; set; }
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> list = new List<byte[]>();
                // Four code bytes go at offset 0 and the converted 15-character name follows; the
                // rest of the 43 bytes stays zero.
                byte[] summaryDataSet = new byte[43];
                list.Add(BitConverter.GetBytes(ScripCode));
                list.Add(Utility.ConvertCharFrom16to8bit(ScripName, 15));
                int offset = 0;
                foreach (byte[] temp in list)
                {
                    Buffer.BlockCopy(temp, 0, summaryDataSet, offset, temp.Length);
                    offset = offset + temp.Length;
                }
                return summaryDataSet;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int startPosition = 0;
                ScripCode = BitConverter.ToInt32(byteData, startPosition); startPosition += Constants.IntLength;
                // Unlike the row reader in MarketSummaryIVLevel.ByteToStruct, this keeps the
                // 15-byte name untrimmed.
                ScripName = Encoding.ASCII.GetString(byteData, startPosition, 15); startPosition += 15;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        public int SetValue(string data)
        {
            int startPosition = 0;
            // The split is outside the try, so a null string throws without a log entry.
            string[] splitData = data.Split(Constants.PipeSymbol);
            try
            {
                ScripCode = Utility.GetInt32(splitData[startPosition++]);
                ScripName = (splitData[startPosition++]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // Returns the count of all split fields, including any past the two read.
            return splitData.Length;
        }

        public override String ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                // Produces code, separator, name, separator, so rows concatenated by
                // MarketSummaryIVLevel.ToString stay delimited.
                strBuilder.Append(ScripCode).Append(Constants.PipeSeperator)
                    .Append(ScripName).Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return strBuilder.ToString();
        }
    }
}
