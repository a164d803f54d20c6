using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The column names that the header message of the F&amp;O order report carries; NFOrders
    /// sizes each row by them. Null until a header has come.
    /// </summary>
    public partial class ReportData
    {
        public static ReportData Instance { get; } = new ReportData();

        public string[] NFOrderReportColumnName { get; private set; }

        public void SetNFOrderReportColumnName(List<string> columns)
        {
            NFOrderReportColumnName = columns.ToArray();
        }
    }
}
