/*
 * Packs a feed record of event reports into a fixed-layout byte array, unpacks that same layout
 * back into the properties, and renders the record as pipe-separated text. The binary layout
 * starts with a Header block and a run of fixed-width fields: a 2-byte exchange, a double
 * timestamp, six Int32 values, a 10-byte news type, an Int32 last pocket and an Int64 version.
 * Four sections follow in the order KeyEvents, Earnings, NewListing, Ecnomicevents, each an Int32
 * count and then that many 30-byte ASCII strings. StructToByteArray and ByteToStruct must walk the
 * fields in the same order and widths, and the CA list appears only in the text form.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
namespace FeedStructures
{
    /// <summary>
    /// Each list holds text entries, and every entry written to the binary form takes exactly 30
    /// bytes.
    /// </summary>
    public class EventsReports : IStruct
    {
        public Header Header { get; set; }
        public String Exchange { get; set; }
        /// <summary>
        /// The timestamp is a double that BitConverter writes as-is and that Utility.GetDateTime
        /// turns into display text in ToString.
        /// </summary>
        public Double DateTime { get; set; }
        /// <summary>
        /// TranCode is serialized, but ToString prints Header.TranCode in this position instead.
        /// </summary>
        public Int32 TranCode { get; set; }
        public Int32 ID { get; set; }
        public Int32 TotalRecord { get; set; }
        public Int32 TotalPocket { get; set; }
        public Int32 TotalColumn { get; set; }
        /// <summary>
        /// HeaderData and NewsType travel in the binary form but are left out of the text form.
        /// </summary>
        public Int32 HeaderData { get; set; }
        public String NewsType { get; set; }
        public Int32 LastPocket { get; set; }
        public Int64 MaxVersion { get; set; }
        public List<String> KeyEvents { get; set; }
        public List<String> Earnings { get; set; }
        public List<String> NewListing { get; set; }
        /// <summary>
        /// CA is neither written nor read by the binary methods and adds nothing to the buffer
        /// length; only ToString emits it.
        /// </summary>
        public List<String> CA { get; set; }
        public List<String> Ecnomicevents { get; set; }

        /// <summary>
        /// Starting with empty lists lets StructToByteArray and ToString read Count on a new
        /// instance, and ByteToStruct appends to these same lists.
        /// </summary>
        public EventsReports()
        {
            Header = new Header();
            KeyEvents = new List<string>();
            Earnings = new List<string>();
            NewListing = new List<string>();
            CA = new List<string>();
            Ecnomicevents = new List<string>();
        }
        public byte[] StructToByteArray()
        {
            try
            {
                // The buffer is the header, 72 fixed bytes and 30 bytes per list entry. The 72 is
                // 2 (exchange) + 8 (double) + 6×4 (TranCode through HeaderData) + 10 (news type) +
                // 4 (LastPocket) + 8 (MaxVersion) + 4×4 (the four list counts). For example, 3 key
                // events and 2 earnings with the other lists empty give HeaderLength + 72 + 150
                // bytes.
                Int32 len = Constants.HeaderLength + 72 + (KeyEvents.Count * 30) + (Earnings.Count * 30) + (NewListing.Count * 30) + (Ecnomicevents.Count * 30);
                byte[] byteData = new byte[len];
                // Each piece is built separately and copied in afterwards, so the order of the Add
                // calls below is the wire layout; moving a line moves that field on the wire.
                List<byte[]> byteList = new List<byte[]>();
                byteList.Add(Header.StructToByteArray());
                // The width passed here must match what ByteToStruct reads back: 2 bytes for the
                // exchange, 10 for the news type and 30 for each list entry.
                byteList.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                // BitConverter uses the machine's byte order, so ByteToStruct reads the numbers
                // back correctly only on a machine with the same endianness.
                byteList.Add(BitConverter.GetBytes(DateTime));
                byteList.Add(BitConverter.GetBytes(TranCode));
                byteList.Add(BitConverter.GetBytes(ID));
                byteList.Add(BitConverter.GetBytes(TotalRecord));
                byteList.Add(BitConverter.GetBytes(TotalPocket));
                byteList.Add(BitConverter.GetBytes(TotalColumn));
                byteList.Add(BitConverter.GetBytes(HeaderData));
                byteList.Add(Utility.ConvertCharFrom16to8bit(NewsType, 10));
                byteList.Add(BitConverter.GetBytes(LastPocket));
                byteList.Add(BitConverter.GetBytes(MaxVersion));
                // Each list is prefixed by its Int32 count, which ByteToStruct uses to know how
                // many 30-byte entries follow.
                byteList.Add(BitConverter.GetBytes(KeyEvents.Count));
                for (int i = 0; i < KeyEvents.Count(); i++)
                    byteList.Add(Utility.ConvertCharFrom16to8bit(KeyEvents[i], 30));
                byteList.Add(BitConverter.GetBytes(Earnings.Count));
                for (int i = 0; i < Earnings.Count(); i++)
                    byteList.Add(Utility.ConvertCharFrom16to8bit(Earnings[i], 30));
                byteList.Add(BitConverter.GetBytes(NewListing.Count));
                for (int i = 0; i < NewListing.Count(); i++)
                    byteList.Add(Utility.ConvertCharFrom16to8bit(NewListing[i], 30));
                byteList.Add(BitConverter.GetBytes(Ecnomicevents.Count));
                for (int i = 0; i < Ecnomicevents.Count(); i++)
                    byteList.Add(Utility.ConvertCharFrom16to8bit(Ecnomicevents[i], 30));
                // len1 is the running write offset, and the pieces are laid end to end with no gap
                // between them.
                int len1 = 0;
                foreach (byte[] temp in byteList)
                {
                    // BlockCopy throws an ArgumentException if the pieces add up to more than len
                    // bytes; the catch below logs it and rethrows it.
                    Buffer.BlockCopy(temp, 0, byteData, len1, temp.Length);
                    len1 += temp.Length;
                }
                return byteData;
            }
            catch (Exception er)
            {
                // A bare throw keeps the original stack trace, so callers still see where the
                // failure happened after it is logged.
                FeedStructuresLogger.Instance.LogException("Exception inside StructToByte in EventsReporst: " + er.Message);
                throw;
            }
        }
        /// <summary>
        /// Reads the fields in the order and widths StructToByteArray writes, moving offset i past
        /// each one. Entries are appended to the existing lists, so calling this twice on one
        /// instance leaves the lists holding entries from both calls. Input shorter than the layout
        /// makes BitConverter or GetString throw, and nothing here catches it.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            int i = 0;
            // The header parses its slice of the first HeaderLength bytes, and every later offset
            // starts after that slice.
            Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, i, Constants.HeaderLength));
            i = i + Constants.HeaderLength;
            // Strings are decoded as ASCII at their full fixed width, so any padding bytes stay in
            // the value; nothing is trimmed.
            Exchange = Encoding.ASCII.GetString(byteData, i, 2);
            i = i + 2;
            DateTime = BitConverter.ToDouble(byteData, i);
            // The Constants sizes must equal the byte counts BitConverter writes for a double, an
            // Int32 and an Int64, or every later field is read from the wrong offset.
            i = i + Constants.DoubleLength;
            TranCode = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            ID = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            TotalRecord = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            TotalPocket = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            TotalColumn = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            HeaderData = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            NewsType = Encoding.ASCII.GetString(byteData, i, 10);
            i = i + 10;
            LastPocket = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            MaxVersion = BitConverter.ToInt64(byteData, i);
            i = i + Constants.LongLength;
            // keyevCount is reused as the count for each of the four sections in turn; a count of
            // zero skips that section's loop and moves straight on to the next count.
            Int32 keyevCount = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            String temp = string.Empty ;
            for (int j = 0; j < keyevCount; j++)
            {
                temp = Encoding.ASCII.GetString(byteData, i, 30);
                i = i + 30;
                KeyEvents.Add(temp);
            }
            keyevCount = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            for (int j = 0; j < keyevCount; j++)
            {
                temp = Encoding.ASCII.GetString(byteData, i, 30);
                i = i + 30;
                Earnings.Add(temp);
            }
            keyevCount = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            for (int j = 0; j < keyevCount; j++)
            {
                temp = Encoding.ASCII.GetString(byteData, i, 30);
                i = i + 30;
                NewListing.Add(temp);
            }
            // The economic events section is the last one in the buffer, and CA is never read
            // back.
            keyevCount = BitConverter.ToInt32(byteData, i);
            i = i + Constants.IntLength;
            for (int j = 0; j < keyevCount; j++)
            {
                temp = Encoding.ASCII.GetString(byteData, i, 30);
                i = i + 30;
                Ecnomicevents.Add(temp);
            }            
        }
        public int SetValue(string data) { return 0; }
        /// <summary>
        /// Renders the header text, then the summary fields, then five sections. In the summary
        /// LastPocket comes before ID, unlike the binary order. Each section is its id constant and
        /// a pipe, then each entry followed by a pipe. For example, Earnings ["A","B"] gives
        /// EarningsId, pipe, A, pipe, B, pipe, then the dollar separator. An empty list still
        /// writes its id and pipe.
        /// </summary>
        public override string ToString()
        {
            StringBuilder st = new StringBuilder();
            try
            {
                st.Append(Header.ToString()).
                        Append(Exchange).Append(Constants.PipeSeperator).Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator).
                        Append(Header.TranCode).Append(Constants.PipeSeperator).
                        Append(TotalRecord).Append(Constants.PipeSeperator).
                        Append(TotalPocket).Append(Constants.PipeSeperator).
                        Append(TotalColumn).Append(Constants.PipeSeperator).
                        Append(LastPocket).Append(Constants.PipeSeperator).
                        Append(ID).Append(Constants.PipeSeperator).
                        Append(MaxVersion).Append(Constants.PipeSeperator);
                // Sections are printed in the order Earnings, NewListing, CA, economic events,
                // KeyEvents, which differs from the binary order.
                st.Append(Constants.EarningsId).Append(Constants.PipeSeperator);

                foreach (String s in Earnings)
                {
                    String s1 = s;
                    st.Append(s1).
                        Append(Constants.PipeSeperator);
                }
                st.Append(Constants.DollarSeperator);

                st.Append(Constants.NewListingId).Append(Constants.PipeSeperator);
                foreach (String s in NewListing)
                {
                    String s1 = s;
                    st.Append(s1).
                        Append(Constants.PipeSeperator);
                }
                st.Append(Constants.DollarSeperator);

                st.Append(Constants.CAId).Append(Constants.PipeSeperator);
                foreach (String s in CA)
                {
                    String s1 = s;
                    st.Append(s1).
                        Append(Constants.PipeSeperator);
                }
                st.Append(Constants.DollarSeperator);

                st.Append(Constants.EconomicEventsId).Append(Constants.PipeSeperator);
                foreach (String s in Ecnomicevents)
                {
                    String s1 = s;
                    st.Append(s1).
                        Append(Constants.PipeSeperator);
                }
                st.Append(Constants.DollarSeperator);


                // KeyEvents comes last and closes with EndDelimiter instead of DollarSeperator.
                st.Append(Constants.KeyEventsId).Append(Constants.PipeSeperator);
                foreach (String s in KeyEvents)
                {
                    String s1 = s;
                    st.Append(s1).
                        Append(Constants.PipeSeperator);
                }
                st.Append(Constants.EndDelimiter);
            }
            catch (Exception er)
            {
                // Logs the message and the stack trace, then rethrows, so a failure never yields a
                // partial string.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in EventsReports.ToString() Msg : {0} Trace : {1}", er.Message, er.StackTrace));
                throw;
            }
            return st.ToString();
        }
    }
}
