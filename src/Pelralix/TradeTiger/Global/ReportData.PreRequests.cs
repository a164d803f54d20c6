using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The pre-requests the order report utility (RequestUtility) keeps by key, read through ReportData.
    /// </summary>
    public partial class ReportData
    {
        public static System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.OrderReport.PreRequest> PreRequestDictionary = new System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.OrderReport.PreRequest>();

        /// <summary>
        /// The reports of the old report layer whose header row has come, each under the code its
        /// report passes (TradeReport "IF", UnsettledPos "CATUSP").
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.OrderReport.PreRequest> FilledArrayValues = new System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.OrderReport.PreRequest>();

        /// <summary>
        /// Fills the array value of a report code with the report once its header row is in its table.
        /// </summary>
        public static void FiillArrayVal(Pelralix.TradeTiger.OrderReport.PreRequest report, string reportCode)
        {
            FilledArrayValues[reportCode] = report;
        }
    }
}
