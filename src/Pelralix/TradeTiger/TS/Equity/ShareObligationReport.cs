using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the share obligation report. A record without key=value pairs is the
    /// end-of-report text: IsShareObligationReportStatus is then false and ReportFlow holds it.
    /// </summary>
    public class ShareObligationReport
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public ShareObligationReport() { }

        public ShareObligationReport(string param)
        {
            ReportFlow = param;
            IsShareObligationReportStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsShareObligationReportStatus { get; set; }
        public string ReportFlow { get; set; }

        public string ExchangeType
        {
            get { return ReportRecord.Get(fields, "ExchangeType"); }
            set { fields["ExchangeType"] = value; }
        }
    }
}
