using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the NC currency limit statement carries;
    /// NCCurrencyLimit sizes and names each row by them. Written from its callers; null until a
    /// header has come.
    /// </summary>
    public static class ReportHeadersStorageUtility
    {
        public static ReportHeaderStorage NcCurrencyLimitReportHeader { get; } = new ReportHeaderStorage();

        public class ReportHeaderStorage
        {
            public string[] Header { get; private set; }

            public void StoreHeader(List<string> header)
            {
                Header = header.ToArray();
            }
        }
    }
}
