using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the cash order report. A record without key=value pairs is the server's end-of-report
    /// text: IsOrderReportStatus is then false and ReportFlow holds that text.
    /// </summary>
    public class OrderReportResponse
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public OrderReportResponse(string param)
        {
            ReportFlow = param;
            IsOrderReportStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsOrderReportStatus { get; set; }
        public string ReportFlow { get; set; }
    }
}
