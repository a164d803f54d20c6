using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The pre-requests the order report utility (RequestUtility) keeps by key, read through ReportData.
    /// </summary>
    public partial class ReportData
    {
        public static System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.OrderReport.PreRequest> PreRequestDictionary = new System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.OrderReport.PreRequest>();
    }
}
