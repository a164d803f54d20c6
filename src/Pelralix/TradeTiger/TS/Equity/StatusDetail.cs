using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the status detail report. A record without key=value pairs is the
    /// end-of-report text: IsSDStatus is then false and StatusFlow holds it.
    /// </summary>
    public class StatusDetail
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public StatusDetail() { }

        public StatusDetail(string param)
        {
            StatusFlow = param;
            IsSDStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsSDStatus { get; set; }
        public string StatusFlow { get; set; }

        public string Status
        {
            get { return ReportRecord.Get(fields, "Status"); }
            set { fields["Status"] = value; }
        }
    }
}
