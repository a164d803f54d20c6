/*
 * Holds a one-click filter feed message and converts it between pipe-separated text and objects,
 * with DynamicFilter holding a single scrip row as a code and a name.
 * DynamicOneClickFilter.SetValue parses the leading fields of the text and, for the NC exchange,
 * the count and trailing date. Its ToString writes the Header text, those fields and any DynFilter
 * rows, ending with the end delimiter. DynamicFilter packs its code and name into a fixed 43-byte
 * buffer and reads them back from a code-then-15-byte-name layout. Each method that catches an
 * exception logs its message and stack trace and rethrows it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    [Serializable]
    public class DynamicOneClickFilter : IStruct, IStructBase
    {
        public Header Header { get; set; }
        public String Exchange { get; set; }
        public double DateTime { get; set; }
        public int TranCode { get; set; }
        public int TopTraded { get; set; }
        /// <summary>
        /// Rows are typed as IStructBase, so ToString calls each row's own ToString; SetValue
        /// clears the list before parsing.
        /// </summary>
        public List<IStructBase> DynFilter { get; set; }
        public double Date { get; set; }
        public DynamicOneClickFilter()
        {
            this.Header = new Header();
            DynFilter = new List<IStructBase>();
        }

        public byte[] StructToByteArray()
        {
            try
            {
                byte[] DynFilterData = new byte[10];
                return DynFilterData;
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
                DynFilter.Clear();
                // Every "|###" is removed before splitting, and StringSplitOptions.None keeps
                // empty fields so positions stay fixed; a missing field makes the indexing below
                // throw IndexOutOfRangeException, which is logged with the raw data and rethrown.
                string[] splitData = (data.Replace("|###", "")).Split(new string[] { Constants.PipeSeperator }, StringSplitOptions.None);
                int startPosition = 0;
                Exchange = splitData[startPosition++];
                DateTime = Utility.GetDateTimeInt64(splitData[startPosition++]);
                TranCode = Utility.GetInt32(splitData[startPosition++]);
                // Only NC reads past the three leading fields; for any other exchange TopTraded
                // and Date are not reset and keep what an earlier call left.
                switch (Exchange)
                {
                    case "NC":
                        TopTraded = Utility.GetInt32(splitData[startPosition++]);

                        // The count is capped by the fields left after it: TopTraded 10 with 4
                        // fields remaining gives 4, and a negative count gives a negative bound,
                        // so the loop does not run.
                        int itemCount = Math.Min(TopTraded, splitData.Length - startPosition);
                        for (int loop = 0; loop < itemCount; loop++)
                        {
                            try
                            {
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
            // Returns the number of rows held in DynFilter, not the TopTraded value read from the
            // text.
            return DynFilter.Count;
        }

        public override String ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                // Header text comes first with no separator added here, then Exchange, DateTime
                // formatted by Utility.GetDateTime and TranCode, each followed by PipeSeperator.
                strBuilder.Append(Header.ToString()).Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator);
                // Rows are indexed up to TopTraded, bounded by the number of entries that
                // DynFilter holds.
                if (TopTraded > 0)
                {
                    strBuilder.Append(TopTraded).Append(Constants.PipeSeperator);
                    for (int loop = 0; loop < TopTraded && loop < DynFilter.Count; loop++)
                        strBuilder.Append(DynFilter[loop].ToString());
                }
                else
                {
                    // Zero or negative counts print the number as is, then a No Data Found field
                    // in place of rows.
                    strBuilder.Append(TopTraded).Append(Constants.PipeSeperator)
                        .Append("No Data Found").Append(Constants.PipeSeperator);
                }
                // Date is written last before EndDelimiter, whichever branch ran.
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

    [Serializable]
    public class DynamicFilter : IStructBase
    {
        public Int32 ScripCode { get; set; }
        public String ScripName { get; set; }
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> list = new List<byte[]>();
                // The code's four bytes from BitConverter.GetBytes go at offset 0 and the
                // converted name follows them; any bytes after the name stay zero.
                byte[] DynFilterSet = new byte[43];
                list.Add(BitConverter.GetBytes(ScripCode));
                list.Add(Utility.ConvertCharFrom16to8bit(ScripName, 15));
                int offset = 0;
                foreach (byte[] temp in list)
                {
                    // Each piece lands right after the previous one; a piece running past the 43
                    // bytes makes BlockCopy throw.
                    Buffer.BlockCopy(temp, 0, DynFilterSet, offset, temp.Length);
                    offset = offset + temp.Length;
                }
                return DynFilterSet;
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
                // The name is decoded from exactly 15 ASCII bytes and kept with any padding; a
                // buffer shorter than IntLength plus 15 bytes makes the read throw.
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
            // The split runs outside the try, so null data throws without being logged.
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
            // Only two fields are read, but every field is counted: three fields give 3.
            return splitData.Length;
        }

        public override String ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                // Each row ends with a separator, so rows appended one after another by the parent
                // stay delimited.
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
