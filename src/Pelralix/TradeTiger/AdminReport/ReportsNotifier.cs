using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Tells listeners of a detail action taken on an admin report row (OnDetailActionClick): the
    /// report and the row's values it names (the RDM account and the order id).
    /// </summary>
    public static class ReportsNotifier
    {
        public static event Action<ReportsName, string[]> ReportDetailAction;

        public static void RaiseReportDetailAction(ReportsName name, string[] values)
        {
            Action<ReportsName, string[]> handler = ReportDetailAction;
            if (handler != null)
                handler(name, values);
        }
    }
}
