using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The pre-requests the report services keep by key, read through ReportData.
    /// </summary>
    public partial class ReportData
    {
        public static System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.ReportServices.PreRequest> PreRequestDictionary = new System.Collections.Generic.Dictionary<string, Pelralix.TradeTiger.ReportServices.PreRequest>();
    }
}
