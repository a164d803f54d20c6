using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// One row of the F&amp;O underlying-wise margin report, read from "key=value|" pairs.
    /// IsParsed is false when the record carried no pair.
    /// </summary>
    public class ULMarginReport
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public ULMarginReport() { }

        public ULMarginReport(string param)
        {
            IsParsed = ReportRecord.Parse(param, fields);
        }

        public bool IsParsed { get; set; }
    }
}
