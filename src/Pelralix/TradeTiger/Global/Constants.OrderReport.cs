using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The order report's name for the program's string table: MsgConst[offset] is StringTable.Get(offset).
        /// </summary>
        public static readonly StringTableReader MsgConst = new StringTableReader();

        public sealed class StringTableReader
        {
            public string this[int offset] { get { return global::TradeTiger.StringTable.Get(offset); } }
        }

        /// <summary>The report each sent request's session id stands for, so its reply can be matched to it.</summary>
        public static readonly Dictionary<string, ReportsName> RegisteredReports = new Dictionary<string, ReportsName>();

        /// <summary>Registers the report a request of that session id asks for (the share-movement report commands call it).</summary>
        public static void RegisterReport(string sessionId, ReportsName report)
        {
            RegisteredReports[sessionId] = report;
        }

        /// <summary>Whether a report is switched off. No report is listed as switched off, so none is.</summary>
        public static bool IsReportDisabled(ReportsName report)
        {
            return false;
        }
    }
}
