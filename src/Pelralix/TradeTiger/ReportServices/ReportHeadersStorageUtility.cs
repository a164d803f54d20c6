using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the NC currency limit statement and of the
    /// F&amp;O net position report carries; NCCurrencyLimit and NFNetPostion size and name each row
    /// by them; null until a header has come.
    /// </summary>
    public static class ReportHeadersStorageUtility
    {
        public static ReportHeaderStorage NcCurrencyLimitReportHeader { get; } = new ReportHeaderStorage();

        public static ReportHeaderStorage NFNetPositionReportHeader { get; } = new ReportHeaderStorage();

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
