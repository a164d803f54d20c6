using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the cash turnover position report. A record without key=value pairs is the server's end-of-report
    /// text: IsTPDetailStatus is then false and ReportFlow holds that text.
    /// </summary>
    public class TOPositionReport
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public TOPositionReport(string param)
        {
            ReportFlow = param;
            IsTPDetailStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsTPDetailStatus { get; set; }
        public string ReportFlow { get; set; }
    }
}
