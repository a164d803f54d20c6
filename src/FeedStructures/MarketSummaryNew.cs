/*
 * Holds a market-summary message and converts it between a binary buffer, a delimited text line
 * and the text built by ToString. The message is a header, a record count and that many
 * per-instrument records. ByteToStruct and SetValue both clear the record list, then choose the
 * record shape from Header.Exchange: SummaryDataNew for NC and BC, SummaryDataFONew for NF, and
 * SummaryDataCOMNew for MX and NX. StructToByteArray writes the header, the count and each
 * record's own bytes, and ToString writes the header, the count and each record's text. TopTraded
 * and SummaryData are shared by all four paths, and both writers expect the list to hold at least
 * TopTraded entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    [Serializable]
    public class MarketSummaryNew : IStruct
    {
        public Header Header { get; set; }

        private sbyte ConditionCode { get; set; }

        /// <summary>
        /// The declared record count; both parsers set it from their input and both writers read
        /// it.
        /// </summary>
        public Int32 TopTraded { get; set; }

        /// <summary>
        /// Holds SummaryDataNew, SummaryDataFONew or SummaryDataCOMNew items depending on the
        /// exchange, and the writers call each item's own StructToByteArray or ToString.
        /// </summary>
        public List<IStructBase> SummaryData { get; set; }

        /// <summary>
        /// Running byte total for the buffer being built, reset at the start of each
        /// StructToByteArray call.
        /// </summary>
        private int Size;

        public MarketSummaryNew()
        {
            Header = new Header();
            SummaryData = new List<IStructBase>();
        }


        #region IStructBase Members
        public byte[] StructToByteArray()
        {
            List<byte[]> lstBytes = new List<byte[]>();

            try
            {
                // Starts from the header length plus the 4 bytes that BitConverter.GetBytes(int)
                // produces for the count, and each record's length is added as it is serialized.
                // The header's bytes must match HeaderLength, or the final copy overruns or
                // underfills the buffer.
                Size = Constants.HeaderLength + 4;

                lstBytes.Add(Header.StructToByteArray());

                lstBytes.Add(BitConverter.GetBytes(TopTraded));

                // Runs to TopTraded rather than SummaryData.Count, so only the first TopTraded
                // records are written, and the list must hold at least that many or indexing
                // throws.
                for (int i = 0; i < TopTraded; i++)
                {
                    byte[] scripData = SummaryData[i].StructToByteArray();
                    lstBytes.Add(scripData);
                    Size += scripData.Length;
                }

                byte[] buffer = new byte[Size];
                int buffOffset = 0;
                // For example, a header of HeaderLength bytes, a 4-byte count of 2 and records of
                // 40 and 45 bytes give Size = HeaderLength + 89, filled in that order.
                foreach (byte[] currentByteArray in lstBytes)
                {
                    Buffer.BlockCopy(currentByteArray, 0, buffer, buffOffset, currentByteArray.Length);
                    buffOffset += currentByteArray.Length;
                }

                return buffer;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads a message that starts at position in byteData. Position is a local copy, so the
        /// caller does not learn how far parsing advanced. Multi-byte values are read with
        /// BitConverter, so they follow the machine's byte order.
        /// </summary>
        public void ByteToStruct(byte[] byteData, int position)
        {
            try
            {
                // Clearing first keeps records from an earlier parse out of the result when the
                // object is reused.
                this.SummaryData.Clear();
                TopTraded = 0;

                Header.ByteToStruct(byteData, position);
                // Skips a fixed HeaderLength bytes, so the count must begin exactly there.
                position = position + Constants.HeaderLength;

                // An exchange code not listed here leaves SummaryData empty and TopTraded
                // at zero.
                switch (this.Header.Exchange)
                {
                    case "NC":
                    case "BC":
                        // The CM record layout is int code, int price, double turnover, double
                        // volume, float percent change, short name length, then that many ASCII
                        // name bytes. BitConverter reads 4, 8, 4 and 2 bytes for these types, so
                        // the Constants lengths must equal those for the offsets to stay aligned.
                        // With those sizes and a 6-byte name, one record spans 4+4+8+8+4+2+6 = 36
                        // bytes.
                        TopTraded = BitConverter.ToInt32(byteData, position);
                        position += Constants.IntLength;

                        SummaryDataNew msgDataCM;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                msgDataCM = new SummaryDataNew();
                                msgDataCM.ScripCode = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                msgDataCM.Price = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                msgDataCM.TurnOver = BitConverter.ToDouble(byteData, position);
                                position += Constants.DoubleLength;

                                msgDataCM.Volume = BitConverter.ToDouble(byteData, position);
                                position += Constants.DoubleLength;

                                msgDataCM.PerChange = BitConverter.ToSingle(byteData, position);
                                position += Constants.FloatLength;

                                Int16 scripNameLength = BitConverter.ToInt16(byteData, position);
                                position += Constants.ShortLength;

                                // The name length comes from the data, and a length running past
                                // the end of the buffer makes GetString throw, which ends the
                                // whole parse.
                                msgDataCM.ScripName = Encoding.ASCII.GetString(byteData, position, scripNameLength);
                                position += scripNameLength;
                                // Trailing padding is trimmed after the offset has advanced, so
                                // trimming never shifts the read position.
                                msgDataCM.ScripName = msgDataCM.ScripName.TrimEnd();

                                this.SummaryData.Add(msgDataCM);
                            }
                            catch (Exception ex)
                            {
                                // The exception goes on to the outer handler, which logs it again,
                                // so one bad record produces two log entries. Records parsed
                                // before it stay in SummaryData while TopTraded keeps the declared
                                // count.
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() inside NSE Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                                throw;
                            }
                        }
                        break;
                    case "NF":
                        // FO records extend the CM layout with an int expiry, a fixed 3-byte ASCII
                        // option type and an int strike price, all placed after the name.
                        TopTraded = BitConverter.ToInt32(byteData, position);
                        position += Constants.IntLength;

                        SummaryDataFONew msgDataFO;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                msgDataFO = new SummaryDataFONew();
                                msgDataFO.ScripCode = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                msgDataFO.Price = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                msgDataFO.TurnOver = BitConverter.ToDouble(byteData, position);
                                position += Constants.DoubleLength;

                                msgDataFO.Volume = BitConverter.ToDouble(byteData, position);
                                position += Constants.DoubleLength;

                                msgDataFO.PerChange = BitConverter.ToSingle(byteData, position);
                                position += Constants.FloatLength;

                                Int16 scripNameLength = BitConverter.ToInt16(byteData, position);
                                position += Constants.ShortLength;

                                msgDataFO.ScripName = Encoding.ASCII.GetString(byteData, position, scripNameLength);
                                position += scripNameLength;
                                msgDataFO.ScripName = msgDataFO.ScripName.TrimEnd();

                                msgDataFO.ExpiryDate = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                // The option type always takes 3 bytes whatever its text, and
                                // TrimEnd strips the padding from shorter values.
                                msgDataFO.OptionType = Encoding.ASCII.GetString(byteData, position, 3);
                                position += 3;
                                msgDataFO.OptionType = msgDataFO.OptionType.TrimEnd();

                                msgDataFO.StrikePrice = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                this.SummaryData.Add(msgDataFO);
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
                        // COM records extend the CM layout with only an int expiry after the name,
                        // with no option type or strike.
                        TopTraded = BitConverter.ToInt32(byteData, position);
                        position += Constants.IntLength;

                        SummaryDataCOMNew msgDataCOM;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                msgDataCOM = new SummaryDataCOMNew();
                                msgDataCOM.ScripCode = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                msgDataCOM.Price = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                msgDataCOM.TurnOver = BitConverter.ToDouble(byteData, position);
                                position += Constants.DoubleLength;

                                msgDataCOM.Volume = BitConverter.ToDouble(byteData, position);
                                position += Constants.DoubleLength;

                                msgDataCOM.PerChange = BitConverter.ToSingle(byteData, position);
                                position += Constants.FloatLength;

                                Int16 scripNameLength = BitConverter.ToInt16(byteData, position);
                                position += Constants.ShortLength;

                                msgDataCOM.ScripName = Encoding.ASCII.GetString(byteData, position, scripNameLength);
                                position += scripNameLength;
                                msgDataCOM.ScripName = msgDataCOM.ScripName.TrimEnd();

                                msgDataCOM.ExpiryDate = BitConverter.ToInt32(byteData, position);
                                position += Constants.IntLength;

                                this.SummaryData.Add(msgDataCOM);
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
                // Also catches exceptions already logged by the record loops, as well as failures
                // while reading the header or the count.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Parses a message that begins at the first byte of the array.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            ByteToStruct(byteData, 0);
        }

        /// <summary>
        /// Parses the delimited text form and returns the number of records added, which is 0 for
        /// an exchange that has no case below.
        /// </summary>
        public int SetValue(string data)
        {
            int start = 0;
            try
            {
                this.SummaryData.Clear();
                TopTraded = 0;

                // Every "|###" sequence is removed before splitting on PipeSeperator, and empty
                // fields are kept so each value stays at its fixed index. The fields are exchange,
                // date-time, transaction code and count, then each record's fields in turn; a
                // count of 2 for NC means 4 + 2 × 6 = 16 fields are read.
                string[] msgArray = data.Replace("|###", "").Split(new string[] { Constants.PipeSeperator }, StringSplitOptions.None);

                // start is a cursor into msgArray that advances after every read, and running out
                // of fields throws IndexOutOfRangeException, which the outer handler logs together
                // with the full input.
                Header.Exchange = msgArray[start++];
                Header.DateTime = Utility.GetDateTimeInt64(msgArray[start++]);
                Header.TranCode = Utility.GetInt32(msgArray[start++]);

                switch (this.Header.Exchange)
                {
                    case "NC":
                    case "BC":
                        // CM records take six consecutive fields: code, price, turnover, volume,
                        // percent change and name, with the name kept as it is.
                        TopTraded = Utility.GetInt32(msgArray[start++]);

                        SummaryDataNew msgDataCM;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                msgDataCM = new SummaryDataNew();
                                msgDataCM.ScripCode = Utility.GetInt32(msgArray[start++]);

                                msgDataCM.Price = Utility.GetPriceInt32(msgArray[start++]);

                                msgDataCM.TurnOver = Utility.GetDouble(msgArray[start++]);

                                msgDataCM.Volume = Utility.GetDouble(msgArray[start++]);

                                msgDataCM.PerChange = Utility.GetFloat(msgArray[start++]);

                                msgDataCM.ScripName = msgArray[start++];

                                this.SummaryData.Add(msgDataCM);
                            }
                            catch (Exception ex)
                            {
                                // Rethrows unchanged, and only the outer handler logs, so each
                                // text-parse failure is logged once.
                                throw;
                            }
                        }
                        break;
                    case "NF":
                        TopTraded = Utility.GetInt32(msgArray[start++]);

                        SummaryDataFONew msgDataFO;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                msgDataFO = new SummaryDataFONew();
                                msgDataFO.ScripCode = Utility.GetInt32(msgArray[start++]);

                                msgDataFO.Price = Utility.GetPriceInt32(msgArray[start++]);

                                msgDataFO.TurnOver = Utility.GetDouble(msgArray[start++]);

                                msgDataFO.Volume = Utility.GetDouble(msgArray[start++]);

                                msgDataFO.PerChange = Utility.GetFloat(msgArray[start++]);

                                // The sixth record field is a space-separated composite of name,
                                // expiry, option type and, unless the type is "FUT", a strike
                                // price. Consecutive spaces produce empty tokens, which shift
                                // these indices.
                                string[] scripArray = msgArray[start++].Split(Constants.SpaceSymbol);

                                msgDataFO.ScripName = scripArray[0];
                                msgDataFO.ScripName = msgDataFO.ScripName.TrimEnd();

                                msgDataFO.ExpiryDate = Utility.GetIntFromExpiry(scripArray[1]);

                                msgDataFO.OptionType = scripArray[2];

                                // Futures have no fourth token, so StrikePrice is assigned only
                                // for other option types.
                                if (msgDataFO.OptionType != "FUT")
                                    msgDataFO.StrikePrice = Utility.GetPriceInt32(scripArray[3]);

                                this.SummaryData.Add(msgDataFO);
                            }
                            catch (Exception ex)
                            {
                                throw;
                            }
                        }
                        break;
                    case "MX":
                    case "NX":
                        TopTraded = Utility.GetInt32(msgArray[start++]);

                        SummaryDataCOMNew msgDataCOM;
                        for (int i = 0; i < TopTraded; i++)
                        {
                            try
                            {
                                msgDataCOM = new SummaryDataCOMNew();
                                msgDataCOM.ScripCode = Utility.GetInt32(msgArray[start++]);

                                msgDataCOM.Price = Utility.GetPriceInt32(msgArray[start++]);

                                msgDataCOM.TurnOver = Utility.GetDouble(msgArray[start++]);

                                msgDataCOM.Volume = Utility.GetDouble(msgArray[start++]);

                                msgDataCOM.PerChange = Utility.GetFloat(msgArray[start++]);

                                // COM composites use only the name and expiry tokens, and any
                                // further tokens are ignored.
                                string[] scripArray = msgArray[start++].Split(Constants.SpaceSymbol);

                                msgDataCOM.ScripName = scripArray[0];
                                msgDataCOM.ScripName = msgDataCOM.ScripName.TrimEnd();

                                msgDataCOM.ExpiryDate = Utility.GetIntFromExpiry(scripArray[1]);

                                this.SummaryData.Add(msgDataCOM);
                            }
                            catch (Exception ex)
                            {
                                throw;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }

            // Returns the number of records actually added, which equals TopTraded when parsing
            // completes.
            return this.SummaryData.Count;
        }

        /// <summary>
        /// Writes the header text and the transaction code, then either the count and each record's
        /// text or a zero-count marker reading "No Data Found", and ends with EndDelimiter.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbMessage = new StringBuilder();
            try
            {
                sbMessage.Append(Header.ToString()).Append(Header.TranCode).Append(Constants.PipeSeperator);

                // A negative TopTraded also takes the else branch, so the marker is written after
                // that number instead of any records.
                if (TopTraded > 0)
                {
                    sbMessage.Append(TopTraded).Append(Constants.PipeSeperator);

                    // No separator is added between records here, so each record's ToString must
                    // supply its own delimiters.
                    for (int i = 0; i < TopTraded; i++)
                        sbMessage.Append(SummaryData[i].ToString());
                }
                else
                    sbMessage.Append(TopTraded).Append(Constants.PipeSeperator).Append("No Data Found").Append(Constants.PipeSeperator);

                sbMessage.Append(Constants.EndDelimiter);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in MarketSummary.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }

            return sbMessage.ToString();
        }
        #endregion
    }
}
