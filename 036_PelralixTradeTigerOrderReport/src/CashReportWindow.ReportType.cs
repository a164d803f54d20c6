using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report this window shows (moved unchanged from the constructor piece, CashReportWindow.xaml.cs):
    /// A/Proxies.CashReportWindow.cs (YFIB) reads it for .8's column layouts.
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
