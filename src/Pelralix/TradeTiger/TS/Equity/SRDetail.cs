using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the SR detail report. A record without key=value pairs is the end-of-report
    /// text: IsSRReportStatus is then false and ReportFlow holds it.
    /// </summary>
    public class SRDetail
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public SRDetail() { }

        public SRDetail(string param)
        {
            ReportFlow = param;
            IsSRReportStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsSRReportStatus { get; set; }
        public string ReportFlow { get; set; }

        public string ExchangeType
        {
            get { return ReportRecord.Get(fields, "ExchangeType"); }
            set { fields["ExchangeType"] = value; }
        }
    }
}
