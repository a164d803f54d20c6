/*
 * Holds data for a trade performance request: a caption-and-text pair, and a request object whose
 * string fields all live in one dictionary keyed by tag names. The constructor seeds four keys
 * with empty strings, the typed properties read and write them, and the message setters add
 * further keys only when called. ToString dumps every dictionary entry; Header and IsParsed are
 * not part of it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Plain pair of a caption and a text body; both start as null.
    /// </summary>
    public class PerfSummary
    {
        string _caption;
        string _all;
        public PerfSummary()
        {
        }
        public string Caption { get { return _caption; } set { _caption = value; } }
        public string All { get { return _all; } set { _all = value; } }
    }

    public class IgniteTradePerformance
    {
        MessengerHeader _header;
        /// <summary>
        /// Backing store for every string field, keyed by tag constants or fixed literal names.
        /// </summary>
        Dictionary<string, string> _dcXmlDataPair;
        bool _fIsParsed;

        public IgniteTradePerformance()
        {
            // Seeding these four keys lets the property getters index directly without a
            // KeyNotFoundException on a fresh object.
            _dcXmlDataPair = new Dictionary<string, string>();
            _dcXmlDataPair[Constants.TagTerminalFromDate] = string.Empty;
            _dcXmlDataPair[Constants.TagTerminalToDate] = string.Empty;
            _dcXmlDataPair[Constants.TagTerminalCustId] = string.Empty;
            _dcXmlDataPair[Constants.TagTerminalLoginId] = string.Empty;
        }

        public MessengerHeader Header { get { return _header; } set { _header = value; } }
        public bool IsParsed { get { return _fIsParsed; } set { _fIsParsed = value; } }
        public string FromDate { get { return _dcXmlDataPair[Constants.TagTerminalFromDate]; } set { _dcXmlDataPair[Constants.TagTerminalFromDate] = value; } }
        public string ToDate { get { return _dcXmlDataPair[Constants.TagTerminalToDate]; } set { _dcXmlDataPair[Constants.TagTerminalToDate] = value; } }
        public string CustomerId { get { return _dcXmlDataPair[Constants.TagTerminalCustId]; } set { _dcXmlDataPair[Constants.TagTerminalCustId] = value; } }
        public string LoginId { get { return _dcXmlDataPair[Constants.TagTerminalLoginId]; } set { _dcXmlDataPair[Constants.TagTerminalLoginId] = value; } }

        /// <summary>The request's message and its time, kept beside the four fields under their own names.</summary>
        /// <summary>The client summary request's end point (IgniteClientSummary), kept under its own name.</summary>
        public string EndPoint { get { string value; return _dcXmlDataPair.TryGetValue("EndPoint", out value) ? value : string.Empty; } set { _dcXmlDataPair["EndPoint"] = value; } }
        /// <summary>
        /// Null is stored as an empty string, and this key exists only after the first call.
        /// </summary>
        public void SetMessage(string value) { _dcXmlDataPair["Message"] = value ?? string.Empty; }
        /// <summary>
        /// The time is stored as text in Constants.DateTimeFormat, formatted once when set.
        /// </summary>
        public void SetMessageDateTime(DateTime value) { _dcXmlDataPair["MessageDateTime"] = value.ToString(Constants.DateTimeFormat); }

        public override string ToString()
        {
            StringBuilder sbMsg = Helper.GetStringBuilder();
            string strMessage = string.Empty;
            try
            {
                sbMsg.Append(this.GetType().ToString());
                // Each entry is written as its key immediately followed by "value = " and the
                // value, then CRLF; with no message set, only the four seeded keys appear.
                foreach (KeyValuePair<string, string> pair in _dcXmlDataPair)
                {
                    sbMsg.Append(pair.Key);
                    sbMsg.Append("value = "); sbMsg.Append(pair.Value);
                    sbMsg.Append("\r\n");
                }
                sbMsg.Append("[End]");
                strMessage = sbMsg.ToString();
                sbMsg.Remove(0, sbMsg.Length);
                return strMessage;
            }
            catch (Exception ex)
            {
                // Failures are reported and yield an empty string instead of an exception.
                GeneralEvents.Reference.ReportException(null, null, ex);
                return string.Empty;
            }
        }
    }
}
