using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the cash obligation report. A record without key=value pairs is the server's
    /// end-of-report text: IsDetailStatus is then false and ReportFlow holds that text.
    /// </summary>
    public class ObligationReport
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public ObligationReport() { }

        public ObligationReport(string param)
        {
            ReportFlow = param;
            IsDetailStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsDetailStatus { get; set; }
        public string ReportFlow { get; set; }

        public string ExchangeType
        {
            get { return ReportRecord.Get(fields, "ExchangeType"); }
            set { fields["ExchangeType"] = value; }
        }
    }
}
