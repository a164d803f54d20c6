using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the cash net position report. A record without key=value pairs is the server's end-of-report
    /// text: IsNetPosDetailStatus is then false and ReportFlow holds that text.
    /// </summary>
    public class NetPositionReport
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public NetPositionReport(string param)
        {
            ReportFlow = param;
            IsNetPosDetailStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsNetPosDetailStatus { get; set; }
        public string ReportFlow { get; set; }
    }
}
