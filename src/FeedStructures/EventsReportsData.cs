/*
 * Holds an event-reports record and renders it as pipe-separated text. It has the same summary
 * fields as EventsReports plus twelve string lists, which pair each category with an update list
 * and add bonus, splits, rights and dividends lists. ToString writes the header text and the
 * summary fields, then one section for each non-empty list, tagged with an id constant and a label
 * constant. Empty lists leave no trace in the output, so readers see only the categories that have
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace FeedStructures
{
    /// <summary>
    /// List entries are written into the text as they are, without escaping.
    /// </summary>
    public class EventsReportsData : IStruct
    {
        public Header Header { get; set; }
        public String Exchange { get; set; }
        public Double DateTime { get; set; }
        /// <summary>
        /// As in EventsReports, ToString prints Header.TranCode rather than this TranCode.
        /// </summary>
        public Int32 TranCode { get; set; }
        public Int32 ID { get; set; }
        public Int32 TotalRecord { get; set; }
        public Int32 TotalPocket { get; set; }
        public Int32 TotalColumn { get; set; }
        /// <summary>
        /// HeaderData and NewsType are not part of the text output.
        /// </summary>
        public Int32 HeaderData { get; set; }
        public String NewsType { get; set; }
        public Int32 LastPocket { get; set; }
        public Int64 MaxVersion { get; set; }
        public List<String> KeyEvents { get; set; }
        public List<String> KeyEventsUpdates { get; set; }
        public List<String> Earnings { get; set; }
        public List<String> EarningsUpdates { get; set; }
        public List<String> NewListing { get; set; }
        public List<String> NewListingUpdates { get; set; }
        public List<String> Bonus { get; set; }
        public List<String> Splits { get; set; }
        public List<String> Rights { get; set; }
        public List<String> Dividends { get; set; }
        public List<String> Economicevents { get; set; }
        public List<String> EconomiceventUpdates { get; set; }

        /// <summary>
        /// Creating every list here lets ToString test Count on each list of a new instance without
        /// a null check.
        /// </summary>
        public EventsReportsData()
        {
            Header = new Header();
            KeyEvents = new List<string>();
            KeyEventsUpdates = new List<string>();
            Earnings = new List<string>();
            EarningsUpdates = new List<string>();
            NewListing = new List<string>();
            NewListingUpdates = new List<string>();
            Bonus = new List<string>();
            Splits = new List<string>();
            Rights = new List<string>();
            Dividends = new List<string>();
            Economicevents = new List<string>();
            EconomiceventUpdates = new List<string>();
        }
        public byte[] StructToByteArray() { return new byte[1]; }
        public void ByteToStruct(byte[] byteData) { }
        public int SetValue(string data) { return 0; }
        /// <summary>
        /// Works like EventsReports.ToString, but skips empty lists entirely and writes a label
        /// constant after each id. For example, Bonus ["X"] with every other list empty gives the
        /// summary fields, then BonusId, pipe, the Bonus label, pipe, X, pipe and the dollar
        /// separator, and finally a pipe and EndDelimiter. With every list empty, the summary's
        /// trailing pipe is followed directly by a second pipe and EndDelimiter.
        /// </summary>
        public override string ToString()
        {
            StringBuilder st = new StringBuilder();
            try
            {
                // The summary order matches EventsReports: exchange, formatted date, header
                // TranCode, TotalRecord, TotalPocket, TotalColumn, LastPocket, ID and MaxVersion,
                // each followed by a pipe.
                st.Append(Header.ToString()).
                     Append(Exchange).Append(Constants.PipeSeperator).Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator).
                     Append(Header.TranCode).Append(Constants.PipeSeperator).
                     Append(TotalRecord).Append(Constants.PipeSeperator).
                     Append(TotalPocket).Append(Constants.PipeSeperator).
                     Append(TotalColumn).Append(Constants.PipeSeperator).
                     Append(LastPocket).Append(Constants.PipeSeperator).
                     Append(ID).Append(Constants.PipeSeperator).
                     Append(MaxVersion).Append(Constants.PipeSeperator);

                // Every section that is written ends with DollarSeperator, including the last one,
                // unlike EventsReports, where the final section ends with EndDelimiter.
                if (Earnings.Count > 0)
                {
                    st.Append(Constants.EarningsId).Append(Constants.PipeSeperator).Append(Constants.Earnings).Append(Constants.PipeSeperator);
                    foreach (String s in Earnings)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (EarningsUpdates.Count > 0)
                {
                    // Earnings updates are tagged with CorpEarningsId, so a reader keying on ids
                    // must map that id to this list.
                    st.Append(Constants.CorpEarningsId).Append(Constants.PipeSeperator).Append(Constants.EarningsUpdates).Append(Constants.PipeSeperator);
                    foreach (String s in EarningsUpdates)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (NewListing.Count > 0)
                {
                    st.Append(Constants.NewListingId).Append(Constants.PipeSeperator).Append(Constants.NewListing).Append(Constants.PipeSeperator);
                    foreach (String s in NewListing)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (NewListingUpdates.Count > 0)
                {
                    st.Append(Constants.NewListingUpdateId).Append(Constants.PipeSeperator).Append(Constants.NewListingUpdates).Append(Constants.PipeSeperator);
                    foreach (String s in NewListingUpdates)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                // The corporate-action sections come in the order Bonus, Dividends, Splits,
                // Rights, which differs from the order in which the properties are declared.
                if (Bonus.Count > 0)
                {
                    st.Append(Constants.BonusId).Append(Constants.PipeSeperator).Append(Constants.Bonus).Append(Constants.PipeSeperator);
                    foreach (String s in Bonus)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (Dividends.Count > 0)
                {
                    st.Append(Constants.DividendId).Append(Constants.PipeSeperator).Append(Constants.Dividends).Append(Constants.PipeSeperator);
                    foreach (String s in Dividends)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (Splits.Count > 0)
                {
                    st.Append(Constants.SplitId).Append(Constants.PipeSeperator).Append(Constants.Splits).Append(Constants.PipeSeperator);
                    foreach (String s in Splits)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (Rights.Count > 0)
                {
                    st.Append(Constants.RightsId).Append(Constants.PipeSeperator).Append(Constants.Rights).Append(Constants.PipeSeperator);
                    foreach (String s in Rights)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                // Economic events and their updates come next, and key events with their updates
                // close the run of sections.
                if (Economicevents.Count > 0)
                {
                    st.Append(Constants.EconomicEventsId).Append(Constants.PipeSeperator).Append(Constants.Economicevents).Append(Constants.PipeSeperator);
                    foreach (String s in Economicevents)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (EconomiceventUpdates.Count > 0)
                {
                    st.Append(Constants.EconomicEventsUpdateId).Append(Constants.PipeSeperator).Append(Constants.EconomiceventUpdates).Append(Constants.PipeSeperator);
                    foreach (String s in EconomiceventUpdates)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (KeyEvents.Count > 0)
                {
                    st.Append(Constants.KeyEventsId).Append(Constants.PipeSeperator).Append(Constants.KeyEvents).Append(Constants.PipeSeperator);
                    foreach (String s in KeyEvents)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }

                if (KeyEventsUpdates.Count > 0)
                {
                    st.Append(Constants.KeyEventsUpdatesId).Append(Constants.PipeSeperator).Append(Constants.KeyEventsUpdates).Append(Constants.PipeSeperator);
                    foreach (String s in KeyEventsUpdates)
                    {
                        String s1 = s;
                        st.Append(s1).
                            Append(Constants.PipeSeperator);
                    }
                    st.Append(Constants.DollarSeperator);
                }
                // This pipe follows the last section's DollarSeperator, or the summary's trailing
                // pipe when every list is empty, and EndDelimiter ends the record.
                st.Append(Constants.PipeSeperator).Append(Constants.EndDelimiter);
            }
            catch (Exception er)
            {
                // Logs the message and the stack trace, then rethrows with the original stack, so
                // no partial text is returned.
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in EventsReportsData.ToString() Msg : {0} Trace : {1}", er.Message, er.StackTrace));
                throw;
            }
            return st.ToString();
        }

    }
}
