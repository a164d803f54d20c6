using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report this window shows: the proxy YFIB reads it for
    /// CashReportWindow.ApplyCashColumnLayout.
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        ReportsName objReportType;

        public ReportsName ReportType
        {
            get { return objReportType; }
            private set { objReportType = value; }
        }
    }
}
